using System.Drawing;
namespace LayeredSkin.DirectUI
{
    /// <summary>
    ///控件背景绘制器
    /// </summary>
    public abstract class DuiBackgroundRender
    {
        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="g">绘图表面</param>
        /// <param name="control">绘制背景的控件</param>
        /// <param name="invalidateRect">需要绘制的区域</param>
        public abstract void RenderBackground(Graphics g, DuiBaseControl control, Rectangle invalidateRect);
    }
}
