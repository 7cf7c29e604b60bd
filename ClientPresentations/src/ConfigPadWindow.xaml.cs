/*
 * Window code that lets the user reassign pad buttons in a grid, plus a static facade that the
 * rest of the client calls for mapped input. InitConfigPad creates the shared ConfigPad, whose
 * background load sets isReady; until then GetConfigPad passes input through and the other getters
 * return 0. All editing state is static and shared by every window instance: the selected row, the
 * editing state, and a flag that waits for neutral input. NotifyInputPad feeds pad presses into
 * ConfigPad.settingPad, which calls back SetSettings to move the selection on.
 */
using ClientPresentations.Properties;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace ClientPresentations {
    /// <summary>
    /// ConfigPadWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ConfigPadWindow : Window {

        /// <summary>
        /// Null until InitConfigPad is called; Window_Loaded does nothing without it.
        /// </summary>
        static ConfigPad keyConfig = null;

        private int ROW_INDEX_NONE_SELECT = -1;
        static private int currentRow = -1;
        /// <summary>
        /// STATE_WAIT ignores pad input, STATE_SELECT_CONFIG assigns one clicked row, and
        /// STATE_SELECT_ALL_CONFIG walks every row from the first. The enum order also indexes
        /// statebar_TEXT.
        /// </summary>
        enum STATE {
            STATE_WAIT,
            STATE_SELECT_CONFIG,
            STATE_SELECT_ALL_CONFIG
        };
        static private STATE state = STATE.STATE_WAIT;
        /// <summary>
        /// Set by ConfigPad.init once its rows are built; every static getter checks it first.
        /// </summary>
        static public bool isReady = false;

        static public void InitConfigPad( string gameId ) {
            keyConfig = new ConfigPad( gameId );
        }

        static public int GetConfigPad( int input ) {
            if( !isReady ){
                return input;
            }
            return keyConfig.getPadConfig( input );
        }

        static public int GetConfigPadCount() {
            if( !isReady ){
                return 0;
            }
            return keyConfig.padConfig.Count;
        }

        static public int GetDtoAValue() {
            if (!isReady) {
                return 0;
            }
            return keyConfig.getSystemValue( ConfigPad.SYSTEM_VALUE.D_TO_A_VALUE );
        }

        static public int GetAtoDBorder() {
            if (!isReady) {
                return 0;
            }
            return keyConfig.getSystemValue( ConfigPad.SYSTEM_VALUE.A_TO_D_BORDER );
        }

        public ConfigPadWindow() {
            InitializeComponent();
        }

        //ウィンドウが開いた時に呼ばれる
        private void Window_Loaded( object sender, RoutedEventArgs e ) {
            if( keyConfig == null ){
                return;
            }
            keyConfig.setLogic( this );
            // The grid binds to the same ConfigData objects that ConfigPad edits, so label changes
            // show without rebinding.
            configGrid.ItemsSource = keyConfig.padConfig;
            state = STATE.STATE_WAIT;
            setCurrentIndex( ROW_INDEX_NONE_SELECT );
            Statusbar_Update();
            checkConfigImage();
        }

        private void Statusbar_Update() {
            string[] statebar_TEXT = {  "PAD_CONFIG_STATE_WAIT",
                                        "PAD_CONFIG_STATE_CONFIG",
                                        "PAD_CONFIG_STATE_ALL_CONFIG"};

            statusbar.Text = Properties.Resources.ResourceManager.GetString( statebar_TEXT[(int)state] );
        }

        /// <summary>
        /// Saves this game's mapping, once it is loaded, and then the settings store on every close.
        /// The close is never cancelled.
        /// </summary>
        private void Window_Closing( object sender, CancelEventArgs e ) {
            if( isReady ){
                keyConfig.save();
            }
            Settings.Save();
            e.Cancel = false;
        }

        //行を選択した時に行を表現する
        private void setCurrentIndex( int index ) {
            // An index below 0 or past the last row clears the selection and returns to
            // STATE_WAIT. This is also how the walk through all rows ends after the last row.
            if (index <= ROW_INDEX_NONE_SELECT || configGrid.Items.Count <= index) {
                //確定解除
                currentRow = ROW_INDEX_NONE_SELECT;
                configGrid.SelectedIndex = ROW_INDEX_NONE_SELECT;
                configGrid.UnselectAllCells();
                //state変更
                state = STATE.STATE_WAIT;
                return;
            }
            
            currentRow = index;

            // Column 1 is the cell made current for the selected row.
            DataGridCellInfo info = new DataGridCellInfo( configGrid.Items[currentRow], configGrid.Columns[1] );
            configGrid.Focus();
            configGrid.SelectedIndex = currentRow;
            configGrid.CurrentCell = info;

            for (int i = 0; i < configGrid.Items.Count; i++) {
                if (configGrid.Items[i] is ConfigPad.ConfigData) {
                    ConfigPad.ConfigData config = configGrid.Items[i] as ConfigPad.ConfigData;
                    if (i == currentRow) {
                        // The selected row's label is blanked to show that it is waiting for a
                        // press.
                        config.config = "";
                        continue;
                    } else {
                        if (config.config == "") {
                            // A row left blank from an earlier selection goes through reset(),
                            // which restores its default pad as well as its label.
                            config.reset();
                        }
                    }
                }
            }
        }

        //割り当てをその場設定に変数変更させる
        private void SettingButton_Click(object sender, RoutedEventArgs e) {
            // Starts the walk at row 0; each assignment then moves one row down.
            state = STATE.STATE_SELECT_ALL_CONFIG;
            setCurrentIndex( 0 );
            Statusbar_Update();

            checkConfigImage();
        }

        /// <summary>
        /// Set after each assignment. While it is true, non-zero input is ignored, so a button
        /// still held down does not also fill the next row.
        /// </summary>
        static private bool requestNeutralInput = false;
        static public void NotifyInputPad( int input ) {
            // An input of 0 is read as no button pressed, and it re-arms assignment.
            if (input == 0) {
                requestNeutralInput = false;
                return;
            }

            if (state == STATE.STATE_WAIT) {
                //キー割り当てを行なっている時だけ呼ぶ関数
                return;
            }

            if( requestNeutralInput ){
                return;
            }

            // currentRow is the row being assigned; settingPad saves the change and calls back
            // SetSettings.
            keyConfig.settingPad(currentRow, input);
        }

        public void SetSettings() {
            requestNeutralInput = true;
            //割り当てを確定した時に次を割り当てにするかを表現する
            switch( state ){
            // In STATE_WAIT neither case matches, and the selection is left as it is.
            case STATE.STATE_SELECT_ALL_CONFIG:
                setCurrentIndex( currentRow + 1 );
                break;
            case STATE.STATE_SELECT_CONFIG:
                setCurrentIndex( ROW_INDEX_NONE_SELECT );
                break;
            }
            Statusbar_Update();
            checkConfigImage();
        }

        //デフォルトに変える
        private void DefaultButton_Click(object sender, RoutedEventArgs e) {
            // Every row goes back to its server default; the values are saved on the next
            // assignment or when the window closes.
            keyConfig.reset();
            setCurrentIndex(ROW_INDEX_NONE_SELECT);
            Statusbar_Update();
            checkConfigImage();
        }

        private void checkConfigImage() {
            // Outside editing the overall image is shown; while editing, the image of the row
            // being assigned is shown.
            if (state == STATE.STATE_WAIT) {
                keyConfigImage.Source = keyConfig.getImage( ConfigPad.IMAGE_INDEX_SYSTEM );
            } else {
                keyConfigImage.Source = keyConfig.getImage(currentRow);
            }
        }

        //行を選択した時に呼ばれる
        private void configGrid_MouseLeftButtonUp( object sender, MouseButtonEventArgs e ) {
            DataGrid datagrid = sender as DataGrid;

            // A click that lands on no valid cell clears the selection.
            if( datagrid == null || datagrid.CurrentCell == null || !datagrid.CurrentCell.IsValid || datagrid.CurrentCell.Item == null ){
                setCurrentIndex(ROW_INDEX_NONE_SELECT);
            }else{
                // A click in either state switches to single-row mode, so a walk through all rows
                // stops here.
                if (state == STATE.STATE_WAIT) {
                    state = STATE.STATE_SELECT_CONFIG;
                } else if (state == STATE.STATE_SELECT_ALL_CONFIG) {
                    state = STATE.STATE_SELECT_CONFIG;
                }
                setCurrentIndex( datagrid.Items.IndexOf( datagrid.CurrentItem ) );
            }
            Statusbar_Update();
            checkConfigImage();

        }

    }
}
