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
        protected Bitmap canvas;


        private bool bitmapCache = true;
        private bool isMoveParentPaint = true;
        private Rectangle clientRectangle;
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
        private bool parentInvalidate;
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

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Bitmap Canvas
        {
            get => default(Bitmap);
            set {}
        }
        public bool BitmapCache
        {
            get => true;
            set {}
        }
        public virtual Size Size
        {
            get => default(Size);
            set {}
        }
        [Browsable(false)]
        public int Width
        {
            get => default(int);
            set {}
        }
        [Browsable(false)]
        public int Height
        {
            get => default(int);
            set {}
        }
        public bool IsMoveParentPaint
        {
            get => true;
            set {}
        }
        public virtual Point Location
        {
            get => default(Point);
            set {}
        }
        [Browsable(false)]
        public int Left
        {
            get => default(int);
            set {}
        }
        [Browsable(false)]
        public int Top
        {
            get => default(int);
            set {}
        }
        public Rectangle ClientRectangle
        {
            get => default(Rectangle);
            set {}
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual object Parent
        {
            get => default(object);
            set {}
        }
        public Point LocationToScreen
        {
            get => default(Point);
        }
        public Point LocationToControl
        {
            get => default(Point);
        }
        public virtual Color BackColor
        {
            get => default(Color);
            set {}
        }
        public virtual Color ForeColor
        {
            get => default(Color);
            set {}
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual ImageAttributes ImageAttribute
        {
            get => default(ImageAttributes);
            set {}
        }
        public virtual Font Font
        {
            get => default(Font);
            set {}
        }
        [Browsable(false)]
        public virtual ImageLayout BackgroundImageLayout
        {
            get => default(ImageLayout);
            set {}
        }
        public Image BackgroundImage
        {
            get => default(Image);
            set {}
        }
        [DefaultValue(typeof(Cursors), "Default")]
        public virtual Cursor Cursor
        {
            get => default(Cursor);
            set {}
        }
        [Browsable(false)]
        public Cursor CurrentCursor
        {
            get => default(Cursor);
            set {}
        }
        public virtual bool Visible
        {
            get => true;
            set {}
        }
        public bool Enabled
        {
            get => true;
            set {}
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual DuiControlCollection Controls
        {
            get => default(DuiControlCollection);
            set
            {
                
            }
        }
        [Category("设计")]
        public string Name
        {
            get => default(string);
            set {}
        }
        [Browsable(false)]
        public bool IsMouseEnter
        {
            get => true;
        }
        public object Tag
        {
            get => default(object);
            set {}
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(BordersPropertyOrderConverter))]
        public Borders Borders
        {
            get => default(Borders);
            set {}
        }
        [Browsable(false)]
        public DuiBackgroundRender BackgroundRender
        {
            get => default(DuiBackgroundRender);
            set {}
        }
        [Browsable(false)]
        public DuiBorderRender BorderRender
        {
            get => default(DuiBorderRender);
            set {}
        }
        public bool ShowBorder
        {
            get => true;
            set {}
        }
        [Browsable(false)]
        public GraphicsPath BorderPath
        {
            get => default(GraphicsPath);
            set { }
        }
        [Browsable(false)]
        public bool ParentInvalidate
        {
            get => true;
            set {}
        }
        [Browsable(false)]
        public bool IsMouseDown
        {
            get => true;
        }
        public DockStyle Dock
        {
            get => default(DockStyle);
            set {}
        }
        public Padding Margin
        {
            get => default(Padding);
            set {}
        }
        [Browsable(false)]
        public virtual DuiLayoutEngine LayoutEngine
        {
            get => default(DuiLayoutEngine);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool AutoSize
        {
            get => true;
            set {}
        }
        [Browsable(false)]
        public virtual IntPtr Handle
        {
            get => default(IntPtr);
        }
        [Browsable(false)]
        public virtual System.Windows.Forms.Control HostControl
        {
            get => default(System.Windows.Forms.Control);
        }
        [Browsable(false)]
        public virtual bool Focused
        {
            get => true;
            internal set {}
        }
        public virtual bool CanFocus
        {
            get => true;
            set {}
        }
        [Browsable(false)]
        public bool SuspendInvalidate
        {
            get => true;
            set {}
        }

        public virtual event EventHandler<DuiMouseEventArgs> MouseMove
        {
            add { }
            remove { }
        }

        public virtual event EventHandler MouseEnter
        {
            add { }
            remove { }
        }

        public virtual event EventHandler MouseLeave
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<DuiMouseEventArgs> MouseDown
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<DuiMouseEventArgs> MouseUp
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<DuiMouseEventArgs> MouseClick
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<DuiMouseEventArgs> MouseDoubleClick
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<PaintEventArgs> Paint
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<DuiControlEventArgs> ControlAdded
        {
            add { }
            remove { }
        }

        public virtual event EventHandler Move
        {
            add { }
            remove { }
        }

        public virtual event EventHandler SizeChanged
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<InvalidateEventArgs> Invalidated
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<PaintEventArgs> PrePaint
        {
            add { }
            remove { }
        }

        public virtual event EventHandler VisibleChanged
        {
            add { }
            remove { }
        }

        public virtual event EventHandler EnabledChanged
        {
            add { }
            remove { }
        }

        public virtual event EventHandler FontChanged
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<DuiControlEventArgs> ControlRemoved
        {
            add { }
            remove { }
        }

        public virtual event EventHandler DockChanged
        {
            add { }
            remove { }
        }

        public virtual event EventHandler AutoSizeChanged
        {
            add { }
            remove { }
        }

        public virtual event EventHandler ForeColorChanged
        {
            add { }
            remove { }
        }

        public virtual event EventHandler FocusedChanged
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<KeyEventArgs> KeyDown
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<KeyPressEventArgs> KeyPress
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<KeyEventArgs> KeyUp
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<PreviewKeyDownEventArgs> PreviewKeyDown
        {
            add { }
            remove { }
        }

        public virtual event EventHandler<MouseEventArgs> MouseWheel
        {
            add { }
            remove { }
        }

        private void OnHostEvent(object e, EventArgs g)
        {
        }

        public bool Focus()
        {
            return true;
        }

        private void OnHostMouseWheel(object e, MouseEventArgs g)
        {
        }

        private void OnHostPreviewKeyDown(object e, PreviewKeyDownEventArgs g)
        {
        }

        private void OnHostKeyDown(object e, KeyEventArgs g)
        {
        }

        private void OnHostKeyPress(object e, KeyPressEventArgs g)
        {
        }

        private void OnHostKeyUp(object e, KeyEventArgs g)
        {
        }

        #region methods

        public void DisposeCanvas()
        {
        }

        private void InitializeHostEvents()
        {
        }

        public virtual void Invalidate()
        {
        }

        public virtual void Invalidate(Rectangle rect)
        {
        }

        private void InvalidateParent()
        {
        }

        public void PaintControl(Graphics g, Rectangle invalidateRect)
        {
        }

        protected virtual void DrawBorders(Graphics g)
        {
        }

        protected virtual void DrawBackgroundImage(Graphics g)
        {
        }

        public List<DuiBaseControl> FindControl(string name)
        {
            return null;
        }

        internal virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        internal virtual void OnMouseEnter(EventArgs e)
        {
        }

        internal virtual void OnMouseLeave(EventArgs e)
        {
        }

        internal virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        internal virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        internal virtual void OnMouseClick(MouseEventArgs e)
        {
        }

        internal virtual void OnMouseDoubleClick(MouseEventArgs e)
        {
        }

        internal virtual void OnControlAdded(DuiControlEventArgs e)
        {
        }

        internal virtual void OnControlRemoved(DuiControlEventArgs e)
        {
        }



        protected virtual void OnPaint(PaintEventArgs e)
        {
        }

        protected virtual void OnMove(EventArgs e)
        {
        }

        protected virtual void OnSizeChanged(EventArgs e)
        {
        }

        protected virtual void OnInvalidated(InvalidateEventArgs e)
        {
        }

        protected virtual void OnVisibleChanged(EventArgs e)
        {
        }

        protected virtual void OnEnabledChanged(EventArgs e)
        {
        }

        protected virtual void OnPrePaint(PaintEventArgs e)
        {
        }

        protected virtual void OnFontChanged(EventArgs e)
        {
        }

        protected virtual void OnDockChanged(EventArgs e)
        {
        }

        protected virtual void OnAutoSizeChanged(EventArgs e)
        {
        }

        protected virtual void OnForeColorChanged(EventArgs e)
        {
        }

        protected virtual void OnFocusedChanged(EventArgs e)
        {
        }


        protected virtual void OnKeyDown(KeyEventArgs e)
        {
        }

        protected virtual void OnKeyPress(KeyPressEventArgs e)
        {
        }

        protected virtual void OnKeyUp(KeyEventArgs e)
        {
        }

        protected virtual void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
        }

        protected virtual void OnMouseWheel(MouseEventArgs e)
        {
        }


        public void Dispose()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        protected bool Disposed
        {
            get => true;
        }

        #endregion

    }
}
