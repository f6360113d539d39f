namespace LuaFramework {
    /// <summary>
    /// Stands for the ad service, which is not part of these scripts.
    /// </summary>
    public class UnityAdsManager : Manager {
    }
}
