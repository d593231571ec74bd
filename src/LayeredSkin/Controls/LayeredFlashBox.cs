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
    [ToolboxItem(false)]

    public class LayeredFlashBox : LayeredSkin.Controls.LayeredBaseControl, IMessageFilter {
        private AxCode axCode;
        private bool isInitialized = false;
        private bool isAttached;
        private EventsListener eventsListener;
        private string context;
        private bool useFlashCursor;
        private OnReadyStateChangeEventHandler readyStateChangeHandler;
        private OnProgressEventHandler progressHandler;
        private OnFSCommandEventHandler fsCommandHandler;
        private OnFlashCallEventHandler flashCallHandler;
        private OnLoadExternalResourceByRelativePathEventHandler loadExternalResourceHandler;
        private OnFlashPaintEventHandler flashPaintHandler;
        private OnUpdateRectEventHandler updateRectHandler;
        private OnPaintStageEventHandler paintStageHandler;
        private OnIsInputKeyHandler isInputKeyHandler;
        private int initialWidth = 10;
        private int initialHeight = 10;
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
        public event OnReadyStateChangeEventHandler OnReadyStateChange {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
            }
        }

        public event OnProgressEventHandler OnProgress {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
            }
        }

        public event OnFSCommandEventHandler OnFSCommand {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
            }
        }

        public event OnFlashCallEventHandler OnFlashCall {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
            }
        }

        public event OnLoadExternalResourceByRelativePathEventHandler OnLoadExternalResourceByRelativePath {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
            }
        }

        public event OnFlashPaintEventHandler OnFlashPaint {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
            }
        }

        public event OnUpdateRectEventHandler OnUpdateRect {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
            }
        }

        public event OnPaintStageEventHandler OnPaintStage {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
            }
        }

        public event OnIsInputKeyHandler OnIsInputKey {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
            }
        }

        protected override CreateParams CreateParams {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }

        public bool TransparentMode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        [Browsable(false)]
        public int FlashProperty_ReadyState {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
        }

        [Browsable(false)]
        public int FlashProperty_TotalFrames {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return 0;
            }
        }

        public bool FlashProperty_Playing {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        [Description("Flash渲染质量")]
        public FlashQuality FlashProperty_Quality {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return default(FlashQuality);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public int FlashProperty_ScaleMode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return 0;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public AlignModes FlashProperty_AlignMode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return default(AlignModes);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public int FlashProperty_BackgroundColor {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return 0;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        [Description("（可选）指定 Flash 内容在它到达最后一帧后是无限制重复播放还是停止。如果忽略此属性，默认值为 true")]
        public bool FlashProperty_Loop {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public string FlashProperty_Movie {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public int FlashProperty_FrameNum {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return 0;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public WModes FlashProperty_WMode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return default(WModes);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public string FlashProperty_SAlign {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public bool FlashProperty_Menu {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public string FlashProperty_Base {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public FlashScales FlashProperty_Scale {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return default(FlashScales);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        [Description("（可选）对于未选定“设备字体”选项的静态文本对象，指定是否仍使用设备字体进行绘制（如果操作系统提供了所需字体）")]
        public bool FlashProperty_DeviceFont {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public bool FlashProperty_EmbedMovie {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        [Description("（可选）指定应用程序的背景色 #RRGGBB（十六进制 RGB 值）。使用此属性来覆盖在 Flash SWF 文件中指定的背景色设置")]
        public string FlashProperty_BGColor {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public FlashQuality2 FlashProperty_Quality2 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return default(FlashQuality2);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public string FlashProperty_SWRemote {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public string FlashProperty_Stacking {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public string FlashProperty_FlashVars {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public string FlashProperty_AllowScriptAccess {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public string FlashProperty_MovieData {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public bool FlashProperty_AllowFullscreen {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public bool StandardMenu {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        [Browsable(false)]
        public AxCode AxCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }

        [Browsable(false)]
        public IntPtr AxHandle {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return default(IntPtr);
            }
        }

        public string Context {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        public bool UseFlashCursor {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayeredFlashBox() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnCreateControl() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_SetZoomRect(int left, int top, int right, int bottom) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Zoom(int factor) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Pan(int x, int y, int mode) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Play() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Stop() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Back() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Forward() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_Rewind() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_StopPlay() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_GotoFrame(int FrameNum) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FlashMethod_CurrentFrame() {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool FlashMethod_IsPlaying() {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FlashMethod_PercentLoaded() {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool FlashMethod_FrameLoaded(int FrameNum) {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FlashMethod_FlashVersion() {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_LoadMovie(int layer, string url) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TGotoFrame(string target, int FrameNum) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TGotoLabel(string target, string label) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FlashMethod_TCurrentFrame(string target) {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string FlashMethod_TCurrentLabel(string target) {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TPlay(string target) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TStopPlay(string target) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_SetVariable(string name, string value) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string FlashMethod_GetVariable(string name) {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TSetProperty(string target, int property, string value) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string FlashMethod_TGetProperty(string target, int property) {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TCallFrame(string target, int FrameNum) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TCallLabel(string target, string label) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_TSetPropertyNum(string target, int property, double value) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double FlashMethod_TGetPropertyNum(string target, int property) {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double FlashMethod_TGetPropertyAsNumber(string target, int property) {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string FlashMethod_CallFunction(string Request) {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlashMethod_SetReturnValue(string strValue) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream PutMovieUsingStream() {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream LoadMovieUsingStream(int layer) {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PutMovieFromStream(Stream Stream) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadMovieFromStream(int layer, Stream Stream) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap GetBitmap() {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ComputeValue(int first, int second, int third) {
            return 0;
        }
        #region Private Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplySettings() {
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleDestroyed(EventArgs e) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MouseButtons GetMouseButtons(int flags) {
            return default(MouseButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetLowWord(int value) {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetHighWord(int value) {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MouseButtons GetButtonsFromMessage(ref Message message) {
            return default(MouseButtons);
        }

        #region IMessageFilter Members
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreFilterMessage(ref Message msg) {
            return true;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool IsInputKey(Keys keyData) {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnLayeredPaint(PaintEventArgs e) {
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct TrackMouseEventData {
            public int cbSize;
            public int dwFlags;
            public int hwndTrack;
            public uint dwHoverTime;
        }

    }
}
