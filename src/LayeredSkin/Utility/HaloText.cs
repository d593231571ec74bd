/*
 * Renders text with a soft halo into a new bitmap the size of rect. The text is turned into a
 * GraphicsPath, the halo is drawn as strokes of that path from widest and faintest to narrowest
 * and strongest, and the glyphs are filled last. The caller owns the returned bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace LayeredSkin.Utility
{
    /// <summary>
    /// 光圈文字
    /// </summary>
    public static class HaloText
    {
        /// <summary>
        /// 生成带光圈的文字遮罩图像：文字为 foreColor，周围 haloSize 像素的 haloColor 光圈；区域为空时返回 null
        /// </summary>
        public static Image MakeGlowEffectText(string text, Font font, Color foreColor, Color haloColor, int haloSize, Rectangle rect, StringFormat format, TextRenderingHint hint)
        {
            // An empty area returns null, since a Bitmap cannot have zero width or height.
            if (rect.Width <= 0 || rect.Height <= 0)
                return null;
            Bitmap bitmap = new Bitmap(rect.Width, rect.Height);
            // Empty text returns a blank bitmap of the requested size.
            if (string.IsNullOrEmpty(text))
                return bitmap;
            using (Graphics g = Graphics.FromImage(bitmap))
            using (GraphicsPath path = new GraphicsPath())
            {
                // The single-bit text hints also turn off antialiasing for the path strokes, so
                // the halo matches the unsmoothed text.
                g.SmoothingMode = hint == TextRenderingHint.SingleBitPerPixel || hint == TextRenderingHint.SingleBitPerPixelGridFit
                    ? SmoothingMode.None : SmoothingMode.AntiAlias;
                g.TextRenderingHint = hint;
                // Point size is converted to pixels as DpiY × points / 72, so 9 pt at 96 dpi is 12
                // px. The path is laid out from (0,0) because the bitmap is only rect-sized.
                path.AddString(text, font.FontFamily, (int)font.Style, g.DpiY * font.SizeInPoints / 72, new Rectangle(Point.Empty, rect.Size), format);
                // Pen width is 2i, so each stroke reaches i pixels out from the outline, and alpha
                // is A × (haloSize − i + 1) / (haloSize + 1), at least 1. For haloSize 2 and A
                // 255, i = 2 gives width 4 and alpha 85, and i = 1 gives width 2 and alpha 170. A
                // haloSize of 0 or less draws no halo.
                for (int i = haloSize; i > 0; i--)
                {
                    using (Pen pen = new Pen(Color.FromArgb(Math.Max(1, haloColor.A * (haloSize - i + 1) / (haloSize + 1)), haloColor), i * 2))
                    {
                        // Round joins stop the wide pens from leaving spikes at sharp glyph
                        // corners.
                        pen.LineJoin = LineJoin.Round;
                        g.DrawPath(pen, path);
                    }
                }
                // The text is filled last, so it sits on top of the halo.
                using (SolidBrush brush = new SolidBrush(foreColor))
                    g.FillPath(brush, path);
            }
            return bitmap;
        }
    }
}
