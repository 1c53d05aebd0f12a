/*
 * Emits Java and C# source text for one boolean field: its type names, a false initialiser, a
 * getter and a setter, and code that writes the field to a buffer and reads it back as a single
 * byte. The methods that branch on the language return an empty string for any other language,
 * except the getter and setter, which treat every non-Java language as C#. A non-null
 * _variableName argument replaces the stored field name in the generated statement.
 */
using System;

namespace MelnoVel
{
    /// <summary>
    /// 单纯变量类
    /// </summary>
    class ALProtocolBoolObj : ALProtocolBaseObj
    {
        public ALProtocolBoolObj ( string _variableName )
            : base ( _variableName )
        {
        }

        /// <summary>
        /// 获取初始化函数
        /// </summary>
        /// <param name="_variableName"></param>
        /// <returns>初始化函数字符串</returns>
        public override string getInitFunction ( LanguageType _langType, string _variableName )
        {
            // A non-null _variableName replaces the field name. Example: field 'isReady' with no
            // override gives 'isReady = false;'.
            if ( LanguageType.JAVA == _langType )
            {
                return ( null == _variableName ? variableName : _variableName ) + " = false;";
            }
            else if ( LanguageType.CSHARP == _langType )
            {
                return ( null == _variableName ? variableName : _variableName ) + " = false;";
            }

            return "";
        }

        public override string getClassName ( LanguageType _langType )
        {
            if ( LanguageType.JAVA == _langType )
            {
                return "boolean";
            }
            else if ( LanguageType.CSHARP == _langType )
            {
                return "bool";
            }

            return "";
        }

        public override string getListClassName ( LanguageType _langType )
        {
            // Java generic lists need the boxed type, so list element types use Boolean while C#
            // keeps bool.
            if ( LanguageType.JAVA == _langType )
            {
                return "Boolean";
            }
            else if ( LanguageType.CSHARP == _langType )
            {
                return "bool";
            }

            return "";
        }

        public override bool canbeStaticSize ()
        {
            // The value always takes exactly one byte, matching the single put and get emitted
            // below.
            return true;
        }

        public override bool isZipAble ()
        {
            return false;
        }

        public override int getStaticSize ()
        {
            return 1;
        }

        public override string getUnzipSizeGetFunc ( LanguageType _langType, string _sizeVariableName, string _variableName )
        {
            // Adds the one byte to the size counter the same way for either language, e.g. 'size
            // += 1;'.
            return _sizeVariableName + " += 1;";
        }

        public override string getGetFunction ( LanguageType _langType )
        {
            string ret = "";

            if ( LanguageType.JAVA == _langType )
            {
                ret = "public boolean get";
            }
            else
            {
                ret = "public bool get";
            }

            // Example for field 'isReady' in Java: 'public boolean getIsReady() { return isReady;
            // }'.
            ret += ALProtocolCommonFun.UpperFirstChar ( variableName );
            ret += "() { return " + variableName + "; }";
            return ret;
        }

        public override string getSetFunction ( LanguageType _langType )
        {
            string ret = "public void set";
            ret += ALProtocolCommonFun.UpperFirstChar ( variableName );
            
            if ( LanguageType.JAVA == _langType )
            {
                ret += "(boolean _" + variableName
                    + ") { " + variableName + " = _" + variableName + "; }";
            }
            else
            {
                // Example in C#: 'public void setIsReady(bool _isReady) { isReady = _isReady; }'.
                ret += "(bool _" + variableName
                    + ") { " + variableName + " = _" + variableName + "; }";
            }

            return ret;
        }

        public override string getPutBufUnzipFunction ( LanguageType _langType, string _bufName, string _variableName )
        {
            if ( LanguageType.JAVA == _langType )
            {
                // True is written as byte 1 and false as byte 0, e.g.
                // 'buf.put(isReady?(byte)1:(byte)0);'. The C# text is identical.
                string ret = _bufName + ".put(" + ( null == _variableName ? variableName : _variableName ) + "?(byte)1:(byte)0);";
                return ret;
            }
            else if ( LanguageType.CSHARP == _langType )
            {
                string ret = _bufName + ".put(" + ( null == _variableName ? variableName : _variableName ) + "?(byte)1:(byte)0);";
                return ret;
            }

            return "";
        }

        public override string getGetBufUnzipFunction ( LanguageType _langType, string _bufName, string _variableName )
        {
            if ( LanguageType.JAVA == _langType )
            {
                // Any nonzero byte reads back as true, not only 1.
                string ret = ( null == _variableName ? variableName : _variableName ) + " = (" + _bufName + ".get() != 0);";
                return ret;
            }
            else if ( LanguageType.CSHARP == _langType )
            {
                string ret = ( null == _variableName ? variableName : _variableName ) + " = (" + _bufName + ".get() != 0);";
                return ret;
            }

            return "";
        }
    }
}
