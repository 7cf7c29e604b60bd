// Stands in for the client's native entry point (WinMainCRTStartup, which the native image holds):
// there is no game server, stream, video, audio or device here. It starts the managed half as the
// native side does and runs its views through the interop classes, without a stream.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

internal static class Program
{
    // The size of the game's picture before it is fitted to the screen.
    private const int GameWidth = 1280;
    private const int GameHeight = 720;

    /// <summary>
    /// The game id is the first argument. The negotiation window waits for OK, since no game server
    /// answers; the game window follows, and the settings and reports are saved once it closes.
    /// </summary>
    [STAThread]
    internal static unsafe void Main(string[] args)
    {
        Module1.LoadSettings();
        Module1.LoadReports();
        ClientPresentations.ConfigPadWindow.InitConfigPad(args.Length > 0 ? args[0] : "");

        Application app = new Application();
        int width = GameWidth;
        int height = GameHeight;
        Rect workArea = SystemParameters.WorkArea;
        Module1.FitScreenSize(null, &width, &height, (int)workArea.Width, (int)workArea.Height);
        int screenWidth = width;
        int screenHeight = height;

        // A plain window in place of the native negotiation window.
        Window negotiationWindow = new Window();
        negotiationWindow.Title = ClientPresentations.Properties.Resources.ApplicationTitle;
        negotiationWindow.Width = screenWidth;
        negotiationWindow.Height = screenHeight;
        DispNegoInterop negotiation = new DispNegoInterop();
        negotiation.CreateNegotiationView(new WindowInteropHelper(negotiationWindow).EnsureHandle());
        negotiationWindow.Show();
        IntPtr status = Marshal.StringToHGlobalAnsi("Connecting");
        negotiation.SetStatus((sbyte*)status);
        Marshal.FreeHGlobal(status);
        negotiation.StartSubmitWait();

        DispatcherTimer timer = new DispatcherTimer();
        timer.Interval = TimeSpan.FromMilliseconds(100);
        timer.Tick += (sender, e) =>
        {
            if (!negotiation.IsPushedSubmitButton())
            {
                return;
            }
            timer.Stop();
            // No native window receives the game window's messages here.
            RenderGameInterop game = new RenderGameInterop();
            game.CreateGameWindow(IntPtr.Zero);
            game.SetScreenSize(screenWidth, screenHeight);
            negotiationWindow.Close();
        };
        timer.Start();

        // Runs until the last window, the game window, closes.
        app.Run();
        Module1.SaveSettings();
        Module1.SaveReports();
    }
}
