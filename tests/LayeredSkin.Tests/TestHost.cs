/*
 * Shared helpers for the UI tests. TestHost and Raise call a control's protected event handlers
 * directly, so no real input is needed. Ui shows a control on a form, pumps messages, takes
 * snapshots, counts matching pixels and compares colours within a tolerance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LayeredSkin.Tests
{
    /// <summary>
    /// A plain control that hosts DirectUI elements and raises its mouse and key events as Windows Forms does.
    /// </summary>
    public class TestHost : Control
    {
        /// <summary>
        /// Each helper builds the arguments Windows Forms would pass, using the left button for
        /// presses and releases.
        /// </summary>
        public void MoveTo(int x, int y) { OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0)); }
        public void Down(int x, int y, int clicks = 1) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0)); }
        public void Up(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
        /// <summary>
        /// The move comes first so the host sees the pointer at the point before the press and
        /// release.
        /// </summary>
        public void ClickAt(int x, int y) { MoveTo(x, y); Down(x, y); Up(x, y); }
        public void LeaveHost() { OnMouseLeave(EventArgs.Empty); }
        public void Wheel(int x, int y, int delta) { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, x, y, delta)); }
        /// <summary>
        /// Raises preview, down and up in the order Windows Forms raises them for one key press.
        /// </summary>
        public void Key(Keys key)
        {
            OnPreviewKeyDown(new PreviewKeyDownEventArgs(key));
            OnKeyDown(new KeyEventArgs(key));
            OnKeyUp(new KeyEventArgs(key));
        }
        /// <summary>
        /// Raises only KeyPress, once per character, with no key-down or key-up.
        /// </summary>
        public void Type(string text)
        {
            foreach (char c in text)
                OnKeyPress(new KeyPressEventArgs(c));
        }
    }

    public static class Ui
    {
        /// <summary>Shows the control on a form and pumps the message queue.</summary>
        public static Form Show(Control control, int width = 300, int height = 200)
        {
            Form form = new Form { ClientSize = new Size(width, height), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
            form.Controls.Add(control);
            // The cursor is parked 100 pixels beyond the client size, away from the form at the
            // screen origin, so the real pointer does not start over the control.
            Cursor.Position = new Point(width + 100, height + 100);
            form.Show();
            Pump();
            // The caller disposes the returned form, which also disposes the hosted control.
            return form;
        }

        public static void Pump()
        {
            // Five DoEvents passes let queued show, layout and paint messages run.
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

        /// <summary>Draws the control as Windows Forms paints it.</summary>
        public static Bitmap Snapshot(Control control)
        {
            // Renders the control's current state at its own size; the caller must dispose the
            // bitmap.
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        public static int Count(Bitmap bitmap, Func<Color, bool> match)
        {
            int count = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (match(bitmap.GetPixel(x, y)))
                        count++;
            return count;
        }

        /// <summary>
        /// Only red, green and blue are compared, and alpha is ignored. With the default tolerance
        /// of 8, (250, 5, 3) still passes as Red.
        /// </summary>
        public static void AssertColor(Color expected, Color actual, int tolerance = 8)
        {
            Assert.True(Math.Abs(expected.R - actual.R) <= tolerance && Math.Abs(expected.G - actual.G) <= tolerance
                && Math.Abs(expected.B - actual.B) <= tolerance, "expected " + expected + " but was " + actual);
        }
    }
}

namespace LayeredSkin.Tests
{
    using System.Reflection;

    public static class Raise
    {
        /// <summary>Calls a control's protected On... method, as Windows Forms does for a message.</summary>
        public static void On(object control, string method, params object[] args)
        {
            // The method is found by name and by the runtime types of the arguments, so no
            // argument may be null. Public is included so public On... methods are found too.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                Array.ConvertAll(args, a => a.GetType()), null).Invoke(control, args);
        }

        public static MouseEventArgs Mouse(int x, int y, int clicks = 1)
        {
            // Always the left button, with a wheel delta of 0.
            return new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0);
        }

        public static Bitmap Filled(int width, int height, Color color)
        {
            // A new bitmap of one solid colour, owned by the caller.
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }
    }
}
