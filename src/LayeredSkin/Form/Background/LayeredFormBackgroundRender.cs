using System.Drawing;

namespace LayeredSkin.Forms
{
    /// <summary>
    /// 表示分层窗体的背景呈现器。
    /// </summary>
    public abstract class LayeredFormBackgroundRender
    {
        /// <summary>
        /// 初始化 LayeredFormBackgroundRender 类的新实例
        /// </summary>
        protected LayeredFormBackgroundRender()
        {

        }

        /// <param name="g">用于呈现背景的 Graphics。</param>
        /// <param name="form">被呈现背景的 LayeredForm。</param>
        /// <param name="invalidateRect">背景中的失效区域。</param>
        public abstract void RenderBackground(Graphics g, LayeredForm form, Rectangle invalidateRect);
    }
}
