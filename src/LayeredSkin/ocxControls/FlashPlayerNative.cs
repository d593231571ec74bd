/*
 * Declares the platform-invoke entry points through which managed code drives a native Flash
 * player library, plus three Win32 calls from user32 and gdi32. Each method binds lazily.
 * flash.dll is located by the normal Windows DLL search only when one of its methods is first
 * called, and a missing file or a wrongly spelled entry point shows up at that moment as
 * DllNotFoundException or EntryPointNotFoundException. The first group works mostly with UInt32
 * values of the type the two load functions return, while the player calls take an Int32 first
 * argument. Callers must pass each value with the type its declaration states. Results that are
 * not plain numbers come back as IntPtr values, either returned directly or written into
 * caller-supplied buffers, and the marshaler never converts or frees them.
 */
namespace FlashPlayerInterop
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Holds extern declarations only and keeps no state, so callers manage every handle lifetime,
    /// buffer allocation and callback lifetime. Several members are public, but because the class
    /// is internal none of them can be reached from outside the assembly.
    /// </summary>
    internal static class FlashPlayerNative
    {

        #region DllFunctions

        /// <summary>
        /// Only the address in p0 crosses the boundary, and the marshaler does nothing to keep the
        /// memory behind it valid. The caller must keep that memory fixed and alive for at least
        /// the duration of the call. The UInt32 result has the same type that UnloadCode and the
        /// sound calls below take.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_LoadOCXCodeFromMemory", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 LoadOcxCodeFromMemory(IntPtr p0, UInt32 p1);

        /// <summary>
        /// Takes no arguments and returns the same UInt32 type as LoadOcxCodeFromMemory. A caller
        /// can therefore hand either result to UnloadCode, GetClassName or the sound and version
        /// calls.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_LoadRegisteredOCX", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 LoadRegisteredOcx();

        [DllImport(@"flash.dll", EntryPoint = "FPC_UnloadCode", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 UnloadCode(UInt32 p0);

        /// <summary>
        /// The return is declared as IntPtr rather than string. This stops the marshaler from
        /// converting it and from calling CoTaskMemFree on memory the native side may still own.
        /// Callers must convert the pointer themselves.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_GetClassNameW", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GetClassName(UInt32 p0);
        
        /// <summary>
        /// Because p2 is passed by ref, the native side can read the caller's current pointer and
        /// replace it. Whatever pointer comes back is not released by the marshaler and stays the
        /// caller's responsibility.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPCCallFunctionBSTR", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 CallFunctionBstr(Int32 p0, IntPtr p1, ref IntPtr p2);

        /// <summary>
        /// p1 is a raw pointer, so the data it refers to must stay valid until the call returns.
        /// The marshaler neither copies it nor pins it.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPCSetReturnValueW", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 SetReturnValue(Int32 p0, IntPtr p1);

        /// <summary>
        /// SetSoundVolume passes the level as an Int32 by value. GetSoundVolume returns the level
        /// directly as its result instead of through an out parameter.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_SetSoundVolume", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 SetSoundVolume(UInt32 p0, Int32 p1);

        [DllImport(@"flash.dll", EntryPoint = "FPC_GetSoundVolume", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 GetSoundVolume(UInt32 p0);

        /// <summary>
        /// Declared void, so no outcome reaches the caller. The state can only be read back through
        /// IsSoundEnabled, which reports it as an Int32 rather than a bool.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_EnableSound", CallingConvention = CallingConvention.StdCall)]
        public static extern void EnableSound(UInt32 p0, Int32 p1);

        [DllImport(@"flash.dll", EntryPoint = "FPC_IsSoundEnabled", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 IsSoundEnabled(UInt32 p0);

        [DllImport(@"flash.dll", EntryPoint = "FPC_GetVersion", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 GetVersion(UInt32 p0);

        /// <summary>
        /// If EventsListener is a delegate type, the marshaler gives native code a function pointer
        /// that stays valid only while the managed delegate is reachable. The caller must therefore
        /// keep its own reference for as long as native code may call back. A delegate created
        /// inline and later collected leaves the native side with a dangling pointer.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPCSetEventListener", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 SetEventListener(Int32 p0, LayeredSkin.EventsListener p1, Int32 p2);

        /// <summary>
        /// The stream pointer comes back through an out parameter, so the variable needs no value
        /// beforehand. It has the IntPtr type that StreamAddRef, StreamRelease, StreamWrite and
        /// StreamSetSize take as their first argument.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPCPutMovieUsingStream", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PutMovieUsingStream(Int32 p0, out IntPtr p1);

        /// <summary>
        /// Has the same shape as PutMovieUsingStream, with one extra Int32 argument before the out
        /// pointer.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPCLoadMovieUsingStream", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 LoadMovieUsingStream(Int32 p0, Int32 p1, out IntPtr p2);

        /// <summary>
        /// The callback lifetime rule described for SetEventListener applies to p1 here too.
        /// RemoveOnLoadExternalResourceHandler takes an Int32 second argument, which is the type
        /// this call returns.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_AddOnLoadExternalResourceHandlerW", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 AddOnLoadExternalResourceHandler(UInt32 p0, LayeredSkin.LoadExternalResourceHandler p1, Int32 p2);

        [DllImport(@"flash.dll", EntryPoint = "FPC_RemoveOnLoadExternalResourceHandler", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 RemoveOnLoadExternalResourceHandler(UInt32 p0, Int32 p1);

        [DllImport(@"flash.dll", EntryPoint = "FPC_PutStandardMenu", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 PutStandardMenu(Int32 p0, Int32 p1);

        /// <summary>
        /// Uses out rather than ref, so the caller's p1 needs no initial value. The ref getters in
        /// the FPC region below do pass the caller's current value in.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_GetStandardMenu", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 GetStandardMenu(Int32 p0, out Int32 p1);

        /// <summary>
        /// This and the next two queries take no arguments, so they need no value from the load
        /// functions.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPCIsFlashInstalled", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 IsFlashInstalled();

        [DllImport(@"flash.dll", EntryPoint = "FPCIsTransparentAvailable", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 IsTransparentAvailable();

        /// <summary>
        /// This entry point has no FPC prefix, unlike the others in this library, so the exported
        /// name must match exactly as written.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "GetInstalledFlashVersion", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 GetInstalledFlashVersion();

        /// <summary>
        /// The Int32 result has the same type that SendMessage below takes as its first argument.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_GetAxHWND", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 GetAxHwnd(Int32 p0);
                  
        /// <summary>
        /// These four calls work on the raw IntPtr obtained from the stream functions above. The
        /// marshaler keeps no reference count for an IntPtr, so any reference bookkeeping happens
        /// only through explicit AddRef and Release calls.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_IStream_AddRef", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 StreamAddRef(IntPtr p0);

        [DllImport(@"flash.dll", EntryPoint = "FPC_IStream_Release", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 StreamRelease(IntPtr p0);

        /// <summary>
        /// p1 is a raw pointer whose memory must stay valid during the call. The out UInt32 is
        /// written by the native side and needs no initial value.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_IStream_Write", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 StreamWrite(IntPtr p0, IntPtr p1, Int32 p2, out UInt32 p3);

        [DllImport(@"flash.dll", EntryPoint = "FPC_IStream_SetSize", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 StreamSetSize(IntPtr p0, UInt32 p1);

        /// <summary>
        /// CharSet.Ansi makes the marshaler convert p1 to the system ANSI code page for this call.
        /// Characters outside that code page are replaced before the native side sees them. Every
        /// other string parameter in this class is sent as UTF-16.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_SetContext", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern void SetContext(Int32 p0, string p1);

        /// <summary>
        /// p1 is marshaled according to its declared type, IBindInfoHandler. The Int32 result has
        /// the same type as the second argument of RemoveGetBindInfoHandler.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_AddGetBindInfoHandler", CallingConvention = CallingConvention.StdCall)]
        internal static extern Int32 AddGetBindInfoHandler(UInt32 p0, IBindInfoHandler p1, Int32 p2);

        [DllImport(@"flash.dll", EntryPoint = "FPC_RemoveGetBindInfoHandler", CallingConvention = CallingConvention.StdCall)]
        internal static extern Int32 RemoveGetBindInfoHandler(UInt32 p0, Int32 p1);

        /// <summary>
        /// StopMinimizeMemoryTimer takes an Int32, while StopFpcMinimizeMemoryTimer takes a UInt32.
        /// The two stop calls therefore expect first arguments of different types.
        /// </summary>
        [DllImport(@"flash.dll", EntryPoint = "FPC_StartMinimizeMemoryTimer", CallingConvention = CallingConvention.StdCall)]
        internal static extern Int32 StartMinimizeMemoryTimer(Int32 p0);
                  
        [DllImport(@"flash.dll", EntryPoint = "FPC_StopMinimizeMemoryTimer", CallingConvention = CallingConvention.StdCall)]
        internal static extern void StopMinimizeMemoryTimer(Int32 p0);

        [DllImport(@"flash.dll", EntryPoint = "FPC_StopFPCMinimizeMemoryTimer", CallingConvention = CallingConvention.StdCall)]
        internal static extern void StopFpcMinimizeMemoryTimer(UInt32 p0);
                  
        #endregion DllFunctions

        #region UserDefinedFunctions

        /// <summary>
        /// With no CharSet set, the default Ansi applies and ExactSpelling is off. The runtime
        /// therefore binds the SendMessageA export that user32 provides. All four parameters,
        /// including the window handle and the LPARAM, are declared here as Int32.
        /// </summary>
        [DllImport(@"user32.dll", EntryPoint = "SendMessage")]
        internal extern static Int32 SendMessage(Int32 p0, UInt32 p1, Int32 p2, Int32 p3);

        /// <summary>
        /// Takes a GDI object handle as an Int32. The handle must not be used again after this
        /// call.
        /// </summary>
        [DllImport(@"gdi32.dll", EntryPoint = "DeleteObject")]
        internal extern static Int32 DeleteObject(Int32 p0);

        /// <summary>
        /// Like SendMessage, this binds to the A variant. It writes up to p1 bytes describing the
        /// object into the buffer at p2 and returns the number of bytes stored. When p2 is
        /// IntPtr.Zero, it returns the buffer size needed instead.
        /// </summary>
        [DllImport(@"gdi32.dll", EntryPoint = "GetObject")]
        internal extern static Int32 GetObject(Int32 p0, Int32 p1, IntPtr p2);

        #endregion

        #region FPC methods

        /// <summary>
        /// This region sets no CallingConvention, so the default Winapi applies, which is StdCall
        /// on Windows and matches the explicit declarations above. CharSet.Unicode sends each
        /// String parameter below as a null-terminated UTF-16 pointer. SetZoomRect passes four more
        /// Int32 values after the first.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_SetZoomRect", CharSet = CharSet.Unicode)]
        internal extern static Int32 SetZoomRect(
            Int32 p0,
            Int32 p1,
            Int32 p2,
            Int32 p3,
            Int32 p4
            );

        [DllImport("flash.dll", EntryPoint = "FPC_Zoom", CharSet = CharSet.Unicode)]
        internal extern static Int32 Zoom(
            Int32 p0,
            Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_Pan", CharSet = CharSet.Unicode)]
        internal extern static Int32 Pan(
            Int32 p0,
            Int32 p1,
            Int32 p2,
            Int32 p3
            );

        /// <summary>
        /// Play, Stop, Back, Forward, Rewind and StopPlay each take only the first Int32 and return
        /// an Int32.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_Play", CharSet = CharSet.Unicode)]
        internal extern static Int32 Play(
            Int32 p0
            );

        [DllImport("flash.dll", EntryPoint = "FPC_Stop", CharSet = CharSet.Unicode)]
        internal extern static Int32 Stop(
            Int32 p0
            );

        [DllImport("flash.dll", EntryPoint = "FPC_Back", CharSet = CharSet.Unicode)]
        internal extern static Int32 Back(
            Int32 p0
            );

        [DllImport("flash.dll", EntryPoint = "FPC_Forward", CharSet = CharSet.Unicode)]
        internal extern static Int32 Forward(
            Int32 p0
            );

        [DllImport("flash.dll", EntryPoint = "FPC_Rewind", CharSet = CharSet.Unicode)]
        internal extern static Int32 Rewind(
            Int32 p0
            );

        [DllImport("flash.dll", EntryPoint = "FPC_StopPlay", CharSet = CharSet.Unicode)]
        internal extern static Int32 StopPlay(
            Int32 p0
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GotoFrame", CharSet = CharSet.Unicode)]
        internal extern static Int32 GotoFrame(
            Int32 p0,
            Int32 p1
            );

        /// <summary>
        /// The result arrives through the ref Int32, separate from the Int32 return value. The
        /// caller passes an initialised variable, and the native side may overwrite it. IsPlaying,
        /// PercentLoaded and the other ref getters below follow the same pattern.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_CurrentFrame", CharSet = CharSet.Unicode)]
        internal extern static Int32 CurrentFrame(
            Int32 p0,
            ref Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_IsPlaying", CharSet = CharSet.Unicode)]
        internal extern static Int32 IsPlaying(
            Int32 p0,
            ref Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PercentLoaded", CharSet = CharSet.Unicode)]
        internal extern static Int32 PercentLoaded(
            Int32 p0,
            ref Int32 p1
            );

        /// <summary>
        /// Adds an Int32 input argument before the ref result, unlike the single-argument getters
        /// above.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_FrameLoaded", CharSet = CharSet.Unicode)]
        internal extern static Int32 FrameLoaded(
            Int32 p0,
            Int32 p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_FlashVersion", CharSet = CharSet.Unicode)]
        internal extern static Int32 FlashVersion(
            Int32 p0,
            ref Int32 p1
            );

        /// <summary>
        /// p2 is marshaled as UTF-16 only for the duration of the call. A null string reference is
        /// passed as a null pointer.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_LoadMovie", CharSet = CharSet.Unicode)]
        internal extern static Int32 LoadMovie(
            Int32 p0,
            Int32 p1,
            String p2
            );

        /// <summary>
        /// Each T-prefixed call takes a String as its second argument, sent as UTF-16 like every
        /// string in this region.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_TGotoFrame", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetGotoFrame(
            Int32 p0,
            String p1,
            Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_TGotoLabel", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetGotoLabel(
            Int32 p0,
            String p1,
            String p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_TCurrentFrame", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetCurrentFrame(
            Int32 p0,
            String p1,
            ref Int32 p2
            );

        /// <summary>
        /// The text result is not marshaled. The caller supplies a buffer pointer in p2, allocated
        /// and freed on the managed side (for example with Marshal.AllocHGlobal), along with an
        /// Int32 passed by ref in p3 that the native side may update. GetVariable,
        /// TargetGetProperty and every Get...W call below use this same buffer and ref pattern.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_TCurrentLabelW", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetCurrentLabel(
            Int32 p0,
            String p1,
            IntPtr p2,
            ref Int32 p3
            );

        [DllImport("flash.dll", EntryPoint = "FPC_TPlay", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetPlay(
            Int32 p0,
            String p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_TStopPlay", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetStopPlay(
            Int32 p0,
            String p1
            );

        /// <summary>
        /// Both the name and the value are sent as UTF-16 strings. Nothing here converts a number
        /// to text, so the caller does any conversion.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_SetVariable", CharSet = CharSet.Unicode)]
        internal extern static Int32 SetVariable(
            Int32 p0,
            String p1,
            String p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetVariableW", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetVariable(
            Int32 p0,
            String p1,
            IntPtr p2,
            ref Int32 p3
            );

        [DllImport("flash.dll", EntryPoint = "FPC_TSetProperty", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetSetProperty(
            Int32 p0,
            String p1,
            Int32 p2,
            String p3
            );

        [DllImport("flash.dll", EntryPoint = "FPC_TGetPropertyW", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetGetProperty(
            Int32 p0,
            String p1,
            Int32 p2,
            IntPtr p3,
            ref Int32 p4
            );

        [DllImport("flash.dll", EntryPoint = "FPC_TCallFrame", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetCallFrame(
            Int32 p0,
            String p1,
            Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_TCallLabel", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetCallLabel(
            Int32 p0,
            String p1,
            String p2
            );

        /// <summary>
        /// Works like TargetSetProperty but passes p3 as a double by value instead of a String.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_TSetPropertyNum", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetSetPropertyNum(
            Int32 p0,
            String p1,
            Int32 p2,
            double p3
            );

        /// <summary>
        /// This and TargetGetPropertyAsNumber have identical signatures but different entry points.
        /// Swapping one for the other still compiles, and the difference shows only at run time.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_TGetPropertyNum", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetGetPropertyNum(
            Int32 p0,
            String p1,
            Int32 p2,
            ref double p3
            );

        [DllImport("flash.dll", EntryPoint = "FPC_TGetPropertyAsNumber", CharSet = CharSet.Unicode)]
        internal extern static Int32 TargetGetPropertyAsNumber(
            Int32 p0,
            String p1,
            Int32 p2,
            ref double p3
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetReadyState", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetReadyState(
            Int32 p0,
            ref Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetTotalFrames", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetTotalFrames(
            Int32 p0,
            ref Int32 p1
            );

        /// <summary>
        /// From here each Put call takes the new value as an Int32 by value, and the matching Get
        /// reads it back through a ref Int32. Nothing in this class checks ranges, so any Int32
        /// reaches the native side unchanged.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_PutPlaying", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutPlaying(
            Int32 p0,
            Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetPlaying", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetPlaying(
            Int32 p0,
            ref Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutQuality", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutQuality(
            Int32 p0,
            Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetQuality", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetQuality(
            Int32 p0,
            ref Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutScaleMode", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutScaleMode(
            Int32 p0,
            Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetScaleMode", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetScaleMode(
            Int32 p0,
            ref Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutAlignMode", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutAlignMode(
            Int32 p0,
            Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetAlignMode", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetAlignMode(
            Int32 p0,
            ref Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutBackgroundColor", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutBackgroundColor(
            Int32 p0,
            Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetBackgroundColor", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetBackgroundColor(
            Int32 p0,
            ref Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutLoop", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutLoop(
            Int32 p0,
            Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetLoop", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetLoop(
            Int32 p0,
            ref Int32 p1
            );

        /// <summary>
        /// Reads the movie setting back through the caller-supplied buffer and ref Int32 pattern.
        /// PutMovie below sends it as a UTF-16 String.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_GetMovieW", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetMovie(
            Int32 p0,
            IntPtr p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutMovieW", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutMovie(
            Int32 p0,
            String p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutFrameNum", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutFrameNum(
            Int32 p0,
            Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetFrameNum", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetFrameNum(
            Int32 p0,
            ref Int32 p1
            );

        /// <summary>
        /// Each string-valued property from here is a pair. The Get call fills a caller-owned
        /// IntPtr buffer, and the Put call takes a String that the marshaler converts only for that
        /// call.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_GetWModeW", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetWMode(
            Int32 p0,
            IntPtr p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutWModeW", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutWMode(
            Int32 p0,
            String p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetSAlignW", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetSAlign(
            Int32 p0,
            IntPtr p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutSAlignW", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutSAlign(
            Int32 p0,
            String p1
            );
        
        [DllImport("flash.dll", EntryPoint = "FPC_PutMenu", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutMenu(
            Int32 p0,
            Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetMenu", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetMenu(
            Int32 p0,
            ref Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetBaseW", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetBase(
            Int32 p0,
            IntPtr p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutBaseW", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutBase(
            Int32 p0,
            String p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetScaleW", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetScale(
            Int32 p0,
            IntPtr p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutScaleW", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutScale(
            Int32 p0,
            String p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutDeviceFont", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutDeviceFont(
            Int32 p0,
            Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetDeviceFont", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetDeviceFont(
            Int32 p0,
            ref Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutEmbedMovie", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutEmbedMovie(
            Int32 p0,
            Int32 p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetEmbedMovie", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetEmbedMovie(
            Int32 p0,
            ref Int32 p1
            );

        /// <summary>
        /// This pair uses string entry points, separate from the Int32-based PutBackgroundColor and
        /// GetBackgroundColor above. Each pair calls its own native export.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_GetBGColorW", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetBgColor(
            Int32 p0,
            IntPtr p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutBGColorW", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutBgColor(
            Int32 p0,
            String p1
            );

        /// <summary>
        /// This pair is likewise separate from the Int32 PutQuality and GetQuality calls, with its
        /// own W-suffixed entry points.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_GetQuality2W", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetQuality2(
            Int32 p0,
            IntPtr p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutQuality2W", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutQuality2(
            Int32 p0,
            String p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetSWRemoteW", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetSwRemote(
            Int32 p0,
            IntPtr p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutSWRemoteW", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutSwRemote(
            Int32 p0,
            String p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetStackingW", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetStacking(
            Int32 p0,
            IntPtr p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutStackingW", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutStacking(
            Int32 p0,
            String p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetFlashVarsW", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetFlashVars(
            Int32 p0,
            IntPtr p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutFlashVarsW", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutFlashVars(
            Int32 p0,
            String p1
            );

        [DllImport("flash.dll", EntryPoint = "FPC_GetAllowScriptAccessW", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetAllowScriptAccess(
            Int32 p0,
            IntPtr p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutAllowScriptAccessW", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutAllowScriptAccess(
            Int32 p0,
            String p1
            );

        /// <summary>
        /// Uses the same buffer and ref Int32 pattern as the other Get...W calls, so the caller
        /// must allocate enough space and free it afterwards.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_GetMovieDataW", CharSet = CharSet.Unicode)]
        internal extern static Int32 GetMovieData(
            Int32 p0,
            IntPtr p1,
            ref Int32 p2
            );

        [DllImport("flash.dll", EntryPoint = "FPC_PutMovieDataW", CharSet = CharSet.Unicode)]
        internal extern static Int32 PutMovieData(
            Int32 p0,
            String p1
            );

        /// <summary>
        /// No CharSet is given here, which changes nothing because neither of the last two calls
        /// passes a string. Both use the default calling convention like the rest of this region.
        /// </summary>
        [DllImport("flash.dll", EntryPoint = "FPC_IsFullScreenEnabled")]
        internal extern static Int32 IsFullScreenEnabled(
            Int32 p0
            );

        [DllImport("flash.dll", EntryPoint = "FPC_EnableFullScreen")]
        internal extern static Int32 EnableFullScreen(
            Int32 p0,
            Int32 p1
            );

        #endregion
    }
}
