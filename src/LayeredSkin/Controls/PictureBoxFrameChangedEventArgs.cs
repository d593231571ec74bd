/*
 * Carries the image that holds the current frame and that frame's index to frame-change handlers.
 * Both values are set once in the constructor, because the setters are private.
 */
using System;
using System.Drawing;

namespace LayeredSkin.Controls
{
    /// <summary>
    /// 图片控件帧改变事件的数据
    /// </summary>
    public class PictureBoxFrameChangedEventArgs : EventArgs
    {
        public PictureBoxFrameChangedEventArgs(Image image, int frameIndex)
        {
            Image = image;
            FrameIndex = frameIndex;
        }

        /// <summary>
        /// 当前帧所在的图片
        /// </summary>
        public Image Image { get; private set; }

        /// <summary>
        /// 当前帧索引
        /// </summary>
        public int FrameIndex { get; private set; }
    }
}
