/*
 * Wraps a WPF RenderGame window for native callers. CreateGameWindow creates and shows the window
 * and routes its window messages to a native AppWindowBase. The other methods pass mode, size,
 * menu, view and gamepad calls through to the window. Until CreateGameWindow has run, m_game is
 * null, so the commands do nothing and the queries return a fallback: false, FAIL_CODE (-1), or 0
 * for GetMenuSize. The native window pointer is static, so the hook shared by all instances
 * forwards to whichever window was set last.
 */
using System;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Runtime.InteropServices;

using ClientPresentations;

public class RenderGameInterop : IDisposable
{
	ClientPresentations.RenderGame		m_game;
	// The native window that receives the game window's messages.
	unsafe static AppWindowBase* appWindow;
	/// <summary>
	/// Returned by the int and double getters when no game window exists; as a double it reads
	/// -1.0.
	/// </summary>
	public static int FAIL_CODE = -1;
	public static bool FAIL_BOOL = false;
	public RenderGameInterop()
	{
		m_game = null;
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
	/// Creates the game window, hooks its messages to the native window, and shows it.
	/// </summary>
	public unsafe void CreateGameWindow(IntPtr nativeWindow)
	{
		// Set before the hook is attached, because WndProc skips forwarding while this pointer is
		// null.
		appWindow = (AppWindowBase*)nativeWindow.ToPointer();
		m_game = new ClientPresentations.RenderGame();
		// EnsureHandle creates the Win32 handle before Show, so the hook is in place before the
		// window is first displayed.
		HwndSource.FromHwnd(new WindowInteropHelper(m_game).EnsureHandle()).AddHook(WndProc);
		m_game.Show();
	}

    /// <summary>
    /// Forwards each message to the native WndProc, widening wParam through Int64 to ulong and
    /// passing lParam as a long. A Handled result sets handled so WPF stops processing the message;
    /// in every case the hook returns zero.
    /// </summary>
    private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
		unsafe 
		{ 
		   	if(appWindow != null)
			{
				AppWindowBase.WindowMessageResult res = appWindow->WndProc((HWND__*)hwnd.ToPointer(), (uint) msg, (ulong)(wParam.ToInt64()), lParam.ToInt64());
				if(res==AppWindowBase.WindowMessageResult.Handled)
			   	{
					handled = true;
			   	}
			}
		}
        return IntPtr.Zero;
    }
	/// <summary>
	/// Takes the two native function addresses as 64-bit integers and wraps them as IntPtr. Returns
	/// FAIL_CODE when there is no game window, otherwise the result of RenderGame.SetRenderFunc.
	/// </summary>
	public int SetRenderFunc(long pGetBackbufferFunc, long pRenderFunc)
	{
		if(m_game == null)
		{
			return FAIL_CODE;
		}
		IntPtr pGetBack = new IntPtr(pGetBackbufferFunc);
		IntPtr pRender = new IntPtr(pRenderFunc);
		return m_game.SetRenderFunc(pGetBack, pRender);
	}
	public void SetFullscreenMode()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.SetFullscreenMode();
		}
	}
	public void SetWindowMode()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.SetWindowMode();
		}
	}
	public void SetCheckMode()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.SetCheckMode();
		}
	}
	public void SetScreenSize(int width, int height)
	{
		ClientPresentations.RenderGame game = m_game;
		// Non-positive sizes are ignored; for example, (1280, 0) changes nothing.
		if(game != null && width > 0 && height > 0)
		{
			game.SetScreenSize(width,height);
		}
	}
	public Boolean IsFullscreenMode()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return false;
		}
		return game.IsFullscreenMode();
	}
	public void SetWindowPos(int x, int y)
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.SetWindowPos(x,y);
		}
	}
	/// <summary>
	/// Writes through x and y only when it returns true, so on false the caller's values are left
	/// as they were.
	/// </summary>
	public unsafe Boolean GetWindowPos(int* x, int* y)
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return false;
		}
		int iX = game.GetWindowPosX();
		int iY = game.GetWindowPosY();
		// A negative coordinate is clamped to 0 unless both are negative, which reports failure.
		// For example, (-5, 20) gives (0, 20) and true, (10, -3) gives (10, 0) and true, and (-5,
		// -3) returns false with nothing written.
		if(iX < 0)
		{
			if(iY < 0)
			{
				return false;
			}
			iX = 0;
		}
		iY = (iY < 0) ? 0 : iY;
		*x = iX;
		*y = iY;
		return true;
	}

	public int GetViewQuality()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return FAIL_CODE;
		}
		return game.GetViewQuality();
	}

	public double GetViewScale()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return FAIL_CODE;
		}
		return game.GetViewScale();
	}

	public int GetSoundQuality()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return FAIL_CODE;
		}
		return game.GetSoundQuality();
	}

	public double GetSoundVolume()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return FAIL_CODE;
		}
		return game.GetSoundVolume();
	}

	public Boolean IsMenuVisible()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return false;
		}
		return game.IsMenuVisible();
	}

	public void MenuOverlayStart()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.MenuActiveStart();
		}
	}

	public void MenuOverlayStop()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.MenuActiveStop();
		}
	}

	/// <summary>
	/// Unlike the other numeric getters, returns 0 rather than FAIL_CODE when there is no game
	/// window.
	/// </summary>
	public double GetMenuSize()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return 0;
		}
		return game.GetMenuSize();

	}

	public Boolean IsMenuOpen()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return false;
		}
		return game.IsMenuOpen();
	}

	/// <summary>
	/// Both strings are converted only when a game window exists; a null pointer becomes a null
	/// string.
	/// </summary>
	public unsafe void StartErrorView(sbyte* strKey, sbyte* code)
	{
		if(m_game != null)
		{
			String key = Marshal.PtrToStringAnsi((IntPtr)strKey);
			String codeStr = Marshal.PtrToStringAnsi((IntPtr)code);
			m_game.StartErrorView(key, codeStr);
		}
	}

	public void StopErrorView()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.StopErrorView();
		}
	}

	public void StartConnectionDownView()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.StartConnectionDownView();
		}
	}
	public void StopConnectionDownView()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.StopConnectionDownView();
		}
	}
	public void StartNetworkAttentionView()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.StartNetworkAttentionView();
		}
	}
	public void StopNetworkAttentionView()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.StopNetworkAttentionView();
		}
	}
	public void UpdateNetworkCheckValue(double speed, double elapsed, double delay)
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.SetNetworkCheckValue(speed, elapsed, delay);
		}
	}
	public void StopNetworkCheckView()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.StopNetworkCheckView();
		}
	}
	public unsafe void OpenResultPage(sbyte* url)
	{
		// Converted with the string(sbyte*) constructor before the null check, so the pointer is
		// read even when there is no game window.
		String resultUrl = new string(url);
		if(m_game != null)
		{
			m_game.OpenResultPage(resultUrl);
		}
	}

	public Boolean IsPushedErrorViewOK()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return false;
		}
		return game.IsPushedErrorViewOK();
	}
	public Boolean IsPushedConnectionDownViewOK()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return false;
		}
		return game.IsPushedConnectionDownViewOK();
	}

	public Boolean IsHelpOpen()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return false;
		}
		return game.IsHelpOpen();
	}
	/// <summary>
	/// Turns on the menu's pad configuration, which IsGamePadOn reads back.
	/// </summary>
	public void GamePadOn()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game != null)
		{
			game.MenuPadConfigOn();
		}
	}
	public Boolean IsGamePadOn()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return false;
		}
		return game.IsMenuPadConfigOn();
	}

	public Boolean IsConfigPadOpen()
	{
		ClientPresentations.RenderGame game = m_game;
		if(game == null)
		{
			return false;
		}
		return game.IsPadConfigOpen();
	}
}
