/*
 * Drives MainForm the way a user would, but without folder dialogs. Start shows the form so the
 * saved root and its settings are loaded, and the helpers reach private controls and call the
 * tree's mouse handlers through Private. Tests cover restoring the root and output folders,
 * expanding the file tree, the preview pane and its encoding, the list of files to compile,
 * generating from that list or from every file, and clearing the output folders. Where a button
 * would open a dialog or check folders first, the test sets the private fields itself and calls
 * what the handler would call next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace MelnoVel.Tests
{
    public class MainFormTests
    {
        static MainForm Start()
        {
            MainForm form = new MainForm();
            // Show raises Load, which fills the tree from the root.
            form.Show();
            return form;
        }

        static string[] Nodes(TreeNodeCollection nodes)
        {
            // Each node becomes its text plus image index, sorted so the order in which nodes were
            // added does not matter. The assertions use image 0 for folders and 1 for protocol
            // files.
            return nodes.Cast<TreeNode>().Select(n => n.Text + ":" + n.ImageIndex).OrderBy(s => s).ToArray();
        }

        static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            // Single fails the test if no node has that text or if more than one does.
            return nodes.Cast<TreeNode>().Single(n => n.Text == text);
        }

        static void DoubleClick(MainForm form, TreeNode node)
        {
            // Calls the handler directly with a left double click on the given node. The sender is
            // null, so the handler has to work from the node carried in the event.
            Private.Call(form, "TreeFileTree_NodeMouseDoubleClick", null, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
        }

        static void Click(MainForm form, TreeNode node)
        {
            // Same as DoubleClick, but with a click count of one, for the single-click handler.
            Private.Call(form, "TreeFileTree_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
        }

        [Fact]
        public void StartShowsTheSavedRootItsOutputFoldersAndItsFirstLevel()
        {
            TestRoot t = new TestRoot();
            // A protocol file inside net and one at the top, plus notes.txt, which is not a
            // protocol file and must not appear in the tree.
            t.Write("net/login.alpro", "");
            t.Write("top.alpro", "");
            t.Write("notes.txt", "");
            t.WriteSettings();

            using (MainForm form = Start())
            {
                Assert.Equal(t.Root, Private.Get<TextBox>(form, "TxtRootFolder").Text);
                Assert.Equal(t.CSharpOut, Private.Get<TextBox>(form, "TxtCSharpFolder").Text);
                Assert.Equal(t.JavaOut, Private.Get<TextBox>(form, "TxtJavaFolder").Text);
                Assert.Equal(new[] { "net:0", "top.alpro:1" }, Nodes(Private.Get<TreeView>(form, "TreeFileTree").Nodes));
            }
        }

        [Fact]
        public void ChosenRootAndOutputFoldersAreThereAtTheNextStart()
        {
            // first saves the settings the form starts from. chosen is a second root with a
            // protocol file but no settings file yet.
            TestRoot first = new TestRoot();
            first.WriteSettings();
            TestRoot chosen = new TestRoot();
            chosen.Write("chosen.alpro", "");

            using (MainForm form = Start())
            {
                // What BtnViewRootFolder_Click does with the folder the dialog returns.
                Private.Set(form, "curRootPath", chosen.Root);
                ALProtocolSetting.setSettingValue("RootFolder", chosen.Root);
                // The refresh must report success and refill the tree from the chosen root.
                Assert.True((bool)Private.Call(form, "_refreshFileTree", chosen.Root));
                Private.Call(form, "_readRootSetting", chosen.Root);
                Assert.Equal(new[] { "chosen.alpro:1" }, Nodes(Private.Get<TreeView>(form, "TreeFileTree").Nodes));
                // The new root has no ALProto.set yet, so the previous output folders stay.
                Assert.Equal(first.JavaOut, Private.Get<string>(form, "curJavaPath"));

                // What BtnViewCSharpFolder_Click and BtnViewJavaFolder_Click do after their dialogs.
                Private.Set(form, "curCSharpPath", chosen.CSharpOut);
                // The settings are written after each folder change, so the second write holds
                // both the C# and the Java folder.
                Private.Call(form, "_writeRootSetting", chosen.Root);
                Private.Set(form, "curJavaPath", chosen.JavaOut);
                Private.Call(form, "_writeRootSetting", chosen.Root);
            }

            // A new form must restore the chosen root and both of its output folders from what was
            // saved.
            using (MainForm form = Start())
            {
                Assert.Equal(chosen.Root, Private.Get<TextBox>(form, "TxtRootFolder").Text);
                Assert.Equal(chosen.CSharpOut, Private.Get<TextBox>(form, "TxtCSharpFolder").Text);
                Assert.Equal(chosen.JavaOut, Private.Get<TextBox>(form, "TxtJavaFolder").Text);
            }
        }

        [Fact]
        public void TreeExpandsFoldersOnDoubleClickAndRefreshes()
        {
            TestRoot t = new TestRoot();
            // Covers a nested folder, a .meta file beside a protocol file, a file inside a
            // .ALProtocol folder, and an empty folder.
            t.Write("net/sub/deep.alpro", "");
            t.Write("net/msg.alpro", "");
            t.Write("net/msg.alpro.meta", "");
            t.Write("net/.ALProtocol/hidden.alpro", "");
            Directory.CreateDirectory(Path.Combine(t.Root, "empty"));
            t.WriteSettings();

            using (MainForm form = Start())
            {
                TreeView tree = Private.Get<TreeView>(form, "TreeFileTree");
                // The top level lists folders even when they are empty, and shows nothing deeper
                // yet.
                Assert.Equal(new[] { "empty:0", "net:0" }, Nodes(tree.Nodes));

                TreeNode net = Node(tree.Nodes, "net");
                DoubleClick(form, net);
                // Double-clicking a folder fills its children one level deep. The .meta file and
                // the .ALProtocol folder are left out.
                Assert.Equal(new[] { "msg.alpro:1", "sub:0" }, Nodes(net.Nodes));
                Assert.True(net.IsExpanded);

                DoubleClick(form, Node(net.Nodes, "sub"));
                Assert.Equal(new[] { "deep.alpro:1" }, Nodes(Node(net.Nodes, "sub").Nodes));

                TreeNode empty = Node(tree.Nodes, "empty");
                // An empty folder gets no children and stays collapsed.
                DoubleClick(form, empty);
                Assert.Empty(empty.Nodes);
                Assert.False(empty.IsExpanded);

                t.Write("added.alpro", "");
                // Refresh reloads the top level from disk, so the file written after start now
                // appears.
                Private.Call(form, "BtnRefreshFolder_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "added.alpro:1", "empty:0", "net:0" }, Nodes(tree.Nodes));
            }
        }

        [Fact]
        public void PreviewShowsTheClickedOrSelectedFileInTheChosenEncoding()
        {
            TestRoot t = new TestRoot();
            // The text contains Chinese characters and is written as UTF-8 without a BOM, so
            // decoding it with the default encoding and with UTF-8 can give different text.
            string text = "// 登录协议\nalprotocol Login { int id; }\n";
            string path = t.Write("net/login.alpro", text);
            t.WriteSettings();

            using (MainForm form = Start())
            {
                TreeView tree = Private.Get<TreeView>(form, "TreeFileTree");
                RichTextBox preview = Private.Get<RichTextBox>(form, "TxtSelectedProtocolShow");
                CheckBox utf8 = Private.Get<CheckBox>(form, "ChbIsUTF8");
                TreeNode net = Node(tree.Nodes, "net");
                DoubleClick(form, net);
                TreeNode login = Node(net.Nodes, "login.alpro");

                Click(form, login);
                // With the UTF-8 box unchecked, the preview decodes the bytes with
                // Encoding.Default, so the expected text is decoded the same way.
                Assert.Equal(Encoding.Default.GetString(File.ReadAllBytes(path)).Replace("\r", ""), preview.Text.Replace("\r", ""));
                Assert.Contains("login.alpro", Private.Get<Label>(form, "LabPreviewTitle").Text);

                // Clicking a folder clears the preview.
                Click(form, net);
                Assert.Equal("", preview.Text);

                // A file in the list is previewed when selected, and read again when the encoding changes.
                DoubleClick(form, login);
                ListBox list = Private.Get<ListBox>(form, "ListSelectedFiles");
                list.SelectedIndex = 0;
                Assert.Contains("alprotocol Login", preview.Text);
                // The file changes on disk before the encoding is switched. Seeing the new text
                // shows the file is read again, not the old text converted.
                File.WriteAllText(path, "// 已改\n", new UTF8Encoding(false));
                utf8.Checked = true;
                Assert.Equal("// 已改\n", preview.Text.Replace("\r", ""));
            }
        }

        [Fact]
        public void ListOfFilesToCompileAddsOnceRemovesAndClears()
        {
            TestRoot t = new TestRoot();
            t.Write("net/msg.alpro", "");
            t.Write("top.alpro", "");
            t.WriteSettings();

            using (MainForm form = Start())
            {
                TreeView tree = Private.Get<TreeView>(form, "TreeFileTree");
                ListBox list = Private.Get<ListBox>(form, "ListSelectedFiles");
                FileListMgr files = Private.Get<FileListMgr>(form, "fileListMgr");
                TreeNode net = Node(tree.Nodes, "net");
                DoubleClick(form, net);

                // The same file is added twice and again through a node whose name differs only in
                // case. The list must still hold a single entry for it.
                DoubleClick(form, Node(tree.Nodes, "top.alpro"));
                DoubleClick(form, Node(tree.Nodes, "top.alpro"));
                TreeNode upper = new TreeNode("TOP.ALPRO");
                upper.ImageIndex = 1;
                tree.Nodes.Add(upper);
                DoubleClick(form, upper);
                DoubleClick(form, Node(net.Nodes, "msg.alpro"));
                Assert.Equal(new[] { "msg.alpro", "top.alpro" }, list.Items.Cast<object>().Select(i => i.ToString()).OrderBy(s => s).ToArray());
                FileListItem msg = files.getItemList().Single(i => i.name == "msg.alpro");
                // protocolPath is the path under the root with backslashes, and fullPath is the
                // root joined to it.
                Assert.Equal("net\\msg.alpro", msg.protocolPath);
                Assert.Equal(t.Root + "\\net\\msg.alpro", msg.fullPath);

                list.SelectedIndex = list.Items.Cast<FileListItem>().ToList().FindIndex(i => i.name == "top.alpro");
                // Double-clicking the list removes the selected entry from both the list box and
                // fileListMgr.
                Private.Call(form, "ListSelectedFiles_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Assert.Equal(new[] { "msg.alpro" }, files.getItemList().Select(i => i.name).ToArray());
                Assert.Single(list.Items);

                // Clearing empties both the list box and the manager's item list.
                Private.Call(form, "BtnClearSelectedFiles_Click", null, EventArgs.Empty);
                Assert.Empty(list.Items);
                Assert.Empty(files.getItemList());
            }
        }

        [Fact]
        public void GeneratingTheListedFilesWritesCodeHistoryAndErrorLog()
        {
            TestRoot t = new TestRoot();
            // login.alpro declares LoginReq with order <3,4>. bad.alpro uses an unknown command,
            // and skipped.alpro is never added to the list.
            t.Write("net/login.alpro", "javapackage com.game.net;\ncsharpspace Game.Net;\nalprotocol LoginReq <3,4> {\n    string account;\n    int level;\n}\n");
            t.Write("bad.alpro", "javapackage com.game;\nexport Other;\n");
            t.Write("skipped.alpro", "javapackage com.game;\ncsharpspace Game;\nalprotocol Skipped {\n}\n");
            t.WriteSettings();

            using (MainForm form = Start())
            {
                TreeView tree = Private.Get<TreeView>(form, "TreeFileTree");
                TreeNode net = Node(tree.Nodes, "net");
                DoubleClick(form, net);
                DoubleClick(form, Node(net.Nodes, "login.alpro"));
                DoubleClick(form, Node(tree.Nodes, "bad.alpro"));

                // What BtnDealAllSelectProto_Click hands on once its folders are checked.
                MelnoVel.Instance.deal(Private.Get<CheckBox>(form, "chkIgnoreHistory").Checked,
                    Private.Get<string>(form, "curRootPath"), Private.Get<string>(form, "curCSharpPath"),
                    Private.Get<string>(form, "curJavaPath"), Private.Get<FileListMgr>(form, "fileListMgr").getItemList());
            }

            string java = t.Java("com.game.net", "LoginReq");
            Assert.StartsWith("package com.game.net;", java);
            Assert.Contains("public class LoginReq implements ALBasicProtocolPack._IALProtocolStructure {", java);
            Assert.Contains("private String account;", java);
            Assert.Contains("public final byte getMainOrder() { return (byte)3; }", java);
            Assert.Contains("\tReadUnzipBuf(_buf);", java);
            string cs = t.CSharp("Game.Net", "LoginReq");
            Assert.Contains("namespace Game.Net\n{", cs.Replace("\r", ""));
            Assert.Contains("public class LoginReq : ALBasicProtocolPack._IALProtocolStructure {", cs);
            Assert.Contains("public int getLevel() { return level; }", cs);
            // Only the listed files are generated.
            Assert.False(File.Exists(t.JavaPath("com.game", "Skipped")));

            string[] history = t.SettingFile("ALProto.hist").Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            // The history holds a single entry, for the successful file only, keyed by its
            // lower-cased full path before the first '|'.
            Assert.Equal((t.Root + "\\net\\login.alpro").ToLower(), Assert.Single(history).Split('|')[0]);
            // The unknown command in bad.alpro is logged without stopping login.alpro from being
            // generated.
            Assert.Contains("Unkown command: export Other", t.Log);
        }

        [Fact]
        public void GeneratingEveryFileTakesAllFoldersButTheSettingsFolder()
        {
            TestRoot t = new TestRoot();
            // A file two folders deep must be found by the full scan, while a protocol file inside
            // the root's .ALProtocol folder must not be generated.
            t.Write("top.alpro", "javapackage com.game;\ncsharpspace Game;\nalprotocol Top {\n    int a;\n}\n");
            t.Write("net/deep/inner.alpro", "javapackage com.game.net;\ncsharpspace Game.Net;\nalenum Inner {\n    ONE;\n}\n");
            t.Write(".ALProtocol/kept.alpro", "javapackage com.game;\ncsharpspace Game;\nalprotocol Kept {\n}\n");
            t.WriteSettings();

            using (MainForm form = Start())
            {
                string root = Private.Get<string>(form, "curRootPath");
                // What BtnDealAllProtocols_Click does once its folders are checked.
                List<FileListItem> all = new List<FileListItem>();
                // The scan starts at the root with an empty relative path and appends each
                // protocol file it finds to all.
                ALProtocolCommonFun.GetAllChildrenProtocolFiles(root, "", all);
                MelnoVel.Instance.deal(false, root, Private.Get<string>(form, "curCSharpPath"), Private.Get<string>(form, "curJavaPath"), all);
            }

            Assert.Contains("public class Top ", t.Java("com.game", "Top"));
            Assert.Contains("public class Top ", t.CSharp("Game", "Top"));
            Assert.Contains("public enum Inner {", t.Java("com.game.net", "Inner"));
            Assert.Contains("public enum Inner {", t.CSharp("Game.Net", "Inner"));
            Assert.False(File.Exists(t.JavaPath("com.game", "Kept")));
            // An empty log shows every file found by the scan was generated without error.
            Assert.Equal("", t.Log);
        }

        [Fact]
        public void ClearingTheOutputFoldersDeletesOnlyGeneratedCode()
        {
            TestRoot t = new TestRoot();
            t.WriteSettings();
            // Generated code here means .cs files under the C# folder and .java files under the
            // Java folder, at any depth. notes.txt and a .cs file in the Java folder must survive.
            string[] code = {
                Path.Combine(t.CSharpOut, "A.cs"), Path.Combine(t.CSharpOut, "Game", "B.cs"),
                Path.Combine(t.JavaOut, "com", "game", "C.java") };
            string[] kept = { Path.Combine(t.CSharpOut, "notes.txt"), Path.Combine(t.JavaOut, "D.cs") };
            foreach (string path in code.Concat(kept))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, "");
            }

            using (MainForm form = Start())
            {
                Private.Call(form, "BtnDealClearTargetProtocolFolder_Click", null, EventArgs.Empty);
            }

            // Every generated file is gone, including those in subfolders.
            Assert.All(code, path => Assert.False(File.Exists(path)));
            Assert.All(kept, path => Assert.True(File.Exists(path)));

            // With no C# folder chosen, the Java folder is still cleared.
            File.WriteAllText(code[2], "");
            using (MainForm form = Start())
            {
                Private.Set(form, "curCSharpPath", "");
                Private.Call(form, "BtnDealClearTargetProtocolFolder_Click", null, EventArgs.Empty);
            }
            // The Java file written again after the first clearing is removed even though the C#
            // path is empty.
            Assert.False(File.Exists(code[2]));
        }
    }
}
