using System;
using System.Drawing;
using System.Windows.Forms;
using LayeredSkin.Controls;
using LayeredSkin.DirectUI;
using Xunit;

namespace LayeredSkin.Tests
{
    public class DuiButtonComboTests
    {
        private readonly TestHost host = new TestHost { Size = new Size(300, 200), BackColor = Color.White };
        private readonly DuiBaseControl root;

        public DuiButtonComboTests()
        {
            root = new DuiBaseControl(host);
        }

        [Fact]
        public void AButtonIsDrawnInThePressedStateWhileTheMouseIsDown()
        {
            // OK button at 10..110 x 10..50, picture button at 150..190, and a plain button with
            // default colours below them.
            DuiButton button = new DuiButton { Bounds = new Rectangle(10, 10, 100, 40), BaseColor = Color.Blue, Text = "OK" };
            DuiButton pictured = new DuiButton { Bounds = new Rectangle(150, 10, 40, 40), AdaptImage = false, NormalImage = Raise.Filled(4, 4, Color.Red), PressedImage = Raise.Filled(4, 4, Color.Lime) };
            DuiButton plain = new DuiButton { Bounds = new Rectangle(10, 60, 100, 40) };
            root.Controls.Add(button);
            root.Controls.Add(pictured);
            root.Controls.Add(plain);
            using (Ui.Show(host))
            {
                host.MoveTo(20, 30);
                // The second press lands on the picture button without a release on the first, so
                // both show their pressed state.
                host.Down(20, 30);
                host.Down(170, 30);
                using (Bitmap shot = Ui.Snapshot(host))
                {
                    Assert.Equal(DirectUI.ControlStates.Pressed, button.ControlState);
                    // The pressed face is the base colour darkened by 0.1; y 45 is below the text.
                    Ui.AssertColor(ControlPaint.Dark(Color.Blue, 0.1f), shot.GetPixel(20, 45));
                    Ui.AssertColor(Color.Lime, shot.GetPixel(170, 30));
                }
                host.Up(170, 30);
                host.MoveTo(250, 150);
                using (Bitmap shot = Ui.Snapshot(host))
                {
                    // After the release and the move away, both buttons show their normal look
                    // again.
                    Ui.AssertColor(Color.Blue, shot.GetPixel(20, 45));
                    Ui.AssertColor(Color.Red, shot.GetPixel(170, 30));
                    Ui.AssertColor(Color.White, shot.GetPixel(20, 85));
                }
                host.MoveTo(20, 85);
                using (Bitmap shot = Ui.Snapshot(host))
                    Assert.True(shot.GetPixel(20, 85).GetBrightness() < 0.95f, "the default white button shows no hover");
            }
        }

        /// <summary>
        /// Builds a combo with three 20-pixel items. Only "three" has a back colour, so it can be
        /// found by pixel later.
        /// </summary>
        private DuiComboBox Combo()
        {
            DuiComboBox combo = new DuiComboBox { Bounds = new Rectangle(10, 10, 150, 24), AutoDrawSelecedItem = true };
            foreach (string text in new[] { "one", "two", "three" })
                combo.Items.Add(new DuiLabel { Text = text, Height = 20, BackColor = text == "three" ? Color.Green : Color.Empty });
            root.Controls.Add(combo);
            return combo;
        }

        [Fact]
        public void AnItemChosenInTheDropDownListBecomesTheComboText()
        {
            DuiComboBox combo = Combo();
            int changes = 0;
            combo.SelectedIndexChanged += (s, e) => changes++;
            using (Ui.Show(host))
            {
                host.ClickAt(20, 20);
                Ui.Pump();
                Assert.True(combo.IsDropDown);
                Assert.True(combo.ToolStripDropDown.Visible);
                LayeredListBox list = combo.InnerListBox;
                // Item rows are 0..20, 20..40 and 40..60, so y 30 is "two", index 1.
                Raise.On(list, "OnMouseMove", Raise.Mouse(20, 30));
                Raise.On(list, "OnMouseDown", Raise.Mouse(20, 30));
                Raise.On(list, "OnMouseUp", Raise.Mouse(20, 30));
                Ui.Pump();
                Assert.Equal("two", combo.Text);
                Assert.Equal(1, combo.SelectedIndex);
                Assert.Equal(1, changes);
                Assert.False(combo.ToolStripDropDown.Visible);
                int ink = InkInCombo();
                // With AutoDrawSelecedItem on, clearing Text leaves the same amount of drawn ink
                // as before.
                combo.Text = "";
                Assert.Equal(InkInCombo(), ink);

                host.ClickAt(20, 20);
                Ui.Pump();
                Assert.True(combo.ToolStripDropDown.Visible);
            }
            // Disposing the shown form also disposes the combo's list box.
            Assert.True(combo.InnerListBox.IsDisposed);
        }

        /// <summary>The dark pixels of the text drawn in the combo.</summary>
        private int InkInCombo()
        {
            using (Bitmap shot = Ui.Snapshot(host))
            using (Bitmap combo = shot.Clone(new Rectangle(10, 10, 150, 24), shot.PixelFormat))
                return Ui.Count(combo, c => c.GetBrightness() < 0.5f);
        }

        [Fact]
        public void SelectedIndexSetByCodeSelectsTheListItemAndIsDrawnInTheCombo()
        {
            DuiComboBox combo = Combo();
            combo.BaseColor = Color.Blue;
            int changes = 0;
            combo.SelectedIndexChanged += (s, e) => changes++;
            using (Ui.Show(host))
            {
                using (Bitmap shot = Ui.Snapshot(host))
                    Ui.AssertColor(Color.Blue, shot.GetPixel(100, 22));
                int invalidated = 0;
                host.Invalidated += (s, e) => invalidated++;
                combo.SelectedIndex = 2;
                // Setting SelectedIndex from code repaints the host, selects the same row in the
                // list and raises the event once.
                Assert.True(invalidated > 0);
                Assert.Equal(2, combo.InnerListBox.SelectedIndex);
                Assert.Equal(1, changes);
                using (Bitmap shot = Ui.Snapshot(host))
                    Ui.AssertColor(Color.Green, shot.GetPixel(140, 14));
            }
        }

        [Fact]
        public void AClickOnTheListOutsideTheItemsChoosesNothing()
        {
            DuiComboBox combo = Combo();
            int clicks = 0;
            combo.InnerListBox.ItemClick += (s, e) => clicks++;
            LayeredListBox list = combo.InnerListBox;
            // y 120 is below the last item, which ends at 60, so no item is clicked and both
            // selections stay at -1.
            Raise.On(list, "OnMouseDown", Raise.Mouse(20, 120));
            Raise.On(list, "OnMouseUp", Raise.Mouse(20, 120));
            Assert.Equal(0, clicks);
            Assert.Equal(-1, list.SelectedIndex);
            Assert.Equal(-1, combo.SelectedIndex);
        }

        [Fact]
        public void AListInTheDefaultModeHighlightsTheSelectedAndTheHoveredItem()
        {
            LayeredListBox list = new LayeredListBox { Size = new Size(158, 132) };
            foreach (string text in new[] { "one", "two", "three" })
                list.Items.Add(new DuiLabel { Text = text, Height = 20 });
            using (Ui.Show(list))
            {
                Raise.On(list, "OnMouseMove", Raise.Mouse(20, 30));
                Raise.On(list, "OnMouseDown", Raise.Mouse(20, 30));
                Raise.On(list, "OnMouseUp", Raise.Mouse(20, 30));
                Raise.On(list, "OnMouseMove", Raise.Mouse(20, 50));
                using (Bitmap shot = Ui.Snapshot(list))
                {
                    // Item "two" at y 30 is selected and "three" at y 50 is hovered, and both get
                    // the same highlight. Item "one" stays white.
                    Ui.AssertColor(Color.FromArgb(204, 232, 255), shot.GetPixel(140, 30));
                    Ui.AssertColor(Color.FromArgb(204, 232, 255), shot.GetPixel(140, 50));
                    Ui.AssertColor(Color.White, shot.GetPixel(140, 10));
                }
            }
        }

        [Fact]
        public void TheDropDownStaysOpenForKeyboardAndFocusChangesButClosesOtherwise()
        {
            DuiComboBox combo = Combo();
            using (Ui.Show(host))
            {
                combo.ShowDropDown();
                Ui.Pump();
                // Keyboard and app-focus close requests are ignored while the list is open; only
                // an explicit CloseCalled closes it.
                combo.ToolStripDropDown.Close(ToolStripDropDownCloseReason.Keyboard);
                combo.ToolStripDropDown.Close(ToolStripDropDownCloseReason.AppFocusChange);
                Assert.True(combo.IsDropDown);
                Assert.True(combo.ToolStripDropDown.Visible);
                combo.ToolStripDropDown.Close(ToolStripDropDownCloseReason.CloseCalled);
                Assert.False(combo.IsDropDown);
                Assert.False(combo.ToolStripDropDown.Visible);
            }
        }
    }
}
