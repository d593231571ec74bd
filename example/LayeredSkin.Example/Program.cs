/*
 * Builds one demonstration window for the library's controls and runs it. A plain host Control
 * carries a small tree of DirectUI elements (a gradient box, a label, a button, a combo box and a
 * text box), and beside it sit a layered button, an animated picture box, a track bar, a tab
 * control with two pages and a Flash box. Filled supplies every image as a tiny solid-color
 * bitmap. Everything is added to one LayeredForm, which Application.Run shows until the user
 * closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LayeredSkin.Controls;
using LayeredSkin.DirectUI;
using LayeredSkin.Forms;

namespace LayeredSkin.Example
{
    /// <summary>
    /// LayeredSkin 的示例：一个 LayeredForm，库中的每个控件各放一个
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // Visual styles are enabled before any control is created, because the setting only
            // affects windows created after the call.
            Application.EnableVisualStyles();
            LayeredForm form = new LayeredForm
            {
                Text = "LayeredSkin",
                ClientSize = new Size(640, 480),
                BackColor = Color.White,
                BackgroundColors = new[] { Color.AliceBlue, Color.LightSteelBlue },
                Shadows = new[] { 0, 120 }
            };

            // DirectUI：一个宿主控件上的元素
            Control duiHost = new Control { Bounds = new Rectangle(10, 10, 300, 220), BackColor = Color.WhiteSmoke };
            // The root element is built on duiHost, and every DirectUI element below is added to
            // its Controls rather than to the form.
            DuiBaseControl root = new DuiBaseControl(duiHost);
            root.Controls.Add(new DuiBaseControl
            {
                Bounds = new Rectangle(10, 10, 120, 60),
                BackgroundRender = new GradientBackgroundRender(new[] { Color.SkyBlue, Color.White }, 90f),
                BorderRender = new FilletBorderRender(12, 2, Color.SteelBlue),
                ShowBorder = true
            });
            root.Controls.Add(new DuiLabel { Bounds = new Rectangle(140, 10, 150, 24), Text = "DirectUI" });
            root.Controls.Add(new DuiButton { Bounds = new Rectangle(10, 80, 100, 30), BaseColor = Color.SteelBlue, ForeColor = Color.White, IsPureColor = false, Text = "DuiButton" });
            // AutoDrawSelecedItem is written as the library spells it.
            DuiComboBox combo = new DuiComboBox { Bounds = new Rectangle(140, 80, 150, 26), AutoDrawSelecedItem = true };
            foreach (string item in new[] { "Red", "Green", "Blue" })
                combo.Items.Add(new DuiLabel { Text = item, Height = 22 });
            // The three items are added first, so index 0 refers to an existing item ("Red").
            combo.SelectedIndex = 0;
            root.Controls.Add(combo);
            // The text is long enough to need wrapping and scrolling inside the 280 x 90 box.
            root.Controls.Add(new DuiTextBox { Bounds = new Rectangle(10, 120, 280, 90), Multiline = true, Text = "DuiTextBox: type here.\nMulti-line text wraps to the width and scrolls when it grows taller than the box." });
            form.Controls.Add(duiHost);

            // 按钮：光圈文字；滑块
            form.Controls.Add(new LayeredButton
            {
                Bounds = new Rectangle(330, 10, 120, 40),
                NormalImage = Filled(Color.SteelBlue),
                HoverImage = Filled(Color.DeepSkyBlue),
                PressedImage = Filled(Color.Navy),
                Text = "LayeredButton",
                ForeColor = Color.White,
                HaloColor = Color.Black,
                HaloSize = 2,
                TextShowMode = TextShowModes.Halo
            });
            // Interval and MultiImageAnimation are set here, and the frames come on the next line.
            LayeredPictureBox picture = new LayeredPictureBox { Bounds = new Rectangle(330, 100, 120, 90), SizeMode = PictureBoxSizeMode.StretchImage, Interval = 500, MultiImageAnimation = true };
            // Each frame is a differently colored 8 x 8 bitmap, stretched to 120 x 90 by
            // StretchImage.
            picture.Images = new Image[] { Filled(Color.Tomato), Filled(Color.Gold), Filled(Color.MediumSeaGreen) };
            // Play is called after Images is assigned, so there are three frames to cycle through.
            picture.Play();
            form.Controls.Add(picture);
            form.Controls.Add(new LayeredTrackBar { Bounds = new Rectangle(330, 60, 200, 30), LineWidth = 8, Value = 0.3 });
            // 选项卡：三张项目图片，两页，DUIControls 中一个按钮
            LayeredTabControl tabs = new LayeredTabControl
            {
                Bounds = new Rectangle(10, 240, 300, 220),
                ItemSize = new Size(80, 24),
                ItemBackgroundImage = Filled(Color.SlateGray),
                ItemBackgroundImageHover = Filled(Color.CadetBlue),
                ItemBackgroundImageSelected = Filled(Color.SteelBlue)
            };
            // Two pages are added, and their tab items use the three item background images set
            // above.
            tabs.TabPages.Add(new LayeredTabPage { Text = "Page 1" });
            tabs.TabPages.Add(new LayeredTabPage { Text = "Page 2" });
            // This DirectUI button sits at y 26 of the tab control, just below the 24-pixel-high
            // item strip.
            tabs.DUIControls.Add(new DuiButton { Bounds = new Rectangle(200, 26, 80, 22), BaseColor = Color.SteelBlue, ForeColor = Color.White, Text = "Dui" });
            form.Controls.Add(tabs);

            // Flash：影片路径取自命令行
            LayeredFlashBox flash = new LayeredFlashBox { Bounds = new Rectangle(330, 240, 290, 220) };
            // A movie path is set only when one is passed on the command line; otherwise the Flash
            // box is added with no movie.
            if (args.Length > 0)
                flash.FlashProperty_Movie = args[0];
            form.Controls.Add(flash);

            // Application.Run blocks until the form closes, so Main ends with the window.
            Application.Run(form);
        }

        /// <summary>
        /// Returns an 8 x 8 bitmap filled with one color; for example, Filled(Color.Tomato) gives
        /// 64 Tomato pixels. The Graphics is disposed, but the bitmap is not, because the control
        /// it is given to keeps using it.
        /// </summary>
        private static Bitmap Filled(Color color)
        {
            Bitmap bitmap = new Bitmap(8, 8);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }
    }
}
