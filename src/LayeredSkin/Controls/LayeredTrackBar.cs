/*
 * Draws a track bar on a layered control, either from a back and surface image pair or, when
 * either image is missing, as two colored lines, and turns mouse drags into a Value between 0 and
 * 1. Every visual setter goes through UpdateSurface, which reruns OnSizeChanged to recompute
 * ControlRectangle, resize to the back image when asked, and draw the surface image into the
 * inherited mask bitmap up to the filled position. OnLayeredPaint then draws the back image and
 * mask, or the lines, plus an optional thumb image picked by PointState. The mouse handlers track
 * a pressed flag and hover over the thumb, and while the button is held they move Value, which
 * raises ValueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LayeredSkin.DirectUI;
using System.Drawing.Design;

namespace LayeredSkin.Controls
{
    [ToolboxItem(true)]
    public class LayeredTrackBar:LayeredBaseControl
    {
        public LayeredTrackBar()
        {
            
        }

        #region 属性成员

        /// <summary>
        /// The setter stores any double without clamping; values that come from the mouse stay
        /// between 0 and 1 because GetCurrentPointControl clamps them.
        /// </summary>
        private double valueInternal = 0;

        [Description("滑块位置（0 - 1）")]
        public double Value
        {
            get {return valueInternal; }
            set {
                // An equal value returns early, so a drag that stays on the same percent step
                // raises no ValueChanged and causes no redraw.
                if (valueInternal == value) return;
                valueInternal = value;
                OnValueChanged();
            }
        }

        /// <summary>
        /// The images are used only when both BackImage and SurfaceImage are set; with either one
        /// null, painting falls back to lines.
        /// </summary>
        private Image backImage;
        [Description("底层图片，必须和SurfaceImage配对")]
        public Image BackImage
        {
            get { return backImage; }
            set { backImage = value;UpdateSurface(); }
        }

        private Image surfaceImage;
        [Description("表层图片,必须和BackImage配对")]
        public Image SurfaceImage
        {
            get { return surfaceImage; }
            set { surfaceImage = value; UpdateSurface(); }
        }


        private Image pointImage = null;
        [Description("指示滑块图片")]
        public Image PointImage
        {
            get { return pointImage; }
            set { pointImage = value; UpdateSurface();}
        }

        private Image pointImageHover = null;
        [Description("鼠标移入时的指示滑块图片")]
        public Image PointImageHover
        {
            get { return pointImageHover; }
            set { pointImageHover = value; UpdateSurface(); }
        }

        private Image pointImagePressed = null;
        [Description("鼠标按下时的指示滑块图片")]
        public Image PointImagePressed
        {
            get { return pointImagePressed; }
            set { pointImagePressed = value; UpdateSurface(); }
        }


        private Color backLineColor = Color.Red;
        [Description("底层线条颜色")]
        public Color BackLineColor
        {
            get { return backLineColor; }
            set { backLineColor = value; UpdateSurface(); }
        }

        private Color surfaceLineColor = Color.Green;
        [Description("表层线条颜色")]
        public Color SurfaceLineColor
        {
            get { return surfaceLineColor; }
            set { surfaceLineColor = value; UpdateSurface(); }
        }

        /// <summary>
        /// This is the pen width in line mode, and in both modes it is the inset of the track: half
        /// of it is skipped at the start, and the usable length is the rectangle size minus the
        /// whole width.
        /// </summary>
        private int lineWidth = 20;
        [Description("线条宽度")]
        public int LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; UpdateSurface(); }
        }


        /// <summary>
        /// When true and both images are set, OnSizeChanged forces Size to the back image size, so
        /// images are drawn at 1:1.
        /// </summary>
        private bool adaptImage = true;
        [Description("控件适应图片大小，否则图片将缩放以适应控件")]
        public virtual bool AdaptImage
        {
            get { return adaptImage; }
            set { adaptImage = value; UpdateSurface(); }
        }


        private Orientations orientation = Orientations.Horizontal;
        [Description("显示方向")]
        public Orientations Orientation
        {
            get { return orientation; }
            set { orientation = value; UpdateSurface(); }
        }

        private bool mouseCanControl = true;
        [Description("是否可以通过鼠标控制滚动值")]
        public bool MouseCanControl
        {
            get { return mouseCanControl; }
            set { mouseCanControl = value; }
        }

        /// <summary>
        /// Set on mouse down and cleared on mouse up, leave and capture change; MouseControl moves
        /// Value only while it is set, and the pressed thumb image is drawn only while it holds.
        /// </summary>
        private bool isDown = false;

        private ControlStates pointState = ControlStates.Normal;
        [Browsable(false)]
        public ControlStates PointState
        {
            set { pointState = value; UpdateSurface(); }
            get { return pointState; }
        }

        /// <summary>
        /// OnSizeChanged overwrites this on every pass, so a value set from outside lasts only
        /// until the next surface update.
        /// </summary>
        private Rectangle controlRect = new Rectangle();
        [Description("控制区域，用图片自定义时设置，也是表层图片绘制区域")]
        public Rectangle ControlRectangle
        {
            get { return controlRect; }
            set
            {
                // The change check also stops the recursion: the setter calls UpdateSurface, which
                // enters OnSizeChanged again, sets the same rectangle, and stops here.
                if (controlRect != value)
                {
                    controlRect = value;
                    UpdateSurface();
                }
            }
        }
        #endregion

        /// <summary>
        /// 有底层与表层图片时为底层图片的尺寸，否则为控件尺寸
        /// </summary>
        protected override Size GetDrawableWidthHeight()
        {
            return this.BackImage != null && this.SurfaceImage != null ? this.BackImage.Size : base.GetDrawableWidthHeight();
        }

        /// <summary>
        /// Every property change runs the full layout pass, not just a repaint, so the mask is
        /// redrawn each time.
        /// </summary>
        private void UpdateSurface()
        {
            OnSizeChanged(new EventArgs());
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // With zero width or height nothing is laid out, and ControlRectangle keeps its
            // previous value.
            if (Width == 0 || Height == 0) return;

            //设置控制区域
            if(this.BackImage==null||this.SurfaceImage==null)
                this.ControlRectangle = new Rectangle(0, 0, this.Width, this.Height);
            else
                this.ControlRectangle = new Rectangle(0, 0, this.BackImage.Size.Width, this.BackImage.Size.Height);


            base.OnSizeChanged(e);

            // Line mode ends here, because the mask work below needs both images.
            if (this.BackImage == null || this.SurfaceImage == null) return;
            
            //是否像素匹配
            if (this.AdaptImage)
            {
                // Changing Size raises OnSizeChanged again; that nested pass sets the same size,
                // so it does not nest any further.
                this.Size = this.BackImage.Size;
            }

            //根据图片分割设置遮罩显示区域
            Graphics g = Graphics.FromImage(this.maskBitmap);
            // Copies the ControlRectangle part of the surface image into the mask, scaled from
            // image space to control pixels; with a 200x40 back image, a 400x80 control and
            // AdaptImage off, the source (0,0,200,40) lands on (0,0,400,80).
            g.DrawImage(this.surfaceImage, new Rectangle((int)(this.ControlRectangle.X * Width / (double)GetDrawableWidthHeight().Width), 
                (int)(this.ControlRectangle.Y * Height / (double)GetDrawableWidthHeight().Height),
                (int)(this.ControlRectangle.Width * Width / (double)GetDrawableWidthHeight().Width), 
                (int)(this.ControlRectangle.Height * Height / (double)GetDrawableWidthHeight().Height)),
                this.ControlRectangle, GraphicsUnit.Pixel);
            

            if (this.Orientation == Orientations.Horizontal)
            {
                // maskHeight is the rectangle height scaled to control pixels plus one, so the
                // example above gives 40 / 40 * 80 + 1 = 81.
                maskHeight =(int)(this.ControlRectangle.Height /
                    (double)GetDrawableWidthHeight().Height * this.Height) + 1;
                
                // The span passed to RectFilter starts half a line width in and grows with Value
                // over the width minus one line width; with X 0, width 200, LineWidth 20 and Value
                // 0.5 it runs from 10 to 100.
                RectFilter(g, false, this.ControlRectangle.X + this.LineWidth / 2,
                    this.ControlRectangle.X+this.LineWidth/2 + (int)((this.ControlRectangle.Width - this.LineWidth)*this.Value), 1);
            }
            else
            {
                // For a vertical bar the same span is taken along Y, and maskWidth is scaled the
                // same way as maskHeight.
                maskWidth = (int)(this.ControlRectangle.Width /
                    (double)GetDrawableWidthHeight().Width * this.Width) + 1;
                RectFilter(g, false, this.ControlRectangle.Y+this.LineWidth / 2,
                    this.ControlRectangle.Y + this.LineWidth / 2 + (int)((this.ControlRectangle.Height - this.LineWidth) * this.Value), 1);
            }

            g.Dispose();
        }

        protected override void OnLayeredPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnLayeredPaint(e);
            Paint(e.Graphics);
        }

        private void Paint(Graphics g)
        {

            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Both bitmaps are stretched from the drawable size, which is the back image size
            // here, onto the whole control, and the mask from OnSizeChanged goes over the back
            // image.
            if (this.BackImage != null && this.SurfaceImage != null)
            {
                g.DrawImage(this.BackImage,new Rectangle(0,0,Width,Height),0,0, 
                    GetDrawableWidthHeight().Width,
                    GetDrawableWidthHeight().Height,GraphicsUnit.Pixel);
                g.DrawImage(this.maskBitmap, new Rectangle(0, 0, Width, Height), 0, 0,
                    GetDrawableWidthHeight().Width,
                    GetDrawableWidthHeight().Height, GraphicsUnit.Pixel);
            }
            else
            {
                // The pens are created and disposed on each paint, so a color or width change
                // takes effect on the next paint.
                using (Pen backPen = new Pen(this.backLineColor, this.lineWidth))
                using (Pen surfacePen = new Pen(this.surfaceLineColor, this.lineWidth))
                {
                    if (this.orientation == Orientations.Horizontal)
                    {
                        // The line is centered in the rectangle height and inset half a pen at
                        // each end; with X 0, width 200 and lineWidth 20 it runs from 10 to 190,
                        // and Value 0.5 fills it from 10 to 100.
                        int y = this.ControlRectangle.Height / 2;
                        int start = this.ControlRectangle.X + this.lineWidth / 2;
                        int end = this.ControlRectangle.X + this.ControlRectangle.Width - this.lineWidth / 2;
                        g.DrawLine(backPen, new Point(start, y), new Point(end, y));
                        g.DrawLine(surfacePen, new Point(start, y), new Point(start + (int)((end - start) * this.Value), y));
                    }
                    else
                    {
                        int x = this.ControlRectangle.Width / 2;
                        int start = this.ControlRectangle.Y + this.lineWidth / 2;
                        int end = this.ControlRectangle.Y + this.ControlRectangle.Height - this.lineWidth / 2;
                        g.DrawLine(backPen, new Point(x, start), new Point(x, end));
                        g.DrawLine(surfacePen, new Point(x, start), new Point(x, start + (int)((end - start) * this.Value)));
                    }
                }
            }

            
            // The thumb is centered on the filled end: its left edge is (ControlRectangle.Width -
            // lineWidth) * Value + lineWidth / 2 minus half the image width, and it is centered
            // across the control. OnMouseMove repeats this formula for hit testing, so the two
            // must change together.
            Rectangle rectangle = new Rectangle();
            if (PointImage != null)
            {
                if(this.orientation==Orientations.Horizontal)
                    rectangle = new Rectangle((int)((this.ControlRectangle.Width - this.lineWidth) * this.Value + this.lineWidth/2 -this.PointImage.Width/2), Height / 2  - PointImage.Height / 2, PointImage.Width, PointImage.Height);
                else
                    rectangle = new Rectangle(Width / 2 - PointImage.Width / 2, (int)(((this.ControlRectangle.Height) - this.lineWidth) * this.Value + this.lineWidth / 2 - this.PointImage.Height / 2), PointImage.Width, PointImage.Height);
                
                // The hover and pressed images fall back to PointImage when they are null, and the
                // pressed branch draws only while isDown is set.
                if (this.pointState==ControlStates.Normal)
                    g.DrawImage(this.pointImage,rectangle);
                else if (this.pointState == ControlStates.Hover)
                    if (this.pointImageHover != null)
                        g.DrawImage(this.pointImageHover, rectangle);
                    else
                        g.DrawImage(this.pointImage, rectangle);
                else if(this.isDown)
                    if (this.pointImagePressed != null)
                        g.DrawImage(this.pointImagePressed, rectangle);
                    else
                        g.DrawImage(this.pointImage, rectangle);
            }

        }


        #region 鼠标事件

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The drag update runs before the hit test, so hover is checked against the thumb at
            // its new Value.
            MouseControl(e);
            if (PointImage == null) return;
            //判断指针是否处于点上
            Rectangle rectangle;
            if (this.orientation == Orientations.Horizontal)
                rectangle = new Rectangle(
                    (int)((this.ControlRectangle.Width - this.lineWidth) * this.Value + this.lineWidth / 2 -this.PointImage.Width / 2), 
                    Height / 2 - PointImage.Height / 2, PointImage.Width, PointImage.Height);
            else
                rectangle = new Rectangle(Width / 2 - PointImage.Width / 2,
                    (int)((this.ControlRectangle.Height - this.lineWidth) * this.Value + this.lineWidth / 2 - this.PointImage.Height / 2),
                    PointImage.Width, PointImage.Height);

            // Only Normal and Hover swap here; a Pressed state set by mouse down stays as it is
            // while the mouse moves.
            if (rectangle.Contains(e.Location))
            {
                if (this.PointState == ControlStates.Normal)
                {
                    this.PointState = ControlStates.Hover;
                    this.UpdateSurface();
                }
            }
            else
            {
                if (this.PointState == ControlStates.Hover)
                {
                    this.PointState = ControlStates.Normal;
                    this.UpdateSurface();
                }
            }
        }

        /// <summary>
        /// Acts only while the button is held and mouse control is on, using the live cursor
        /// position; the percent from GetCurrentPointControl becomes a 0 to 1 Value, so a drag
        /// moves in steps of 0.01.
        /// </summary>
        private void MouseControl(MouseEventArgs e)
        {
            if (this.mouseCanControl&& isDown)
            {
                Point curPoint = GetCurrentPointControl();
                if (this.Orientation == Orientations.Horizontal)
                    this.Value = curPoint.X/100.0;
                else
                    this.Value = curPoint.Y/100.0;
                UpdateSurface();
            }
        }

        /// <summary>
        /// Converts the cursor to a whole percent along the track. With a ControlRectangle width of
        /// 200, LineWidth 20 and cursor X 110, integer division gives (110 - 0 - 10) * 100 / 180 =
        /// 55, so Value becomes 0.55. Positions before or past the ends clamp to 0 or 100, and
        /// Math.Max(1, ...) keeps the divisor positive when the line is as wide as the rectangle.
        /// </summary>
        private Point GetCurrentPointControl()
        {
            Point point = this.PointToClient(Control.MousePosition);
            int width = Math.Max(1, this.ControlRectangle.Width - this.LineWidth);
            int height = Math.Max(1, this.ControlRectangle.Height - this.LineWidth);
            int x = (point.X - this.ControlRectangle.X - this.LineWidth / 2) * 100 / width;
            int y = (point.Y - this.ControlRectangle.Y - this.LineWidth / 2) * 100 / height;
            return new Point(Math.Max(0, Math.Min(100, x)), Math.Max(0, Math.Min(100, y)));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // isDown is set before MouseControl, so a plain click makes Value jump to the cursor.
            isDown = true;
            this.PointState = ControlStates.Pressed;
            MouseControl(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            isDown = false;
            // The thumb goes back to Hover only if the base control still reports the mouse over
            // it.
            this.PointState = this.MouseState == ControlStates.Hover ? ControlStates.Hover : ControlStates.Normal;
            MouseControl(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving ends any drag, so Value stops following the cursor even while the button is
            // still held.
            isDown = false;
            this.PointState = ControlStates.Normal;
            UpdateSurface();
        }

        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            base.OnMouseCaptureChanged(e);
            UpdateSurface();
            // Losing capture also ends the drag; the thumb returns to Normal unless the base
            // control still reports Hover.
            isDown = false;
            if (this.MouseState == ControlStates.Normal
                || this.MouseState == ControlStates.Pressed) this.PointState = ControlStates.Normal;
        }

        #endregion


        #region 处理事件

        [Description("value改变之后发生")]
        public event EventHandler ValueChanged;


        protected virtual void OnValueChanged()
        {
            // The surface is redrawn before ValueChanged is raised, so handlers run after the mask
            // already shows the new value.
            UpdateSurface();
            if (this.ValueChanged != null)
                this.ValueChanged(this, new EventArgs());
        }
        #endregion
    }
}
