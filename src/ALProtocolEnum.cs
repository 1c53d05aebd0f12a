/*
 * Collects enum members and writes them out either as a Java enum or as a C# enum wrapped in a
 * namespace. Each member goes on its own line, with its remark as a trailing line comment. Members
 * appear in the order addEnum received them, which fixes their ordinal values in both languages.
 */
using System.Collections.Generic;
using System.IO;

namespace MelnoVel
{
    class ALProtocolEnum : _AALProtocolBasicStructure
    {
        protected List<ALProtocolEnumStructureVariable> _m_lEnumList;

        public ALProtocolEnum(string _protoFilePath, string _structureName)
            : base(_protoFilePath, _structureName)
        {
            _m_lEnumList = new List<ALProtocolEnumStructureVariable>();
        }
        public override EProtocolStructureType structureType { get { return EProtocolStructureType.ENUM; } }

        public void addEnum(ALProtocolEnumStructureVariable _enum)
        {
            // Null entries are dropped so the output loops can read every element without checks.
            if (null == _enum) return;

            _m_lEnumList.Add(_enum);
        }

        protected override void _outputJavaFile(StreamWriter _writer)
        {
            _writer.WriteLine("package " + getPackPath(LanguageType.JAVA) + ";\n");
            _writer.WriteLine("public enum " + structureName + " {");

            for (int i = 0; i < _m_lEnumList.Count; i++)
            {
                // A comma follows every member, including the last; both Java and C# accept a
                // trailing comma in an enum body.
                _writer.WriteLine("\t" + _m_lEnumList[i].variableName + ", //" + _m_lEnumList[i].remark);
            }
            _writer.WriteLine("}\n");
        }

        protected override void _outputCSharpFile(StreamWriter _writer)
        {
            _writer.WriteLine("using System;\nusing System.Collections.Generic;\nusing System.Linq;\nusing System.Text;\nusing ALBasicProtocolPack;\n\n");
            _writer.WriteLine("namespace " + getPackPath(LanguageType.CSHARP) + "\n{\n");

            _writer.WriteLine("public enum " + structureName + " {");

            for (int i = 0; i < _m_lEnumList.Count; i++)
            {
                _writer.WriteLine("\t" + _m_lEnumList[i].variableName + " , //" + _m_lEnumList[i].remark);
            }
            // The first brace closes the enum and the second closes the namespace opened above.
            _writer.WriteLine("}\n");

            _writer.WriteLine("}\n");
        }
    }
}
