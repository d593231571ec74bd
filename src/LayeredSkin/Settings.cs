using System.Diagnostics;

namespace LayeredSkin
{
    /// <summary>
    /// 库的全局设置
    /// </summary>
    internal static class Settings
    {
        /// <summary>
        /// 调试输出开关
        /// </summary>
        public static readonly TraceSwitch DebuggerSwitch = new TraceSwitch("LayeredSkin", "LayeredSkin 调试输出");
    }
}
