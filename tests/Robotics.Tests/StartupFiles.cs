using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Robotics.Tests
{
    /// <summary>
    /// The programs read and write their data files in Application.StartupPath, which under the
    /// test host is the host's own folder. This puts a part's shipped data folders there, taken
    /// from the part's folder in the repository (the test output folder mixes the parts' files of
    /// the same name), clears the files the jobs write, and puts everything back as it was when
    /// disposed.
    /// </summary>
    internal sealed class StartupFiles : IDisposable
    {
        public static readonly string StartupPath = Application.StartupPath;
        public static readonly string Root = FindRoot();
        readonly Dictionary<string, byte[]> m_saved = new Dictionary<string, byte[]>();
        readonly List<string> m_createdDirs = new List<string>();

        /// <param name="shipped">Repository folders such as "002_ParamEditor/Language"; each is
        /// copied to the folder of its own name under StartupPath.</param>
        /// <param name="written">Files under StartupPath that the jobs write.</param>
        public StartupFiles(string[] shipped, params string[] written)
        {
            foreach (string folder in shipped)
            {
                string target = Path.Combine(StartupPath, Path.GetFileName(folder));
                if (!Directory.Exists(target))
                {
                    Directory.CreateDirectory(target);
                    m_createdDirs.Add(target);
                }
                foreach (string source in Directory.GetFiles(Path.Combine(Root, folder)))
                {
                    string path = Path.Combine(target, Path.GetFileName(source));
                    Save(path);
                    File.Copy(source, path, true);
                }
            }
            foreach (string name in written)
            {
                string path = Path.Combine(StartupPath, name);
                Save(path);
                File.Delete(path);
            }
        }

        void Save(string path)
        {
            if (!m_saved.ContainsKey(path))
                m_saved[path] = File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Robotics.sln")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }

        public void Dispose()
        {
            foreach (KeyValuePair<string, byte[]> file in m_saved)
            {
                if (file.Value != null)
                    File.WriteAllBytes(file.Key, file.Value);
                else if (File.Exists(file.Key))
                    File.Delete(file.Key);
            }
            foreach (string dir in m_createdDirs)
                if (Directory.Exists(dir) && Directory.GetFileSystemEntries(dir).Length == 0)
                    Directory.Delete(dir);
        }
    }
}
