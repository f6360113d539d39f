// Stand-in for NGUI's NGUIText: the static text state, with a stand-in font in place of the renderer's glyphs.
using UnityEngine;

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }

    public static int fontSize = 16;
    public static int finalSize = 16;
    public static float fontScale = 1f;
    public static float pixelDensity = 1f;
    public static float spacingX;
    public static float spacingY;
    public static int regionWidth = 1000000;
    public static int regionHeight = 1000000;
    public static int maxLines;
    public static Alignment alignment = Alignment.Left;

    public static float finalSpacingX
    {
        get { return spacingX * fontScale; }
    }

    public static float finalLineHeight
    {
        get { return (fontSize + spacingY) * fontScale; }
    }

    // The stand-in font holds every glyph already, so there is nothing to load.
    public static void Prepare(string text)
    {
    }

    // Advance of ch: half of finalSize below U+2E80, all of it for CJK and wider, none for control
    // characters and U+200B; prev and size are unused (no kerning, size comes from finalSize).
    public static float GetGlyphWidth(int ch, int prev, float size)
    {
        if (ch < 0x20 || ch == 0x200B) return 0f;
        float w = ch < 0x2E80 ? finalSize * 0.5f : finalSize;
        return w * fontScale;
    }

    public static void Align(BetterList<Vector3> verts, int indexOffset, float printedWidth)
    {
        float shift = 0f;
        if (alignment == Alignment.Center) shift = (regionWidth - printedWidth) * 0.5f;
        else if (alignment == Alignment.Right) shift = regionWidth - printedWidth;
        for (int i = indexOffset; i < verts.size; ++i)
        {
            verts.buffer[i].x += shift;
        }
    }
}
