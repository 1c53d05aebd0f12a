/*
 * Generates Java and C# source fragments for a double field: type names, zero initialisation,
 * accessors, and 8-byte buffer write and read calls. Because the field has a fixed size, the
 * owning structure adds its 8 bytes into the constant part of the buffer size rather than emitting
 * a size line for it.
 */
using System;
using System.Windows.Forms;

namespace MelnoVel
{
    class ALProtocolDoubleObj : ALProtocolBaseObj
    {
        public ALProtocolDoubleObj(string _variableName) : base(_variableName) { }

        /// <summary>
        /// Unlike the byte-array field, the initialiser ignores the language, since "x = 0d;"
        /// compiles in both Java and C#.
        /// </summary>
        override public string getInitFunction(LanguageType _langType, string _variableName)
        {
            return (null == _variableName ? variableName : _variableName) + " = 0d;";
        }

        override public string getClassName(LanguageType _langType)
        {
            if (LanguageType.JAVA == _langType)
            {
                return "double";
            }
            else if (LanguageType.CSHARP == _langType)
            {
                return "double";
            }
            return "";
        }

        /// <summary>
        /// Java generics need the boxed Double, while C# lists accept double directly.
        /// </summary>
        override public string getListClassName(LanguageType _langType)
        {
            if (LanguageType.JAVA == _langType)
            {
                return "Double";
            }
            else if (LanguageType.CSHARP == _langType)
            {
                return "double";
            }
            return "";
        }

        override public bool canbeStaticSize() { return true; }
        override public bool isZipAble() { return false; }

        /// <summary>
        /// This must agree with the 8 bytes that putDouble writes, because the structure sums it
        /// into the generated constant size.
        /// </summary>
        override public int getStaticSize() { return 8; }

        /// <summary>
        /// This is used only when a field is not fixed-size. It is kept consistent with
        /// getStaticSize so either path counts the same bytes.
        /// </summary>
        override public string getUnzipSizeGetFunc(LanguageType _langType, string _sizeVariableName, string _variableName = null)
        {
            return _sizeVariableName + " += 8;";
        }

        /// <summary>
        /// The text is valid in both languages, so the language argument is not consulted. Unlike
        /// the byte-array accessors, no trailing newline is added.
        /// </summary>
        override public string getGetFunction(LanguageType _langType)
        {
            string retVal = "public double get";
            retVal += ALProtocolCommonFun.UpperFirstChar(variableName);
            retVal += "() { return " + variableName + "; }";

            return retVal;
        }

        override public string getSetFunction(LanguageType _langType)
        {
            string retVal = "public void set";
            retVal += ALProtocolCommonFun.UpperFirstChar(variableName);
            retVal += "(double _" + variableName + ") { " + variableName + " = _" + variableName + "; }";

            return retVal;
        }

        /// <summary>
        /// Both branches emit the same call; any other language gets an empty string and so writes
        /// nothing for this field.
        /// </summary>
        override public string getPutBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName = null)
        {
            if (LanguageType.JAVA == _langType)
            {
                string retVal = _bufName + ".putDouble(" + (null == _variableName ? variableName : _variableName) + ");";
                return retVal;
            }
            else if (LanguageType.CSHARP == _langType)
            {
                string retVal = _bufName + ".putDouble(" + (null == _variableName ? variableName : _variableName) + ");";
                return retVal;
            }
            return "";
        }
        /// <summary>
        /// Reads consume the next 8 bytes, so they must run in the same field order as the writes.
        /// </summary>
        override public string getGetBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName = null)
        {
            if (LanguageType.JAVA == _langType)
            {
                string retVal = (null == _variableName ? variableName : _variableName) + " = " + _bufName + ".getDouble();";
                return retVal;
            }
            else if (LanguageType.CSHARP == _langType)
            {
                string retVal = (null == _variableName ? variableName : _variableName) + " = " + _bufName + ".getDouble();";
                return retVal;
            }
            return "";
        }
    }
}
