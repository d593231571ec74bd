/*
 * Tests for the layered picture box. They cover still images by size mode, the default image used
 * when none is set, the image converter, and animation of either an image list or a generated
 * animated GIF. Images come from Raise.Filled or from Gif, which writes a small GIF byte by byte.
 * Record hooks OnFrameChanged to log each frame index together with a snapshot colour. WaitFor
 * pumps messages so the animation timer can fire while the test waits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using LayeredSkin.Controls;
using Xunit;

namespace LayeredSkin.Tests
{
    public class LayeredPictureBoxTests
    {
        /// <summary>
        /// This is the colour table written into the generated GIF, so pixel code f means
        /// Palette[f].
        /// </summary>
        private static readonly Color[] Palette = { Color.Red, Color.Lime, Color.Blue, Color.White };

        /// <summary>An animated 4x4 GIF whose frame i is filled with Palette[i].</summary>
        private static Image Gif(int frames)
        {
            var bytes = new List<byte>();
            bytes.AddRange(System.Text.Encoding.ASCII.GetBytes("GIF89a"));
            bytes.AddRange(new byte[] { 4, 0, 4, 0, 0xF1, 0, 0 });
            foreach (Color c in Palette)
                bytes.AddRange(new[] { c.R, c.G, c.B });
            bytes.AddRange(new byte[] { 0x21, 0xFF, 11 });
            bytes.AddRange(System.Text.Encoding.ASCII.GetBytes("NETSCAPE2.0"));
            bytes.AddRange(new byte[] { 3, 1, 0, 0, 0 });
            for (int f = 0; f < frames; f++)
            {
                bytes.AddRange(new byte[] { 0x21, 0xF9, 4, 0, 5, 0, 0, 0, 0x2C, 0, 0, 0, 0, 4, 0, 4, 0, 0, 2 });
                // 3-bit codes: a clear code (4) before every two pixels keeps the code size fixed, then the end code (5)
                var codes = new List<int>();
                // Each pixel pair emits the clear code followed by the frame index twice: 8 groups
                // for 16 pixels, so every pixel of frame f uses palette entry f.
                for (int p = 0; p < 16; p += 2)
                    codes.AddRange(new[] { 4, f, f });
                codes.Add(5);
                var data = new List<byte>();
                int bits = 0, count = 0;
                // Codes are packed low bits first, 3 bits each, and the low byte is written and
                // shifted out whenever 8 or more bits are pending. For frame 0, the first group 4,
                // 0, 0 gives 9 bits, writes the byte 4 and keeps 1 bit.
                foreach (int code in codes)
                {
                    bits |= code << count;
                    count += 3;
                    for (; count >= 8; count -= 8, bits >>= 8)
                        data.Add((byte)bits);
                }
                // The 25 codes make 75 bits: 9 full bytes plus 3 leftover bits, which are written
                // as a tenth byte.
                if (count > 0)
                    data.Add((byte)bits);
                // The data goes out as one sub-block preceded by its length, and a zero-length
                // block then ends the frame's image data.
                bytes.Add((byte)data.Count);
                bytes.AddRange(data);
                bytes.Add(0);
            }
            bytes.Add(0x3B);
            return Image.FromStream(new MemoryStream(bytes.ToArray()));
        }

        /// <summary>Records each frame index raised and the colour then drawn in the middle of the box.</summary>
        private static void Record(LayeredPictureBox box, List<int> frames, List<Color> colours)
        {
            box.OnFrameChanged += (s, e) =>
            {
                // This runs inside the frame-change handler, so the colour recorded is the one
                // drawn for the frame just raised.
                frames.Add(((PictureBoxFrameChangedEventArgs)e).FrameIndex);
                using (Bitmap shot = Ui.Snapshot(box))
                    colours.Add(shot.GetPixel(100, 50));
            };
        }

        /// <summary>Pumps messages until the condition holds or a second has passed.</summary>
        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The loop gives up after 2000 ms without failing; callers then assert on whatever was
            // recorded.
            while (!condition() && watch.ElapsedMilliseconds < 2000)
            {
                // DoEvents lets the box's timer messages and repaints run on this thread while the
                // test waits.
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        [Theory]
        [InlineData(PictureBoxSizeMode.Normal, 5, 5, 50, 50)]
        [InlineData(PictureBoxSizeMode.StretchImage, 190, 90, -1, -1)]
        [InlineData(PictureBoxSizeMode.CenterImage, 100, 50, 5, 5)]
        public void AnImageIsDrawnBySizeMode(PictureBoxSizeMode mode, int x, int y, int blankX, int blankY)
        {
            // Each row names a pixel expected red and one expected white, with -1 skipping the
            // white check. Normal draws the 20 by 20 image at the top left, StretchImage fills out
            // to (190, 90), and CenterImage covers (100, 50) but not (5, 5).
            LayeredPictureBox box = new LayeredPictureBox { SizeMode = mode, BackColor = Color.White, Image = Raise.Filled(20, 20, Color.Red) };
            using (Ui.Show(box))
            using (Bitmap shot = Ui.Snapshot(box))
            {
                Ui.AssertColor(Color.Red, shot.GetPixel(x, y));
                if (blankX >= 0)
                    Ui.AssertColor(Color.White, shot.GetPixel(blankX, blankY));
            }
        }

        [Fact]
        public void AnImageLargerThanTheBoxIsScaledToFitInNormalMode()
        {
            // When shrunk to fit, the 400 by 100 image keeps its 4 to 1 shape: red is expected at
            // x = 195 near the right, with white above and below the band at y = 10 and y = 90.
            LayeredPictureBox box = new LayeredPictureBox { BackColor = Color.White, Image = Raise.Filled(400, 100, Color.Red) };
            using (Ui.Show(box))
            using (Bitmap shot = Ui.Snapshot(box))
            {
                Ui.AssertColor(Color.Red, shot.GetPixel(195, 35));
                Ui.AssertColor(Color.White, shot.GetPixel(100, 10));
                Ui.AssertColor(Color.White, shot.GetPixel(100, 90));
            }
        }

        [Fact]
        public void WithNoImageTheDefaultImageIsDrawn()
        {
            LayeredPictureBox box = new LayeredPictureBox { SizeMode = PictureBoxSizeMode.StretchImage };
            Assert.NotNull(box.DefaultImage);
            using (Ui.Show(box))
            {
                int invalidated = 0;
                box.Invalidated += (s, e) => invalidated++;
                box.DefaultImage = Raise.Filled(4, 4, Color.Blue);
                // Setting DefaultImage repaints the box, and with no Image set the result image is
                // the same object as the default image.
                Assert.True(invalidated > 0);
                using (Bitmap shot = Ui.Snapshot(box))
                    Ui.AssertColor(Color.Blue, shot.GetPixel(100, 50));
                Assert.Same(box.DefaultImage, box.ResultImage);
                // A null default image, and an image list holding only null, must both still paint
                // without throwing.
                box.DefaultImage = null;
                Ui.Snapshot(box).Dispose();
                box.Images = new Image[] { null };
                Ui.Snapshot(box).Dispose();
            }
        }

        [Fact]
        public void WithTheConverterDisabledImagesAreShownUnconverted()
        {
            LayeredPictureBox box = new LayeredPictureBox { SizeMode = PictureBoxSizeMode.StretchImage };
            // With the converter off, images are drawn as given, and replacing Images with a
            // single image leaves exactly one result image.
            box.DefaultImageConverter.Enabled = false;
            box.Image = Raise.Filled(4, 4, Color.Red);
            using (Ui.Show(box))
            {
                using (Bitmap shot = Ui.Snapshot(box))
                    Ui.AssertColor(Color.Red, shot.GetPixel(100, 50));
                box.Images = new Image[] { Raise.Filled(4, 4, Color.Lime) };
                using (Bitmap shot = Ui.Snapshot(box))
                    Ui.AssertColor(Color.Lime, shot.GetPixel(100, 50));
            }
            Assert.Single(box.ResultImages);
        }

        [Fact]
        public void AMultiImageAnimationShowsEveryImageInTurnOverAndOver()
        {
            // With MultiImageAnimation on, each tick shows the next entry of Images and wraps from
            // the last entry back to the first.
            LayeredPictureBox box = new LayeredPictureBox { SizeMode = PictureBoxSizeMode.StretchImage, Interval = 20, MultiImageAnimation = true };
            box.Images = new Image[] { Raise.Filled(4, 4, Color.Red), Raise.Filled(4, 4, Color.Lime), Raise.Filled(4, 4, Color.Blue) };
            var frames = new List<int>();
            var colours = new List<Color>();
            Record(box, frames, colours);
            using (Ui.Show(box))
            {
                box.Play();
                WaitFor(() => frames.Count >= 4);
                box.Stop();
            }
            // The first event reports index 1, because index 0 is already showing when Play
            // starts. The recorded colours are Lime, Blue, Red, and the animation leaves Images at
            // three entries.
            Assert.Equal(new[] { 1, 2, 0, 1 }, frames.GetRange(0, 4).ToArray());
            Ui.AssertColor(Color.Lime, colours[0]);
            Ui.AssertColor(Color.Blue, colours[1]);
            Ui.AssertColor(Color.Red, colours[2]);
            Assert.Equal(3, box.Images.Length);
        }

        [Fact]
        public void AGifAdvancesItsConvertedFramesOnPlayAndStopsOnStop()
        {
            LayeredPictureBox box = new LayeredPictureBox { SizeMode = PictureBoxSizeMode.StretchImage, Interval = 20 };
            // red and blue swapped
            box.DefaultImageConverter.Matrix = new ColorMatrix(new[] { new float[] { 0, 0, 1, 0, 0 }, new float[] { 0, 1, 0, 0, 0 }, new float[] { 1, 0, 0, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 } });
            box.Image = Gif(3);
            var frames = new List<int>();
            var colours = new List<Color>();
            Record(box, frames, colours);
            using (Ui.Show(box))
            {
                // After Stop, a further wait of up to 2000 ms must see no new frame event. Play
                // with no image must then run 100 ms of pumping without throwing.
                box.Play();
                WaitFor(() => frames.Count >= 4);
                box.Stop();
                int seen = frames.Count;
                WaitFor(() => frames.Count > seen);
                Assert.Equal(seen, frames.Count);
                box.Image = null;
                box.Play();
                Stopwatch watch = Stopwatch.StartNew();
                WaitFor(() => watch.ElapsedMilliseconds > 100);
            }
            // GIF frames are reported from index 0. Through the swapping matrix, frame 0's red is
            // drawn blue, frame 1's lime stays lime, and frame 2's blue is drawn red.
            Assert.Equal(new[] { 0, 1, 2, 0 }, frames.GetRange(0, 4).ToArray());
            Ui.AssertColor(Color.Blue, colours[0]);
            Ui.AssertColor(Color.Lime, colours[1]);
            Ui.AssertColor(Color.Red, colours[2]);
        }
    }
}
