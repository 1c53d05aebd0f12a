/*
 * Generates Java and C# source fragments for a float field: type names, zero initialisation,
 * accessors, and 4-byte buffer write and read calls. Because the field has a fixed size, it adds 4
 * bytes to the constant part of the structure's buffer size.
 */
using System.Windows.Forms;

namespace MelnoVel
{
    class ALProtocolFloatObj : ALProtocolBaseObj
    {
        public ALProtocolFloatObj(string _variableName) : base(_variableName) { }

        override public string getInitFunction(LanguageType _langType, string _variableName)
        {
            // The 0f literal is valid in both languages, so no branch on the language is needed.
            return (null == _variableName ? variableName : _variableName) + " = 0f;";
        }

        override public string getClassName(LanguageType _langType)
        {
            if (LanguageType.JAVA == _langType)
            {
                return "float";
            }
            else if (LanguageType.CSHARP == _langType)
            {
                return "float";
            }
            return "";
        }

        override public string getListClassName(LanguageType _langType)
        {
            // Java collections need the boxed Float; C# lists take float itself.
            if (LanguageType.JAVA == _langType)
            {
                return "Float";
            }
            else if (LanguageType.CSHARP == _langType)
            {
                return "float";
            }
            return "";
        }

        override public bool canbeStaticSize() { return true; }
        override public bool isZipAble() { return false; }

        /// <summary>
        /// This matches the 4 bytes a float occupies when written with putFloat; the structure sums
        /// it into its constant size.
        /// </summary>
        override public int getStaticSize() { return 4; }

        /// <summary>
        /// This is reached only for fields that are not fixed-size, so for a float it simply
        /// mirrors getStaticSize.
        /// </summary>
        override public string getUnzipSizeGetFunc(LanguageType _langType, string _sizeVariableName, string _variableName = null)
        {
            return _sizeVariableName + " += 4;";
        }

        override public string getGetFunction(LanguageType _langType)
        {
            string retVal = "public float get";
            retVal += ALProtocolCommonFun.UpperFirstChar(variableName);
            retVal += "() { return " + variableName + "; }";

            return retVal;
        }

        /// <summary>
        /// The parameter takes a leading underscore so the assignment can refer to the field by its
        /// bare name.
        /// </summary>
        override public string getSetFunction(LanguageType _langType)
        {
            string retVal = "public void set";
            retVal += ALProtocolCommonFun.UpperFirstChar(variableName);
            retVal += "(float _" + variableName + ") { " + variableName + " = _" + variableName + "; }";

            return retVal;
        }

        override public string getPutBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName = null)
        {
            if (LanguageType.JAVA == _langType)
            {
                string retVal = _bufName + ".putFloat(" + (null == _variableName ? variableName : _variableName) + ");";
                return retVal;
            }
            else if (LanguageType.CSHARP == _langType)
            {
                string retVal = _bufName + ".putFloat(" + (null == _variableName ? variableName : _variableName) + ");";
                return retVal;
            }
            return "";
        }
        /// <summary>
        /// Each read consumes the next 4 bytes of the buffer, so reads must run in the same field
        /// order as the writes.
        /// </summary>
        override public string getGetBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName = null)
        {
            if (LanguageType.JAVA == _langType)
            {
                string retVal = (null == _variableName ? variableName : _variableName) + " = " + _bufName + ".getFloat();";
                return retVal;
            }
            else if (LanguageType.CSHARP == _langType)
            {
                string retVal = (null == _variableName ? variableName : _variableName) + " = " + _bufName + ".getFloat();";
                return retVal;
            }
            return "";
        }
    }
}
