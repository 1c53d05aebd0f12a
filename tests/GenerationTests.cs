/*
 * Checks the generator end to end: each test writes .alpro protocol text into a fresh TestRoot,
 * runs a pass through TestRoot.Deal, then reads the generated Java and C# files back and looks for
 * exact code fragments. Failure cases instead check that no output file exists and that the error
 * log holds a given message. History behaviour is checked by deleting output and running unforced
 * and forced passes in turn. One test calls ALProtocolCustomList directly to inspect the loop code
 * it builds for a list of lists, without writing any files.
 */
using System.IO;
using Xunit;

namespace MelnoVel.Tests
{
    public class GenerationTests
    {
        /// <summary>
        /// Prefix for most protocol files here. It sets the Java package and the C# namespace,
        /// which decide the output folders that JavaPath and CSharpPath look in (com/game and
        /// Game).
        /// </summary>
        const string Head = "javapackage com.game;\ncsharpspace Game;\n";

        [Fact]
        public void CommentsOfBothKindsAreLeftOut()
        {
            TestRoot t = new TestRoot();
            // Line comments hide the whole Hidden definition. A block comment spanning lines hides
            // Hidden2 and closes just before Shown. Inside Shown, both comment kinds remove fields
            // b, d, e and f, while a, c and g on the same lines must survive.
            t.Write("a.alpro", Head + "// alprotocol Hidden { int h; }\n/* alprotocol Hidden2 {\n   int h2;\n*/ alprotocol Shown {\n"
                + "    int a; /* int b; */ int c; // int d;\n    /* int e;\n    int f; */ int g;\n}\n");

            t.Deal(false, "a.alpro");

            string java = t.Java("com.game", "Shown");
            Assert.Contains("private int a;", java);
            Assert.Contains("private int c;", java);
            Assert.Contains("private int g;", java);
            Assert.DoesNotContain("int b", java);
            Assert.DoesNotContain("int d", java);
            Assert.DoesNotContain("int e", java);
            Assert.DoesNotContain("int f", java);
            // Commented definitions must not become classes at all, so no Java file exists for
            // either of them.
            Assert.False(File.Exists(t.JavaPath("com.game", "Hidden")));
            Assert.False(File.Exists(t.JavaPath("com.game", "Hidden2")));
            // An empty log shows the commented text was not parsed as a faulty definition either.
            Assert.Equal("", t.Log);
        }

        [Fact]
        public void EnumMembersAreUpperCasedWithTheirRemarks()
        {
            TestRoot t = new TestRoot();
            // red carries the remark 红色 in brackets and Green has no remark, so the two cases can
            // be told apart in the output.
            t.Write("a.alpro", Head + "alenum Color {\n    red[红色];\n    Green;\n}\n");

            t.Deal(false, "a.alpro");

            // Carriage returns are stripped so the match holds whatever line ending is written.
            // Members come out upper-cased (red to RED, Green to GREEN), and a member without a
            // remark still gets an empty trailing comment.
            Assert.Contains("public enum Color {\n\tRED, //红色\n\tGREEN, //\n}", t.Java("com.game", "Color").Replace("\r", ""));
            string cs = t.CSharp("Game", "Color").Replace("\r", "");
            Assert.Contains("namespace Game\n{", cs);
            // The C# form puts a space before each comma, unlike the Java form above.
            Assert.Contains("public enum Color {\n\tRED , //红色\n\tGREEN , //\n}", cs);
        }

        [Fact]
        public void EveryFieldTypeIsSizedWrittenAndRead()
        {
            TestRoot t = new TestRoot();
            // One field of each fixed-size type, plus a string and a ByteBuffer whose sizes depend
            // on their content.
            t.Write("a.alpro", Head + "alprotocol All {\n    byte b; bool o; short s; int i; float f; long l; double d;\n"
                + "    string name;\n    ByteBuffer data;\n}\n");

            t.Deal(false, "a.alpro");

            string java = t.Java("com.game", "All");
            // byte 1, bool 1, short 2, int 4, float 4, long 8, double 8: 28, and 2 more with the type bytes.
            Assert.Contains("\tint _size = 28;\n", java);
            Assert.Contains("public final int GetFullPackBufSize() {\n\tint _size = 30;\n", java);
            // Variable-length fields are added to the size at run time. The string goes through a
            // helper, and the byte array counts as a 4-byte length plus its bytes, with null
            // counted as zero bytes.
            Assert.Contains("_size += ALBasicProtocolPack.ALProtocolCommon.GetStringBufSize(name);", java);
            Assert.Contains("_size += 4 + (data == null ? 0 : data.length);", java);
            // bool is written as a single byte 1 or 0 and read back as non-zero. The ByteBuffer
            // field is stored as byte[] and read by first taking its int count.
            foreach (string line in new[] {
                "private byte b;", "private boolean o;", "private short s;", "private int i;", "private float f;",
                "private long l;", "private double d;", "private String name;", "private byte[] data;",
                "_buf.put(b);", "_buf.put(o?(byte)1:(byte)0);", "_buf.putShort(s);", "_buf.putInt(i);",
                "_buf.putFloat(f);", "_buf.putLong(l);", "_buf.putDouble(d);",
                "ALBasicProtocolPack.ALProtocolCommon.PutStringIntoBuf(_buf, name);", "_buf.putInt((data == null ? 0 : data.length));",
                "b = _buf.get();", "o = (_buf.get() != 0);", "s = _buf.getShort();", "i = _buf.getInt();", "f = _buf.getFloat();",
                "l = _buf.getLong();", "d = _buf.getDouble();", "name = ALBasicProtocolPack.ALProtocolCommon.GetStringFromBuf(_buf);",
                "int _dataCount = _buf.getInt();", "public boolean getO() { return o; }", "public void setData(java.nio.ByteBuffer _data)" })
            {
                Assert.Contains(line, java);
            }

            string cs = t.CSharp("Game", "All");
            // C# uses the same fixed size of 28, but reads the array length through Length.
            Assert.Contains("\tint _size = 28;\n", cs);
            Assert.Contains("_size += 4 + (data == null ? 0 : data.Length);", cs);
            // In C#, strings and byte buffers are written and read through methods on the buffer
            // itself rather than through the common helper Java uses.
            foreach (string line in new[] {
                "private bool o;", "private string name;", "private byte[] data;", "_buf.putString(name);",
                "_buf.putByteBuffer(data);", "name = _buf.getString();", "data = _buf.getByteBuffer();",
                "d = _buf.getDouble();", "public void setO(bool _o) { o = _o; }" })
            {
                Assert.Contains(line, cs);
            }
        }

        [Fact]
        public void ListsNestedStructuresAndEnumsComeFromAnImportedFile()
        {
            TestRoot t = new TestRoot();
            // common.alpro sits in folder base, so shape.alpro imports it as base.common.alpro and
            // names its types base.common.Point and base.common.Color. Its own package com.base
            // decides where Point is written.
            t.Write("base/common.alpro", "javapackage com.base;\ncsharpspace Base;\nalenum Color {\n    RED;\n}\n"
                + "alprotocol Point {\n    int x;\n}\n");
            t.Write("shape.alpro", "import base.common.alpro;\n" + Head + "alprotocol Shape {\n    base.common.Point origin;\n"
                + "    base.common.Point[] points;\n    base.common.Color color;\n    int[] ids;\n}\n");

            t.Deal(false, "shape.alpro");

            // Only shape.alpro was passed to Deal, so this shows that an imported file is
            // generated as well.
            Assert.Contains("public class Point ", t.Java("com.base", "Point"));
            string java = t.Java("com.game", "Shape");
            // An enum is written as its ordinal int and read by indexing values(). A nested
            // structure is written with its size first, followed by its own content. A list is
            // written with a short count, and the size counts each points entry as 8 bytes and
            // each ids entry as 4.
            foreach (string line in new[] {
                "private com.base.Point origin;", "private java.util.ArrayList<com.base.Point> points;",
                "private com.base.Color color;", "private java.util.ArrayList<Integer> ids;",
                "origin = new com.base.Point();", "color = com.base.Color.values()[0];",
                "_buf.putInt(origin.GetBufSize());\n\torigin.PutUnzipBuf(_buf);",
                "_buf.putShort((short)points.size());", "_buf.putInt(color.ordinal());",
                "\tint _size = 12;\n", "_size += 2 + (points.size() * 8);", "_size += 2 + (ids.size() * 4);",
                "com.base.Point _points = new com.base.Point();\n\t\tint __pointsCustLen = _buf.getInt();",
                "color = com.base.Color.values()[_buf.getInt()];", "public void addIds(int _ids) { ids.add(_ids); }" })
            {
                Assert.Contains(line, java);
            }
            // C# uses List<T> and casts the read int back to the enum. After reading a nested
            // structure it sets the position to the recorded start plus the length read.
            string cs = t.CSharp("Game", "Shape");
            Assert.Contains("private List<Base.Point> points;", cs);
            Assert.Contains("color = (Base.Color)_buf.getInt();", cs);
            Assert.Contains("_buf.setPosition(_originCurPos + _originCustLen);", cs);
            // An empty log shows the cross-file references resolved without error.
            Assert.Equal("", t.Log);
        }

        [Fact]
        public void DefinitionsOnOneLineEachAllGenerate()
        {
            TestRoot t = new TestRoot();
            // Definitions share lines, and C is followed by D on the same line after its closing
            // brace. D uses enum A, defined earlier in the same file.
            t.Write("a.alpro", Head + "alenum A { ONE; }\nalprotocol B { int b; }\nalenum C { TWO; } alprotocol D { A a; }\n");

            t.Deal(false, "a.alpro");

            Assert.All(new[] { "A", "B", "C", "D" }, name => Assert.True(File.Exists(t.JavaPath("com.game", name))));
            Assert.Equal("", t.Log);
        }

        [Fact]
        public void APassThatFailsIsLoggedAndTheNextPassRuns()
        {
            TestRoot t = new TestRoot();
            // A protocol with an empty body; the second pass shows it is valid once the folder
            // problem is gone.
            t.Write("a.alpro", Head + "alprotocol A {\n}\n");
            // A file stands where the namespace folder has to be made.
            string blocking = Path.Combine(t.CSharpOut, "Game");
            File.WriteAllText(blocking, "");

            t.Deal(false, "a.alpro");
            // The blocked pass must write to the log instead of throwing out of deal.
            Assert.NotEqual("", t.Log);

            File.Delete(blocking);
            // Same unchanged file and no force, yet A.cs is written, so the failed pass did not
            // record the file in the history.
            t.Deal(false, "a.alpro");
            Assert.True(File.Exists(t.CSharpPath("Game", "A")));
        }

        [Fact]
        public void AListOfListsLoopsWithAnIndexForEachLevel()
        {
            // A list of lists of strings, with every level named names.
            ALProtocolCustomList names = new ALProtocolCustomList(new ALProtocolCustomList(new ALProtocolStringObj("names"), "names"), "names");

            // Loop indexes are named by depth, outer _ii and inner _i, so the inner loop never
            // shadows the outer index.
            Assert.Contains("GetStringBufSize(names.get(_ii).get(_i))", names.getUnzipSizeGetFunc(LanguageType.JAVA, "_size"));
            Assert.Contains("_buf.putString(names[_ii][_i]);", names.getPutBufUnzipFunction(LanguageType.CSHARP, "_buf"));
            string read = names.getGetBufUnzipFunction(LanguageType.JAVA, "_buf", "names");
            Assert.Contains("for(int _ii = 0; _ii < _namesCount; _ii++)", read);
            // The inner count variable carries one more leading underscore than the outer, keeping
            // the two counts distinct.
            Assert.Contains("for(int _i = 0; _i < __namesCount; _i++)", read);
        }

        [Fact]
        public void AnImportCycleIsLoggedAndBothFilesGenerate()
        {
            TestRoot t = new TestRoot();
            // a and b import each other.
            t.Write("a.alpro", "import b.alpro;\n" + Head + "alprotocol A {\n}\n");
            t.Write("b.alpro", "import a.alpro;\n" + Head + "alprotocol B {\n}\n");

            t.Deal(false, "a.alpro", "b.alpro");

            // The cycle is reported under a.alpro, the first file passed, and it does not stop
            // either file from being generated.
            Assert.Contains("a.alpro deal function is in an infinite loop!", t.Log);
            Assert.True(File.Exists(t.JavaPath("com.game", "A")));
            Assert.True(File.Exists(t.JavaPath("com.game", "B")));
        }

        [Theory]
        [InlineData("javapackage com-game;\nalprotocol A {\n}\n", "javapackage com-game JavaPath is a disable Path!")]
        [InlineData("csharpspace 9Game;\nalprotocol A {\n}\n", "csharpspace 9Game CSharpNameSpace is a disable Path!")]
        [InlineData("import other.txt;\n", "import other.txt import a disable file!")]
        [InlineData("import ;\n", "Error command with no parameter!")]
        [InlineData("alstruct A {\n}\n", "Unkown command for creatue alprotocol structure: alstruct A")]
        [InlineData("alprotocol 1A {\n}\n", "Structure name is inlegal: 1A")]
        [InlineData("alprotocol A {\n    int a;\n    int b\n}\n", "Structure command error: int b")]
        [InlineData("alprotocol A {\n    int a b;\n}\n", "Inlegal variable name! - a b")]
        [InlineData("alenum A {\n    ONE-TWO;\n}\n", "Inlegal variable name! - ONE-TWO")]
        public void AFaultyFileIsLoggedAndWritesNothing(string body, string logged)
        {
            TestRoot t = new TestRoot();
            // A valid definition, Before, precedes the faulty text. Finding no output for Before
            // shows the whole file is rejected, not only the part after the error.
            t.Write("a.alpro", Head + "alprotocol Before {\n}\n" + body);

            t.Deal(false, "a.alpro");

            Assert.Contains(logged, t.Log);
            Assert.False(File.Exists(t.JavaPath("com.game", "Before")));
            Assert.False(File.Exists(t.CSharpPath("Game", "Before")));
            // The history file must exist and hold no entry, so a rejected file is not recorded as
            // done.
            Assert.Equal("", t.SettingFile("ALProto.hist"));
        }

        [Fact]
        public void AnUnchangedFileIsSkippedUnlessForced()
        {
            TestRoot t = new TestRoot();
            t.Write("a.alpro", Head + "alprotocol A {\n    int a;\n}\n");
            string java = t.JavaPath("com.game", "A");

            t.Deal(false, "a.alpro");
            Assert.True(File.Exists(java));
            File.Delete(java);

            // Same file with the same write time: the unforced pass skips it, so the deleted Java
            // file stays missing.
            t.Deal(false, "a.alpro");
            Assert.False(File.Exists(java));

            // A forced pass generates regardless of the history.
            t.Deal(true, "a.alpro");
            Assert.True(File.Exists(java));
            File.Delete(java);

            // Moving the write time five minutes ahead makes the file count as changed, so an
            // unforced pass generates it again.
            File.SetLastWriteTime(Path.Combine(t.Root, "a.alpro"), System.DateTime.Now.AddMinutes(5));
            t.Deal(false, "a.alpro");
            Assert.True(File.Exists(java));
        }

        [Theory]
        [InlineData("[zip] <1,2>", "ReadZipBuf")]
        [InlineData("[unzip] <1,2>", "ReadUnzipBuf")]
        [InlineData("[zip]", "ReadZipBuf")]
        [InlineData("<1,2>", "ReadUnzipBuf")]
        public void TheZipTagChoosesHowAPackageIsRead(string tags, string read)
        {
            TestRoot t = new TestRoot();
            // Tags follow the structure name. [zip] selects the zipped reader, the unzipped reader
            // is used otherwise, and <1,2> sets the main and sub order.
            t.Write("a.alpro", Head + "alprotocol Msg " + tags + " {\n    int a;\n}\n");

            t.Deal(false, "a.alpro");

            string java = t.Java("com.game", "Msg");
            string cs = t.CSharp("Game", "Msg");
            Assert.Contains("public final void readPackage(ByteBuffer _buf) {\n\t" + read + "(_buf);", java.Replace("\r", ""));
            Assert.Contains("public void readPackage(byte[] _buf) {\n\tALProtocolBuf _bufObj = new ALProtocolBuf(_buf);\n\t" + read + "(_bufObj);", cs.Replace("\r", ""));
            Assert.Contains("public void readPackage(ALProtocolBuf _buf) {\n\t" + read + "(_buf);", cs.Replace("\r", ""));
            // Order checks apply only when the tag is given. Main order 1 and sub order 2 are
            // returned, and C# also writes the sub order byte into the buffer.
            if (tags.Contains("<1,2>"))
            {
                Assert.Contains("public final byte getMainOrder() { return (byte)1; }", java);
                Assert.Contains("public byte getSubOrder() { return (byte)2; }", cs);
                Assert.Contains("_buf.put((byte)2);", cs);
            }
        }
    }
}
