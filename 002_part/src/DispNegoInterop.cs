using System;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Runtime.InteropServices;

using ClientPresentations;

/// <summary>
/// Every member calls m_dispNego directly, with no null check.
/// </summary>
public class DispNegoInterop : IDisposable
{
    unsafe HWND__* m_hPresentWnd;
    ClientPresentations.DispNegotiation m_dispNego;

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
	/// Reads null-terminated ANSI text from native memory, and the other setters use the same
	/// conversion.
	/// </summary>
	public unsafe void SetStatus(sbyte* strKey)
	{
		String statusText = Marshal.PtrToStringAnsi((IntPtr)strKey);
		m_dispNego.SetStatus(statusText);
	}

	public unsafe void SetDetails(sbyte* strKey)
	{
		String details = Marshal.PtrToStringAnsi((IntPtr)strKey);
		m_dispNego.SetDetails(details);
	}

	public unsafe void SetDebugDetails(sbyte* strKey)
	{
		String debugDetails = Marshal.PtrToStringAnsi((IntPtr)strKey);
		m_dispNego.SetDebugDetails(debugDetails);
	}

	public unsafe void SetTroubleShootingURL(sbyte* url)
	{
		String details = Marshal.PtrToStringAnsi((IntPtr)url);
		m_dispNego.SetTroubleShootingURL(details);
	}

	public void StartSubmitWait()
    {
		m_dispNego.StartSubmitWait();
    }

    public Boolean IsPushedSubmitButton()
    {
		return m_dispNego.IsPushedSubmitButton()?true:false;
    }
 }
