/*
 * Passes a clicked item's position and its DuiBaseControl to item-click handlers through an
 * EventArgs subclass and a matching delegate.
 */
using System;
using LayeredSkin.DirectUI;

namespace LayeredSkin.Controls
{
    public class ItemClickEventArgs : EventArgs
    {
        private int index;
        private DuiBaseControl control;

        /// <summary>
        /// Stores both values as given without checks, so index may be negative and control may be
        /// null.
        /// </summary>
        public ItemClickEventArgs(int index, DuiBaseControl control)
        {
            this.index = index;
            this.control = control;
        }

        /// <summary>
        /// Both properties have public setters, so any code holding the instance can change the
        /// values after construction.
        /// </summary>
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        public DuiBaseControl Control
        {
            get
            {
                return control;
            }
            set
            {
                control = value;
            }
        }
    }
}

namespace LayeredSkin.Controls
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
}
