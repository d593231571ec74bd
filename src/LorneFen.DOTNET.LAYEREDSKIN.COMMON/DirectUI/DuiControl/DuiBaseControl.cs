/*
 * Hosts a tree of lightweight drawn elements inside one WinForms control. A root element built
 * with a host control subscribes to the host's paint, size, mouse, keyboard and focus events and
 * routes them into its children. Painting runs from the host's Paint through PaintControl: it
 * draws the background, raises the paint events, then draws each visible child that meets the
 * dirty rectangle, either through the child's cached bitmap or directly via RenderTo, and finally
 * the borders. Invalidation runs the other way: an element's rectangle is shifted into host
 * coordinates and handed to the host's Invalidate. The root keeps the hovered, pressed and focused
 * elements; mouse events are hit-tested from the topmost child and bubble up through the parents,
 * while key events go only to the focused element.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.Drawing.Imaging;

namespace LayeredSkin.DirectUI
{
    public class DuiBaseControl : IDisposable
    {
        /// <summary>
        /// Offscreen bitmap that the parent's PaintControl draws this element into when BitmapCache
        /// is true. It is recreated whenever its size differs from Size and released by
        /// DisposeCanvas or Dispose.
        /// </summary>
        protected Bitmap canvas;


        private bool bitmapCache = true;
        /// <summary>
        /// When true, a move or resize repaints both the old and the new bounds in the parent.
        /// Otherwise only the element's own new area is repainted.
        /// </summary>
        private bool isMoveParentPaint = true;
        /// <summary>
        /// Always anchored at (0,0) with the current size. Only the Size setter updates it.
        /// </summary>
        private Rectangle clientRectangle;
        /// <summary>
        /// Holds either the parent element or, for a root, the host Control. HostControl and Root
        /// walk up this chain.
        /// </summary>
        private object _parent;
        private Color backColor;
        private Color foreColor;
        private ImageAttributes imageAttribute;
        private Font font; 
        private ImageLayout backgroundImageLayout = ImageLayout.None;
        private Image backgroundImage;
        private Cursor cursor;
        private bool visible = true;
        private bool enabled = true; 
        private DuiControlCollection controls; 
        private string name;
        private bool isMouseEnter;
        private object tag;
        private Borders borders; 
        private DuiBackgroundRender backgroundRender;
        private DuiBorderRender borderRender;
        private bool showBorder;
        /// <summary>
        /// When set, Invalidate repaints this element's whole Bounds through the parent instead of
        /// the requested rectangle.
        /// </summary>
        private bool parentInvalidate;
        /// <summary>
        /// Cached shape from borderRender, paired with borderRectangle, which records the client
        /// rectangle the shape was built for.
        /// </summary>
        private GraphicsPath borderPath;
        private Rectangle borderRectangle;
        private bool isMouseDown;
        private DockStyle dock;
        private Padding margin;
        private DuiLayoutEngine layoutEngine; 
        private bool autoSize;
        private bool canFocus;
        private bool focused;
        private bool suspendInvalidate;
        /// <summary>
        /// True while PaintControl runs, so that Invalidate calls made by this element's own paint
        /// handlers are dropped rather than queuing another repaint.
        /// </summary>
        private bool isPainting;
        private EventHandler mouseEnter;
        private EventHandler mouseLeave;
        private EventHandler<PaintEventArgs> paint;
        private EventHandler<DuiControlEventArgs> controlAdded;
        private EventHandler move;
        private EventHandler sizeChanged;
        private EventHandler<InvalidateEventArgs> invalidated;
        private EventHandler<PaintEventArgs> prePaint;
        private EventHandler visibleChanged;
        private EventHandler enabledChanged;
        private EventHandler fontChanged;
        private EventHandler<DuiControlEventArgs> controlRemoved;
        private EventHandler dockChanged;
        private EventHandler autoSizeChanged;
        private EventHandler foreColorChanged;
        private EventHandler focusedChanged;
        private EventHandler<KeyEventArgs> keyDown;
        private EventHandler<KeyPressEventArgs> keyPress;
        private EventHandler<KeyEventArgs> keyUp;
        private EventHandler<PreviewKeyDownEventArgs> previewKeyDown;
        private EventHandler<MouseEventArgs> mouseWheel;
        private bool disposed;
        private Point location;
        private Size size;
        private Padding padding;
        private string text;
        private EventHandler<DuiMouseEventArgs> mouseMove;
        private EventHandler<DuiMouseEventArgs> mouseDown;
        private EventHandler<DuiMouseEventArgs> mouseUp;
        private EventHandler<DuiMouseEventArgs> mouseClick;
        private EventHandler<DuiMouseEventArgs> mouseDoubleClick;
        /// <summary>
        /// The host handlers, Focus and OnControlRemoved only ever read and write the root's copies
        /// of these three fields: the element under the cursor, the element that received the
        /// current button press, and the element that gets key events.
        /// </summary>
        private DuiBaseControl hoverControl;
        private DuiBaseControl downControl;
        private DuiBaseControl focusedControl;

        /// <summary>
        /// 初始化 DuiBaseControl 类的新实例
        /// </summary>
        public DuiBaseControl()
        {
            controls = new DuiControlCollection(this);
            borders = new Borders(this);
            layoutEngine = LayoutEngine; // 布局引擎随元素创建并订阅 ControlAdded；DuiTextBox 返回 null，不创建
            // Default size is 100x23. The client rectangle is set to match, because later code
            // relies on the two agreeing.
            size = new Size(100, 23);
            clientRectangle = new Rectangle(Point.Empty, size);
        }

        /// <summary>
        /// 初始化以 host 为宿主控件的根元素，接管宿主的绘制、尺寸、鼠标、键盘与焦点事件
        /// </summary>
        public DuiBaseControl(Control host) : this()
        {
            // The host is stored before Size is assigned, so the invalidation raised by the Size
            // setter already resolves HostControl and reaches the host.
            _parent = host;
            // Copies the host's current client size. After that, OnHostSizeChanged keeps the two
            // in step.
            Size = host.ClientSize;
            InitializeHostEvents();
        }

        /// <summary>
        /// 位置与尺寸
        /// </summary>
        [Browsable(false)]
        public Rectangle Bounds
        {
            get => new Rectangle(Location, Size);
            // Location is applied before Size, and each setter raises its own event and
            // invalidation, so changing both yields two repaint requests.
            set { Location = value.Location; Size = value.Size; }
        }

        /// <summary>
        /// 内边距
        /// </summary>
        public Padding Padding
        {
            get => padding;
            // Reruns this element's child layout before repainting. The null check matters only
            // when an override of LayoutEngine returns null, because the base getter never does.
            set { padding = value; if (LayoutEngine != null) LayoutEngine.Layout(); Invalidate(); }
        }

        /// <summary>
        /// 除去内边距的显示区域
        /// </summary>
        [Browsable(false)]
        public Rectangle DisplayRectangle
        {
            // Each side is clamped at zero. For example, a Width of 10 with a Padding.Horizontal
            // of 14 gives a width of 0 rather than -4.
            get => new Rectangle(Padding.Left, Padding.Top, Math.Max(0, Width - Padding.Horizontal), Math.Max(0, Height - Padding.Vertical));
        }

        /// <summary>
        /// 文本
        /// </summary>
        public virtual string Text
        {
            get => text;
            set { text = value; Invalidate(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Bitmap Canvas
        {
            get => canvas;
            set { canvas = value; }
        }
        public bool BitmapCache
        {
            get => bitmapCache;
            set { bitmapCache = value; Invalidate(); }
        }
        public virtual Size Size
        {
            get => size;
            // The old Bounds is captured before the change so the area being vacated can be
            // repainted. clientRectangle is updated before OnSizeChanged, so handlers and the
            // layout pass already see the new client area. An unchanged value returns early and
            // skips layout and repaint.
            set { if (size == value) return; Rectangle old = Bounds; size = value; clientRectangle = new Rectangle(Point.Empty, value); OnSizeChanged(EventArgs.Empty); InvalidateMoved(old); }
        }
        [Browsable(false)]
        public int Width
        {
            get => size.Width;
            set { Size = new Size(value, size.Height); }
        }
        [Browsable(false)]
        public int Height
        {
            get => size.Height;
            set { Size = new Size(size.Width, value); }
        }
        public bool IsMoveParentPaint
        {
            get => isMoveParentPaint;
            set { isMoveParentPaint = value; }
        }
        public virtual Point Location
        {
            get => location;
            // Location is measured in the parent element's coordinates; HitTest subtracts it and
            // RenderTo translates by it. An unchanged value skips the Move event and the repaint.
            set { if (location == value) return; Rectangle old = Bounds; location = value; OnMove(EventArgs.Empty); InvalidateMoved(old); }
        }
        [Browsable(false)]
        public int Left
        {
            get => location.X;
            set { Location = new Point(value, location.Y); }
        }
        [Browsable(false)]
        public int Top
        {
            get => location.Y;
            set { Location = new Point(location.X, value); }
        }
        public Rectangle ClientRectangle
        {
            get => clientRectangle;
            // Only the size of the assigned rectangle is used. The client rectangle always stays
            // at the origin.
            set { Size = value.Size; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual object Parent
        {
            get => _parent;
            // A plain assignment: it does not touch any Controls collection or host event
            // subscription.
            set { _parent = value; }
        }
        public Point LocationToScreen
        {
            // Without a host, the control-relative point is returned unchanged.
            get => HostControl != null ? HostControl.PointToScreen(LocationToControl) : LocationToControl;
        }
        public Point LocationToControl
        {
            // Sums Location up the parent chain until it reaches the root, whose own Location ends
            // the sum. Example: root at (0,0), parent at (10,20), this element at (5,5) gives
            // (15,25).
            get => Parent is DuiBaseControl ? new Point(((DuiBaseControl)Parent).LocationToControl.X + Left, ((DuiBaseControl)Parent).LocationToControl.Y + Top) : Location;
        }
        public virtual Color BackColor
        {
            get => backColor;
            set { backColor = value; Invalidate(); }
        }
        public virtual Color ForeColor
        {
            // An empty colour means inherit, in this order: the parent element, then the host,
            // then the WinForms default. Assigning Color.Empty restores inheritance.
            get => foreColor.IsEmpty ? (Parent is DuiBaseControl ? ((DuiBaseControl)Parent).ForeColor : HostControl != null ? HostControl.ForeColor : Control.DefaultForeColor) : foreColor;
            // Only this element raises ForeColorChanged. Children that inherit the colour get no
            // event of their own.
            set { foreColor = value; OnForeColorChanged(EventArgs.Empty); Invalidate(); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual ImageAttributes ImageAttribute
        {
            get => imageAttribute;
            set { imageAttribute = value; Invalidate(); }
        }
        public virtual Font Font
        {
            // A null font inherits the same way ForeColor does: parent element, then host, then
            // Control.DefaultFont. Assigning null restores inheritance.
            get => font ?? (Parent is DuiBaseControl ? ((DuiBaseControl)Parent).Font : HostControl != null ? HostControl.Font : Control.DefaultFont);
            set { font = value; OnFontChanged(EventArgs.Empty); Invalidate(); }
        }
        [Browsable(false)]
        public virtual ImageLayout BackgroundImageLayout
        {
            get => backgroundImageLayout;
            set { backgroundImageLayout = value; Invalidate(); }
        }
        public Image BackgroundImage
        {
            get => backgroundImage;
            set { backgroundImage = value; Invalidate(); }
        }
        [DefaultValue(typeof(Cursors), "Default")]
        public virtual Cursor Cursor
        {
            get => cursor ?? Cursors.Default;
            set { cursor = value; }
        }
        [Browsable(false)]
        public Cursor CurrentCursor
        {
            // Reads and writes the host's actual cursor. Without a host the setter does nothing.
            get => HostControl != null ? HostControl.Cursor : Cursor;
            set { if (HostControl != null) HostControl.Cursor = value; }
        }
        public virtual bool Visible
        {
            get => visible;
            // A hidden element cannot repaint its own area, so the parent repaints this element's
            // bounds instead. PaintControl then skips it.
            set { if (visible == value) return; visible = value; OnVisibleChanged(EventArgs.Empty); InvalidateParent(); }
        }
        public bool Enabled
        {
            get => enabled;
            // A disabled element and its whole subtree are skipped by HitTest, and Focus refuses a
            // disabled element.
            set { if (enabled == value) return; enabled = value; OnEnabledChanged(EventArgs.Empty); Invalidate(); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DuiControlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual DuiControlCollection Controls
        {
            get => controls;
            set
            {
                // The incoming items are copied before Clear because value may be this same
                // collection, and clearing first would empty it. A null value simply removes every
                // child.
                List<DuiBaseControl> list = value == null ? null : new List<DuiBaseControl>(value);
                controls.Clear();
                if (list != null) foreach (DuiBaseControl control in list) controls.Add(control);
            }
        }
        [Category("设计")]
        public string Name
        {
            get => name;
            set { name = value; }
        }
        [Browsable(false)]
        public bool IsMouseEnter
        {
            get => isMouseEnter;
        }
        public object Tag
        {
            get => tag;
            set { tag = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(BordersPropertyOrderConverter))]
        public Borders Borders
        {
            get => borders;
            set { borders = value; Invalidate(); }
        }
        [Browsable(false)]
        public DuiBackgroundRender BackgroundRender
        {
            get => backgroundRender;
            set { backgroundRender = value; Invalidate(); }
        }
        [Browsable(false)]
        public DuiBorderRender BorderRender
        {
            get => borderRender;
            // The old renderer is unsubscribed before the new one is subscribed, so only the
            // current renderer can trigger OnBorderRenderChanged. That final call drops the cached
            // path and repaints even when the renderer is set to null.
            set { if (borderRender != null) borderRender.BorderRenderChanged -= OnBorderRenderChanged; borderRender = value; if (value != null) value.BorderRenderChanged += OnBorderRenderChanged; OnBorderRenderChanged(value, EventArgs.Empty); }
        }
        public bool ShowBorder
        {
            get => showBorder;
            set { showBorder = value; Invalidate(); }
        }
        [Browsable(false)]
        public GraphicsPath BorderPath
        {
            get
            {
                // The shape is rebuilt only when a renderer exists and either nothing is cached or
                // the client rectangle has changed since the last build. Without a renderer, any
                // path stored through the setter is returned as is.
                if ((borderPath == null || borderRectangle != ClientRectangle) && borderRender != null)
                {
                    if (borderPath != null) borderPath.Dispose();
                    // The assignment inside the argument records which rectangle this path was
                    // built for.
                    borderPath = borderRender.CreateBorder(borderRectangle = ClientRectangle);
                }
                return borderPath;
            }
            set { borderPath = value; }
        }
        [Browsable(false)]
        public bool ParentInvalidate
        {
            get => parentInvalidate;
            set { parentInvalidate = value; }
        }
        [Browsable(false)]
        public bool IsMouseDown
        {
            get => isMouseDown;
        }
        public DockStyle Dock
        {
            get => dock;
            set { if (dock == value) return; dock = value; OnDockChanged(EventArgs.Empty); }
        }
        public Padding Margin
        {
            get => margin;
            // Margin is used by the parent's layout, so the parent lays out its children again;
            // this element itself is not repainted here.
            set { margin = value; if (Parent is DuiBaseControl && ((DuiBaseControl)Parent).LayoutEngine != null) ((DuiBaseControl)Parent).LayoutEngine.Layout(); }
        }
        [Browsable(false)]
        public virtual DuiLayoutEngine LayoutEngine
        {
            // Created lazily and cached. The base getter therefore never returns null, though
            // overrides may.
            get => layoutEngine ?? (layoutEngine = new DuiLayoutEngine(this));
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool AutoSize
        {
            get => autoSize;
            set { if (autoSize == value) return; autoSize = value; OnAutoSizeChanged(EventArgs.Empty); }
        }
        [Browsable(false)]
        public virtual IntPtr Handle
        {
            // Without a host this returns IntPtr.Zero.
            get => HostControl != null ? HostControl.Handle : IntPtr.Zero;
        }
        [Browsable(false)]
        public virtual System.Windows.Forms.Control HostControl
        {
            // Recurses up to the root and returns the Control stored there. It returns null when
            // the chain ends in anything else.
            get => _parent is DuiBaseControl ? ((DuiBaseControl)_parent).HostControl : _parent as Control;
        }
        [Browsable(false)]
        public virtual bool Focused
        {
            get => focused;
            // Only Focus, OnControlRemoved and OnHostLostFocus change this flag, and
            // FocusedChanged fires only on a real change.
            internal set { if (focused == value) return; focused = value; OnFocusedChanged(EventArgs.Empty); }
        }
        public virtual bool CanFocus
        {
            get => canFocus;
            set { canFocus = value; }
        }
        [Browsable(false)]
        public bool SuspendInvalidate
        {
            get => suspendInvalidate;
            set { suspendInvalidate = value; }
        }

        /// <summary>
        /// Each event below stores its handlers in its own private delegate field, which the
        /// matching On... method invokes. Because the events are virtual, a subclass can redirect
        /// subscriptions.
        /// </summary>
        public virtual event EventHandler<DuiMouseEventArgs> MouseMove
        {
            add { mouseMove += value; }
            remove { mouseMove -= value; }
        }

        public virtual event EventHandler MouseEnter
        {
            add { mouseEnter += value; }
            remove { mouseEnter -= value; }
        }

        public virtual event EventHandler MouseLeave
        {
            add { mouseLeave += value; }
            remove { mouseLeave -= value; }
        }

        public virtual event EventHandler<DuiMouseEventArgs> MouseDown
        {
            add { mouseDown += value; }
            remove { mouseDown -= value; }
        }

        public virtual event EventHandler<DuiMouseEventArgs> MouseUp
        {
            add { mouseUp += value; }
            remove { mouseUp -= value; }
        }

        public virtual event EventHandler<DuiMouseEventArgs> MouseClick
        {
            add { mouseClick += value; }
            remove { mouseClick -= value; }
        }

        public virtual event EventHandler<DuiMouseEventArgs> MouseDoubleClick
        {
            add { mouseDoubleClick += value; }
            remove { mouseDoubleClick -= value; }
        }

        public virtual event EventHandler<PaintEventArgs> Paint
        {
            add { paint += value; }
            remove { paint -= value; }
        }

        public virtual event EventHandler<DuiControlEventArgs> ControlAdded
        {
            add { controlAdded += value; }
            remove { controlAdded -= value; }
        }

        public virtual event EventHandler Move
        {
            add { move += value; }
            remove { move -= value; }
        }

        public virtual event EventHandler SizeChanged
        {
            add { sizeChanged += value; }
            remove { sizeChanged -= value; }
        }

        public virtual event EventHandler<InvalidateEventArgs> Invalidated
        {
            add { invalidated += value; }
            remove { invalidated -= value; }
        }

        public virtual event EventHandler<PaintEventArgs> PrePaint
        {
            add { prePaint += value; }
            remove { prePaint -= value; }
        }

        public virtual event EventHandler VisibleChanged
        {
            add { visibleChanged += value; }
            remove { visibleChanged -= value; }
        }

        public virtual event EventHandler EnabledChanged
        {
            add { enabledChanged += value; }
            remove { enabledChanged -= value; }
        }

        public virtual event EventHandler FontChanged
        {
            add { fontChanged += value; }
            remove { fontChanged -= value; }
        }

        public virtual event EventHandler<DuiControlEventArgs> ControlRemoved
        {
            add { controlRemoved += value; }
            remove { controlRemoved -= value; }
        }

        public virtual event EventHandler DockChanged
        {
            add { dockChanged += value; }
            remove { dockChanged -= value; }
        }

        public virtual event EventHandler AutoSizeChanged
        {
            add { autoSizeChanged += value; }
            remove { autoSizeChanged -= value; }
        }

        public virtual event EventHandler ForeColorChanged
        {
            add { foreColorChanged += value; }
            remove { foreColorChanged -= value; }
        }

        public virtual event EventHandler FocusedChanged
        {
            add { focusedChanged += value; }
            remove { focusedChanged -= value; }
        }

        public virtual event EventHandler<KeyEventArgs> KeyDown
        {
            add { keyDown += value; }
            remove { keyDown -= value; }
        }

        public virtual event EventHandler<KeyPressEventArgs> KeyPress
        {
            add { keyPress += value; }
            remove { keyPress -= value; }
        }

        public virtual event EventHandler<KeyEventArgs> KeyUp
        {
            add { keyUp += value; }
            remove { keyUp -= value; }
        }

        public virtual event EventHandler<PreviewKeyDownEventArgs> PreviewKeyDown
        {
            add { previewKeyDown += value; }
            remove { previewKeyDown -= value; }
        }

        public virtual event EventHandler<MouseEventArgs> MouseWheel
        {
            add { mouseWheel += value; }
            remove { mouseWheel -= value; }
        }

        private void OnHostSizeChanged(object sender, EventArgs e)
        {
            // Keeps the root's size equal to the host's client area, which in turn reruns the
            // root's layout and repaint.
            Size = HostControl.ClientSize;
        }

        public bool Focus()
        {
            DuiBaseControl root = Root;
            // Only this element's own Visible and Enabled flags are checked, not those of its
            // ancestors. An element with no host cannot take focus.
            if (!CanFocus || !Visible || !Enabled || root.HostControl == null)
                return false;
            // Focus is tracked on the root, so at most one element per host holds it. The previous
            // holder's flag is cleared first, so its FocusedChanged fires before the new one's.
            if (root.focusedControl != this)
            {
                if (root.focusedControl != null)
                    root.focusedControl.Focused = false;
                root.focusedControl = this;
            }
            // The host itself must have keyboard focus, otherwise the key handlers below never
            // receive input.
            root.HostControl.Focus();
            Focused = true;
            return true;
        }

        private void OnHostMouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel input goes to the element under the cursor, not to the focused one, and it
            // bubbles like the other mouse events.
            RaiseMouse(HitTest(e.Location), e, (c, a) => c.OnMouseWheel(a));
        }

        private void OnHostPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Key events go only to the focused element and do not bubble. With nothing focused
            // they are dropped.
            if (focusedControl != null)
                focusedControl.OnPreviewKeyDown(e);
        }

        private void OnHostKeyDown(object sender, KeyEventArgs e)
        {
            if (focusedControl != null)
                focusedControl.OnKeyDown(e);
        }

        private void OnHostKeyPress(object sender, KeyPressEventArgs e)
        {
            if (focusedControl != null)
                focusedControl.OnKeyPress(e);
        }

        private void OnHostKeyUp(object sender, KeyEventArgs e)
        {
            if (focusedControl != null)
                focusedControl.OnKeyUp(e);
        }

        private void OnHostPaint(object sender, PaintEventArgs e)
        {
            // The root paints with the host's Graphics and clip rectangle, so the dirty area
            // requested by Invalidate limits what reaches the screen.
            if (Visible)
                PaintControl(e.Graphics, e.ClipRectangle);
        }

        private void OnHostMouseMove(object sender, MouseEventArgs e)
        {
            DuiBaseControl hit = HitTest(e.Location);
            // Enter and leave fire only when the topmost element under the cursor changes. The old
            // element's leave comes before the new element's enter, and the host cursor then
            // switches to the new element's Cursor, or the root's when nothing is hit.
            if (hit != hoverControl)
            {
                if (hoverControl != null)
                    hoverControl.OnMouseLeave(EventArgs.Empty);
                hoverControl = hit;
                if (hit != null)
                    hit.OnMouseEnter(EventArgs.Empty);
                CurrentCursor = hit != null ? hit.Cursor : Cursor;
            }
            // While a button is held, moves go to the pressed element even when the cursor is
            // elsewhere, so a drag keeps reporting to the element where it started.
            RaiseMouse(downControl ?? hit, e, (c, a) => c.OnMouseMove(a));
        }

        private void OnHostMouseDown(object sender, MouseEventArgs e)
        {
            // When the press lands outside the root, nothing is recorded and focus stays where it
            // was.
            downControl = HitTest(e.Location);
            if (downControl == null)
                return;
            downControl.isMouseDown = true;
            // Walks from the pressed element toward the root and gives focus to the first element
            // that accepts it. Pressing a non-focusable child of a focusable panel therefore
            // focuses the panel.
            for (DuiBaseControl c = downControl; c != null; c = c.Parent as DuiBaseControl)
                if (c.CanFocus && c.Focus())
                    break;
            RaiseMouse(downControl, e, (c, a) => c.OnMouseDown(a));
        }

        private void OnHostMouseUp(object sender, MouseEventArgs e)
        {
            DuiBaseControl target = downControl;
            // The press is cleared before any handler runs, so MouseUp and MouseClick handlers
            // already see no captured element.
            downControl = null;
            if (target == null)
                return;
            target.isMouseDown = false;
            RaiseMouse(target, e, (c, a) => c.OnMouseUp(a));
            // A click is raised only when the release happens over the same topmost element that
            // was pressed. Releasing over one of its children or outside it raises MouseUp alone.
            if (HitTest(e.Location) == target)
                RaiseMouse(target, e, (c, a) => c.OnMouseClick(a));
        }

        private void OnHostMouseDoubleClick(object sender, MouseEventArgs e)
        {
            RaiseMouse(HitTest(e.Location), e, (c, a) => c.OnMouseDoubleClick(a));
        }

        private void OnHostMouseLeave(object sender, EventArgs e)
        {
            // While a button is held the hover element is kept, so the pressed element does not
            // get a leave in the middle of a drag. The next host MouseMove settles hover state
            // after the release.
            if (hoverControl != null && downControl == null)
            {
                hoverControl.OnMouseLeave(e);
                hoverControl = null;
            }
        }

        private void OnHostLostFocus(object sender, EventArgs e)
        {
            // When the host loses focus, the element's flag is cleared and the root forgets it.
            // Keys reach an element again only after another Focus call.
            if (focusedControl != null)
                focusedControl.Focused = false;
            focusedControl = null;
        }

        /// <summary>
        /// 鼠标事件从目标元素起依次冒泡到父级，直到被处理
        /// </summary>
        private static void RaiseMouse(DuiBaseControl target, MouseEventArgs e, Action<DuiBaseControl, DuiMouseEventArgs> raise)
        {
            // New arguments are built for each level, carrying the coordinates relative to that
            // level's element: the host point minus LocationToControl. Example: host point (40,30)
            // and an element at (15,25) give (25,5). OriginalSource stays the first target.
            // Bubbling stops at the first level whose handler sets Handled, and a null target
            // raises nothing.
            for (DuiBaseControl c = target; c != null; c = c.Parent as DuiBaseControl)
            {
                Point p = c.LocationToControl;
                DuiMouseEventArgs args = new DuiMouseEventArgs(e.Button, e.Clicks, e.X - p.X, e.Y - p.Y, e.Delta);
                args.OriginalSource = target;
                raise(c, args);
                if (args.Handled)
                    break;
            }
        }

        /// <summary>
        /// 获取宿主坐标下最上层的可见、可用元素
        /// </summary>
        private DuiBaseControl HitTest(Point point)
        {
            // The point arrives in the parent's coordinates and is shifted into this element's own
            // coordinates before testing, so each recursion step peels off one Location.
            point.Offset(-Left, -Top);
            // A hidden or disabled element hides its whole subtree from hit-testing. A child that
            // sticks out past its parent's client area cannot be hit there either.
            if (!Visible || !Enabled || !ClientRectangle.Contains(point))
                return null;
            // Children are searched from last to first because PaintControl draws them in
            // collection order, so the last child is on top. The element returns itself only when
            // no child claims the point.
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                DuiBaseControl hit = Controls[i].HitTest(point);
                if (hit != null)
                    return hit;
            }
            return this;
        }

        /// <summary>
        /// control 是否为 ancestor 或其子孙
        /// </summary>
        private static bool IsWithin(DuiBaseControl control, DuiBaseControl ancestor)
        {
            // Counts the ancestor itself as within. A null control yields false.
            for (DuiBaseControl c = control; c != null; c = c.Parent as DuiBaseControl)
                if (c == ancestor)
                    return true;
            return false;
        }

        private DuiBaseControl Root
        {
            // An element whose Parent is not an element, such as one attached to a host or one
            // with no parent, is its own root.
            get { return Parent is DuiBaseControl ? ((DuiBaseControl)Parent).Root : this; }
        }

        private void OnBorderRenderChanged(object sender, EventArgs e)
        {
            // Drops the cached shape so the next BorderPath read rebuilds it with the current
            // renderer.
            if (borderPath != null) borderPath.Dispose();
            borderPath = null;
            Invalidate();
        }

        private void InvalidateMoved(Rectangle old)
        {
            // old is in the parent's coordinates, matching Bounds. The parent repaints the vacated
            // rectangle first, then this element's new bounds through InvalidateParent.
            if (IsMoveParentPaint && Parent is DuiBaseControl)
            {
                ((DuiBaseControl)Parent).Invalidate(old);
                InvalidateParent();
            }
            else
                Invalidate();
        }

        #region methods

        public void DisposeCanvas()
        {
            // After release, the next cached paint of this element allocates a new bitmap at its
            // current size.
            if (canvas != null)
            {
                canvas.Dispose();
                canvas = null;
            }
        }

        private void InitializeHostEvents()
        {
            // The cast requires _parent to be a Control, which holds because only the host
            // constructor calls this method.
            Control host = (Control)_parent;
            host.SizeChanged += OnHostSizeChanged;
            host.Paint += OnHostPaint;
            host.MouseMove += OnHostMouseMove;
            host.MouseDown += OnHostMouseDown;
            host.MouseUp += OnHostMouseUp;
            host.MouseDoubleClick += OnHostMouseDoubleClick;
            host.MouseLeave += OnHostMouseLeave;
            host.MouseWheel += OnHostMouseWheel;
            host.LostFocus += OnHostLostFocus;
            host.PreviewKeyDown += OnHostPreviewKeyDown;
            host.KeyDown += OnHostKeyDown;
            host.KeyPress += OnHostKeyPress;
            host.KeyUp += OnHostKeyUp;
            // Disposing the host disposes the whole element tree with it.
            host.Disposed += (s, e) => Dispose();
        }

        public virtual void Invalidate()
        {
            // Repaints the whole element.
            Invalidate(ClientRectangle);
        }

        public virtual void Invalidate(Rectangle rect)
        {
            // rect is in this element's own coordinates. Requests are dropped while suspended,
            // while this element is painting, and after disposal; dropped requests raise no
            // Invalidated event.
            if (SuspendInvalidate || isPainting || disposed)
                return;
            // This redirect asks for the element's full Bounds from the parent, not just rect, and
            // raises no Invalidated event here.
            if (ParentInvalidate && Parent is DuiBaseControl)
            {
                InvalidateParent();
                return;
            }
            Control host = HostControl;
            if (host != null)
            {
                Rectangle hostRect = rect;
                // Shifts the rectangle into host coordinates. Example: rect (0,0,10,10) on an
                // element whose LocationToControl is (15,25) invalidates host area (15,25,10,10).
                // Without a host only the Invalidated event is raised.
                hostRect.Offset(LocationToControl);
                host.Invalidate(hostRect);
            }
            OnInvalidated(new InvalidateEventArgs(rect));
        }

        private void InvalidateParent()
        {
            // Bounds is already in the parent's coordinates, which is what the parent's Invalidate
            // expects. A root repaints itself instead.
            if (Parent is DuiBaseControl)
                ((DuiBaseControl)Parent).Invalidate(Bounds);
            else
                Invalidate();
        }

        public void PaintControl(Graphics g, Rectangle invalidateRect)
        {
            // The graphics origin is this element's top-left corner, and invalidateRect is in the
            // same coordinates. The flag is cleared in finally so an exception during painting
            // cannot leave all later invalidation blocked.
            isPainting = true;
            try
            {
                PaintEventArgs e = new PaintEventArgs(g, invalidateRect);
                // Layers are drawn in order and later ones cover earlier ones: PrePaint handlers,
                // back colour, background image, background renderer, Paint handlers, children,
                // edge borders, and finally the shaped border.
                OnPrePaint(e);
                if (BackColor.A > 0)
                    using (SolidBrush brush = new SolidBrush(BackColor))
                        g.FillRectangle(brush, ClientRectangle);
                DrawBackgroundImage(g);
                if (BackgroundRender != null)
                    BackgroundRender.RenderBackground(g, this, invalidateRect);
                OnPaint(e);
                foreach (DuiBaseControl child in Controls)
                {
                    // Children that are hidden or outside the dirty area are skipped. The rest
                    // have the dirty area moved into their own coordinates. Example: a child at
                    // (50,10) of size 40x20 and a dirty area (60,0,100,100) give the intersection
                    // (60,10,30,20), which becomes (10,0,30,20) for the child.
                    Rectangle rect = Rectangle.Intersect(child.Bounds, invalidateRect);
                    if (!child.Visible || rect.Width <= 0 || rect.Height <= 0)
                        continue;
                    rect.Offset(-child.Left, -child.Top);
                    if (child.BitmapCache)
                    {
                        // The bitmap is kept across paints while its size matches, but it is
                        // cleared to transparent and redrawn on every pass. Only the allocation is
                        // saved, not the drawing.
                        if (child.canvas == null || child.canvas.Size != child.Size)
                        {
                            child.DisposeCanvas();
                            child.canvas = new Bitmap(child.Width, child.Height);
                        }
                        using (Graphics cg = Graphics.FromImage(child.canvas))
                        {
                            cg.Clear(Color.Transparent);
                            // No clip is set on the bitmap's Graphics, so the rectangle passed
                            // here only limits which of the child's own children get drawn.
                            child.PaintControl(cg, rect);
                        }
                        // The whole bitmap is stretched into the child's Bounds. ImageAttribute
                        // takes effect only in this cached mode, because the direct RenderTo path
                        // ignores it.
                        if (child.ImageAttribute != null)
                            g.DrawImage(child.canvas, child.Bounds, 0, 0, child.Width, child.Height, GraphicsUnit.Pixel, child.ImageAttribute);
                        else
                            g.DrawImage(child.canvas, child.Bounds);
                    }
                    else
                        child.RenderTo(g);
                }
                DrawBorders(g);
                if (ShowBorder && BorderRender != null && BorderPath != null)
                    BorderRender.RenderBorder(g, BorderPath);
            }
            finally
            {
                isPainting = false;
            }
        }

        /// <summary>
        /// 在另一个绘图表面上按 Location 绘制此元素
        /// </summary>
        public void RenderTo(Graphics g)
        {
            // The caller's transform and clip are restored afterwards, so sibling elements drawn
            // next are unaffected.
            GraphicsState state = g.Save();
            g.TranslateTransform(Left, Top);
            // Clips to the element's own area, so a child cannot draw outside its bounds in the
            // direct path.
            g.IntersectClip(ClientRectangle);
            PaintControl(g, ClientRectangle);
            g.Restore(state);
        }

        protected virtual void DrawBorders(Graphics g)
        {
            Borders b = Borders;
            // Top and bottom edges span the full width and left and right span the full height, so
            // corners are painted twice and the side edges, drawn last, cover them. Example: with
            // Height 50 and BottomWidth 2, the bottom edge starts at y 48.
            FillBorder(g, b.TopColor, 0, 0, Width, b.TopWidth);
            FillBorder(g, b.BottomColor, 0, Height - b.BottomWidth, Width, b.BottomWidth);
            FillBorder(g, b.LeftColor, 0, 0, b.LeftWidth, Height);
            FillBorder(g, b.RightColor, Width - b.RightWidth, 0, b.RightWidth, Height);
        }

        private static void FillBorder(Graphics g, Color color, int x, int y, int width, int height)
        {
            // Edges with zero or negative size, or a fully transparent colour, are skipped without
            // creating a brush.
            if (width > 0 && height > 0 && color.A > 0)
                using (SolidBrush brush = new SolidBrush(color))
                    g.FillRectangle(brush, x, y, width, height);
        }

        protected virtual void DrawBackgroundImage(Graphics g)
        {
            // The whole client area is passed together with the chosen layout to the
            // DrawExtendBackgroundImage extension.
            if (BackgroundImage != null)
                g.DrawExtendBackgroundImage(BackgroundImageLayout, BackgroundImage, ClientRectangle);
        }

        public List<DuiBaseControl> FindControl(string name)
        {
            // Searches every descendant depth first, parent before its children, but never this
            // element itself. Matching uses string equality, all matches are returned, and an
            // empty list means none.
            List<DuiBaseControl> result = new List<DuiBaseControl>();
            foreach (DuiBaseControl child in Controls)
            {
                if (child.Name == name)
                    result.Add(child);
                result.AddRange(child.FindControl(name));
            }
            return result;
        }

        internal virtual void OnMouseMove(MouseEventArgs e)
        {
            // Requires a DuiMouseEventArgs, which RaiseMouse always supplies. Any other
            // MouseEventArgs throws InvalidCastException at the cast. The same holds for
            // OnMouseDown and OnMouseUp.
            if (mouseMove != null) mouseMove(this, (DuiMouseEventArgs)e);
        }

        internal virtual void OnMouseEnter(EventArgs e)
        {
            // The flag is set before handlers run, so they see the new state. The repaint then
            // lets hover visuals update.
            isMouseEnter = true;
            if (mouseEnter != null) mouseEnter(this, e);
            Invalidate();
        }

        internal virtual void OnMouseLeave(EventArgs e)
        {
            isMouseEnter = false;
            if (mouseLeave != null) mouseLeave(this, e);
            Invalidate();
        }

        internal virtual void OnMouseDown(MouseEventArgs e)
        {
            if (mouseDown != null) mouseDown(this, (DuiMouseEventArgs)e);
            Invalidate();
        }

        internal virtual void OnMouseUp(MouseEventArgs e)
        {
            if (mouseUp != null) mouseUp(this, (DuiMouseEventArgs)e);
            Invalidate();
        }

        internal virtual void OnMouseClick(MouseEventArgs e)
        {
            if (mouseClick != null) mouseClick(this, (DuiMouseEventArgs)e);
        }

        internal virtual void OnMouseDoubleClick(MouseEventArgs e)
        {
            // Unlike the other mouse methods, plain MouseEventArgs are wrapped here rather than
            // cast, keeping the coordinates unchanged.
            if (mouseDoubleClick != null) mouseDoubleClick(this, e as DuiMouseEventArgs ?? new DuiMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
        }

        internal virtual void OnControlAdded(DuiControlEventArgs e)
        {
            // The handler's sender is the added child, not this element.
            if (controlAdded != null) controlAdded(e.Control, e);
            e.Control.Invalidate();
        }

        internal virtual void OnControlRemoved(DuiControlEventArgs e)
        {
            if (controlRemoved != null) controlRemoved(e.Control, e);
            // The root's hover, press and focus references are cleared if they point at the
            // removed child or anything inside it, so no later host event reaches a detached
            // element. A focused element also gets a FocusedChanged.
            DuiBaseControl root = Root;
            if (IsWithin(root.hoverControl, e.Control))
                root.hoverControl = null;
            if (IsWithin(root.downControl, e.Control))
                root.downControl = null;
            if (IsWithin(root.focusedControl, e.Control))
            {
                root.focusedControl.Focused = false;
                root.focusedControl = null;
            }
            // The child's bounds are in this element's coordinates, so its former area is
            // repainted here.
            Invalidate(e.Control.Bounds);
        }



        protected virtual void OnPaint(PaintEventArgs e)
        {
            if (paint != null) paint(this, e);
        }

        protected virtual void OnMove(EventArgs e)
        {
            if (move != null) move(this, e);
        }

        protected virtual void OnSizeChanged(EventArgs e)
        {
            if (sizeChanged != null) sizeChanged(this, e);
            // Lays out this element's own children after the resize. Because the Size setter runs
            // this before its repaint, the new layout is what gets drawn.
            if (LayoutEngine != null) LayoutEngine.Layout();
        }

        protected virtual void OnInvalidated(InvalidateEventArgs e)
        {
            if (invalidated != null) invalidated(this, e);
        }

        protected virtual void OnVisibleChanged(EventArgs e)
        {
            if (visibleChanged != null) visibleChanged(this, e);
        }

        protected virtual void OnEnabledChanged(EventArgs e)
        {
            if (enabledChanged != null) enabledChanged(this, e);
        }

        protected virtual void OnPrePaint(PaintEventArgs e)
        {
            if (prePaint != null) prePaint(this, e);
        }

        protected virtual void OnFontChanged(EventArgs e)
        {
            if (fontChanged != null) fontChanged(this, e);
        }

        protected virtual void OnDockChanged(EventArgs e)
        {
            if (dockChanged != null) dockChanged(this, e);
            // Dock is applied by the parent's layout, so it is the parent that lays out again.
            if (Parent is DuiBaseControl && ((DuiBaseControl)Parent).LayoutEngine != null) ((DuiBaseControl)Parent).LayoutEngine.Layout();
        }

        protected virtual void OnAutoSizeChanged(EventArgs e)
        {
            if (autoSizeChanged != null) autoSizeChanged(this, e);
        }

        protected virtual void OnForeColorChanged(EventArgs e)
        {
            if (foreColorChanged != null) foreColorChanged(this, e);
        }

        protected virtual void OnFocusedChanged(EventArgs e)
        {
            if (focusedChanged != null) focusedChanged(this, e);
            // Repaints so that focus visuals follow the flag.
            Invalidate();
        }


        protected virtual void OnKeyDown(KeyEventArgs e)
        {
            if (keyDown != null) keyDown(this, e);
        }

        protected virtual void OnKeyPress(KeyPressEventArgs e)
        {
            if (keyPress != null) keyPress(this, e);
        }

        protected virtual void OnKeyUp(KeyEventArgs e)
        {
            if (keyUp != null) keyUp(this, e);
        }

        protected virtual void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            if (previewKeyDown != null) previewKeyDown(this, e);
        }

        protected virtual void OnMouseWheel(MouseEventArgs e)
        {
            if (mouseWheel != null) mouseWheel(this, e);
        }


        public void Dispose()
        {
            // Tells the garbage collector not to run a finalizer for this element, since cleanup
            // is already done.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing.
            if (disposed)
                return;
            if (disposing)
            {
                DisposeCanvas();
                if (borderPath != null) borderPath.Dispose();
                // Iterates over a copy, so a change to Controls during a child's disposal cannot
                // break the loop.
                foreach (DuiBaseControl child in new List<DuiBaseControl>(Controls))
                    child.Dispose();
                // Only a root holds a Control as its parent, so only a root unhooks host events.
                Control host = _parent as Control;
                if (host != null)
                {
                    host.SizeChanged -= OnHostSizeChanged;
                    host.Paint -= OnHostPaint;
                    host.MouseMove -= OnHostMouseMove;
                    host.MouseDown -= OnHostMouseDown;
                    host.MouseUp -= OnHostMouseUp;
                    host.MouseDoubleClick -= OnHostMouseDoubleClick;
                    host.MouseLeave -= OnHostMouseLeave;
                    host.MouseWheel -= OnHostMouseWheel;
                    host.LostFocus -= OnHostLostFocus;
                    host.PreviewKeyDown -= OnHostPreviewKeyDown;
                    host.KeyDown -= OnHostKeyDown;
                    host.KeyPress -= OnHostKeyPress;
                    host.KeyUp -= OnHostKeyUp;
                }
            }
            // Once set, Invalidate ignores every further request from this element.
            disposed = true;
        }

        protected bool Disposed
        {
            get => disposed;
        }

        #endregion

    }
}
