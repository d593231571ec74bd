/*
 * Builds a linear gradient from a colour list spread at even steps and fills a control's client
 * rectangle with it at a fixed angle. The constructor works out the blend once, and each render
 * call only makes, uses and disposes a brush.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using LayeredSkin.Forms;

namespace LayeredSkin.DirectUI
{
    /// <summary>
    /// 表示直线渐变的呈现器。
    /// </summary>
    public class GradientBackgroundRender : DuiBackgroundRender
    {
        private ColorBlend colorBlend;
        private float angle;

        /// <summary>
        /// 初始化 GradientBackgroundRender 类的新实例
        /// </summary>
        /// <param name="colors"></param>
        /// <param name="angle"></param>
        public GradientBackgroundRender(Color[] colors, float angle)
        {
            colorBlend = new ColorBlend();
            colorBlend.Colors = colors;
            // A null colour list gives an empty blend, which RenderBackground later skips.
            int count = colors == null ? 0 : colors.Length;
            float[] positions = new float[count];
            for (int i = 0; i < count; i++)
            {
                // The stops are evenly spaced: three colours give 0, 0.5 and 1, and a single
                // colour sits at 0.
                positions[i] = count > 1 ? (float)i / (count - 1) : 0f;
            }
            colorBlend.Positions = positions;
            this.angle = angle;
        }

        /// <summary>
        /// 呈现背景。
        /// </summary>
        /// <param name="g"></param>
        public override void RenderBackground(Graphics g, DuiBaseControl control, Rectangle invalidateRect)
        {
            Rectangle rect = control.ClientRectangle;
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            Color[] colors = colorBlend.Colors;
            if (colors == null || colors.Length == 0)
                return;
            // Both end colours start as the first colour; when there are more colours the blend
            // replaces them, so a single colour gives a flat fill.
            LinearGradientBrush brush = new LinearGradientBrush(rect, colors[0], colors[0], angle);
            if (colors.Length > 1)
                brush.InterpolationColors = colorBlend;
            g.FillRectangle(brush, control.ClientRectangle);
            brush.Dispose();
        }
    }
}
