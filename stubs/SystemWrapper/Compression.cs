// Stand-in for SystemWrapper's SystemInterface.IO.Compression and SystemWrapper.IO.Compression (the package is not
// served here): zip extraction behind an interface, handed on to System.IO.Compression.
namespace SystemInterface.IO.Compression
{
    public interface IZipFile
    {
        void ExtractToDirectory(string sourceArchiveFileName, string destinationDirectoryName);
    }
}

namespace SystemWrapper.IO.Compression
{
    public class ZipFileWrap : SystemInterface.IO.Compression.IZipFile
    {
        /// <summary>Throws IOException when a file to extract already exists in the destination.</summary>
        public void ExtractToDirectory(string sourceArchiveFileName, string destinationDirectoryName) =>
            System.IO.Compression.ZipFile.ExtractToDirectory(sourceArchiveFileName, destinationDirectoryName);
    }
}
