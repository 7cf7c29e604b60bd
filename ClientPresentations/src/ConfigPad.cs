/*
 * Fetches a game's pad description as JSON from a settings server, caches the images it names on
 * disk, and turns it into an editable list of button mappings. The ConfigPad constructor runs init
 * on a background task. There, SystemSettings.load downloads and parses the JSON and calls
 * cacheImage for each image, then init merges the server defaults with the comma-separated
 * assignment kept in Settings. When the merge ends, ConfigPadWindow.isReady is set, and the window
 * reads and changes padConfig through settingPad, reset, save and getPadConfig. Each ConfigData
 * holds one mapping's current and default pad value and raises PropertyChanged so a bound grid
 * shows its label.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Net;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Media.Imaging;
using System.Threading.Tasks;
using ClientPresentations.Properties;
using System.Collections.Generic;

namespace ClientPresentations {

    [DataContract]
    class SystemSettings {
        [DataContract]
        public class Parameter {
            [DataMember]
            public string name { get; set; }
            [DataMember]
            public string input { get; set; }
            [DataMember]
            public string image { get; set; }
        };
        [DataMember]
        public string version { get; set; }
        [DataMember]
        public string type { get; set; }
        [DataMember]
        public string DtoAValue { get; set; }
        [DataMember]
        public string AtoDBorder { get; set; }
        [DataMember]
        public string image { get; set; }
        [DataMember]
        public List<Parameter> parameters { get; set; }

        /// <summary>
        /// Fixed part of the JSON file name, so for gameId "g1" load requests
        /// &lt;base&gt;g1/g1_1.0.0.0.json.
        /// </summary>
        const string systemVersion = "1.0.0.0";
        static string baseurl { get { return Properties.Settings.Default.PadSettingsUrl; } }
        /// <summary>
        /// Returns the parsed settings only when the JSON and every non-empty image it names are
        /// cached. A failed image gives null, and network or parse errors throw to the caller; init
        /// catches them.
        /// </summary>
        public SystemSettings load( string gameId ) {
            SystemSettings ss = null;
            string url = baseurl + gameId + "/" + gameId + "_" + systemVersion + ".json";

            //Jsonを取ってくる
            using( WebResponse resp = WebRequest.Create( url ).GetResponse() ){
                using (Stream stream = resp.GetResponseStream()) {
                    // The body is decoded as Shift_JIS and re-encoded as UTF-8, so the serializer,
                    // which reads Unicode-encoded JSON, sees the same text.
                    StreamReader sr = new System.IO.StreamReader( stream, Encoding.GetEncoding( "Shift_JIS" ) );
                    var allText = sr.ReadToEnd();

                    MemoryStream mstream = new MemoryStream(Encoding.UTF8.GetBytes( allText ));
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(SystemSettings));
                    ss = (SystemSettings)serializer.ReadObject( mstream );

                    sr.Close();
                }
            }
            if( ss == null ){
                //jsonがない
                return null;
            }

            //画像を取ってくる
            if(ss.image != "") {
                // The overall image, shown when no row is selected, must cache too, or the whole
                // load fails.
                if (!cacheImage( gameId, ss.image) ) {
                    return null;
                }
            }
            // parameters must be present. Empty image names are skipped; a null name reaches
            // cacheImage, returns false and fails the whole load.
            for( int i=0; i<ss.parameters.Count; i++ ) {
                string filename = ss.parameters[ i ].image;
                if( filename != "" ){
                    if ( !cacheImage( gameId, filename ) ) {
                        return null;
                    }
                }
            }
            return ss;
        }

        /// <summary>
        /// Returns true when the file is already in the game's cache folder or has just been
        /// downloaded there. An empty name, no cache folder, or a name that resolves outside that
        /// folder gives false, and network or file errors throw.
        /// </summary>
        public bool cacheImage( string gameId, string filename ) {
            string url = baseurl + gameId + "/" + filename;
            string cacheDir = PathManager.GetCacheDir(gameId);
            if (filename == null || filename == "") return false ;
            if (cacheDir == null) return false ;
            if (!isInsideDir(cacheDir, cacheDir + "/" + filename)) return false ;

            // A file already present counts as cached, and no request is made.
            if (File.Exists(cacheDir + "/" + filename)) {
                return true;
            }

            //ダウンロード開始
            WebRequest req = WebRequest.Create( url );
            using (WebResponse res = req.GetResponse()) {
                // The image is written to a .part file, emptied first, and takes its own name only
                // once whole, so a download cut off midway leaves nothing that counts as cached.
                using (FileStream fo = new FileStream(cacheDir + "/" + filename + ".part", FileMode.Create, FileAccess.Write)) {
                    using (Stream st = res.GetResponseStream()) {
                        int bufferLength;
                        byte[] buffer = new byte[1024];

                        // Copies until Read returns 0, the end of the response body.
                        while ((bufferLength = st.Read(buffer, 0, buffer.Length)) > 0) {
                            fo.Write(buffer, 0, bufferLength);
                        }
                        // The file is closed before the rename because a file still open for
                        // writing cannot be moved.
                        fo.Close();
                        File.Move(cacheDir + "/" + filename + ".part", cacheDir + "/" + filename);
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves both paths and checks the prefix, ignoring case. For example, dir C:\c\g1 with
        /// filename ..\x.png resolves to C:\c\x.png, which does not start with C:\c\g1\, so the
        /// result is false.
        /// </summary>
        private static bool isInsideDir( string dir, string path ) {
            // The single trailing separator keeps a sibling folder such as C:\c\g10 from passing
            // as inside C:\c\g1.
            string baseFull = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
    };

    public class ConfigPad {
        /// <summary>
        /// Selects which threshold getSystemValue parses from the server settings.
        /// </summary>
        public enum SYSTEM_VALUE {
            A_TO_D_BORDER,
            D_TO_A_VALUE
        };

        /// <summary>
        /// Null until init loads it, and it stays null if loading failed; in that case isReady
        /// never becomes true.
        /// </summary>
        private SystemSettings padSystem;
        private string gameId;
        /// <summary>
        /// The window told to move its selection on after each assignment; it is set only from the
        /// window's Loaded handler.
        /// </summary>
        private  ConfigPadWindow logic;

        public void setLogic( ConfigPadWindow logic ) {
            this.logic = logic;

        }

        /// <summary>
        /// Returns at once. init runs on a thread-pool task, so padConfig stays null until it
        /// finishes.
        /// </summary>
        public ConfigPad( string gameId ) {
            this.gameId = gameId;
            Task.Factory.StartNew(() => init());
        }

        //////////////////////////////////////////////////////////////////////
        /// 
        /// コンフィグファイルとサーバからの取ってくるデータを元に次の2点を行う
        /// エディタ上に表示する情報の決定
        /// 現在情報と違う場合は以降の値を上書きして設定する
        /// 
        //////////////////////////////////////////////////////////////////////
        public const int IMAGE_INDEX_SYSTEM = -1;
        /// <summary>
        /// The saved assignment string holds the version at index 0, then one pad value per
        /// parameter from index 1, e.g. "1.1,11,12,13" for three parameters.
        /// </summary>
        private const int PARAM_SYSTEM_VERSION_INDEX = 0;
        private const int PARAM_DATA_START_INDEX = 1;
        /// <summary>
        /// One entry per server parameter, in server order, so a row index here is also a parameter
        /// index.
        /// </summary>
        public List<ConfigData> padConfig;

        public void init() {
            try {
                padSystem = new SystemSettings().load(gameId);
            }catch( Exception ){}
            if (padSystem == null) {
                return;
            }
            
            var padConfigAssign = Settings.Instance.getPadConfigAssign(gameId).Split(',');//config
            int serverData = padSystem.parameters.Count;//サーバ
            padConfig = new List<ConfigData>();
            bool needOverwrite = false;

            //保存してあるバージョンとサーババージョンが違った時とか
            if( padConfigAssign.Length < serverData + PARAM_DATA_START_INDEX ){
                // With too few stored values or a different version, the stored list can't be
                // matched to the server list, so every row takes its server default. For example,
                // server version "2" with three parameters and stored "1,5,6,7": the length 4 is
                // enough, but "1" differs, so the rows get the server inputs.
                needOverwrite = true;

            }else if( !padConfigAssign[PARAM_SYSTEM_VERSION_INDEX].Equals( padSystem.version ) ){
                needOverwrite = true;

            }
            for( int i=0; i<serverData; i++ ){
                string fromConfig = needOverwrite ? padSystem.parameters[i].input : padConfigAssign[PARAM_DATA_START_INDEX + i];
                int padSet = 0;
                int padDefault = 0;
                try{
                    // A default that isn't an integer becomes 0.
                    padDefault = int.Parse( padSystem.parameters[ i ].input );
                    
                }catch(Exception e) {
                    padDefault = 0;
                }
                try{
                    // A stored value that isn't an integer falls back to the row's default.
                    padSet = int.Parse( fromConfig );
                }catch( Exception e ){
                    padSet = padDefault;
                }
                padConfig.Add( new ConfigData(padSystem.parameters[i].name, padSet, padDefault) );
            }
            // Set only after every row has been added, since the window's static getters read
            // padConfig once this is true.
            ConfigPadWindow.isReady = true;
        }

        //デフォルトに戻す
        public void reset() {
            // Each row returns to its server default. Nothing is saved here; the new values reach
            // Settings on the next save.
            for( int i=0; i<padConfig.Count; i++ ){
                padConfig[i].reset();
            }
        }

        //現在設定をファイルに保存する
        public void save() {
            // Writes the version and then one value per row. A row holding 0 is stored as its
            // server default instead: with input "12" it is saved as "12", and with an unparsable
            // input as "0".
            int dataCount = padSystem.parameters.Count;
            string [] fileData = new string [ dataCount + PARAM_DATA_START_INDEX];
            fileData[PARAM_SYSTEM_VERSION_INDEX] = padSystem.version;
            for (int i = 0; i < dataCount; i++) {
                int pad = padConfig[i].get();
                if( pad == 0 ){
                    try{
                        pad = int.Parse(padSystem.parameters[i].input);
                    }catch( Exception e ){
                        pad = 0;
                    }
                }
                fileData[PARAM_DATA_START_INDEX + i] = pad.ToString();
            }
            Settings.Instance.setPadConfigAssign( gameId, string.Join( ",", fileData ) );
        }

        //ボタン押下情報から設定する
        public void settingPad( int id, int keyCode ) {
            // Swaps rather than duplicates. With row 0 = 11 and row 1 = 12, settingPad(0, 12)
            // finds 12 in row 1, gives row 1 row 0's old 11, and then row 0 gets 12.
            for( int i=0; i<padConfig.Count; i++ ){
                if( id != i ){
                    if( padConfig[i].get() == keyCode ){
                        //入れ替える
                        int preValue = padConfig[id].get();
                        padConfig[i].set( preValue );
                    }
                }
            }
            padConfig[id].set( keyCode );
            // Each assignment is saved at once, before the window moves its selection on.
            save();

            if( logic != null ){
                logic.SetSettings();
            }
        }

        //UIでグリッドを選択した時に表示するイメージ
        public BitmapImage getImage( int id ) {
            // An id of -1 gives the overall image and a row index gives that parameter's image.
            // Any other id leaves the name empty and returns null. The file is read from the cache
            // folder that load filled.
            string filename = "";
            if( id == IMAGE_INDEX_SYSTEM ){
                filename = padSystem.image;
            }else if(  padSystem.parameters.Count > id){
                filename = padSystem.parameters[id].image;
            }
            if (filename == "") {
                return null;
            }
            return new BitmapImage(new Uri(PathManager.GetCacheDir(gameId) + "/" + filename));
        }

        /// <summary>
        /// A parse failure or an unknown selector returns 0.
        /// </summary>
        public int getSystemValue( SYSTEM_VALUE value ) {
            try {
                switch (value) {
                    case SYSTEM_VALUE.A_TO_D_BORDER:
                        return int.Parse(padSystem.AtoDBorder);
                    case SYSTEM_VALUE.D_TO_A_VALUE:
                        return int.Parse(padSystem.DtoAValue);
                    default:
                        return 0;
                }
            } catch( Exception ) {
                return 0;
            }
        }

        /// <summary>
        /// Maps a raw input to its configured pad by finding the parameter whose default equals it.
        /// With defaults 11 and 12 and rows now holding 12 and 11, input 11 returns 12; input 5
        /// matches none and is returned unchanged.
        /// </summary>
        public int getPadConfig( int input ) {
            for( int i=0; i<padSystem.parameters.Count; i++ ){
                int org = 0;
                try{
                    org = int.Parse(padSystem.parameters[i].input);
                }catch( Exception ){
                    org = 0;
                }
                if( org == input ){
                    return padConfig[i].get();
                }
            }
            return input;
        }

        public class ConfigData:INotifyPropertyChanged {
            /// <summary>
            /// Indexed by pad value, giving the resource key of the label shown for it; pad values
            /// outside 0 to 24 throw when they index it.
            /// </summary>
            string[] CONFIG_NAME_KEY = {    "",
                                            "PAD_CONFIG_DPAD_UP",                //1
                                            "PAD_CONFIG_DPAD_DOWN",              //2
                                            "PAD_CONFIG_DPAD_LEFT",              //3
                                            "PAD_CONFIG_DPAD_RIGHT",             //4
                                            "PAD_CONFIG_START",                  //5
                                            "PAD_CONFIG_BACK",                   //6
                                            "PAD_CONFIG_LEFT_THUMB",             //7
                                            "PAD_CONFIG_RIGHT_THUMB",            //8
                                            "PAD_CONFIG_LEFT_SHOULDER",          //9
                                            "PAD_CONFIG_RIGHT_SHOULDER",         //10
                                            "PAD_CONFIG_A",                      //11
                                            "PAD_CONFIG_B",                      //12
                                            "PAD_CONFIG_X",                      //13
                                            "PAD_CONFIG_Y",                      //14
                                            "PAD_CONFIG_AXIS_LX_PLUS",           //15
                                            "PAD_CONFIG_AXIS_LX_MINUS",          //16
                                            "PAD_CONFIG_AXIS_LY_PLUS",           //17
                                            "PAD_CONFIG_AXIS_LY_MINUS",          //18
                                            "PAD_CONFIG_AXIS_RX_PLUS",           //19
                                            "PAD_CONFIG_AXIS_RX_MINUS",          //20
                                            "PAD_CONFIG_AXIS_RY_PLUS",           //21
                                            "PAD_CONFIG_AXIS_RY_MINUS",          //22
                                            "PAD_CONFIG_AXIS_LZ_PLUS",           //23
                                            "PAD_CONFIG_AXIS_RZ_PLUS",           //24
                     };
            public string name { get; set; }
            /// <summary>
            /// The display label, not the pad value; the window blanks it while a row waits for a
            /// press.
            /// </summary>
            private string _config;
            public string config {
                get { 
                    return this._config;
                }
                set {
                    this._config = value;
                    if (this.PropertyChanged != null) {
                        this.PropertyChanged( this, new PropertyChangedEventArgs( "config" ) );
                    }
                }
            }
            /// <summary>
            /// The current pad value, returned by get.
            /// </summary>
            public int pad;
            public int defaultValue;
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// The label is set through config so the binding's change event fires.
            /// </summary>
            public ConfigData( string name, int pad, int defaultPad ) {
                this.name = name;
                this.pad = pad;
                this.defaultValue = defaultPad;
                this.config = Resources.ResourceManager.GetString(CONFIG_NAME_KEY[pad]);
            }

            public void reset() {
                this.pad = defaultValue;
                this.config = Resources.ResourceManager.GetString(CONFIG_NAME_KEY[pad]);
                if (this.PropertyChanged != null) {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("config"));
                }
            }

            /// <summary>
            /// Sets the pad and relabels the row. It is used both for the pressed key and for the
            /// row that gives that key up in a swap.
            /// </summary>
            public void set( int pad ) {
                this.pad = pad;
                this.config = Resources.ResourceManager.GetString(CONFIG_NAME_KEY[pad]);
                if (this.PropertyChanged != null) {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("config"));
                }
            }

            public int get() {
                return this.pad;
            }

        };
    };
}
