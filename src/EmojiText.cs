/*
 * Lays out NGUI label text so that each emoji takes the space of a fixed run of spaces.
 * WrapTextWithEmoji walks the text using NGUI glyph metrics, inserts line breaks and swaps each
 * matched emoji for the replacement string. It also reports through onEmoji where each emoji image
 * should be drawn. The emojiMatching hook decides which substrings count as emoji.
 * PrintApproximateCharacterPositions and GetApproximateCharacterIndex work as a pair: the first
 * builds caret positions for laid-out text and the second picks the one nearest a point. All
 * methods read NGUIText's shared static settings, so they use whichever label last loaded them.
 */
using System.Text;
using UnityEngine;

/// <summary>
//  emoji通用处理引擎。为emoji文本添加特殊空格，并自动排版。
/// </summary>
public static class EmojiText
{
    /// <summary>
    /// Receives the bottom-left corner of the emoji's space in label units, with y going down from
    /// 0 at the top, and the matched emoji text.
    /// </summary>
    public delegate void OnEmoji(Vector3 leftBottom, string emoji);
    /// <summary>
    /// Returns the length of the emoji that begins at offset, or zero when none begins there.
    /// </summary>
    public delegate int EmojiMatching(string text, int offset);

    public static EmojiMatching emojiMatching;
    public static OnEmoji onEmoji;

    /// <summary>
    /// 替换空格字符，用特殊空格代替，并排版。如果不希望处理emoji，只处理普通文本，emojiMatching和onEmoji置为null
    /// </summary>
    public static string WrapTextWithEmoji(UILabel label, string text)
    {
        // Loads this label's settings into NGUIText and measures glyphs at the default font size,
        // so the widths below are unscaled.
        label.UpdateNGUIText();
        NGUIText.finalSize = Mathf.RoundToInt(label.defaultFontSize / NGUIText.pixelDensity);
        NGUIText.Prepare(text);

        // Width of the entire line
        float maxWidth = NGUIText.regionWidth;
        // Estimated line height
        float lineHeight = label.fontSize / (float)label.defaultFontSize * (label.defaultFontSize + NGUIText.spacingY);

        // A maxLines of zero means no limit, so a count no text can reach is used instead.
        int maxLines = NGUIText.maxLines > 0 ? NGUIText.maxLines : 1000000;

        if (label.overflowMethod != UILabel.Overflow.ResizeFreely &&
            label.overflowMethod != UILabel.Overflow.ResizeHeight)
            maxLines = Mathf.FloorToInt(Mathf.Min(maxLines, NGUIText.regionHeight / lineHeight) + 0.01f);

        float remainingWidth = maxWidth;
        // start is the first character not yet copied into builder, and offset is the scan
        // position.
        int start = 0, offset = 0;
        int lineCount = 1;
        // prev is the previous character, used for kerning; 0 means there is none.
        int prev = 0;
        int textLength = text.Length;
        // True means no break point has been passed on this line, so an overflow splits at the
        // current character. False means the scan can rewind to start.
        bool lastWasPunctuation = true;
        bool hasCJK = false;
        bool haveSpace = false;

        StringBuilder builder = new StringBuilder();

        for (; offset < textLength; offset++)
        {
            char ch = text[offset];

            // Once any character above 12287 appears, wrapping at spaces stops for the rest of the
            // text and lines break at single characters.
            if (ch > 12287) hasCJK = true;

            haveSpace = IsSpace(ch);

            // New line character -- start a new line
            if (ch == '\n')
            {
                // Out of the line count limit -- stop here
                if (lineCount == maxLines) break;

                // Remainder of the string
                builder.Append(text.Substring(start, offset - start + 1));

                // The newline was already copied with its line, so the next line starts with the
                // full width.
                remainingWidth = maxWidth;
                lastWasPunctuation = true;
                ++lineCount;

                start = offset + 1;
                prev = 0;
                continue;
            }

            // if there is an emoji in this text we are constructing
            int emojiLength = 0;
            // With no matcher set, every character takes the plain-text path.
            if (emojiMatching != null)
                emojiLength = emojiMatching(text, offset);

            if (emojiLength > 0)
            {
                //得到目标表情字符串，映射符
                string emoji = text.Substring(offset, emojiLength);
                // Append this segment to the final text
                // 将[start , offset]之间的segement添加到builder中
                builder.Append(text.Substring(start, offset - start));
                // The width counted is that of the replacement string, since that is what holds
                // the emoji's place in the output.
                float emojiWidth = 0f;
                //计算特殊空格的宽度
                NGUIText.Prepare(replacement);

                // Kerning is carried over from the character before the emoji.
                for (int i = 0; i < replacement.Length; i++)
                {
                    char c = replacement[i];
                    emojiWidth += GetCharWidth(c, prev);
                    prev = c;
                }


                remainingWidth -= emojiWidth;
                // An emoji that does not fit moves to a new line whose remaining width already
                // excludes it. On the last allowed line the scan stops and the emoji is not
                // output.
                if (Mathf.RoundToInt(remainingWidth) < 0)
                {
                    if (lineCount == maxLines)
                    {
                        start = offset;
                        break;
                    }
                    builder.Append('\n');
                    ++lineCount;
                    remainingWidth = maxWidth - emojiWidth;
                }


                builder.Append(replacement);


                prev = 0;
                start = offset + emojiLength;
                // offset is moved to the emoji's last character so that the loop increment lands
                // just past it. prev becomes a space (32) so the next glyph kerns as if it follows
                // the replacement.
                offset += emojiLength - 1;
                lastWasPunctuation = false;
                prev = 32;

                //通知外部绘制emoji图片的位置
                Vector3 leftBottom = new Vector3(maxWidth - remainingWidth - emojiWidth, -lineCount * lineHeight, 0);
                // x = maxWidth - remainingWidth - emojiWidth is where the replacement starts. For
                // example, a width of 200 with 150 left after a 20-wide emoji gives x=30. y is the
                // bottom of line lineCount.
                if (onEmoji != null)
                    onEmoji(leftBottom, emoji);
            }
            else
            {
                //如果是普通字符，则按照ASC码计算字符长度
                float charWidth = GetCharWidth(ch, prev);
                // Glyphs with no width are skipped without changing width or prev, but they are
                // still copied because start is not moved.
                if (charWidth == 0f)
                    continue;

                remainingWidth -= charWidth;
                // At a space in non-CJK text, the word up to and including the space is committed
                // and becomes the new rewind point.
                if (haveSpace && !hasCJK && start < offset)
                {
                    int count = offset - start + 1;
                    // On the last line, when no room is left, the trailing space is left off.
                    if (lineCount == maxLines && remainingWidth <= 0f && offset < textLength)
                        if (ch < ' ' || haveSpace) --count;

                    builder.Append(text.Substring(start, count));
                    lastWasPunctuation = false;
                    start = offset + 1;
                }

                if (Mathf.RoundToInt(remainingWidth) < 0)
                {
                    // With no earlier break point, the line ends just before this character. An
                    // overflowing space is dropped and the next line starts empty; any other
                    // character starts the next line with its width already counted.
                    if (lastWasPunctuation)
                    {
                        if (lineCount == maxLines) break;
                        builder.Append(text.Substring(start, offset - start));
                        builder.Append('\n');
                        ++lineCount;
                        lastWasPunctuation = true;
                        if (haveSpace)
                        {
                            start = offset + 1;
                            remainingWidth = maxWidth;
                        }
                        else
                        {
                            start = offset;
                            remainingWidth = maxWidth - charWidth;
                        }
                        prev = 0;
                    }
                    else
                    {
                        // Otherwise the scan rewinds to start, the beginning of the unfinished
                        // word, and lays that word out again on a new line; the loop increment
                        // brings offset back to start.
                        lastWasPunctuation = true;
                        remainingWidth = maxWidth;
                        offset = start - 1;
                        prev = 0;
                        if (lineCount == maxLines) break;
                        ++lineCount;
                        builder.Append('\n');
                        // With start at 0, rewinding would return to the beginning of the text, so
                        // the scan ends instead.
                        if (start == 0) break;
                        continue;
                    }
                }
                else prev = ch;
            }

        }

        // Copies whatever lies between the last commit and where the scan ended. Characters after
        // a break for the line limit are not output.
        if (start < offset)
        {
            builder.Append(text.Substring(start, offset - start));
        }


        return builder.ToString();
    }
    
    /// <summary>
    //  获得字符的宽度
    /// </summary>
    /// <param name="ch"></param>
    /// <param name="prev"></param>
    /// <returns></returns>
    public static float GetCharWidth(int ch, int prev)
    {
        // The width is the glyph width, kerned against prev, plus the per-character spacing.
        return NGUIText.finalSpacingX + NGUIText.GetGlyphWidth(ch, prev, 0);
    }

    public static bool IsSpace(char ch)
    {
        // Besides ' ', hair space, zero-width space and thin space also count as break points.
        return (ch == ' ' || ch == '\u200A' || ch == '\u200B' || ch == '\u2009');
    }

    /// 粗略计算布局好的文本中每个文本索引对应的坐标。
    public static void PrintApproximateCharacterPositions(string text, BetterList<Vector3> verts, BetterList<int> indices)
    {
        // Empty text is measured as one space.
        if (string.IsNullOrEmpty(text))
            text = " ";

        NGUIText.Prepare(text);
        NGUIText.Alignment alignment = NGUIText.alignment;
        float x = NGUIText.finalSpacingX;

        float lineHeight = NGUIText.finalLineHeight;
        float maxSize = NGUIText.regionWidth;

        float maxX = 0f;
        float sizeY = 0f;

        float estimatedLineWidth = 0f;
        // Positions sit half a font height below each line's top, so they fall near the middle of
        // the line.
        float estimatedLineHeight = NGUIText.fontSize * NGUIText.fontScale * 0.5f;
        int glyphCount = text.Length;
        // start is the first vertex of the current line, so Align shifts only that line and leaves
        // the earlier entries in verts alone.
        int start = verts.size;
        int curChar = 0;
        int prev = 0;

        for (int i = 0; i < glyphCount; ++i)
        {
            curChar = text[i];

            // Each character adds its leading edge, mapped to index i. After a visible glyph, its
            // trailing edge is added too, mapped to i+1.
            verts.Add(new Vector3(estimatedLineWidth, -sizeY - estimatedLineHeight));
            indices.Add(i);

            if (curChar == '\n')
            {
                if (estimatedLineWidth > maxX)
                    maxX = estimatedLineWidth;

                if (alignment != NGUIText.Alignment.Left)
                {
                    NGUIText.Align(verts, start, estimatedLineWidth - x);
                    start = verts.size;
                }
                estimatedLineWidth = 0f;
                sizeY += lineHeight;
                prev = 0;
                continue;
            }

            // Control characters get only a leading position and reset kerning.
            if (curChar < ' ') { prev = 0; continue; }

            float glyphWidth = NGUIText.GetGlyphWidth(curChar, prev, 0);
            glyphWidth += x;

            // Wrap around if this would cross the boundary
            if (Mathf.RoundToInt(estimatedLineWidth + glyphWidth) > maxSize)
            {
                // If even a line's first glyph is too wide, the method returns and later
                // characters get no positions.
                if (estimatedLineWidth == 0f)
                    return;
                if (alignment != NGUIText.Alignment.Left && start < verts.size)
                {
                    NGUIText.Align(verts, start, estimatedLineWidth - x);
                    start = verts.size;
                }
                // The wrapped glyph's trailing edge is placed on the new line, while its leading
                // edge stays on the previous one.
                estimatedLineWidth = glyphWidth;
                sizeY += lineHeight;
            }
            else
            {
                estimatedLineWidth += glyphWidth;
            }

            verts.Add(new Vector3(estimatedLineWidth, -sizeY - estimatedLineHeight));
            indices.Add(i + 1);

            prev = curChar;
        }

        if (alignment != NGUIText.Alignment.Left && start < verts.size)
        {
            NGUIText.Align(verts, start, estimatedLineWidth - x);
        }
    }

    /// 获取emoji中字符索引。离点击位置最近的。
    public static int GetApproximateCharacterIndex(BetterList<Vector3> verts, BetterList<int> indices, Vector2 pos)
    {
        // Picks the position on the line nearest in y first, then the nearest in x on that line.
        // Because the comparison is <=, a tie in x goes to the later position.
        float dy = float.MaxValue;
        float dx = float.MaxValue;

        int minimizer = 0;

        for (int i = 0; i < verts.size; ++i)
        {
            float y = Mathf.Abs(pos.y - verts[i].y);

            if (y > dy)
                continue;

            float x = Mathf.Abs(pos.x - verts[i].x);

            if (y < dy)
            {
                dy = y;
                dx = x;
                minimizer = i;
                continue;
            }

            if (x <= dx)
            {
                dx = x;
                minimizer = i;
            }
        }

        return indices[minimizer];
    }
    
    //获得特殊的空字符，替换其他空字符，在Emoji排版时使用
    public static string replacement = "    ";
}
