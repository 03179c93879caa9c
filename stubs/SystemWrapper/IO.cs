// Stand-in for SystemWrapper's SystemInterface.IO and SystemWrapper.IO (the package is not served here): file and
// directory calls behind interfaces, handed on to System.IO.
using System.IO;

namespace SystemInterface.IO
{
    public interface IFile
    {
        bool Exists(string path);
        void Copy(string sourceFileName, string destFileName);
        void Copy(string sourceFileName, string destFileName, bool overwrite);
        void Delete(string path);
    }

    public interface IDirectory
    {
        bool Exists(string path);
        /// <summary>
        /// This returns a plain DirectoryInfo, unlike SystemWrapper's IDirectory, whose
        /// CreateDirectory returns its IDirectoryInfo wrapper.
        /// </summary>
        DirectoryInfo CreateDirectory(string path);
        string[] GetFiles(string path);
        string[] GetFiles(string path, string searchPattern);
    }
}

namespace SystemWrapper.IO
{
    public class FileWrap : SystemInterface.IO.IFile
    {
        public bool Exists(string path) => File.Exists(path);
        public void Copy(string sourceFileName, string destFileName) => File.Copy(sourceFileName, destFileName);
        public void Copy(string sourceFileName, string destFileName, bool overwrite) => File.Copy(sourceFileName, destFileName, overwrite);
        public void Delete(string path) => File.Delete(path);
    }

    public class DirectoryWrap : SystemInterface.IO.IDirectory
    {
        public bool Exists(string path) => Directory.Exists(path);
        public DirectoryInfo CreateDirectory(string path) => Directory.CreateDirectory(path);
        public string[] GetFiles(string path) => Directory.GetFiles(path);
        public string[] GetFiles(string path, string searchPattern) => Directory.GetFiles(path, searchPattern);
    }
}
