/*
 * Holds shared helpers for the generator. One capitalises field names to build accessor names. The
 * other walks a folder tree recursively and collects every .alpro file with its full path and a
 * protocol path relative to the scanned folders.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MelnoVel
{
    /// <summary>
    /// alprotocol公共函数集合
    /// </summary>
    class ALProtocolCommonFun
    {
        #region 公共操作函数

        public static string UpperFirstChar ( string _str )
        {
            // Uppercases only the first character, e.g. 'score' becomes 'Score' for 'getScore'. An
            // empty string throws, because Substring(0, 1) needs at least one character.
            string UpperStr = _str.Substring ( 0, 1 ).ToUpper () + _str.Substring ( 1 );
            return UpperStr;
        }

        #endregion

        #region 静态函数

        /// <summary>
        /// 获取root目录下所有子协议定义文件
        /// </summary>
        /// <param name="_rootPath">root目录</param>
        /// <param name="_recList">返回列表</param>
        static public void GetAllChildrenProtocolFiles ( string _rootPath, string _protocolRootPath, List<FileListItem> _recList )
        {
            DirectoryInfo rootDict = new DirectoryInfo ( _rootPath );

            FileInfo [] fileInfoArray = rootDict.GetFiles ();
            foreach ( FileInfo fileInfo in fileInfoArray )
            {
                // The extension compare ignores case, so '.ALPRO' files are taken too.
                if ( string.Compare ( fileInfo.Extension, ".alpro", true ) != 0 )
                {
                    continue;
                }

                FileListItem addItem = new FileListItem ();
                addItem.fullPath = fileInfo.FullName;
                addItem.name = fileInfo.Name;
                // Swaps the scanned folder for the protocol root. Example: 'C:\work\net\a.alpro'
                // scanned under 'C:\work\net' with protocol root 'net' gives 'net\a.alpro'.
                addItem.protocolPath = addItem.fullPath.Replace ( _rootPath, _protocolRootPath );
                _recList.Add ( addItem );
            }

            DirectoryInfo [] dictInfoArray = rootDict.GetDirectories ();
            foreach ( DirectoryInfo info in dictInfoArray )
            {   
                // The ".ALProtocol" settings folder holds the history and the log, so it is never
                // scanned for protocol files.
                if ( string.Compare ( info.Name, ".ALProtocol", true ) == 0 )
                {
                    continue;
                }

                string childFullPath = _rootPath + "\\" + info.Name;

                // A child's protocol root is its name alone when the parent's is empty, otherwise
                // the parent's root plus the name, so two levels down gives 'net\sub'.
                if ( string.IsNullOrEmpty ( _protocolRootPath ) == true )
                {
                    GetAllChildrenProtocolFiles ( childFullPath, info.Name, _recList );
                }
                else
                {
                    GetAllChildrenProtocolFiles ( childFullPath, _protocolRootPath + "\\" + info.Name, _recList );
                }
            }
        }
        #endregion
    }
}
