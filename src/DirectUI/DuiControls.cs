#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design;

#endregion

namespace LayeredSkin.DirectUI
{
    /// <summary>
    /// TextBox控件。
    /// <para>文本，密码，多行文本框等的控件。(可滚动)</para>
    /// </summary>
    public class DuiTextBox : DuiBaseControl
    {
        /// <summary>
        /// 初始化 DuiTextBox 类的新实例。
        /// </summary>
        public DuiTextBox()
        {
        }

        /// <summary>
        /// 获取一个值，该值指示语言引擎。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override DuiLayoutEngine LayoutEngine
        {
            get
            {
                DuiLayoutEngine result = null;
                return result;
            }
        }

        /// <summary>
        /// 当子级添加时发生。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override event EventHandler<DuiControlEventArgs> ControlAdded;

        /// <summary>
        /// 当子级移除时发生。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override event EventHandler<DuiControlEventArgs> ControlRemoved;

        /// <summary>
        /// 当停靠属性值更改时发生。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override event EventHandler DockChanged;

        #region Scrolling Property
        private Timer sliderTimer;

        private bool _scrolling;

        private int _scrollValue;
        // 滚动位置偏移。
        private int _barWidth;

        private int _barHeight;

        private DuiScrollBar _scrollBar;
        // 滚动条

        private int _maxRollSize;

        private List<int> _lines;
        // 行数列表
        private int _verticalSpace;
        // 纵向间隔
        private System.Drawing.Text.TextRenderingHint _textRenderMode;
        #endregion

        private string _text;

        private int _caretIndex;

        private bool _isInsert;

        private bool _multiline;

        private Color _caretColor;

        private Color _selectionBackColor;

        private Color _selectionColor;

        private int _selectionStart;

        private int _selectionLength;

        private bool _readOnly;

        private bool _showScrollBar;

        private bool _autoHeight;

        private bool _mouseDown;

        private IntPtr _imeHandle;

        /// <summary>
        /// 获取或设置一个Int32类型值，表示滚动位置偏移。
        /// </summary>
        public int RollSize
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个TextRenderingHint类型值，表示Graphics 使用的脱字号文本呈现设置。
        /// </summary>
        public System.Drawing.Text.TextRenderingHint TextRenderMode
        {
            get
            {
                System.Drawing.Text.TextRenderingHint result = default(System.Drawing.Text.TextRenderingHint);
                return result;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个String类型值，表示对象的文本。
        /// </summary>
        public string Text
        {
            get
            {
                string result = null;
                return result;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个int类型值，表示当前插入符位置。
        /// </summary>
        [Browsable(false)]
        public int CaretIndex
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个Boolean类型值，表示是否插入状态。
        /// </summary>
        [Browsable(false)]
        public bool IsInsert
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个Boolean类型值，表示是否多行。
        /// </summary>
        public bool Multiline
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示插入符颜色。
        /// </summary>
        public Color CaretColor
        {
            get
            {
                Color result = default(Color);
                return result;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示选中颜色。
        /// </summary>
        public Color SelectionBackColor
        {
            get
            {
                Color result = default(Color);
                return result;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示选中时的字体颜色。
        /// </summary>
        public Color SelectionColor
        {
            get
            {
                Color result = default(Color);
                return result;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个int类型值，表示选定的起点索引。
        /// </summary>
        [Browsable(false)]
        public int SelectionStart
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个int类型值，表示选定的字符长度。
        /// </summary>
        public int SelectionLength
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取一个String类型值，表示选中的字符内容。
        /// </summary>
        public virtual string SelectedText
        {
            get
            {
                string result = null;
                return result;
            }
        }

        /// <summary>
        /// 获取或设置一个Boolean类型值，表示是否为只读。
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个Boolean类型值，表示是否显示滚动条。多行模式下有效。
        /// </summary>
        public bool ShowScrollBar
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示滚动条常规颜色。
        /// </summary>
        public Color ScrollBarNormalColor
        {
            get
            {
                Color result = default(Color);
                return result;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示滚动条鼠标悬停颜色。
        /// </summary>
        public Color ScrollBarHoverColor
        {
            get
            {
                Color result = default(Color);
                return result;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示滚动条鼠标按下颜色。
        /// </summary>
        public Color ScrollBarPressColor
        {
            get
            {
                Color result = default(Color);
                return result;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示滚动条背景颜色。
        /// </summary>
        public Color ScrollBarBackColor
        {
            get
            {
                Color result = default(Color);
                return result;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置一个Boolean类型值，表示当控件大小改变时是否自动获取高度。
        /// </summary>
        public bool AutoHeight
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        #region Overrides

        #region Methods

        public DuiBaseControl[] StringToDuiControl(string text)
        {
            DuiBaseControl[] result = null;
            return result;
        }
        #endregion

        #region Events

        private void sliderTimer_Tick(object sender, DuiMouseEventArgs e)
        {
        }

        private void sliderTimer_Tick(object sender, EventArgs e)
        {
        }

        private Rectangle GetDrawRect()
        {
            Rectangle result = default(Rectangle);
            return result;
        }

        /// <summary>
        /// 当文本框大小属性改变时改变滚动条位置。主要是高度改变后的调整位置。
        /// </summary>
        public virtual void LayoutContent()
        {
        }

        private void Scroll_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 处理移动滚动条事件
        /// </summary>
        private void ScrollChange()
        {
        }

        /// <summary>
        /// 复制当前选定的文本
        /// </summary>
        public void Copy()
        {
        }

        private static MemoryStream ToMemoryStream(object data)
        {
            MemoryStream result = null;
            return result;
        }

        /// <summary>
        /// 粘贴剪贴板上的文本。在所有情况下都替换选定的文本。
        /// </summary>
        public void Paste()
        {
        }

        /// <summary>
        /// 将选定的文本剪切到剪贴板。
        /// </summary>
        public void Cut()
        {
        }

        /// <summary>
        /// 绘制。
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }
        private void AddWord(string newText)
        {
        }
        private void AddWord(Char newText, Keys key)
        {
        }

        private void AddWord(Char newText)
        {
        }

        private void InsertDuiControls(int point, int length, DuiBaseControl[] arr)
        {
        }
        #endregion

        /// <summary>
        /// 鼠标离开时。
        /// </summary>
        internal override void OnMouseLeave(EventArgs e)
        {
        }

        /// <summary>
        /// 在鼠标位置移动时。
        /// </summary>
        internal override void OnMouseMove(MouseEventArgs e)
        {
        }

        /// <summary>
        /// 在鼠标按键按下时。
        /// </summary>
        internal override void OnMouseDown(MouseEventArgs e)
        {
        }

        /// <summary>
        /// 在鼠标按键弹起时。
        /// </summary>
        internal override void OnMouseUp(MouseEventArgs e)
        {
        }

        /// <summary>
        /// 当按下键时
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// 当按下键时
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
        }

        /// <summary>
        /// 在按键按下触发之前。
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
        }

        /// <summary>
        /// 当获得或失去输入设备焦点时。
        /// </summary>
        protected override void OnFocusedChanged(EventArgs e)
        {
        }

        /// <summary>
        /// 前景色更改时。
        /// </summary>
        protected override void OnForeColorChanged(EventArgs e)
        {
        }

        /// <summary>
        /// 字体更改时。
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
        }

        /// <summary>
        /// 当子级添加时。
        /// </summary>
        internal override void OnControlAdded(DuiControlEventArgs e)
        {
        }

        /// <summary>
        /// 当尺寸改变时。
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
        }

        /// <summary>
        /// 当鼠标滚轮滚动时。
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
        }

        /// <summary>
        /// 当 Text 属性值更改时发生。
        /// </summary>
        public event EventHandler TextChanged;

        /// <summary>
        /// 激发 TextChanged 事件。
        /// </summary>
        protected void OnTextChanged(EventArgs e)
        {
        }

        /// <summary>
        /// 释放相关资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }
        #endregion
    }
}
