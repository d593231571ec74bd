/*
 * Makes recolored copies of images by drawing them through ImageAttributes with Matrix. Each copy
 * is kept in a list so that Dispose can free it. Detach hands the current copies and settings to a
 * new converter and starts this one over with an empty list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace LayeredSkin.Drawing
{
    /// <summary>
    /// 图像颜色矩阵转换器：设置了 Matrix 时生成转换后的副本并持有它们，否则原样返回图像
    /// </summary>
    public class ColorMatrixConverter : IDisposable
    {
        /// <summary>
        /// Every bitmap Convert has made and not yet handed off or freed.
        /// </summary>
        private List<Image> images = new List<Image>();

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// 颜色矩阵，为 null 时不改变颜色
        /// </summary>
        public ColorMatrix Matrix { get; set; }

        /// <summary>
        /// 转换图像
        /// </summary>
        public Image Convert(Image image)
        {
            // With no image or no Matrix, the input itself is returned and nothing is recorded.
            if (image == null || Matrix == null)
                return image;
            // The copy has the same pixel size as the source.
            Bitmap result = new Bitmap(image.Width, image.Height);
            using (Graphics g = Graphics.FromImage(result))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(Matrix);
                // The whole source is drawn 1:1 in pixels, with the matrix applied to every pixel.
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            // The copy is recorded, so this converter's Dispose frees it; it must not be used
            // after that.
            images.Add(result);
            return result;
        }

        /// <summary>
        /// 把已生成的副本交给一个新的转换器持有
        /// </summary>
        internal ColorMatrixConverter Detach()
        {
            // The new converter takes over the very same list object, together with Matrix and
            // Enabled.
            ColorMatrixConverter converter = new ColorMatrixConverter { Matrix = Matrix, Enabled = Enabled, images = images };
            // A fresh list means disposing this converter no longer touches the handed-over
            // copies.
            images = new List<Image>();
            return converter;
        }

        /// <summary>
        /// 释放生成的副本
        /// </summary>
        public void Dispose()
        {
            // Every recorded copy is freed and the list is emptied. A second Dispose finds nothing
            // to free, and later Convert calls start a new list.
            foreach (Image image in images)
                image.Dispose();
            images.Clear();
        }
    }
}
