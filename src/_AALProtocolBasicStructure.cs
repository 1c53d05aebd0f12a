/*
 * Base for generated protocol types. It holds the structure name, the source file path, and the
 * Java package and C# namespace that the output goes to. The public output methods build a
 * directory from the package path, replace any earlier file, and call the subclass's abstract
 * writer with an open StreamWriter, closing it afterwards. A structure whose package path for a
 * language is empty is skipped for that language. Both paths start empty, so they must be set
 * before output produces anything.
 */
using System;
using System.IO;

namespace MelnoVel
{
    abstract public class _AALProtocolBasicStructure
    {
        abstract protected void _outputJavaFile(StreamWriter _writer);
        abstract protected void _outputCSharpFile(StreamWriter _writer);
        
        protected string protoFilePath;
        protected string protoCommandPath;
        public string structureName;
        public string javaPackPath;
        public string csharpNameSpace;

        public _AALProtocolBasicStructure(string _protoFilePath, string _structureName)
        {
            protoFilePath = _protoFilePath;
            structureName = _structureName;
            // Drops the last 6 characters of the file path as its extension, then turns both slash
            // kinds into dots and appends the structure name. For example "a\\b\\msg.alpro" gives
            // "a.b.msg.Msg" when the structure is named Msg.
            protoCommandPath = protoFilePath.Substring(0, protoFilePath.Length - 6).Replace('\\', '.').Replace('/', '.') + "." + structureName;
            javaPackPath = "";
            csharpNameSpace = "";
        }

        public string getStructureName() { return structureName; }
        public string getProtocolCommandPath() { return protoCommandPath; }
        /// <summary>
        /// Subclasses report whether they are an enum or a struct.
        /// </summary>
        abstract public EProtocolStructureType structureType { get; }

        /// <summary>
        /// Joins package and class name with a dot; with an empty package, the bare class name
        /// comes back. For package a.b and class Msg, the result is a.b.Msg.
        /// </summary>
        public string getFullClassName(LanguageType _langType)
        {
            string packPath = getPackPath(_langType);
            if (packPath.Length > 0) packPath += ".";

            packPath += getClassName();
            return packPath;
        }

        public string getClassName()
        {
            return structureName;
        }

        public string getPackPath(LanguageType _langType)
        {
            if (LanguageType.JAVA == _langType)
            {
                return javaPackPath;
            }
            else if (LanguageType.CSHARP == _langType)
            {
                return csharpNameSpace;
            }
            return "";
        }

        public void outputJavaFile(string _outputPath)
        {
            if (null == getPackPath(LanguageType.JAVA) || getPackPath(LanguageType.JAVA).Length <= 0)
                return;

            // Dots in the package become backslashes, so package a.b under root out gives the
            // folder out\a\b.
            string outputPath = _outputPath + "\\" + getPackPath(LanguageType.JAVA).Replace('.', '\\');
            if (!Directory.Exists(outputPath))
                Directory.CreateDirectory(outputPath);

            FileStream fs = null;
            StreamWriter writer = null;
            string fullName = "";
            try
            {
                fullName = outputPath + "\\" + structureName + ".java";
                // Deleting the old file first matters because OpenOrCreate does not truncate, and
                // the tail of a longer earlier file would otherwise remain after the new text.
                File.Delete(fullName);
                fs = new FileStream(fullName, FileMode.OpenOrCreate);
                writer = new StreamWriter(fs);

            }
            catch (Exception)
            {
                // A failure while opening is logged with the path and leaves writer null, which
                // the next check turns into a silent return.
                MelnoVel.Instance.addLog("Output Java Code: " + fullName + " Error!");
            }
            if (null == writer)return;

            _outputJavaFile(writer);

            // The writer is closed before the stream so its buffered text is flushed to the file.
            writer.Close();
            fs.Close();
        }

        /// <summary>
        /// Takes the same steps as outputJavaFile, but writes structureName.cs under the C#
        /// namespace.
        /// </summary>
        public void outputCSharpFile(string _outputPath)
        {
            if (null == getPackPath(LanguageType.CSHARP) || getPackPath(LanguageType.CSHARP).Length <= 0)
                return;

            string outputPath = _outputPath + "\\" + getPackPath(LanguageType.CSHARP).Replace('.', '\\');
            if (!Directory.Exists(outputPath))
                Directory.CreateDirectory(outputPath);

            FileStream fs = null;
            StreamWriter writer = null;
            string fullName = "";
            try
            {
                fullName = outputPath + "\\" + structureName + ".cs";
                File.Delete(fullName);
                fs = new FileStream(fullName, FileMode.OpenOrCreate);
                writer = new StreamWriter(fs);

            }
            catch (Exception)
            {
                MelnoVel.Instance.addLog("Output CSharp Code: " + fullName + " Error!");
            }
            if (null == writer) return;

            _outputCSharpFile(writer);

            writer.Close();
            fs.Close();
        }
    }
}
