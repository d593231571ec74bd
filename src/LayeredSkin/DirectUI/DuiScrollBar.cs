/*
 * A vertical scroll bar whose Value, clamped to 0–1, places the thumb's top at (Height −
 * ThumbLength) × Value. Mouse down starts a drag and jumps the thumb, mouse move updates Value
 * while the drag lasts, and mouse up ends it. The drag state in dragOffset also picks the thumb
 * color at paint time. Each real change of Value repaints and raises ValueChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LayeredSkin.DirectUI
{
    /// <summary>
    /// 纵向滚动条元素：鼠标拖动滑块改变 Value（0 - 1）
    /// </summary>
    public class DuiScrollBar : DuiBaseControl
    {
        /// <summary>
        /// Always within 0–1, because only the Value setter writes it.
        /// </summary>
        private double value;
        private int thumbLength = 20;
        /// <summary>
        /// During a drag, this is the distance from the thumb's top to the point where the pointer
        /// grabbed it; -1 means no drag is in progress.
        /// </summary>
        private int dragOffset = -1;

        /// <summary>
        /// 滚动值（0 - 1）
        /// </summary>
        public double Value
        {
            get { return value; }
            set
            {
                // Input outside 0–1 is clamped first. An unchanged result skips the repaint and
                // the event, so ValueChanged fires only on a real change.
                double v = Math.Max(0, Math.Min(1, value));
                if (v == this.value) return;
                this.value = v;
                Invalidate();
                if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 滑块长度
        /// </summary>
        public int ThumbLength
        {
            get { return thumbLength; }
            // Kept between 8 and Height; with Height 100, 150 becomes 100 and 3 becomes 8. If
            // Height is below 8, the result is still 8.
            set { thumbLength = Math.Max(8, Math.Min(Height, value)); Invalidate(); }
        }

        /// <summary>
        /// 滑块常规颜色
        /// </summary>
        public Color NormalColor { get; set; }

        /// <summary>
        /// 滑块鼠标悬停颜色
        /// </summary>
        public Color HoverColor { get; set; }

        /// <summary>
        /// 滑块鼠标按下颜色
        /// </summary>
        public Color PressColor { get; set; }

        /// <summary>
        /// 滚动值改变时发生
        /// </summary>
        public event EventHandler ValueChanged;

        private Rectangle ThumbRectangle
        {
            // For Height 100, thumb 20 and Value 0.5, the top is (100 − 20) × 0.5 = 40, giving (0,
            // 40, Width, 20).
            get { return new Rectangle(0, (int)((Height - thumbLength) * value), Width, thumbLength); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A drag in progress wins over hover, and hover wins over the normal color.
            using (SolidBrush brush = new SolidBrush(dragOffset >= 0 ? PressColor : IsMouseEnter ? HoverColor : NormalColor))
                e.Graphics.FillRectangle(brush, ThumbRectangle);
        }

        internal override void OnMouseDown(MouseEventArgs e)
        {
            // A press on the thumb keeps the grab point; a press elsewhere centres the thumb on
            // the pointer. For example, with the thumb at 40–60, a press at 50 gives offset 10. A
            // press at 90 gives offset 10 (20 / 2), and then Value is 80 / 80 = 1.
            dragOffset = ThumbRectangle.Contains(e.Location) ? e.Y - ThumbRectangle.Y : thumbLength / 2;
            MoveThumb(e.Y);
            base.OnMouseDown(e);
            ((DuiMouseEventArgs)e).Handled = true;
        }

        internal override void OnMouseMove(MouseEventArgs e)
        {
            // The thumb follows the pointer only while a drag started by OnMouseDown is active.
            if (dragOffset >= 0)
                MoveThumb(e.Y);
            base.OnMouseMove(e);
            ((DuiMouseEventArgs)e).Handled = true;
        }

        internal override void OnMouseUp(MouseEventArgs e)
        {
            // Resetting to -1 ends the drag, and the paint color falls back to hover or normal.
            dragOffset = -1;
            base.OnMouseUp(e);
            ((DuiMouseEventArgs)e).Handled = true;
        }

        private void MoveThumb(int y)
        {
            // With no travel room (Height ≤ thumb length), Value is left alone, which also avoids
            // dividing by zero or a negative number. Otherwise, with Height 100, thumb 20, offset
            // 10 and y 50, Value is 40 / 80 = 0.5, and the setter clamps anything outside 0–1.
            if (Height > thumbLength)
                Value = (double)(y - dragOffset) / (Height - thumbLength);
        }
    }
}
