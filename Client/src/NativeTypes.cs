// The native side that Module1 and the interop classes were cut from: the Windows, COM,
// Direct3D and XInput types, the C++ library's, the C++/CLI start-up support's, the streaming
// library's (scope) and the client's own native classes. They live in the native image, so here
// they are opaque: declared only so that the managed half compiles, with the few members the
// managed code calls.
using System;

/// <summary>
/// Memberless structs can only be pointed at; C# gives each one a size of 1, so sizeof and pointer
/// arithmetic on them say nothing about the native layout.
/// </summary>
internal struct HWND__ { }
internal struct HINSTANCE__ { }
internal struct HMENU__ { }
internal struct HICON__ { }
internal struct HMONITOR__ { }
internal struct HKEY__ { }
internal struct tagMSG { }
internal struct tagRECT { }
internal struct tagWNDCLASSEXW { }
internal struct tagMONITORINFO { }
internal struct timecaps_tag { }
internal struct _GUID { }
internal struct IUnknown { }
internal struct IMMDevice { }
internal struct IDirectSound8 { }
internal struct IDirect3D9Ex { }
internal struct IDirect3DDevice9 { }
internal struct IDirect3DSurface9 { }
internal struct _XINPUT_STATE { }
internal struct DIDEVICEOBJECTDATA { }
internal struct _RTL_CRITICAL_SECTION { }
internal struct _EXCEPTION_POINTERS { }
internal struct _s__ThrowInfo { }
internal struct _ldiv_t { }
internal struct AppConfig { }
internal struct AppWindowConfig { }
internal struct AppReportInfo { }
internal struct AppStatsReporterOptions { }
internal struct IAppStatsReporter { }
internal struct ArgumentParser { }
internal struct ClientEnvironmentInfo { }
internal struct ConnectionResultParameter { }
internal struct GameServerConnector { }
internal struct GameServerConnectorAsyncContext { }
internal struct GameWindow { }
internal struct NegotiationWindow { }
internal struct WebServiceConnector { }
internal struct VideoQualityController { }
internal struct VideoQualityInfo { }
internal struct VideoQualityParams { }
internal struct AudioQualityController { }
internal struct AudioQualityInfo { }
internal struct AudioQualityParams { }
internal struct InputDeviceManager { }
internal struct IJoystickDevice { }
internal struct JoystickManager { }
internal struct JoystickDeviceXInput { }
internal struct XInputChecker { }
internal struct RenderInteropHandle { }
internal struct NegoInteropHandle { }
internal struct StringHandle { }

/// <summary>
/// With no members, a value of these enums can only come from a cast or from default, which is 0.
/// </summary>
internal enum VideoRateControlLevel { }
internal enum AudioRateControlLevel { }
/// <summary>
/// __uninitialized is 0, so a zeroed or default value of this enum reads as uninitialized.
/// </summary>
internal enum __enative_startup_state { __uninitialized }

internal struct NegotiationHelper
{
    internal enum ErrorReason { }
}

internal struct AppWindowBase
{
    /// <summary>
    /// NotHandled is 0 and Handled is 1, so default(WindowMessageResult) is NotHandled.
    /// </summary>
    internal enum WindowMessageResult { NotHandled, Handled }

    /// <summary>
    /// Hands a message of this window to Module1.HandleAppWindowMessage.
    /// </summary>
    internal unsafe WindowMessageResult WndProc(HWND__* hWnd, uint msg, ulong wParam, long lParam)
    {
        // Because this is a struct, fixed pins the variable the method was called on, and the
        // pointer stays valid only inside this block; HandleAppWindowMessage must not keep it
        // after it returns.
        fixed (AppWindowBase* t = &this)
        {
            // wParam and lParam arrive as 64-bit values and are passed on unchanged.
            return Module1.HandleAppWindowMessage(t, hWnd, msg, wParam, lParam);
        }
    }
}

namespace scope
{
    /// <summary>
    /// Opaque structs that, like those above, can only be used through pointers to native memory.
    /// </summary>
    internal struct AudioClient { }
    internal struct AudioDirectSoundDevice { }
    internal struct AudioDirectSoundPlayer { }
    internal struct AudioFlowHandlingRegulationParameter { }
    internal struct AudioPlayer { }
    internal struct AudioStatusInformation { }
    internal struct AudioWasapiDevice { }
    internal struct AudioWasapiPlayer { }
    internal struct ConnectionSetupParameterEx { }
    internal struct D3D9Surface { }
    internal struct DateTime { }
    internal struct DecoderCaps { }
    internal struct ErrorCode { }
    internal struct FileWriter { }
    internal struct GamepadInfo { }
    internal struct InputClientCfg { }
    internal struct InputEventManagerBase { }
    internal struct InputEventManagerWindows { }
    internal struct Mutex { }
    internal struct NegotiationInputParameter { }
    internal struct NegotiationOutputParameter { }
    internal struct NegotiationResult { }
    internal struct Tick { }
    internal struct Timer { }
    internal struct VideoClient { }
    internal struct VideoClientCfg { }
    internal struct VideoDecoderFactory { }
    internal struct VideoDecoderInitResource { }
    internal struct VideoProfiler { }
    internal struct VideoRenderRegion { }
    internal struct WebServiceAccessor { }
    internal enum IP_ADDRESS_TYPE { }

    internal struct AudioDecoderBuilder
    {
        internal enum E_Codec { }
    }
}

namespace std
{
    /// <summary>
    /// Opaque in the same way; the short names are kept as they stand, because extern signatures
    /// such as DestroyNative's overloads use them to tell calls apart.
    /// </summary>
    internal struct _Bool_struct { }
    internal struct _Container_base0 { }
    internal struct ao { }
    internal struct ax { }
    internal struct ay { }
    internal struct basic_string { }
    internal struct bc { }
    internal struct bd { }
    internal struct bg { }
    internal struct bm { }
    internal struct bn { }
    internal struct bp { }
    internal struct bq { }
    internal struct bx { }
    internal struct bz { }
    internal struct ca { }
    internal struct cb { }
    internal struct cd { }
    internal struct cf { }
    internal struct cn { }
    internal struct co { }
    internal struct exception { }
    internal struct gc { }
    internal struct gd { }
    internal struct gt { }
    internal struct less { }
    internal struct gv { }
    internal struct gw { }
    internal struct gy { }
    internal struct hc { }
    internal struct hd { }
    internal struct hs { }
    internal struct hv { }
    internal struct ih { }
    internal struct ii { }
    internal struct ij { }
    internal struct ik { }
    internal struct il { }
    internal struct io { }
    /// <summary>
    /// An empty tag type: its only role is to pick an overload, as in InsertRangeNative.
    /// </summary>
    internal struct forward_iterator_tag { }

    internal struct bidirectional_iterator_tag
    {
        /// <summary>
        /// Lets a bidirectional tag be passed wherever a forward tag is expected; the conversion
        /// carries no data and always yields a new, empty forward tag.
        /// </summary>
        public static implicit operator forward_iterator_tag(bidirectional_iterator_tag tag)
        {
            return new forward_iterator_tag();
        }
    }

    internal struct cc
    {
        /// <summary>
        /// Each nested _Node type is separate from the others, so pointers to cc._Node, ce._Node
        /// and ha._Node cannot be mixed.
        /// </summary>
        internal struct _Node { }
    }

    internal struct ce
    {
        internal struct _Node { }
    }

    internal struct ha
    {
        internal struct _Node { }
    }
}

namespace std.tr1
{
    /// <summary>
    /// Opaque like the std types; the namespace keeps these apart from any std type of the same
    /// name.
    /// </summary>
    internal struct go { }
    internal struct gp { }
    internal struct hq { }
    internal struct hr { }
    internal struct ht { }
    internal struct hu { }
    internal struct ia { }
    internal struct ib { }
}

namespace CrtImplementationDetails
{
    /// <summary>
    /// Passed to InitializeLanguageSupportNative only by pointer.
    /// </summary>
    internal struct LanguageSupport { }

    internal struct Progress
    {
        internal enum State { }
    }

    /// <summary>
    /// An empty class, used only as a type.
    /// </summary>
    internal class ThisModule { }

    /// <summary>
    /// Both constructors pass straight to Exception; the second keeps the cause in InnerException.
    /// </summary>
    internal class ModuleLoadException : Exception
    {
        internal ModuleLoadException(string message) : base(message) { }

        internal ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Thrown when cleaning up after a failed load fails too; it keeps both failures.
    /// </summary>
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// The failure raised while cleaning up, while InnerException keeps the failure that
        /// started the cleanup.
        /// </summary>
        internal Exception NestedException { get; }

        internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }
    }

    internal class ModuleUninitializer
    {
        /// <summary>
        /// Created once, when the class is first initialised, so every caller shares this one
        /// instance.
        /// </summary>
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        /// <summary>
        /// Runs the handler when the application domain unloads.
        /// </summary>
        internal void AddHandler(EventHandler handler)
        {
            // Handlers are only added, never removed here; adding the same handler twice makes it
            // run twice when the domain unloads.
            AppDomain.CurrentDomain.DomainUnload += handler;
        }
    }
}
