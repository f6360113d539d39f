/// <summary>
/// Declares no members, so any class can implement it without adding code.
/// </summary>
public interface IManager {
}
