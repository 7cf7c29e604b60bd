/*
 * Declares Module1's state fields and its extern functions, whose bodies are in the native image,
 * and keeps a managed lock object reachable from unmanaged state through a GCHandle stored as a
 * raw pointer. The extern functions take pointers to opaque structs, so a caller passes addresses
 * of native memory or of pinned values, never managed references. The lock helpers form one
 * sequence: AllocLockHandle stores the handle, GetLockObject reads through it, and FreeLockHandle
 * releases it and clears the slot.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// The members of Module1 that its other part uses and the native image holds: its functions, the
/// C runtime's start-up fields, and the state the managed glue keeps. Only the lock object is
/// managed.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// Plain static fields shared by every caller in the process; nothing here synchronises access
    /// to them, so any ordering between threads comes from the callers.
    /// </summary>
    internal static bool reportsLoaded;
    internal static bool perProcessInitialized;
    internal static bool initializationFlag;
    internal static bool nativeInitialized;
    internal static int initializedDomainCount;
    internal static bool nativeRuntimeStarted;
    internal static ulong __exit_list_size;
    /// <summary>
    /// Function pointers to parameterless static methods, typed as pointers into memory that holds
    /// such function pointers, so they can be stepped and dereferenced only in unsafe code.
    /// </summary>
    internal static unsafe delegate*<void>* __onexitbegin_m;
    internal static unsafe delegate*<void>* __onexitend_m;
    /// <summary>
    /// Raw pointer to a native GameWindow; it stays null until assigned, and RenderGameWindow
    /// expects a valid one.
    /// </summary>
    internal static unsafe GameWindow* gameWindow;
    internal static uint __native_dllmain_reason;
    internal static uint __native_vcclrit_reason;
    /// <summary>
    /// The enum's only named value, __uninitialized, is 0, so this field starts in that state
    /// before anything assigns it.
    /// </summary>
    internal static __enative_startup_state __native_startup_state;

    /// <summary>
    /// MethodImplOptions.Unmanaged marks the body as native code in the same image, and PreserveSig
    /// leaves the native return value as it is rather than turning an HRESULT into an exception.
    /// SuppressUnmanagedCodeSecurity skips the security stack walk on each call, and every extern
    /// below uses the same attributes.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void ExitHandler();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _atexit_m(delegate*<void> func);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void _app_exit_callback();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void _exit_callback();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_string* AssignStringNative(std.basic_string* t, std.basic_string* _Right);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RenderGameWindow(GameWindow* t);

    /// <summary>
    /// The DestroyNative overloads are told apart only by their pointer parameter type, so the
    /// struct type of the argument picks the native function that runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyNative(std.gc* t);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ConstructNative(std.gd* _Alval, AppReportInfo* _Pdest, AppReportInfo* _Src);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyNative(std.tr1.gp* t);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyNative(std.gw* t);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IteratorIncrementNative(std.hd* t);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IteratorDecrementNative(std.hd* t);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetupJoystickDevices(JoystickManager* t, HWND__* hWnd, InputDeviceManager* mng);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetupJoystickManager(JoystickManager* t);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetupJoystickEvents(JoystickManager* t, scope.InputEventManagerWindows* eventMng);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyNative(std.bd* t);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyNative(std.bg* t);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyNative(std.hs* t);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyNative(std.hv* t);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyNative(std.tr1.ia* t);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyNative(std.tr1.ib* t);

    /// <summary>
    /// The three iterators and the tag are passed by value, and the empty tag struct carries no
    /// data.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void InsertRangeNative(std.bq* t, std.ay _Where, std.ay _First, std.ay _Last, std.forward_iterator_tag tag);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CopyConstructNative(std.co* t, std.co* _Right);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool HasPerProcess();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool HasNative();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void InitializeDefaultDomainNative();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void InitializeLanguageSupportNative(CrtImplementationDetails.LanguageSupport* t);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void UninitializeDefaultDomainNative();

    /// <summary>
    /// Keeps a handle to the lock object in the lockHandle slot.
    /// </summary>
    internal static unsafe void AllocLockHandle(object value)
    {
        // A normal handle keeps value alive until it is freed; the slot holds one handle, so each
        // call should be matched by FreeLockHandle before the next one.
        lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    /// <summary>
    /// The lock object, or null when none is kept.
    /// </summary>
    internal static unsafe object GetLockObject()
    {
        // A null slot is checked first because GCHandle.FromIntPtr rejects a zero pointer.
        return lockHandle == null ? null : GCHandle.FromIntPtr((nint)lockHandle).Target;
    }

    /// <summary>
    /// Frees the handle to the lock object and clears the slot.
    /// </summary>
    internal static unsafe void FreeLockHandle()
    {
        // Call only while a handle is held: unlike GetLockObject there is no null check, and a
        // zero slot makes FromIntPtr throw.
        GCHandle.FromIntPtr((nint)lockHandle).Free();
        // Clearing the slot makes later GetLockObject calls return null instead of reading through
        // a freed handle.
        lockHandle = null;
    }
}
