// Stand-in for the Delimon.Win32.IO library, a Windows long-path wrapper of System.IO that no
// package registry serves. It holds only the members the parsers call and hands them on to
// System.IO. Paths come in as Windows writes them (backslashes); entries go back out the same way,
// the given path + "\" + the entry's name, so that a caller's Split('\\').Last() yields the name.
using System.Linq;

namespace Delimon.Win32.IO
{
    static class Native_Path
    {
        public static string To_Local(string path)
        {
            return path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
        }

        public static string[] As_Windows(string path, string[] entries)
        {
            return entries.Select(entry => path + "\\" + System.IO.Path.GetFileName(entry)).ToArray();
        }
    }

    public static class Directory
    {
        public static string[] GetFiles(string path)
        {
            return Native_Path.As_Windows(path, System.IO.Directory.GetFiles(Native_Path.To_Local(path)));
        }

        public static string[] GetDirectories(string path)
        {
            return Native_Path.As_Windows(path, System.IO.Directory.GetDirectories(Native_Path.To_Local(path)));
        }
    }

    public static class Path
    {
        public static string GetFileName(string path)
        {
            return path.Substring(path.LastIndexOfAny(new[] { '\\', '/' }) + 1);
        }
    }

    public class FileInfo
    {
        public FileInfo(string fileName)
        {
            Exists = System.IO.File.Exists(Native_Path.To_Local(fileName));
        }

        public bool Exists { get; }
    }

    public class DirectoryInfo
    {
        public DirectoryInfo(string path)
        {
            Exists = System.IO.Directory.Exists(Native_Path.To_Local(path));
        }

        public bool Exists { get; }
    }
}
