// Stand-in for the maker's SharedManagedTypes.SupportedFileExtensions: the file filter of the image import dialogs.
using System.Collections.Generic;
using System.Linq;

namespace SharedManagedTypes.SupportedFileExtensions
{
    public interface ISupportedFileExtensionFilterBuilder
    {
        string BuildImageFilterExtensions(IEnumerable<string> additionalExtensions);
    }

    public class SupportedFileExtensionFilterBuilder : ISupportedFileExtensionFilterBuilder
    {
        private static readonly string[] ImageExtensions = { "*.png", "*.jpg", "*.jpeg", "*.bmp" };

        /// <summary>An open-file dialog filter ("label|pattern;pattern") of the image files, with the extra patterns.</summary>
        public string BuildImageFilterExtensions(IEnumerable<string> additionalExtensions)
        {
            var patterns = string.Join(";", ImageExtensions.Concat(additionalExtensions ?? Enumerable.Empty<string>()).Distinct());
            return "Image files (" + patterns + ")|" + patterns;
        }
    }
}
