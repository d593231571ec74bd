/*
 * Exposes the embedded pic.png as a Bitmap read straight from the assembly's manifest resources.
 */
using System.Drawing;

namespace LayeredSkin.Properties
{
    /// <summary>
    /// 库内嵌的资源
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// LayeredPictureBox 没有图片时显示的空白占位图（pic.png）
        /// </summary>
        internal static Bitmap pic
        {
            // Every read builds a new Bitmap from the manifest stream, so each caller gets its own
            // copy to dispose. The name must match the embedded resource exactly, or the stream is
            // null and the Bitmap constructor fails.
            get { return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("LayeredSkin.Properties.pic.png")); }
        }
    }
}
