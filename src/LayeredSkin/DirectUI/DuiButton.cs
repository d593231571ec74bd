/*
 * Draws a clickable button with three states (normal, hover, pressed), switched by the mouse
 * handlers wired in the constructor. On paint, DrawButton looks for the image that matches the
 * current state; if there is one it draws it and stops. Otherwise it fills a rounded-rectangle
 * path, built from the current size and Radius, in a colour shaded by state, then adds a gloss
 * gradient and a border if those are enabled. The single path object is rebuilt on resize and
 * before each vector paint, and is disposed with the control. The setters here only store values
 * and do not request a repaint themselves.
 */
namespace LayeredSkin.DirectUI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class DuiButton : DuiLabel
    {
        /// <summary>
        /// The rounded outline is reused across paints: UpdatePath resets and refills it instead of
        /// allocating a new one.
        /// </summary>
        private GraphicsPath path;
        private Image normalImage;
        private Image hoverImage;
        private Image pressedImage;
        private ControlStates state;
        private bool adaptImage;
        private Color baseColor;
        private bool isPureColor;
        private bool showBorder;
        /// <summary>
        /// Passed to AddRoundRect as the corner arc diameter, not as a radius, so 5 gives
        /// 5-pixel-wide corner arcs.
        /// </summary>
        private int radius;

        public DuiButton()
        {
            this.ControlState = ControlStates.Normal;
            this.adaptImage = true;
            this.baseColor = Color.White;
            base.BackColor = Color.Transparent;
            this.isPureColor = true;
            this.showBorder = true;
            this.radius = 5;
            this.path = new GraphicsPath();
            this.MouseDown += new EventHandler<DuiMouseEventArgs>(this.HandleMouseDown);
            this.MouseLeave += new EventHandler(this.HandleMouseLeave);
            this.MouseEnter += new EventHandler(this.HandleMouseEnter);
            this.MouseUp += new EventHandler<DuiMouseEventArgs>(this.HandleMouseUp);
        }

        private void HandleMouseDown(object sender, MouseEventArgs e)
        {
            this.ControlState = ControlStates.Pressed;
            // A second click within the double-click interval arrives here with Clicks == 2 and is
            // forwarded as a double-click, while the state still becomes Pressed.
            if (e.Clicks == 2)
            {
                this.OnMouseDoubleClick(e);
            }
        }

        private void HandleMouseLeave(object sender, EventArgs e)
        {
            this.ControlState = ControlStates.Normal;
        }

        private void HandleMouseEnter(object sender, EventArgs e)
        {
            this.ControlState = ControlStates.Hover;
        }

        private void HandleMouseUp(object sender, MouseEventArgs e)
        {
            // On release the state returns to Hover only if the pointer is still over the button,
            // so dragging off and letting go leaves it Normal.
            this.ControlState = this.IsMouseEnter ? ControlStates.Hover : ControlStates.Normal;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.UpdatePath();
        }

        private void UpdatePath()
        {
            // Sizes of 0 or 1 pixel are skipped, and the previous outline is kept as it is.
            if ((this.Width > 1) && (this.Height > 1))
            {
                this.path.Reset();
                this.AddRoundRect(0, 0, this.radius, base.Width, base.Height);
            }
        }

        private void AddRoundRect(int x, int y, int diameter, int width, int height)
        {
            // Left and top arcs are inset one pixel and right and bottom arcs two, so the border
            // pen stays inside the client area. For example, Width 100 and diameter 5 place the
            // right arcs at x = 93, ending at 98. The right and bottom positions come from the
            // control's own size.
            this.path.AddArc(x + 1, y + 1, diameter, diameter, 180f, 90f);
            this.path.AddArc(((base.Width - diameter) - 1) - 1, y + 1, diameter, diameter, 270f, 90f);
            this.path.AddArc(((base.Width - diameter) - 1) - 1, ((base.Height - diameter) - 1) - 1, diameter, diameter, 0f, 90f);
            this.path.AddArc(x + 1, ((base.Height - diameter) - 1) - 1, diameter, diameter, 90f, 90f);
            this.path.CloseFigure();
        }

        protected virtual void DrawButton(Graphics g)
        {
            // Pressed takes priority over Hover, and any other state uses NormalImage.
            Image image = this.ControlState == ControlStates.Pressed ? this.PressedImage
                : this.ControlState == ControlStates.Hover ? this.HoverImage : this.NormalImage;
            if (image != null)
            {
                // With AdaptImage the image is drawn at its own pixel size from the top-left
                // corner; otherwise it is stretched over the client rectangle. The return skips
                // the fill, gloss and border.
                g.DrawImage(image, this.AdaptImage ? new Rectangle(0, 0, image.Width, image.Height) : this.ClientRectangle);
                return;
            }
            // The path is rebuilt here as well as on resize, so a Radius change shows on the next
            // paint.
            this.UpdatePath();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Color pressed = ControlPaint.Dark(this.BaseColor, 0.1f);
            Color hover = ControlPaint.Light(this.BaseColor);
            // The colours are compared through ToArgb, so only the colour value decides, not
            // whether a Color is a named or known colour.
            if (hover.ToArgb() == this.BaseColor.ToArgb())
                hover = ControlPaint.Light(pressed); // 白色等已最亮的底色悬停时变暗
            Color color = this.ControlState == ControlStates.Pressed ? pressed
                : this.ControlState == ControlStates.Hover ? hover : this.BaseColor;
            using (SolidBrush brush = new SolidBrush(color))
                g.FillPath(brush, this.path);
            // A white gradient from alpha 150 down to fully transparent, top to bottom, is laid
            // over the state fill.
            if (!this.IsPureColor)
                using (LinearGradientBrush gloss = new LinearGradientBrush(this.ClientRectangle, Color.FromArgb(150, Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical))
                    g.FillPath(gloss, this.path);
            // The border colour comes from BaseColor alone, so it stays the same in every state.
            if (this.ShowBorder)
                using (Pen pen = new Pen(ControlPaint.Dark(this.BaseColor)))
                    g.DrawPath(pen, this.path);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The button body is painted before the base call, so whatever the base paint draws
            // lands on top of it.
            this.DrawButton(e.Graphics);
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The path is created and owned by this control, so it is released here.
                this.path.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnPrePaint(PaintEventArgs e)
        {
            // Each image is assigned back through its virtual setter, so an override of those
            // setters runs again before every paint.
            if (this.AdaptImage)
            {
                this.NormalImage = this.NormalImage;
                this.PressedImage = this.PressedImage;
                this.HoverImage = this.HoverImage;
            }
            base.OnPrePaint(e);
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool AutoSize
        {
            get
            {
                // Always reports true and ignores assignments; the attributes hide it from the
                // designer and IntelliSense.
                return true;
            }
            set
            {
            }
        }

        public virtual Image NormalImage
        {
            get
            {
                return this.normalImage;
            }
            set
            {
                this.normalImage = value;
            }
        }

        public virtual Image HoverImage
        {
            get
            {
                return this.hoverImage;
            }
            set
            {
                this.hoverImage = value;
            }
        }

        public virtual Image PressedImage
        {
            get
            {
                return this.pressedImage;
            }
            set
            {
                this.pressedImage = value;
            }
        }

        /// <summary>
        /// Written by the mouse handlers and read by DrawButton; setting it does not repaint.
        /// </summary>
        public ControlStates ControlState
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        public virtual bool AdaptImage
        {
            get
            {
                return this.adaptImage;
            }
            set
            {
                this.adaptImage = value;
            }
        }

        public Color BaseColor
        {
            get
            {
                return this.baseColor;
            }
            set
            {
                this.baseColor = value;
            }
        }

        public bool ShowBorder
        {
            get
            {
                return this.showBorder;
            }
            set
            {
                this.showBorder = value;
            }
        }

        public bool IsPureColor
        {
            get
            {
                return this.isPureColor;
            }
            set
            {
                this.isPureColor = value;
            }
        }

        /// <summary>
        /// Read on every vector paint through UpdatePath and used as the corner diameter in pixels.
        /// </summary>
        public int Radius
        {
            get
            {
                return this.radius;
            }
            set
            {
                this.radius = value;
            }
        }
    }
}
