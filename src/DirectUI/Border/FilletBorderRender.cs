/*
 * Draws a rectangle border with rounded corners. CreateBorder builds the outline path from a
 * rectangle and the corner diameter, and RenderBorder strokes a given path with a pen made from
 * the current width, colour and dash settings. Every property setter raises the border-changed
 * notification, so each change of a setting reports itself, including the six assignments in the
 * constructor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Design;

namespace LayeredSkin.DirectUI
{
    /// <summary>
    /// 具有圆角的矩形边框。
    /// </summary>
    public class FilletBorderRender : DuiBorderRender
    {
        /// <summary>
        /// Diameter of each corner arc in pixels; half of it is how far each straight edge is inset
        /// from the corner.
        /// </summary>
        private int arcWidth;
        private int borderWidth;
        private Color borderColor;
        private DashStyle dashStyle;
        private DashCap dashCap;
        private float[] dashPattern;
        /// <summary>
        /// 初始化 FilletBorderRender 类的新实例
        /// </summary>
        public FilletBorderRender(int arcWidth, int width, Color color)
        {
            this.ArcWidth = arcWidth;
            this.BorderWidth = width;
            this.BorderColor = color;
            // Dashes default to solid lines; the 4-on, 4-off pattern only takes effect once
            // DashStyle is Custom.
            this.DashStyle = DashStyle.Solid;
            this.DashCap = DashCap.Round;
            this.DashPattern = new float[] { 4.0f, 4.0f };
        }

        /// <summary>
        /// 圆角的直径。
        /// </summary>
        public int ArcWidth
        {
            get { return this.arcWidth; }
            set
            {
                this.arcWidth = value;
                this.OnBorderRenderChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// 获取或设置边框的宽度。
        /// </summary>
        public int BorderWidth
        {
            get { return this.borderWidth; }
            set
            {
                this.borderWidth = value;
                this.OnBorderRenderChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// 获取或设置边框的颜色。
        /// </summary>
        public Color BorderColor
        {
            get { return this.borderColor; }
            set
            {
                this.borderColor = value;
                this.OnBorderRenderChanged(EventArgs.Empty);
            }
        }

        public DashStyle DashStyle
        {
            get { return this.dashStyle; }
            set
            {
                this.dashStyle = value;
                this.OnBorderRenderChanged(EventArgs.Empty);
            }
        }
        public DashCap DashCap
        {
            get { return this.dashCap; }
            set
            {
                this.dashCap = value;
                this.OnBorderRenderChanged(EventArgs.Empty);
            }
        }
        public float[] DashPattern
        {
            get { return this.dashPattern; }
            set
            {
                this.dashPattern = value;
                this.OnBorderRenderChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// 呈现一个边框。
        /// </summary>
        /// <param name="g"></param>
        /// <param name="path"></param>
        public override void RenderBorder(Graphics g, GraphicsPath path)
        {
            // Anti-aliasing is set on the caller's Graphics and stays set after this call.
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Pen pen = new Pen(this.BorderColor, this.BorderWidth);
            pen.DashStyle = this.DashStyle;
            pen.DashCap = this.DashCap;
            // The stored pattern is applied only for the Custom style; other styles use their
            // built-in dashes, and a null pattern leaves the pen's default.
            if (this.DashStyle == DashStyle.Custom && this.DashPattern != null)
                pen.DashPattern = this.DashPattern;
            g.DrawPath(pen, path);
            pen.Dispose();
        }

        /// <summary>
        /// 处理圆角。
        /// </summary>
        /// <param name="path"></param>
        private void AddFilletRectangle(GraphicsPath path, int x0, int y0, int x1, int y1, int arcWidth)
        {
            // Integer halving means an odd diameter such as 9 gives a radius of 4.
            int radius = arcWidth / 2;
            // Segments run clockwise from the top-left corner, each arc followed by the straight
            // edge to the next corner; the final left edge leads back to the first arc without an
            // explicit CloseFigure.
            path.AddArc(x0, y0, arcWidth, arcWidth, 180, 90);
            path.AddLine(x0 + radius, y0, x1 - radius, y0);

            path.AddArc(x1 - arcWidth, y0, arcWidth, arcWidth, 270, 90);
            path.AddLine(x1, y0 + radius, x1, y1 - radius);

            path.AddArc(x1 - arcWidth, y1 - arcWidth, arcWidth, arcWidth, 0, 90);
            path.AddLine(x1 - radius, y1, x0 + radius, y1);

            path.AddArc(x0, y1 - arcWidth, arcWidth, arcWidth, 90, 90);
            path.AddLine(x0, y1 - radius, x0, y0 + radius);
        }
        public override GraphicsPath CreateBorder(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            // Right and Bottom lie one past the rectangle, so subtracting one keeps the outline on
            // its last pixel column and row; for a 100 by 50 rectangle at the origin with diameter
            // 20, the top edge runs from (10,0) to (89,0).
            this.AddFilletRectangle(path, rect.X, rect.Y, rect.Right - 1, rect.Bottom - 1, this.ArcWidth);
            return path;
        }
    }
}
