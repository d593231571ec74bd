/*
 * Owns one block of Flash control code loaded through FlashPlayerNative, either from the
 * registered control or from bytes in memory. Both constructors end in Initialize, which rejects a
 * failed load and reads the window class name. Dispose unloads the code once and leaves Code at 0.
 */
using System;
using System.Runtime.InteropServices;
using FlashPlayerInterop;

namespace LayeredSkin.Controls
{
    /// <summary>
    /// 已加载的 Flash 代码：窗口类名与卸载
    /// </summary>
    public class AxCode : IDisposable
    {
        /// <summary>
        /// The native code handle; 0 means nothing is loaded.
        /// </summary>
        private uint code;
        private string className;

        /// <summary>
        /// 加载系统中注册的 Flash 控件
        /// </summary>
        public AxCode()
        {
            code = FlashPlayerNative.LoadRegisteredOcx();
            Initialize();
        }

        /// <summary>
        /// 从内存中的 Flash 控件代码加载
        /// </summary>
        public AxCode(byte[] ocx)
        {
            // The array is pinned so it cannot move while the native loader reads it. The pin is
            // released in finally, even if the load throws.
            GCHandle handle = GCHandle.Alloc(ocx, GCHandleType.Pinned);
            try
            {
                code = FlashPlayerNative.LoadOcxCodeFromMemory(handle.AddrOfPinnedObject(), (uint)ocx.Length);
            }
            finally
            {
                handle.Free();
            }
            Initialize();
        }

        private void Initialize()
        {
            // A zero handle makes the constructor throw, so no AxCode exists without loaded code.
            if (code == 0)
                throw new InvalidOperationException("Flash 控件代码加载失败");
            // The class name is read as a UTF-16 string from the pointer the native side returns.
            className = Marshal.PtrToStringUni(FlashPlayerNative.GetClassName(code));
        }

        /// <summary>
        /// 代码句柄
        /// </summary>
        public uint Code
        {
            get { return code; }
        }

        /// <summary>
        /// Flash 窗口类名
        /// </summary>
        public string ClassName
        {
            get { return className; }
        }

        /// <summary>
        /// 卸载代码
        /// </summary>
        public void Dispose()
        {
            // The check and the reset to 0 mean a second Dispose does not unload again.
            if (code != 0)
            {
                FlashPlayerNative.UnloadCode(code);
                code = 0;
            }
        }
    }
}
