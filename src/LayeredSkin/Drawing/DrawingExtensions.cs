/*
 * Provides drawing helpers. DrawExtendBackgroundImage places an image in a rectangle according to
 * an ImageLayout, and for Zoom it relies on CalcImageRenderBounds to get an aspect-preserving,
 * centred rectangle. ToStringAlignment and ToLineAlignment split a ContentAlignment into the
 * horizontal and vertical StringAlignment that a StringFormat needs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LayeredSkin.Drawing;

namespace LayeredSkin
{
    /// <summary>
    /// 绘图扩展方法
    /// </summary>
    public static class DrawingExtensions
    {
        /// <summary>
        /// 按 ImageLayout 在 rect 中绘制图像
        /// </summary>
        public static void DrawExtendBackgroundImage(this Graphics g, ImageLayout layout, Image image, Rectangle rect)
        {
            switch (layout)
            {
                // The brush is shifted to the rectangle's corner, so the tiles start there rather
                // than at the Graphics origin.
                case ImageLayout.Tile:
                    using (TextureBrush brush = new TextureBrush(image))
                    {
                        brush.TranslateTransform(rect.X, rect.Y);
                        g.FillRectangle(brush, rect);
                    }
                    break;
                case ImageLayout.Center:
                    // The image keeps its own size. For a 100 x 50 rect at (0,0) and a 40 x 20
                    // image, it lands at (30,15); an image larger than the rect gets negative
                    // offsets and reaches past its edges.
                    g.DrawImage(image, new Rectangle(rect.X + (rect.Width - image.Width) / 2, rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height));
                    break;
                case ImageLayout.Stretch:
                    // The image fills the rectangle, ignoring its aspect ratio.
                    g.DrawImage(image, rect);
                    break;
                case ImageLayout.Zoom:
                    // The bounds are computed relative to the rect's size and then moved to the
                    // rect's position.
                    Rectangle bounds = rect.Size.CalcImageRenderBounds(image.Size);
                    bounds.Offset(rect.Location);
                    g.DrawImage(image, bounds);
                    break;
                default:
                    // Any other layout, including None, draws the image at its own size at the
                    // rect's top-left corner.
                    g.DrawImage(image, new Rectangle(rect.Location, image.Size));
                    break;
            }
        }

        /// <summary>
        /// 对齐方式的水平部分
        /// </summary>
        public static StringAlignment ToStringAlignment(this ContentAlignment alignment)
        {
            // ContentAlignment values are bit flags, so any Left variant maps to Near and any
            // Right variant to Far. Center variants match neither; for example, TopCenter gives
            // Center.
            if ((alignment & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0)
                return StringAlignment.Near;
            if ((alignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                return StringAlignment.Far;
            return StringAlignment.Center;
        }

        /// <summary>
        /// 对齐方式的垂直部分
        /// </summary>
        public static StringAlignment ToLineAlignment(this ContentAlignment alignment)
        {
            // The same test on rows: for example, TopRight gives Near, BottomCenter gives Far and
            // MiddleLeft gives Center.
            if ((alignment & (ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight)) != 0)
                return StringAlignment.Near;
            if ((alignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                return StringAlignment.Far;
            return StringAlignment.Center;
        }
    }
}

namespace LayeredSkin.Drawing
{
    /// <summary>
    /// 尺寸扩展方法
    /// </summary>
    public static class SizeExtensions
    {
        /// <summary>
        /// 在此尺寸中居中放置的、保持图像比例的最大矩形
        /// </summary>
        public static Rectangle CalcImageRenderBounds(this Size size, Size imageSize)
        {
            // An image with no positive width or height gets the whole area.
            if (imageSize.Width <= 0 || imageSize.Height <= 0)
                return new Rectangle(Point.Empty, size);
            // The smaller of the two ratios makes the image fit in both directions. For size 200 x
            // 100 and image 50 x 50, the scale is min(4, 2) = 2, giving 100 x 100 at (50, 0);
            // truncation to int can cost a pixel.
            double scale = Math.Min((double)size.Width / imageSize.Width, (double)size.Height / imageSize.Height);
            int width = (int)(imageSize.Width * scale);
            int height = (int)(imageSize.Height * scale);
            return new Rectangle((size.Width - width) / 2, (size.Height - height) / 2, width, height);
        }
    }
}
