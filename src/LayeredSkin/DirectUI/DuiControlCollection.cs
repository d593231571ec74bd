/*
 * Keeps a DirectUI element's child list and each child's Parent in step. Every insertion goes
 * through InsertItem and every removal through RemoveItem, and SetItem and ClearItems are built
 * from those two. As a result, each change updates Parent and raises ControlAdded or
 * ControlRemoved on the owner, always after the list itself has changed.
 */
using System.Collections.ObjectModel;

namespace LayeredSkin.DirectUI
{
    /// <summary>
    /// 元素的子元素集合，添加时设置子元素的 Parent 并激发 ControlAdded，移除时激发 ControlRemoved
    /// </summary>
    public class DuiControlCollection : Collection<DuiBaseControl>
    {
        /// <summary>
        /// The element whose children this collection holds; it becomes the Parent of each inserted
        /// item.
        /// </summary>
        private DuiBaseControl owner;

        public DuiControlCollection(DuiBaseControl owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, DuiBaseControl item)
        {
            DuiBaseControl oldParent = item.Parent as DuiBaseControl;
            // An item that already sits in another element's list is taken out of it first, so it
            // is never listed under two parents through this path.
            if (oldParent != null && oldParent.Controls.Contains(item))
            {
                // When an item moves within the same list, removing it shifts the later entries
                // down by one. For example, moving B (index 1) of [A,B,C,D] to index 3 inserts it
                // at 2, giving [A,C,B,D].
                if (oldParent == owner && oldParent.Controls.IndexOf(item) < index)
                    index--;
                // Removing from the old list clears that link before this list takes the item.
                oldParent.Controls.Remove(item);
            }
            base.InsertItem(index, item);
            // Parent is set after the insert and before the event, so ControlAdded handlers see
            // both the new list and the new Parent.
            item.Parent = owner;
            owner.OnControlAdded(new DuiControlEventArgs(item));
        }

        protected override void RemoveItem(int index)
        {
            DuiBaseControl item = this[index];
            base.RemoveItem(index);
            // The item's Parent is cleared before ControlRemoved is raised, so handlers see it
            // already detached.
            item.Parent = null;
            owner.OnControlRemoved(new DuiControlEventArgs(item));
        }

        protected override void SetItem(int index, DuiBaseControl item)
        {
            // A replacement is a remove followed by an insert, so the old item raises
            // ControlRemoved and the new one raises ControlAdded.
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            // Items are removed from the end one at a time, so each child gets its Parent cleared
            // and its own ControlRemoved event.
            while (Count > 0)
                RemoveItem(Count - 1);
        }
    }
}
