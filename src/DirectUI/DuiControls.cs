/*
 * Implements an editable text box in which each typed or pasted character is stored as a hidden
 * child control whose Tag holds the char, so the Controls collection is the text buffer and child
 * indices serve as caret and selection positions. Every edit goes through InsertDuiControls, which
 * replaces a range of children, rebuilds the cached string and calls LayoutContent. LayoutContent
 * measures each item, sets its bounds, records where each visual line starts in _lines and sizes
 * the scroll bar. Mouse and key handlers turn input into indices through HitIndex and CaretPoint,
 * and MoveCaret sets the caret and scrolls it into view. OnPaint draws text, selection and caret
 * from the bounds that layout computed, and a timer toggles the caret while the control is
 * focused.
 */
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
            // _lines is assigned here, and LayoutContent returns early while it is null, so layout
            // requests made before this line do nothing. Starting with {0} keeps at least one line
            // start, which LineOf, HitIndex and Home rely on.
            _lines = new List<int> { 0 };
            _verticalSpace = 2;
            _isInsert = true;
            _text = string.Empty;
            _barWidth = 8;
            _showScrollBar = true;
            _caretColor = Color.Black;
            _selectionBackColor = SystemColors.Highlight;
            _selectionColor = SystemColors.HighlightText;
            _textRenderMode = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // The scroll bar is not added to Controls. OnPaint paints it with RenderTo, and the
            // mouse handlers pass events to it after translating the coordinates. It stays hidden
            // until layout finds content taller than the text area.
            _scrollBar = new DuiScrollBar { Visible = false, NormalColor = Color.DarkGray, HoverColor = Color.Gray, PressColor = Color.DimGray, BackColor = Color.Gainsboro };
            _scrollBar.ValueChanged += Scroll_ValueChanged;
            // On each 500 ms tick the caret visibility flips. The timer only runs while the
            // control has focus.
            sliderTimer = new Timer { Interval = 500 };
            sliderTimer.Tick += sliderTimer_Tick;
            CanFocus = true;
            Cursor = Cursors.IBeam;
            BackColor = Color.White;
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
                // Returns null; child positions come from LayoutContent instead, which sets each
                // child's Bounds directly.
                return null;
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
        /// <summary>
        /// Caret blink timer, started and stopped in OnFocusedChanged.
        /// </summary>
        private Timer sliderTimer;

        /// <summary>
        /// True while a press that began on the scroll bar is held; mouse moves go only to the bar
        /// until the button is released.
        /// </summary>
        private bool _scrolling;

        /// <summary>
        /// Pixels scrolled from the top, kept between 0 and _maxRollSize by RollSize.
        /// </summary>
        private int _scrollValue;
        // 滚动位置偏移。
        private int _barWidth;

        /// <summary>
        /// Thumb length in pixels, in proportion to how much of the content fits in the text area.
        /// </summary>
        private int _barHeight;

        private DuiScrollBar _scrollBar;
        // 滚动条

        private int _maxRollSize;

        /// <summary>
        /// Index of the first child on each visual line, in ascending order; rebuilt on every
        /// layout pass.
        /// </summary>
        private List<int> _lines;
        // 行数列表
        private int _caretLineEnd = -1;
        // 插入符在自动换行的行尾时的索引（与下一行行首相同），否则为 -1
        private int _verticalSpace;
        // 纵向间隔
        private System.Drawing.Text.TextRenderingHint _textRenderMode;
        #endregion

        /// <summary>
        /// Cached text built from the char children after each edit; embedded items without a char
        /// Tag are left out.
        /// </summary>
        private string _text;

        /// <summary>
        /// Caret position as a child index from 0 to Controls.Count; the caret sits before the
        /// child at that index.
        /// </summary>
        private int _caretIndex;

        private bool _isInsert;

        private bool _multiline;

        private Color _caretColor;

        private Color _selectionBackColor;

        private Color _selectionColor;

        /// <summary>
        /// The selection covers children from _selectionStart up to, but not including,
        /// _selectionStart + _selectionLength.
        /// </summary>
        private int _selectionStart;

        private int _selectionLength;

        private bool _readOnly;

        private bool _showScrollBar;

        private bool _autoHeight;

        /// <summary>
        /// Set by a press in the text area; while it is set, mouse moves extend the selection.
        /// </summary>
        private bool _mouseDown;

        private IntPtr _imeHandle;

        /// <summary>
        /// 获取或设置一个Int32类型值，表示滚动位置偏移。
        /// </summary>
        public int RollSize
        {
            get
            {
                return _scrollValue;
            }
            set
            {
                // Clamps to the scrollable range, so with _maxRollSize 40 a value of 55 becomes
                // 40. Returning early when nothing changed ends the cycle Scroll_ValueChanged →
                // RollSize → LayoutContent → ScrollChange.
                value = Math.Max(0, Math.Min(_maxRollSize, value));
                if (value == _scrollValue) return;
                _scrollValue = value;
                // The scroll offset is applied to each child's Top during layout, so scrolling
                // needs a full re-layout.
                LayoutContent();
            }
        }

        /// <summary>
        /// 获取或设置一个TextRenderingHint类型值，表示Graphics 使用的脱字号文本呈现设置。
        /// </summary>
        public System.Drawing.Text.TextRenderingHint TextRenderMode
        {
            get
            {
                return _textRenderMode;
            }
            set
            {
                _textRenderMode = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置一个String类型值，表示对象的文本。
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // Replaces every child with one new item per character; null is treated as empty.
                // Setting CaretIndex afterwards moves the caret to the start and clears any
                // selection.
                InsertDuiControls(0, Controls.Count, StringToDuiControl(value ?? string.Empty));
                CaretIndex = 0;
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
                return _caretIndex;
            }
            set
            {
                // Clamped to 0..Controls.Count. A selection of zero length is anchored at the
                // caret, so a later shift-move extends from here.
                _caretIndex = Math.Max(0, Math.Min(Controls.Count, value));
                _selectionStart = _caretIndex;
                _selectionLength = 0;
                Invalidate();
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
                return _isInsert;
            }
            set
            {
                _isInsert = value;
            }
        }

        /// <summary>
        /// 获取或设置一个Boolean类型值，表示是否多行。
        /// </summary>
        public bool Multiline
        {
            get
            {
                return _multiline;
            }
            set
            {
                _multiline = value;
                LayoutContent();
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示插入符颜色。
        /// </summary>
        public Color CaretColor
        {
            get
            {
                return _caretColor;
            }
            set
            {
                _caretColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示选中颜色。
        /// </summary>
        public Color SelectionBackColor
        {
            get
            {
                return _selectionBackColor;
            }
            set
            {
                _selectionBackColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示选中时的字体颜色。
        /// </summary>
        public Color SelectionColor
        {
            get
            {
                return _selectionColor;
            }
            set
            {
                _selectionColor = value;
                Invalidate();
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
                return _selectionStart;
            }
            set
            {
                _selectionStart = Math.Max(0, Math.Min(Controls.Count, value));
                // The length is kept but shrunk to fit. With 10 items and length 5, setting start
                // to 8 leaves length 2 and puts the caret at 10.
                _selectionLength = Math.Min(_selectionLength, Controls.Count - _selectionStart);
                _caretIndex = _selectionStart + _selectionLength;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置一个int类型值，表示选定的字符长度。
        /// </summary>
        public int SelectionLength
        {
            get
            {
                return _selectionLength;
            }
            set
            {
                // Clamped so the selection ends no later than the last item. With start 3 and 10
                // items, asking for 20 gives 7.
                _selectionLength = Math.Max(0, Math.Min(Controls.Count - _selectionStart, value));
                _caretIndex = _selectionStart + _selectionLength;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取一个String类型值，表示选中的字符内容。
        /// </summary>
        public virtual string SelectedText
        {
            get
            {
                // Only char items contribute, so the result can be shorter than SelectionLength
                // when embedded items are selected.
                return string.Concat(Array.ConvertAll(Chars(_selectionStart, _selectionLength), c => c.ToString()));
            }
        }

        /// <summary>
        /// 获取或设置一个Boolean类型值，表示是否为只读。
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
            }
        }

        /// <summary>
        /// 获取或设置一个Boolean类型值，表示是否显示滚动条。多行模式下有效。
        /// </summary>
        public bool ShowScrollBar
        {
            get
            {
                return _showScrollBar;
            }
            set
            {
                _showScrollBar = value;
                LayoutContent();
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示滚动条常规颜色。
        /// </summary>
        public Color ScrollBarNormalColor
        {
            get
            {
                return _scrollBar.NormalColor;
            }
            set
            {
                _scrollBar.NormalColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示滚动条鼠标悬停颜色。
        /// </summary>
        public Color ScrollBarHoverColor
        {
            get
            {
                return _scrollBar.HoverColor;
            }
            set
            {
                _scrollBar.HoverColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示滚动条鼠标按下颜色。
        /// </summary>
        public Color ScrollBarPressColor
        {
            get
            {
                return _scrollBar.PressColor;
            }
            set
            {
                _scrollBar.PressColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置一个Color类型值，表示滚动条背景颜色。
        /// </summary>
        public Color ScrollBarBackColor
        {
            get
            {
                return _scrollBar.BackColor;
            }
            set
            {
                _scrollBar.BackColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置一个Boolean类型值，表示当控件大小改变时是否自动获取高度。
        /// </summary>
        public bool AutoHeight
        {
            get
            {
                return _autoHeight;
            }
            set
            {
                _autoHeight = value;
                LayoutContent();
            }
        }

        private bool _caretVisible;

        private bool _updating;

        /// <summary>
        /// Shared by measuring and drawing so widths match. GenericTypographic drops extra padding,
        /// MeasureTrailingSpaces gives spaces a width, and NoWrap keeps each single-character
        /// string on one line.
        /// </summary>
        private static readonly StringFormat Format = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap };

        private int LineHeight
        {
            // With a Font.Height of 17 and the default spacing of 2, each line is 19 pixels tall.
            get { return Font.Height + _verticalSpace; }
        }

        /// <summary>
        /// 从 start 起 length 项中的字符（内嵌元素不计）
        /// </summary>
        private char[] Chars(int start, int length)
        {
            // Items whose Tag is not a char are skipped, so the array can be shorter than length.
            List<char> chars = new List<char>();
            for (int i = start; i < start + length; i++)
                if (Controls[i].Tag is char)
                    chars.Add((char)Controls[i].Tag);
            return chars.ToArray();
        }

        private int LineOf(int index)
        {
            int line = _lines.Count - 1;
            while (line > 0 && _lines[line] > index)
                line--;
            return line;
        }

        /// <summary>
        /// 插入符的位置
        /// </summary>
        private Point CaretPoint
        {
            get
            {
                Rectangle rect = GetDrawRect();
                // After End on a wrapped line, the caret index equals the next line's start.
                // Drawing it after the previous item keeps it at the end of the upper line.
                if (_caretLineEnd == _caretIndex && _caretIndex > 0)
                    return new Point(Controls[_caretIndex - 1].Left + Controls[_caretIndex - 1].Width, Controls[_caretIndex - 1].Top);
                if (_caretIndex < Controls.Count)
                    return Controls[_caretIndex].Location;
                // With no content, the caret sits at the top-left of the text area, shifted by the
                // scroll offset.
                if (Controls.Count == 0)
                    return new Point(rect.X, rect.Y - _scrollValue);
                DuiBaseControl last = Controls[Controls.Count - 1];
                // After a trailing newline in multiline mode the caret goes to the start of the
                // following, still empty, line.
                return _multiline && "\n".Equals(last.Text) ? new Point(rect.X, last.Top + LineHeight) : new Point(last.Left + last.Width, last.Top);
            }
        }

        /// <summary>
        /// 离 point 最近的插入位置
        /// </summary>
        private int HitIndex(Point point)
        {
            int line = Math.Max(0, Math.Min(_lines.Count - 1, (point.Y - GetDrawRect().Y + _scrollValue) / LineHeight));
            int end = line + 1 < _lines.Count ? _lines[line + 1] : Controls.Count;
            // Returns the first item whose horizontal midpoint lies right of X. A newline char
            // also stops the scan, so a click past a line's end lands before its newline.
            for (int i = _lines[line]; i < end; i++)
                if ("\n".Equals(Controls[i].Text) && Controls[i].Tag is char || point.X < Controls[i].Left + Controls[i].Width / 2)
                    return i;
            // Past every item on the line. For a wrapped line this equals the next line's start.
            return end;
        }

        /// <summary>
        /// 移动插入符，select 为真时从选择的另一端扩展选择，并滚动到插入符可见
        /// </summary>
        private void MoveCaret(int index, bool select)
        {
            // Any move clears the end-of-wrapped-line state; the End key sets it again after this
            // call.
            _caretLineEnd = -1;
            // The anchor is the end of the selection opposite the caret. With start 3, length 4
            // and the caret at 7 the anchor is 3; with the caret at 3 it is 7.
            int anchor = _selectionLength == 0 ? _caretIndex : _caretIndex == _selectionStart ? _selectionStart + _selectionLength : _selectionStart;
            index = Math.Max(0, Math.Min(Controls.Count, index));
            if (!select)
                anchor = index;
            _caretIndex = index;
            // The selection spans from the anchor to the new index in either direction. Anchor 3
            // and index 1 give start 1 and length 2.
            _selectionStart = Math.Min(anchor, index);
            _selectionLength = Math.Abs(anchor - index);
            Rectangle rect = GetDrawRect();
            Point caret = CaretPoint;
            // Scrolls just enough for the whole caret line to be inside the text area; RollSize
            // clamps the result.
            if (caret.Y < rect.Top)
                RollSize -= rect.Top - caret.Y;
            else if (caret.Y + LineHeight > rect.Bottom)
                RollSize += caret.Y + LineHeight - rect.Bottom;
            Invalidate();
        }

        private DuiMouseEventArgs ToScrollBar(MouseEventArgs e)
        {
            // Converts the mouse position to coordinates relative to the scroll bar's own bounds.
            return new DuiMouseEventArgs(e.Button, e.Clicks, e.X - _scrollBar.Left, e.Y - _scrollBar.Top, e.Delta);
        }

        #region Overrides

        #region Methods

        public DuiBaseControl[] StringToDuiControl(string text)
        {
            // Each character becomes a hidden item whose Tag carries the char; OnPaint draws the
            // text from these items.
            DuiBaseControl[] result = new DuiBaseControl[text.Length];
            for (int i = 0; i < text.Length; i++)
                result[i] = new DuiBaseControl { Text = text[i].ToString(), Tag = text[i], Visible = false };
            return result;
        }
        #endregion

        #region Events

        /// <summary>
        /// Called from OnMouseMove during a drag rather than by the timer. Each move made above or
        /// below the text area scrolls by one line.
        /// </summary>
        private void sliderTimer_Tick(object sender, DuiMouseEventArgs e)
        {
            // 拖动选择到文本区域之外时滚动
            Rectangle rect = GetDrawRect();
            if (e.Y < rect.Top)
                RollSize -= LineHeight;
            else if (e.Y > rect.Bottom)
                RollSize += LineHeight;
        }

        private void sliderTimer_Tick(object sender, EventArgs e)
        {
            // Flips the caret on every tick and repaints, which makes it blink.
            _caretVisible = !_caretVisible;
            Invalidate();
        }

        private Rectangle GetDrawRect()
        {
            // The text area is the control minus padding, and minus the bar width when a multiline
            // box shows its bar. Width 200, padding 4 on each side and bar 8 give a width of 184;
            // results below zero clamp to 0.
            return new Rectangle(Padding.Left, Padding.Top, Math.Max(0, Width - Padding.Horizontal - (_multiline && _showScrollBar ? _barWidth : 0)), Math.Max(0, Height - Padding.Vertical));
        }

        /// <summary>
        /// 当文本框大小属性改变时改变滚动条位置。主要是高度改变后的调整位置。
        /// </summary>
        public virtual void LayoutContent()
        {
            // While _updating is set, InsertDuiControls is changing children one at a time and
            // each insert reaches here through OnControlAdded; layout waits until the batch is
            // done.
            if (_lines == null || _updating)
                return;
            // Invalidation is held off while every child's bounds are reset, then put back to its
            // previous value.
            bool suspend = SuspendInvalidate;
            SuspendInvalidate = true;
            Rectangle rect = GetDrawRect();
            int lineHeight = LineHeight, x = 0, y = 0;
            _lines.Clear();
            _lines.Add(0);
            // A 1×1 bitmap supplies a Graphics object for measuring text.
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
                for (int i = 0; i < Controls.Count; i++)
                {
                    DuiBaseControl item = Controls[i];
                    char c = item.Tag is char ? (char)item.Tag : '\0';
                    // A newline takes no width, a char is measured and rounded up, and an embedded
                    // item keeps its own width.
                    int width = c == '\n' ? 0 : item.Tag is char ? (int)Math.Ceiling(g.MeasureString(item.Text, Font, PointF.Empty, Format).Width) : item.Width;
                    // Wraps before an item that would overflow, but only when the line already has
                    // content, so an item wider than the area still gets a line to itself. Area
                    // width 100, x 95 and width 10 cause a wrap.
                    if (_multiline && x > 0 && x + width > rect.Width)
                    {
                        x = 0;
                        y += lineHeight;
                        _lines.Add(i);
                    }
                    // The scroll offset moves every item up, so scrolled content gets negative or
                    // clipped positions.
                    Point location = new Point(rect.X + x, rect.Y + y - _scrollValue);
                    item.Bounds = new Rectangle(location, item.Tag is char ? new Size(width, Font.Height) : item.Size);
                    x += width;
                    // A newline ends its line after itself, so the next line starts at i + 1. In
                    // single-line mode a newline is only a zero-width item.
                    if (_multiline && c == '\n')
                    {
                        x = 0;
                        y += lineHeight;
                        _lines.Add(i + 1);
                    }
                }
            // Three lines at a LineHeight of 19 end with y = 38, so contentHeight is 57. In a
            // 40-pixel area _maxRollSize is then 17 and the thumb is 40 × 40 / 57 = 28 pixels.
            int contentHeight = y + lineHeight;
            _maxRollSize = Math.Max(0, contentHeight - rect.Height);
            _scrollBar.Visible = _multiline && _showScrollBar && _maxRollSize > 0;
            // Math.Max guards the division; contentHeight is always at least one line anyway.
            _barHeight = rect.Height * rect.Height / Math.Max(1, contentHeight);
            _scrollBar.Bounds = new Rectangle(Width - Padding.Right - _barWidth, Padding.Top, _barWidth, rect.Height);
            _scrollBar.ThumbLength = _barHeight;
            SuspendInvalidate = suspend;
            // With AutoHeight in multiline mode the control takes the content's height. Otherwise
            // the scroll offset is pulled back when the content has shrunk below it.
            if (_autoHeight && _multiline && Height != contentHeight + Padding.Vertical)
                Height = contentHeight + Padding.Vertical;
            else if (_scrollValue > _maxRollSize)
                RollSize = _maxRollSize;
            // Syncs the scroll bar's position with the possibly clamped offset.
            ScrollChange();
            Invalidate();
        }

        private void Scroll_ValueChanged(object sender, EventArgs e)
        {
            // The bar's Value is a fraction from 0 to 1 of the scrollable range. A Value of 0.5
            // with a range of 17 gives Math.Round(8.5), which is 8 under banker's rounding.
            RollSize = (int)Math.Round(_scrollBar.Value * _maxRollSize);
        }

        /// <summary>
        /// 处理移动滚动条事件
        /// </summary>
        private void ScrollChange()
        {
            // With nothing to scroll the bar is set to 0, which also avoids dividing by zero.
            _scrollBar.Value = _maxRollSize > 0 ? (double)_scrollValue / _maxRollSize : 0;
        }

        /// <summary>
        /// 复制当前选定的文本
        /// </summary>
        public void Copy()
        {
            // Leaves the clipboard unchanged when nothing is selected.
            if (_selectionLength > 0)
                Clipboard.SetText(SelectedText);
        }

        /// <summary>
        /// A MemoryStream is returned as is, another Stream is copied, any other object becomes its
        /// string as UTF-16 bytes, and null stays null.
        /// </summary>
        private static MemoryStream ToMemoryStream(object data)
        {
            MemoryStream result = null;
            if (data is MemoryStream)
                result = (MemoryStream)data;
            else if (data is Stream)
            {
                result = new MemoryStream();
                ((Stream)data).CopyTo(result);
            }
            else if (data != null)
                result = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(data.ToString()));
            return result;
        }

        /// <summary>
        /// 粘贴剪贴板上的文本。在所有情况下都替换选定的文本。
        /// </summary>
        public void Paste()
        {
            // Reads the Unicode text format. A string is used directly, and stream data is decoded
            // as UTF-16 with trailing null characters trimmed.
            object data = Clipboard.GetDataObject() == null ? null : Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
            MemoryStream stream = data as string == null ? ToMemoryStream(data) : null;
            string text = stream != null ? System.Text.Encoding.Unicode.GetString(stream.ToArray()).TrimEnd('\0') : data as string;
            // CRLF becomes LF in multiline mode and a space in single-line mode; lone CR or LF
            // characters pass through unchanged.
            if (!string.IsNullOrEmpty(text))
                AddWord(_multiline ? text.Replace("\r\n", "\n") : text.Replace("\r\n", " "));
        }

        /// <summary>
        /// 将选定的文本剪切到剪贴板。
        /// </summary>
        public void Cut()
        {
            if (_readOnly || _selectionLength == 0)
                return;
            // Copies first, then deletes the selection through the Delete branch of AddWord.
            Copy();
            AddWord('\0', Keys.Delete);
        }

        /// <summary>
        /// 绘制。
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.TextRenderingHint = _textRenderMode;
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            // The clip keeps scrolled-out text and the scroll bar strip free of text and caret.
            // The state is restored before the bar is painted.
            g.IntersectClip(GetDrawRect());
            using (SolidBrush fore = new SolidBrush(ForeColor))
            using (SolidBrush selection = new SolidBrush(_selectionColor))
            using (SolidBrush selectionBack = new SolidBrush(_selectionBackColor))
                for (int i = 0; i < Controls.Count; i++)
                {
                    DuiBaseControl item = Controls[i];
                    // The selection background uses each item's bounds, so newlines, which have
                    // zero width, show no highlight, while embedded items do.
                    bool selected = i >= _selectionStart && i < _selectionStart + _selectionLength;
                    if (selected)
                        g.FillRectangle(selectionBack, item.Bounds);
                    // Only chars other than newline are drawn here; embedded items get no text.
                    if (item.Tag is char && (char)item.Tag != '\n')
                        g.DrawString(item.Text, Font, selected ? selection : fore, item.Location, Format);
                }
            if (Focused && _caretVisible)
                using (Pen pen = new Pen(_caretColor))
                {
                    Point caret = CaretPoint;
                    // The caret is a vertical line one font height tall at CaretPoint.
                    g.DrawLine(pen, caret.X, caret.Y, caret.X, caret.Y + Font.Height);
                }
            g.Restore(state);
            if (_scrollBar.Visible)
                _scrollBar.RenderTo(g);
        }
        private void AddWord(string newText)
        {
            if (_readOnly)
                return;
            // A selection is replaced. Without one, overwrite mode replaces as many following
            // items as the new text has characters: with the caret at 3, 5 items and "abc", 2
            // items are replaced.
            int start = _selectionLength > 0 ? _selectionStart : _caretIndex;
            int length = _selectionLength > 0 ? _selectionLength : _isInsert ? 0 : Math.Min(newText.Length, Controls.Count - start);
            InsertDuiControls(start, length, StringToDuiControl(newText));
            // Places the caret after the inserted text, clears the selection and scrolls to it.
            MoveCaret(start + newText.Length, false);
        }
        private void AddWord(Char newText, Keys key)
        {
            // Back、Delete 删除选中内容或插入符前后的一项，其余按键输入字符
            if (_readOnly)
                return;
            // Any key other than Back and Delete inserts the given char.
            if (key != Keys.Back && key != Keys.Delete)
                AddWord(newText);
            else if (_selectionLength > 0)
            {
                int start = _selectionStart;
                // Either key removes the whole selection and leaves the caret where the selection
                // began.
                InsertDuiControls(start, _selectionLength, new DuiBaseControl[0]);
                MoveCaret(start, false);
            }
            else if (key == Keys.Back && _caretIndex > 0)
            {
                // Removes the item before the caret and moves the caret back one place.
                InsertDuiControls(_caretIndex - 1, 1, new DuiBaseControl[0]);
                MoveCaret(_caretIndex - 1, false);
            }
            else if (key == Keys.Delete && _caretIndex < Controls.Count)
                InsertDuiControls(_caretIndex, 1, new DuiBaseControl[0]);
        }

        private void AddWord(Char newText)
        {
            AddWord(newText.ToString());
        }

        private void InsertDuiControls(int point, int length, DuiBaseControl[] arr)
        {
            _updating = true;
            // Removes repeatedly at the same index because later items shift down after each
            // removal; each removed item is disposed.
            for (int i = 0; i < length; i++)
            {
                DuiBaseControl item = Controls[point];
                Controls.RemoveAt(point);
                item.Dispose();
            }
            // New items go in consecutively from the insertion point; _updating holds off layout
            // for each insert.
            for (int i = 0; i < arr.Length; i++)
                Controls.Insert(point + i, arr[i]);
            _updating = false;
            // Once the batch is in, the text cache is rebuilt, layout runs once and TextChanged is
            // raised.
            _text = new string(Chars(0, Controls.Count));
            LayoutContent();
            OnTextChanged(EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// 鼠标离开时。
        /// </summary>
        internal override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Sends the leave to the scroll bar so it drops its hover state.
            if (_scrollBar.IsMouseEnter)
                _scrollBar.OnMouseLeave(e);
        }

        /// <summary>
        /// 在鼠标位置移动时。
        /// </summary>
        internal override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // During a bar drag every move goes to the bar until the mouse is released, even
            // outside its bounds.
            if (_scrolling)
            {
                _scrollBar.OnMouseMove(ToScrollBar(e));
                return;
            }
            // Tracks entry to and exit from the bar and repaints so its hover color updates.
            bool overBar = _scrollBar.Visible && _scrollBar.Bounds.Contains(e.Location);
            if (overBar != _scrollBar.IsMouseEnter)
            {
                if (overBar)
                    _scrollBar.OnMouseEnter(e);
                else
                    _scrollBar.OnMouseLeave(e);
                Invalidate();
            }
            if (_mouseDown)
            {
                // Scrolls by one line when the pointer is above or below the text area, then
                // extends the selection from the press point to the item under the pointer.
                sliderTimer_Tick(this, (DuiMouseEventArgs)e);
                MoveCaret(HitIndex(e.Location), true);
            }
        }

        /// <summary>
        /// 在鼠标按键按下时。
        /// </summary>
        internal override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A press on a visible bar starts a bar drag and does not move the caret.
            if (_scrollBar.Visible && _scrollBar.Bounds.Contains(e.Location))
            {
                _scrolling = true;
                _scrollBar.OnMouseDown(ToScrollBar(e));
                return;
            }
            _mouseDown = true;
            // Setting CaretIndex collapses the selection at the hit point, which becomes the
            // anchor for a drag.
            CaretIndex = HitIndex(e.Location);
        }

        /// <summary>
        /// 在鼠标按键弹起时。
        /// </summary>
        internal override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Ends both a bar drag and a selection drag.
            if (_scrolling)
                _scrollBar.OnMouseUp(ToScrollBar(e));
            _scrolling = false;
            _mouseDown = false;
        }

        /// <summary>
        /// 当按下键时
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Control characters are skipped here; Back, Delete and Enter are handled in
            // OnKeyDown.
            if (!char.IsControl(e.KeyChar))
                AddWord(e.KeyChar);
        }

        /// <summary>
        /// 当按下键时
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // At the end of a wrapped line the caret index belongs to the next line, so one is
            // subtracted to make Home and End act on the line where the caret is drawn.
            int line = LineOf(_caretIndex - (_caretLineEnd == _caretIndex ? 1 : 0));
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                    // Steps one item left or right; MoveCaret clamps, and Shift extends the
                    // selection.
                    MoveCaret(_caretIndex + (e.KeyCode == Keys.Left ? -1 : 1), e.Shift);
                    break;
                case Keys.Up:
                case Keys.Down:
                    Point caret = CaretPoint;
                    // Hit-tests the same X one line up or down. The extra pixel keeps the point
                    // inside the target line rather than on its top edge.
                    MoveCaret(HitIndex(new Point(caret.X, caret.Y + 1 + (e.KeyCode == Keys.Up ? -LineHeight : LineHeight))), e.Shift);
                    break;
                case Keys.Home:
                    // Moves to the first item of the current line.
                    MoveCaret(_lines[line], e.Shift);
                    break;
                case Keys.End:
                    // Moves to the next line's start, or one place before it when the current line
                    // ends in a newline. With _lines {0,6} and item 5 a newline the caret goes to
                    // 5; on the last line it goes to the end.
                    MoveCaret(line + 1 < _lines.Count ? _lines[line + 1] - (Chars(_lines[line + 1] - 1, 1)[0] == '\n' ? 1 : 0) : Controls.Count, e.Shift);
                    // Set after MoveCaret because MoveCaret resets it. For a wrapped line this
                    // keeps the caret drawn at the end of the upper line.
                    _caretLineEnd = line + 1 < _lines.Count ? _lines[line + 1] : -1;
                    break;
                case Keys.Back:
                case Keys.Delete:
                    AddWord('\0', e.KeyCode);
                    break;
                case Keys.Enter:
                    if (_multiline)
                        AddWord('\n');
                    break;
                case Keys.Insert:
                    IsInsert = !IsInsert;
                    break;
                case Keys.A:
                    if (e.Control)
                    {
                        // The caret goes to 0 with no selection so the anchor is 0, and selecting
                        // to the end then covers all items.
                        _caretIndex = _selectionLength = 0;
                        MoveCaret(Controls.Count, true);
                    }
                    break;
                case Keys.C:
                    if (e.Control)
                        Copy();
                    break;
                case Keys.X:
                    if (e.Control)
                        Cut();
                    break;
                case Keys.V:
                    if (e.Control)
                        Paste();
                    break;
            }
        }

        /// <summary>
        /// 在按键按下触发之前。
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Marks the arrow keys as input keys so they reach OnKeyDown and move the caret.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                e.IsInputKey = true;
        }

        /// <summary>
        /// 当获得或失去输入设备焦点时。
        /// </summary>
        protected override void OnFocusedChanged(EventArgs e)
        {
            // The caret shows at once on gaining focus and hides on losing it; the timer blinks it
            // only while focused.
            _caretVisible = Focused;
            if (Focused)
                sliderTimer.Start();
            else
                sliderTimer.Stop();
            base.OnFocusedChanged(e);
        }

        /// <summary>
        /// 前景色更改时。
        /// </summary>
        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            Invalidate();
        }

        /// <summary>
        /// 字体更改时。
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // A new font changes every measured width and the line height, so layout runs again.
            LayoutContent();
        }

        /// <summary>
        /// 当子级添加时。
        /// </summary>
        internal override void OnControlAdded(DuiControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Children added directly, outside InsertDuiControls, get positioned at once.
            LayoutContent();
        }

        /// <summary>
        /// 当尺寸改变时。
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // A new width can change wrapping, and a new height changes the scroll range.
            LayoutContent();
        }

        /// <summary>
        /// 当鼠标滚轮滚动时。
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Scrolls three lines per 120 units of wheel delta. With a delta of 120 and a
            // LineHeight of 19 the view moves up 57 pixels; integer division makes deltas below
            // 120 do nothing.
            RollSize -= e.Delta / 120 * LineHeight * 3;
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
            // Raised after every InsertDuiControls call, including replacements made through the
            // Text setter.
            if (TextChanged != null)
                TextChanged(this, e);
        }

        /// <summary>
        /// 释放相关资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer and the scroll bar are not children, so they are released here
                // explicitly.
                sliderTimer.Stop();
                sliderTimer.Dispose();
                _scrollBar.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
