using System.Drawing;
using System.Windows.Forms;
using LayeredSkin.DirectUI;

namespace LayeredSkin.Controls
{
    /// <summary>
    /// 可在 DirectUI 元素下弹出的下拉窗口
    /// </summary>
    public class LayeredToolStripDropDown : ToolStripDropDown
    {
        /// <summary>
        /// 在元素的 position 处（经宿主换算为屏幕坐标）弹出
        /// </summary>
        public void Show(DuiBaseControl control, Point position)
        {
            Point point = control.LocationToControl;
            point.Offset(position);
            Show(control.HostControl.PointToScreen(point));
        }
    }

    /// <summary>
    /// 下拉窗口的呈现器
    /// </summary>
    public class LayeredToolStripRenderer : ToolStripProfessionalRenderer
    {
    }
}
