/*
 * Generates the Java and C# source text for a byte-array field of a protocol structure: its type
 * name, null initialisation, accessors, size expression, and buffer write and read statements.
 * Each method returns a code fragment that the owning structure places into the generated class,
 * using the field's own name unless a different name is passed in. In Java the bytes travel as a
 * 4-byte int count followed by the raw bytes, and a null array is sent as count 0. In C# the work
 * is handed to putByteBuffer and getByteBuffer on the generated buffer object. The field has no
 * fixed size, so its size is always computed at run time.
 */
using System.Windows.Forms;

namespace MelnoVel
{
    class ALProtocolByteBufferObj : ALProtocolBaseObj
    {
        public ALProtocolByteBufferObj(string _variableName) : base(_variableName) { }

        override public string getInitFunction(LanguageType _langType, string _variableName)
        {
            // A null name falls back to the field's own name, so the same fragment can be produced
            // for a differently named variable.
            string varName = (null == _variableName ? variableName : _variableName);
            if (LanguageType.JAVA == _langType)
            {
                return varName + " = null;";
            }
            else if (LanguageType.CSHARP == _langType)
            {
                return varName + " = null;";
            }
            return "";
        }

        override public string getClassName(LanguageType _langType)
        {
            if (LanguageType.JAVA == _langType)
            {
                return "byte[]";
            }
            else if (LanguageType.CSHARP == _langType)
            {
                return "byte[]";
            }
            return "";
        }

        /// <summary>
        /// Lists also use byte[], since an array is already a reference type and works as a generic
        /// argument in both languages.
        /// </summary>
        override public string getListClassName(LanguageType _langType)
        {
            if (LanguageType.JAVA == _langType)
            {
                return "byte[]";
            }
            else if (LanguageType.CSHARP == _langType)
            {
                return "byte[]";
            }
            return "";
        }

        /// <summary>
        /// A byte array has no fixed length, so the structure leaves it out of the constant part of
        /// its size and emits getUnzipSizeGetFunc for it instead; the 0 from getStaticSize leaves
        /// any sum that includes it unchanged.
        /// </summary>
        override public bool canbeStaticSize() { return false; }
        override public bool isZipAble() { return false; }

        override public int getStaticSize() { return 0; }

        /// <summary>
        /// Emits a running-size addition that matches the Java wire layout: 4 bytes for the count
        /// plus the array length, or no data bytes for null. For a 10-byte array named data, the
        /// generated line adds 14 to the size variable.
        /// </summary>
        override public string getUnzipSizeGetFunc(LanguageType _langType, string _sizeVariableName, string _variableName = null)
        {
            string varName = (null == _variableName ? variableName : _variableName);
            if (LanguageType.JAVA == _langType)
            {
                return _sizeVariableName + " += 4 + (" + varName + " == null ? 0 : " + varName + ".length);";
            }
            else if (LanguageType.CSHARP == _langType)
            {
                return _sizeVariableName + " += 4 + (" + varName + " == null ? 0 : " + varName + ".Length);";
            }
            return "";
        }

        override public string getGetFunction(LanguageType _langType)
        {
            string retVal = "public " + getClassName(_langType) + " get";
            retVal += ALProtocolCommonFun.UpperFirstChar(variableName);
            retVal += "() { return " + variableName + "; }\n";

            // Only Java gets an extra getter that returns a ByteBuffer wrapping the array, so
            // writes through that buffer change the field itself.
            if (LanguageType.JAVA == _langType)
            {
                retVal += "public java.nio.ByteBuffer get_buffer_";
                retVal += ALProtocolCommonFun.UpperFirstChar(variableName);
                retVal += "() { if(null == " + variableName + ")return null; else return ByteBuffer.wrap(" + variableName + "); }\n";
            }

            return retVal;
        }

        override public string getSetFunction(LanguageType _langType)
        {
            string retVal = "public void set";
            retVal += ALProtocolCommonFun.UpperFirstChar(variableName);
            retVal += "(" + getClassName(_langType) + " _" + variableName + ") { " + variableName + " = _" + variableName + "; }\n";

            // Java also gets a ByteBuffer overload. It copies the buffer's remaining bytes into a
            // new array and then restores the original position, so the caller's buffer is not
            // consumed. A null argument leaves the field as it was.
            if (LanguageType.JAVA == _langType)
            {
                retVal += "public void set";
                retVal += ALProtocolCommonFun.UpperFirstChar(variableName);
                retVal += "(java.nio.ByteBuffer _" + variableName + ") \n{\n";
                retVal += "\tif(null == _" + variableName + "){return;}\n";
                retVal += "\tint _oldPos = _" + variableName + ".position();\n";
                retVal += "\tint _bufLength = _" + variableName + ".remaining();\n";
                retVal += "\t" + variableName + " = new byte[_bufLength];\n";
                retVal += "\t_" + variableName + ".get(" + variableName + ");\n";
                retVal += "\t_" + variableName + ".position(_oldPos);\n}\n";
            }

            return retVal;
        }

        override public string getPutBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName = null)
        {
            string varName = (null == _variableName ? variableName : _variableName);
            if (LanguageType.JAVA == _langType)
            {
                // The count is written first, as 0 for null, and the bytes follow only when the
                // array exists. A null array and an empty array therefore produce the same wire
                // bytes.
                string retVal = _bufName + ".putInt((" + varName + " == null ? 0 : " + varName + ".length));\n";
                retVal += "\tif(null != " + varName + "){" + _bufName + ".put(" + varName + ");}\n";

                return retVal;
            }
            else if (LanguageType.CSHARP == _langType)
            {
                string retVal = _bufName + ".putByteBuffer(" + varName + ");\n";

                return retVal;
            }
            return "";
        }
        override public string getGetBufUnzipFunction(LanguageType _langType, string _bufName, string _variableName = null)
        {
            string varName = (null == _variableName ? variableName : _variableName);
            if (LanguageType.JAVA == _langType)
            {
                // The count variable takes an underscore prefix and a Count suffix so that several
                // byte-array fields read in one method get distinct locals.
                string countVariableName = "_" + varName + "Count";
                string retVal = "int " + countVariableName + " = " + _bufName + ".getInt();\n";
                // A count of 0 or less allocates nothing and leaves the field at its prior value,
                // which is null after the generated constructor.
                retVal += "\tif(0 < " + countVariableName + "){\n\t\t" + varName + " = new byte[" + countVariableName + "];\n";
                retVal += "\t\t" + _bufName + ".get(" + varName + ");\n\t}\n";

                return retVal;
            }
            else if (LanguageType.CSHARP == _langType)
            {
                string retVal = varName + " = " + _bufName + ".getByteBuffer();\n";

                return retVal;
            }
            return "";
        }
    }
}
