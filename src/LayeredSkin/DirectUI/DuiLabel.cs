using System.Drawing;
using System.Windows.Forms;

namespace LayeredSkin.DirectUI
{
    /// <summary>
    /// 显示文本的元素
    /// </summary>
    public class DuiLabel : DuiBaseControl
    {
        /// <summary>
        /// 以 Font 与 ForeColor 在元素中央绘制文本
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (string.IsNullOrEmpty(Text))
                return;
            using (SolidBrush brush = new SolidBrush(ForeColor))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                e.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
        }
    }
}
