/*
 * A camera mode enum whose only value, FocusPoint, is 0.
 */
namespace LuaFramework {
    public enum CameraMode {
        FocusPoint,
    }
}
