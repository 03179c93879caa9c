// Stand-in for the maker's WPFCommonFiles.Zip zip-slip check: finds the archives holding an entry that would be
// extracted outside the folder it is extracted into.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace WPFCommonFiles.Zip
{
    public interface IZipSlipChecker
    {
        IEnumerable<string> ZipFilesContainingZipSlip(IEnumerable<string> zipFiles);
    }

    public class ZipSlipChecker : IZipSlipChecker
    {
        public IEnumerable<string> ZipFilesContainingZipSlip(IEnumerable<string> zipFiles) => zipFiles.Where(ContainsZipSlip).ToList();

        private static bool ContainsZipSlip(string zipFile)
        {
            var root = Path.GetFullPath(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))) + Path.DirectorySeparatorChar;
            try
            {
                using (var archive = ZipFile.OpenRead(zipFile))
                {
                    return archive.Entries.Any(e => !Path.GetFullPath(Path.Combine(root, e.FullName)).StartsWith(root, StringComparison.Ordinal));
                }
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
            {
                // Missing or not a zip: no entry can leave the folder; the extraction reports the file.
                return false;
            }
        }
    }
}
