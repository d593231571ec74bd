using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using LayeredSkin.Drawing;

namespace LayeredSkin.Controls
{
    /// <summary>
    /// 增强的图片控件
    /// </summary>
    [ToolboxItem(true)]
    public class LayeredPictureBox : LayeredBaseControl
    {
        #region Fields

        private PictureBoxSizeMode mSizeMode = PictureBoxSizeMode.Normal;

        private readonly Timer mTimer = new Timer();
        private bool mImageIsDirty = false;

        private Image[] mImages = new Image[] { };
        private int mFrames = 0;
        private int mCurrentFrame = 0;
        private FrameDimension mDimension = null;

        private bool mMultiImageAnimation = false;
        private bool mMultiImageAnimationReseted = false;

        private EventHandler<EventArgs> mFrameChanged;

        private Image[] mResultImages = new Image[] { };
        private readonly ColorMatrixConverter mConverter = new ColorMatrixConverter();
        private Image mDefaultImage;

        #endregion

        #region Properties

        /// <summary>
        /// 处理图像和控件大小
        /// </summary>
        [Description("处理图像和控件大小")]
        [DefaultValue(typeof(PictureBoxSizeMode), "Normal")]
        public PictureBoxSizeMode SizeMode
        {
            get { return this.mSizeMode; }
            set { this.mSizeMode = value; Invalidate(); }
        }

        /// <summary>
        /// 多张图片播放定时器的时间间隔
        /// </summary>
        [Description("多张图片播放定时器的时间间隔")]
        public int Interval
        {
            get { return this.mTimer.Interval; }
            set { this.mTimer.Interval = value; }
        }

        /// <summary>
        /// 多张图片合成动画
        /// </summary>
        [Description("多张图片合成动画")]
        public bool MultiImageAnimation
        {
            get { return this.mMultiImageAnimation; }
            set
            {
                this.mMultiImageAnimation = value;

                // 重设动画标记
                this.mMultiImageAnimationReseted = false;

                if (this.mImages != null && this.mImages.Length > 0)
                {
                    PlayMultiImageAnimationWithoutTimer(0);
                }
            }
        }

        /// <summary>
        /// 图片，支持Gif播放
        /// </summary>
        [Description("图片，支持Gif播放")]
        public Image Image
        {
            get { return this.mImages.Length > 0 ? this.mImages[0] : null; }
            set
            {
                Stop();

                this.mMultiImageAnimationReseted = false;

                var previousConverter =
                    CreateColorMatrixConverter(ResultImage ?? DefaultImage);

                this.mImageIsDirty = true;

                if (value == null)
                {
                    this.mImages = new Image[] { };
                }
                else if (value.RawFormat.Equals(ImageFormat.Gif))
                {
                    this.mTimer.Tick -= TimerTick;
                    this.mTimer.Tick += TimerTick;

                    this.mImages = new[] { value };
                    this.mFrames = value.GetFrameCount(FrameDimension.Time);
                    this.mDimension = new FrameDimension(value.FrameDimensionsList[0]);

                    this.mCurrentFrame = this.mFrames == 1 ? 0 : -1;
                }
                else
                {
                    this.mImages = new[] { value };
                }

                RaiseImagePropertyChanged(previousConverter);

                Invalidate();
            }
        }

        /// <summary>
        /// 图片集
        /// </summary>
        [Description("图片集")]
        public Image[] Images
        {
            get
            {
                return ResultImages;
            }
            set
            {
                Stop();

                this.mMultiImageAnimationReseted = false;

                var previousConverter =
                    CreateColorMatrixConverter(ResultImage ?? DefaultImage);

                this.mImageIsDirty = true;

                this.mImages = value == null ? new Image[] { } : new Image[value.Length];

                for (int i = 0, len = this.mImages.Length; i < len; i++)
                {
                    this.mImages[i] = value[i];
                }

                RaiseImagePropertyChanged(previousConverter);

                Invalidate();
            }
        }

        /// <summary>
        /// 不支持前景
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        /// <summary>
        /// 前景颜色变更
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler ForeColorChanged
        {
            add { base.ForeColorChanged += value; }
            remove { base.ForeColorChanged -= value; }
        }

        /// <summary>
        /// 不支持字体
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }

        /// <summary>
        /// 字体变更
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler FontChanged
        {
            add { base.FontChanged += value; }
            remove { base.FontChanged -= value; }
        }

        /// <summary>
        /// 没有图片时显示的默认图片
        /// </summary>
        [Description("没有图片时显示的默认图片")]
        public Image DefaultImage
        {
            get { return this.mDefaultImage; }
            set { this.mDefaultImage = value; Invalidate(); }
        }

        /// <summary>
        /// 当前要绘制的图片（当前图片或帧，否则为默认图片）
        /// </summary>
        [Browsable(false)]
        public Image ResultImage
        {
            get
            {
                return this.mResultImages.Length == 0 ? DefaultImage
                    : this.mResultImages[this.mMultiImageAnimation ? Math.Max(0, this.mCurrentFrame) % this.mResultImages.Length : 0];
            }
        }

        /// <summary>
        /// 经转换器处理后的图片集
        /// </summary>
        [Browsable(false)]
        public Image[] ResultImages
        {
            get { return this.mResultImages; }
        }

        /// <summary>
        /// 图片到 ResultImage、ResultImages 的转换器
        /// </summary>
        [Browsable(false)]
        public ColorMatrixConverter DefaultImageConverter
        {
            get { return this.mConverter; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 创建持有当前转换结果（image 所在的图片集）的转换器，供图片改变后释放
        /// </summary>
        private ColorMatrixConverter CreateColorMatrixConverter(Image image)
        {
            return this.mConverter.Detach();
        }

        /// <summary>
        /// 图片改变后更新 ResultImage 与 ResultImages（转换器未启用时为原图），并释放之前的转换结果
        /// </summary>
        private void RaiseImagePropertyChanged(ColorMatrixConverter previous)
        {
            this.mResultImages = this.mConverter.Enabled ? Array.ConvertAll(this.mImages, this.mConverter.Convert) : (Image[])this.mImages.Clone();
            previous.Dispose();
        }

        private void ResetGifAnimation()
        {
            if (this.mImageIsDirty)
            {
                if (this.mImages.Length > 0)
                {
                    var img = this.mImages[0];
                    if (img != null && img.RawFormat.Equals(ImageFormat.Gif))
                    {
                        this.mFrames = img.GetFrameCount(FrameDimension.Time);
                        this.mDimension = new FrameDimension(img.FrameDimensionsList[0]);
                        this.mCurrentFrame = this.mFrames == 1 ? 0 : -1;
                    }
                    else
                    {
                        this.mFrames = 0;
                        this.mCurrentFrame = 0;
                    }
                }
                else
                {
                    this.mFrames = 0;
                    this.mCurrentFrame = 0;
                }

                this.mImageIsDirty = false;
            }
        }

        /// <summary>
        /// 播放
        /// </summary>
        public void Play()
        {
            ResetGifAnimation();

            if (this.MultiImageAnimation && !this.mMultiImageAnimationReseted)
            {
                PlayMultiImageAnimationWithoutTimer(0);
            }

            this.mTimer.Start();
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            this.mMultiImageAnimationReseted = false;

            this.mTimer.Stop();
        }

        private void PlayMultiImageAnimationWithoutTimer(int frameIndex)
        {
            if (this.mMultiImageAnimation && this.mImages.Length > 0)
            {
                var converter = this.DefaultImageConverter;
                var isEnabled = converter.Enabled;

                converter.Enabled = false;

                this.mCurrentFrame = frameIndex % this.mImages.Length;

                converter.Enabled = isEnabled;

                this.mMultiImageAnimationReseted = true;
            }
        }

        private void TimerTick(object sender, EventArgs e)
        {
            if (this.mImageIsDirty)
            {
                return;
            }

            if (this.mFrames <= 1)
            {
                if (this.mMultiImageAnimation)
                {
                    this.mCurrentFrame++;

                    var imgCount = this.mImages.Length;

                    if (imgCount > 0)
                    {
                        var idx = this.mCurrentFrame % imgCount;

                        PlayMultiImageAnimationWithoutTimer(idx);

                        Invalidate();

                        if (this.mFrameChanged != null)
                        {
                            this.mFrameChanged(this,
                                new PictureBoxFrameChangedEventArgs(this.mImages[idx], idx));
                        }
                    }
                }
                else
                {
                    this.mTimer.Stop();
                }

                return;
            }

            this.mCurrentFrame++;

            if (this.mCurrentFrame == this.mFrames)
            {
                this.mCurrentFrame = 0;
            }

            var img = this.mImages[0];
            if (img != null)
            {
                img.SelectActiveFrame(FrameDimension.Time, this.mCurrentFrame);
                RaiseImagePropertyChanged(CreateColorMatrixConverter(img));

                Invalidate();

                if (this.mFrameChanged != null)
                {
                    this.mFrameChanged(this, new PictureBoxFrameChangedEventArgs(img, this.mCurrentFrame));
                }
            }
        }

        /// <summary>
        /// 在控件创建时发生
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            ResetGifAnimation();

            this.mMultiImageAnimationReseted = false;
        }

        private void LayeredPictureBox_Disposed(object sender, EventArgs e)
        {
            this.mMultiImageAnimationReseted = false;
        }

        /// <summary>
        /// 使用高效绘制事件进行绘制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLayeredPaint(PaintEventArgs e)
        {
            var img = ResultImage;
            if (img == null)
            {
                return;
            }
            var imageSize = img.Size;

            var g = e.Graphics;

            if (SizeMode == PictureBoxSizeMode.StretchImage
                || (SizeMode == PictureBoxSizeMode.AutoSize && img.PixelFormat != PixelFormat.Format32bppPArgb))
            {
                g.PixelOffsetMode = PixelOffsetMode.Half;
                g.DrawImage(img, this.ClientRectangle);

                return;
            }

            var controlSize = Size;

            switch (SizeMode)
            {
                case PictureBoxSizeMode.AutoSize:
                    g.DrawImageUnscaled(img, 0, 0);
                    break;
                case PictureBoxSizeMode.CenterImage:
                    g.DrawImageUnscaled(img,
                        (controlSize.Width - imageSize.Width) / 2,
                        (controlSize.Height - imageSize.Height) / 2);
                    break;
                default:
                    if (imageSize.Width > controlSize.Width
                        || imageSize.Height > controlSize.Height)
                    {
                        var img2Rectangle = controlSize.CalcImageRenderBounds(imageSize);
                        g.DrawImage(img, img2Rectangle);
                    }
                    else
                    {
                        g.DrawImageUnscaled(img, 0, 0);
                    }
                    break;
            }
        }

        /// <summary>
        /// 变换图片宽度与高度
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            Invalidate();
        }

        /// <summary>
        /// 帧改变
        /// </summary>
        public event EventHandler<EventArgs> OnFrameChanged
        {
            add { this.mFrameChanged += value; }
            remove { this.mFrameChanged -= value; }
        }

        #endregion

        #region for StandardDispose

        /// <summary>
        /// 标准释放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            this.mMultiImageAnimationReseted = false;
            this.mImageIsDirty = true;

            if (disposing)
            {
                try
                {
                    this.mTimer.Stop();

                    foreach (var img in this.mImages)
                    {
                        if (img != null) { img.Dispose(); }
                    }
                }
#if DEBUG
                catch (System.Exception ex)
                {
                    System.Diagnostics.Debug.Write(
                        "\n\ntype: " + this.GetType().FullName
                        + "\nex:" + ex.ToString() + "\n\n");
#else
                catch (Exception ex)
                {
                    Debug.WriteLineIf(Settings.DebuggerSwitch.TraceWarning, $"dispose失败.\n{ex}");
#endif
                }
                finally
                {
                    this.mTimer.Dispose();
                    this.mConverter.Dispose();
                    this.mFrameChanged = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region New ()

        /// <summary>
        /// 构造
        /// </summary>
        public LayeredPictureBox() : base()
        {
            Size = new Size(200, 100);
            this.mImages = new Image[] { };
            this.mFrames = 0;
            this.mCurrentFrame = 0;
            this.mTimer.Tick += TimerTick;

            DefaultImage = Properties.Resources.pic;
        }

        #endregion
    }
}
