// Stand-in for NGUI's UILabel: the text settings it loads into NGUIText.
public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    public int fontSize = 16;
    public int defaultFontSize = 16;
    public int spacingX;
    public int spacingY;
    public int maxLineCount;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Overflow overflowMethod = Overflow.ShrinkContent;

    public void UpdateNGUIText()
    {
        // Sizes are the font's own; fontScale takes them to the label's fontSize.
        NGUIText.fontSize = defaultFontSize;
        NGUIText.finalSize = defaultFontSize;
        NGUIText.fontScale = (float)fontSize / defaultFontSize;
        NGUIText.pixelDensity = 1f;
        NGUIText.spacingX = spacingX;
        NGUIText.spacingY = spacingY;
        NGUIText.regionWidth = width;
        NGUIText.regionHeight = height;
        NGUIText.maxLines = maxLineCount;
        // The label has no pivot to derive Automatic from, so it reads as Left.
        NGUIText.alignment = alignment == NGUIText.Alignment.Automatic ? NGUIText.Alignment.Left : alignment;
    }
}
