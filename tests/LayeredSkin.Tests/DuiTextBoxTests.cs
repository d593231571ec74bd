using System.Drawing;
using System.Windows.Forms;
using LayeredSkin.DirectUI;
using Xunit;

namespace LayeredSkin.Tests
{
    public class DuiTextBoxTests
    {
        private readonly TestHost host = new TestHost { Size = new Size(300, 200) };
        /// <summary>
        /// Each test gets a new box. The click at host (100,30) lands inside it and gives it focus.
        /// </summary>
        private readonly DuiTextBox box = new DuiTextBox { Bounds = new Rectangle(10, 10, 200, 60) };

        public DuiTextBoxTests()
        {
            new DuiBaseControl(host).Controls.Add(box);
            host.ClickAt(100, 30);
        }

        [Fact]
        public void TypingIntoTheFocusedTextBoxChangesTextAndRaisesTextChanged()
        {
            int changes = 0;
            box.TextChanged += (s, e) => changes++;
            Assert.True(box.Focused);
            host.Type("hello");
            Assert.Equal("hello", box.Text);
            Assert.Equal(5, box.CaretIndex);
            // TextChanged is raised once for each typed character.
            Assert.Equal(5, changes);
            host.Key(Keys.Left);
            host.Key(Keys.Left);
            host.Type("X");
            // Two Lefts move the caret from 5 to 3, so "X" goes between "hel" and "lo".
            Assert.Equal("helXlo", box.Text);
        }

        [Fact]
        public void TypingReplacesTheSelectionAndOverwriteModeReplacesTheNextCharacters()
        {
            box.Text = "abcdef";
            host.Key(Keys.End);
            host.Key(Keys.Shift | Keys.Left);
            host.Key(Keys.Shift | Keys.Left);
            Assert.Equal("ef", box.SelectedText);
            host.Type("Z");
            Assert.Equal("abcdZ", box.Text);
            host.Key(Keys.Home);
            // Insert turns on overwrite. From caret 0, "xy" replaces "ab". Then "1234" replaces c,
            // d and Z, and the 4 that runs past the end is appended.
            host.Key(Keys.Insert);
            host.Type("xy");
            Assert.Equal("xycdZ", box.Text);
            host.Type("1234");
            Assert.Equal("xy1234", box.Text);
        }

        [Fact]
        public void BackAndDeleteRemoveAroundTheCaretAndStopAtTheEnds()
        {
            box.Text = "abc";
            // Setting Text leaves the caret at 0, so Back does nothing there and Delete removes
            // "a".
            host.Key(Keys.Back);
            host.Key(Keys.Delete);
            Assert.Equal("bc", box.Text);
            host.Key(Keys.End);
            // At the end Delete does nothing, and Back removes "c".
            host.Key(Keys.Delete);
            host.Key(Keys.Back);
            Assert.Equal("b", box.Text);
            box.ReadOnly = true;
            host.Type("q");
            host.Key(Keys.Back);
            Assert.Equal("b", box.Text);
        }

        [Fact]
        public void CopyAndPasteRoundTripThroughTheClipboard()
        {
            box.Text = "copy me";
            host.Key(Keys.Control | Keys.A);
            host.Key(Keys.Control | Keys.C);
            host.Key(Keys.End);
            host.Type(" ");
            host.Key(Keys.Control | Keys.V);
            Assert.Equal("copy me copy me", box.Text);
            host.Key(Keys.Control | Keys.A);
            host.Key(Keys.Control | Keys.X);
            Assert.Equal("", box.Text);
            Assert.Equal("copy me copy me", Clipboard.GetText());
            box.Text = "keep";
            host.Key(Keys.Home);
            // Cut with no selection leaves the text unchanged.
            host.Key(Keys.Control | Keys.X);
            Assert.Equal("keep", box.Text);
        }

        [Fact]
        public void ALongMultilineTextWrapsAndScrolls()
        {
            box.Multiline = true;
            // 200 'w's joined by spaces, then a second line, gives text too long for the 200x60
            // box.
            box.Text = string.Join(" ", new string('w', 200).ToCharArray()) + "\nend";
            host.Key(Keys.Control | Keys.End);
            Assert.Equal(0, box.RollSize);
            // A negative wheel delta scrolls down, and the opposite delta returns to the top.
            host.Wheel(100, 30, -120);
            Assert.True(box.RollSize > 0);
            int rolled = box.RollSize;
            host.Wheel(100, 30, 120);
            Assert.Equal(0, box.RollSize);
            host.Key(Keys.Control | Keys.A);
            host.Key(Keys.Right);
            // Moving the caret to the end scrolls at least as far as one wheel notch did.
            Assert.True(box.RollSize >= rolled);
            Assert.Equal(box.Text.Length, box.CaretIndex);
            using (Ui.Show(host))
            using (Bitmap shot = Ui.Snapshot(host))
                Ui.AssertColor(Color.DarkGray, shot.GetPixel(205, 65));
        }
    }
}
