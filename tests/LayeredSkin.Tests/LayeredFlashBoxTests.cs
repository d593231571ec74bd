using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LayeredSkin.Controls;
using Xunit;

namespace LayeredSkin.Tests
{
    public class LayeredFlashBoxTests
    {
        /// <summary>The header of an uncompressed SWF movie with the given frame count, and its end tag.</summary>
        private static byte[] Swf(int frames)
        {
            // The frame count is cast to a single byte, so only counts from 0 to 255 come back
            // unchanged.
            return new byte[] { (byte)'F', (byte)'W', (byte)'S', 10, 15, 0, 0, 0, 0, 0, 24, (byte)frames, 0, 0, 0 };
        }

        private static string SwfFile(int frames)
        {
            // One fixed name per frame count, rewritten on every call. Parallel tests are off for
            // the assembly, so no two tests write the file at once.
            string path = Path.Combine(Path.GetTempPath(), "layeredskin-" + frames + ".swf");
            File.WriteAllBytes(path, Swf(frames));
            return path;
        }

        [Fact]
        public void AMovieSetReachesFlashAndRaisesReadyStateAndProgress()
        {
            LayeredFlashBox box = new LayeredFlashBox();
            var states = new List<ReadyState>();
            var progress = new List<int>();
            box.OnReadyStateChange += (s, state) => states.Add(state);
            box.OnProgress += (s, percent) => progress.Add(percent);
            using (Ui.Show(box))
            {
                string path = SwfFile(12);
                box.FlashProperty_Movie = path;
                // Exactly these two states, in this order. A repeated or extra Loading fails the
                // test.
                Assert.Equal(new[] { ReadyState.Loading, ReadyState.Complete }, states.ToArray());
                // A local file reports a single progress step of 100.
                Assert.Equal(new[] { 100 }, progress.ToArray());
                // A ready state of 4 goes with Complete.
                Assert.Equal(4, box.FlashProperty_ReadyState);
                Assert.Equal(12, box.FlashProperty_TotalFrames);
                Assert.Equal(path, box.FlashProperty_Movie);
            }
        }

        [Fact]
        public void PlayStopAndGotoFrameReadBackFromFlash()
        {
            LayeredFlashBox box = new LayeredFlashBox { FlashProperty_Movie = SwfFile(12) };
            using (Ui.Show(box))
            {
                // Frames are zero-based, so 12 frames run from 0 to 11.
                box.FlashMethod_GotoFrame(5);
                Assert.Equal(5, box.FlashMethod_CurrentFrame());
                box.FlashMethod_Stop();
                Assert.False(box.FlashMethod_IsPlaying());
                box.FlashMethod_Play();
                Assert.True(box.FlashMethod_IsPlaying());
                // A frame past the end is clamped to the last one, 11, not ignored.
                box.FlashMethod_GotoFrame(50);
                Assert.Equal(11, box.FlashMethod_CurrentFrame());
                box.FlashMethod_Rewind();
                Assert.Equal(0, box.FlashMethod_CurrentFrame());
            }
        }

        [Fact]
        public void AVariableSetIsReadBack()
        {
            LayeredFlashBox box = new LayeredFlashBox();
            using (Ui.Show(box))
            {
                box.FlashMethod_SetVariable("score", "42");
                Assert.Equal("42", box.FlashMethod_GetVariable("score"));
                box.FlashMethod_TSetPropertyNum("/clip", 3, 1.5);
                Assert.Equal(1.5, box.FlashMethod_TGetPropertyNum("/clip", 3));
            }
        }

        [Fact]
        public void PropertiesSetBeforeTheWindowExistsAreApplied()
        {
            var states = new List<ReadyState>();
            LayeredFlashBox box = new LayeredFlashBox
            {
                FlashProperty_Loop = false,
                FlashProperty_WMode = WModes.Opaque,
                FlashProperty_BGColor = "#112233",
                StandardMenu = true,
                FlashProperty_Movie = SwfFile(3)
            };
            // This is subscribed after the movie is set in the initializer. Nothing may be raised
            // before the window exists, so the load waits for Show.
            box.OnReadyStateChange += (s, state) => states.Add(state);
            Assert.Empty(states);
            using (Ui.Show(box))
            {
                Assert.False(box.FlashProperty_Loop);
                Assert.Equal(WModes.Opaque, box.FlashProperty_WMode);
                Assert.Equal("#112233", box.FlashProperty_BGColor);
                Assert.True(box.StandardMenu);
                // Only the last state is checked, since the ones before it are not pinned.
                Assert.Equal(ReadyState.Complete, states[states.Count - 1]);
                Assert.Equal(3, box.FlashProperty_TotalFrames);
            }
        }

        [Fact]
        public void AMovieFromAStreamLoadsWithNoSubscriberAndAsksForItsRelativeMovies()
        {
            LayeredFlashBox box = new LayeredFlashBox();
            using (Ui.Show(box))
            {
                // Loaded while the relative-path event has no handler yet, which must not stop the
                // load.
                box.PutMovieFromStream(new MemoryStream(Swf(9)));
                Assert.Equal(4, box.FlashProperty_ReadyState);
                Assert.Equal(9, box.FlashProperty_TotalFrames);
                string asked = null;
                // The handler fills the given stream and sets handled, and the loaded movie must
                // then come from those bytes.
                box.OnLoadExternalResourceByRelativePath += (object s, string path, Stream stream, ref bool handled) =>
                {
                    asked = path;
                    stream.Write(Swf(7), 0, Swf(7).Length);
                    handled = true;
                };
                box.FlashMethod_LoadMovie(0, "next.swf");
                Assert.Equal("next.swf", asked);
                Assert.Equal(7, box.FlashProperty_TotalFrames);
            }
        }

        [Fact]
        public void EachBoxAsksItsOwnHandlerForItsRelativeMovies()
        {
            // b sits at x 300 so the two boxes do not overlap in the 600-wide form.
            LayeredFlashBox a = new LayeredFlashBox(), b = new LayeredFlashBox { Left = 300 };
            var asked = new List<object>();
            foreach (LayeredFlashBox box in new[] { a, b })
                box.OnLoadExternalResourceByRelativePath += (object s, string path, Stream stream, ref bool handled) =>
                {
                    asked.Add(s);
                    stream.Write(Swf(7), 0, Swf(7).Length);
                    handled = true;
                };
            using (Form form = Ui.Show(a, 600, 300))
            {
                form.Controls.Add(b);
                // Pumped so b has its window before a movie is put into it.
                Ui.Pump();
                a.PutMovieFromStream(new MemoryStream(Swf(9)));
                b.PutMovieFromStream(new MemoryStream(Swf(9)));
                a.FlashMethod_LoadMovie(0, "next.swf");
                // Only a's handler is asked, though both boxes subscribed.
                Assert.Equal(new object[] { a }, asked);
                Assert.Equal(7, a.FlashProperty_TotalFrames);
                Assert.Equal(9, b.FlashProperty_TotalFrames);
                // After b is gone, a must still reach its own handler.
                b.Dispose();
                a.FlashMethod_LoadMovie(0, "next.swf");
                Assert.Equal(new object[] { a, a }, asked);
            }
        }

        [Fact]
        public void AMovieThatCannotBeReadHasNoFramesAndStaysLoading()
        {
            string compressed = Path.Combine(Path.GetTempPath(), "layeredskin-compressed.swf");
            // Only the first byte differs from a readable movie, so the failure comes from that
            // byte alone.
            byte[] cws = Swf(5);
            cws[0] = (byte)'C';
            File.WriteAllBytes(compressed, cws);
            LayeredFlashBox box = new LayeredFlashBox { FlashProperty_Movie = SwfFile(12) };
            using (Ui.Show(box))
            {
                Assert.Equal(12, box.FlashProperty_TotalFrames);
                var progress = new List<int>();
                box.OnProgress += (s, percent) => progress.Add(percent);
                // A missing file, then the unreadable one, each loaded after a movie that
                // succeeded. Both must reset frames and ready state to 0.
                foreach (string movie in new[] { compressed + ".missing", compressed })
                {
                    box.FlashProperty_Movie = movie;
                    Assert.Equal(0, box.FlashProperty_TotalFrames);
                    Assert.Equal(0, box.FlashProperty_ReadyState);
                }
                // Neither failed load reports any progress.
                Assert.Empty(progress);
            }
        }
    }
}
