/*
 * Base for border renderers: CreateBorder turns a rectangle into a path, and RenderBorder draws
 * such a path onto a surface. Subclasses raise BorderRenderChanged when their settings change, so
 * elements using the renderer redraw.
 */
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

        /// <summary>
        /// 边框绘制器的属性改变时发生
        /// </summary>
        public event System.EventHandler BorderRenderChanged;

        /// <summary>
        /// 激发 BorderRenderChanged 事件，使用此绘制器的元素随之重绘
        /// </summary>
        protected virtual void OnBorderRenderChanged(System.EventArgs e)
        {
            // Skips raising the event when no handler is subscribed, since invoking a null
            // delegate would throw.
            if (BorderRenderChanged != null)
                BorderRenderChanged(this, e);
        }
    }
}
