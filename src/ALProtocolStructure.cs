/*
 * Models one message structure as an ordered list of field generators and writes it out as a Java
 * or C# class. The generated class holds private fields, a constructor, accessors, size methods,
 * and read and write methods. It also has helpers that build a package with or without a two-byte
 * header of main type and sub type. Every generated method walks the fields in the order
 * addVariable received them, so that order is the wire layout and must match on both sides. Size
 * code is split into a constant, summed here at generation time from the fixed-size fields, and
 * run-time lines for the remaining fields.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MelnoVel
{
    /// <summary>
    /// Chooses how the generated readPackage decodes: NONE reads the plain layout, and ZIP calls
    /// ReadZipBuf.
    /// </summary>
    public enum EProtocolMakeType
    {
        NONE = 0,
        ZIP = 1,
    }

    class ALProtocolStructure : _AALProtocolBasicStructure
    {
        /// <summary>
        /// This is only compared with NONE when readPackage is written; any other value takes the
        /// ReadZipBuf branch.
        /// </summary>
        public EProtocolMakeType protocolObjMakeType;
        /// <summary>
        /// This is written into the generated code as a byte cast and becomes the first header byte
        /// of a full package, with the sub type right after it.
        /// </summary>
        public Byte protocolMainType;
        public Byte protocolSubType;

        /// <summary>
        /// Insertion order is the order in which fields are declared, initialised, sized, written
        /// and read.
        /// </summary>
        protected List<ALProtocolBaseObj> variableList;

        public ALProtocolStructure(string _protoFilePath, string _structureName, EProtocolMakeType _protocolObjMakeType)
            : base(_protoFilePath, _structureName)
        {
            protocolObjMakeType = _protocolObjMakeType;

            variableList = new List<ALProtocolBaseObj>();
        }
        public override EProtocolStructureType structureType { get { return EProtocolStructureType.STRUCT; } }

        public EProtocolMakeType getMakeType() { return protocolObjMakeType; }
        
        /// <summary>
        /// True only when every field is fixed-size; an empty structure counts as fixed-size.
        /// </summary>
        public bool canbeStaticSize()
        {
            bool retVal = true;
            for (int i = 0; i < variableList.Count; i++)
            {
                if (!variableList[i].canbeStaticSize())
                {
                    retVal = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// True as soon as any field reports itself zippable; false for an empty structure.
        /// </summary>
        public bool isZipAble()
        {
            for (int i = 0; i < variableList.Count; i++)
            {
                if (variableList[i].isZipAble())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the static size of every field, including fields that are not fixed-size; the
        /// byte-array field adds 0.
        /// </summary>
        public int getStaticSize()
        {
            int retVal = 0;
            for (int i = 0; i < variableList.Count; i++)
            {
                retVal += variableList[i].getStaticSize();
            }
            return retVal;
        }

        /// <summary>
        /// Builds GetBufSize in two parts: a constant equal to the summed sizes of the fixed-size
        /// fields, then one run-time line for each variable-size field. For a double, a float and a
        /// byte array named data, the Java output starts with "int _size = 12;" and then adds 4
        /// plus the array length.
        /// </summary>
        public string getBufSizeGetFunc(LanguageType _langType)
        {
            string retVal = "";
            if (LanguageType.JAVA == _langType)
            {
                retVal += "public final int GetBufSize() {\n";
            }
            else
            {
                retVal += "public int GetBufSize() {\n";
            }

            int staticSize = 0;
            for (int i = 0; i < variableList.Count; i++)
			{
			    if(variableList[i].canbeStaticSize())
                {
                    staticSize+=variableList[i].getStaticSize();
                }
			}
            retVal += "\tint _size = " + staticSize + ";\n";

            for (int j = 0; j < variableList.Count; j++)
            {
                if (!variableList[j].canbeStaticSize())
                {
                    retVal += "\t" + variableList[j].getUnzipSizeGetFunc(_langType, "_size") + "\n";
                }
            }

            retVal += "\n\treturn _size;\n}\n";

            return retVal;
        }

        public string getFullPackBufSizeGetFunc(LanguageType _langType)
        {
            string retVal = "";
            if (LanguageType.JAVA == _langType)
            {
                retVal += "public final int GetFullPackBufSize() {\n";
            }
            else
            {
                retVal += "public int GetFullPackBufSize() {\n";
            }

            // Starts at 2 to cover the main and sub type bytes that makeFullPackage writes before
            // the fields; otherwise it matches GetBufSize.
            int staticSize = 2;
            for (int i = 0; i < variableList.Count; i++)
            {
                if (variableList[i].canbeStaticSize())
                {
                    staticSize += variableList[i].getStaticSize();
                }
            }
            retVal += "\tint _size = " + staticSize + ";\n";

            for (int j = 0; j < variableList.Count; j++)
            {
                if (!variableList[j].canbeStaticSize())
                {
                    retVal += "\t" + variableList[j].getUnzipSizeGetFunc(_langType, "_size") + "\n";
                }
            }

            retVal += "\n\treturn _size;\n}\n";

            return retVal;
        }

        /// <summary>
        /// Emits one read statement per field in list order. Java reads from a ByteBuffer and C#
        /// from an ALProtocolBuf; any other language gets an empty string.
        /// </summary>
        public string getReadUnzipBufFunction(LanguageType _langType )
        {
            if (LanguageType.JAVA == _langType)
            {
                string retVal = "public final void ReadUnzipBuf(ByteBuffer _buf) {\n";

                for (int i = 0; i < variableList.Count; i++)
                {
                    ALProtocolBaseObj variable = variableList[i];
                    // The name is passed explicitly here, while the put side relies on each
                    // field's default name; both resolve to the same field.
                    retVal += "\t" + variable.getGetBufUnzipFunction(_langType, "_buf", variable.getVariableName()) + "\n";
                }

                retVal += "}\n";
                return retVal;
            }
            else if (LanguageType.CSHARP == _langType)
            {
                string retVal = "public void ReadUnzipBuf(ALProtocolBuf _buf) {\n";

                for (int i = 0; i < variableList.Count; i++)
                {
                    ALProtocolBaseObj variable = variableList[i];
                    retVal += "\t" + variable.getGetBufUnzipFunction(_langType, "_buf", variable.getVariableName()) + "\n";
                }

                retVal += "}\n";
                return retVal;
            }
			return "";
        }

        /// <summary>
        /// Mirrors the read method by writing fields in the same list order, so a body written by
        /// PutUnzipBuf reads back field by field.
        /// </summary>
        public string getPutUnzipBufFunction(LanguageType _langType)
        {
            if (LanguageType.JAVA == _langType)
            {
                string retVal = "public final void PutUnzipBuf(ByteBuffer _buf) {\n";

                for (int i = 0; i < variableList.Count; i++)
                {
                    ALProtocolBaseObj variable = variableList[i];
                    retVal += "\t" + variable.getPutBufUnzipFunction(_langType, "_buf") + "\n";
                }

                retVal += "}\n";
                return retVal;
            }
            else if (LanguageType.CSHARP == _langType)
            {
                string retVal = "public void PutUnzipBuf(ALProtocolBuf _buf) {\n";

                for (int i = 0; i < variableList.Count; i++)
                {
                    ALProtocolBaseObj variable = variableList[i];
                    retVal += "\t" + variable.getPutBufUnzipFunction(_langType, "_buf") + "\n";
                }

                retVal += "}\n";
                return retVal;
            }
            return "";
        }

        public void addVariable(ALProtocolBaseObj _variable)
        {
            // Null fields are ignored so every later loop can call into each entry directly.
            if (null == _variable) return;

            variableList.Add(_variable);
        }

        protected override void _outputJavaFile(StreamWriter _writer)
        {
            _writer.WriteLine("package " + getPackPath(LanguageType.JAVA) + ";\n");
            _writer.WriteLine("import java.nio.ByteBuffer;");
            _writer.WriteLine("public class " + structureName + " implements ALBasicProtocolPack._IALProtocolStructure {");
            int i, j;
            for (i = 0; i < variableList.Count; i++)
            {
                _writer.WriteLine("private " + variableList[i].getClassName(LanguageType.JAVA) + " " + variableList[i].getVariableName() + ";");
            }
            _writer.WriteLine("\n");
            _writer.WriteLine("public " + structureName + "() {");
            for (i = 0; i < variableList.Count; i++)
            {
                _writer.WriteLine("\t" + variableList[i].getInitFunction(LanguageType.JAVA));
            }
            _writer.WriteLine("}\n");

            // The header type bytes are built into the generated code as constants. Java bytes are
            // signed, so a value above 127 reads back negative there but keeps the same bits.
            _writer.WriteLine("public final byte getMainOrder() { return (byte)" + protocolMainType + "; }\n");
            _writer.WriteLine("public final byte getSubOrder() { return (byte)" + protocolSubType + "; }\n");

            for (j = 0; j < variableList.Count; j++)
            {
				// Each field's getter and setter are written together, in field order.
				_writer.WriteLine(variableList[j].getGetFunction(LanguageType.JAVA));
				_writer.WriteLine(variableList[j].getSetFunction(LanguageType.JAVA));
            }

            _writer.WriteLine("\n");

            _writer.WriteLine(getBufSizeGetFunc(LanguageType.JAVA));
            _writer.WriteLine(getFullPackBufSizeGetFunc(LanguageType.JAVA));
            _writer.WriteLine("\n");

            _writer.WriteLine(getReadUnzipBufFunction(LanguageType.JAVA));
            _writer.WriteLine(getPutUnzipBufFunction(LanguageType.JAVA));

            _writer.WriteLine("public final ByteBuffer makeFullPackage() {");
            // Allocates exactly the body size plus 2 header bytes, so GetBufSize must count every
            // byte that PutUnzipBuf writes or the put runs past the buffer's end.
            _writer.WriteLine("\tint _bufSize = GetBufSize() + 2;");
            _writer.WriteLine("\tByteBuffer _buf = ByteBuffer.allocate(_bufSize);");
            _writer.WriteLine("\t_buf.put((byte)" + protocolMainType + ");");
            _writer.WriteLine("\t_buf.put((byte)" + protocolSubType + ");");
            _writer.WriteLine("\tPutUnzipBuf(_buf);");
            // flip sets the limit to the bytes written and the position to 0, so the returned
            // buffer is ready to be read or sent.
            _writer.WriteLine("\t_buf.flip();");
            _writer.WriteLine("\treturn _buf;");
            _writer.WriteLine("}");

            // This overload writes into a buffer the caller supplies, starting at its current
            // position, and does not flip it; a null buffer is skipped.
            _writer.WriteLine("public final void makeFullPackage(ByteBuffer _recBuf) {");
            _writer.WriteLine("\tif(null == _recBuf)");
            _writer.WriteLine("\t\treturn ;");
            _writer.WriteLine("\t_recBuf.put((byte)" + protocolMainType + ");");
            _writer.WriteLine("\t_recBuf.put((byte)" + protocolSubType + ");");
            _writer.WriteLine("\tPutUnzipBuf(_recBuf);");
            _writer.WriteLine("}");

            // Builds a body-only package with no type bytes, sized by GetBufSize alone.
            _writer.WriteLine("public final ByteBuffer makePackage() {");
            _writer.WriteLine("\tint _bufSize = GetBufSize();");
            _writer.WriteLine("\tByteBuffer _buf = ByteBuffer.allocate(_bufSize);");
            _writer.WriteLine("\tPutUnzipBuf(_buf);");
            _writer.WriteLine("\t_buf.flip();");
            _writer.WriteLine("\treturn _buf;");
            _writer.WriteLine("}");

            _writer.WriteLine("public final void readPackage(ByteBuffer _buf) {");
            // Only NONE reads the plain layout; every other make type emits a call to ReadZipBuf.
            if(EProtocolMakeType.NONE == protocolObjMakeType)
            {
                _writer.WriteLine("\tReadUnzipBuf(_buf);");
                _writer.WriteLine("}");
            }else
            {
                _writer.WriteLine("\tReadZipBuf(_buf);");
                _writer.WriteLine("}");
            }

            // Closes the generated class; the Java output has no namespace block to close.
            _writer.WriteLine("}\n");
        }

        /// <summary>
        /// Follows the same layout as the Java output, but sits inside a namespace, uses
        /// ALProtocolBuf in place of ByteBuffer, and returns byte arrays from the package builders.
        /// </summary>
        protected override void _outputCSharpFile(StreamWriter _writer)
        {
            _writer.WriteLine("using System;\nusing System.Collections.Generic;\nusing System.Linq;\nusing System.Text;\nusing ALBasicProtocolPack;\n\n");
            _writer.WriteLine("namespace " + getPackPath(LanguageType.CSHARP) + "\n{\n");
            _writer.WriteLine("public class " + structureName + " : ALBasicProtocolPack._IALProtocolStructure {");
            int i, j;
            for (i = 0; i < variableList.Count; i++)
            {
                _writer.WriteLine("private " + variableList[i].getClassName(LanguageType.CSHARP) + " " + variableList[i].getVariableName() + ";");
            }
            _writer.WriteLine("\n");
            _writer.WriteLine("public " + structureName + "() {");
            for (i = 0; i < variableList.Count; i++)
            {
                _writer.WriteLine("\t" + variableList[i].getInitFunction(LanguageType.CSHARP));
            }
            _writer.WriteLine("}\n");

            _writer.WriteLine("public byte getMainOrder() { return (byte)" + protocolMainType + "; }\n");
            _writer.WriteLine("public byte getSubOrder() { return (byte)" + protocolSubType + "; }\n");

            for (j = 0; j < variableList.Count; j++)
            {
                _writer.WriteLine(variableList[j].getGetFunction(LanguageType.CSHARP));
                _writer.WriteLine(variableList[j].getSetFunction(LanguageType.CSHARP));
            }

            _writer.WriteLine("\n");

            _writer.WriteLine(getBufSizeGetFunc(LanguageType.CSHARP));
            _writer.WriteLine(getFullPackBufSizeGetFunc(LanguageType.CSHARP));
            _writer.WriteLine("\n");

            _writer.WriteLine(getReadUnzipBufFunction(LanguageType.CSHARP));
            _writer.WriteLine(getPutUnzipBufFunction(LanguageType.CSHARP));
            
            _writer.WriteLine("public byte[] makeFullPackage() {");
            _writer.WriteLine("\tint _bufSize = GetBufSize() + 2;");
            _writer.WriteLine("\tALProtocolBuf _buf = ALProtocolBuf.allocate(_bufSize);");
            _writer.WriteLine("\t_buf.put((byte)" + protocolMainType + ");");
            _writer.WriteLine("\t_buf.put((byte)" + protocolSubType + ");");
            _writer.WriteLine("\tPutUnzipBuf(_buf);");
            // The C# builders return the array from getBuf instead of flipping the buffer as the
            // Java version does.
            _writer.WriteLine("\treturn _buf.getBuf();");
            _writer.WriteLine("}");

            _writer.WriteLine("public void makeFullPackage(ALProtocolBuf _recBuf) {");
            _writer.WriteLine("\tif(null == _recBuf)");
            _writer.WriteLine("\t\treturn ;");
            _writer.WriteLine("\t_recBuf.put((byte)" + protocolMainType + ");");
            _writer.WriteLine("\t_recBuf.put((byte)" + protocolSubType + ");");
            _writer.WriteLine("\tPutUnzipBuf(_recBuf);");
            _writer.WriteLine("}");

            _writer.WriteLine("public byte[] makePackage() {");
            _writer.WriteLine("\tint _bufSize = GetBufSize();");
            _writer.WriteLine("\tALProtocolBuf _buf = ALProtocolBuf.allocate(_bufSize);");
            _writer.WriteLine("\tPutUnzipBuf(_buf);");
            _writer.WriteLine("\treturn _buf.getBuf();");
            _writer.WriteLine("}");

            // Two readPackage overloads are emitted: one wraps a raw byte array in a new
            // ALProtocolBuf, and the other reads an existing buffer. Both follow the make type
            // chosen at generation time.
            _writer.WriteLine("public void readPackage(byte[] _buf) {");
            _writer.WriteLine("\tALProtocolBuf _bufObj = new ALProtocolBuf(_buf);");
            if (EProtocolMakeType.NONE == protocolObjMakeType)
            {
                _writer.WriteLine("\tReadUnzipBuf(_bufObj);");
                _writer.WriteLine("}");
            }
            else
            {
                _writer.WriteLine("\tReadZipBuf(_bufObj);");
                _writer.WriteLine("}");
            }

            _writer.WriteLine("public void readPackage(ALProtocolBuf _buf) {");
            if (EProtocolMakeType.NONE == protocolObjMakeType)
            {
                _writer.WriteLine("\tReadUnzipBuf(_buf);");
                _writer.WriteLine("}");
            }
            else
            {
                _writer.WriteLine("\tReadZipBuf(_buf);");
                _writer.WriteLine("}");
            }

            // The first brace closes the class and the second closes the namespace opened at the
            // top.
            _writer.WriteLine("}\n");

            _writer.WriteLine("}\n");
        }
    }
}
