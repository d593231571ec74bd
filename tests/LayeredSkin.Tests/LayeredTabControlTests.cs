/*
 * Tests for the layered tab control. Tabs builds a 200 by 150 control with two pages and
 * flat-colour item images: gray for normal and hover, navy for selected. Most tests call its
 * protected mouse handlers and read snapshot pixels to check selection, hot tracking, text
 * alignment, borders and hosted DirectUI elements. The last two check that the control works when
 * added to a form before or after its pages, and that the page collection editor creates
 * LayeredTabPage items.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using LayeredSkin.Controls;
using LayeredSkin.DirectUI;
using Xunit;

namespace LayeredSkin.Tests
{
    public class LayeredTabControlTests
    {
        private static LayeredTabControl Tabs()
        {
            LayeredTabControl tabs = new LayeredTabControl
            {
                Size = new Size(200, 150),
                ItemSize = new Size(60, 20),
                ItemBackgroundImage = Raise.Filled(100, 20, Color.Gray),
                ItemBackgroundImageHover = Raise.Filled(100, 20, Color.Gray),
                ItemBackgroundImageSelected = Raise.Filled(100, 20, Color.Navy)
            };
            tabs.TabPages.Add(new LayeredTabPage { Text = "one" });
            tabs.TabPages.Add(new LayeredTabPage { Text = "two" });
            return tabs;
        }

        [Fact]
        public void AClickOnTheSecondTabSelectsItAndItIsDrawnAsSelected()
        {
            LayeredTabControl tabs = Tabs();
            using (Ui.Show(tabs))
            {
                // A click at x = 150 in the item strip selects the second tab.
                Raise.On(tabs, "OnMouseClick", Raise.Mouse(150, 10));
                Assert.Equal(1, tabs.SelectedIndex);
                using (Bitmap shot = Ui.Snapshot(tabs))
                {
                    // Across the strip, the first tab is expected gray, x = 95 WhiteSmoke, and the
                    // selected tab navy.
                    Ui.AssertColor(Color.WhiteSmoke, shot.GetPixel(95, 3));
                    Ui.AssertColor(Color.Gray, shot.GetPixel(5, 3));
                    Ui.AssertColor(Color.Navy, shot.GetPixel(190, 3));
                }
                // The page area is inset by 12 on the left, right and bottom and starts at y = 50.
                // That gives 200 − 2 × 12 = 176 wide and 150 − 50 − 12 = 88 high.
                Assert.Equal(new Rectangle(12, 50, 176, 88), tabs.DisplayRectangle);
            }
        }

        [Fact]
        public void WithOnlyTheNormalImageAndOneColourEachTheTabsShowTheNormalImage()
        {
            LayeredTabControl tabs = Tabs();
            // With no hover or selected image and one back colour per state, the tabs are expected
            // to keep the gray normal image rather than red, whether selected or not.
            tabs.ItemBackgroundImageHover = tabs.ItemBackgroundImageSelected = null;
            tabs.NormalBackColors = tabs.HoverBackColors = tabs.SelectedBackColors = new[] { Color.Red };
            using (Ui.Show(tabs))
            {
                Raise.On(tabs, "OnMouseClick", Raise.Mouse(150, 10));
                // The selection changes once by click and then back by property before the
                // snapshot.
                tabs.SelectedIndex = 0;
                using (Bitmap shot = Ui.Snapshot(tabs))
                {
                    Ui.AssertColor(Color.Gray, shot.GetPixel(70, 3));
                    Ui.AssertColor(Color.Gray, shot.GetPixel(190, 3));
                }
            }
        }

        [Fact]
        public void ElementsInDuiControlsAreDrawnWithTheBordersAndGetTheMouse()
        {
            LayeredTabControl tabs = Tabs();
            // AdaptImage is false and each state image is a flat colour; the button sits below the
            // item strip.
            DuiButton button = new DuiButton { Bounds = new Rectangle(120, 25, 60, 20), NormalImage = Raise.Filled(4, 4, Color.Red), PressedImage = Raise.Filled(4, 4, Color.Lime), AdaptImage = false };
            tabs.DUIControls.Add(button);
            tabs.Borders.LeftWidth = 3;
            tabs.Borders.LeftColor = Color.Blue;
            using (Ui.Show(tabs))
            {
                using (Bitmap shot = Ui.Snapshot(tabs))
                {
                    Ui.AssertColor(Color.Red, shot.GetPixel(150, 35));
                    // The 3-pixel blue left border must cover x = 1.
                    Ui.AssertColor(Color.Blue, shot.GetPixel(1, 30));
                }
                // The pointer moves onto the button before the press, as in a real click, and the
                // pressed image is then expected.
                Raise.On(tabs, "OnMouseMove", Raise.Mouse(150, 35));
                Raise.On(tabs, "OnMouseDown", Raise.Mouse(150, 35));
                using (Bitmap shot = Ui.Snapshot(tabs))
                    Ui.AssertColor(Color.Lime, shot.GetPixel(150, 35));
            }
        }

        [Fact]
        public void HotTrackSelectsTheTabUnderThePointer()
        {
            LayeredTabControl tabs = Tabs();
            using (Ui.Show(tabs))
            {
                // Without HotTrack a move over the second tab leaves the selection alone; with
                // HotTrack on, the same move selects it.
                Raise.On(tabs, "OnMouseMove", Raise.Mouse(150, 10));
                Assert.Equal(0, tabs.SelectedIndex);
                tabs.HotTrack = true;
                Raise.On(tabs, "OnMouseMove", Raise.Mouse(150, 10));
                Assert.Equal(1, tabs.SelectedIndex);
            }
        }

        [Fact]
        public void TheTabTextIsDrawnAsTextAlignSays()
        {
            LayeredTabControl tabs = Tabs();
            // Only one tab remains, so the bright pixels in the strip all belong to its text.
            tabs.TabPages.RemoveAt(1);
            using (Ui.Show(tabs))
            {
                PointF initial = TextCentre(tabs);
                tabs.TextAlign = ContentAlignment.TopLeft;
                PointF topLeft = TextCentre(tabs);
                tabs.TextAlign = ContentAlignment.BottomLeft;
                PointF bottomLeft = TextCentre(tabs);
                tabs.TextAlign = ContentAlignment.MiddleCenter;
                // The text centre with MiddleCenter matches the initial one. TopLeft must move the
                // text more than 10 pixels left, and BottomLeft more than 2 pixels lower than
                // TopLeft.
                Assert.Equal(TextCentre(tabs), initial);
                Assert.True(topLeft.X < initial.X - 10, "TopLeft " + topLeft + ", MiddleCenter " + initial);
                Assert.True(bottomLeft.Y > topLeft.Y + 2, "BottomLeft " + bottomLeft + ", TopLeft " + topLeft);
            }
        }

        /// <summary>The mean position of the white text pixels in the tab strip.</summary>
        private static PointF TextCentre(Control tabs)
        {
            // This averages the coordinates of pixels brighter than 0.95 in the top 20 rows, the
            // item height. If no pixel qualifies, the division by a zero count gives NaN
            // coordinates.
            float x = 0, y = 0, count = 0;
            using (Bitmap shot = Ui.Snapshot(tabs))
                for (int i = 0; i < tabs.Width; i++)
                    for (int j = 0; j < 20; j++)
                        if (shot.GetPixel(i, j).GetBrightness() > 0.95f)
                        {
                            x += i;
                            y += j;
                            count++;
                        }
            return new PointF(x / count, y / count);
        }

        [Fact]
        public void TheTabControlCanBeAddedToAFormBeforeOrAfterItsPages()
        {
            using (Form form = new Form { Font = new Font(FontFamily.GenericSerif, 11) })
            {
                LayeredTabControl before = new LayeredTabControl();
                // This control goes onto the form before it has any page, while Tabs is added
                // after its pages are filled. The test expects the first control to take the
                // form's font.
                form.Controls.Add(before);
                before.TabPages.Add(new LayeredTabPage());
                form.Controls.Add(Tabs());
                Assert.Same(form.Font, before.Font);
                Assert.Equal(2, form.Controls.Count);
            }
        }

        [Fact]
        public void TheEditorMakesLayeredTabPages()
        {
            var editor = new LayeredTabPageCollectionEditor(typeof(TabControl.TabPageCollection));
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            // CreateNewItemTypes and CreateInstance are non-public, so they are reached by
            // reflection. The editor must offer only LayeredTabPage and create an instance of it.
            Assert.Equal(new[] { typeof(LayeredTabPage) }, (Type[])typeof(LayeredTabPageCollectionEditor).GetMethod("CreateNewItemTypes", flags).Invoke(editor, null));
            Assert.IsType<LayeredTabPage>(typeof(LayeredTabPageCollectionEditor).GetMethod("CreateInstance", flags).Invoke(editor, new object[] { typeof(LayeredTabPage) }));
        }
    }
}
