/*
 * Tab page that adds one settable rectangle for an image's drawing area.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
namespace LayeredSkin.Controls
{
    /// <summary>
    /// The scrollable-control designer lets the page hold child controls at design time.
    /// </summary>
    [Designer(typeof(System.Windows.Forms.Design.ScrollableControlDesigner))]
    public class LayeredTabPage : TabPage
    {
        [Description("图片绘制区域")]
        public Rectangle ImageRectangle
        {
            get;
            set;
        }
    }
}
