/*
 * Parses .alpro protocol definition text into structure and enum objects and hands them to the
 * shared MelnoVel instance for registration and code output. readProto guards each file with the
 * dealt and dealing sets. _readStructure then strips comments line by line and splits the
 * accumulated text at ';', '{' and '}' into file commands, structure headers and member lines. An
 * import command calls MelnoVel.importFile, which re-enters readProto, so an imported file is
 * fully read and its structures are registered before the importing file goes on. A parse error is
 * logged and makes _readStructure return null, which skips registration, output and history for
 * that file.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;

namespace MelnoVel
{
    class ALProtocolReader
    {
        #region 静态方法

        /// <summary>
        /// Reads one protocol file during a MelnoVel.deal pass. A file already dealt in this pass
        /// returns at once. A file still in the dealing set means an import chain has come back to
        /// it, e.g. A imports B and B imports A; this is logged and reading stops.
        /// </summary>
        static public void readProto ( FileListItem _fileItemInfo )
        {
            if ( MelnoVel.Instance.isFileDealed ( _fileItemInfo.fullPath ) == true )
            {
                return;
            }

            if ( MelnoVel.Instance.addDealingFile ( _fileItemInfo.fullPath ) == false )
            {
                MelnoVel.Instance.addLog ( "protocol file: " + _fileItemInfo.fullPath + " deal function is in an infinite loop!" );
                return;
            }

            StreamReader reader = null;

            try
            {
                reader = new StreamReader ( _fileItemInfo.fullPath );
            }
            catch ( Exception ex )
            {
                MelnoVel.Instance.addLog ( "open file: " + _fileItemInfo.fullPath + " fail!" );
                MessageBox.Show ( ex.Message );
                // The path leaves the dealing set, so a later import of this file is not taken for
                // an infinite loop.
                MelnoVel.Instance.removeDealingFile ( _fileItemInfo.fullPath );
                return;
            }

            if ( reader == null )
            {
                return;
            }

            // The per-file info starts with an empty Java package and C# namespace. javapackage
            // and csharpspace commands fill it, and each structure header copies the values
            // current when it is read, so those commands must come before the structures that need
            // them.
            ALProtocolReadingFileInfo readFileInfo = new ALProtocolReadingFileInfo ();
            readFileInfo.protocolFilePath = _fileItemInfo.protocolPath;

            // Imports met while parsing are read here, recursively, before this call returns.
            List<_AALProtocolBasicStructure> newStructureList = _readStructure ( reader, readFileInfo );

            if ( newStructureList != null )
            {
                // Structures are registered whether or not the file changed, so other files can
                // still refer to them. Only output depends on the history check.
                bool needOutput = MelnoVel.Instance.isFileNeedOutput ( _fileItemInfo.fullPath );

                for ( int i = 0; i < newStructureList.Count; ++i )
                {
                    MelnoVel.Instance.regStructure ( newStructureList [ i ] );

                    if ( needOutput == true )
                    {
                        newStructureList [ i ].outputJavaFile ( MelnoVel.Instance.getJavaOutputPath () );
                        newStructureList [ i ].outputCSharpFile ( MelnoVel.Instance.getCSharpOutputPath () );
                    }
                }

                // History is updated only for a file that parsed, so a file with errors keeps its
                // old timestamp and is output again on the next pass.
                MelnoVel.Instance.addFileDealHistory ( _fileItemInfo.fullPath );
            }

            // Reached on both the success and the error path, so the reader is closed either way.
            reader.Close ();

            if ( MelnoVel.Instance.removeDealingFile ( _fileItemInfo.fullPath ) == false )
            {
                MelnoVel.Instance.addLog ( "protocol file: " + _fileItemInfo.fullPath + " remove from dealing file error!" );
            }

            // The file is marked dealt even after a parse error, so later imports of it in the
            // same pass do not read it again.
            MelnoVel.Instance.addDealedFile ( _fileItemInfo.fullPath );
        }

        /// <summary>
        /// Joins comment-free text across lines into dealStr and cuts complete commands from it.
        /// Text with no terminator yet stays in dealStr and is joined to the next line after a
        /// space, so a command may span lines. Returns the file's structures in the order they
        /// close, or null on the first error.
        /// </summary>
        static protected List<_AALProtocolBasicStructure> _readStructure ( StreamReader _fileReader, ALProtocolReadingFileInfo _fileInfo )
        {
            // True while inside a block comment that opened on an earlier line and has not closed
            // yet.
            bool isInDetailNote = false;
            string dealStr = "";

            _AALProtocolBasicStructure addingStructure = null;
            List<_AALProtocolBasicStructure> newStructureList = new List<_AALProtocolBasicStructure> ();

            while ( false == _fileReader.EndOfStream )
            {
                string tmpReaderStr = _fileReader.ReadLine ().Trim ();

                while ( tmpReaderStr.Length > 0 )
                {
                    if ( isInDetailNote == true )
                    {
                        int detailNoteEndPos = tmpReaderStr.IndexOf ( "*/" );

                        if ( -1 == detailNoteEndPos )
                        {
                            break;
                        }
                        else
                        {
                            tmpReaderStr = tmpReaderStr.Substring ( detailNoteEndPos + 2 );
                            isInDetailNote = false;
                        }
                    }

                    int simpleNotePos = tmpReaderStr.IndexOf ( "//" );
                    int detailNotePos = tmpReaderStr.IndexOf ( "/*" );

                    int nextNotePos = 0;
                    bool isMeetSimpleNote = false;

                    if ( -1 == detailNotePos && simpleNotePos >= 0 )
                    {
                        nextNotePos = simpleNotePos;
                        isMeetSimpleNote = true;
                    }
                    else if ( -1 == simpleNotePos && detailNotePos >= 0 )
                    {
                        nextNotePos = detailNotePos;
                        isInDetailNote = true;
                    }
                    else if ( -1 == simpleNotePos && -1 == detailNotePos )
                    {
                        nextNotePos = -1;
                    }
                    else if ( simpleNotePos < detailNotePos )
                    {
                        nextNotePos = simpleNotePos;
                        isMeetSimpleNote = true;
                    }
                    else if ( simpleNotePos > detailNotePos )
                    {
                        nextNotePos = detailNotePos;
                        isInDetailNote = true;
                    }

                    // No comment is left, so the whole remainder is kept and the line is done.
                    if ( -1 == nextNotePos )
                    {
                        dealStr += tmpReaderStr;
                        dealStr += " ";
                        break;
                    }

                    string noteCutStr = tmpReaderStr.Substring ( 0, nextNotePos );
                    dealStr += noteCutStr;
                    dealStr += " ";

                    if ( isMeetSimpleNote == true )
                    {
                        break;
                    }
                    else
                    {
                        tmpReaderStr = tmpReaderStr.Substring ( nextNotePos + 2 );
                    }
                }

                // Leading whitespace is removed so that dealStr starts at a command word.
                dealStr = dealStr.TrimStart ();

                // After a structure opens or closes, the rest of dealStr is read again at once, so
                // several definitions on one line, or on the last lines, are all taken.
                dealRestOfLine:
                if ( addingStructure != null )
                {
                    // Inside a body, the earlier of ';' and '}' ends the next piece: ';' ends a
                    // member and '}' ends the structure.
                    while ( dealStr.IndexOf ( ";" ) != -1 || dealStr.IndexOf ( "}" ) != -1 )
                    {
                        int tmpCommandEndSplitPos = dealStr.IndexOf ( ";" );
                        bool isCommandEnd = false;

                        if ( -1 == tmpCommandEndSplitPos )
                        {
                            tmpCommandEndSplitPos = dealStr.IndexOf ( "}" );
                            isCommandEnd = true;
                        }
                        else
                        {
                            int tmpStructureEndDivPos = dealStr.IndexOf ( "}" );
                            if ( -1 != tmpStructureEndDivPos && tmpStructureEndDivPos < tmpCommandEndSplitPos )
                            {
                                tmpCommandEndSplitPos = tmpStructureEndDivPos;
                                isCommandEnd = true;
                            }
                        }

                        string commandStr = dealStr.Substring ( 0, tmpCommandEndSplitPos ).TrimStart ();

                        // dealStr keeps the text after the terminator for the next iteration.
                        dealStr = dealStr.Substring ( tmpCommandEndSplitPos + 1 );

                        if ( true == isCommandEnd )
                        {
                            // Text directly before '}' counts as an unterminated member, so the
                            // last member must end with ';' before the brace. Example: '{ int a;
                            // }' closes cleanly, while '{ int a }' is an error.
                            if ( commandStr.Trim ().Length > 0 )
                            {
                                MelnoVel.Instance.addLog ( "Structure command error: " + commandStr );
                                return null;
                            }

                            // The finished structure joins the local list, where later members of
                            // this file can find it by name.
                            newStructureList.Add ( addingStructure );
                            addingStructure = null;
                            // After a closing '}' any text left in dealStr is handled by the
                            // top-level branch.
                            goto dealRestOfLine;
                        }

                        // Struct members are 'type name' pairs. Enum members are names with an
                        // optional [value].
                        if ( addingStructure.structureType == EProtocolStructureType.STRUCT )
                        {
                            ALProtocolBaseObj newVariable = _readStructureVariable ( commandStr, newStructureList );

                            if ( null == newVariable )
                            {
                                return null;
                            }

                            ((ALProtocolStructure)addingStructure).addVariable ( newVariable );
                        }
                        else
                        {
                            ALProtocolEnumStructureVariable getEnumVariable = _readEnumVariable ( commandStr );

                            if ( getEnumVariable == null )
                            {
                                return null;
                            }

                            ((ALProtocolEnum)addingStructure).addEnum ( getEnumVariable );
                        }
                    }
                }
                else
                {
                    // At top level, the earlier of ';' and '{' ends the piece: ';' ends a file
                    // command such as import, and '{' ends a structure header.
                    while ( dealStr.IndexOf ( ";" ) != -1 || dealStr.IndexOf ( "{" ) != -1 )
                    {
                        int tmpCommandEndSplitPos = dealStr.IndexOf ( ";" );
                        bool isCreateStructureCommand = false;

                        if ( -1 == tmpCommandEndSplitPos )
                        {
                            tmpCommandEndSplitPos = dealStr.IndexOf ( "{" );
                            isCreateStructureCommand = true;
                        }
                        else
                        {
                            int tmpStructureCreateBeginPos = dealStr.IndexOf ( "{" );
                            if ( -1 != tmpStructureCreateBeginPos && tmpStructureCreateBeginPos < tmpCommandEndSplitPos )
                            {
                                tmpCommandEndSplitPos = tmpStructureCreateBeginPos;
                                isCreateStructureCommand = true;
                            }
                        }

                        string commandStr = dealStr.Substring ( 0, tmpCommandEndSplitPos ).TrimStart ();

                        dealStr = dealStr.Substring ( tmpCommandEndSplitPos + 1 );

                        if ( true == isCreateStructureCommand )
                        {
                            // Header text is everything before '{', e.g. 'alprotocol Player [zip]
                            // <1,2>'.
                            addingStructure = _dealProtocolStructureCommand ( commandStr, _fileInfo );

                            if ( null == addingStructure )
                            {
                                return null;
                            }

                            // The remaining text on this line is parsed as body content.
                            goto dealRestOfLine;
                        }

                        if ( _dealProtocolFileCommand ( commandStr, _fileInfo ) == false )
                        {
                            return null;
                        }
                    }
                }
            }

            return newStructureList;
        }

        /// <summary>
        /// Handles a top-level command, 'import path.alpro', 'javapackage x.y' or 'csharpspace
        /// x.y', with the keyword matched case-insensitively. Returns false after logging on a
        /// missing parameter, a bad value or an unknown keyword.
        /// </summary>
        static protected bool _dealProtocolFileCommand ( string _dealStr, ALProtocolReadingFileInfo _info )
        {
            string setStr = _dealStr;

            string commandWord = _cutCommandWord ( ref setStr );

            // A bare keyword, or one with nothing after the space, leaves an empty parameter.
            if ( setStr.Length <= 0 )
            {
                MelnoVel.Instance.addLog ( _dealStr + " Error command with no parameter!" );
                return false;
            }

            commandWord = commandWord.ToLower ();

            if ( commandWord.Equals ( "import" ) == true )
            {
                setStr = setStr.Trim ();

                if ( setStr.ToLower ().EndsWith ( ".alpro" ) != true )
                {
                    MelnoVel.Instance.addLog ( _dealStr + " import a disable file!" );
                    return false;
                }

                // The dotted path becomes a relative file path. 'net.login.alpro' loses its
                // 6-character extension and its dots become backslashes, giving 'net\login.alpro',
                // which importFile resolves under the root folder.
                MelnoVel.Instance.importFile ( setStr.Substring ( 0, setStr.Length - 6 ).Replace ( '.', '\\' ) + ".alpro" );
            }
            else if ( commandWord.Equals ( "javapackage" ) == true )
            {
                // The value is not trimmed at its end, and the pattern is anchored with \z, so the
                // value must reach ';' with no trailing space.
                if ( judgeJavaPackEnable ( setStr ) != true )
                {
                    MelnoVel.Instance.addLog ( _dealStr + " JavaPath is a disable Path!" );
                    return false;
                }

                _info.javaPackPath = setStr;
            }
            else if ( commandWord.Equals ( "csharpspace" ) == true )
            {
                // The C# namespace is checked with the same pattern as the Java package.
                if ( judgeJavaPackEnable ( setStr ) != true )
                {
                    MelnoVel.Instance.addLog ( _dealStr + " CSharpNameSpace is a disable Path!" );
                    return false;
                }

                _info.csharpNameSpace = setStr;
            }
            else
            {
                MelnoVel.Instance.addLog ( "Unkown command: " + _dealStr );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds an empty structure or enum from the header text before '{'. 'alprotocol Name
        /// [zip] &lt;main,sub&gt;' makes an ALProtocolStructure, with the tag and the type pair
        /// optional. 'alenum Name' makes an ALProtocolEnum, and any further words are ignored.
        /// Returns null after logging on a bad name, bad types or an unknown keyword.
        /// </summary>
        static protected _AALProtocolBasicStructure _dealProtocolStructureCommand ( string _dealStr, ALProtocolReadingFileInfo _fileInfo )
        {
            string setStr = _dealStr;

            string commandWord = _cutCommandWord ( ref setStr );

            if ( setStr.Length <= 0 )
            {
                MelnoVel.Instance.addLog ( _dealStr + " Error command with no parameter!" );
                return null;
            }

            commandWord = commandWord.ToLower ();

            if ( commandWord.Equals ( "alprotocol" ) == true )
            {
                // After the keyword is cut, the next word is the name and setStr holds the rest.
                string protocolName = _cutCommandWord ( ref setStr );

                EProtocolMakeType protocolZip = EProtocolMakeType.NONE;

                byte mainProtocolType = 0;
                byte subProtocolType = 0;

                if ( judgeStructureNameLegal ( protocolName ) == false )
                {
                    MelnoVel.Instance.addLog ( "Structure name is inlegal: " + protocolName );
                    return null;
                }

                setStr = setStr.Trim ();

                // The tag must be followed by a space. '[zip]<1,2>' is cut as one word, matches
                // neither tag and leaves no type pair, so the structure gets NONE and types 0.
                if ( setStr.StartsWith ( "[" ) == true )
                {
                    // Cuts the bracket tag off setStr so that the type pair can be parsed
                    // next, and compares the cut tag.
                    string zipTag = _cutCommandWord ( ref setStr ).ToLower ();

                    // An unrecognised tag falls through and keeps the NONE default.
                    if ( zipTag.Equals ( "[unzip]" ) == true )
                    {
                        protocolZip = EProtocolMakeType.NONE;
                    }
                    else if ( zipTag.Equals ( "[zip]" ) == true )
                    {
                        protocolZip = EProtocolMakeType.ZIP;
                    }
                }

                setStr = setStr.Trim ();

                // The main and sub types are parsed from "<a,b>". Each must fit a byte, 0 to 255.
                // On a bad value the error is logged and no structure is created.
                if ( setStr.Length > 0 )
                {
                    // Example: '<1,2>' splits into '<1' and '2>'. The brackets become spaces and
                    // are trimmed, giving main 1 and sub 2. Input without exactly two parts is not
                    // parsed and both stay 0; a value such as 300 or 'x' throws and is caught.
                    string[] protocolTypeArray = setStr.Split ( ',' );

                    try
                    {
                        if ( protocolTypeArray.Length == 2 )
                        {
                            mainProtocolType = Byte.Parse ( protocolTypeArray [ 0 ].Replace ( '<', ' ' ).Trim () );
                            subProtocolType = Byte.Parse ( protocolTypeArray [ 1 ].Replace ( '>', ' ' ).Trim () );
                        }
                    }
                    catch ( Exception )
                    {
                        MelnoVel.Instance.addLog ( "Protocol mainProtocolType and subProtocolType error!: " + setStr );
                        return null;
                    }
                }

                // The structure takes the package and namespace in force when its header is read.
                ALProtocolStructure newStructure = new ALProtocolStructure ( _fileInfo.protocolFilePath, protocolName, protocolZip );
                newStructure.javaPackPath = _fileInfo.javaPackPath;
                newStructure.csharpNameSpace = _fileInfo.csharpNameSpace;

                newStructure.protocolMainType = mainProtocolType;
                newStructure.protocolSubType = subProtocolType;
                
                return newStructure;
            }
            else if ( commandWord.Equals ( "alenum" ) == true )
            {
                string protocolName = _cutCommandWord ( ref setStr );

                if ( judgeStructureNameLegal ( protocolName ) == false )
                {
                    MelnoVel.Instance.addLog ( "Structure name is inlegal: " + protocolName );
                    return null;
                }

                ALProtocolEnum newEnum = new ALProtocolEnum ( _fileInfo.protocolFilePath, protocolName );
                newEnum.javaPackPath = _fileInfo.javaPackPath;
                newEnum.csharpNameSpace = _fileInfo.csharpNameSpace;

                return newEnum;
            }
            else
            {
                MelnoVel.Instance.addLog ( "Unkown command for creatue alprotocol structure: " + _dealStr );
                return null;
            }
        }

        /// <summary>
        /// Turns a member line such as 'int[] scores' into a field object. The first word is the
        /// type, with a '[]' suffix marking a list, and the rest must be a single legal name.
        /// Built-in type words are matched case-insensitively. Any other word must name a struct or
        /// enum that is already registered or was closed earlier in this file.
        /// </summary>
        static protected ALProtocolBaseObj _readStructureVariable ( string _dealStr, List<_AALProtocolBasicStructure> _readedLocalStructure )
        {
            string typeName = _cutCommandWord ( ref _dealStr ).Trim ();

            bool isList = false;

            if ( typeName.EndsWith ( "[]" ) == true )
            {
                isList = true;
                typeName = typeName.Substring ( 0, typeName.Length - 2 );
            }

            // The whole remainder is the name, so 'int a b' or a space before ';' fails this
            // check.
            if ( judgeVariableNameLegal ( _dealStr ) == false )
            {
                MelnoVel.Instance.addLog ( "Inlegal variable name! - " + _dealStr );
                return null;
            }

            string variableName = _dealStr;

            typeName = typeName.ToLower ();

            ALProtocolBaseObj newStructureObj;
            if ( typeName.Equals ( "byte" ) == true )
            {
                newStructureObj = new ALProtocolByteObj ( variableName );
            }
            else if ( typeName.Equals ( "bool" ) == true )
            {
                newStructureObj = new ALProtocolBoolObj ( variableName );
            }
            else if ( typeName.Equals ( "short" ) == true )
            {
                newStructureObj = new ALProtocolShortObj ( variableName );
            }
            else if ( typeName.Equals ( "int" ) == true )
            {
                newStructureObj = new ALProtocolIntObj ( variableName );
            }
            else if ( typeName.Equals ( "float" ) == true )
            {
                newStructureObj = new ALProtocolFloatObj ( variableName );
            }
            else if ( typeName.Equals ( "long" ) == true )
            {
                newStructureObj = new ALProtocolLongObj ( variableName );
            }
            else if ( typeName.Equals ( "double" ) == true )
            {
                newStructureObj = new ALProtocolDoubleObj ( variableName );
            }
            else if ( typeName.Equals ( "string" ) == true )
            {
                newStructureObj = new ALProtocolStringObj ( variableName );
            }
            else if ( typeName.Equals ( "bytebuffer" ) == true )
            {
                newStructureObj = new ALProtocolByteBufferObj ( variableName );
            }
            else
            {
                // Registered structures, including those from imported files, are searched first,
                // then this file's closed structures. A type defined later in the same file is not
                // found.
                _AALProtocolBasicStructure getStructure = MelnoVel.Instance.getStructure ( typeName );

                if ( null == getStructure )
                {
                    for ( int i = 0; i < _readedLocalStructure.Count; ++i )
                    {
                        if ( string.Compare ( _readedLocalStructure [ i ].getStructureName (), typeName, true ) == 0 )
                        {
                            getStructure = _readedLocalStructure [ i ];
                            break;
                        }
                    }
                }

                if ( getStructure == null )
                {
                    // This error is shown in a dialog and is not written to the log.
                    MessageBox.Show ( "Error! Can not find Class: " + typeName );
                    return null;
                }

                if ( getStructure.structureType == EProtocolStructureType.STRUCT )
                {
                    newStructureObj = new ALProtocolCustomObj ( (ALProtocolStructure)getStructure, variableName );
                }
                else if ( getStructure.structureType == EProtocolStructureType.ENUM )
                {
                    newStructureObj = new ALProtocolEnumObj ( (ALProtocolEnum)getStructure, variableName );
                }
                else
                {
                    newStructureObj = null;
                }
            }
            
            if ( isList == true )
            {
                // A list wraps the element object and uses the same variable name.
                return new ALProtocolCustomList ( newStructureObj, variableName );
            }
            else
            {
                return newStructureObj;
            }
        }

        /// <summary>
        /// Reads an enum member 'NAME' or 'NAME[value]'. Example: 'RED[1]' gives name 'RED' and
        /// usingName '1'; 'RED' alone gives an empty usingName.
        /// </summary>
        static protected ALProtocolEnumStructureVariable _readEnumVariable ( string _dealStr )
        {
            string variableName = _cutEnumWord ( ref _dealStr ).Trim ();
            if ( judgeVariableNameLegal ( variableName ) == false )
            {
                MelnoVel.Instance.addLog ( "Inlegal variable name! - " + _dealStr );
                return null;
            }

            string usingName = string.Empty;
            if ( _dealStr.EndsWith ( "]" ) == true )
            {
                // usingName is the text after '[' up to the first ']'.
                usingName = _dealStr.Substring ( 0, _dealStr.IndexOf ( ']' ) );
            }

            return new ALProtocolEnumStructureVariable ( variableName, usingName );
        }

        /// <summary>
        /// Splits off the text before the first space and returns it. The caller's string keeps the
        /// remainder with leading whitespace removed; with no space it becomes empty.
        /// </summary>
        static protected string _cutCommandWord ( ref string _dealStr )
        {
            // Only a space separates words; a tab does not, so 'import<TAB>x.alpro' is one word
            // with no parameter.
            int cutTagPos = _dealStr.IndexOf ( " " );

            string retCommandStr;

            if ( -1 == cutTagPos )
            {
                retCommandStr = _dealStr;
                _dealStr = "";
            }
            else
            {
                retCommandStr = _dealStr.Substring ( 0, cutTagPos );
                _dealStr = _dealStr.Substring ( cutTagPos + 1 ).TrimStart ();
            }

            return retCommandStr;
        }

        /// <summary>
        /// Works like _cutCommandWord but splits at '['. When there is no '[', the caller's string
        /// is left unchanged rather than emptied.
        /// </summary>
        static protected string _cutEnumWord ( ref string _dealStr )
        {
            int cutTagPos = _dealStr.IndexOf ( "[" );

            string retCommandStr;

            if ( -1 == cutTagPos )
            {
                retCommandStr = _dealStr;
            }
            else
            {
                retCommandStr = _dealStr.Substring ( 0, cutTagPos );
                _dealStr = _dealStr.Substring ( cutTagPos + 1 ).TrimStart ();
            }

            return retCommandStr;
        }

        static public bool judgeJavaPackEnable ( string _path )
        {
            return judgePackPath.IsMatch ( _path );
        }

        static public bool judgeCSharpNameSpaceEnable ( string _path )
        {
            return judgePackPath.IsMatch ( _path );
        }

        static public bool judgeVariableNameLegal ( string _name )
        {
            return judgeVariable.IsMatch ( _name );
        }

        static public bool judgeStructureNameLegal ( string _name )
        {
            return judgeVariable.IsMatch ( _name );
        }

        /// <summary>
        /// Package pattern: dot-separated segments, each a letter followed by at least one word
        /// character, e.g. 'com.game.net'. A one-letter segment such as in 'a.b' does not match.
        /// </summary>
        static Regex judgePackPath = new Regex ( @"^([a-zA-Z]([\w_])+\.?)+\z" );
        /// <summary>
        /// Name pattern: a letter followed by any word characters, e.g. 'score_2'. Names such as
        /// '2score' and 'a-b' fail.
        /// </summary>
        static Regex judgeVariable = new Regex ( @"^[a-zA-Z][\w_]*\z" );

        #endregion
    }
}
