using System.Drawing.Drawing2D;
using System.Drawing;
namespace LayeredSkin.DirectUI
{
    /// <summary>
    /// 边框绘制器
    /// </summary>
    public abstract class DuiBorderRender
    {
        public abstract void RenderBorder(Graphics g, GraphicsPath path);

        public abstract System.Drawing.Drawing2D.GraphicsPath CreateBorder(Rectangle rect);
    }
}
