/*
 * Generates source-text fragments, in Java or C#, for each kind of field a protocol message can
 * hold: enums, int, long, short, byte, string, nested structures, and lists of any of these. Each
 * field class overrides the ALProtocolBaseObj hooks with strings for the type name,
 * initialisation, getter and setter, adding the field's encoded size to a running total, writing
 * it to a buffer, and reading it back. Every snippet method takes an optional target expression
 * and falls back to the field's own variableName when that is null. This lets ALProtocolCustomList
 * reuse its element object's snippets on expressions such as an indexed list element. Fixed-size
 * fields report a byte count through getStaticSize, so lists of them can be sized by
 * multiplication instead of a loop. The write, read and size snippets of one field must agree on
 * its layout; for example, a nested structure is written as a 4-byte length followed by its body,
 * and both the read and size snippets account for that prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MelnoVel
{
    /// <summary>
    /// Field holding a value of a protocol enum, encoded as a 4-byte int; the referenced
    /// ALProtocolEnum supplies the generated type name.
    /// </summary>
    internal class ALProtocolEnumObj:ALProtocolBaseObj
    {
        /// <summary>
        /// Enum definition this field refers to; only its getFullClassName is used here.
        /// </summary>
        private ALProtocolEnum structureObj;
        public ALProtocolEnumObj(ALProtocolEnum _structureObj, string _variableName) 
            : base(_variableName)
        {
            structureObj = _structureObj;
        }

        /// <summary>
        /// A Java enum cannot be assigned an integer, so Java starts the field at the enum's first
        /// constant via values()[0]. Every other language gets a plain 0; with a field named state
        /// and no override, that result is state = 0;.
        /// </summary>
        public override string getInitFunction(LanguageType _langType, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return (null == _variableName ? variableName : _variableName) 
                        + " = " + structureObj.getFullClassName(_langType) + ".values()[0];";
                }
                else
                {
                    return (null == _variableName ? variableName : _variableName) + " = 0;";
                }
        }

        /// <summary>
        /// Both supported languages use the enum's full class name; any other language gets an
        /// empty string.
        /// </summary>
        public override string getClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return structureObj.getFullClassName(_langType);
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return structureObj.getFullClassName(_langType);
                }
                return "";
        }

        /// <summary>
        /// Enum names already work as Java generic arguments, so no boxed name is needed and this
        /// matches getClassName.
        /// </summary>
        public override string getListClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return structureObj.getFullClassName(_langType);
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return structureObj.getFullClassName(_langType);
                }
                return "";
        }

        public override bool canbeStaticSize()
        {
            return true;
        }

        public override bool isZipAble()
        {
            return true;
        }

        /// <summary>
        /// Four bytes, matching the putInt/getInt pair used for both languages; getUnzipSizeGetFunc
        /// adds the same count, and list sizing multiplies by it.
        /// </summary>
        public override int getStaticSize()
        {
            return 4;
        }

        /// <summary>
        /// The size is fixed, so the target expression is ignored and only the size variable
        /// appears, as in size += 4;.
        /// </summary>
        public override string getUnzipSizeGetFunc(LanguageType _langType, string _sizeVariableName, string _variableName)
        {
            return _sizeVariableName + " += 4;";
        }

        /// <summary>
        /// The getter text is the same for either language, because the syntax coincides; only the
        /// class name differs.
        /// </summary>
        public override string getGetFunction(LanguageType _langType)
        {
            string sRes = "public " + structureObj.getFullClassName(_langType) + " get";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "() { return " + variableName + "; }";
            return sRes;
        }

        /// <summary>
        /// The setter parameter is the field name with an underscore prefix, so the assignment can
        /// tell the parameter and the field apart.
        /// </summary>
        public override string getSetFunction(LanguageType _langType)
        {
            string sRes = "public void set";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "(" + structureObj.getFullClassName(_langType) + " _" + variableName + ") { "
                + variableName + " = _" + variableName + "; }";
            return sRes;
        }

        /// <summary>
        /// Java writes the constant's ordinal, and any other language casts the value to int;
        /// either way the reader must map the int back in the same order. The returned line ends in
        /// a newline, unlike the other scalar put snippets.
        /// </summary>
        public override string getPutBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {

                if (LanguageType.JAVA == _langType)
                {
                    return _bufName + ".putInt(" + (null == _variableName ? variableName : _variableName) + ".ordinal());\n";
                }
                else
                {
                    return _bufName + ".putInt((int)" + (null == _variableName ? variableName : _variableName) + ");\n";
                }
        }

        /// <summary>
        /// Mirrors the put snippet. Java indexes values() with the read int, so a value written as
        /// ordinal 2 reads back as values()[2], while C# casts the int back to the enum type.
        /// Languages other than these two get an empty string.
        /// </summary>
        public override string getGetBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return (null == _variableName ? variableName : _variableName) + " = " 
                        + structureObj.getFullClassName(_langType) + ".values()[" + _bufName + ".getInt()];";
                }
                else if(LanguageType.CSHARP == _langType)
                {
                    return (null == _variableName ? variableName : _variableName) + " = (" 
                        + structureObj.getFullClassName(_langType) + ")" + _bufName + ".getInt();";
                }
                return "";
        }
    }

    /// <summary>
    /// Field holding a 32-bit int, written and read with putInt/getInt in both languages.
    /// </summary>
    internal class ALProtocolIntObj:ALProtocolBaseObj
    {

        public ALProtocolIntObj(string _variableName)
            : base(_variableName)
        {
        }

        /// <summary>
        /// Emits the same text for every language, including ones that get an empty string from the
        /// other methods.
        /// </summary>
        public override string getInitFunction(LanguageType _langType, string _variableName)
        {
            return (null == _variableName ? variableName : _variableName) + " = 0;";
        }

        public override string getClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return "int";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return "int";
                }
                return "";
        }

        /// <summary>
        /// Java generics cannot take primitives, so a list element type uses the boxed Integer,
        /// while C# keeps int.
        /// </summary>
        public override string getListClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return "Integer";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return "int";
                }
                return "";
        }

        public override bool canbeStaticSize()
        {
            return true;
        }

        public override bool isZipAble()
        {
            return true;
        }

        /// <summary>
        /// Four bytes per value; ALProtocolCustomList sizes a list of three ints as 2 + (3 * 4) =
        /// 14 bytes.
        /// </summary>
        public override int getStaticSize()
        {
            return 4;
        }

        public override string getUnzipSizeGetFunc(LanguageType _langType, string _sizeVariableName, string _variableName)
        {
            return _sizeVariableName + " += 4;";
        }

        /// <summary>
        /// Getter and setter text needs no language branch, because int is spelled the same in Java
        /// and C#.
        /// </summary>
        public override string getGetFunction(LanguageType _langType)
        {
            string sRes = "public int get";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "() { return " + variableName + "; }";
            return sRes;
        }

        public override string getSetFunction(LanguageType _langType)
        {
            string sRes = "public void set";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "(int _" + variableName + ") { "
                + variableName + " = _" + variableName + "; }";
            return sRes;
        }

        /// <summary>
        /// Both language branches emit identical text; the branching only makes unknown languages
        /// get an empty string.
        /// </summary>
        public override string getPutBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return _bufName + ".putInt(" + (null == _variableName ? variableName : _variableName) + ");";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return _bufName + ".putInt(" + (null == _variableName ? variableName : _variableName) + ");";
                }
                return "";
        }

        /// <summary>
        /// Reads with getInt, the counterpart of the putInt written above, so generated read and
        /// write code must visit fields in the same sequence.
        /// </summary>
        public override string getGetBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return (null == _variableName ? variableName : _variableName) 
                        + " = " + _bufName + ".getInt();";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return (null == _variableName ? variableName : _variableName)
                        + " = " + _bufName + ".getInt();";
                }
                return "";
        }
    }

    /// <summary>
    /// Field holding a 64-bit long, 8 bytes on the wire via putLong/getLong.
    /// </summary>
    internal class ALProtocolLongObj : ALProtocolBaseObj
    {

        public ALProtocolLongObj(string _variableName)
            : base(_variableName)
        {
        }

        /// <summary>
        /// The (long) cast is valid in both Java and C#, so one string serves both.
        /// </summary>
        public override string getInitFunction(LanguageType _langType, string _variableName)
        {
            return (null == _variableName ? variableName : _variableName) + " = (long)0;";
        }

        public override string getClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return "long";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return "long";
                }
                return "";
        }

        /// <summary>
        /// Boxed Long for Java generic lists, plain long in C#.
        /// </summary>
        public override string getListClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return "Long";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return "long";
                }
                return "";
        }

        public override bool canbeStaticSize()
        {
            return true;
        }

        public override bool isZipAble()
        {
            return true;
        }

        /// <summary>
        /// Eight bytes, the size of the putLong encoding; kept equal to the += 8 in
        /// getUnzipSizeGetFunc.
        /// </summary>
        public override int getStaticSize()
        {
            return 8;
        }

        public override string getUnzipSizeGetFunc(LanguageType _langType, string _sizeVariableName, string _variableName)
        {
            return _sizeVariableName + " += 8;";
        }

        public override string getGetFunction(LanguageType _langType)
        {
            string sRes = "public long get";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "() { return " + variableName + "; }";
            return sRes;
        }

        public override string getSetFunction(LanguageType _langType)
        {
            string sRes = "public void set";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "(long _" + variableName + ") { "
                + variableName + " = _" + variableName + "; }";
            return sRes;
        }

        public override string getPutBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return _bufName + ".putLong(" + (null == _variableName ? variableName : _variableName) + ");";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return _bufName + ".putLong(" + (null == _variableName ? variableName : _variableName) + ");";
                }

                return "";
        }

        public override string getGetBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return (null == _variableName ? variableName : _variableName) 
                        + " = " + _bufName + ".getLong();";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return (null == _variableName ? variableName : _variableName)
                        + " = " + _bufName + ".getLong();";
                }
                return "";
        }
    }
    
    /// <summary>
    /// Field holding a 16-bit short, 2 bytes via putShort/getShort.
    /// </summary>
    internal class ALProtocolShortObj : ALProtocolBaseObj
    {

        public ALProtocolShortObj(string _variableName)
            : base(_variableName)
        {
        }

        /// <summary>
        /// The (short) cast keeps one string valid in both languages.
        /// </summary>
        public override string getInitFunction(LanguageType _langType, string _variableName)
        {
            return (null == _variableName ? variableName : _variableName) + " = (short)0;";
        }

        public override string getClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return "short";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return "short";
                }
                return "";
        }

        public override string getListClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return "Short";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return "short";
                }
                return "";
        }

        public override bool canbeStaticSize()
        {
            return true;
        }

        /// <summary>
        /// Unlike the int, long, string and enum fields, short fields report false here; a list's
        /// isZipAble simply forwards its element's answer.
        /// </summary>
        public override bool isZipAble()
        {
            return false;
        }

        /// <summary>
        /// Two bytes, matching putShort and the += 2 size snippet.
        /// </summary>
        public override int getStaticSize()
        {
            return 2;
        }

        public override string getUnzipSizeGetFunc(LanguageType _langType, string _sizeVariableName, string _variableName)
        {
            return _sizeVariableName + " += 2;";
        }

        public override string getGetFunction(LanguageType _langType)
        {
            string sRes = "public short get";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "() { return " + variableName + "; }";
            return sRes;
        }

        public override string getSetFunction(LanguageType _langType)
        {
            string sRes = "public void set";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "(short _" + variableName + ") { "
                + variableName + " = _" + variableName + "; }";
            return sRes;
        }

        /// <summary>
        /// Identical text for both languages; other languages get an empty string.
        /// </summary>
        public override string getPutBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {

                    return _bufName + ".putShort(" + (null == _variableName ? variableName : _variableName) + ");";

                }
                else if (LanguageType.CSHARP == _langType)
                {

                    return _bufName + ".putShort(" + (null == _variableName ? variableName : _variableName) + ");";

                }
                return "";
        }

        public override string getGetBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return (null == _variableName ? variableName : _variableName) 
                        + " = " + _bufName + ".getShort();";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return (null == _variableName ? variableName : _variableName) 
                        + " = " + _bufName + ".getShort();";
                }
                return "";
        }
    }
    /// <summary>
    /// Field holding a single byte, written with put and read with get on the buffer.
    /// </summary>
    internal class ALProtocolByteObj : ALProtocolBaseObj
    {
        public ALProtocolByteObj(string _variableName)
            : base(_variableName)
        {
        }

        /// <summary>
        /// Unlike the int, long, short and string fields, initialisation is emitted only for Java
        /// and C#; any other language gets an empty string.
        /// </summary>
        public override string getInitFunction(LanguageType _langType, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return (null == _variableName ? variableName : _variableName) + " = (byte)0;";
                }
                else if(LanguageType.CSHARP == _langType)
                {
                    return (null == _variableName ? variableName : _variableName) + " = (byte)0;";
                }
                return "";
        }

        public override string getClassName(LanguageType _langType)
        {
                if(LanguageType.JAVA == _langType)
                {
                    return "byte";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return "byte";
                }
                return "";
        }

        /// <summary>
        /// Boxed Byte for Java generics, plain byte in C#.
        /// </summary>
        public override string getListClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return "Byte";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return "byte";
                }
                return "";
        }

        public override bool canbeStaticSize()
        {
            return true;
        }

        /// <summary>
        /// Reports false, like the short field.
        /// </summary>
        public override bool isZipAble()
        {
            return false;
        }

        /// <summary>
        /// One byte per value; a list of ten bytes is sized as 2 + (10 * 1) = 12.
        /// </summary>
        public override int getStaticSize()
        {
            return 1;
        }

        public override string getUnzipSizeGetFunc(LanguageType _langType, string _sizeVariableName, string _variableName)
        {
            return _sizeVariableName + " += 1;";
        }

        public override string getGetFunction(LanguageType _langType)
        {
            string sRes = "public byte get";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "() { return " + variableName + "; }";
            return sRes;
        }

        public override string getSetFunction(LanguageType _langType)
        {
            string sRes = "public void set";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "(byte _" + variableName + ") { "
                + variableName + " = _" + variableName + "; }";
            return sRes;
        }

        /// <summary>
        /// Uses the untyped put name rather than a typed one like putInt; the get snippet below is
        /// its counterpart.
        /// </summary>
        public override string getPutBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return _bufName + ".put(" + (null == _variableName ? variableName : _variableName) + ");";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return _bufName + ".put(" + (null == _variableName ? variableName : _variableName) + ");";
                }
                return "";
        }

        public override string getGetBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return (null == _variableName ? variableName : _variableName)
                        + " = " + _bufName + ".get();";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return (null == _variableName ? variableName : _variableName)
                        + " = " + _bufName + ".get();";
                }
                return "";
        }
    }

    /// <summary>
    /// Field holding a text value whose encoded size depends on its content, so it has no static
    /// size.
    /// </summary>
    internal class ALProtocolStringObj : ALProtocolBaseObj
    {

        public ALProtocolStringObj(string _variableName)
            : base(_variableName)
        {
        }

        /// <summary>
        /// Starts at an empty string rather than null, in both languages.
        /// </summary>
        public override string getInitFunction(LanguageType _langType, string _variableName)
        {
            return (null == _variableName ? variableName : _variableName) + " = \"\";";
        }

        public override string getClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return "String";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return "string";
                }
                return "";
        }

        public override string getListClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return "String";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return "string";
                }
                return "";
        }

        /// <summary>
        /// Strings vary in length, so lists of strings fall back to the per-element size loop in
        /// ALProtocolCustomList.
        /// </summary>
        public override bool canbeStaticSize()
        {
            return false;
        }

        public override bool isZipAble()
        {
            return true;
        }

        /// <summary>
        /// Zero only means there is no fixed size; ALProtocolCustomList checks canbeStaticSize
        /// first, so this 0 is never multiplied there.
        /// </summary>
        public override int getStaticSize()
        {
            return 0;
        }

        /// <summary>
        /// The byte count comes at run time from the shared ALProtocolCommon.GetStringBufSize
        /// helper in both languages, applied to the target expression. Inside a Java list loop that
        /// reads, for example, size +=
        /// ALBasicProtocolPack.ALProtocolCommon.GetStringBufSize(names.get(_i));.
        /// </summary>
        public override string getUnzipSizeGetFunc(LanguageType _langType, string _sizeVariableName, string _variableName)
        {

                if (LanguageType.JAVA == _langType)
                {
                    return _sizeVariableName + " += ALBasicProtocolPack.ALProtocolCommon.GetStringBufSize("
                        + (null == _variableName ? variableName : _variableName) + ");";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return _sizeVariableName + " += ALBasicProtocolPack.ALProtocolCommon.GetStringBufSize("
                        + (null == _variableName ? variableName : _variableName) + ");";
                }
                return "";
        }

        /// <summary>
        /// Only the type keyword differs: String in Java, string in C#.
        /// </summary>
        public override string getGetFunction(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    string sRes = "public String get";
                    sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
                    sRes += "() { return " + variableName + "; }";
                    return sRes;
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    string sRes = "public string get";
                    sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
                    sRes += "() { return " + variableName + "; }";
                    return sRes;
                }
                return "";
        }

        public override string getSetFunction(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    string sRes = "public void set";
                    sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
                    sRes += "(String _" + variableName + ") { "
                        + variableName + " = _" + variableName + "; }";
                    return sRes;
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    string sRes = "public void set";
                    sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
                    sRes += "(string _" + variableName + ") { "
                        + variableName + " = _" + variableName + "; }";
                    return sRes;
                }
                return "";
        }

        /// <summary>
        /// Java goes through the static PutStringIntoBuf helper, while C# calls putString on the
        /// buffer object. The size snippet uses GetStringBufSize for both, so each encoder's output
        /// length has to match it.
        /// </summary>
        public override string getPutBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return "ALBasicProtocolPack.ALProtocolCommon.PutStringIntoBuf("
                        + _bufName + ", " + (null == _variableName ? variableName : _variableName) + ");";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return _bufName + ".putString(" + (null == _variableName ? variableName : _variableName) + ");";
                }
                return "";
        }

        /// <summary>
        /// Counterpart of the put snippet: Java reads through GetStringFromBuf, C# through the
        /// buffer's getString.
        /// </summary>
        public override string getGetBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return (null == _variableName ? variableName : _variableName) 
                        + " = ALBasicProtocolPack.ALProtocolCommon.GetStringFromBuf(" + _bufName + ");";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return (null == _variableName ? variableName : _variableName) 
                        + " = " + _bufName + ".getString();";
                }
                return "";
        }
    }

    /// <summary>
    /// Field holding a nested protocol structure; most answers are delegated to the referenced
    /// ALProtocolStructure, and the encoding prefixes the body with its 4-byte length.
    /// </summary>
    internal class ALProtocolCustomObj : ALProtocolBaseObj
    {
        private ALProtocolStructure structureObj;
        public ALProtocolCustomObj(ALProtocolStructure _structureObj, string _variableName)
            : base(_variableName)
        {
            structureObj = _structureObj;
        }

        /// <summary>
        /// Both languages build the structure with a parameterless new; the text is the same, and
        /// other languages get an empty string.
        /// </summary>
        public override string getInitFunction(LanguageType _langType, string _variableName)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return (null == _variableName ? variableName : _variableName)
                        + " = new " + getClassName(_langType) + "();";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return (null == _variableName ? variableName : _variableName) 
                        + " = new " + getClassName(_langType) + "();";
                }
                return "";
        }

        public override string getClassName(LanguageType _langType)
        {
            // The structure's full class name serves both as the field type and as a generic
            // argument, with no per-language branch.
            return structureObj.getFullClassName(_langType);
        }

        public override string getListClassName(LanguageType _langType)
        {
            return structureObj.getFullClassName(_langType);
        }

        /// <summary>
        /// Whether the size is fixed, and whether the field is zip-able, are whatever the nested
        /// structure reports.
        /// </summary>
        public override bool canbeStaticSize()
        {
            return structureObj.canbeStaticSize();
        }

        public override bool isZipAble()
        {
            return structureObj.isZipAble();
        }

        /// <summary>
        /// Adds 4 for the int length prefix written by getPutBufUnzipFunction; if the structure
        /// reports 8, each such field counts as 12.
        /// </summary>
        public override int getStaticSize()
        {
            return structureObj.getStaticSize() + 4;
        }

        /// <summary>
        /// Run-time version of the same sum: 4 for the prefix plus the object's own GetBufSize
        /// result.
        /// </summary>
        public override string getUnzipSizeGetFunc(LanguageType _langType, string _sizeVariableName, string _variableName)
        {
            return _sizeVariableName + " += 4 + " + (null == _variableName ? variableName : _variableName) + ".GetBufSize();";
        }

        public override string getGetFunction(LanguageType _langType)
        {
            string sRes = "public " + structureObj.getFullClassName(_langType) + " get";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "() { return " + variableName + "; }";
            return sRes;
        }

        public override string getSetFunction(LanguageType _langType)
        {
            string sRes = "public void set";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "(" + structureObj.getFullClassName(_langType) + " _" + variableName + ") { "
                + variableName + " = _" + variableName + "; }";
            return sRes;
        }

        /// <summary>
        /// Writes the body length first, taken from GetBufSize, then lets the object write itself
        /// with PutUnzipBuf. The order matters, because the read snippet expects the length before
        /// the body.
        /// </summary>
        public override string getPutBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
            string sRes = _bufName + ".putInt(" + (null == _variableName ? variableName : _variableName) + ".GetBufSize());\n"
                + "\t" + (null == _variableName ? variableName : _variableName) + ".PutUnzipBuf(" + _bufName + ");";
            return sRes;
        }

        /// <summary>
        /// The read snippet takes the length, remembers the position after it, lets ReadUnzipBuf
        /// consume the body, then moves the position to that start plus the length. The next field
        /// is then read from where the written body ended, even if ReadUnzipBuf consumed fewer
        /// bytes. For example, a length of 20 read so that the body starts at position 14 leaves
        /// the buffer at 34.
        /// </summary>
        public override string getGetBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
            // Temporary names come from _variableName as passed, without the fallback used
            // elsewhere; for an element named _items they become __itemsCurPos and __itemsCustLen.
            string sCurPosName = "_" + _variableName + "CurPos";
            string sCustLenName = "_" + _variableName + "CustLen";
                if (LanguageType.JAVA == _langType)
                {
                    string sRes = "int " + sCustLenName + " = " + _bufName + ".getInt();\n"
                        + "\tint " + sCurPosName + " = " + _bufName + ".position();\n"
                        + "\t" + (null == _variableName ? variableName : _variableName) 
                        + ".ReadUnzipBuf(" + _bufName + ");\n"
                        + "\t" + _bufName + ".position(" + sCurPosName + " + " + sCustLenName + ");\n";
                    return sRes;
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    // Same steps as the Java branch, with the C# buffer's getCurPos and
                    // setPosition in place of position().
                    string sRes = "int " + sCustLenName + " = " + _bufName + ".getInt();\n"
                        + "\tint " + sCurPosName + " = " + _bufName + ".getCurPos();\n"
                        + "\t" + (null == _variableName ? variableName : _variableName)
                        + ".ReadUnzipBuf(" + _bufName + ");\n"
                        + "\t" + _bufName + ".setPosition(" + sCurPosName + " + " + sCustLenName + ");\n";
                    return sRes;
                }
                return "";
        }
    }

    /// <summary>
    /// Field holding a list whose elements are described by another field object, which may itself
    /// be a list; every snippet recurses into that element object with an element expression.
    /// </summary>
    internal class ALProtocolCustomList : ALProtocolBaseObj
    {
        /// <summary>
        /// Element descriptor; its snippets are called with expressions like list.get(_i) or
        /// list[_i] as the target name.
        /// </summary>
        private ALProtocolBaseObj listObj;
        // Each nesting level loops with its own index: _i in the innermost list, _ii in the list
        // around it, and so on.
        private string indexName;
        public ALProtocolCustomList(ALProtocolBaseObj _listObj, string _variableName) 
            : base(_variableName)
        {
            listObj = _listObj;
            // The element list is already constructed, so its indexName can be read here; a list
            // of lists of lists gets _iii at the outermost level.
            indexName = _listObj is ALProtocolCustomList ? ((ALProtocolCustomList)_listObj).indexName + "i" : "_i";
        }

        /// <summary>
        /// Creates an empty list of the type from getClassName; the read snippet's add calls need
        /// this to have run first.
        /// </summary>
        public override string getInitFunction(LanguageType _langType, string _variableName)
        {
            return (null == _variableName ? variableName : _variableName) + " = new " + getClassName(_langType) + "();";
        }

        /// <summary>
        /// The element's list class name is used so that Java gets boxed types: a list of ints
        /// becomes java.util.ArrayList&lt;Integer&gt;, while C# gives List&lt;int&gt;.
        /// </summary>
        public override string getClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return "java.util.ArrayList<" + listObj.getListClassName(_langType) + ">";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return "List<" + listObj.getListClassName(_langType) + ">";
                }
                return "";
        }

        /// <summary>
        /// Identical to getClassName, which lets a list be the element of another list, as in
        /// List&lt;List&lt;int&gt;&gt;.
        /// </summary>
        public override string getListClassName(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    return "java.util.ArrayList<" + listObj.getListClassName(_langType) + ">";
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    return "List<" + listObj.getListClassName(_langType) + ">";
                }
                return "";
        }

        /// <summary>
        /// Always false, because the element count is only known at run time.
        /// </summary>
        public override bool canbeStaticSize()
        {
            return false;
        }

        public override bool isZipAble()
        {
            return listObj.isZipAble();
        }

        /// <summary>
        /// Zero, and never multiplied, since canbeStaticSize is false.
        /// </summary>
        public override int getStaticSize()
        {
            return 0;
        }

        /// <summary>
        /// Starts with 2 bytes for the short count written by getPutBufUnzipFunction. Fixed-size
        /// elements are then counted by multiplication; for anything else, a loop asks each element
        /// for its own size.
        /// </summary>
        public override string getUnzipSizeGetFunc(LanguageType _langType, string _sizeVariableName, string _variableName)
        {
            string sObjName = null == _variableName ? variableName : _variableName;

                if (LanguageType.JAVA == _langType)
                {
                    if (listObj.canbeStaticSize())
                    {
                        // For example, a Java list named ids holding longs gives size += 2 +
                        // (ids.size() * 8);.
                        return _sizeVariableName + " += 2 + (" + sObjName + ".size() * " + listObj.getStaticSize() + ");";
                    }
                    else
                    {
                        string sRes = _sizeVariableName + " += 2;\n";
                        sRes += "\tfor(int " + indexName + " = 0; " + indexName + " < " + sObjName + ".size(); " + indexName + "++) {\n";
                        // Nested lists recurse here with their own index variable, so each level's
                        // loop stays independent.
                        sRes += "\t" + listObj.getUnzipSizeGetFunc(_langType, _sizeVariableName, sObjName + ".get(" + indexName + ")") + "\n";
                        sRes += "\t}\n";
                        return sRes;
                    }
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    if (listObj.canbeStaticSize())
                    {
                        // C# uses Count and indexer syntax instead of size() and get().
                        return _sizeVariableName + " += 2 + (" + sObjName + ".Count * " + listObj.getStaticSize() + ");";
                    }
                    else
                    {
                        string sRes = _sizeVariableName + " += 2;\n";
                        sRes += "for(int " + indexName + " = 0; " + indexName + " < " + sObjName + ".Count; " + indexName + "++) {\n";
                        sRes += "\t" + listObj.getUnzipSizeGetFunc(_langType, _sizeVariableName, sObjName + "[" + indexName + "]") + "\n";
                        sRes += "\t}\n";
                        return sRes;
                    }
                }
                return "";
        }

        public override string getGetFunction(LanguageType _langType)
        {
            // The getter returns the list object itself, typed with the full generic name.
            string sRes = "public " + getClassName(_langType) + " get";
            sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
            sRes += "() { return " + variableName + "; }";
            return sRes;
        }

        /// <summary>
        /// Instead of a setter, generates an add method that appends one element of the element's
        /// class type; the list object itself is not replaced through it.
        /// </summary>
        public override string getSetFunction(LanguageType _langType)
        {
                if (LanguageType.JAVA == _langType)
                {
                    string sRes = "public void add";
                    sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
                    sRes += "(" + listObj.getClassName(_langType) + " _" + variableName + ") { "
                        + variableName + ".add(_" + variableName + "); }";
                    return sRes;
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    string sRes = "public void add";
                    sRes += ALProtocolCommonFun.UpperFirstChar(variableName);
                    sRes += "(" + listObj.getClassName(_langType) + " _" + variableName + ") { "
                        + variableName + ".Add(_" + variableName + "); }";
                    return sRes;
                }
                return "";
        }

        /// <summary>
        /// Writes the count as a short, then each element through the element object's own put
        /// snippet; a count above 32767 does not survive the (short) cast.
        /// </summary>
        public override string getPutBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
            string sObjName = null == _variableName ? variableName : _variableName;

                if (LanguageType.JAVA == _langType)
                {
                    string sRes = _bufName + ".putShort((short)" + sObjName + ".size());\n";
                    sRes += "\tfor(int " + indexName + " = 0; " + indexName + " < " + sObjName + ".size(); " + indexName + "++) { \n";
                    sRes += "\t\t" + listObj.getPutBufUnzipFunction(_langType, _bufName, sObjName + ".get(" + indexName + ")") + "\n\t}";
                    return sRes;
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    string sRes = _bufName + ".putShort((short)" + sObjName + ".Count);\n";
                    sRes += "\tfor(int " + indexName + " = 0; " + indexName + " < " + sObjName + ".Count; " + indexName + "++) { \n";
                    sRes += "\t\t" + listObj.getPutBufUnzipFunction(_langType, _bufName, sObjName + "[" + indexName + "]") + "\n\t}";
                    return sRes;
                }
                return "";
        }

        /// <summary>
        /// Reads the short count, then for each slot declares a temporary of the element type,
        /// named _ plus the list name, initialises it, reads into it and appends it. For a list
        /// named items, the temporary is _items and the count is _itemsCount. A nested list one
        /// level down uses __items and __itemsCount, so names do not clash across levels.
        /// </summary>
        public override string getGetBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName)
        {
            string sObjName = null == _variableName ? variableName : _variableName;

                if (LanguageType.JAVA == _langType)
                {
                    string sCountName = "_" + sObjName + "Count";
                    string sRes = "short " + sCountName + " = " + _bufName + ".getShort();\n";
                    sRes += "\tfor(int " + indexName + " = 0; " + indexName + " < " + sCountName + "; " + indexName + "++) { \n";
                    // The element's init comes before its read, so structures and inner lists
                    // exist before ReadUnzipBuf or add is called on them.
                    sRes += "\t\t" + listObj.getClassName(_langType) + " " + listObj.getInitFunction(_langType, "_" + sObjName) + "\n";
                    sRes += "\t\t" + listObj.getGetBufUnzipFunction(_langType, _bufName, "_" + sObjName) + "\n";
                    sRes += "\t\t" + sObjName + ".add(_" + sObjName + ");\n\t}";
                    return sRes;
                }
                else if (LanguageType.CSHARP == _langType)
                {
                    string sCountName = "_" + sObjName + "Count";
                    string sRes = "short " + sCountName + " = " + _bufName + ".getShort();\n";
                    sRes += "\tfor(int " + indexName + " = 0; " + indexName + " < " + sCountName + "; " + indexName + "++) { \n";
                    sRes += "\t\t" + listObj.getClassName(_langType) + " " + listObj.getInitFunction(_langType, "_" + sObjName) + "\n";
                    sRes += "\t\t" + listObj.getGetBufUnzipFunction(_langType, _bufName, "_" + sObjName) + "\n";
                    sRes += "\t\t" + sObjName + ".Add(_" + sObjName + ");\n\t}";
                    return sRes;
                }
                return "";
        }
    }

    /// <summary>
    /// Plain holder for one constant of a protocol enum definition and its remark text.
    /// </summary>
    internal class ALProtocolEnumStructureVariable
    {
        protected string _m_sVariableName;
        protected string _m_sRemark;
        public ALProtocolEnumStructureVariable(string _variableName, string _remark)
        {
            _m_sVariableName = _variableName;
            _m_sRemark = _remark;
        }
        public string variableName
        {
            // The name is upper-cased on every read; the stored value keeps its original case.
            get { return _m_sVariableName.ToUpper(); }
        }
        public string remark
        {
            get { return _m_sRemark; }
        }
    }
}
