namespace MelnoVel
{
    /// <summary>
    /// Per-file parse state. Package and namespace settings apply to structures declared after them
    /// in the same file.
    /// </summary>
    class ALProtocolReadingFileInfo
    {
        /// <summary>
        /// 协议文件路径
        /// </summary>
        public string protocolFilePath;

        /// <summary>
        /// java生成的包名
        /// </summary>
        public string javaPackPath = "";

        /// <summary>
        /// c#生成的命名空间
        /// </summary>
        public string csharpNameSpace = "";
    }
}
