/*
 * Binds the client's managed code to native code: extern declarations for Win32, COM, graphics,
 * audio, input, C runtime and in-module routines; pointer-based wrappers that stand in for native
 * methods; bridges into ClientPresentations; and the module's load and unload bookkeeping. Status
 * results sit in scope.ErrorCode storage: the stub wrappers write 0 to its first int, and a set
 * sign bit means failure. Several native structs keep a GCHandle in their first pointer slot,
 * which must be allocated before it is set or read. Start-up counts domains in
 * initializedDomainCount; unload or a failed start runs the exit callbacks and calls
 * UninitializeDefaultDomainNative once that count reaches zero.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    #region  フィールド宣言
    /// <summary>
    /// FixedAddressValueType keeps this static at one address for its whole lifetime, so a raw
    /// pointer to it stays valid. ResetVtablesState is the only code here that writes it, and it
    /// writes 0.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State vtablesState;

    /// <summary>
    /// Set back to false by ResetEnteredFlag. Like the other fields in this region, it is pinned at
    /// a fixed address so its location does not move.
    /// </summary>
    [FixedAddressValueType]
    internal static bool enteredFlag;

    /// <summary>
    /// Written only by ResetNativeState, which stores 0.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State nativeState;

    /// <summary>
    /// Written only by ResetPerProcessState, which stores 0.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State perProcessState;

    /// <summary>
    /// Guard for OnDomainUnload. The first caller swaps it from 0 to 1 with Interlocked.Exchange
    /// and runs the teardown; any later caller sees 1 and does nothing. ResetUnloadStarted puts it
    /// back to 0, which lets teardown run again.
    /// </summary>
    [FixedAddressValueType]
    internal static int unloadStarted;

    /// <summary>
    /// OnDomainUnload does nothing while this is 0. In this class it is only ever cleared, by
    /// ResetUnloadRegistration.
    /// </summary>
    [FixedAddressValueType]
    internal static int registeredForUnload;

    /// <summary>
    /// Written only by ResetPerAppDomainState, which stores 0.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State perAppDomainState;

    /// <summary>
    /// Capacity of the per-domain exit list, counted in entries. _initatexit_app_domain sets it to
    /// 32 to match the 256 bytes it allocates.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    /// <summary>
    /// Start of the per-domain exit list, stored in EncodePointer form. It has to pass through
    /// DecodePointer before it is dereferenced.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// End of the per-domain exit list, also encoded. _initatexit_app_domain sets it equal to the
    /// start, which marks the list as empty.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Number of outstanding AddLockReference calls. AddLockReference resets it to 0 whenever it
    /// creates a new lock object, and ReleaseLockReference calls FreeLockHandle when it drops back
    /// to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockRefCount;

    /// <summary>
    /// Raw GCHandle pointer for the lock object, or null while no handle is stored. GetLockHandle
    /// turns it back into a GCHandle, and SetLockObject clears it before AllocLockHandle runs.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* lockHandle;
    #endregion

    /// <summary>
    /// The window-destroy message code. HandleNegotiationWindowMessage compares incoming messages
    /// against it to decide when to post the quit message.
    /// </summary>
    private const uint WM_DESTROY = 0x0002;

    /// <summary>
    /// Reverses EncodePointer. Anything read from the encoded exit-list fields must go through this
    /// call before it is used as an address.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DecodePointer(void* Ptr);


    /// <summary>
    /// Returns the encoded form of a null pointer. An encoded slot that points nowhere therefore
    /// holds this value, so such a slot has to be compared against it rather than against plain
    /// null.
    /// </summary>
    [DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public static extern unsafe void* _encoded_null();
    

    /// <summary>
    /// Encodes a pointer value for the current process. _initatexit_m and _initatexit_app_domain
    /// store their exit-list pointers only in this form.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* EncodePointer(void* Ptr);
    
    #region Native imports

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), STAThread, SuppressUnmanagedCodeSecurity]
    internal static extern uint WinMainCRTStartup();

    /// <summary>
    /// From here on, the externs mirror native signatures with raw pointers. Where a method acts on
    /// an object, p0 is that object's address; where it reports a status, it takes a
    /// scope.ErrorCode* slot and returns a scope.ErrorCode*.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ContainerOrphanAll(std._Container_base0* p0);

    /// <summary>
    /// Takes a size and returns an untyped block. The one-argument delete declared below is what
    /// the Deallocate and DeleteStoredPointer wrappers hand their blocks to.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(ulong p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DestroyWindow(HWND__* p0);

    /// <summary>
    /// These C runtime C++ exception helpers work on the runtime's own exception records, passed
    /// here as untyped pointers. They are __CxxQueryExceptionSize, __CxxDetectRethrow,
    /// __CxxRegisterExceptionObject, __CxxUnregisterExceptionObject, __CxxExceptionFilter and
    /// _CxxThrowException.
    /// </summary>
    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void PostQuitMessage(int p0);

    /// <summary>
    /// Returns an untyped handle whose kind is chosen by p2. The caller casts it to the matching
    /// handle type, for example HICON__* for DestroyIcon or DestroyCursor.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LoadImageW(HINSTANCE__* p0, char* p1, uint p2, int p3, int p4, uint p5);

    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// Routes mouse input to the given window and returns the window that held capture before.
    /// ReleaseCapture below ends the capture.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* SetCapture(HWND__* p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int UnregisterClassW(char* p0, HINSTANCE__* p1);

    /// <summary>
    /// Returns the quotient and the remainder of p0 divided by p1 together in one _ldiv_t. For
    /// example, ldiv(7, 2) gives quotient 3 and remainder 1.
    /// </summary>
    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern _ldiv_t ldiv(int p0, int p1);

    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    /// <summary>
    /// TranslateMessage, PeekMessageW and DispatchMessageW make up a message pump over a tagMSG.
    /// PeekMessageW returns nonzero only when it placed a message in that tagMSG, and only then
    /// should the message be translated and dispatched.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int TranslateMessage(tagMSG* p0);

    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReleaseMemory(void* p0);

    /// <summary>
    /// Returns the class atom, or 0 on failure. Because SetLastError is true, the reason for a
    /// failure can then be read as the last Win32 error. UnregisterClassW takes the same class name
    /// and instance to undo the registration.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ushort RegisterClassExW(tagWNDCLASSEXW* p0);

    /// <summary>
    /// Enables touch messages for the window. UnregisterTouchWindow reverses it for the same
    /// handle.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegisterTouchWindow(HWND__* p0, uint p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PeekMessageW(tagMSG* p0, HWND__* p1, uint p2, uint p3, uint p4);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DestroyCursor(HICON__* p0);

    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int UnregisterTouchWindow(HWND__* p0);

    /// <summary>
    /// Parameters follow the Win32 order: extended style, class name, title, style, x, y, width,
    /// height, parent, menu, instance and creation parameter. It returns null on failure, with the
    /// reason available as the last error.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* CreateWindowExW(uint p0, char* p1, char* p2, uint p3, int p4, int p5, int p6, int p7, HWND__* p8, HMENU__* p9, HINSTANCE__* p10, void* p11);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern int ReleaseCapture();

    /// <summary>
    /// Copies p2 bytes from p1 to p0 and gives correct results even when the two ranges overlap. It
    /// returns p0.
    /// </summary>
    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

    /// <summary>
    /// Grows the client rectangle p0 in place into the full window rectangle for style p1. Pass a
    /// nonzero p2 when the window has a menu.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int AdjustWindowRect(tagRECT* p0, uint p1, int p2);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DestroyIcon(HICON__* p0);

    /// <summary>
    /// Returns a shared stock GDI object chosen by p0. Stock objects are owned by the system and
    /// are not deleted by the caller.
    /// </summary>
    [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetStockObject(int p0);

    /// <summary>
    /// RaiseOutOfRange, RaiseLengthError and RaiseInvalidArgument each take only a null-terminated
    /// message string.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseOutOfRange(sbyte* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseLengthError(sbyte* p0);

    /// <summary>
    /// Two overloads: one takes another exception object as its source, and the other takes the
    /// address of a C string pointer. DestroyException accepts an object made by either overload.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ConstructException(std.exception* p0, std.exception* p1);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ConstructException(std.exception* p0, sbyte** p1);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyException(std.exception* p0);

    /// <summary>
    /// Default window procedure. wParam is a 64-bit unsigned value and lParam and the result are
    /// 64-bit signed values, matching pointer-sized message arguments.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long DefWindowProcW(HWND__* p0, uint p1, ulong p2, long p3);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long DispatchMessageW(tagMSG* p0);

    /// <summary>
    /// The WASAPI device chain, read from the signatures: ConstructWasapiDevice takes and returns
    /// device storage, InitializeWasapiDevice adds an ErrorCode slot and an int, and
    /// GetWasapiMMDevice yields the IMMDevice* that ConstructWasapiPlayer takes as p1.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.AudioWasapiDevice* ConstructWasapiDevice(scope.AudioWasapiDevice* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* InitializeWasapiDevice(scope.AudioWasapiDevice* p0, scope.ErrorCode* p1, int p2);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyWasapiDevice(scope.AudioWasapiDevice* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe IMMDevice* GetWasapiMMDevice(scope.AudioWasapiDevice* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.AudioDirectSoundDevice* ConstructDirectSoundDevice(scope.AudioDirectSoundDevice* p0);

    /// <summary>
    /// The DirectSound device takes a window handle and three ints to initialize. GetDirectSound
    /// yields the IDirectSound8* that ConstructDirectSoundPlayer takes as p1.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* InitializeDirectSoundDevice(scope.AudioDirectSoundDevice* p0, scope.ErrorCode* p1, HWND__* p2, int p3, int p4, int p5);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyDirectSoundDevice(scope.AudioDirectSoundDevice* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe IDirectSound8* GetDirectSound(scope.AudioDirectSoundDevice* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.AudioClient* ConstructAudioClient(scope.AudioClient* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyAudioClient(scope.AudioClient* p0);

    /// <summary>
    /// Takes the client, an ErrorCode slot, a host string, two ints, two byte buffers, a uint and
    /// the address family as a scope.IP_ADDRESS_TYPE.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* ConnectAudioClient(scope.AudioClient* p0, scope.ErrorCode* p1, sbyte* p2, int p3, int p4, byte* p5, byte* p6, uint p7, scope.IP_ADDRESS_TYPE p8);

    /// <summary>
    /// p4 is marshalled as a single byte, as the U1 attribute requires. p10 points to the
    /// flow-regulation parameter block, and p2 is the player that the audio goes to.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* StartAudioClient(scope.AudioClient* p0, scope.ErrorCode* p1, scope.AudioPlayer* p2, int p3, [MarshalAs(UnmanagedType.U1)] bool p4, scope.AudioDecoderBuilder.E_Codec p5, int p6, int p7, int p8, int p9, scope.AudioFlowHandlingRegulationParameter* p10);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StopAudioClient(scope.AudioClient* p0);

    /// <summary>
    /// Fills a caller-owned AudioStatusInformation. SetAudioQualityInfo takes that same structure
    /// type as its source.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void GetAudioClientStatus(scope.AudioClient* p0, scope.AudioStatusInformation* p1);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* DisconnectAudioClient(scope.AudioClient* p0, scope.ErrorCode* p1);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.AudioWasapiPlayer* ConstructWasapiPlayer(scope.AudioWasapiPlayer* p0, IMMDevice* p1, int p2);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.AudioDirectSoundPlayer* ConstructDirectSoundPlayer(scope.AudioDirectSoundPlayer* p0, IDirectSound8* p1, int p2, int p3, int p4, uint p5, int p6);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WriteNativeLog(uint p0, sbyte* p1, sbyte* p2);

    /// <summary>
    /// LockMutex and UnlockMutex each take the mutex and an ErrorCode slot. The mutex itself is
    /// built and torn down through ConstructMutex, InitializeMutex, FinalizeMutex and DestroyMutex
    /// below.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* LockMutex(scope.Mutex* p0, scope.ErrorCode* p1);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* UnlockMutex(scope.Mutex* p0, scope.ErrorCode* p1);

    /// <summary>
    /// ConstructTick fills caller storage. GetTimerTick writes a Tick into p1 and returns a Tick
    /// pointer, while the two Elapsed getters return doubles in seconds and milliseconds.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ConstructTick(scope.Tick* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.Timer* ConstructTimer(scope.Timer* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyTimer(scope.Timer* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StartTimer(scope.Timer* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe double GetTimerElapsedSeconds(scope.Timer* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe double GetTimerElapsedMilliseconds(scope.Timer* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.Tick* GetTimerTick(scope.Timer* p0, scope.Tick* p1);

    /// <summary>
    /// Declared with MethodImplOptions.Unmanaged and no DllImport, so it is bound to an unmanaged
    /// method inside this module rather than to a DLL export. The same holds for each extern below
    /// that carries only MethodImpl.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ApplyVideoQualityParams(scope.VideoClient* p0, VideoRateControlLevel p1, VideoQualityParams* p2, int p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ApplyAudioQualityParams(scope.AudioClient* p0, AudioRateControlLevel p1, AudioQualityParams* p2, int p3);

    /// <summary>
    /// The audio quality controller, read from the signatures: Construct and Destroy manage
    /// storage, Initialize takes a starting AudioRateControlLevel, Update takes an
    /// AudioQualityInfo, and the level can be set or read afterwards.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AudioQualityController* ConstructAudioQualityController(AudioQualityController* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyAudioQualityController(AudioQualityController* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* InitializeAudioQualityController(AudioQualityController* p0, scope.ErrorCode* p1, AudioRateControlLevel p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ResetAudioQualityController(AudioQualityController* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void UpdateAudioQualityController(AudioQualityController* p0, AudioQualityInfo* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetAudioRateControlLevel(AudioQualityController* p0, AudioRateControlLevel p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void UpdateAudioRateControl(AudioQualityController* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AudioRateControlLevel GetAudioRateControlLevel(AudioQualityController* p0);

    /// <summary>
    /// Returns a double computed from the connector whose address is passed in p0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe double GetConnectorElapsedTime(GameServerConnector* p0);

    /// <summary>
    /// Writes the new reporter pointer through p1. It takes a name string and options built with
    /// ConstructStatsReporterOptions and SetStatsReporterOption, which destroy through
    /// DestroyStatsReporterOptions.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* CreateAppStatsReporter(scope.ErrorCode* p0, IAppStatsReporter** p1, std.basic_string* p2, AppStatsReporterOptions* p3);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetWindowRect(HWND__* p0, tagRECT* p1);

    /// <summary>
    /// The video counterpart of the audio controller, with GetVideoQualityScore and
    /// IsVideoQualityStable added.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe VideoQualityController* ConstructVideoQualityController(VideoQualityController* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyVideoQualityController(VideoQualityController* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* InitializeVideoQualityController(VideoQualityController* p0, scope.ErrorCode* p1, VideoRateControlLevel p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ResetVideoQualityController(VideoQualityController* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void UpdateVideoQualityController(VideoQualityController* p0, VideoQualityInfo* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetVideoRateControlLevel(VideoQualityController* p0, VideoRateControlLevel p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void UpdateVideoRateControl(VideoQualityController* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe VideoRateControlLevel GetVideoRateControlLevel(VideoQualityController* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe double GetVideoQualityScore(VideoQualityController* p0);

    /// <summary>
    /// The U1 marshalling reads a single byte as the boolean result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IsVideoQualityStable(VideoQualityController* p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* FindWindowW(char* p0, char* p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetClientRect(HWND__* p0, tagRECT* p1);

    /// <summary>
    /// ConstructAudioQualityInfo and SetAudioQualityInfo build the info record that
    /// UpdateAudioQualityController takes. The video pair below fills its record from a
    /// scope.VideoProfiler instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AudioQualityInfo* ConstructAudioQualityInfo(AudioQualityInfo* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetAudioQualityInfo(AudioQualityInfo* p0, scope.AudioStatusInformation* p1);

    /// <summary>
    /// p1 is the field index. SetWindowLongW returns the previous 32-bit value, so a caller can
    /// restore it later.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetWindowLongW(HWND__* p0, int p1);

    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    /// <summary>
    /// p1 chooses which monitor to return when the window lies on none. GetMonitorInfoW needs the
    /// size field of its tagMONITORINFO set before the call.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HMONITOR__* MonitorFromWindow(HWND__* p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe VideoQualityInfo* ConstructVideoQualityInfo(VideoQualityInfo* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetVideoQualityInfo(VideoQualityInfo* p0, scope.VideoProfiler* p1);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetWindowLongW(HWND__* p0, int p1, int p2);

    /// <summary>
    /// SetWindowPos and MoveWindow both reposition a window. SetWindowPos can also change the
    /// Z-order through p1 and is controlled by the flags in p6.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetWindowPos(HWND__* p0, HWND__* p1, int p2, int p3, int p4, int p5, uint p6);

    /// <summary>
    /// The async context is passed to ConnectAsync, NegotiateAsync, DisconnectAsync and
    /// CancelAsync, and is polled with IsAsyncCompleted and the getters further down.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe GameServerConnectorAsyncContext* ConstructConnectorAsyncContext(GameServerConnectorAsyncContext* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyConnectorAsyncContext(GameServerConnectorAsyncContext* p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ShowWindow(HWND__* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AppStatsReporterOptions* ConstructStatsReporterOptions(AppStatsReporterOptions* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyStatsReporterOptions(AppStatsReporterOptions* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetStatsReporterOption(AppStatsReporterOptions* p0, std.basic_string* p1, std.basic_string* p2);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetMonitorInfoW(HMONITOR__* p0, tagMONITORINFO* p1);

    /// <summary>
    /// The profiler counters come back as 64-bit unsigned values, and GetProfilerRate as a double.
    /// SetVideoQualityInfo takes the same profiler.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong GetProfilerFrameCount(scope.VideoProfiler* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong GetProfilerDecodedCount(scope.VideoProfiler* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong GetProfilerRenderedCount(scope.VideoProfiler* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong GetProfilerDroppedCount(scope.VideoProfiler* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong GetProfilerErrorCount(scope.VideoProfiler* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe double GetProfilerRate(scope.VideoProfiler* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.Mutex* ConstructMutex(scope.Mutex* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyMutex(scope.Mutex* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* InitializeMutex(scope.Mutex* p0, scope.ErrorCode* p1);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* FinalizeMutex(scope.Mutex* p0, scope.ErrorCode* p1);

    /// <summary>
    /// Takes the window and a null-terminated byte string.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetWindowTitle(HWND__* p0, sbyte* p1);

    /// <summary>
    /// CreateErrorWithMessage, CreateErrorWithDetails, MakeErrorFromHResult, MakeErrorFromMessage
    /// and MakeLastErrorCode all fill the ErrorCode slot p0 from their remaining arguments.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* CreateErrorWithMessage(scope.ErrorCode* p0, std.basic_string* p1, std.basic_string* p2);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.WebServiceAccessor* ConstructWebServiceAccessor(scope.WebServiceAccessor* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyWebServiceAccessor(scope.WebServiceAccessor* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ResetWebServiceAccessor(scope.WebServiceAccessor* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* MakeSuccessCode(scope.ErrorCode* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* MakeFailureCode(scope.ErrorCode* p0);

    /// <summary>
    /// p3 is marshalled as a one-byte boolean.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_string* CombineStrings(std.basic_string* p0, std.basic_string* p1, std.basic_string* p2, [MarshalAs(UnmanagedType.U1)] bool p3);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MoveWindow(HWND__* p0, int p1, int p2, int p3, int p4, int p5);

    /// <summary>
    /// Returns an HRESULT and writes the IDirect3D9Ex* through p1. p0 is the SDK version value the
    /// caller compiles against.
    /// </summary>
    [DllImport("d3d9.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int Direct3DCreate9Ex(uint p0, IDirect3D9Ex** p1);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* MakeErrorFromHResult(scope.ErrorCode* p0, uint p1);

    /// <summary>
    /// The D3D9Surface wrapper is built with ConstructD3D9Surface, given a surface by
    /// AttachD3D9Surface and read back with GetD3D9Surface.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe IDirect3DSurface9* GetD3D9Surface(scope.D3D9Surface* p0);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetRect(tagRECT* p0, int p1, int p2, int p3, int p4);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.D3D9Surface* ConstructD3D9Surface(scope.D3D9Surface* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AttachD3D9Surface(scope.D3D9Surface* p0, IDirect3DSurface9* p1);

    /// <summary>
    /// PostInputPosition, PostInputRegion and PostInputCode take the base event manager.
    /// HandleWindowInputMessage and the other Post methods take the Windows-specific manager.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* PostInputPosition(scope.InputEventManagerBase* p0, scope.ErrorCode* p1, int p2, int p3);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* PostInputRegion(scope.InputEventManagerBase* p0, scope.ErrorCode* p1, int p2, int p3, int p4, int p5);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* PostInputCode(scope.InputEventManagerBase* p0, scope.ErrorCode* p1, uint p2);

    /// <summary>
    /// Receives the full window-message tuple of handle, message, wParam and lParam, with the same
    /// widths as DefWindowProcW.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* HandleWindowInputMessage(scope.InputEventManagerWindows* p0, scope.ErrorCode* p1, HWND__* p2, uint p3, ulong p4, long p5);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* PostInputEvent(scope.InputEventManagerWindows* p0, scope.ErrorCode* p1, uint p2, uint p3);

    /// <summary>
    /// Writes the new manager pointer through p1, built from the InputClientCfg in p2.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* CreateInputEventManager(scope.ErrorCode* p0, scope.InputEventManagerWindows** p1, scope.InputClientCfg* p2);

    /// <summary>
    /// Parameters: module instance, interface version, interface GUID, output pointer and outer
    /// unknown. The outer unknown is null when the object is not aggregated, and an HRESULT is
    /// returned.
    /// </summary>
    [DllImport("dinput8.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DirectInput8Create(HINSTANCE__* p0, uint p1, _GUID* p2, void** p3, IUnknown* p4);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* PostGamepadState(scope.InputEventManagerWindows* p0, scope.ErrorCode* p1, uint p2, scope.GamepadInfo* p3);

    /// <summary>
    /// Returns 0 and fills p1 when a controller is connected at user index p0. Other return values
    /// mean there is no usable state.
    /// </summary>
    [DllImport("xinput1_3.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint XInputGetState(uint p0, _XINPUT_STATE* p1);

    /// <summary>
    /// The handle returned here must be passed to UnregisterDeviceNotification once notifications
    /// are no longer wanted.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* RegisterDeviceNotificationW(void* p0, void* p1, uint p2);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int UnregisterDeviceNotification(void* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* PostJoystickData(scope.InputEventManagerWindows* p0, scope.ErrorCode* p1, uint p2, DIDEVICEOBJECTDATA* p3);

    /// <summary>
    /// Frees a string allocated by SysAllocString. Passing null is allowed.
    /// </summary>
    [DllImport("oleaut32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SysFreeString(char* p0);

    /// <summary>
    /// Every successful CoInitialize on a thread has to be balanced by a CoUninitialize on that
    /// same thread.
    /// </summary>
    [DllImport("ole32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CoInitialize(void* p0);

    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* wcsstr(char* p0, char* p1);

    [DllImport("ole32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void CoUninitialize();

    /// <summary>
    /// CoCreateInstance writes the interface pointer through p4. CoSetProxyBlanket then sets
    /// authentication on a proxy obtained that way.
    /// </summary>
    [DllImport("ole32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CoSetProxyBlanket(IUnknown* p0, uint p1, uint p2, char* p3, uint p4, uint p5, void* p6, uint p7);

    [DllImport("ole32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);

    [DllImport("oleaut32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* SysAllocString(char* p0);

    /// <summary>
    /// Writes a path into p1, which must hold at least the maximum path length. p2 names the
    /// folder, and a nonzero p3 creates the folder if it is missing.
    /// </summary>
    [DllImport("shell32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SHGetSpecialFolderPathW(HWND__* p0, char* p1, int p2, int p3);

    /// <summary>
    /// Result marshalled as a one-byte boolean.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool CheckEnvironment();

    /// <summary>
    /// When called with a null output buffer and a size of 0, it returns the number of bytes
    /// needed, so a caller can size the buffer and call again.
    /// </summary>
    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    /// <summary>
    /// Changes the directory searched for DLLs. A null argument restores the default search order.
    /// </summary>
    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetDllDirectoryW(char* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* MakeErrorFromMessage(scope.ErrorCode* p0, sbyte* p1);

    /// <summary>
    /// Returns an array of wide strings and writes their count to p1. The array is freed with
    /// LocalFree, and SetArguments takes narrow sbyte** strings, so these must be converted first.
    /// </summary>
    [DllImport("shell32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char** CommandLineToArgvW(char* p0, int* p1);

    /// <summary>
    /// The game server connector is initialized from AppConfig and finalized with an ErrorCode slot
    /// before DestroyGameServerConnector.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe GameServerConnector* ConstructGameServerConnector(GameServerConnector* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyGameServerConnector(GameServerConnector* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* InitializeGameServerConnector(GameServerConnector* p0, scope.ErrorCode* p1, AppConfig* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* FinalizeGameServerConnector(GameServerConnector* p0, scope.ErrorCode* p1);

    /// <summary>
    /// AppStatsSystemInitialize and AppStatsSystemFinalize take no arguments and share global
    /// state.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void AppStatsSystemFinalize();

    /// <summary>
    /// The argument parser takes argc and argv through SetArguments, then ParseArguments fills
    /// AppConfig and a std.tr1.hr result. DestroyParseResult releases that result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ArgumentParser* ConstructArgumentParser(ArgumentParser* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyArgumentParser(ArgumentParser* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetArguments(ArgumentParser* p0, int p1, sbyte** p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* ParseArguments(ArgumentParser* p0, scope.ErrorCode* p1, AppConfig* p2, std.tr1.hr* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyParseResult(std.tr1.hr* p0);

    /// <summary>
    /// p1 must be the byte size of the timecaps_tag. A return of 0 means the structure was filled.
    /// </summary>
    [DllImport("winmm.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint timeGetDevCaps(timecaps_tag* p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void AppStatsSystemInitialize();

    /// <summary>
    /// Searches the first p2 bytes of p0 for the byte p1 and returns its address, or null if the
    /// byte is not there.
    /// </summary>
    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memchr(void* p0, int p1, ulong p2);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseInvalidArgument(sbyte* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* MakeDefaultErrorCode(scope.ErrorCode* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* CreateErrorWithDetails(scope.ErrorCode* p0, std.basic_string* p1, std.basic_string* p2, std.basic_string* p3, std.basic_string* p4);

    /// <summary>
    /// Takes an owner window, two null-terminated strings and a flags word, and returns an int.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ShowMessageBox(HWND__* p0, sbyte* p1, sbyte* p2, uint p3);

    /// <summary>
    /// InitializeNativeLog and FinalizeNativeLog take no arguments and bracket the use of
    /// WriteNativeLog.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void InitializeNativeLog();

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void FinalizeNativeLog();

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* MakeLastErrorCode(scope.ErrorCode* p0);

    /// <summary>
    /// Takes a string, an end-pointer slot that receives where parsing stopped, a base and an error
    /// slot.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _Stolx(sbyte* p0, sbyte** p1, int p2, int* p3);

    /// <summary>
    /// The returned pointer is owned by the process and is not freed by the caller.
    /// </summary>
    [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* GetCommandLineW();

    [DllImport("advapi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegCloseKey(HKEY__* p0);

    /// <summary>
    /// RegOpenKeyExA, RegQueryValueExA and RegCloseKey return 0 on success. A key opened here must
    /// be closed with RegCloseKey, and RegQueryValueExA treats p5 as in/out: buffer size in, bytes
    /// written out.
    /// </summary>
    [DllImport("advapi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegOpenKeyExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, HKEY__** p4);

    [DllImport("advapi32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegQueryValueExA(HKEY__* p0, sbyte* p1, uint* p2, uint* p3, byte* p4, uint* p5);

    /// <summary>
    /// The DateTime getters each return one field as a 16-bit unsigned value, after
    /// SetCurrentDateTime has filled the object built by ConstructDateTime.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetCurrentDateTime(scope.DateTime* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ushort GetYear(scope.DateTime* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ushort GetMonth(scope.DateTime* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ushort GetDay(scope.DateTime* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ushort GetHour(scope.DateTime* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ushort GetMinute(scope.DateTime* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ushort GetSecond(scope.DateTime* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.DateTime* ConstructDateTime(scope.DateTime* p0);

    /// <summary>
    /// Each async operation takes the connector, an ErrorCode slot, its own parameter blocks and
    /// the async context that later reports completion.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* ConnectAsync(GameServerConnector* p0, scope.ErrorCode* p1, scope.ConnectionSetupParameterEx* p2, ConnectionResultParameter* p3, GameServerConnectorAsyncContext* p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* NegotiateAsync(GameServerConnector* p0, scope.ErrorCode* p1, scope.NegotiationInputParameter* p2, scope.NegotiationOutputParameter* p3, GameServerConnectorAsyncContext* p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* DisconnectAsync(GameServerConnector* p0, scope.ErrorCode* p1, GameServerConnectorAsyncContext* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* CancelAsync(GameServerConnector* p0, scope.ErrorCode* p1, GameServerConnectorAsyncContext* p2);

    /// <summary>
    /// Takes the ErrorCode by value, not by pointer. It writes the reason through p0, and the
    /// returned bool says whether a reason was found; GetErrorReasonText turns a reason into a
    /// string.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool GetErrorReasonFromCode(NegotiationHelper.ErrorReason* p0, scope.ErrorCode p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool GetErrorReasonFromResult(NegotiationHelper.ErrorReason* p0, scope.NegotiationResult p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_string* GetErrorReasonText(std.basic_string* p0, NegotiationHelper.ErrorReason p1);

    /// <summary>
    /// IsAsyncCompleted, IsAsyncSucceeded, GetAsyncProgress and GetNegotiationResult only read the
    /// context. ResetAsyncContext prepares it for reuse.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IsAsyncCompleted(GameServerConnectorAsyncContext* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IsAsyncSucceeded(GameServerConnectorAsyncContext* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetAsyncProgress(GameServerConnectorAsyncContext* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.NegotiationResult GetNegotiationResult(GameServerConnectorAsyncContext* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ResetAsyncContext(GameServerConnectorAsyncContext* p0);

    /// <summary>
    /// The web service connector logs in and out with the same AppConfig.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe WebServiceConnector* ConstructWebServiceConnector(WebServiceConnector* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyWebServiceConnector(WebServiceConnector* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* LoginWebService(WebServiceConnector* p0, scope.ErrorCode* p1, AppConfig* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* LogoutWebService(WebServiceConnector* p0, scope.ErrorCode* p1, AppConfig* p2);

    /// <summary>
    /// Writes the width and height through p1 and p2. Both must point to valid ints.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* GetScreenResolution(scope.ErrorCode* p0, int* p1, int* p2, uint p3);

    /// <summary>
    /// OpenWebServiceAccessor, CloseWebServiceAccessor, SetWebServiceError and IsWebServiceOpen all
    /// act on the accessor built by ConstructWebServiceAccessor.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* OpenWebServiceAccessor(scope.WebServiceAccessor* p0, scope.ErrorCode* p1);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* CloseWebServiceAccessor(scope.WebServiceAccessor* p0, scope.ErrorCode* p1);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* SetWebServiceError(scope.WebServiceAccessor* p0, scope.ErrorCode* p1, scope.ErrorCode* p2);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IsWebServiceOpen(scope.WebServiceAccessor* p0);

    /// <summary>
    /// Fills the DecoderCaps in p1 using the null-terminated string p2.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* GetDecoderCaps(scope.ErrorCode* p0, scope.DecoderCaps* p1, sbyte* p2);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.VideoProfiler* ConstructVideoProfiler(scope.VideoProfiler* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyVideoProfiler(scope.VideoProfiler* p0);

    /// <summary>
    /// The decoder init resource needs an IDirect3DDevice9 for InitializeDecoderInitResource.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.VideoDecoderInitResource* ConstructDecoderInitResource(scope.VideoDecoderInitResource* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyDecoderInitResource(scope.VideoDecoderInitResource* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* InitializeDecoderInitResource(scope.VideoDecoderInitResource* p0, scope.ErrorCode* p1, IDirect3DDevice9* p2);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.VideoDecoderFactory* GetVideoDecoderFactory();

    /// <summary>
    /// Writes the new client pointer through p1. DecodeVideoFrame, RenderVideoFrame and
    /// PresentVideoFrame each take that client and a Direct3D surface; RenderVideoFrame also takes
    /// a region.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* CreateVideoClient(scope.ErrorCode* p0, scope.VideoClient** p1, scope.VideoClientCfg* p2);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* DecodeVideoFrame(scope.VideoClient* p0, scope.ErrorCode* p1, IDirect3DSurface9* p2);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* RenderVideoFrame(scope.VideoClient* p0, scope.ErrorCode* p1, IDirect3DSurface9* p2, scope.VideoRenderRegion* p3);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.ErrorCode* PresentVideoFrame(scope.VideoClient* p0, scope.ErrorCode* p1, IDirect3DSurface9* p2);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetVideoClientName(scope.VideoClient* p0);

    /// <summary>
    /// ConstructFileWriter and DestroyFileWriter manage caller-provided storage.
    /// </summary>
    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe scope.FileWriter* ConstructFileWriter(scope.FileWriter* p0);

    [DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyFileWriter(scope.FileWriter* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// Ends the process through the C runtime's error path, using the code p0.
    /// </summary>
    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void _amsg_exit(int p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    /// <summary>
    /// Runs the C runtime's exit-time cleanup without ending the process. UninitializeDefaultDomain
    /// calls it only when nativeRuntimeStarted is set.
    /// </summary>
    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// The C++ terminate handler. Control does not come back from it.
    /// </summary>
    [DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    #endregion

    #region Wrapper Methods
    /// <summary>
    /// The two-argument delete takes no action. Construct calls it from its finally block when the
    /// copy did not finish, so an interrupted Construct leaves the memory at _Pdest as it is.
    /// </summary>
    internal static unsafe void delete(void* t, void* x)
    {
        // do nothing.
    }

    /// <summary>
    /// An ErrorCode needs no teardown here, because this class treats it as plain storage whose
    /// first int is the status.
    /// </summary>
    internal static unsafe void Destroy(scope.ErrorCode* t)
    {
        // do nothing.
    }

    /// <summary>
    /// Tests bit 31 of the first int, which is the sign bit. A status of -1 gives (-1 &gt;&gt; 31)
    /// &amp; 1 = 1, so it counts as failed; 0 or any positive status gives 0. The &amp; 1 removes
    /// the sign-extended ones left by the arithmetic shift.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsFailed(scope.ErrorCode* t)
    {
        return ((*(int*)(t) >> 31) & 1) != 0;
    }

    /// <summary>
    /// Hands the address of ExitHandler to _atexit_m. Taking the address with &amp; works only on a
    /// static method, so ExitHandler has to stay static.
    /// </summary>
    internal static unsafe void RegisterExitHandler()
    {
        _atexit_m(&ExitHandler);
    }

    /// <summary>
    /// Reports success by writing 0 into the first int of x, which makes IsFailed false and
    /// ErrorCodeEquals(x, 0) true whatever the configuration pointers hold. CreateAppWindow,
    /// ShowAppWindow and CloseAppWindow below follow the same pattern.
    /// </summary>
    internal static unsafe scope.ErrorCode* InitializeAppWindow(
        AppWindowBase* t, scope.ErrorCode* x, AppConfig* appCfg, AppWindowConfig* winCfg)
    {
        *(int*)x = 0;
        return x;
    }

    /// <summary>
    /// No window is created in this body. Callers get a success code and no window handle.
    /// </summary>
    internal static unsafe scope.ErrorCode* CreateAppWindow(
        AppWindowBase* t, scope.ErrorCode* x, AppConfig* appCfg, AppWindowConfig* winCfg)
    {
        *(int*)x = 0;
        return x;
    }

    internal static unsafe scope.ErrorCode* ShowAppWindow(AppWindowBase* t, scope.ErrorCode* x)
    {
        *(int*)x = 0;
        return x;
    }

    internal static unsafe scope.ErrorCode* CloseAppWindow(AppWindowBase* t, scope.ErrorCode* x)
    {
        *(int*)x = 0;
        return x;
    }

    /// <summary>
    /// Leaves every message unhandled, WM_DESTROY included. HandleNegotiationWindowMessage, by
    /// contrast, posts the quit message on WM_DESTROY before returning.
    /// </summary>
    internal static unsafe AppWindowBase.WindowMessageResult HandleAppWindowMessage(
        AppWindowBase* t, HWND__* hWnd, uint msg, ulong wParam, long lParam
        )
    {
        return AppWindowBase.WindowMessageResult.NotHandled;
    }

    /// <summary>
    /// Title and message are accepted and ignored, so no dialog appears.
    /// </summary>
    internal static unsafe void ShowAppWindowMessage(AppWindowBase* t, sbyte* title, sbyte* message)
    {
        // do nothing.
    }

    /// <summary>
    /// Ignores t and posts WM_QUIT to the calling thread's queue with retval as the exit code. A
    /// loop built on PeekMessageW only sees it if this runs on the thread that owns that loop.
    /// </summary>
    internal static unsafe void QuitAppWindow(AppWindowBase* t, int retval)
    {
        PostQuitMessage(retval);
    }

    /// <summary>
    /// Reads the pointer held in the first slot of t and passes it to delete. The slot is not
    /// cleared, so calling this twice on the same t passes the same pointer twice.
    /// </summary>
    internal static unsafe void DeleteStoredPointer(std.ca* t)
    {
        delete(*(void**)(t));
    }

    /// <summary>
    /// The Deallocate overloads ignore the allocator t and the element count and pass the block
    /// straight to delete. The count has no effect, so blocks of any length are handled the same
    /// way.
    /// </summary>
    internal static unsafe void Deallocate(std.cf* t, std.cc._Node* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe void Deallocate(std.cb* t, std.ao* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// The bool wrapper needs no teardown.
    /// </summary>
    internal static unsafe void Destroy(std._Bool_struct* t)
    {
        // do nothing.
    }

    /// <summary>
    /// Compares only the first int of the ErrorCode, the same field that IsFailed tests. Right
    /// after any stub initializer in this class, ErrorCodeEquals(x, 0) is true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ErrorCodeEquals(scope.ErrorCode* t, int rhs)
    {
        return *(int*)t == rhs;
    }

    /// <summary>
    /// Forwards both strings to AssignStringNative and returns whatever it returns.
    /// </summary>
    internal static unsafe std.basic_string* AssignString(std.basic_string* t, std.basic_string* _Right)
    {
        return AssignStringNative(t, _Right);
    }

    /// <summary>
    /// Takes no arguments and reads the shared gameWindow field, so gameWindow must be set before
    /// this runs.
    /// </summary>
    internal static unsafe void funcRender()
    {
        RenderGameWindow(gameWindow);
    }

    /// <summary>
    /// Success-only stub of the same shape as InitializeAppWindow.
    /// </summary>
    internal static unsafe scope.ErrorCode* InitializeGameWindow(GameWindow* t, scope.ErrorCode* x)
    {
        *(int*)x = 0;
        return x;
    }

    /// <summary>
    /// Ignores arg. It can be passed wherever a callback with an untyped argument is required and
    /// nothing should happen.
    /// </summary>
    internal static unsafe void EmptyCallback(void* arg)
    {
        // do nothing.
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target and stores its IntPtr in the first pointer
    /// slot of t. SetRenderInterop fills the target later, and every allocation needs a matching
    /// FreeRenderInteropHandle, or the handle stays live.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe RenderInteropHandle* AllocRenderInteropHandle(RenderInteropHandle* t)
    {
        System.IntPtr handlePtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(void**)(t) = handlePtr.ToPointer();
        return t;
    }

    /// <summary>
    /// Converts the stored pointer back to a GCHandle, frees it and nulls the slot. After that, a
    /// Get or a second Free on the same t throws instead of using a stale handle, because a zero
    /// pointer cannot become a GCHandle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeRenderInteropHandle(RenderInteropHandle* t)
    {
        nint handlePtr = (nint)(*(void**)(t));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(void**)(t) = null;
    }

    /// <summary>
    /// Replaces the target of the existing handle without reallocating it. The pointer stored in x
    /// therefore stays the same across repeated calls.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe RenderInteropHandle* SetRenderInterop(RenderInteropHandle* x, RenderGameInterop t)
    {
        nint handlePtr = (nint)(*(void**)(x));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Target = t;
        return x;
    }

    /// <summary>
    /// Casts the handle's target to RenderGameInterop. Until SetRenderInterop has run, the target
    /// is null and null is returned.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe RenderGameInterop GetRenderInterop(RenderInteropHandle* t)
    {
        nint handlePtr = (nint)(*(void**)(t));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (RenderGameInterop)handle.Target;
    }

    /// <summary>
    /// Same steps as GetRenderInterop, reading the same handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe RenderGameInterop ReadRenderInterop(RenderInteropHandle* t)
    {
        nint handlePtr = (nint)(*(void**)(t));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (RenderGameInterop)handle.Target;
    }

    /// <summary>
    /// Passes t to DestroyNative unchanged. The overloads below first reinterpret t as a different
    /// std type.
    /// </summary>
    internal static unsafe void Destroy(std.gc* t)
    {
        DestroyNative(t);
    }

    internal static unsafe void Deallocate(std.bm* t, std.basic_string* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe void Deallocate(std.gd* t, AppReportInfo* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Passes the allocator and both element pointers to ConstructNative unchanged.
    /// </summary>
    internal static unsafe void Construct(std.gd* _Alval, AppReportInfo* _Pdest, AppReportInfo* _Src)
    {
        ConstructNative(_Alval, _Pdest, _Src);
    }

    /// <summary>
    /// The cast makes the same address be treated as a std.tr1.gp, which chooses the DestroyNative
    /// overload that runs.
    /// </summary>
    internal static unsafe void Destroy(std.tr1.go* t)
    {
        DestroyNative((std.tr1.gp*)t);
    }

    /// <summary>
    /// Returns true only for targets 15, 17, 19, 21, 23 and 24, and false for every other value,
    /// negatives included. The device t is never read, so every joystick gets the same answer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAnalogTarget(IJoystickDevice* t, int target)
    {
        switch (target)
        {
        case 15:
        case 17:
        case 19:
        case 21:
        case 23:
        case 24:
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reinterprets t as std.gw before tearing it down.
    /// </summary>
    internal static unsafe void Destroy(std.gv* t)
    {
        DestroyNative((std.gw*)t);
    }

    /// <summary>
    /// Advances the iterator in place through IteratorIncrementNative, viewing it as std.hd. It
    /// returns the same pointer, the way a prefix ++ returns its operand.
    /// </summary>
    internal static unsafe std.gt* IteratorIncrement(std.gt* t)
    {
        IteratorIncrementNative((std.hd*)t);
        return t;
    }

    /// <summary>
    /// Two iterators are equal when their first slots hold the same node pointer. Nothing else in
    /// them is compared, and two null node pointers also compare equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals(std.gt* t, std.gt* _Right)
    {
        return *(std.ha._Node**)(t) == *(std.ha._Node**)(_Right);
    }

    /// <summary>
    /// Reinterprets the node's address as the address of its first field, a node pointer. This only
    /// works while the node layout keeps that pointer field first.
    /// </summary>
    internal static unsafe std.ha._Node** NextNodePointer(std.ha._Node* _Pnode)
    {
        return (std.ha._Node**)(_Pnode);
    }

    /// <summary>
    /// Node blocks go to delete regardless of the count argument.
    /// </summary>
    internal static unsafe void Deallocate(std.hc* t, std.ha._Node* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Reads the node pointer stored in the first slot of the iterator, the same slot that
    /// IteratorEquals compares.
    /// </summary>
    internal static unsafe std.ha._Node* GetNode(std.hd* t)
    {
        return *(std.ha._Node**)(t);
    }

    /// <summary>
    /// Always false, so no GUID is classed as an XInput device by this check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsXInputDevice(JoystickDeviceXInput* t, _GUID* guid)
    {
        return false;
    }

    /// <summary>
    /// Calls SetupJoystickManager, then SetupJoystickDevices with the window and the device
    /// manager, then SetupJoystickEvents with the event manager, in that order. It then writes 0
    /// into x, so the result reads as success after those calls.
    /// </summary>
    internal static unsafe scope.ErrorCode* InitializeJoystickManager(
        JoystickManager* t, scope.ErrorCode* x, HWND__* hWnd, InputDeviceManager* mng,
        scope.InputEventManagerWindows* eventMng
        )
    {
        SetupJoystickManager(t);
        SetupJoystickDevices(t, hWnd, mng);
        SetupJoystickEvents(t, eventMng);
        *(int*)x = 0;
        return x;
    }

    /// <summary>
    /// Always reports zero devices, whatever t holds.
    /// </summary>
    internal static unsafe int GetDeviceCount(XInputChecker* t)
    {
        return 0;
    }

    /// <summary>
    /// Nothing is released for an XInputChecker.
    /// </summary>
    internal static unsafe void Destroy(XInputChecker* t)
    {
        // do nothing.
    }

    /// <summary>
    /// Each Destroy overload from here reinterprets t as another std type and forwards it to
    /// DestroyNative. The cast chooses the overload, so changing a cast changes which teardown
    /// runs.
    /// </summary>
    internal static unsafe void Destroy(ClientEnvironmentInfo* t)
    {
        DestroyNative((std.bg*)t);
    }

    internal static unsafe void Destroy(std.bc* t)
    {
        DestroyNative((std.bd*)t);
    }

    /// <summary>
    /// AppWindowConfig needs no teardown here.
    /// </summary>
    internal static unsafe void Destroy(AppWindowConfig* t)
    {
        // do nothing.
    }

    internal static unsafe void Destroy(std.tr1.hq* t)
    {
        DestroyNative((std.hs*)t);
    }

    internal static unsafe void Destroy(std.tr1.hr* t)
    {
        DestroyNative((std.hv*)t);
    }

    internal static unsafe void Destroy(std.tr1.ht* t)
    {
        DestroyNative((std.tr1.ia*)t);
    }

    internal static unsafe void Destroy(std.tr1.hu* t)
    {
        DestroyNative((std.tr1.ib*)t);
    }

    /// <summary>
    /// Passes the pointer stored in t's first slot to delete, as the std.ca overload does. The slot
    /// keeps its old value.
    /// </summary>
    internal static unsafe void DeleteStoredPointer(std.bx* t)
    {
        delete(*(void**)(t));
    }

    /// <summary>
    /// uint blocks go to delete like the others, and the element count is ignored.
    /// </summary>
    internal static unsafe void Deallocate(std.bn* t, uint* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe void DeleteStoredPointer(std.ih* t)
    {
        delete(*(void**)(t));
    }

    internal static unsafe void DeleteStoredPointer(std.ij* t)
    {
        delete(*(void**)(t));
    }

    internal static unsafe void Deallocate(std.cd* t, std.ce._Node* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe void Deallocate(std.bz* t, std.ax* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe void Deallocate(std.ii* t, std.il* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe void Deallocate(std.ik* t, std.io* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe void InsertRange(std.bq* t, std.ay _Where, std.ay _First, std.ay _Last)
    {
        // The tag value is only there to pick the overload of InsertRangeNative that takes a forward-iterator
        // tag. Its contents are never used.
        std.forward_iterator_tag x;
        std.bidirectional_iterator_tag y;
        x = y;
        // All three iterators are passed by value, so the caller's own copies are not changed by
        // the insert.
        InsertRangeNative(t, _Where, _First, _Last, x);
    }

    /// <summary>
    /// Copies _Src into _Pdest through CopyConstructNative, viewing both as std.co. A null _Pdest
    /// skips the copy but still counts as completed, so the finally block takes no unwinding step
    /// for it.
    /// </summary>
    internal static unsafe void Construct(std.bp* _Alval, std.cn* _Pdest, std.cn* _Src)
    {
        std.cn* temp = _Pdest;
        // unwindHelp holds the same address as temp. The two-argument delete receives both if the
        // copy throws.
        void* unwindHelp = _Pdest;
        bool completed = false;
        try
        {
            if (_Pdest != null)
            {
                CopyConstructNative((std.co*)_Pdest, (std.co*)_Src);
            }
            // Reached only when CopyConstructNative returns normally. If it throws, completed
            // stays false and the finally block runs before the exception continues outward.
            completed = true;
        }
        finally
        {
            if (!completed)
            {
                delete(temp, unwindHelp);
            }
        }
    }

    /// <summary>
    /// Same shape as the std.cn overload, but the copy is a single uint assignment.
    /// </summary>
    internal static unsafe void Construct(std.bn* _Alval, uint* _Pdest, uint* _Src)
    {
        uint* temp = _Pdest;
        void* unwindHelp = _Pdest;
        bool completed = false;
        try
        {
            // A null destination is skipped without error. In that case _Src is never read, so it
            // may also be null.
            if (_Pdest != null)
            {
                *_Pdest = *_Src;
            }
            completed = true;
        }
        finally
        {
            if (!completed)
            {
                delete(temp, unwindHelp);
            }
        }
    }

    /// <summary>
    /// Always returns 0. An exception from Settings.Load reaches the caller as an exception, not as
    /// a nonzero result.
    /// </summary>
    internal static int LoadSettings()
    {
        ClientPresentations.Settings.Load();
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsConfigPadReady()
    {
        // Returns the flag as ConfigPadWindow holds it at the moment of the call, marshalled as
        // one byte.
        return ClientPresentations.ConfigPadWindow.isReady;
    }

    /// <summary>
    /// Passes the input code through unchanged.
    /// </summary>
    internal static void NotifyConfigPadInput(int input)
    {
        ClientPresentations.ConfigPadWindow.NotifyInputPad(input);
    }

    /// <summary>
    /// Writes GetDtoAValue into *value and GetAtoDBorder into *border, both read at call time. Both
    /// pointers must be valid and writable.
    /// </summary>
    internal static unsafe void GetConfigPadThresholds(int* value, int* border)
    {
        *value = ClientPresentations.ConfigPadWindow.GetDtoAValue();
        *border = ClientPresentations.ConfigPadWindow.GetAtoDBorder();
    }

    /// <summary>
    /// Strict less-than on the pointed-to ints, so equal values give false. That is how an ordered
    /// container detects equivalent keys. The comparator t carries no state and is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessThan(std.less* t, int* _Left, int* _Right)
    {
        return *_Left < *_Right;
    }

    /// <summary>
    /// Returns the value's own address as an int*. The value must therefore begin with an int.
    /// </summary>
    internal static unsafe int* GetValuePointer(std.gy* _Val)
    {
        return (int*)(_Val);
    }

    /// <summary>
    /// Mirror of IteratorIncrement: steps back in place through IteratorDecrementNative and returns
    /// t.
    /// </summary>
    internal static unsafe std.gt* IteratorDecrement(std.gt* t)
    {
        IteratorDecrementNative((std.hd*)t);
        return t;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsReportsLoaded()
    {
        return reportsLoaded;
    }

    internal static void LoadReports()
    {
        // The result of Load is kept in reportsLoaded, and IsReportsLoaded returns it. The flag is only
        // refreshed when LoadReports runs.
        reportsLoaded = ClientPresentations.Reports.Load();
    }

    /// <summary>
    /// Saves whatever the Reports store holds. reportsLoaded is neither read nor changed here.
    /// </summary>
    internal static void SaveReports()
    {
        ClientPresentations.Reports.Save();
    }

    /// <summary>
    /// Converts the null-terminated ANSI text to a managed string before passing it on. A null pStr
    /// arrives as a null string.
    /// </summary>
    internal static unsafe void ReportErrorNotice(sbyte* pStr)
    {
        ClientPresentations.ReportsAccessor.ReportErrorNotice(
            System.Runtime.InteropServices.Marshal.PtrToStringAnsi((System.IntPtr)pStr));
    }

    /// <summary>
    /// Both values are forwarded unchanged. ReportSoundInfo below does the same for sound.
    /// </summary>
    internal static void ReportVideoInfo(int frameCount, double errorRate)
    {
        ClientPresentations.ReportsAccessor.ReportVideoInfo(frameCount, errorRate);
    }

    internal static void ReportSoundInfo(int frameCount, double errorRate)
    {
        ClientPresentations.ReportsAccessor.ReportSoundInfo(frameCount, errorRate);
    }

    /// <summary>
    /// Adds REPORT_NATIVE_OFFSET to the native number before reporting. For example, eventID 3 is
    /// recorded as REPORT_NATIVE_OFFSET + 3.
    /// </summary>
    internal static void ReportEndEvent(int eventID)
    {
        ClientPresentations.ReportsAccessor.ReportEndEvent(
            ClientPresentations.ReportsAccessor.REPORT_NATIVE_OFFSET + eventID
            );
    }

    /// <summary>
    /// Always returns 0, and an exception from Settings.Save propagates to the caller.
    /// </summary>
    internal static int SaveSettings()
    {
        ClientPresentations.Settings.Save();
        return 0;
    }

    /// <summary>
    /// Builds a managed string from the null-terminated byte string url and starts the
    /// troubleshooting dialog with it.
    /// </summary>
    internal static unsafe void StartTroubleShooting(sbyte* url)
    {
        ClientPresentations.TroubleShootingDialog.Start(new string(url));
    }

    /// <summary>
    /// Success-only stub. CloseNegotiationWindow below has the same shape.
    /// </summary>
    internal static unsafe scope.ErrorCode* InitializeNegotiationWindow(
        NegotiationWindow* t, scope.ErrorCode* x, AppConfig* appCfg, AppWindowConfig* winCfg)
    {
        *(int*)x = 0;
        return x;
    }

    internal static unsafe scope.ErrorCode* CloseNegotiationWindow(NegotiationWindow* t, scope.ErrorCode* x)
    {
        *(int*)x = 0;
        return x;
    }

    /// <summary>
    /// On WM_DESTROY it posts the quit message with exit code 0 through QuitAppWindow. Every
    /// message, WM_DESTROY included, is then reported as NotHandled.
    /// </summary>
    internal static unsafe AppWindowBase.WindowMessageResult HandleNegotiationWindowMessage(
        NegotiationWindow* t, HWND__* hWnd, uint msg, ulong wParam, long lParam
        )
    {
        if (msg == WM_DESTROY)
        {
            QuitAppWindow((AppWindowBase*)t, 0);
        }
        return AppWindowBase.WindowMessageResult.NotHandled;

    }

    /// <summary>
    /// Shrinks *screenW and *screenH to fit within maxScreenW by maxScreenH while keeping their
    /// aspect ratio. Sizes already within both limits are left untouched, and results are truncated
    /// toward zero by the int casts. Both ratios come from the original size before anything is
    /// written.
    /// </summary>
    internal static unsafe void FitScreenSize(
        NegotiationWindow* t, int* screenW, int* screenH, int maxScreenW, int maxScreenH
        )
    {
        double width, height;
        int screenHeight;
        screenHeight = *screenH;
        height = screenHeight;
        
        int screenWidth;
        screenWidth = *screenW;
        width = screenWidth;
        double maxHeight, maxWidth;
        double heightRatio;
        double widthRatio;
        
        // The two ratios are inverses of each other. A zero width or height makes one of them
        // infinite or NaN, but a zero dimension never exceeds a non-negative limit, so the branch
        // taken always uses the finite ratio.
        heightRatio = height / width;
        widthRatio = width / height;
        // When only the width is over, the width is set to maxScreenW and the height is scaled:
        // 1600×900 with limits 1280×1024 becomes 1280×(int)(1280×0.5625) = 1280×720. When only the
        // height is over, 800×1200 with 1280×1000 becomes (int)(1000×0.6667) = 666 by 1000.
        if (screenWidth > maxScreenW)
        {
            if (screenHeight > maxScreenH)
            {
                maxWidth = maxScreenW;
                maxHeight = maxScreenH;
                // When both dimensions are over, the overshoot factors are compared. 1920×1200
                // against 1280×720 gives 1.5 for the width and about 1.67 for the height, so the
                // else branch clamps the height to 720 and the width becomes (int)(720×1.6) =
                // 1152. Equal factors also take the else branch.
                if (width / maxWidth > height / maxHeight)
                {
                    *screenW = maxScreenW;
                    *screenH = (int)(maxWidth * heightRatio);
                }
                else
                {
                    *screenW = (int)(maxHeight * widthRatio);
                    *screenH = maxScreenH;
                }
            }
            else
            {
                *screenW = maxScreenW;
                *screenH = (int)(maxScreenW * heightRatio);
            }
        }
        else if (screenHeight > maxScreenH)
        {
            *screenW = (int)(maxScreenH * widthRatio);
            *screenH = maxScreenH;
        }
    }

    /// <summary>
    /// Same pattern as AllocRenderInteropHandle, for a DispNegoInterop target: a GCHandle with a
    /// null target is stored in t's first slot and has to be freed with FreeNegoInteropHandle.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe NegoInteropHandle* AllocNegoInteropHandle(NegoInteropHandle* t)
    {
        System.IntPtr handlePtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(void**)(t) = handlePtr.ToPointer();
        return t;
    }

    /// <summary>
    /// Frees the handle and nulls the slot. A later Get or Free on the same t then throws.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeNegoInteropHandle(NegoInteropHandle* t)
    {
        nint handlePtr = (nint)(*(void**)(t));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(void**)(t) = null;
    }

    /// <summary>
    /// Sets the target in place, so the stored handle pointer does not change.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe NegoInteropHandle* SetNegoInterop(NegoInteropHandle* x, DispNegoInterop t)
    {
        nint handlePtr = (nint)(*(void**)(x));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Target = t;
        return x;
    }

    /// <summary>
    /// Returns null until SetNegoInterop has stored a target. ReadNegoInterop below does exactly
    /// the same.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe DispNegoInterop GetNegoInterop(NegoInteropHandle* t)
    {
        nint handlePtr = (nint)(*(void**)(t));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (DispNegoInterop)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe DispNegoInterop ReadNegoInterop(NegoInteropHandle* t)
    {
        nint handlePtr = (nint)(*(void**)(t));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (DispNegoInterop)handle.Target;
    }

    /// <summary>
    /// Both the user argument and the name are ignored.
    /// </summary>
    internal static unsafe void OnDeviceName(void* userArg, sbyte* name)
    {
        // do nothing.
    }

    /// <summary>
    /// Three checks in order. A dllmain reason of uint.MaxValue gives true; otherwise a vcclrit
    /// reason other than uint.MaxValue gives true; otherwise the result is true unless the dllmain
    /// reason is 0 or 1. For example, dllmain 2 with vcclrit uint.MaxValue gives true, and dllmain
    /// 1 with vcclrit uint.MaxValue gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldInitializeRuntime()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }

        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }

        return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
    }


    /// <summary>
    /// The exception carries both the failure that stopped loading and the one raised while
    /// handling it. nestedException is null when the second failure was not an Exception.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException)
    {
        throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException(
            "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n",
            innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
    }

    /// <summary>
    /// Keeps innerException as the cause. The overload above carries a message only.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// RegisterUnloadEvents uses this to attach OnDomainUnload.
    /// </summary>
    internal static void RegisterModuleUninitializer(System.EventHandler handler)
    {
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Ignores cookie and always returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int DefaultDomainCallback(void* cookie)
    {
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitializationNeeded()
    {
        // Initialization is needed when HasPerProcess() holds and perProcessInitialized is not set yet, or when HasNative() holds,
        // nativeInitialized is clear and the native startup state is still 0.
        return HasPerProcess() && !perProcessInitialized || HasNative() && !nativeInitialized && __native_startup_state == 0;
    }

    /// <summary>
    /// Returns initializationFlag as stored. Nothing in this class changes it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetInitializationFlag()
    {
        return initializationFlag;
    }

    /// <summary>
    /// Each Reset method puts one fixed-address state field back to its zero value without taking
    /// any lock.
    /// </summary>
    internal static void ResetUnloadRegistration()
    {
        registeredForUnload = 0;
    }

    internal static void ResetUnloadStarted()
    {
        unloadStarted = 0;
    }

    internal static void ResetEnteredFlag()
    {
        enteredFlag = false;
    }

    internal static void ResetVtablesState()
    {
        vtablesState = 0;
    }

    internal static void ResetPerProcessState()
    {
        perProcessState = 0;
    }

    internal static void ResetPerAppDomainState()
    {
        perAppDomainState = 0;
    }

    internal static void ResetNativeState()
    {            
        nativeState = 0;
    }

    /// <summary>
    /// Sets the failure message before the native step runs. Any later failure report that reads
    /// the message then names the default-domain step.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void InitializeDefaultDomain(CrtImplementationDetails.LanguageSupport* t)
    {
        SetStringHandle((StringHandle*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomainNative();
    }

    /// <summary>
    /// Sets its own failure message first, then registers OnDomainUnload to run when the module
    /// uninitializes.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* t)
    {
        SetStringHandle((StringHandle*)t, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new System.EventHandler(OnDomainUnload));
    }

    /// <summary>
    /// Both OnDomainUnload and Cleanup call this, and each does so right after decrementing
    /// initializedDomainCount.
    /// </summary>
    [SecurityCritical]
    internal static void RunAppExitCallbacks()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Ignores cookie and always returns 0.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int UninitializeDefaultDomain(void* cookie)
    {
        // The exit callbacks run before the C runtime is shut down. _cexit runs only if nativeRuntimeStarted was
        // set, and the startup state then returns to uninitialized.
        _exit_callback();

        // Clearing perProcessInitialized and nativeInitialized allows IsInitializationNeeded to report true again later.
        perProcessInitialized = false;
        if (nativeRuntimeStarted)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            nativeRuntimeStarted = false;
        }

        nativeInitialized = false;
        return 0;
    }

    /// <summary>
    /// Runs at most once per registration. The &amp;&amp; short-circuits, so unloadStarted is
    /// swapped only when registeredForUnload is nonzero, and only the caller that finds
    /// unloadStarted at 0 goes on.
    /// </summary>
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static void OnDomainUnload(object source, System.EventArgs arguments)
    {
        if (registeredForUnload != 0 && System.Threading.Interlocked.Exchange(ref unloadStarted, 1) == 0)
        {
            bool lastDomain;
            // The decrement happens before the callbacks run. UninitializeDefaultDomainNative runs only when the count reaches
            // 0, after the callbacks have finished.
            lastDomain = System.Threading.Interlocked.Decrement(ref initializedDomainCount) == 0;
            RunAppExitCallbacks();
            if (lastDomain)
            {
                UninitializeDefaultDomainNative();
            }
        }
    }

    /// <summary>
    /// Undoes one counted initialization after a failed start: it decrements the domain count, runs
    /// the exit callbacks and, if this was the last domain, calls UninitializeDefaultDomainNative.
    /// A failure during this is rethrown as a nested module-load exception that still carries
    /// innerException.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void Cleanup(CrtImplementationDetails.LanguageSupport* t, System.Exception innerException)
    {
        try
        {
            bool lastDomain;
            lastDomain = System.Threading.Interlocked.Decrement(ref initializedDomainCount) == 0;
            RunAppExitCallbacks();
            if (lastDomain)
            {
                UninitializeDefaultDomainNative();
            }
        }
        catch (System.Exception Ex)
        {
            // A failure derived from Exception is kept as the nested exception.
            ThrowNestedModuleLoadException(innerException, Ex);
        }
        catch
        {
            // The untyped catch also sees thrown objects that do not derive from Exception. Those
            // are reported with a null nested exception.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Allocates the message GCHandle in the first slot of the LanguageSupport object, viewed as a
    /// StringHandle. This must come before InitializeLanguageSupport, whose SetStringHandle needs
    /// the handle to exist.
    /// </summary>
    [SecurityCritical]
    internal static unsafe CrtImplementationDetails.LanguageSupport* ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport* t)
    {
        AllocStringHandle((StringHandle*)t);
        return t;
    }

    /// <summary>
    /// Frees the message handle and nulls its slot. No further message can be read from t
    /// afterwards.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* t)
    {
        FreeStringHandle((StringHandle*)t);
    }

    /// <summary>
    /// Stores the default failure message, counts this domain and runs the native initialization.
    /// On failure it undoes the count only if it was taken, then throws ModuleLoadException with
    /// the text the handle holds at that moment.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void InitializeLanguageSupport(CrtImplementationDetails.LanguageSupport* t)
    {
        bool counted = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetStringHandle((StringHandle*)t, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // The increment sits in the finally of a constrained region, so the count and the
                // counted flag are updated together. Cleanup uses counted to undo the increment only
                // when it actually happened.
                System.Threading.Interlocked.Increment(ref initializedDomainCount);
                counted = true;
            }
            // Runs after the count is taken, so a failure here always goes through Cleanup.
            InitializeLanguageSupportNative(t);
        }
        catch (System.Exception Ex)
        {
            if (counted)
            {
                Cleanup(t, Ex);
            }
            // If Cleanup throws its nested exception, this line is not reached and that exception
            // propagates instead.
            ThrowModuleLoadException(GetStringHandle((StringHandle*)t), Ex);
        }
        catch
        {
            if (counted)
            {
                Cleanup(t, null);
            }
            // The same path as above for thrown objects that are not Exceptions. No inner
            // exception is attached.
            ThrowModuleLoadException(GetStringHandle((StringHandle*)t), null);
        }
    }

    /// <summary>
    /// Stores a GCHandle with a null target in t's first slot. SetStringHandle and GetStringHandle
    /// work on it until FreeStringHandle runs.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe StringHandle* AllocStringHandle(StringHandle* t)
    {
        System.IntPtr handlePtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(void**)(t) = handlePtr.ToPointer();
        return t;
    }

    /// <summary>
    /// Frees the handle and nulls the slot. t needs a new AllocStringHandle before it can be used
    /// again.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeStringHandle(StringHandle* t)
    {
        nint handlePtr = (nint)(*(void**)(t));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(void**)(t) = null;
    }

    /// <summary>
    /// Replaces the stored string in place. The handle must already exist from AllocStringHandle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe StringHandle* SetStringHandle(StringHandle* x, string t)
    {
        nint handlePtr = (nint)(*(void**)(x));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Target = t;
        return x;
    }

    /// <summary>
    /// Returns the current message, or null if none has been set since the handle was allocated.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe String GetStringHandle(StringHandle* t)
    {
        nint handlePtr = (nint)(*(void**)(t));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (String)handle.Target;
    }

    /// <summary>
    /// Returns the lock's GCHandle boxed as a ValueType, or null when no handle is stored. Callers
    /// unbox it to GCHandle to use it.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe System.ValueType GetLockHandle()
    {
        if (lockHandle != null)
        {
            nint handlePtr = (nint)lockHandle;
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(handlePtr);
        }
        return null;
    }

    /// <summary>
    /// Clears lockHandle, then hands value to AllocLockHandle to get a new handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void SetLockObject(object value)
    {
        lockHandle = null;
        AllocLockHandle(value);
    }

    /// <summary>
    /// True while GetLockObject returns a non-null object.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockCreated()
    {
        return GetLockObject() != null;
    }

    /// <summary>
    /// The first reference creates the lock object and restarts the count at 0 before incrementing,
    /// so the count is 1 right after creation. Two calls from scratch leave lockRefCount at 2.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AddLockReference()
    {
        if (!IsLockCreated())
        {
            SetLockObject(new object());
            lockRefCount = 0;
        }
        lockRefCount++;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseLockReference()
    {
        // Every call must pair with an earlier AddLockReference. FreeLockHandle runs when the count drops to
        // exactly 0.
        lockRefCount--;
        if (lockRefCount == 0)
        {
            FreeLockHandle();
        }
    }

    /// <summary>
    /// Monitor.Enter throws ArgumentNullException when GetLockObject returns null. TryEnterLock
    /// checks for the lock first.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterLock()
    {
        System.Threading.Monitor.Enter(GetLockObject());
    }

    /// <summary>
    /// Monitor.Exit throws SynchronizationLockException if the calling thread does not hold the
    /// lock, so this must follow an EnterLock on the same thread.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        System.Threading.Monitor.Exit(GetLockObject());
    }

    /// <summary>
    /// Enters only when the lock exists, and reports whether it did. Callers should exit only after
    /// a true result.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool lock_taken = false;
        if (IsLockCreated())
        {
            EnterLock();
            lock_taken = true;
        }
        return lock_taken;
    }

    /// <summary>
    /// Exits whenever the lock exists, without checking that this thread holds it. Monitor.Exit
    /// throws if it does not.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool lock_taken = false;
        if (IsLockCreated())
        {
            ExitLock();
            lock_taken = true;
        }
        return lock_taken;
    }

    /// <summary>
    /// Adds a reference, creating the lock on first use, and returns whether a lock object now
    /// exists.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        AddLockReference();
        return IsLockCreated();
    }

    /// <summary>
    /// Drops one reference. Each call must balance an earlier InitializeLock.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FinalizeLock()
    {
        ReleaseLockReference();
    }

    /// <summary>
    /// Sets up the managed exit list only when InitializeLock succeeds. It returns 1 in that case
    /// and 0 otherwise, and the list fields stay as they were on failure.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        int result = 0;
        if (InitializeLock())
        {
            // AllocHGlobal takes 256 bytes from the process heap. In a 64-bit process that holds
            // 32 eight-byte function pointers, the capacity stored below.
            System.IntPtr listPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            // Only the encoded pointer is kept, so any reader must DecodePointer it before walking
            // the list.
            __onexitbegin_m = (delegate*<void>*)EncodePointer(listPtr.ToPointer());
            // Setting the end equal to the start marks the list as empty.
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Unlike _initatexit_m, it returns 1 even when InitializeLock fails, and the per-domain list
    /// fields then keep their previous values.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        if (InitializeLock())
        {
            System.IntPtr listPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(listPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }
        return 1;
    }

    /// <summary>
    /// Returns the ModuleHandle of the module that defines CrtImplementationDetails.ThisModule.
    /// ResolveFunctionPointer resolves its method tokens against this module.
    /// </summary>
    [DebuggerStepThrough]
    internal static System.ModuleHandle GetModuleHandle()
    {
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the incoming pointer value as a metadata method token rather than an address. The
    /// token is resolved to a method in this module and replaced by that method's native entry
    /// point, so passing a real function pointer would yield a wrong token.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        System.IntPtr funcPointer;
        // The (int)(nint) cast keeps only the low 32 bits, which is where a metadata token fits.
        System.RuntimeMethodHandle methodHandle = GetModuleHandle().ResolveMethodHandle((int)(nint)methodToken);
        funcPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)funcPointer.ToPointer();
    }
    #endregion
}
