/*
 * Declares the delegate types used to talk to Flash. Two are stdcall callbacks with marshalling
 * attributes that native code can call, and the rest are managed event handler signatures for
 * Flash controls. It also declares an empty internal interface in the interop namespace.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LayeredSkin
{
    /// <summary>
    /// flash.dll 的事件回调：hwnd 为 Flash 窗口，notify 指向事件数据（首个字段为事件代码）
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void EventsListener(IntPtr hwnd, IntPtr lParam, IntPtr notify);

    /// <summary>
    /// flash.dll 按相对路径加载外部资源时的回调，返回 0 表示已写入 stream
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate int LoadExternalResourceHandler([MarshalAs(UnmanagedType.LPWStr)] string path, IntPtr stream, IntPtr hwnd, IntPtr lParam);
}

namespace FlashPlayerInterop
{
    /// <summary>
    /// 绑定信息处理器
    /// </summary>
    internal interface IBindInfoHandler
    {
    }
}

namespace LayeredSkin.Controls
{
    public delegate void OnReadyStateChangeEventHandler(object sender, ReadyState newState);

    public delegate void OnProgressEventHandler(object sender, int percentDone);

    public delegate void OnFSCommandEventHandler(object sender, string command, string args);

    public delegate void OnFlashCallEventHandler(object sender, string request);

    /// <summary>
    /// handled is passed by reference, so a handler can report that it supplied the resource
    /// through stream.
    /// </summary>
    public delegate void OnLoadExternalResourceByRelativePathEventHandler(object sender, string relativePath, Stream stream, ref bool handled);

    /// <summary>
    /// pixels is a raw pointer with no size attached; the handler has to know the frame's
    /// dimensions some other way.
    /// </summary>
    public delegate void OnFlashPaintEventHandler(object sender, IntPtr pixels);

    public delegate void OnUpdateRectEventHandler(object sender, Rectangle rect);

    public delegate void OnPaintStageEventHandler(object sender, PaintStage stage, Graphics graphics);

    /// <summary>
    /// Unlike the other handlers, this one returns a bool for the given key data.
    /// </summary>
    public delegate bool OnIsInputKeyHandler(object sender, Keys keyData);
}
