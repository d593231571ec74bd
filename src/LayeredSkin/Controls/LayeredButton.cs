/*
 * A button that draws one of three images chosen by mouse state, then draws a cached bitmap of its
 * text with a halo on top. InitMask rebuilds that text bitmap whenever the text, font, fore color,
 * halo, rendering hint, show mode or size changes, so painting only has to copy it at
 * TextLocationOffset. Mouse enter, leave, left-button down and up, and focus loss move
 * controlState between Normal, Hover and Pressed, and each move triggers a repaint. Size changes
 * also reset the control Region to a full rectangle. Dispose releases the path, the string format
 * and the text bitmap.
 */
using LayeredSkin.Utility;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Security.Permissions;
using System.Windows.Forms;

namespace LayeredSkin.Controls
{
    /// <summary>
    /// 按钮控件
    /// </summary>
    [ToolboxItem(true)]
    public class LayeredButton : LayeredBaseControl
    {
        public LayeredButton()
        {
            // The format must exist before InitMask runs, because InitMask passes it to the halo
            // renderer; centered alignment places the text in the middle of ClientRectangle.
            stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            InitMask();
        }

        #region 属性字段
        [Description("正常状态下的按钮图像")]
        public virtual Image NormalImage
        {
            get { return normalImage; }
            // The state images are read fresh on every paint, so a repaint is enough and no cached
            // bitmap needs rebuilding.
            set { normalImage = value; Invalidate(); }
        }
        [Description("鼠标移入时的按钮图像")]
        public virtual Image HoverImage
        {
            get { return hoverImage; }
            set { hoverImage = value; Invalidate(); }
        }
        [Description("鼠标按下时的按钮图像")]
        public virtual Image PressedImage
        {
            get { return pressedImage; }
            set { pressedImage = value; Invalidate(); }
        }
        [Browsable(false)]
        public ControlStates ControlState
        {
            get { return controlState; }
            // Any state set here only lasts until the next mouse or focus handler overwrites it.
            set { controlState = value; Invalidate(); }
        }
        [Description("控件适应图片大小，否则图片将缩放以适应控件")]
        public virtual bool AdaptImage
        {
            get { return adaptImage; }
            set { adaptImage = value; Invalidate(); }
        }
        [Description("文字渲染模式")]
        public virtual TextRenderingHint TextRenderingHint
        {
            get { return textRenderingHint; }
            // The text bitmap is cached, so every setting that changes its pixels must call
            // InitMask; a plain Invalidate would redraw the old bitmap.
            set { textRenderingHint = value; InitMask(); Invalidate(); }
        }
        [Description("标题文字光圈颜色")]
        public virtual Color HaloColor
        {
            get { return haloColor; }
            set { haloColor = value; InitMask(); Invalidate(); }
        }
        [Description("标题文字光圈大小")]
        public virtual int HaloSize
        {
            get { return haloSize; }
            set { haloSize = value; InitMask(); Invalidate(); }
        }
        [Description("文字显示模式")]
        public virtual TextShowModes TextShowMode
        {
            get { return textShowMode; }
            set { textShowMode = value; InitMask(); Invalidate(); }
        }
        [Description("文本位置偏移量")]
        public virtual Point TextLocationOffset
        {
            get { return textLocationOffset; }
            // The offset only moves where the cached bitmap is drawn, so the bitmap does not need
            // to be rebuilt.
            set { textLocationOffset = value; Invalidate(); }
        }

        private StringFormat stringFormat;
        private GraphicsPath graphicsPath;
        private Image normalImage;
        private Image hoverImage;
        private Image pressedImage;
        private ControlStates controlState;
        private bool holdFocus;
        private TextRenderingHint textRenderingHint;
        private Image imageMask;
        private Color haloColor;
        private int haloSize;
        private TextShowModes textShowMode;
        private Point textLocationOffset;
        private Color inBaseColor;
        private int inRadius;
        private bool adaptImage;
        private bool showBorder;

        /// <summary>
        /// 底色
        /// </summary>
        [Description("底色")]
        public virtual Color BaseColor
        {
            get { return inBaseColor; }
            set
            {
                inBaseColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 圆角大小，0以上，包括0
        /// </summary>
        [Description("圆角大小，0以上，包括0")]
        public virtual int Radius
        {
            get { return inRadius; }
            set
            {
                // Negative values are clamped, so setting -5 stores 0.
                if (value < 0)
                    inRadius = 0;
                else
                    inRadius = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 显示边框
        /// </summary>
        [Description("显示边框")]
        public bool ShowBorder
        {
            get { return showBorder; }
            set
            {
                showBorder = value;
                Invalidate();
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // Changing the text rebuilds the cached text bitmap; otherwise the old caption
                // would still be painted.
                InitMask();
                Invalidate();
            }
        }
        private bool isPureColor;
        [Description("是否是纯色，如果为True则不绘制渐变遮罩层")]
        public virtual bool IsPureColor
        {
            get { return isPureColor; }
            set
            {
                isPureColor = value;
                Invalidate();
            }
        }
        #endregion

        #region 鼠标、焦点相关事件
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving resets to Normal even while the button is held, so a drag off the control
            // drops the pressed look.
            controlState = ControlStates.Normal;
            Invalidate();
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            controlState = ControlStates.Hover;
            Invalidate();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button changes the state; right or middle clicks leave the image as it
            // is.
            if (e.Button == MouseButtons.Left)
            {
                controlState = ControlStates.Pressed;
                Invalidate();
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                // Release returns to Normal rather than Hover, even though the pointer is still
                // over the control.
                controlState = ControlStates.Normal;
                Invalidate();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Called with no arguments, SetRegion covers the full new Width and Height. InitMask
            // then renders the text into the new ClientRectangle so that it stays centered.
            SetRegion();
            InitMask();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            InitMask();
            Invalidate();
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            InitMask();
            Invalidate();
        }
        #endregion

        #region Paint绘制函数

        /// <summary>
        /// 绘制事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLayeredPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            DrawButton(g);
        }
        protected virtual void DrawText()
        {
        }
        /// <summary>
        /// 按钮绘制函数
        /// </summary>
        /// <param name="g">绘制引用</param>
        protected virtual void DrawButton(Graphics g)
        {
            Image drawImage = null;

            // A state outside these three cases leaves drawImage null, so only the text is drawn.
            switch (controlState)
            {
                case ControlStates.Hover:
                    drawImage = HoverImage;
                    break;
                case ControlStates.Normal:
                    drawImage = NormalImage;
                    break;
                case ControlStates.Pressed:
                    drawImage = PressedImage;
                    break;
            }

            g.SmoothingMode = SmoothingMode.HighQuality;
            if (drawImage != null)
            {
                // With AdaptImage the image keeps its own size. Normal and Hover images are
                // anchored top-left, while the Pressed image is right-aligned; for example, a 100
                // px wide control with an 80 px image draws it at x = 20. Without AdaptImage the
                // image is stretched over the whole control.
                if (AdaptImage)
                {
                    if (controlState == ControlStates.Hover || controlState == ControlStates.Normal)
                    {
                        g.DrawImage(drawImage, new Rectangle(0, 0, drawImage.Width, drawImage.Height));
                    }
                    else
                    {
                        g.DrawImage(drawImage, new Rectangle(Size.Width - drawImage.Width, 0, drawImage.Width, drawImage.Height));
                    }
                }
                else
                {
                    g.DrawImage(drawImage, new Rectangle(0, 0, Width, Height));
                }
            }
            //绘制文字
            if (imageMask != null)
            {
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                // The bitmap is drawn at its own size, shifted by the offset, and it was rendered
                // against ClientRectangle.
                g.DrawImage(imageMask, TextLocationOffset.X, TextLocationOffset.Y, imageMask.Width, imageMask.Height);
            }
        }

        private void InitMask()
        {
            // In design mode no bitmap is built, so the caption does not appear in the designer.
            // Outside design mode the old bitmap is disposed before it is replaced.
            if (!DesignMode)
            {
                if (imageMask != null)
                    imageMask.Dispose();
                // With TextShowModes.None an empty string is rendered, which hides the caption
                // while still producing a bitmap.
                imageMask = HaloText.MakeGlowEffectText(TextShowMode != TextShowModes.None ?
                Text : string.Empty, Font, ForeColor, HaloColor, HaloSize, ClientRectangle, stringFormat, TextRenderingHint);
            }
        }
        #endregion

        #region 焦点事件
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Records that the control holds focus; losing focus clears it below.
            holdFocus = true;
        }
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Losing focus also clears a stuck Pressed or Hover state and repaints.
            controlState = ControlStates.Normal;
            holdFocus = false;
            Invalidate();
        }
        #endregion

        #region 设置异形窗体
        private void SetRegion(int x = 0, int y = 0, int w = 0, int h = 0)
        {
            // The whole size is used only when both w and h are zero; if just one is zero, both
            // values are kept as given.
            if (w == 0 && h == 0)
            {
                w = Width;
                h = Height;
            }
            // The path is created once and reused; Reset clears the previous rectangle so the
            // shapes do not pile up across resizes.
            if (graphicsPath == null)
                graphicsPath = new GraphicsPath();
            graphicsPath.Reset();
            graphicsPath.AddRectangle(new Rectangle(x, y, w, h)); ;
            // The region clips painting and hit-testing to this rectangle.
            Region = new Region(graphicsPath);
        }
        #endregion

        #region 资源释放函数
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on an explicit dispose. Setting each field to
            // null makes the null checks skip it if Dispose runs again.
            if (disposing)
            {
                if (graphicsPath != null)
                {
                    graphicsPath.Dispose();
                    graphicsPath = null;
                }

                if (stringFormat != null)
                {
                    stringFormat.Dispose();
                    stringFormat = null;
                }
                if (imageMask != null)
                {
                    imageMask.Dispose();
                    imageMask = null;
                }

            }
            // The base dispose runs last, after this class has released its own resources.
            base.Dispose(disposing);
        }
        #endregion
    }
}
