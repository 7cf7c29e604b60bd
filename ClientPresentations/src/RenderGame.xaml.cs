/*
 * Hosts the game picture that native code draws. After SetRenderFunc gets two native function
 * pointers, every WPF frame calls render and then shows the returned Direct3D 9 surface through a
 * D3DImage. Window mode, fullscreen, picture scale and the menu checks all read and write the
 * shared Properties.Settings.Default, so the getters hand the stored choices back to callers. Mode
 * changes, menu choices and overlay views each call ReportsAccessor.ReportEndEvent with a
 * REPORT_KIND. The Start/Stop pairs add and remove one instance of each overlay view on viewLayer,
 * and the IsPushed methods poll their buttons.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

namespace ClientPresentations {
    /// <summary>
    /// The game window: the picture the native renderer draws, the menus, and the views shown over
    /// the picture. Window, view and sound choices live in Properties.Settings.
    /// </summary>
    public partial class RenderGame : Window {

        /// <summary>
        /// Read again on every access, so changes made by any window show up at once in every
        /// getter below.
        /// </summary>
        private static Properties.Settings settings {
            get { return Properties.Settings.Default; }
        }

        /// <summary>
        /// Created once and set as gameImage's source in the constructor; each frame swaps its back
        /// buffer rather than replacing the image.
        /// </summary>
        private readonly D3DImage d3dImage = new D3DImage();
        /// <summary>
        /// Both delegates stay null until SetRenderFunc succeeds, and the frame handler runs only
        /// after that.
        /// </summary>
        private GetBackbuffer getBackbuffer;
        private Render render;

        private int screenWidth;
        private int screenHeight;
        /// <summary>
        /// Set by MenuActiveStart and MenuActiveStop; it matters only in fullscreen, where it
        /// decides whether the menu bar shows.
        /// </summary>
        private bool menuActive = false;
        private bool padConfigOn = false;

        /// <summary>
        /// Each overlay field is null while its view is not shown; the Stop methods rely on that
        /// for their null checks.
        /// </summary>
        private DispError errorView;
        private ConnectionDown connectionDownView;
        private NetworkAttention networkAttentionView;
        private NetworkCheck networkCheckView;
        private HelpInfomation helpWindow;
        private ConfigPadWindow padConfigWindow;

        public RenderGame() {
            InitializeComponent();
            gameImage.Source = d3dImage;
            // Each stored setting is used as an item index in its menu, e.g. ViewScale 1 checks
            // the second item of menuViewScale.
            CheckItem( menuViewQuality, settings.ViewQuality );
            CheckItem( menuViewScale, settings.ViewScale );
            CheckItem( menuVideoDecoder, settings.VideoDecoder );
            CheckItem( menuSoundQuality, settings.SoundQuality );
            CheckItem( menuSoundVolume, settings.SoundVolume );
            // A negative coordinate in either setting means no stored position, and the window
            // keeps its default place.
            if( settings.WindowPosX >= 0 && settings.WindowPosY >= 0 ){
                Left = settings.WindowPosX;
                Top = settings.WindowPosY;
            }
            // The window opens in the stored mode.
            if( settings.FullScreen ){
                SetFullscreenMode();
            }else{
                SetWindowMode();
            }
        }

        /// <summary>
        /// The enum value is passed to the native report call as its underlying int.
        /// </summary>
        private static void Report( REPORT_KIND kind ) {
            ReportsAccessor.ReportEndEvent( (int)kind );
        }

        /// <summary>
        /// Checks the item at index in a choice menu and unchecks the others.
        /// </summary>
        private static void CheckItem( MenuItem group, int index ) {
            // Every entry of the group is cast to MenuItem, so the menu must contain only MenuItem
            // entries; an index outside the range leaves every item unchecked.
            for( int i = 0; i < group.Items.Count; i++ ){
                ((MenuItem)group.Items[i]).IsChecked = (i == index);
            }
        }

        /// <summary>
        /// Checks the clicked item of a choice menu and returns its index there.
        /// </summary>
        private static int Choose( object sender ) {
            // The sender must be a MenuItem whose logical parent is the MenuItem group; the index
            // is its position among the group's items.
            MenuItem item = (MenuItem)sender;
            MenuItem group = (MenuItem)item.Parent;
            int index = group.Items.IndexOf( item );
            CheckItem( group, index );
            return index;
        }

        //////////////////////////////////////////////////////////////////////
        /// 描画
        //////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Returns -1 when either native function is missing. Otherwise every frame WPF draws calls
        /// render, then shows the surface getBackbuffer returns.
        /// </summary>
        public int SetRenderFunc( IntPtr getBackbufferFunc, IntPtr renderFunc ) {
            // Both pointers are checked before either delegate is created, so a failed call
            // changes nothing.
            if( getBackbufferFunc == IntPtr.Zero || renderFunc == IntPtr.Zero ){
                return -1;
            }
            getBackbuffer = Marshal.GetDelegateForFunctionPointer<GetBackbuffer>( getBackbufferFunc );
            render = Marshal.GetDelegateForFunctionPointer<Render>( renderFunc );
            // Unsubscribing first means a repeated call still leaves exactly one subscription, so
            // each frame renders once.
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
            CompositionTarget.Rendering += CompositionTarget_Rendering;
            return 0;
        }

        private void CompositionTarget_Rendering( object sender, EventArgs e ) {
            // The native render runs before the surface is fetched, so the surface shown is the
            // one this frame has just drawn.
            render();
            IntPtr surface = getBackbuffer();
            // AddDirtyRect needs a surface; without one there is nothing to show yet.
            if( surface == IntPtr.Zero ){
                return;
            }
            // D3DImage needs Lock before SetBackBuffer and AddDirtyRect; after SetBackBuffer,
            // PixelWidth and PixelHeight give the new surface's size, so the whole surface is
            // marked dirty.
            d3dImage.Lock();
            d3dImage.SetBackBuffer( D3DResourceType.IDirect3DSurface9, surface );
            d3dImage.AddDirtyRect( new Int32Rect( 0, 0, d3dImage.PixelWidth, d3dImage.PixelHeight ) );
            d3dImage.Unlock();
        }

        private void Window_Closed( object sender, EventArgs e ) {
            // Rendering is a static event, so without this the closed window would stay subscribed
            // and its native render would keep being called.
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
        }

        //////////////////////////////////////////////////////////////////////
        /// ウィンドウ
        //////////////////////////////////////////////////////////////////////

        public void SetScreenSize( int width, int height ) {
            screenWidth = width;
            screenHeight = height;
            UpdatePictureSize();
        }

        /// <summary>
        /// In window mode the picture is the screen size times the view scale, and the window sizes
        /// to it. In fullscreen it fills the screen.
        /// </summary>
        private void UpdatePictureSize() {
            if( IsFullscreenMode() ){
                // NaN means automatic size, so the image stretches to fill its grid cell.
                gameImage.Width = double.NaN;
                gameImage.Height = double.NaN;
            }else{
                // For example, a 1280 by 720 screen with ViewScale 1 gives 1.5 times, which is
                // 1920 by 1080; SizeToContent then makes the window fit that.
                gameImage.Width = screenWidth * GetViewScale();
                gameImage.Height = screenHeight * GetViewScale();
            }
        }

        public void SetFullscreenMode() {
            settings.FullScreen = true;
            menuViewFullscreen.IsChecked = true;
            // SizeToContent is switched off before maximising, so the content size cannot override
            // the maximised size.
            SizeToContent = SizeToContent.Manual;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            WindowState = WindowState.Maximized;
            // The menu lies over the picture, and shows only while it is active.
            Grid.SetRow( pictureArea, 0 );
            Grid.SetRowSpan( pictureArea, 2 );
            UpdateMenuVisibility();
            UpdatePictureSize();
            // This report is sent for every switch, including the one the constructor makes, and
            // ViewFullscreen_Click sends a second report after it.
            Report( REPORT_KIND.REPORT_KIND_SET_FULLSCREEN );
        }

        public void SetWindowMode() {
            settings.FullScreen = false;
            menuViewFullscreen.IsChecked = false;
            // The state goes back to Normal first, so WidthAndHeight sizing applies to a window
            // that is no longer maximised.
            WindowState = WindowState.Normal;
            WindowStyle = WindowStyle.SingleBorderWindow;
            ResizeMode = ResizeMode.CanMinimize;
            SizeToContent = SizeToContent.WidthAndHeight;
            // In window mode the picture takes only the second row and leaves the first to the
            // menu bar.
            Grid.SetRow( pictureArea, 1 );
            Grid.SetRowSpan( pictureArea, 1 );
            UpdateMenuVisibility();
            UpdatePictureSize();
            Report( REPORT_KIND.REPORT_KIND_SET_WINDOW );
        }

        public bool IsFullscreenMode() {
            return settings.FullScreen;
        }

        public void SetWindowPos( int x, int y ) {
            Left = x;
            Top = y;
            // The settings are written even in fullscreen, so the position is kept for the next
            // time the window opens in window mode.
            settings.WindowPosX = x;
            settings.WindowPosY = y;
        }

        private void Window_LocationChanged( object sender, EventArgs e ) {
            // Only a move of the normal window is kept, so fullscreen leaves the last position.
            if( !IsFullscreenMode() && WindowState == WindowState.Normal ){
                // The casts drop the fraction of the device-independent position.
                settings.WindowPosX = (int)Left;
                settings.WindowPosY = (int)Top;
            }
        }

        public int GetWindowPosX() {
            return settings.WindowPosX;
        }

        public int GetWindowPosY() {
            return settings.WindowPosY;
        }

        public int GetViewQuality() {
            return settings.ViewQuality;
        }

        public double GetViewScale() {
            // ViewScale 0, 1 and 2 give 1.0, 1.5 and 2.0.
            return 1.0 + 0.5 * settings.ViewScale;
        }

        public int GetSoundQuality() {
            return settings.SoundQuality;
        }

        public double GetSoundVolume() {
            // The index counts down from full volume: 0 gives 1.0, 3 gives 0.7 and 10 gives 0.0.
            return (10 - settings.SoundVolume) / 10.0;
        }

        public void OpenResultPage( string url ) {
            try {
                // Any failure to start the process is swallowed, so the game window stays open.
                Process.Start( url );
            } catch { }
        }

        //////////////////////////////////////////////////////////////////////
        /// メニュー
        //////////////////////////////////////////////////////////////////////

        public void MenuActiveStart() {
            menuActive = true;
            UpdateMenuVisibility();
        }

        public void MenuActiveStop() {
            menuActive = false;
            UpdateMenuVisibility();
        }

        private void UpdateMenuVisibility() {
            // In window mode the bar always shows; in fullscreen it shows only while the menu is
            // active.
            menuBar.Visibility = ( !IsFullscreenMode() || menuActive ) ? Visibility.Visible : Visibility.Collapsed;
        }

        public bool IsMenuVisible() {
            return menuBar.Visibility == Visibility.Visible;
        }

        public double GetMenuSize() {
            return menuBar.ActualHeight;
        }

        public bool IsMenuOpen() {
            // Only the top-level items are checked; an open nested submenu counts because its
            // parent item is open too.
            return menuBar.Items.OfType<MenuItem>().Any( item => item.IsSubmenuOpen );
        }

        private void MenuFileExit_Click( object sender, RoutedEventArgs e ) {
            Close();
        }

        private void ViewQuality_Click( object sender, RoutedEventArgs e ) {
            int index = Choose( sender );
            settings.ViewQuality = index;
            // Adding the index to the base kind relies on the kinds for the menu's items following
            // the base one in order, e.g. the third item reports base + 2.
            Report( REPORT_KIND.REPORT_KIND_VIEW_QUALITY_MENU_SELECT + index );
        }

        private void ViewScale_Click( object sender, RoutedEventArgs e ) {
            int index = Choose( sender );
            settings.ViewScale = index;
            UpdatePictureSize();
            Report( REPORT_KIND.REPORT_KIND_VIEW_SCALE_MENU_SELECT + index );
        }

        private void ViewFullscreen_Click( object sender, RoutedEventArgs e ) {
            // The check state is read as the click has left it.
            if( menuViewFullscreen.IsChecked ){
                SetFullscreenMode();
                Report( REPORT_KIND.REPORT_KIND_FULLSCREEN_ON );
            }else{
                SetWindowMode();
                Report( REPORT_KIND.REPORT_KIND_FULLSCREEN_OFF );
            }
        }

        private void VideoDecoder_Click( object sender, RoutedEventArgs e ) {
            int index = Choose( sender );
            // The previous choice is kept even when the same item is chosen again, so both
            // settings may then hold the same index.
            settings.PrevVideoDecoder = settings.VideoDecoder;
            settings.VideoDecoder = index;
            Report( REPORT_KIND.REPORT_KIND_VIDEO_DECODER_MENU_SELECT + index );
        }

        private void SoundQuality_Click( object sender, RoutedEventArgs e ) {
            int index = Choose( sender );
            settings.SoundQuality = index;
            Report( REPORT_KIND.REPORT_KIND_SOUND_QUALITY_MENU_SELECT + index );
        }

        private void SoundVolume_Click( object sender, RoutedEventArgs e ) {
            int index = Choose( sender );
            settings.SoundVolume = index;
            Report( REPORT_KIND.REPORT_KIND_SOUND_VOLUME_MENU_SELECT + index );
        }

        public void MenuPadConfigOn() {
            padConfigOn = true;
            UpdatePadConfigMenu();
        }

        public bool IsMenuPadConfigOn() {
            return padConfigOn;
        }

        /// <summary>
        /// Pad config is offered once it is switched on and the pad mapping is ready; the mapping
        /// becomes ready on a worker thread, so this is checked again whenever the mouse reaches the
        /// menu bar.
        /// </summary>
        private void UpdatePadConfigMenu() {
            // isReady is read, not waited on, so a mapping that becomes ready later enables the
            // item only on the next mouse entry.
            menuPadConfig.IsEnabled = padConfigOn && ConfigPadWindow.isReady;
        }

        private void MenuBar_MouseEnter( object sender, System.Windows.Input.MouseEventArgs e ) {
            UpdatePadConfigMenu();
        }

        private void MenuPadConfig_Click( object sender, RoutedEventArgs e ) {
            Report( REPORT_KIND.REPORT_KIND_PAD_CONFIG_CLICK );
            // Only one pad config window at a time: a second click brings the open one to the
            // front.
            if( padConfigWindow != null ){
                padConfigWindow.Activate();
                return;
            }
            padConfigWindow = new ConfigPadWindow();
            padConfigWindow.Owner = this;
            // Clearing the field on close lets the next click create a new window and makes
            // IsPadConfigOpen false.
            padConfigWindow.Closed += ( s, args ) => padConfigWindow = null;
            padConfigWindow.Show();
        }

        public bool IsPadConfigOpen() {
            return padConfigWindow != null;
        }

        private void MenuHelp_Click( object sender, RoutedEventArgs e ) {
            Report( REPORT_KIND.REPORT_KIND_HELP_CLICK );
            if( helpWindow != null ){
                helpWindow.Activate();
                return;
            }
            helpWindow = new HelpInfomation();
            helpWindow.Owner = this;
            helpWindow.Closed += ( s, args ) => helpWindow = null;
            helpWindow.Show();
        }

        public bool IsHelpOpen() {
            return helpWindow != null;
        }

        //////////////////////////////////////////////////////////////////////
        /// 画面上の表示
        //////////////////////////////////////////////////////////////////////

        private void ShowView( UIElement view, REPORT_KIND kind ) {
            viewLayer.Children.Add( view );
            Report( kind );
        }

        private void HideView( UIElement view, REPORT_KIND kind ) {
            // The null check means Stop before any Start removes nothing and sends no report.
            if( view != null ){
                viewLayer.Children.Remove( view );
                Report( kind );
            }
        }

        /// <summary>
        /// key is a resource key. A code that is not empty shows on a line under the message.
        /// </summary>
        public void StartErrorView( string key, string code ) {
            // Stopping first removes and reports any earlier error view, so at most one is ever
            // shown.
            StopErrorView();
            errorView = new DispError();
            string message = Properties.Resources.ResourceManager.GetString( key );
            // For example, key text "Failed" with code "E12" shows "Failed" and "E12" on two
            // lines; an empty or null code shows the text alone.
            errorView.SetErrorMessage( string.IsNullOrEmpty( code ) ? message : message + "\n" + code );
            ShowView( errorView, REPORT_KIND.REPORT_KIND_ERROR_OPEN );
        }

        public void StopErrorView() {
            HideView( errorView, REPORT_KIND.REPORT_KIND_ERROR_CLOSE );
            errorView = null;
        }

        public bool IsPushedErrorViewOK() {
            // Stays false once the view is stopped, since the field is null again.
            return errorView != null && errorView.IsButtonClicked();
        }

        public void StartConnectionDownView() {
            StopConnectionDownView();
            connectionDownView = new ConnectionDown();
            ShowView( connectionDownView, REPORT_KIND.REPORT_KIND_CONNECTION_DOWN_OPEN );
        }

        public void StopConnectionDownView() {
            HideView( connectionDownView, REPORT_KIND.REPORT_KIND_CONNECTION_DOWN_CLOSE );
            connectionDownView = null;
        }

        public bool IsPushedConnectionDownViewOK() {
            return connectionDownView != null && connectionDownView.IsButtonClicked();
        }

        public void StartNetworkAttentionView() {
            StopNetworkAttentionView();
            networkAttentionView = new NetworkAttention();
            ShowView( networkAttentionView, REPORT_KIND.REPORT_KIND_ATTENTION_OPEN );
        }

        public void StopNetworkAttentionView() {
            HideView( networkAttentionView, REPORT_KIND.REPORT_KIND_ATTENTION_CLOSE );
            networkAttentionView = null;
        }

        public void SetCheckMode() {
            StopNetworkCheckView();
            networkCheckView = new NetworkCheck();
            ShowView( networkCheckView, REPORT_KIND.REPORT_KIND_NETWORK_CHECK_OPEN );
        }

        public void SetNetworkCheckValue( double speed, double elapsed, double delay ) {
            // Values are dropped when SetCheckMode has not shown a check view.
            if( networkCheckView != null ){
                networkCheckView.SetNetworkValue( speed, elapsed, delay );
            }
        }

        public void StopNetworkCheckView() {
            HideView( networkCheckView, REPORT_KIND.REPORT_KIND_NETWORK_CHECK_CLOSE );
            networkCheckView = null;
        }
    }
}
