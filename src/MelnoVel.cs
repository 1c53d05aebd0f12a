/*
 * Runs one code-generation pass over a list of protocol files and holds the state that the reader
 * shares across that pass. deal stores the root and output folders and creates the structure
 * registry and the history, dealt and dealing sets. It then reads the history from the .ALProtocol
 * folder, calls ALProtocolReader.readProto for each listed file, writes history and log back, and
 * clears everything. During the pass the reader calls back into the single instance to register
 * and look up structures, import files, check whether a file changed since its last output, and
 * log. Path keys are lowercased, so lookups ignore case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace MelnoVel
{
    class MelnoVel
    {
        #region 成员变量

        private string rootPath;
        private string csharpOutPath;
        private string javaOutPath;
        private List<FileListItem> dealFileList;
        /// <summary>
        /// Maps a lowercased file path to its last write time as DateTime.ToBinary. It is loaded
        /// from and saved to ALProto.hist.
        /// </summary>
        private Dictionary<string, long> dealHistoryFileDic;
        /// <summary>
        /// Files finished in this pass, so a file imported by several others is read once.
        /// </summary>
        private HashSet<string> dealedFileSet;
        /// <summary>
        /// Files whose reading has started but not ended. Meeting one again means an import cycle.
        /// </summary>
        private HashSet<string> dealingFileSet;
        private List<string> logList;
        /// <summary>
        /// Structures keyed by lowercased command path. The field is null outside a pass, which
        /// makes regStructure and getStructure do nothing.
        /// </summary>
        private Dictionary<string, _AALProtocolBasicStructure> readedProtocolStructureDic;
        /// <summary>
        /// Set for the length of a pass so that a second deal call is refused.
        /// </summary>
        private bool isDealing;
        /// <summary>
        /// When true, every parsed file is output regardless of history.
        /// </summary>
        private bool ignoreHistory;

        #endregion

        #region 构造析构

        static MelnoVel g_instance = new MelnoVel ();

        static public MelnoVel Instance
        {
            get
            {
                if ( g_instance == null )
                {
                    g_instance = new MelnoVel ();
                }

                return g_instance;
            }
        }

        protected MelnoVel ()
        {
            dealFileList = null;
            isDealing = false;
            ignoreHistory = false;
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// The collections are created fresh for each pass, so nothing from an earlier pass carries
        /// over except what the history file holds.
        /// </summary>
        public void deal ( bool _ignoreHistory, string _rootPath, string _csharpOutPath, string _javaOutPath, List<FileListItem> _dealFileList )
        {
            if ( isDealing == true )
            {
                MessageBox.Show ( "正在进行协议处理... ..." );
                return;
            }

            rootPath = _rootPath;
            csharpOutPath = _csharpOutPath;
            javaOutPath = _javaOutPath;
            dealFileList = _dealFileList;
            isDealing = true;
            ignoreHistory = _ignoreHistory;

            readedProtocolStructureDic = new Dictionary<string, _AALProtocolBasicStructure> ();

            dealHistoryFileDic = new Dictionary<string, long> ();
            dealedFileSet = new HashSet<string> ();
            dealingFileSet = new HashSet<string> ();
            logList = new List<string> ();

            // The settings folder must exist before history is read and before history and log are
            // written into it.
            _checkSettingFolder ();
            _initDealHistory ();

            try
            {
                for ( int i = 0; i < _dealFileList.Count; ++i )
                {
                    ALProtocolReader.readProto ( _dealFileList [ i ] );
                }
            }
            catch ( Exception ex )
            {
                // A failure stops the pass. It is logged, and the state below is still cleared so
                // that the next pass can run.
                addLog ( "deal protocol files error: " + ex.Message );
            }

            // History and log are written after the files are processed. A file's history changes
            // only once its output is written, so a failed file is read again on the next run.
            _rewriteHistory ();
            _rewriteLog ();

            readedProtocolStructureDic.Clear ();
            readedProtocolStructureDic = null;

            dealHistoryFileDic.Clear ();
            dealHistoryFileDic = null;

            dealedFileSet.Clear ();
            dealedFileSet = null;

            dealingFileSet.Clear ();
            dealingFileSet = null;

            logList.Clear ();
            logList = null;

            rootPath = "";
            csharpOutPath = "";
            javaOutPath = "";
            // The list passed in by the caller is emptied here, so a caller that keeps a reference
            // to it will find it empty.
            dealFileList.Clear ();
            dealFileList = null;
            // Cleared last so that another pass may start.
            isDealing = false;
        }

        /// <summary>
        /// 获取java输出路径
        /// </summary>
        /// <returns></returns>
        public string getJavaOutputPath ()
        {
            return javaOutPath;
        }

        /// <summary>
        /// 获取c#输出路径
        /// </summary>
        /// <returns></returns>
        public string getCSharpOutputPath ()
        {
            return csharpOutPath;
        }

        /// <summary>
        /// 判断文件是否需要生成
        /// </summary>
        /// <param name="_filePath">文件路径</param>
        /// <returns>是否生成</returns>
        public bool isFileNeedOutput ( string _filePath )
        {
            // Forced output skips the timestamp check entirely.
            if ( ignoreHistory == true )
            {
                return true;
            }

            string lowFilePath = _filePath.ToLower ();

            FileInfo info = new FileInfo ( _filePath );

            if ( info == null )
            {
                return false;
            }

            // Times are compared as exact ToBinary values. Example: a file saved after its last
            // output has a new value, so it is output again; an untouched file matches and is
            // skipped.
            long dateTimeVal = info.LastWriteTime.ToBinary ();

            if ( dealHistoryFileDic.ContainsKey ( lowFilePath ) == false )
            {
                return true;
            }

            if ( dealHistoryFileDic [ lowFilePath ] != dateTimeVal )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 添加文件处理记录
        /// </summary>
        /// <param name="_filePath">文件路径</param>
        public void addFileDealHistory ( string _filePath )
        {
            string lowFilePath = _filePath.ToLower ();

            FileInfo info = new FileInfo ( _filePath );

            if ( info == null )
            {
                return;
            }

            // Stores the current write time, the same value isFileNeedOutput compares against, so
            // an unchanged file is skipped on the next pass.
            long dateTimeVal = info.LastWriteTime.ToBinary ();

            if ( dealHistoryFileDic.ContainsKey ( lowFilePath ) == false )
            {
                dealHistoryFileDic.Add ( lowFilePath, dateTimeVal );
                return;
            }

            dealHistoryFileDic [ lowFilePath ] = dateTimeVal; 
        }

        public void addDealedFile ( string _fullPath )
        {
            string lowFullPath = _fullPath.ToLower ();

            if ( dealedFileSet.Contains ( lowFullPath ) == true )
            {
                return;
            }

            dealedFileSet.Add ( lowFullPath );
        }

        public bool isFileDealed ( string _fullPath )
        {
            string lowFullPath = _fullPath.ToLower ();

            if ( dealedFileSet.Contains ( lowFullPath ) == true )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false when the path is already being read, which readProto reports as an
        /// infinite import loop.
        /// </summary>
        public bool addDealingFile ( string _fullPath )
        {
            string lowFullPath = _fullPath.ToLower ();

            if ( dealingFileSet.Contains ( lowFullPath ) == true )
            {
                return false;
            }

            dealingFileSet.Add ( lowFullPath );

            return true;
        }

        /// <summary>
        /// Returns false when the path was not in the set, a case readProto logs.
        /// </summary>
        public bool removeDealingFile ( string _fullPath )
        {
            string lowFullPath = _fullPath.ToLower ();

            if ( dealingFileSet.Contains ( lowFullPath ) == false )
            {
                return false;
            }

            dealingFileSet.Remove ( lowFullPath );

            return true;
        }

        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="_log">日志</param>
        public void addLog ( string _log )
        {
            if ( null == _log )
            {
                return;
            }

            // Messages go to the console at once and to the in-memory list that _rewriteLog writes
            // at the end of the pass.
            Console.WriteLine ( _log );

            logList.Add ( _log );
        }

        public void importFile ( string _protocolPath )
        {
            // The imported path is relative to the root folder. Example: 'net\login.alpro' under
            // root 'C:\work' gives 'C:\work\net\login.alpro'.
            string fullPath = rootPath + "\\" + _protocolPath;

            FileListItem newItem = new FileListItem ();
            newItem.name = _protocolPath;
            newItem.protocolPath = _protocolPath;
            newItem.fullPath = fullPath;

            // Reading happens immediately and recursively, inside the importing file's parse.
            ALProtocolReader.readProto ( newItem );
        }

        public void regStructure ( _AALProtocolBasicStructure _structureObj )
        {
            if ( readedProtocolStructureDic == null )
            {
                return;
            }

            string lowCommandPath = _structureObj.getProtocolCommandPath ().ToLower ();

            // A second structure with the same path, in any letter case, is logged and dropped,
            // and the first one stays registered.
            if ( readedProtocolStructureDic.ContainsKey ( lowCommandPath ) == true )
            {
                addLog ( _structureObj.getProtocolCommandPath () + " Already Registed!" );
                return;
            }

            readedProtocolStructureDic.Add ( lowCommandPath, _structureObj );
        }

        public _AALProtocolBasicStructure getStructure ( string _protocolCommandPath )
        {
            if ( readedProtocolStructureDic == null )
            {
                return null;
            }

            string lowCommandPath = _protocolCommandPath.ToLower ();

            if ( readedProtocolStructureDic.ContainsKey ( lowCommandPath ) == false )
            {
                return null;
            }

            return readedProtocolStructureDic [ lowCommandPath ];
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 初始化setting文件夹
        /// </summary>
        protected void _checkSettingFolder ()
        {
            if ( Directory.Exists ( rootPath + "\\.ALProtocol" ) == false )
            {
                Directory.CreateDirectory ( rootPath + "\\.ALProtocol" );
            }
        }

        /// <summary>
        /// 读取历史记录
        /// </summary>
        protected void _initDealHistory ()
        {
            StreamReader reader = null;

            try
            {
                // A missing history file leaves the history empty, so every file counts as
                // changed.
                reader = new StreamReader ( rootPath + "\\.ALProtocol\\ALProto.hist" );
            }
            catch ( Exception )
            {
                return;
            }

            if ( reader == null )
            {
                return;
            }

            while ( false == reader.EndOfStream )
            {
                string lineStr = reader.ReadLine ();

                if ( null == lineStr || lineStr.Length <= 0 )
                {
                    continue;
                }

                // Each line is 'path|time'. Lines with fewer than two parts are skipped, and extra
                // parts are ignored.
                string [] separate = lineStr.Split ( '|' );

                if ( separate.Length < 2 )
                {
                    continue;
                }

                try
                {
                    string fullFileName = separate [ 0 ].ToLower ();
                    long lastModifiedTime = long.Parse ( separate [ 1 ] );

                    // A bad number, or a path listed twice, throws here. The message is shown in a
                    // dialog and the line is skipped.
                    dealHistoryFileDic.Add ( fullFileName, lastModifiedTime );
                }
                catch ( Exception ex )
                {
                    MessageBox.Show ( ex.Message );
                    continue;
                }
            }

            reader.Close ();
        }

        /// <summary>
        /// 重写处理记录
        /// </summary>
        protected void _rewriteHistory ()
        {
            FileStream outFile = null;
            StreamWriter writer = null;

            try
            {
                string writeFileName = rootPath + "\\.ALProtocol\\ALProto.hist";
                // The old file is deleted and rewritten whole, in the same 'path|time' format that
                // _initDealHistory reads.
                File.Delete ( writeFileName );
                outFile = new FileStream ( writeFileName, FileMode.OpenOrCreate );
                writer = new StreamWriter ( outFile );
            }
            catch ( Exception ex )
            {
                MessageBox.Show ( ex.Message );
                return;
            }

            if ( writer == null )
            {
                return;
            }

            foreach ( string itemStr in dealHistoryFileDic.Keys )
            {
                long lastModDaytime = dealHistoryFileDic [ itemStr ];
                writer.WriteLine ( itemStr + "|" + lastModDaytime );
            }

            writer.Close ();
            outFile.Close ();
        }

        /// <summary>
        /// 重写错误日志
        /// </summary>
        protected void _rewriteLog ()
        {
            FileStream outFile = null;
            StreamWriter writer = null;

            try
            {
                string writeFileName = rootPath + "\\.ALProtocol\\ALProtocolError.log";
                // The log is replaced on each pass, so it holds only this pass's messages.
                File.Delete ( writeFileName );
                outFile = new FileStream ( writeFileName, FileMode.OpenOrCreate );
                writer = new StreamWriter ( outFile );
            }
            catch ( Exception ex )
            {
                MessageBox.Show ( ex.Message );
                return;
            }

            if ( writer == null )
            {
                return;
            }

            foreach ( string itemStr in logList )
            {
                writer.WriteLine ( itemStr );
            }

            writer.Close ();
            outFile.Close ();
        }

        #endregion
    }
}
