using System;
using System.IO;
using System.Linq;
using Claunia.PropertyList;

namespace Security.Tests
{
    /// <summary>
    /// A small extracted macOS volume in a temp folder: the given users under Users/, and the
    /// plists that a test writes at the relative paths the parsers read.
    /// </summary>
    sealed class Volume : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "volume_" + Guid.NewGuid().ToString("N"));

        public Volume(params string[] users)
        {
            Directory.CreateDirectory(Root);
            foreach (string user in users)
            {
                Directory.CreateDirectory(Path.Combine(Root, "Users", user));
            }
        }

        public void Write(string relative_path, NSObject root, bool binary = false)
        {
            FileInfo file = new FileInfo(Path.Combine(Root, relative_path));
            file.Directory.Create();
            if (binary)
            {
                PropertyListParser.SaveAsBinary(root, file);
            }
            else
            {
                File.WriteAllText(file.FullName, root.ToXmlPropertyList());
            }
        }

        public static NSArray Array(params object[] items)
        {
            return new NSArray(items.Select(NSObject.Wrap).ToArray());
        }

        public static NSDictionary Keyed_Archive(params object[] objects)
        {
            return new NSDictionary { { "$archiver", "NSKeyedArchiver" }, { "$objects", Array(objects) } };
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
