using System.Drawing;
using System.Windows.Forms;
using LayeredSkin.DirectUI;
using Xunit;

namespace LayeredSkin.Tests
{
    /// <summary>
    /// Renders a small DirectUI tree on a shown host and then checks real pixels, click routing and
    /// hiding.
    /// </summary>
    public class DirectUITests
    {
        [Fact]
        public void RootPaintsItsElementsAndRoutesAClickToTheElementUnderIt()
        {
            TestHost host = new TestHost { Size = new Size(200, 100), BackColor = Color.White };
            DuiBaseControl root = new DuiBaseControl(host);
            DuiBaseControl red = new DuiBaseControl { Bounds = new Rectangle(10, 10, 50, 50), BackColor = Color.Red };
            DuiBaseControl blue = new DuiBaseControl { Bounds = new Rectangle(100, 10, 50, 50), BackColor = Color.Blue };
            DuiBaseControl gradient = new DuiBaseControl
            {
                Bounds = new Rectangle(160, 10, 30, 80),
                BackgroundRender = new GradientBackgroundRender(new[] { Color.Black, Color.Yellow }, 90f),
                BorderRender = new FilletBorderRender(4, 2, Color.Lime),
                ShowBorder = true
            };
            root.Controls.Add(red);
            root.Controls.Add(blue);
            root.Controls.Add(gradient);
            root.Controls.Add(new DuiBaseControl { Bounds = new Rectangle(90, 65, 60, 30), BorderRender = new FilletBorderRender(20, 2, Color.Lime), ShowBorder = true });
            DuiBaseControl clicked = null;
            Point clickedAt = Point.Empty;
            blue.MouseClick += (s, e) => { clicked = (DuiBaseControl)s; clickedAt = e.Location; };
            using (Form form = Ui.Show(host))
            {
                using (Bitmap shot = Ui.Snapshot(host))
                {
                    // (30,30) lies inside red's 10..60 square and (120,30) inside blue's 100..150
                    // square; (80,80) is in no element, so the host's white shows through.
                    Ui.AssertColor(Color.Red, shot.GetPixel(30, 30));
                    Ui.AssertColor(Color.Blue, shot.GetPixel(120, 30));
                    Ui.AssertColor(Color.White, shot.GetPixel(80, 80));
                    // The gradient at 90 degrees runs from black at the top (y 10) to yellow at
                    // the bottom (y 90). Sample points near the ends are not exact end colours, so
                    // a tolerance of 40 is allowed.
                    Ui.AssertColor(Color.Black, shot.GetPixel(175, 12), 40);
                    Ui.AssertColor(Color.Yellow, shot.GetPixel(175, 86), 40);
                    // x 160 is the gradient's left edge, where the 2-pixel lime border is drawn.
                    Ui.AssertColor(Color.Lime, shot.GetPixel(160, 50), 60);
                    // The last element has a border but no back colour; its top edge is at y 65.
                    Ui.AssertColor(Color.Lime, shot.GetPixel(120, 65), 60);
                    // This point is 2 px in from the last element's right edge and 1 px below its
                    // top. The 20-pixel corner radius cuts this corner away, so white shows
                    // instead of lime.
                    Ui.AssertColor(Color.White, shot.GetPixel(148, 66));
                }
                // Host (110,20) lies in blue, whose origin is (100,10), so the handler sees the
                // local point (10,10).
                host.ClickAt(110, 20);
                Assert.Same(blue, clicked);
                Assert.Equal(new Point(10, 10), clickedAt);

                // Hiding the root hides everything under it, so red's area shows the host's white
                // again.
                root.Visible = false;
                using (Bitmap shot = Ui.Snapshot(host))
                    Ui.AssertColor(Color.White, shot.GetPixel(30, 30));
            }
        }
    }
}

namespace LayeredSkin.Tests
{
    using System.Collections.Generic;

    public class DirectUIRoutingTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with a fresh host, root,
        /// outer and inner.
        /// </summary>
        private readonly TestHost host = new TestHost { Size = new Size(200, 100) };
        private readonly DuiBaseControl root;
        private readonly DuiBaseControl outer = new DuiBaseControl { Bounds = new Rectangle(20, 20, 100, 60), Name = "outer" };
        private readonly DuiBaseControl inner = new DuiBaseControl { Bounds = new Rectangle(10, 10, 30, 30), Name = "inner" };

        public DirectUIRoutingTests()
        {
            root = new DuiBaseControl(host);
            root.Controls.Add(outer);
            outer.Controls.Add(inner);
        }

        [Fact]
        public void NestedElementsGetPointsInTheirOwnCoordinatesAndBubbleUntilHandled()
        {
            var seen = new List<string>();
            inner.MouseDown += (s, e) => { seen.Add("inner " + e.Location + " " + e.OriginalSource.Name); };
            outer.MouseDown += (s, e) => { seen.Add("outer " + e.Location + " " + e.OriginalSource.Name); e.Handled = true; };
            root.MouseDown += (s, e) => seen.Add("root");
            // inner's (10,10) inside outer's (20,20) gives (30,30) in host coordinates.
            Assert.Equal(new Point(30, 30), inner.LocationToControl);

            // Host (35,35) is (5,5) in inner and (15,15) in outer. The event bubbles from inner to
            // outer, keeping inner as the original source. outer sets Handled, so root never sees
            // it.
            host.Down(35, 35);
            Assert.Equal(new[] { "inner {X=5,Y=5} inner", "outer {X=15,Y=15} inner" }, seen);

            seen.Clear();
            // Host (100,70) is (80,50) in outer, which is outside inner's 10..40 square, so outer
            // is both the target and the source.
            host.Down(100, 70);
            Assert.Equal(new[] { "outer {X=80,Y=50} outer" }, seen);

            // A hidden element is skipped by hit testing, so the same point now lands on outer.
            inner.Visible = false;
            seen.Clear();
            host.Down(35, 35);
            Assert.Equal(new[] { "outer {X=15,Y=15} outer" }, seen);
        }

        [Fact]
        public void EnterAndLeaveFollowThePointerFromElementToElement()
        {
            var seen = new List<string>();
            outer.MouseEnter += (s, e) => seen.Add("enter outer");
            outer.MouseLeave += (s, e) => seen.Add("leave outer");
            inner.MouseEnter += (s, e) => seen.Add("enter inner");
            inner.MouseLeave += (s, e) => seen.Add("leave inner");
            // Two moves inside outer raise only one enter. "leave outer" comes before "enter
            // inner", so only the topmost element under the pointer counts as entered.
            host.MoveTo(100, 70);
            host.MoveTo(101, 70);
            host.MoveTo(35, 35);
            Assert.True(inner.IsMouseEnter);
            host.LeaveHost();
            Assert.Equal(new[] { "enter outer", "leave outer", "enter inner", "leave inner" }, seen);
            Assert.False(inner.IsMouseEnter);
        }

        [Fact]
        public void AClickFocusesAnElementThatCanFocusAndKeysGoToIt()
        {
            inner.CanFocus = true;
            var keys = new List<Keys>();
            string typed = "";
            int focusChanges = 0;
            inner.KeyDown += (s, e) => keys.Add(e.KeyCode);
            inner.KeyPress += (s, e) => typed += e.KeyChar;
            inner.FocusedChanged += (s, e) => focusChanges++;
            outer.KeyDown += (s, e) => keys.Add(Keys.None);

            // Nothing has focus yet, so the key reaches no element. outer keeps its default
            // CanFocus, and Focus refuses it.
            host.Key(Keys.A);
            Assert.Empty(keys);
            Assert.False(outer.Focus());

            host.ClickAt(35, 35);
            Assert.True(inner.Focused);
            host.Key(Keys.B);
            host.Type("xy");
            // Exactly one key arrives, so outer's KeyDown handler, which would add Keys.None,
            // never runs.
            Assert.Equal(Keys.B, Assert.Single(keys));
            Assert.Equal("xy", typed);
            Assert.Equal(1, focusChanges);

            int leaves = 0;
            inner.MouseLeave += (s, e) => leaves++;
            // Removing the focused element takes its focus away. Keys sent after that reach
            // nobody, and the removed element gets no MouseLeave when the pointer leaves the host.
            outer.Controls.Remove(inner);
            host.Key(Keys.C);
            host.LeaveHost();
            Assert.False(inner.Focused);
            Assert.Equal(Keys.B, Assert.Single(keys));
            Assert.Equal(0, leaves);
        }

        [Fact]
        public void DockFillFillsTheDisplayRectangleLessTheMargin()
        {
            outer.Padding = new Padding(5);
            DuiBaseControl fill = new DuiBaseControl { Dock = DockStyle.Fill, Margin = new Padding(2, 3, 4, 5) };
            outer.Controls.Add(fill);
            // Padding 5 leaves a display rectangle of (5,5,90,50) in outer's 100x60. Margin
            // (2,3,4,5) then gives x 5+2=7, y 5+3=8, width 90-2-4=84 and height 50-3-5=42.
            Assert.Equal(new Rectangle(7, 8, 84, 42), fill.Bounds);
            outer.Size = new Size(60, 40);
            // After the resize to 60x40, the display rectangle is 50x30, so the size becomes
            // 44x22.
            Assert.Equal(new Rectangle(7, 8, 44, 22), fill.Bounds);
            DuiBaseControl later = new DuiBaseControl();
            outer.Controls.Add(later);
            later.Dock = DockStyle.Fill;
            // Dock set after adding still applies. With no margin, the element fills (5,5,50,30)
            // exactly.
            Assert.Equal(new Rectangle(5, 5, 50, 30), later.Bounds);
        }

        [Fact]
        public void TheCollectionRaisesAddAndRemoveAndFindControlSearchesAllDescendants()
        {
            var seen = new List<string>();
            outer.ControlAdded += (s, e) => seen.Add("added " + e.Control.Name);
            outer.ControlRemoved += (s, e) => seen.Add("removed " + e.Control.Name);
            DuiBaseControl other = new DuiBaseControl { Name = "inner" };
            outer.Controls.Add(other);
            Assert.Same(outer, other.Parent);
            // FindControl returns every descendant with the name, in tree order, even when names
            // repeat.
            Assert.Equal(new[] { inner, other }, root.FindControl("inner"));

            // Adding to another collection re-parents the element, and outer raises ControlRemoved
            // for it.
            root.Controls.Add(other);
            Assert.Same(root, other.Parent);
            Assert.Equal(new[] { "added inner", "removed inner" }, seen);
            Assert.Equal(new[] { inner }, outer.FindControl("inner"));
            Assert.Same(host, inner.HostControl);
            // Assigning a collection to itself keeps its contents.
            outer.Controls = outer.Controls;
            Assert.Equal(new[] { inner }, outer.Controls);
        }
    }
}
