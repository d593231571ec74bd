/*
 * Tests for the layered button and track bar. Each test builds a control with flat single-colour
 * images from Raise.Filled, hosts it with Ui.Show, drives it by calling its protected mouse
 * handlers through Raise.On, and reads pixels back from Ui.Snapshot. Because each state image is
 * one solid colour, a single pixel away from the text or pointer shows which image was drawn. The
 * glow-mask test calls HaloText.MakeGlowEffectText directly and sorts every pixel of the returned
 * bitmap by alpha and colour.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using LayeredSkin.Controls;
using LayeredSkin.Utility;
using Xunit;

namespace LayeredSkin.Tests
{
    public class LayeredButtonTests
    {
        [Fact]
        public void TheDrawnImageFollowsTheMouseStateAndTheHaloTextIsDrawnOverIt()
        {
            LayeredButton button = new LayeredButton
            {
                Size = new Size(80, 40),
                NormalImage = Raise.Filled(8, 8, Color.Red),
                HoverImage = Raise.Filled(8, 8, Color.Lime),
                PressedImage = Raise.Filled(8, 8, Color.Blue),
                Text = "W",
                Font = new Font(FontFamily.GenericSansSerif, 20),
                ForeColor = Color.Black,
                HaloColor = Color.Yellow,
                HaloSize = 3,
                TextShowMode = TextShowModes.Halo
            };
            using (Ui.Show(button))
            {
                using (Bitmap shot = Ui.Snapshot(button))
                {
                    // (70, 30) is near the lower right corner of the 80 by 40 button, and the test
                    // expects the 8 by 8 state image to cover it there.
                    Ui.AssertColor(Color.Red, shot.GetPixel(70, 30));
                    // Dark pixels count as the black text. Pixels with high red, middling or high
                    // green and low blue count as the yellow halo. More than 20 of each shows that
                    // both were drawn.
                    Assert.True(Ui.Count(shot, c => c.R < 40 && c.G < 40 && c.B < 40) > 20, "text");
                    Assert.True(Ui.Count(shot, c => c.R > 200 && c.G > 100 && c.B < 100) > 20, "halo");
                }
                // Each step calls the handler Windows Forms would call for the message, so the
                // image follows enter (hover), press (pressed) and leave.
                Raise.On(button, "OnMouseEnter", EventArgs.Empty);
                using (Bitmap shot = Ui.Snapshot(button))
                    Ui.AssertColor(Color.Lime, shot.GetPixel(70, 30));
                Raise.On(button, "OnMouseDown", Raise.Mouse(3, 3));
                using (Bitmap shot = Ui.Snapshot(button))
                    Ui.AssertColor(Color.Blue, shot.GetPixel(70, 30));
                // The leave arrives while the button is still pressed, with no mouse-up, and the
                // test expects the normal image again.
                Raise.On(button, "OnMouseLeave", EventArgs.Empty);
                using (Bitmap shot = Ui.Snapshot(button))
                    Ui.AssertColor(Color.Red, shot.GetPixel(70, 30));
            }
        }

        [Fact]
        public void TheGlowMaskIsNullForAnEmptyRectangleAndClearForAnEmptyText()
        {
            Font font = new Font(FontFamily.GenericSansSerif, 20);
            // An empty target rectangle gives null rather than a bitmap.
            Assert.Null(HaloText.MakeGlowEffectText("W", font, Color.Black, Color.Red, 3, Rectangle.Empty, new StringFormat(), TextRenderingHint.AntiAlias));
            // With empty text the result is still a 20 by 20 bitmap, but every pixel is fully
            // transparent.
            using (Bitmap empty = (Bitmap)HaloText.MakeGlowEffectText("", font, Color.Black, Color.Red, 3, new Rectangle(0, 0, 20, 20), new StringFormat(), TextRenderingHint.AntiAlias))
                for (int x = 0; x < 20; x++)
                    for (int y = 0; y < 20; y++)
                        Assert.Equal(0, empty.GetPixel(x, y).A);
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            using (Bitmap glow = (Bitmap)HaloText.MakeGlowEffectText("I", font, Color.Black, Color.Red, 4, new Rectangle(0, 0, 40, 40), center, TextRenderingHint.AntiAlias))
            {
                // Pixels with some alpha, red above 100 and green below 50 count as the red halo.
                // Nearly opaque pixels with red below 30 count as the black text.
                int halo = 0, text = 0;
                for (int x = 0; x < 40; x++)
                    for (int y = 0; y < 40; y++)
                    {
                        Color c = glow.GetPixel(x, y);
                        if (c.A > 0 && c.R > 100 && c.G < 50) halo++;
                        if (c.A > 200 && c.R < 30) text++;
                    }
                Assert.True(halo > 0 && text > 0, "halo " + halo + ", text " + text);
            }
            // With a halo size of 0, partly transparent pixels can only come from the glyph edges,
            // so the hint shows in the mask: anti-aliasing must leave some and single-bit
            // rendering none.
            foreach (TextRenderingHint hint in new[] { TextRenderingHint.SingleBitPerPixel, TextRenderingHint.AntiAlias })
                using (Bitmap mask = (Bitmap)HaloText.MakeGlowEffectText("W", font, Color.Black, Color.Red, 0, new Rectangle(0, 0, 40, 40), center, hint))
                {
                    int partial = Ui.Count(mask, c => c.A > 0 && c.A < 255);
                    Assert.True(hint == TextRenderingHint.AntiAlias ? partial > 0 : partial == 0, hint + ": " + partial + " partly covered pixels");
                }
        }
    }

    public class LayeredTrackBarTests
    {
        /// <summary>
        /// Both images are 110 long along the orientation and 20 across, gray for the background
        /// and red for the filled surface, so a pixel on the track shows which side of the value it
        /// lies on.
        /// </summary>
        private static LayeredTrackBar ImageTrackBar(Orientations orientation)
        {
            bool horizontal = orientation == Orientations.Horizontal;
            return new LayeredTrackBar
            {
                Orientation = orientation,
                LineWidth = 10,
                BackImage = Raise.Filled(horizontal ? 110 : 20, horizontal ? 20 : 110, Color.Gray),
                SurfaceImage = Raise.Filled(horizontal ? 110 : 20, horizontal ? 20 : 110, Color.Red)
            };
        }

        /// <summary>Presses the mouse at a point of the track bar and drags it to another.</summary>
        private static void Drag(Control bar, Point from, Point to)
        {
            // The screen cursor is moved to the matching point before each event, so the cursor
            // position and the event coordinates agree.
            Cursor.Position = bar.PointToScreen(from);
            Raise.On(bar, "OnMouseDown", Raise.Mouse(from.X, from.Y));
            Cursor.Position = bar.PointToScreen(to);
            Raise.On(bar, "OnMouseMove", Raise.Mouse(to.X, to.Y));
            Raise.On(bar, "OnMouseUp", Raise.Mouse(to.X, to.Y));
        }

        [Fact]
        public void ADragSetsValueAndTheSurfaceIsDrawnUpToIt()
        {
            LayeredTrackBar bar = ImageTrackBar(Orientations.Horizontal);
            int changes = 0;
            bar.ValueChanged += (s, e) => changes++;
            using (Ui.Show(bar))
            {
                // The bar is expected to take the 110 by 20 size of its images.
                Assert.Equal(new Size(110, 20), bar.Size);
                Drag(bar, new Point(5, 10), new Point(55, 10));
                // The expected value agrees with (pointer − 5) / (110 − 10), where 5 is half of
                // LineWidth: (55 − 5) / 100 = 0.5, compared to two decimal places.
                Assert.Equal(0.5, bar.Value, 2);
                Assert.True(changes > 0);
                int invalidated = 0;
                // Setting Value must invalidate the bar so the new fill is repainted.
                bar.Invalidated += (s, e) => invalidated++;
                bar.Value = 0.4;
                Assert.True(invalidated > 0);
                bar.Value = 0.5;
                using (Bitmap shot = Ui.Snapshot(bar))
                {
                    // At 0.5 the red surface is expected to cover x = 30 but stop before x = 80.
                    Ui.AssertColor(Color.Red, shot.GetPixel(30, 10));
                    Ui.AssertColor(Color.Gray, shot.GetPixel(80, 10));
                }
            }
        }

        [Fact]
        public void AVerticalBarFollowsTheDragDownAndClampsAtBothEnds()
        {
            LayeredTrackBar bar = ImageTrackBar(Orientations.Vertical);
            using (Ui.Show(bar))
            {
                Drag(bar, new Point(10, 5), new Point(10, 85));
                // The same rule applies vertically: (85 − 5) / 100 = 0.8. The surface fills from
                // the top down, so y = 70 is red and y = 100 gray.
                Assert.Equal(0.8, bar.Value, 2);
                using (Bitmap shot = Ui.Snapshot(bar))
                {
                    Ui.AssertColor(Color.Red, shot.GetPixel(10, 70));
                    Ui.AssertColor(Color.Gray, shot.GetPixel(10, 100));
                }
                // Dragging past either end clamps the value to 1 or 0. At 1 the red reaches y =
                // 104, near the bottom; at 0 the pixel at y = 20 stays gray.
                Drag(bar, new Point(10, 50), new Point(10, 300));
                Assert.Equal(1, bar.Value);
                using (Bitmap shot = Ui.Snapshot(bar))
                    Ui.AssertColor(Color.Red, shot.GetPixel(10, 104));
                Drag(bar, new Point(10, 50), new Point(10, -40));
                Assert.Equal(0, bar.Value);
                using (Bitmap shot = Ui.Snapshot(bar))
                    Ui.AssertColor(Color.Gray, shot.GetPixel(10, 20));
            }
        }

        [Fact]
        public void ThePressedPointerIsDrawnWhileTheButtonIsHeld()
        {
            // Only pointer images are given, one flat colour per state; there are no back or
            // surface images.
            LayeredTrackBar bar = new LayeredTrackBar { Size = new Size(110, 20), LineWidth = 10, PointImage = Raise.Filled(8, 8, Color.Blue), PointImageHover = Raise.Filled(8, 8, Color.Yellow), PointImagePressed = Raise.Filled(8, 8, Color.Magenta) };
            using (Ui.Show(bar))
            {
                // Entering and pressing at x = 55 moves the pointer there, so its image covers
                // (55, 10): magenta while held, then yellow (hover) after the release while the
                // cursor is still over it.
                Cursor.Position = bar.PointToScreen(new Point(55, 10));
                Raise.On(bar, "OnMouseEnter", EventArgs.Empty);
                Raise.On(bar, "OnMouseDown", Raise.Mouse(55, 10));
                Raise.On(bar, "OnMouseMove", Raise.Mouse(55, 10));
                using (Bitmap shot = Ui.Snapshot(bar))
                    Ui.AssertColor(Color.Magenta, shot.GetPixel(55, 10));
                Raise.On(bar, "OnMouseUp", Raise.Mouse(55, 10));
                using (Bitmap shot = Ui.Snapshot(bar))
                    Ui.AssertColor(Color.Yellow, shot.GetPixel(55, 10));
            }
        }

        [Fact]
        public void WithMouseControlOffADragLeavesValue()
        {
            // With no images the bar draws its own colours; the test expects green on the filled
            // side and red on the other.
            LayeredTrackBar bar = new LayeredTrackBar { Size = new Size(110, 20), LineWidth = 10, MouseCanControl = false, Value = 0.25 };
            using (Ui.Show(bar))
            {
                Drag(bar, new Point(5, 10), new Point(100, 10));
                Assert.Equal(0.25, bar.Value);
                using (Bitmap shot = Ui.Snapshot(bar))
                {
                    // At 0.25 the fill ends near x = 5 + 0.25 × 100 = 30, so x = 20 lies inside it
                    // and x = 60 outside.
                    Ui.AssertColor(Color.Green, shot.GetPixel(20, 10));
                    Ui.AssertColor(Color.Red, shot.GetPixel(60, 10));
                }
            }
        }
    }
}
