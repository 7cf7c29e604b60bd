/*
 * Hosts a WPF DispNegotiation element inside a native parent window and passes text and button
 * state between native callers and that element. CreateNegotiationView builds the element and
 * wraps it in an HwndSource child window of the given handle. It must run before any other method,
 * because the setters and queries use m_dispNego without a null check. Each setter turns a
 * null-terminated ANSI byte string into a managed string before passing it on.
 */
using System;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Runtime.InteropServices;

using ClientPresentations;

public class DispNegoInterop : IDisposable
{
    unsafe HWND__* m_hPresentWnd;
    ClientPresentations.DispNegotiation m_dispNego;
    HwndSource m_source;
    /// <summary>
    /// Win32 style bits that, OR-ed together, make the hosted window a visible child of the parent.
    /// </summary>
    const int WS_CHILD = 0x40000000;
    const int WS_VISIBLE = 0x10000000;

	public unsafe DispNegoInterop()
	{
		m_dispNego = null;
        m_hPresentWnd = null;
	}

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            cleanup();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    void cleanup()
    {
    }

	/// <summary>
	/// Creates the negotiation view and hosts it as a child of the native window.
	/// </summary>
	public unsafe void CreateNegotiationView(IntPtr presentWnd)
	{
		m_hPresentWnd = (HWND__*)presentWnd.ToPointer();
		m_dispNego = new ClientPresentations.DispNegotiation();
		HwndSourceParameters parameters = new HwndSourceParameters("DispNegotiation");
		parameters.ParentWindow = presentWnd;
		parameters.WindowStyle = WS_CHILD | WS_VISIBLE;
		m_source = new HwndSource(parameters);
		// The child window takes the width and height of the element rather than a fixed size.
		m_source.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
		m_source.RootVisual = m_dispNego;
	}

	public unsafe void SetStatus(sbyte* strKey)
	{
		// PtrToStringAnsi reads bytes up to the first zero byte, and a null pointer gives a null
		// string.
		String statusText = Marshal.PtrToStringAnsi((IntPtr)strKey);
		m_dispNego.SetStatus(statusText);
	}

	public unsafe void SetDetails(sbyte* strDetails)
	{
		String details = Marshal.PtrToStringAnsi((IntPtr)strDetails);
		m_dispNego.SetDetails(details);
	}

	public unsafe void SetDebugDetails(sbyte* strDebugDetails)
	{
		String debugDetails = Marshal.PtrToStringAnsi((IntPtr)strDebugDetails);
		m_dispNego.SetDebugDetails(debugDetails);
	}

	public unsafe void SetTroubleShootingURL(sbyte* url)
	{
		String troubleShootingUrl = Marshal.PtrToStringAnsi((IntPtr)url);
		m_dispNego.SetTroubleShootingURL(troubleShootingUrl);
	}

	public void StartSubmitWait()
    {
		m_dispNego.StartSubmitWait();
    }

    public Boolean IsPushedSubmitButton()
    {
		return m_dispNego.IsPushedSubmitButton();
    }
 }
