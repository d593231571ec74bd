/*
 * Turns the button into a drop-down picker. The constructor builds a LayeredListBox, hosts it in a
 * ToolStripControlHost on a LayeredToolStripDropDown, and a left mouse-up on the button shows that
 * popup just below it. Clicking an item copies its text to the button, records its index, raises
 * SelectedIndexChanged and closes the popup. isDropDown tracks whether the popup is open;
 * ShowDropDown sets it, and CloseDropDown and the Closing and Closed handlers clear it. When
 * AutoDrawSelecedItem is on, the selected list item is rendered on the button face in place of the
 * text.
 */
namespace LayeredSkin.DirectUI
{
    using LayeredSkin.Controls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class DuiComboBox : DuiButton
    {
        private bool autoDrawSelecedItem;
        /// <summary>
        /// A value of -1 means nothing is selected. It is kept next to the list's own SelectedIndex
        /// and written by the setter and by HandleItemClick.
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// Guards ShowDropDown and CloseDropDown against acting twice.
        /// </summary>
        private bool isDropDown;
        private LayeredListBox innerLstBox;
        private LayeredToolStripDropDown dropDown;
        private ToolStripControlHost toolHost;

        public DuiComboBox()
        {
            this.selectedIndex = -1;
            this.BindingListBox();
            // Opens the popup on release rather than on press.
            this.MouseUp += new EventHandler<DuiMouseEventArgs>(this.HandleButtonMouseUp);
        }

        [Category("内部列表项目集合"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DuiControlCollection Items
        {
            get
            {
                return this.innerLstBox.Items;
            }
        }

        public bool IsDropDown
        {
            get
            {
                return this.isDropDown;
            }
        }

        public int SelectedIndex
        {
            get
            {
                return this.selectedIndex;
            }
            set
            {
                // No range check is made, the list receives the same value, and
                // SelectedIndexChanged fires on every assignment, even when the value is
                // unchanged. Invalidate repaints so the auto-drawn item follows.
                this.selectedIndex = value;
                this.innerLstBox.SelectedIndex = value;
                this.OnSelectedIndexChanged(EventArgs.Empty);
                this.Invalidate();
            }
        }

        public bool AutoDrawSelecedItem
        {
            get
            {
                return this.autoDrawSelecedItem;
            }
            set
            {
                this.autoDrawSelecedItem = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("内部列表控件")]
        public LayeredListBox InnerListBox
        {
            get
            {
                return this.innerLstBox;
            }
        }

        [Category("下拉框窗口"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LayeredToolStripDropDown ToolStripDropDown
        {
            get
            {
                return this.dropDown;
            }
        }

        [Description("内部列表控件中的被选中项目索引改变时候发生")]
        public event EventHandler SelectedIndexChanged;

        private void HandleDropDownOpening(object sender, EventArgs e)
        {
            // CloseDropDown acts only when isDropDown is set and the popup is already visible.
            this.CloseDropDown();
        }

        private ToolStripControlHost BindingListBox()
        {
            this.innerLstBox = new LayeredListBox();
            this.innerLstBox.BorderDrawer.Color = Color.Black;
            this.innerLstBox.ChildRender.BaseColor = Color.White;
            this.innerLstBox.ColorRender.Mode = ColorRenderModes.Multiple;
            // This is only the initial list size. The popup is sized to match here and again
            // whenever the list resizes (see the handler below), because its AutoSize is off.
            this.innerLstBox.Size = new Size(158, 132);
            this.dropDown = new LayeredToolStripDropDown();
            this.dropDown.Renderer = new LayeredToolStripRenderer();
            this.dropDown.ForeColor = Color.Black;
            this.dropDown.Padding = new Padding(0);
            this.dropDown.AutoSize = false;
            this.dropDown.Size = this.innerLstBox.Size;
            this.dropDown.Opening += new CancelEventHandler(this.HandleDropDownOpening);
            // The host has zero margin, zero padding and no AutoSize, so the list fills the popup
            // exactly.
            this.toolHost = new ToolStripControlHost(this.innerLstBox);
            this.toolHost.Margin = new Padding(0);
            this.toolHost.Padding = new Padding(0);
            this.toolHost.AutoSize = false;
            this.dropDown.Items.Add(this.toolHost);
            this.dropDown.Closing += new ToolStripDropDownClosingEventHandler(this.HandleDropDownClosing);
            this.dropDown.Closed += new ToolStripDropDownClosedEventHandler(this.HandleDropDownClosed);
            this.innerLstBox.DoubleClick += new EventHandler(this.HandleListDoubleClick);
            this.innerLstBox.ItemClick += new ItemClickEventHandler(this.HandleItemClick);
            this.innerLstBox.SizeChanged += delegate (object sender, EventArgs e) {
                this.dropDown.Size = this.innerLstBox.Size;
            };
            return this.toolHost;
        }

        private void HandleDropDownClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Closing by keyboard or because the application lost focus is cancelled, so the list
            // stays open. Any other reason, such as an outside click or CloseDropDown, clears the
            // flag.
            if ((e.CloseReason == ToolStripDropDownCloseReason.Keyboard) || (e.CloseReason == ToolStripDropDownCloseReason.AppFocusChange))
            {
                e.Cancel = true;
            }
            else
            {
                this.isDropDown = false;
            }
        }

        private void HandleDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Clears the flag again once the popup has actually closed, whatever the reason.
            this.isDropDown = false;
        }

        private void HandleListDoubleClick(object sender, EventArgs e)
        {
            this.CloseDropDown();
        }

        private void HandleButtonMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.ShowDropDown();
            }
        }

        public void CloseDropDown()
        {
            // Closes only if the popup exists, is flagged open and is visible; otherwise it does
            // nothing.
            if (((this.dropDown != null) && this.IsDropDown) && this.dropDown.Visible)
            {
                this.dropDown.Close(ToolStripDropDownCloseReason.CloseCalled);
                this.isDropDown = false;
            }
        }

        public void ShowDropDown()
        {
            if (((this.dropDown != null) && !this.IsDropDown) && !this.dropDown.Visible)
            {
                // The flag is set before Show, so the guard above rejects a second call made while
                // the popup is opening.
                this.isDropDown = true;
                // The point is in this control's coordinates, so the popup sits flush under the
                // button's bottom-left corner.
                this.dropDown.Show(this, new Point(0, base.Height));
            }
        }

        protected override void DrawButton(Graphics g)
        {
            base.DrawButton(g);
            int index = this.innerLstBox.SelectedIndex;
            // The bounds check skips -1 and any stale index left after items are removed.
            if ((this.autoDrawSelecedItem && (index >= 0)) && (index < this.innerLstBox.Items.Count))
            {
                var selectedItem = this.innerLstBox.Items[index];
                // The item is centred vertically within its margins. For example, Height 30, item
                // height 20 and vertical margin 4 give top = (30 - 20 - 4) / 2 = 3, and then
                // Margin.Top is added.
                int top = ((base.Height - selectedItem.Height) - selectedItem.Margin.Vertical) / 2;
                // This moves the list item object itself. x starts at 1 plus the left margin, to
                // clear the button's one-pixel inset.
                selectedItem.Location = new Point(1 + selectedItem.Margin.Left, top + selectedItem.Margin.Top);
                selectedItem.RenderTo(g);
            }
        }

        /// <summary>
        /// 自动绘制被选中项目时不再绘制文本
        /// </summary>
        protected override void DrawText(Graphics g)
        {
            int index = this.innerLstBox.SelectedIndex;
            // Uses the same test as DrawButton, so an out-of-range index falls back to drawing the
            // text.
            if (!this.autoDrawSelecedItem || (index < 0) || (index >= this.innerLstBox.Items.Count))
            {
                base.DrawText(g);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The popup and list are created in the constructor and owned here.
                this.dropDown.Dispose();
                this.innerLstBox.Dispose();
            }
            base.Dispose(disposing);
        }

        private void HandleItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The index comes from the list's SelectedIndex, not from the event args. If it is
                // -1 or out of range, the indexer throws, the handler below swallows it, and the
                // text, index and popup are all left unchanged.
                base.Text = this.innerLstBox.Items[this.innerLstBox.SelectedIndex].Text;
                // The field is written directly, not through SelectedIndex, so the list is not
                // reassigned and the event fires only once.
                this.selectedIndex = this.innerLstBox.SelectedIndex;
                this.OnSelectedIndexChanged(EventArgs.Empty);
                this.CloseDropDown();
            }
            catch (Exception)
            {
            }
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            // The delegate is copied to a local, so a handler removed between the null check and
            // the call cannot cause a null invocation.
            EventHandler handler = this.SelectedIndexChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
