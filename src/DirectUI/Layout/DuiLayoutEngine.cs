/*
 * Keeps Fill-docked child controls of an owner sized to the owner's display area, inset by the
 * owner's padding and the child's margin. Sizing happens when the owner raises ControlAdded and
 * whenever Layout is called, and controls with other dock styles are left untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LayeredSkin.DirectUI
{
    /// <summary>
    /// 表示界面元素布局的引擎。
    /// </summary>
    public class DuiLayoutEngine
    {
        private DuiBaseControl owner;

        /// <summary>
        /// 初始化 DuiLayoutEngine 类的新实例
        /// </summary>
        /// <param name="owner"></param>
        public DuiLayoutEngine(DuiBaseControl owner)
        {
            this.owner = owner;

            this.owner.ControlAdded += this.OwerControlAdded;
            this.owner.ControlRemoved += this.OwerControlRemoved;
            
        }

        private void OwerControlAdded(object sender, EventArgs e)
        {
            DuiBaseControl control = (DuiBaseControl)sender;
            if (control.Dock == DockStyle.Fill)
            {
                control.Bounds = this.GetFillControlBounds(control, control.Bounds);
            }
        }
        private void OwerControlRemoved(object sender, EventArgs e)
        {

        }

        private Rectangle GetFillControlBounds(DuiBaseControl sender, Rectangle bounds)
        {
            // Example: owner padding of 5 on the left and top, a 200 by 100 display rectangle and
            // a child margin of 3 on each side give bounds (8, 8, 194, 94).
            bounds.X = this.owner.Padding.Left + sender.Margin.Left;
            bounds.Y = this.owner.Padding.Top + sender.Margin.Top;
            bounds.Width = this.owner.DisplayRectangle.Width - sender.Margin.Horizontal;
            bounds.Height = this.owner.DisplayRectangle.Height - sender.Margin.Vertical;
            return bounds;
        }

        /// <summary>
        /// 对界面元素进行布局。
        /// </summary>
        public void Layout()
        {
            foreach (DuiBaseControl child in this.owner.Controls)
            {
                if (child.Dock == DockStyle.Fill)
                {
                    Rectangle rect = this.GetFillControlBounds(child, child.Bounds);
                    // Bounds are assigned only when they differ, so an unchanged child does not go
                    // through its Bounds setter again.
                    if (rect != child.Bounds)
                        child.Bounds = rect;
                }
            }
        }
    }
}
