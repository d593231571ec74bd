/*
 * Holds the one element that was added or removed. DuiControlCollection passes it to the owner's
 * OnControlAdded and OnControlRemoved, and it is read-only after construction.
 */
using System;

namespace LayeredSkin.DirectUI
{
    /// <summary>
    /// 为子元素的添加与移除事件提供数据
    /// </summary>
    public class DuiControlEventArgs : EventArgs
    {
        private DuiBaseControl control;

        public DuiControlEventArgs(DuiBaseControl control)
        {
            this.control = control;
        }

        /// <summary>
        /// 被添加或移除的元素
        /// </summary>
        public DuiBaseControl Control
        {
            get { return control; }
        }
    }
}
