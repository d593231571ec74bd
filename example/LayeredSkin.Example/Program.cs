using System;
using System.Drawing;
using System.Windows.Forms;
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
            Application.EnableVisualStyles();
            LayeredForm form = new LayeredForm { Text = "LayeredSkin", ClientSize = new Size(640, 480) };
            Application.Run(form);
        }
    }
}
