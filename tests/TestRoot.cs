using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

// MelnoVel.Instance and the settings key are shared by the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelnoVel.Tests
{
    /// <summary>
    /// A temporary protocol root with its own C# and Java output folders.
    /// </summary>
    internal class TestRoot
    {
        static TestRoot()
        {
            // The settings key HKLM\SOFTWARE\MelnoVel goes to a temporary folder, not /etc/mono/registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", NewFolder("registry"));
        }

        public readonly string Root = NewFolder("root");
        public readonly string CSharpOut = NewFolder("cs");
        public readonly string JavaOut = NewFolder("java");

        static string NewFolder(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "melnovel-" + Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Writes a file under the root; '/' in the relative path separates folders.</summary>
        public string Write(string relativePath, string text)
        {
            string path = Path.Combine(Root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text, new UTF8Encoding(false));
            return path;
        }

        public void WriteSettings()
        {
            Write(".ALProtocol/ALProto.set", "csharppath|" + CSharpOut + "\njavapath|" + JavaOut + "\n");
            ALProtocolSetting.setSettingValue("RootFolder", Root);
        }

        /// <summary>Runs a generation pass over files named by their path under the root, as the tree names them.</summary>
        public void Deal(bool force, params string[] protocolPaths)
        {
            List<FileListItem> list = new List<FileListItem>();
            foreach (string protocolPath in protocolPaths)
            {
                FileListItem item = new FileListItem();
                item.name = protocolPath;
                item.protocolPath = protocolPath;
                item.fullPath = Root + "\\" + protocolPath;
                list.Add(item);
            }
            MelnoVel.Instance.deal(force, Root, CSharpOut, JavaOut, list);
        }

        public string JavaPath(string package, string name)
        {
            return Path.Combine(JavaOut, package.Replace('.', Path.DirectorySeparatorChar), name + ".java");
        }

        public string CSharpPath(string space, string name)
        {
            return Path.Combine(CSharpOut, space.Replace('.', Path.DirectorySeparatorChar), name + ".cs");
        }

        public string Java(string package, string name) { return File.ReadAllText(JavaPath(package, name)); }

        public string CSharp(string space, string name) { return File.ReadAllText(CSharpPath(space, name)); }

        public string SettingFile(string name) { return File.ReadAllText(Path.Combine(Root, ".ALProtocol", name)); }

        public string Log { get { return SettingFile("ALProtocolError.log"); } }
    }

    /// <summary>
    /// Reaches the form's private fields and handlers, as its events reach them.
    /// </summary>
    internal static class Private
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Flags).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Flags).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Flags).Invoke(target, args);
        }
    }
}
