/*
 * Drives a protocol-generation tool from one window. The root folder comes from the app-wide
 * setting "RootFolder", while the C# and Java output folders are read from and written to
 * ".ALProtocol\ALProto.set" under that root, so each root keeps its own output paths. The tree is
 * built one level at a time: the root level on load or refresh, and each folder's children only
 * when it is double-clicked. The list box and fileListMgr are always changed together so they hold
 * the same items. Both processing buttons check that all three folders exist, then disable the
 * form while the synchronous deal call runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace MelnoVel
{
    /// <summary>
    /// Main window: picks a root folder and two output folders, lists .alpro files and folders as a
    /// lazily filled tree, keeps a list of chosen files, previews one file, and hands chosen or all
    /// files to MelnoVel.Instance.deal.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the chosen files in the same order as ListSelectedFiles; every add, remove and
        /// clear goes to both so they stay in step.
        /// </summary>
        private FileListMgr fileListMgr = null;
        //! 记录当前Root路径。
        private string curRootPath = "";
        /// <summary>
        /// Empty until loaded from the root's settings file or picked with the browse button;
        /// processing refuses to start while it does not name an existing folder.
        /// </summary>
        private string curCSharpPath = "";
        private string curJavaPath = "";

        /// <summary>
        /// The item whose path the tooltip is showing, so MouseMove only re-shows the tip when the
        /// pointer reaches a different row; MouseLeave resets it to null.
        /// </summary>
        private FileListItem tooltipItem = null;
        
        /// <summary>
        /// Owns the ImageList and ToolTip created in InitializeComponent and is disposed with the
        /// form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button BtnViewRootFolder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TxtRootFolder;
        /// <summary>
        /// Node ImageIndex also marks the node type: 0 is a folder and 1 is a .alpro file, and the
        /// click handlers branch on it.
        /// </summary>
        private System.Windows.Forms.TreeView TreeFileTree;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox ListSelectedFiles;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RichTextBox TxtSelectedProtocolShow;
        private System.Windows.Forms.Label LabPreviewTitle;
        private System.Windows.Forms.ImageList fileImgList;
        private System.Windows.Forms.ToolTip TipFileFullPath;
        private System.Windows.Forms.CheckBox ChbIsUTF8;
        private System.Windows.Forms.Button BtnRefreshFolder;
        private System.Windows.Forms.Button BtnClearSelectedFiles;
        private System.Windows.Forms.Button BtnDealAllSelectProto;
        private System.Windows.Forms.Button BtnViewCSharpFolder;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox TxtCSharpFolder;
        private System.Windows.Forms.Button BtnViewJavaFolder;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TxtJavaFolder;
        private System.Windows.Forms.CheckBox chkIgnoreHistory;
        private System.Windows.Forms.Button BtnDealAllProtocols;
        private System.Windows.Forms.Button BtnDealClearTargetProtocolFolder;

        /// <summary>
        /// Reads the saved root, then that root's output paths, before the boxes are filled so all
        /// three show the loaded values.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            this.fileListMgr = new FileListMgr();
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

            // If nothing has been saved yet, this is an empty string and the per-root settings are
            // skipped.
            this.curRootPath = ALProtocolSetting.getSettingValue("RootFolder");
            if (this.curRootPath.Length > 0)
            {
                _readRootSetting(this.curRootPath);
            }

            TxtRootFolder.Text = this.curRootPath;
            TxtCSharpFolder.Text = this.curCSharpPath;
            TxtJavaFolder.Text = this.curJavaPath;
        }

        //! 窗口被装载
        private void MainForm_Load(object sender, EventArgs e)
        {
            // With an empty or missing root this shows the "directory does not exist" box and
            // leaves the selection untouched.
            if (this._refreshFileTree(this.curRootPath))
            {
                this._clearAllSelectedProto();
            }
        }
        
        //! 重置为之前的Root路径。
        private void BtnResetRoot_Click(object sender, EventArgs e)
        {
            TxtRootFolder.Text = this.curRootPath;
        }
        //! 显示Root路径
        private void BtnViewRootFolder_Click(object sender, EventArgs e)
        {
            // Starts at the current root; the new root is saved before the tree is rebuilt.
            FolderBrowserDialog fb = new FolderBrowserDialog();
            fb.Description = "请选择所有协议相关文件的根目录";
            fb.SelectedPath = curRootPath;
            if (fb.ShowDialog() == DialogResult.OK)
            {
                this.curRootPath = fb.SelectedPath;
                TxtRootFolder.Text = this.curRootPath;

                //! 保存根目录设置
                ALProtocolSetting.setSettingValue("RootFolder", this.curRootPath);

                bool result = this._refreshFileTree(TxtRootFolder.Text.Trim());
                if (result)
                {
                    //! 删除所有选中的节点。
                    this._clearAllSelectedProto();

                    // Only keys present in the new root's settings file are overwritten, so if it
                    // has none the previous C# and Java paths stay on screen and in the fields.
                    this._readRootSetting(curRootPath);
                }
            }
        }

        //! 选择C#输出路径
        private void BtnViewCSharpFolder_Click(object sender, EventArgs e)
        {
            // The settings file is rewritten with both output paths, so choosing one folder also
            // stores the current value of the other.
            FolderBrowserDialog fb = new FolderBrowserDialog();
            fb.Description = "请选择C#协议代码输出的目录";
            fb.SelectedPath = curCSharpPath;
            if (fb.ShowDialog() == DialogResult.OK)
            {
                this.curCSharpPath = fb.SelectedPath;
                TxtCSharpFolder.Text = this.curCSharpPath;

                // Stored under the current root; picking a root later loads that root's own pair.
                _writeRootSetting(this.curRootPath);
            }
        }

        //! 选择Java输出路径
        private void BtnViewJavaFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fb = new FolderBrowserDialog();
            fb.Description = "请选择Java协议代码输出的目录";
            fb.SelectedPath = curJavaPath;
            if (fb.ShowDialog() == DialogResult.OK)
            {
                this.curJavaPath = fb.SelectedPath;
                TxtJavaFolder.Text = this.curJavaPath;

                _writeRootSetting(this.curRootPath);
            }
        }

        //! 重新分析刷新文件目录
        private void BtnRefreshFolder_Click(object sender, EventArgs e)
        {
            // Rebuilds only the top level; expanded folders collapse and must be double-clicked
            // again. The selected-file list is kept.
            this._refreshFileTree(curRootPath);
        }

        //! 刷新文件目录
        private bool _refreshFileTree(string _rootFolderPath)
        {
            // Returns false without touching the tree, so callers can skip clearing the selection.
            if (!Directory.Exists(_rootFolderPath))
            {
                MessageBox.Show("目录不存在！");
                return false;
            }

            // Folders are added before .alpro files, so within a level all folders come first.
            this.TreeFileTree.Nodes.Clear();
            DirectoryInfo info = new DirectoryInfo(_rootFolderPath);
            DirectoryInfo[] items = info.GetDirectories();
            foreach (DirectoryInfo item in items)
            {
                //! 系统设置目录不显示
                if (item.Name.Equals(".ALProtocol", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                TreeNode node = new TreeNode(item.Name);
                node.ImageIndex = 0;  //! 文件夹图标
                node.SelectedImageIndex = node.ImageIndex;
                this.TreeFileTree.Nodes.Add(node);
            }
            FileInfo[] docItems = info.GetFiles();
            foreach (FileInfo item in docItems)
            {
                //docItems中可能有.meta文件，在此进行过滤
                if (item.Extension.ToLower() != ".alpro")
                {
                    continue;
                }
                
                TreeNode node = new TreeNode(item.Name);
                node.ImageIndex = 1;  //! 协议模板
                node.SelectedImageIndex = node.ImageIndex;
                this.TreeFileTree.Nodes.Add(node);
            }
            return true;
        }

        //! 清空所有选中的协议模板
        private void _clearAllSelectedProto()
        {
            // Clears the list box, the preview and the manager together so none keeps a stale
            // entry.
            this.ListSelectedFiles.Items.Clear();
            this.TxtSelectedProtocolShow.Clear();
            this.fileListMgr.clear();
        }

        //! 扩展目录节点
        protected void _expandNode(TreeNode _parentNode)
        {
            // Rebuilds the children on every call, so double-clicking an open folder rereads the
            // disk.
            if (null == _parentNode)
            {
                return;
            }
            _parentNode.Nodes.Clear();

            // TreeNode.FullPath joins node texts with the tree's separator, by default a
            // backslash. Example: root "D:\p" and node path "net\login" give "D:\p\net\login".
            string fullPath = this.curRootPath + "\\" + _parentNode.FullPath;
            int foundCount = 0;
            DirectoryInfo info = new DirectoryInfo(fullPath);
            DirectoryInfo[] items = info.GetDirectories();
            foreach (DirectoryInfo item in items)
            {
                //! 系统设置目录不显示
                if (item.Name.Equals(".ALProtocol", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                TreeNode node = new TreeNode(item.Name);
                node.ImageIndex = 0;  //! 文件夹图标
                node.SelectedImageIndex = node.ImageIndex;
                _parentNode.Nodes.Add(node);
                ++foundCount;
            }
            FileInfo[] docItems = info.GetFiles();
            foreach (FileInfo item in docItems)
            {
                //docItems中可能有.meta文件，在此进行过滤
                if (item.Extension.ToLower() != ".alpro")
                {
                    continue;
                }
                
                TreeNode node = new TreeNode(item.Name);
                node.ImageIndex = 1;  //! 协议模板
                node.SelectedImageIndex = node.ImageIndex;
                _parentNode.Nodes.Add(node);
                ++foundCount;
            }

            // An empty folder is left collapsed so no expand marker appears.
            if (foundCount > 0)
            {
                _parentNode.Expand();
            }
        }

        //! 回车
        private void TxtRootFolder_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The C# and Java boxes share this handler, but it always reads the root box; only the
            // tree and selection are reset, while curRootPath and the saved setting are not
            // changed.
            if (e.KeyCode == Keys.Enter)
            {
                bool result = this._refreshFileTree(TxtRootFolder.Text.Trim());
                if (result)
                {
                    this._clearAllSelectedProto();
                }
            }
        }
        
        //! 双击了文件树中的某一项
        private void TreeFileTree_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            // ImageIndex 0 is set only on folder nodes, so any other index is treated as a file to
            // add.
            if (0 == e.Node.ImageIndex)
            {
                this._expandNode(e.Node);
            }
            else
            {
                this._addFileToList(e.Node);
            }
        }

        //! 取得一个文件的详细信息。
        private FileListItem _getFileInfo(string _name, string _fullPath)
        {
            // protocolPath keeps the path relative to the root as shown in the tree; fullPath is
            // the absolute path used for previews and tooltips.
            string fileOrigRootFullPath = curRootPath + "\\" + _fullPath;
            FileListItem item = new FileListItem();
            item.name = _name;
            item.protocolPath = _fullPath;
            item.fullPath = fileOrigRootFullPath;
            return item;
        }

        //! 将文件添加到Item列表中
        private void _addFileToList(TreeNode _fileNode)
        {
            if (null == _fileNode)
            {
                return;
            }

            FileListItem item = this._getFileInfo(_fileNode.Text, _fileNode.FullPath);
            // The list box only receives the item when the manager accepts it, keeping the two
            // lists equal.
            if (this.fileListMgr.add(item))
            {
                this.ListSelectedFiles.Items.Add(item);
            }
        }
        
        //! 双击某一个文件列表项，则进行移除操作
        private void ListSelectedFiles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (null == ListSelectedFiles.SelectedItem)
            {
                return;
            }

            FileListItem item = (FileListItem)ListSelectedFiles.SelectedItem;
            // Removed from the list box only if the manager removed it too; the preview is cleared
            // because it may show the removed file.
            if (this.fileListMgr.remove(item))
            {
                this.ListSelectedFiles.Items.Remove(item);
                this.TxtSelectedProtocolShow.Clear();
            }
        }

        //! 当鼠标放在文件列表项上时，显示该文件完整路径的提示
        private void ListSelectedFiles_MouseMove(object sender, MouseEventArgs e)
        {
            // The rows from TopIndex down to the last item fill this many pixels. Example:
            // ItemHeight 12, 5 items, TopIndex 0 gives 60, so Y of 60 or more lies below the last
            // item and gets no tip.
            int itemCount = this.ListSelectedFiles.Items.Count;
            int itemRealHeight = this.ListSelectedFiles.ItemHeight * (itemCount - this.ListSelectedFiles.TopIndex);
            if (e.Location.Y >= itemRealHeight)
            {
                return;
            }

            // The row is counted from the top visible item: with ItemHeight 12, Y = 30 gives row 2,
            // the item at TopIndex + 2.
            int itemIndex = e.Location.Y/(this.ListSelectedFiles.ItemHeight);
            FileListItem item = (FileListItem)this.ListSelectedFiles.Items[itemIndex + this.ListSelectedFiles.TopIndex];
            if (item != tooltipItem)
            {
                // Placed one row below the hovered row plus 5 pixels, so the tip does not cover
                // the row under the pointer.
                this.TipFileFullPath.Show(item.fullPath, this.ListSelectedFiles, 0, (itemIndex + 1) * this.ListSelectedFiles.ItemHeight + 5);
                tooltipItem = item;
            }
        }
        //! 鼠标移出文件选中列表，移除信息提示框
        private void ListSelectedFiles_MouseLeave(object sender, EventArgs e)
        {
            this.TipFileFullPath.Hide(this.ListSelectedFiles);
            tooltipItem = null;
        }
        //! 选中文件列表项改变，刷新协议预览
        private void ListSelectedFiles_SelectedValueChanged(object sender, EventArgs e)
        {
            // Fires on deselection too; with no item the current preview is left as it is.
            if (null == ListSelectedFiles.SelectedItem)
            {
                return;
            }

            FileListItem fileItem = (FileListItem)ListSelectedFiles.SelectedItem;
            this._refreshProtoPreview(fileItem.fullPath);
        }

        //! UTF-8编码选择改变
        private void ChbIsUTF8_CheckedChanged(object sender, EventArgs e)
        {
            // Rereads the selected list item with the other decoding; a file previewed from the
            // tree is not reloaded.
            if (null == ListSelectedFiles.SelectedItem)
            {
                return;
            }

            FileListItem fileItem = (FileListItem)ListSelectedFiles.SelectedItem;
            this._refreshProtoPreview(fileItem.fullPath);
        }

        //! clear列表按钮
        private void BtnClearSelectedFiles_Click(object sender, EventArgs e)
        {
            this._clearAllSelectedProto();
        }

        //! 鼠标单击了文件树中某一项时
        private void TreeFileTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A single click previews a file straight from the tree without adding it to the list.
            if (null == e.Node)
            {
                return;
            }
            string fullPath = this.curRootPath + "\\" + e.Node.FullPath;
            if (0 != e.Node.ImageIndex)
            {
                this._refreshProtoPreview(fullPath);
            }
            else
            {
                // Only the text is cleared; the preview title keeps the last file name.
                this.TxtSelectedProtocolShow.Clear();
            }
        }

        //! 处理所有选中的协议模板
        private void BtnDealAllSelectProto_Click(object sender, EventArgs e)
        {
            //! 文件路径检查
            if (!Directory.Exists(curRootPath))
            {
                MessageBox.Show("处理协议的根目录不存在！\n\n请选择一个有效文件夹！");
                return;
            }

            // Each folder is checked in turn and the first missing one is reported, so the user
            // fixes one at a time.
            if (!Directory.Exists(curCSharpPath))
            {
                MessageBox.Show("C#输出目录不存在！\n\n请选择一个有效文件夹！");
                return;
            }

            if (!Directory.Exists(curJavaPath))
            {
                MessageBox.Show("Java输出目录不存在！\n\n请选择一个有效文件夹！");
                return;
            }

            // deal runs on the UI thread, so disabling the form blocks input until the done
            // message is closed.
            this.Enabled = false;
            // Sends the manager's list, which matches the list box, along with the force flag and
            // the three folders.
            MelnoVel.Instance.deal(this.chkIgnoreHistory.Checked, curRootPath, curCSharpPath, curJavaPath, this.fileListMgr.getItemList());

            MessageBox.Show("处理完毕!");
            this.Enabled = true;
        }

        //! 处理根目录下的所有协议模板
        private void BtnDealAllProtocols_Click(object sender, EventArgs e)
        {
            //! 文件路径检查
            if (!Directory.Exists(curRootPath))
            {
                MessageBox.Show("处理协议的根目录不存在！\n\n请选择一个有效文件夹！");
                return;
            }

            if (!Directory.Exists(curCSharpPath))
            {
                MessageBox.Show("C#输出目录不存在！\n\n请选择一个有效文件夹！");
                return;
            }

            if (!Directory.Exists(curJavaPath))
            {
                MessageBox.Show("Java输出目录不存在！\n\n请选择一个有效文件夹！");
                return;
            }

            this.Enabled = false;

            List<FileListItem> allFileList = new List<FileListItem>();

            // Fills allFileList from everything under the root, starting with an empty relative
            // path; the selected-file list is not used.
            ALProtocolCommonFun.GetAllChildrenProtocolFiles(curRootPath, "", allFileList);

            MelnoVel.Instance.deal(this.chkIgnoreHistory.Checked, curRootPath, curCSharpPath, curJavaPath, allFileList);

            MessageBox.Show("处理完毕!");
            this.Enabled = true;
        }

        //! 刷新协议预览
        private void _refreshProtoPreview(string _fullPath)
        {
            try
            {
            // FileShare.ReadWrite lets the file be read while another program has it open for
            // writing.
            FileStream fs = new FileStream(_fullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            if (null == fs)
            {
                return;
            }
            
            //! 10M
            int maxFileSize = 10485760;
            if (fs.Length > maxFileSize)
            {
                fs.Close();
                return;
            }

            // Takes the text after the last backslash. Example: "D:\p\a.alpro" gives "a.alpro";
            // with no backslash, -1 + 1 is 0 and the whole string is used.
            int fileNamePos = _fullPath.LastIndexOf('\\') + 1;
            string fileName = _fullPath.Substring(fileNamePos, _fullPath.Length - fileNamePos);

            this.LabPreviewTitle.Text = "协议脚本查看(" + fileName + "):";

            byte[] data = new byte[fs.Length];
            // The whole file is read in one call; the 10 MB limit keeps the length within int
            // range.
            fs.Read(data, 0, (int)fs.Length);
            fs.Close();

            string alStr = "";
            if (ChbIsUTF8.Checked)
            {
                alStr = Encoding.UTF8.GetString(data);
            }
            else
            {
                // Unchecked means the system default encoding, for files not saved as UTF-8.
                alStr = Encoding.Default.GetString(data);
            }

            this.TxtSelectedProtocolShow.Text = alStr;
            }
            catch (Exception ex)
            {
                // Any read failure is only written to the console; the preview keeps its previous
                // text.
                Console.WriteLine(ex.Message);
            }
        }

        //! 取得所有选中的文件
        private List<FileListItem> _getAllSelectedFile()
        {
            List<FileListItem> fileList = new List<FileListItem>();
            for (int i = 0; i < this.ListSelectedFiles.Items.Count; ++i)
            {
                FileListItem item = (FileListItem)this.ListSelectedFiles.Items[i];
                if (null != item)
                {
                    //! 使用clone，防止参数对象在函数中被修改。
                    fileList.Add(item.clone());
                }
            }
            return fileList;
        }


        /// <summary>
        /// Reads "key|value" lines; keys are compared in lower case, and only csharppath and
        /// javapath are used. Other keys and lines without '|' are ignored.
        /// </summary>
        protected void _readRootSetting(string _rootPath)
        {
            StreamReader sr = null;
            try
            {
                // Creates the settings folder, so a later write has somewhere to put the file.
                if (!Directory.Exists(_rootPath + "\\.ALProtocol"))
                {
                    Directory.CreateDirectory(_rootPath + "\\.ALProtocol");
                }
                sr = new StreamReader(_rootPath + "\\.ALProtocol\\ALProto.set");
            }
            catch (Exception)
            {

            }
            // A missing or unreadable file leaves sr null, and the current output paths are kept.
            if (null == sr)
            {
                return;
            }
            while (true)
            {
                // An empty file returns null here and then reports EndOfStream, so the loop ends
                // after one pass.
                string lineMsg = sr.ReadLine();
                if (null != lineMsg && lineMsg.Length > 0)
                {
                    string[] msg = lineMsg.Split('|');
                    if (msg.Length >= 2)
                    {
                        try
                        {
                            string tag = msg[0].ToLower();
                            if (tag.Equals("csharppath"))
                            {
                                curCSharpPath = msg[1];
                                TxtCSharpFolder.Text = curCSharpPath;
                            }
                            else if (tag.Equals("javapath"))
                            {
                                curJavaPath = msg[1];
                                TxtJavaFolder.Text = curJavaPath;
                            }
                        }
                        catch (System.Exception)
                        {
                            return;
                        }
                    }
                }
                if (sr.EndOfStream)
                {
                    break;
                }
            }
            sr.Close();
        }

        /// <summary>
        /// Replaces the file with exactly two lines, in the keys the reader expects; an error shows
        /// a message box and nothing is written.
        /// </summary>
        protected void _writeRootSetting(string _rootPath)
        {
            FileStream fs = null;
            StreamWriter sw = null;
            string rootSettingFilePath = _rootPath + "\\.ALProtocol\\ALProto.set";
            try
            {
                // File.Delete does not throw when the file is missing, so a first save reaches the
                // create step.
                File.Delete(rootSettingFilePath);
                fs = new FileStream(rootSettingFilePath, FileMode.OpenOrCreate);
                sw = new StreamWriter(fs);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            if (null == sw)
            {
                return;
            }
            sw.WriteLine("csharppath|" + curCSharpPath);
            sw.WriteLine("javapath|" + curJavaPath);
            sw.Close();
            fs.Close();
        }

        
        /// <summary>
        /// Deletes generated .cs files under the C# folder and .java files under the Java folder,
        /// without asking first.
        /// </summary>
        private void BtnDealClearTargetProtocolFolder_Click(object sender, EventArgs e)
        {
            this._clearFolder(this.curCSharpPath, "*.cs");
            this._clearFolder(this.curJavaPath, "*.java");
        }

        protected void _clearFolder(string _folderPath, string _searchPattern)
        {
            // An output folder that was never chosen, or is gone, has nothing to clear.
            if (!Directory.Exists(_folderPath))
            {
                return;
            }
            DirectoryInfo info = new DirectoryInfo(_folderPath);
            // AllDirectories includes every subfolder, so nested generated files are deleted too.
            FileInfo[] docItems = info.GetFiles(_searchPattern, SearchOption.AllDirectories);
            foreach (FileInfo item in docItems)
            {
                item.Delete();
            }
        }

        /// <summary>
        /// Disposes the designer's components container, and with it the image list and tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        //! The winform init code.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.BtnViewRootFolder = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.TxtRootFolder = new System.Windows.Forms.TextBox();
            this.TreeFileTree = new System.Windows.Forms.TreeView();
            this.fileImgList = new System.Windows.Forms.ImageList(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.ListSelectedFiles = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TxtSelectedProtocolShow = new System.Windows.Forms.RichTextBox();
            this.LabPreviewTitle = new System.Windows.Forms.Label();
            this.TipFileFullPath = new System.Windows.Forms.ToolTip(this.components);
            this.ChbIsUTF8 = new System.Windows.Forms.CheckBox();
            this.BtnRefreshFolder = new System.Windows.Forms.Button();
            this.BtnClearSelectedFiles = new System.Windows.Forms.Button();
            this.BtnDealAllSelectProto = new System.Windows.Forms.Button();
            this.BtnViewCSharpFolder = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.TxtCSharpFolder = new System.Windows.Forms.TextBox();
            this.BtnViewJavaFolder = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.TxtJavaFolder = new System.Windows.Forms.TextBox();
            this.chkIgnoreHistory = new System.Windows.Forms.CheckBox();
            this.BtnDealAllProtocols = new System.Windows.Forms.Button();
            this.BtnDealClearTargetProtocolFolder = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BtnViewRootFolder
            // 
            this.BtnViewRootFolder.Location = new System.Drawing.Point(1119, 7);
            this.BtnViewRootFolder.Name = "BtnViewRootFolder";
            this.BtnViewRootFolder.Size = new System.Drawing.Size(75, 23);
            this.BtnViewRootFolder.TabIndex = 0;
            this.BtnViewRootFolder.Text = "Browser";
            this.BtnViewRootFolder.UseVisualStyleBackColor = true;
            this.BtnViewRootFolder.Click += new System.EventHandler(this.BtnViewRootFolder_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "根目录:";
            // 
            // TxtRootFolder
            // 
            this.TxtRootFolder.Location = new System.Drawing.Point(78, 9);
            this.TxtRootFolder.Name = "TxtRootFolder";
            this.TxtRootFolder.ReadOnly = true;
            this.TxtRootFolder.Size = new System.Drawing.Size(1035, 21);
            this.TxtRootFolder.TabIndex = 2;
            this.TxtRootFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtRootFolder_KeyDown);
            // 
            // TreeFileTree
            // 
            this.TreeFileTree.ImageIndex = 0;
            this.TreeFileTree.ImageList = this.fileImgList;
            this.TreeFileTree.ItemHeight = 18;
            this.TreeFileTree.Location = new System.Drawing.Point(12, 115);
            this.TreeFileTree.Name = "TreeFileTree";
            this.TreeFileTree.SelectedImageIndex = 0;
            this.TreeFileTree.Size = new System.Drawing.Size(311, 532);
            this.TreeFileTree.TabIndex = 3;
            this.TreeFileTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeFileTree_NodeMouseClick);
            this.TreeFileTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeFileTree_NodeMouseDoubleClick);
            // 
            // fileImgList
            // 
            this.fileImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("fileImgList.ImageStream")));
            this.fileImgList.TransparentColor = System.Drawing.Color.Transparent;
            this.fileImgList.Images.SetKeyName(0, "folder");
            this.fileImgList.Images.SetKeyName(1, "protocol");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "文件树:";
            // 
            // ListSelectedFiles
            // 
            this.ListSelectedFiles.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.ListSelectedFiles.FormattingEnabled = true;
            this.ListSelectedFiles.ItemHeight = 12;
            this.ListSelectedFiles.Location = new System.Drawing.Point(329, 115);
            this.ListSelectedFiles.Name = "ListSelectedFiles";
            this.ListSelectedFiles.Size = new System.Drawing.Size(252, 532);
            this.ListSelectedFiles.TabIndex = 4;
            this.ListSelectedFiles.SelectedValueChanged += new System.EventHandler(this.ListSelectedFiles_SelectedValueChanged);
            this.ListSelectedFiles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListSelectedFiles_MouseDoubleClick);
            this.ListSelectedFiles.MouseLeave += new System.EventHandler(this.ListSelectedFiles_MouseLeave);
            this.ListSelectedFiles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ListSelectedFiles_MouseMove);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(327, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "需编译文件:";
            // 
            // TxtSelectedProtocolShow
            // 
            this.TxtSelectedProtocolShow.Location = new System.Drawing.Point(588, 115);
            this.TxtSelectedProtocolShow.Name = "TxtSelectedProtocolShow";
            this.TxtSelectedProtocolShow.ReadOnly = true;
            this.TxtSelectedProtocolShow.Size = new System.Drawing.Size(606, 500);
            this.TxtSelectedProtocolShow.TabIndex = 5;
            this.TxtSelectedProtocolShow.Text = "";
            // 
            // LabPreviewTitle
            // 
            this.LabPreviewTitle.AutoSize = true;
            this.LabPreviewTitle.Location = new System.Drawing.Point(586, 100);
            this.LabPreviewTitle.Name = "LabPreviewTitle";
            this.LabPreviewTitle.Size = new System.Drawing.Size(83, 12);
            this.LabPreviewTitle.TabIndex = 1;
            this.LabPreviewTitle.Text = "协议脚本查看:";
            // 
            // ChbIsUTF8
            // 
            this.ChbIsUTF8.AutoSize = true;
            this.ChbIsUTF8.Location = new System.Drawing.Point(329, 657);
            this.ChbIsUTF8.Name = "ChbIsUTF8";
            this.ChbIsUTF8.Size = new System.Drawing.Size(96, 16);
            this.ChbIsUTF8.TabIndex = 6;
            this.ChbIsUTF8.Text = "Is UTF8 Code";
            this.ChbIsUTF8.UseVisualStyleBackColor = true;
            this.ChbIsUTF8.CheckedChanged += new System.EventHandler(this.ChbIsUTF8_CheckedChanged);
            // 
            // BtnRefreshFolder
            // 
            this.BtnRefreshFolder.Location = new System.Drawing.Point(12, 653);
            this.BtnRefreshFolder.Name = "BtnRefreshFolder";
            this.BtnRefreshFolder.Size = new System.Drawing.Size(59, 23);
            this.BtnRefreshFolder.TabIndex = 7;
            this.BtnRefreshFolder.Text = "Refresh";
            this.BtnRefreshFolder.UseVisualStyleBackColor = true;
            this.BtnRefreshFolder.Click += new System.EventHandler(this.BtnRefreshFolder_Click);
            // 
            // BtnClearSelectedFiles
            // 
            this.BtnClearSelectedFiles.Location = new System.Drawing.Point(536, 653);
            this.BtnClearSelectedFiles.Name = "BtnClearSelectedFiles";
            this.BtnClearSelectedFiles.Size = new System.Drawing.Size(45, 23);
            this.BtnClearSelectedFiles.TabIndex = 8;
            this.BtnClearSelectedFiles.Text = "Clear";
            this.BtnClearSelectedFiles.UseVisualStyleBackColor = true;
            this.BtnClearSelectedFiles.Click += new System.EventHandler(this.BtnClearSelectedFiles_Click);
            // 
            // BtnDealAllSelectProto
            // 
            this.BtnDealAllSelectProto.Location = new System.Drawing.Point(949, 653);
            this.BtnDealAllSelectProto.Name = "BtnDealAllSelectProto";
            this.BtnDealAllSelectProto.Size = new System.Drawing.Size(245, 23);
            this.BtnDealAllSelectProto.TabIndex = 9;
            this.BtnDealAllSelectProto.Text = "处理所有列表中协议";
            this.BtnDealAllSelectProto.UseVisualStyleBackColor = true;
            this.BtnDealAllSelectProto.Click += new System.EventHandler(this.BtnDealAllSelectProto_Click);
            // 
            // BtnViewCSharpFolder
            // 
            this.BtnViewCSharpFolder.Location = new System.Drawing.Point(1119, 34);
            this.BtnViewCSharpFolder.Name = "BtnViewCSharpFolder";
            this.BtnViewCSharpFolder.Size = new System.Drawing.Size(75, 23);
            this.BtnViewCSharpFolder.TabIndex = 0;
            this.BtnViewCSharpFolder.Text = "Browser";
            this.BtnViewCSharpFolder.UseVisualStyleBackColor = true;
            this.BtnViewCSharpFolder.Click += new System.EventHandler(this.BtnViewCSharpFolder_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(25, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "C#输出:";
            // 
            // TxtCSharpFolder
            // 
            this.TxtCSharpFolder.Location = new System.Drawing.Point(78, 36);
            this.TxtCSharpFolder.Name = "TxtCSharpFolder";
            this.TxtCSharpFolder.ReadOnly = true;
            this.TxtCSharpFolder.Size = new System.Drawing.Size(1035, 21);
            this.TxtCSharpFolder.TabIndex = 2;
            this.TxtCSharpFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtRootFolder_KeyDown);
            // 
            // BtnViewJavaFolder
            // 
            this.BtnViewJavaFolder.Location = new System.Drawing.Point(1119, 61);
            this.BtnViewJavaFolder.Name = "BtnViewJavaFolder";
            this.BtnViewJavaFolder.Size = new System.Drawing.Size(75, 23);
            this.BtnViewJavaFolder.TabIndex = 0;
            this.BtnViewJavaFolder.Text = "Browser";
            this.BtnViewJavaFolder.UseVisualStyleBackColor = true;
            this.BtnViewJavaFolder.Click += new System.EventHandler(this.BtnViewJavaFolder_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 66);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 12);
            this.label5.TabIndex = 1;
            this.label5.Text = "Java输出:";
            // 
            // TxtJavaFolder
            // 
            this.TxtJavaFolder.Location = new System.Drawing.Point(78, 63);
            this.TxtJavaFolder.Name = "TxtJavaFolder";
            this.TxtJavaFolder.ReadOnly = true;
            this.TxtJavaFolder.Size = new System.Drawing.Size(1035, 21);
            this.TxtJavaFolder.TabIndex = 2;
            this.TxtJavaFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtRootFolder_KeyDown);
            // 
            // chkIgnoreHistory
            // 
            this.chkIgnoreHistory.AutoSize = true;
            this.chkIgnoreHistory.Location = new System.Drawing.Point(603, 657);
            this.chkIgnoreHistory.Name = "chkIgnoreHistory";
            this.chkIgnoreHistory.Size = new System.Drawing.Size(180, 16);
            this.chkIgnoreHistory.TabIndex = 10;
            this.chkIgnoreHistory.Text = "强制生成（不判断是否变更）";
            this.chkIgnoreHistory.UseVisualStyleBackColor = true;
            // 
            // BtnDealAllProtocols
            // 
            this.BtnDealAllProtocols.Location = new System.Drawing.Point(809, 653);
            this.BtnDealAllProtocols.Name = "BtnDealAllProtocols";
            this.BtnDealAllProtocols.Size = new System.Drawing.Size(113, 23);
            this.BtnDealAllProtocols.TabIndex = 11;
            this.BtnDealAllProtocols.Text = "处理所有协议";
            this.BtnDealAllProtocols.UseVisualStyleBackColor = true;
            this.BtnDealAllProtocols.Click += new System.EventHandler(this.BtnDealAllProtocols_Click);
            // 
            // BtnDealClearTargetProtocolFolder
            // 
            this.BtnDealClearTargetProtocolFolder.Location = new System.Drawing.Point(603, 621);
            this.BtnDealClearTargetProtocolFolder.Name = "BtnDealClearTargetProtocolFolder";
            this.BtnDealClearTargetProtocolFolder.Size = new System.Drawing.Size(180, 23);
            this.BtnDealClearTargetProtocolFolder.TabIndex = 11;
            this.BtnDealClearTargetProtocolFolder.Text = "清空目标目录";
            this.BtnDealClearTargetProtocolFolder.UseVisualStyleBackColor = true;
            this.BtnDealClearTargetProtocolFolder.Click += new System.EventHandler(this.BtnDealClearTargetProtocolFolder_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1206, 682);
            this.Controls.Add(this.BtnDealClearTargetProtocolFolder);
            this.Controls.Add(this.BtnDealAllProtocols);
            this.Controls.Add(this.chkIgnoreHistory);
            this.Controls.Add(this.BtnDealAllSelectProto);
            this.Controls.Add(this.BtnClearSelectedFiles);
            this.Controls.Add(this.BtnRefreshFolder);
            this.Controls.Add(this.ChbIsUTF8);
            this.Controls.Add(this.TxtSelectedProtocolShow);
            this.Controls.Add(this.ListSelectedFiles);
            this.Controls.Add(this.TreeFileTree);
            this.Controls.Add(this.TxtJavaFolder);
            this.Controls.Add(this.TxtCSharpFolder);
            this.Controls.Add(this.TxtRootFolder);
            this.Controls.Add(this.LabPreviewTitle);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BtnViewJavaFolder);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BtnViewCSharpFolder);
            this.Controls.Add(this.BtnViewRootFolder);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "MelnoVel";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
