/*
 * Hosts a Flash player inside a layered skin control and exposes the player's properties, methods
 * and notifications as .NET members; the control's window is created with the window class named
 * by AxCode. Every Flash property keeps a cached field. Before the window handle exists, reads and
 * writes touch only that cache. Once OnHandleCreated hooks the native event listener and resource
 * loader and sets isInitialized, getters refresh the cache from FlashPlayerNative, setters push
 * through to it, and ApplySettings replays all cached values. HandleFlashEvent turns native
 * notifications into the public events and copies painted pixels into a bitmap that OnLayeredPaint
 * draws in transparent mode.
 */
namespace LayeredSkin.Controls {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using FlashPlayerInterop;
    /// <summary>
    /// Hidden from the designer toolbox. While the control has a handle it registers itself as an
    /// application-wide message filter, so wheel messages aimed at its own window become MouseWheel
    /// events.
    /// </summary>
    [ToolboxItem(false)]

    public class LayeredFlashBox : LayeredSkin.Controls.LayeredBaseControl, IMessageFilter {
        /// <summary>
        /// Created in the constructor and disposed in Dispose. It supplies the window class name
        /// used by CreateParams and the Code value passed when the external-resource handler is
        /// added and removed.
        /// </summary>
        private AxCode axCode;
        /// <summary>
        /// True only between OnHandleCreated, where it is set just before ApplySettings, and
        /// OnHandleDestroyed. Every Flash property checks it to choose between the native player
        /// and its cached field.
        /// </summary>
        private bool isInitialized = false;
        /// <summary>
        /// Makes sure Application.AddMessageFilter runs once per handle and that the filter is
        /// removed exactly once in OnHandleDestroyed.
        /// </summary>
        private bool isAttached;
        /// <summary>
        /// Delegate handed to SetEventListener. It is held in a field so the same instance stays
        /// reachable while native code can call it, and so it can be unhooked later.
        /// </summary>
        private EventsListener eventsListener;
        private string context;
        /// <summary>
        /// Read only in WndProc, to decide who answers WM_SETCURSOR.
        /// </summary>
        private bool useFlashCursor;
        /// <summary>
        /// Backing delegate for OnReadyStateChange. Like the other handler fields below it,
        /// HandleFlashEvent invokes it directly and skips the call while it is null.
        /// </summary>
        private OnReadyStateChangeEventHandler readyStateChangeHandler;
        private OnProgressEventHandler progressHandler;
        private OnFSCommandEventHandler fsCommandHandler;
        private OnFlashCallEventHandler flashCallHandler;
        private OnLoadExternalResourceByRelativePathEventHandler loadExternalResourceHandler;
        private OnFlashPaintEventHandler flashPaintHandler;
        private OnUpdateRectEventHandler updateRectHandler;
        private OnPaintStageEventHandler paintStageHandler;
        /// <summary>
        /// Backing delegate for OnIsInputKey. When it is set, IsInputKey uses its answer instead of
        /// the base class rule.
        /// </summary>
        private OnIsInputKeyHandler isInputKeyHandler;
        /// <summary>
        /// Starting size applied in the constructor: 10 by 10 pixels.
        /// </summary>
        private int initialWidth = 10;
        private int initialHeight = 10;
        /// <summary>
        /// The fields from here to standardMenu are the cache behind the Flash properties. Each
        /// setter writes its field, and each getter refreshes it once initialized; for the
        /// enum-string and StandardMenu getters this happens only when the native value is usable.
        /// ApplySettings replays all of them when a handle is created.
        /// </summary>
        private bool playing;
        private FlashQuality quality;
        private int scaleMode;
        private AlignModes alignMode;
        private int backgroundColor;
        private bool loop;
        private string movie;
        private int frameNum;
        private WModes wMode;
        private string sAlign;
        private bool menu;
        private string baseUrl;
        private FlashScales scale;
        private bool deviceFont;
        private bool embedMovie = true;
        private string bgColor;
        private FlashQuality2 quality2;
        private string swRemote;
        private string stacking;
        private string flashVars;
        private string allowScriptAccess;
        private string movieData;
        private bool allowFullscreen;
        private bool standardMenu;
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        internal static extern int SendMessage(int hWnd, uint msg, int wParam, int lParam);
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        internal static extern int DeleteObject(int hObject);
        [DllImport("user32.dll", EntryPoint = "TrackMouseEvent")]
        internal static extern int TrackMouseEvent(ref TrackMouseEventData eventTrack);
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
        internal static extern int SystemParametersInfo(uint action, uint param, out uint result, uint winIni);
        /// <summary>
        /// The explicit accessors store subscribers in readyStateChangeHandler, so HandleFlashEvent
        /// can test and invoke the delegate field itself. The other events below follow the same
        /// pattern, each with its own field.
        /// </summary>
        public event OnReadyStateChangeEventHandler OnReadyStateChange {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
                readyStateChangeHandler += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
                readyStateChangeHandler -= value;
            }
        }

        public event OnProgressEventHandler OnProgress {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
                progressHandler += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
                progressHandler -= value;
            }
        }

        public event OnFSCommandEventHandler OnFSCommand {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
                fsCommandHandler += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
                fsCommandHandler -= value;
            }
        }

        public event OnFlashCallEventHandler OnFlashCall {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
                flashCallHandler += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
                flashCallHandler -= value;
            }
        }

        public event OnLoadExternalResourceByRelativePathEventHandler OnLoadExternalResourceByRelativePath {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
                loadExternalResourceHandler += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
                loadExternalResourceHandler -= value;
            }
        }

        public event OnFlashPaintEventHandler OnFlashPaint {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
                flashPaintHandler += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
                flashPaintHandler -= value;
            }
        }

        public event OnUpdateRectEventHandler OnUpdateRect {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
                updateRectHandler += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
                updateRectHandler -= value;
            }
        }

        public event OnPaintStageEventHandler OnPaintStage {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
                paintStageHandler += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
                paintStageHandler -= value;
            }
        }

        public event OnIsInputKeyHandler OnIsInputKey {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
                isInputKeyHandler += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
                isInputKeyHandler -= value;
            }
        }

        /// <summary>
        /// Swaps in the window class named by axCode, so the control's window is a Flash player
        /// window. Base constructors run before the constructor body assigns axCode, so the null
        /// check covers any earlier read; in that case the base class name is kept.
        /// </summary>
        protected override CreateParams CreateParams {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                CreateParams cp = base.CreateParams;
                if (axCode != null)
                    cp.ClassName = axCode.ClassName;
                return cp;
            }
        }

        /// <summary>
        /// Shorthand over FlashProperty_WMode. It is true only for Transparent, and setting it to
        /// false always selects Window, whatever mode was set before. Invalidate makes
        /// OnLayeredPaint run again, and that method draws the captured frame only in transparent
        /// mode.
        /// </summary>
        public bool TransparentMode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return FlashProperty_WMode == WModes.Transparent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                FlashProperty_WMode = value ? WModes.Transparent : WModes.Window;
                Invalidate();
            }
        }

        /// <summary>
        /// Read-only: returns 0 until the handle exists, then asks the player on every read.
        /// Nothing is cached.
        /// </summary>
        [Browsable(false)]
        public int FlashProperty_ReadyState {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return isInitialized ? ReadInt(FlashPlayerNative.GetReadyState) : 0;
            }
        }

        [Browsable(false)]
        public int FlashProperty_TotalFrames {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return isInitialized ? ReadInt(FlashPlayerNative.GetTotalFrames) : 0;
            }
        }

        /// <summary>
        /// Pattern shared by the read-write Flash properties. Without a handle, only the field is
        /// read and written. With a handle, the getter overwrites the field from the player, and
        /// the setter stores the value and also forwards it. Booleans are sent as 1 or 0, and any
        /// nonzero value reads back as true.
        /// </summary>
        public bool FlashProperty_Playing {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    playing = ReadInt(FlashPlayerNative.GetPlaying) != 0;
                return playing;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                playing = value;
                if (isInitialized)
                    FlashPlayerNative.PutPlaying(Hwnd, value ? 1 : 0);
            }
        }

        /// <summary>
        /// The enum is exchanged as its integer value in both directions. An integer the enum does
        /// not name is cast through unchanged.
        /// </summary>
        [Description("Flash渲染质量")]
        public FlashQuality FlashProperty_Quality {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    quality = (FlashQuality)ReadInt(FlashPlayerNative.GetQuality);
                return quality;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                quality = value;
                if (isInitialized)
                    FlashPlayerNative.PutQuality(Hwnd, (int)value);
            }
        }

        public int FlashProperty_ScaleMode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    scaleMode = ReadInt(FlashPlayerNative.GetScaleMode);
                return scaleMode;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                scaleMode = value;
                if (isInitialized)
                    FlashPlayerNative.PutScaleMode(Hwnd, value);
            }
        }

        public AlignModes FlashProperty_AlignMode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    alignMode = (AlignModes)ReadInt(FlashPlayerNative.GetAlignMode);
                return alignMode;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                alignMode = value;
                if (isInitialized)
                    FlashPlayerNative.PutAlignMode(Hwnd, (int)value);
            }
        }

        /// <summary>
        /// Starts at -1 from the constructor and is replayed unchanged by ApplySettings.
        /// </summary>
        public int FlashProperty_BackgroundColor {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    backgroundColor = ReadInt(FlashPlayerNative.GetBackgroundColor);
                return backgroundColor;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                backgroundColor = value;
                if (isInitialized)
                    FlashPlayerNative.PutBackgroundColor(Hwnd, value);
            }
        }

        [Description("（可选）指定 Flash 内容在它到达最后一帧后是无限制重复播放还是停止。如果忽略此属性，默认值为 true")]
        public bool FlashProperty_Loop {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    loop = ReadInt(FlashPlayerNative.GetLoop) != 0;
                return loop;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                loop = value;
                if (isInitialized)
                    FlashPlayerNative.PutLoop(Hwnd, value ? 1 : 0);
            }
        }

        /// <summary>
        /// A movie set before the handle exists is only stored. ApplySettings later passes it to
        /// the player, and only when it is non-null; FlashProperty_MovieData behaves the same way.
        /// </summary>
        public string FlashProperty_Movie {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    movie = ReadString(FlashPlayerNative.GetMovie);
                return movie;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                movie = value;
                if (isInitialized)
                    FlashPlayerNative.PutMovie(Hwnd, value);
            }
        }

        public int FlashProperty_FrameNum {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    frameNum = ReadInt(FlashPlayerNative.GetFrameNum);
                return frameNum;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                frameNum = value;
                if (isInitialized)
                    FlashPlayerNative.PutFrameNum(Hwnd, value);
            }
        }

        /// <summary>
        /// Exchanged with the player as text. The setter sends the lowercased member name, so
        /// WModes.Transparent becomes "transparent". The getter parses case-insensitively and keeps
        /// the cached value when the returned string does not parse. FlashProperty_Scale and
        /// FlashProperty_Quality2 work the same way.
        /// </summary>
        public WModes FlashProperty_WMode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                WModes parsed;
                if (isInitialized && Enum.TryParse(ReadString(FlashPlayerNative.GetWMode), true, out parsed))
                    wMode = parsed;
                return wMode;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                wMode = value;
                if (isInitialized)
                    FlashPlayerNative.PutWMode(Hwnd, value.ToString().ToLowerInvariant());
            }
        }

        public string FlashProperty_SAlign {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    sAlign = ReadString(FlashPlayerNative.GetSAlign);
                return sAlign;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                sAlign = value;
                if (isInitialized)
                    FlashPlayerNative.PutSAlign(Hwnd, value);
            }
        }

        public bool FlashProperty_Menu {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    menu = ReadInt(FlashPlayerNative.GetMenu) != 0;
                return menu;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                menu = value;
                if (isInitialized)
                    FlashPlayerNative.PutMenu(Hwnd, value ? 1 : 0);
            }
        }

        public string FlashProperty_Base {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    baseUrl = ReadString(FlashPlayerNative.GetBase);
                return baseUrl;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                baseUrl = value;
                if (isInitialized)
                    FlashPlayerNative.PutBase(Hwnd, value);
            }
        }

        public FlashScales FlashProperty_Scale {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                FlashScales parsed;
                if (isInitialized && Enum.TryParse(ReadString(FlashPlayerNative.GetScale), true, out parsed))
                    scale = parsed;
                return scale;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                scale = value;
                if (isInitialized)
                    FlashPlayerNative.PutScale(Hwnd, value.ToString().ToLowerInvariant());
            }
        }

        [Description("（可选）对于未选定“设备字体”选项的静态文本对象，指定是否仍使用设备字体进行绘制（如果操作系统提供了所需字体）")]
        public bool FlashProperty_DeviceFont {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    deviceFont = ReadInt(FlashPlayerNative.GetDeviceFont) != 0;
                return deviceFont;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                deviceFont = value;
                if (isInitialized)
                    FlashPlayerNative.PutDeviceFont(Hwnd, value ? 1 : 0);
            }
        }

        public bool FlashProperty_EmbedMovie {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    embedMovie = ReadInt(FlashPlayerNative.GetEmbedMovie) != 0;
                return embedMovie;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                embedMovie = value;
                if (isInitialized)
                    FlashPlayerNative.PutEmbedMovie(Hwnd, value ? 1 : 0);
            }
        }

        [Description("（可选）指定应用程序的背景色 #RRGGBB（十六进制 RGB 值）。使用此属性来覆盖在 Flash SWF 文件中指定的背景色设置")]
        public string FlashProperty_BGColor {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    bgColor = ReadString(FlashPlayerNative.GetBgColor);
                return bgColor;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                bgColor = value;
                if (isInitialized)
                    FlashPlayerNative.PutBgColor(Hwnd, value);
            }
        }

        public FlashQuality2 FlashProperty_Quality2 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                FlashQuality2 parsed;
                if (isInitialized && Enum.TryParse(ReadString(FlashPlayerNative.GetQuality2), true, out parsed))
                    quality2 = parsed;
                return quality2;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                quality2 = value;
                if (isInitialized)
                    FlashPlayerNative.PutQuality2(Hwnd, value.ToString().ToLowerInvariant());
            }
        }

        public string FlashProperty_SWRemote {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    swRemote = ReadString(FlashPlayerNative.GetSwRemote);
                return swRemote;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                swRemote = value;
                if (isInitialized)
                    FlashPlayerNative.PutSwRemote(Hwnd, value);
            }
        }

        public string FlashProperty_Stacking {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    stacking = ReadString(FlashPlayerNative.GetStacking);
                return stacking;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                stacking = value;
                if (isInitialized)
                    FlashPlayerNative.PutStacking(Hwnd, value);
            }
        }

        public string FlashProperty_FlashVars {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    flashVars = ReadString(FlashPlayerNative.GetFlashVars);
                return flashVars;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                flashVars = value;
                if (isInitialized)
                    FlashPlayerNative.PutFlashVars(Hwnd, value);
            }
        }

        public string FlashProperty_AllowScriptAccess {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    allowScriptAccess = ReadString(FlashPlayerNative.GetAllowScriptAccess);
                return allowScriptAccess;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                allowScriptAccess = value;
                if (isInitialized)
                    FlashPlayerNative.PutAllowScriptAccess(Hwnd, value);
            }
        }

        public string FlashProperty_MovieData {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    movieData = ReadString(FlashPlayerNative.GetMovieData);
                return movieData;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                movieData = value;
                if (isInitialized)
                    FlashPlayerNative.PutMovieData(Hwnd, value);
            }
        }

        /// <summary>
        /// Backed by IsFullScreenEnabled and EnableFullScreen rather than a get/put pair, but
        /// cached in the same way as the other properties.
        /// </summary>
        public bool FlashProperty_AllowFullscreen {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (isInitialized)
                    allowFullscreen = FlashPlayerNative.IsFullScreenEnabled(Hwnd) != 0;
                return allowFullscreen;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                allowFullscreen = value;
                if (isInitialized)
                    FlashPlayerNative.EnableFullScreen(Hwnd, value ? 1 : 0);
            }
        }

        /// <summary>
        /// Unlike the other getters, this one updates the cache only when GetStandardMenu returns
        /// 0. Any other result leaves the last known value in place.
        /// </summary>
        public bool StandardMenu {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                int value;
                if (isInitialized && FlashPlayerNative.GetStandardMenu(Hwnd, out value) == 0)
                    standardMenu = value != 0;
                return standardMenu;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                standardMenu = value;
                if (isInitialized)
                    FlashPlayerNative.PutStandardMenu(Hwnd, value ? 1 : 0);
            }
        }

        /// <summary>
        /// The same instance the control owns; the control disposes it in Dispose.
        /// </summary>
        [Browsable(false)]
        public AxCode AxCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return axCode;
            }
        }

        /// <summary>
        /// IntPtr.Zero until the handle exists. After that, the player is asked for the handle on
        /// every read.
        /// </summary>
        [Browsable(false)]
        public IntPtr AxHandle {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return isInitialized ? new IntPtr(FlashPlayerNative.GetAxHwnd(Hwnd)) : IntPtr.Zero;
            }
        }

        /// <summary>
        /// Unlike the Flash properties, this getter never queries the player. The setter forwards
        /// the value through SetContext once initialized, and ApplySettings replays it.
        /// </summary>
        public string Context {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return context;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                context = value;
                if (isInitialized)
                    FlashPlayerNative.SetContext(Hwnd, value);
            }
        }

        /// <summary>
        /// Affects only WM_SETCURSOR handling in WndProc. Changing it needs no handle and sends
        /// nothing to the player.
        /// </summary>
        public bool UseFlashCursor {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return useFlashCursor;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                useFlashCursor = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayeredFlashBox() {
            axCode = new AxCode();
            eventsListener = new EventsListener(HandleFlashEvent);
            loadExternalResourceListener = new LoadExternalResourceHandler(HandleLoadExternalResource);
            loop = true;
            menu = true;
            playing = true;
            quality = FlashQuality.High;
            backgroundColor = -1;
            wMode = WModes.Window;
            useFlashCursor = true;
            Size = new Size(initialWidth, initialHeight);
        }

        /// <summary>
        /// Adds nothing to the base behavior; Flash setup happens in OnHandleCreated instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnCreateControl() {
            base.OnCreateControl();
        }

        /// <summary>
        /// The Flash methods have no isInitialized check. Each one reads Hwnd, and Control.Handle
        /// creates the window when it does not exist yet, which runs OnHandleCreated before the
        /// native call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_SetZoomRect(int left, int top, int right, int bottom) {
            FlashPlayerNative.SetZoomRect(Hwnd, left, top, right, bottom);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Zoom(int factor) {
            FlashPlayerNative.Zoom(Hwnd, factor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Pan(int x, int y, int mode) {
            FlashPlayerNative.Pan(Hwnd, x, y, mode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Play() {
            FlashPlayerNative.Play(Hwnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Stop() {
            FlashPlayerNative.Stop(Hwnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Back() {
            FlashPlayerNative.Back(Hwnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Forward() {
            FlashPlayerNative.Forward(Hwnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Rewind() {
            FlashPlayerNative.Rewind(Hwnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_StopPlay() {
            FlashPlayerNative.StopPlay(Hwnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_GotoFrame(int FrameNum) {
            FlashPlayerNative.GotoFrame(Hwnd, FrameNum);
        }

        /// <summary>
        /// The result comes from ReadInt, so it is 0 when the native call writes nothing back. The
        /// native return value is ignored here and in the similar readers below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FlashMethod_CurrentFrame() {

            return ReadInt(FlashPlayerNative.CurrentFrame);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool FlashMethod_IsPlaying() {

            return ReadInt(FlashPlayerNative.IsPlaying) != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FlashMethod_PercentLoaded() {

            return ReadInt(FlashPlayerNative.PercentLoaded);
        }

        /// <summary>
        /// The player reports through a ref int, and any nonzero value counts as loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool FlashMethod_FrameLoaded(int FrameNum) {
            int loaded = 0;
            FlashPlayerNative.FrameLoaded(Hwnd, FrameNum, ref loaded);
            return loaded != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FlashMethod_FlashVersion() {

            return ReadInt(FlashPlayerNative.FlashVersion);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_LoadMovie(int layer, string url) {
            FlashPlayerNative.LoadMovie(Hwnd, layer, url);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TGotoFrame(string target, int FrameNum) {
            FlashPlayerNative.TargetGotoFrame(Hwnd, target, FrameNum);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TGotoLabel(string target, string label) {
            FlashPlayerNative.TargetGotoLabel(Hwnd, target, label);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FlashMethod_TCurrentFrame(string target) {
            int frame = 0;
            FlashPlayerNative.TargetCurrentFrame(Hwnd, target, ref frame);
            return frame;
        }

        /// <summary>
        /// The lambda captures target and adapts the targeted native call to the StringGetter
        /// shape. ReadString then supplies the handle, buffer and size for both of its calls.
        /// FlashMethod_GetVariable and FlashMethod_TGetProperty use the same approach.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string FlashMethod_TCurrentLabel(string target) {

            return ReadString((int h, IntPtr b, ref int n) => FlashPlayerNative.TargetCurrentLabel(h, target, b, ref n));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TPlay(string target) {
            FlashPlayerNative.TargetPlay(Hwnd, target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TStopPlay(string target) {
            FlashPlayerNative.TargetStopPlay(Hwnd, target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_SetVariable(string name, string value) {
            FlashPlayerNative.SetVariable(Hwnd, name, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string FlashMethod_GetVariable(string name) {

            return ReadString((int h, IntPtr b, ref int n) => FlashPlayerNative.GetVariable(h, name, b, ref n));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TSetProperty(string target, int property, string value) {
            FlashPlayerNative.TargetSetProperty(Hwnd, target, property, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string FlashMethod_TGetProperty(string target, int property) {

            return ReadString((int h, IntPtr b, ref int n) => FlashPlayerNative.TargetGetProperty(h, target, property, b, ref n));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TCallFrame(string target, int FrameNum) {
            FlashPlayerNative.TargetCallFrame(Hwnd, target, FrameNum);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TCallLabel(string target, string label) {
            FlashPlayerNative.TargetCallLabel(Hwnd, target, label);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TSetPropertyNum(string target, int property, double value) {
            FlashPlayerNative.TargetSetPropertyNum(Hwnd, target, property, value);
        }

        /// <summary>
        /// Returns 0.0 when the native call leaves value unchanged; the call's result is not
        /// checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double FlashMethod_TGetPropertyNum(string target, int property) {
            double value = 0;
            FlashPlayerNative.TargetGetPropertyNum(Hwnd, target, property, ref value);
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double FlashMethod_TGetPropertyAsNumber(string target, int property) {
            double value = 0;
            FlashPlayerNative.TargetGetPropertyAsNumber(Hwnd, target, property, ref value);
            return value;
        }

        /// <summary>
        /// Request is marshaled as a BSTR and freed after the call. A response is converted and
        /// freed only when the call returns 0 and yields a non-null pointer. Otherwise the method
        /// returns null, so callers must handle null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string FlashMethod_CallFunction(string Request) {
            IntPtr request = Marshal.StringToBSTR(Request), response = IntPtr.Zero;
            string result = null;
            if (FlashPlayerNative.CallFunctionBstr(Hwnd, request, ref response) == 0 && response != IntPtr.Zero)
            {
                result = Marshal.PtrToStringBSTR(response);
                Marshal.FreeBSTR(response);
            }
            Marshal.FreeBSTR(request);
            return result;
        }

        /// <summary>
        /// The UTF-16 copy exists in unmanaged memory only while SetReturnValue runs and is freed
        /// as soon as it returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_SetReturnValue(string strValue) {
            IntPtr value = Marshal.StringToHGlobalUni(strValue);
            FlashPlayerNative.SetReturnValue(Hwnd, value);
            Marshal.FreeHGlobal(value);
        }

        /// <summary>
        /// Wraps the IStream pointer the player hands back. The caller owns the returned stream,
        /// and disposing it calls StreamRelease on that pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream PutMovieUsingStream() {
            IntPtr stream;
            FlashPlayerNative.PutMovieUsingStream(Hwnd, out stream);
            return new FlashStream(stream);
        }

        /// <summary>
        /// Same ownership rule as PutMovieUsingStream, with the layer passed through to the player.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream LoadMovieUsingStream(int layer) {
            IntPtr stream;
            FlashPlayerNative.LoadMovieUsingStream(Hwnd, layer, out stream);
            return new FlashStream(stream);
        }

        /// <summary>
        /// Copies the source from its current position into a fresh player stream. The using block
        /// releases that stream whether the copy finishes or throws. The source stream itself is
        /// left open for the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PutMovieFromStream(Stream Stream) {
            using (Stream target = PutMovieUsingStream())
                Stream.CopyTo(target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadMovieFromStream(int layer, Stream Stream) {
            using (Stream target = LoadMovieUsingStream(layer))
                Stream.CopyTo(target);
        }

        /// <summary>
        /// Width and Height are clamped to at least 1 because a Bitmap cannot have a zero
        /// dimension, so a collapsed 0 by 0 control yields a 1 by 1 image. The caller owns the
        /// result and must dispose it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap GetBitmap() {
            Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return bitmap;
        }

        /// <summary>
        /// Packs the low byte of each argument into one 24-bit value, with first in bits 16 to 23.
        /// Example: (255, 128, 0) gives 0xFF8000, which is 16744448. An out-of-range 300
        /// contributes only 300 &amp; 0xFF = 44.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ComputeValue(int first, int second, int third) {

            return ((first & 0xFF) << 16) | ((second & 0xFF) << 8) | (third & 0xFF);
        }
        #region Private Methods
        /// <summary>
        /// Replays every cached value through its property setter, so it must run after
        /// isInitialized is set; otherwise the setters only rewrite their fields. Movie and
        /// MovieData are skipped when null, and FrameNum and Playing come last, after the movie
        /// source. Any new cached property has to be added here, or its value is not applied when a
        /// handle is created or recreated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplySettings() {
            FlashProperty_Quality = quality;
            FlashProperty_Quality2 = quality2;
            FlashProperty_ScaleMode = scaleMode;
            FlashProperty_AlignMode = alignMode;
            FlashProperty_BackgroundColor = backgroundColor;
            FlashProperty_Loop = loop;
            FlashProperty_WMode = wMode;
            FlashProperty_SAlign = sAlign;
            FlashProperty_Menu = menu;
            FlashProperty_Base = baseUrl;
            FlashProperty_Scale = scale;
            FlashProperty_DeviceFont = deviceFont;
            FlashProperty_EmbedMovie = embedMovie;
            FlashProperty_BGColor = bgColor;
            FlashProperty_SWRemote = swRemote;
            FlashProperty_Stacking = stacking;
            FlashProperty_FlashVars = flashVars;
            FlashProperty_AllowScriptAccess = allowScriptAccess;
            FlashProperty_AllowFullscreen = allowFullscreen;
            StandardMenu = standardMenu;
            Context = context;
            if (movie != null)
                FlashProperty_Movie = movie;
            if (movieData != null)
                FlashProperty_MovieData = movieData;
            FlashProperty_FrameNum = frameNum;
            FlashProperty_Playing = playing;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            FlashPlayerNative.SetEventListener(Hwnd, eventsListener, 0);
            loadExternalResourceCookie = FlashPlayerNative.AddOnLoadExternalResourceHandler(axCode.Code, loadExternalResourceListener, Hwnd);
            isInitialized = true;
            ApplySettings();
            if (!isAttached)
            {
                Application.AddMessageFilter(this);
                isAttached = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleDestroyed(EventArgs e) {
            if (isAttached)
            {
                Application.RemoveMessageFilter(this);
                isAttached = false;
            }
            if (isInitialized)
            {
                FlashPlayerNative.SetEventListener(Hwnd, null, 0);
                FlashPlayerNative.RemoveOnLoadExternalResourceHandler(axCode.Code, loadExternalResourceCookie);
            }
            isInitialized = false;
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Maps the MK_ key-state bits of a mouse message's wParam to MouseButtons. The Shift and
        /// Ctrl bits, 0x0004 and 0x0008, are ignored. Example: flags 0x0011 gives Left | Middle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MouseButtons GetMouseButtons(int flags) {
            MouseButtons buttons = MouseButtons.None;
            if ((flags & 0x0001) != 0) buttons |= MouseButtons.Left;
            if ((flags & 0x0002) != 0) buttons |= MouseButtons.Right;
            if ((flags & 0x0010) != 0) buttons |= MouseButtons.Middle;
            if ((flags & 0x0020) != 0) buttons |= MouseButtons.XButton1;
            if ((flags & 0x0040) != 0) buttons |= MouseButtons.XButton2;
            return buttons;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetLowWord(int value) {

            return (short)(value & 0xFFFF);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetHighWord(int value) {

            return (short)((value >> 16) & 0xFFFF);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MouseButtons GetButtonsFromMessage(ref Message message) {

            return GetMouseButtons(GetLowWord((int)message.WParam.ToInt64()));
        }

        #region IMessageFilter Members
        /// <summary>
        /// The filter sees messages bound for every window of the application. The guard below
        /// therefore limits it to WM_MOUSEWHEEL (0x020A) addressed to this control's own handle,
        /// and only after initialization. Returning true consumes the message, so it is not
        /// dispatched to the window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreFilterMessage(ref Message msg) {
            // 滚轮消息发给 Flash 窗口时转为控件的 MouseWheel
            if (!isInitialized || msg.HWnd != Handle || msg.Msg != 0x020A)
                return false;
            // lParam packs screen coordinates, which are converted to client coordinates. The
            // delta is the signed high word of wParam, for example -120 for one notch toward the
            // user. The click count is always 0.
            int position = (int)msg.LParam.ToInt64();
            Point point = PointToClient(new Point(GetLowWord(position), GetHighWord(position)));
            OnMouseWheel(new MouseEventArgs(GetButtonsFromMessage(ref msg), 0, point.X, point.Y, GetHighWord((int)msg.WParam.ToInt64())));
            return true;
        }
        #endregion

        /// <summary>
        /// When there are subscribers, the delegate decides; with several subscribers, the
        /// multicast call returns only the last one's answer. Without any subscribers, the base
        /// rule applies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool IsInputKey(Keys keyData) {

            return isInputKeyHandler != null ? isInputKeyHandler(this, keyData) : base.IsInputKey(keyData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m) {
            // 使用 Flash 光标时 WM_SETCURSOR 交给 Flash 窗口
            if (m.Msg == 0x0020 && useFlashCursor && isInitialized)
            {
                // DefWndProc hands the message to the window's original procedure, the Flash
                // window class's, instead of base.WndProc, which would apply the control's own
                // Cursor. Every other message takes the normal path, as does WM_SETCURSOR before
                // initialization or with UseFlashCursor off.
                DefWndProc(ref m);
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// The base layered painting always runs; the Flash frame is added on top only in
        /// transparent mode. Paint-stage subscribers get the same Graphics before and after the
        /// frame, so they can draw under or over it. The frame is drawn at its own size from the
        /// top-left, so after a resize it can differ from the control's size until another paint
        /// notification replaces it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnLayeredPaint(PaintEventArgs e) {
            base.OnLayeredPaint(e);
            if (!TransparentMode)
                return;
            if (paintStageHandler != null)
                paintStageHandler(this, PaintStage.PrePaint, e.Graphics);
            if (frame != null)
                e.Graphics.DrawImage(frame, 0, 0, frame.Width, frame.Height);
            if (paintStageHandler != null)
                paintStageHandler(this, PaintStage.AfterPaint, e.Graphics);
        }

        /// <summary>
        /// Latest copy of the player's pixels. It is null until the first paint notification, is
        /// replaced and disposed on each later one, and is disposed again in Dispose.
        /// </summary>
        private Bitmap frame;
        /// <summary>
        /// Delegate registered with AddOnLoadExternalResourceHandler, kept in a field so the same
        /// instance stays reachable while it is registered.
        /// </summary>
        private LoadExternalResourceHandler loadExternalResourceListener;
        /// <summary>
        /// Cookie returned at registration; OnHandleDestroyed needs it to remove the handler.
        /// </summary>
        private int loadExternalResourceCookie;

        /// <summary>
        /// Every FlashPlayerNative call identifies the player by this control's window handle,
        /// passed as an int. Reading this property creates the handle if it does not exist yet.
        /// </summary>
        private int Hwnd {
            get { return Handle.ToInt32(); }
        }

        /// <summary>
        /// Shape of the native int getters such as GetQuality. The value comes back through the ref
        /// argument, and ReadInt discards the int the call returns.
        /// </summary>
        private delegate int IntGetter(int hwnd, ref int value);

        /// <summary>
        /// Shape of the native string getters. ReadString calls one once with a null buffer to
        /// learn the size, then again with a buffer of that size.
        /// </summary>
        private delegate int StringGetter(int hwnd, IntPtr buffer, ref int size);

        private int ReadInt(IntGetter getter) {
            // Starts at 0, so a call that writes nothing yields 0, the same value the read-only
            // properties return before initialization.
            int value = 0;
            getter(Hwnd, ref value);
            return value;
        }

        /// <summary>
        /// 先取得长度（字符数，含结尾的 0），再读出 flash.dll 返回的字符串
        /// </summary>
        private string ReadString(StringGetter getter) {
            // Example: for "abc" the first call sets size to 4, so 8 bytes are allocated. Math.Max
            // keeps at least 2 bytes when size comes back 0. The zero written first makes
            // PtrToStringUni stop at once if the second call writes nothing. The finally block
            // frees the buffer even if marshaling throws.
            int size = 0;
            getter(Hwnd, IntPtr.Zero, ref size);
            IntPtr buffer = Marshal.AllocHGlobal(Math.Max(1, size) * 2);
            try {
                Marshal.WriteInt16(buffer, 0);
                getter(Hwnd, buffer, ref size);
                return Marshal.PtrToStringUni(buffer);
            }
            finally {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// flash.dll 的事件通知：notify 开头为 hwndFrom、idFrom、code，其后（第三个指针宽度处起）为事件数据
        /// </summary>
        private void HandleFlashEvent(IntPtr hwnd, IntPtr lParam, IntPtr notify) {
            // The offsets scale with pointer size. In a 64-bit process the code is read at byte 16
            // and the data starts at byte 24; in a 32-bit process they are at bytes 8 and 12.
            // Codes not matched below are ignored.
            int code = Marshal.ReadInt32(notify, 2 * IntPtr.Size);
            IntPtr data = new IntPtr(notify.ToInt64() + 3 * IntPtr.Size);
            switch (code) {
                case FPCN_READYSTATECHANGE:
                    if (readyStateChangeHandler != null)
                        readyStateChangeHandler(this, (ReadyState)Marshal.ReadInt32(data));
                    break;
                case FPCN_PROGRESS:
                    if (progressHandler != null)
                        progressHandler(this, Marshal.ReadInt32(data));
                    break;
                case FPCN_FSCOMMAND:
                    // The FSCommand data holds two consecutive pointers to UTF-16 strings, the
                    // command and then its arguments, read one pointer width apart.
                    if (fsCommandHandler != null)
                        fsCommandHandler(this, Marshal.PtrToStringUni(Marshal.ReadIntPtr(data)), Marshal.PtrToStringUni(Marshal.ReadIntPtr(data, IntPtr.Size)));
                    break;
                case FPCN_FLASHCALL:
                    if (flashCallHandler != null)
                        flashCallHandler(this, Marshal.PtrToStringUni(Marshal.ReadIntPtr(data)));
                    break;
                case FPCN_PAINT:
                    // The pixels are wrapped as premultiplied 32-bit ARGB with stride Width * 4,
                    // so the buffer must match the control's current size; a 200 by 100 control
                    // means 800-byte rows and 80,000 bytes in all. new Bitmap(bits) copies them
                    // into memory the frame owns, so the wrapper can be disposed at once.
                    // Subscribers receive the raw pointer, not the copy, and Invalidate schedules
                    // OnLayeredPaint.
                    IntPtr pixels = Marshal.ReadIntPtr(data);
                    if (frame != null)
                        frame.Dispose();
                    using (Bitmap bits = new Bitmap(Width, Height, Width * 4, PixelFormat.Format32bppPArgb, pixels))
                        frame = new Bitmap(bits);
                    if (flashPaintHandler != null)
                        flashPaintHandler(this, pixels);
                    Invalidate();
                    break;
                case FPCN_UPDATERECT:
                    // The rectangle is four Int32 values (left, top, right, bottom) at offsets 0,
                    // 4, 8 and 12. Example: 10, 20, 110, 70 becomes X 10, Y 20, width 100, height
                    // 50.
                    if (updateRectHandler != null)
                        updateRectHandler(this, Rectangle.FromLTRB(Marshal.ReadInt32(data), Marshal.ReadInt32(data, 4), Marshal.ReadInt32(data, 8), Marshal.ReadInt32(data, 12)));
                    break;
            }
        }

        /// <summary>
        /// Returns 0 when a subscriber sets handled, and 1 otherwise, including when there is no
        /// subscriber. StreamAddRef matches the StreamRelease that disposing the wrapper performs,
        /// so the reference the player passed in stays balanced. The wrapper is disposed as soon as
        /// the handler returns, so the handler must not keep it.
        /// </summary>
        private int HandleLoadExternalResource(string path, IntPtr stream, IntPtr hwnd, IntPtr lParam) {
            bool handled = false;
            if (loadExternalResourceHandler != null)
                using (FlashStream target = new FlashStream(stream))
                {
                    FlashPlayerNative.StreamAddRef(stream);
                    loadExternalResourceHandler(this, path, target, ref handled);
                }
            return handled ? 0 : 1;
        }

        /// <summary>
        /// When disposing, cleans up managed state only: the AxCode instance and the last frame,
        /// both before the base class disposes the control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                axCode.Dispose();
                if (frame != null)
                    frame.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Notification codes read from the notify structure in HandleFlashEvent; any other value
        /// falls through the switch.
        /// </summary>
        private const int FPCN_READYSTATECHANGE = 1;
        private const int FPCN_PROGRESS = 2;
        private const int FPCN_FSCOMMAND = 3;
        private const int FPCN_FLASHCALL = 4;
        private const int FPCN_PAINT = 5;
        private const int FPCN_UPDATERECT = 6;

        /// <summary>
        /// 写入 flash.dll 的 IStream 的流，释放时交给 Flash
        /// </summary>
        private class FlashStream : Stream {
            /// <summary>
            /// Raw IStream pointer, set to zero after its single release so a second Dispose does
            /// nothing. The stream is write-only and cannot seek: Length, Position, Read and Seek
            /// throw NotSupportedException, and Flush does nothing.
            /// </summary>
            private IntPtr stream;

            public FlashStream(IntPtr stream) {
                this.stream = stream;
            }

            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            /// <summary>
            /// The new length is cast to uint, so only its low 32 bits reach the player.
            /// </summary>
            public override void SetLength(long value) { FlashPlayerNative.StreamSetSize(stream, (uint)value); }

            /// <summary>
            /// Pins the array so its address stays fixed during the native write, then passes the
            /// address of buffer[offset] and count bytes. The pin is released in finally. The
            /// number of bytes actually written is not examined.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count) {
                GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                try {
                    uint written;
                    FlashPlayerNative.StreamWrite(stream, new IntPtr(handle.AddrOfPinnedObject().ToInt64() + offset), count, out written);
                }
                finally {
                    handle.Free();
                }
            }

            protected override void Dispose(bool disposing) {
                if (stream != IntPtr.Zero) {
                    FlashPlayerNative.StreamRelease(stream);
                    stream = IntPtr.Zero;
                }
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Sequential layout keeps the fields in declaration order when the struct is passed by
        /// reference to TrackMouseEvent; Win32 expects cbSize to hold the structure's size in
        /// bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct TrackMouseEventData {
            public int cbSize;
            public int dwFlags;
            public int hwndTrack;
            public uint dwHoverTime;
        }

    }
}
