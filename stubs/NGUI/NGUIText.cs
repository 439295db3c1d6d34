// Replaces NGUI's NGUIText: text measuring. Every character here has the same fixed glyph size
// (half the 16 px font size wide, the font size high), scaled by fontScale; lines wrap at
// rectWidth and at '\n'.
using System;
using UnityEngine;

public static class NGUIText
{
    const float FontSize = 16f;
    const float GlyphWidth = FontSize * 0.5f;

    public static float fontScale = 1f;
    public static int rectWidth = 1000000;

    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        float glyph = GlyphWidth * fontScale;
        int perLine = Math.Max(1, (int)(rectWidth / glyph));
        int lines = 0, widest = 0;
        foreach (string line in text.Split('\n'))
        {
            lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
            widest = Math.Max(widest, Math.Min(line.Length, perLine));
        }
        return new Vector2(widest * glyph, lines * FontSize * fontScale);
    }
}
