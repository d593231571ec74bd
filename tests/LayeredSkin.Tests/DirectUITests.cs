using System.Drawing;
using System.Windows.Forms;
using LayeredSkin.DirectUI;
using Xunit;

namespace LayeredSkin.Tests
{
    public class DirectUITests
    {
        [Fact]
        public void RootPaintsItsElementsAndRoutesAClickToTheElementUnderIt()
        {
            TestHost host = new TestHost { Size = new Size(200, 100), BackColor = Color.White };
            DuiBaseControl root = new DuiBaseControl(host);
            DuiBaseControl red = new DuiBaseControl { Bounds = new Rectangle(10, 10, 50, 50), BackColor = Color.Red };
            DuiBaseControl blue = new DuiBaseControl { Bounds = new Rectangle(100, 10, 50, 50), BackColor = Color.Blue };
            root.Controls.Add(red);
            root.Controls.Add(blue);
            DuiBaseControl clicked = null;
            Point clickedAt = Point.Empty;
            blue.MouseClick += (s, e) => { clicked = (DuiBaseControl)s; clickedAt = e.Location; };
            using (Form form = Ui.Show(host))
            {
                using (Bitmap shot = Ui.Snapshot(host))
                {
                    Ui.AssertColor(Color.Red, shot.GetPixel(30, 30));
                    Ui.AssertColor(Color.Blue, shot.GetPixel(120, 30));
                    Ui.AssertColor(Color.White, shot.GetPixel(80, 80));
                }
                host.ClickAt(110, 20);
                Assert.Same(blue, clicked);
                Assert.Equal(new Point(10, 10), clickedAt);
            }
        }
    }
}
