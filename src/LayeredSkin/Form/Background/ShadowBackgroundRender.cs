/*
 * Paints a layered form's background either from its background image or as stacked elliptical
 * glows, one for each background colour. Each colour is paired with the shadow value at the same
 * index, so Shadows must hold at least as many entries as BackgroundColors. Colours are drawn from
 * last to first, and each one fills the invalidated rectangle.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LayeredSkin.Forms
{
    /// <summary>
    /// 表示窗体背景的阴影效果的呈现器。
    /// </summary>
    public class ShadowBackgroundRender : LayeredFormBackgroundRender
    {
        /// <summary>
        /// 初始化 ShadowBackgroundRender 类的新实例
        /// </summary>
        public ShadowBackgroundRender()
            : base()
        {

        }

        /// <summary>
        /// 呈现窗体。
        /// </summary>
        /// <param name="g"></param>
        public override void RenderBackground(Graphics g, LayeredForm form, Rectangle invalidateRect)
        {
            // An image takes priority, and the background colours are then not drawn at all.
            if (form.BackgroundImage != null)
            {
                g.DrawExtendBackgroundImage(form.BackgroundImageLayout, form.BackgroundImage, form.ClientRectangle);
                return;
            }

            // Cleared when any colour is fully opaque and not Transparent; only then is the client
            // area first filled with a Transparent brush.
            bool allAlpha = true;
            foreach (Color color in form.BackgroundColors)
            {
                if ((color != Color.Transparent) && (color.A == 255))
                {
                    allAlpha = false;
                    continue;
                }
            }

            if (allAlpha == false)
            {
                using (SolidBrush brush = new SolidBrush(Color.Transparent))
                {
                    g.FillRectangle(brush, form.ClientRectangle);
                }
            }

            for (int x = form.BackgroundColors.Length - 1; x >= 0; x--)
            {
                // Capped just below half the form width; for a shadow of 9 on a 300 by 200 form, r
                // is 10 and the transparent band reaches (10 - 2) / 200 = 0.04.
                int r = Math.Min(form.Shadows[x] + 1, form.Size.Width / 2 - 1);
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddEllipse(new Rectangle(form.ClientRectangle.Location, form.ClientRectangle.Size));
                    path.CloseAllFigures();

                    path.Reverse();

                    PathGradientBrush brush = new PathGradientBrush(path);
                    
                    Color centerColor;
                    // A Transparent entry after the first takes the colour of the entry before it.
                    if (form.BackgroundColors[x] == Color.Transparent && x > 0)
                        centerColor = form.BackgroundColors[x - 1];
                    else
                        centerColor = form.BackgroundColors[x];
                    Color[] surroundColors = new Color[] { centerColor };

                    brush.CenterPoint = new Point(form.Size.Width / 2, form.Size.Height / 2);
                    brush.CenterColor = surroundColors[0];
                    // For a path gradient, position 0 is the ellipse edge and 1 is the centre, so
                    // the fill stays transparent through the band and then blends to the full
                    // colour at the centre.
                    brush.InterpolationColors = new ColorBlend()
                    {
                        Colors = new Color[] 
                        { 
                            Color.Transparent,
                            Color.Transparent,
                            surroundColors[0]
                        },
                        Positions = new float[] 
                        { 
                            0, (float)Math.Max(0, r - 2) / (float)Math.Min(form.Size.Width, form.Size.Height), 1
                        }
                    };
                    
                    g.FillRectangle(brush, invalidateRect);

                    brush.Dispose();
                }
            }
        }
    }
}
