/*
 * A DirectUI element that draws its Text in the middle of its client area with its Font and
 * ForeColor. It lets the base element paint first and then draws the text on top, and subclasses
 * can replace DrawText to change only how the text is drawn.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LayeredSkin.DirectUI
{
    /// <summary>
    /// 显示文本的元素
    /// </summary>
    public class DuiLabel : DuiBaseControl
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint runs first, so the text lands over whatever background the base
            // draws.
            base.OnPaint(e);
            DrawText(e.Graphics);
        }

        /// <summary>
        /// 以 Font 与 ForeColor 在元素中央绘制文本
        /// </summary>
        protected virtual void DrawText(Graphics g)
        {
            // Null or empty text draws nothing, and no brush or format is created.
            if (string.IsNullOrEmpty(Text))
                return;
            using (SolidBrush brush = new SolidBrush(ForeColor))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(Text, Font, brush, ClientRectangle, format);
        }
    }
}
