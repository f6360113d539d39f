/*
 * Caches Screen.safeArea once, when the class is first used, and reports screen and camera sizes
 * either whole or clipped to that area. SafeArea is read only in the static constructor, so it
 * keeps its first value for the rest of the run.
 */
using UnityEngine;

public static class ScreenUtils
{
    static ScreenUtils()
    {
        UpdateSafeArea();
    }

    private static void UpdateSafeArea()
    {
        SafeArea = Screen.safeArea;
    }

    public static Rect SafeArea { get; private set; }

    public static Rect PixelRect(this Camera cam, bool safeArea = false)
    {
        if (safeArea)
        {
            Rect rect = cam.pixelRect;
            Rect safearea = SafeArea;
            // Intersects the camera rect with the safe area; a rect starting at x 0 and a safe
            // area starting at x 44 gives min x 44.
            rect.min = Vector3.Max(rect.min, safearea.min);
            rect.max = Vector3.Min(rect.max, safearea.max);
            return rect;
        }

        return cam.pixelRect;
    }

    public static Vector2 ScreenSize(bool safeArea = false)
    {
        return new Vector2(ScreenWidth(safeArea), ScreenHeight(safeArea));
    }

    public static int ScreenWidth(bool safeArea = false)
    {
        if (safeArea)
        {
            // Takes the smaller of the screen width and the safe width, truncated to whole pixels.
            return Mathf.Min(Screen.width, (int)SafeArea.width);
        }

        return Screen.width;
    }

    public static int ScreenHeight(bool safeArea = false)
    {
        if (safeArea)
        {
            return Mathf.Min(Screen.height, (int)SafeArea.height);
        }

        return Screen.height;
    }
}
