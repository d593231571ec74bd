/*
 * Tests for the layered form's background painting. Shot sizes and shows a form, pumps its
 * messages, calls the protected OnPaintBackground into an offscreen 200 by 200 bitmap, then closes
 * the form. The tests check pixels of that bitmap. The last test calls the
 * DrawExtendBackgroundImage extension on a Graphics directly.
 */
using System.Drawing;
using System.Windows.Forms;
using LayeredSkin.Forms;
using Xunit;

namespace LayeredSkin.Tests
{
    public class LayeredFormTests
    {
        private static Bitmap Shot(LayeredForm form)
        {
            // A manual start position and a fixed client size make the painted area match the 200
            // by 200 bitmap exactly.
            form.StartPosition = FormStartPosition.Manual;
            form.ClientSize = new Size(200, 200);
            form.Show();
            Ui.Pump();
            Bitmap bitmap = new Bitmap(200, 200);
            using (Graphics g = Graphics.FromImage(bitmap))
                Raise.On(form, "OnPaintBackground", new PaintEventArgs(g, new Rectangle(0, 0, 200, 200)));
            form.Close();
            return bitmap;
        }

        [Fact]
        public void TheRendererPaintsTheLayerColoursFromTheCentreOut()
        {
            LayeredForm form = new LayeredForm { BackColor = Color.White, BackgroundColors = new[] { Color.Red, Color.Blue }, Shadows = new[] { 0, 60 } };
            using (Bitmap shot = Shot(form))
            {
                Color centre = shot.GetPixel(100, 100);
                // The centre is expected to be mostly red with some blue mixed in, while the
                // corner keeps the plain BackColor.
                Assert.True(centre.R > 200 && centre.B > centre.G, centre.ToString());
                Ui.AssertColor(Color.White, shot.GetPixel(2, 2));
            }
        }

        [Fact]
        public void WithABackgroundImageTheImageIsDrawnInstead()
        {
            // The background image replaces the colours and is stretched from 4 by 4 over the
            // client area.
            LayeredForm form = new LayeredForm { BackgroundColors = new[] { Color.Red }, BackgroundImage = Raise.Filled(4, 4, Color.Lime), BackgroundImageLayout = ImageLayout.Stretch };
            using (Bitmap shot = Shot(form))
            {
                Ui.AssertColor(Color.Lime, shot.GetPixel(100, 100));
                Ui.AssertColor(Color.Lime, shot.GetPixel(30, 30));
            }
        }

        [Theory]
        [InlineData(ImageLayout.None, "1,1", "10,10")]
        [InlineData(ImageLayout.Tile, "15,15", "")]
        [InlineData(ImageLayout.Center, "10,10", "1,1")]
        [InlineData(ImageLayout.Stretch, "18,18", "")]
        [InlineData(ImageLayout.Zoom, "10,10", "10,2")]
        public void ImageLayoutsPlaceTheImage(ImageLayout layout, string drawn, string blank)
        {
            // Attributes cannot hold Point values, so points are given as "x,y" strings, and an
            // empty blank string skips that check. The Zoom image is 4 by 2, so fitted into the 20
            // by 20 area it becomes 20 by 10, spanning y = 5 to 15: (10, 10) is red and (10, 2)
            // blank.
            using (Bitmap image = Raise.Filled(4, layout == ImageLayout.Zoom ? 2 : 4, Color.Red))
            using (Bitmap area = new Bitmap(30, 30))
            {
                using (Graphics g = Graphics.FromImage(area))
                    g.DrawExtendBackgroundImage(layout, image, new Rectangle(0, 0, 20, 20));
                Point p = (Point)new PointConverter().ConvertFromString(drawn);
                Ui.AssertColor(Color.Red, area.GetPixel(p.X, p.Y));
                if (blank != "")
                {
                    p = (Point)new PointConverter().ConvertFromString(blank);
                    Assert.Equal(0, area.GetPixel(p.X, p.Y).A);
                }
                // (25, 25) lies outside the 20 by 20 target rectangle, so every layout must leave
                // it transparent.
                Assert.Equal(0, area.GetPixel(25, 25).A);
            }
        }
    }
}
