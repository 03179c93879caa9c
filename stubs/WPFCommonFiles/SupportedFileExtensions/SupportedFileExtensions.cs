// Stand-in for the maker's SharedManagedTypes.SupportedFileExtensions: the media files the editor imports, as the filter
// of an open-file dialog (also the image import dialogs of the cursor images).
using System;
using System.Collections.Generic;
using System.Linq;

namespace SharedManagedTypes.SupportedFileExtensions
{
    public interface ISupportedFileExtensionChecker
    {
    }

    public class SupportedFileExtensionChecker : ISupportedFileExtensionChecker
    {
    }

    public interface ISupportedFileExtensionFilterBuilder
    {
        string BuildFileExtensionFilter(SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories categories,
                                        IEnumerable<string> additionalExtensions);
        string BuildImageFilterExtensions(IEnumerable<string> additionalExtensions);
    }

    public class SupportedFileExtensionFilterBuilder : ISupportedFileExtensionFilterBuilder
    {
        [Flags]
        public enum DefaultSupportedFileCategories
        {
            Image = 1,
            Video = 2,
            Audio = 4,
            ALLSUPPORTED = Image | Video | Audio
        }

        private static readonly Dictionary<DefaultSupportedFileCategories, string[]> Extensions = new Dictionary<DefaultSupportedFileCategories, string[]>
        {
            [DefaultSupportedFileCategories.Image] = new[] { "bmp", "gif", "jpg", "jpeg", "png", "tif", "tiff" },
            [DefaultSupportedFileCategories.Video] = new[] { "avi", "mov", "mp4", "wmv" },
            [DefaultSupportedFileCategories.Audio] = new[] { "m4a", "mp3", "wav", "wma" }
        };

        /// <summary>The filter of the image files alone, with the additional patterns ("*.cur").</summary>
        public string BuildImageFilterExtensions(IEnumerable<string> additionalExtensions) =>
            BuildFileExtensionFilter(DefaultSupportedFileCategories.Image, additionalExtensions ?? Enumerable.Empty<string>());

        /// <summary>One entry for each category asked for, with the additional extensions in each; more than one category also
        /// gives a first entry holding them all.</summary>
        public string BuildFileExtensionFilter(DefaultSupportedFileCategories categories, IEnumerable<string> additionalExtensions)
        {
            var additional = additionalExtensions.Select(extension => extension.TrimStart('.', '*')).ToList();
            var entries = Extensions.Where(pair => categories.HasFlag(pair.Key))
                                    .Select(pair => (Name: pair.Key + " files", Patterns: pair.Value.Concat(additional))).ToList();
            if (entries.Count > 1)
            {
                entries.Insert(0, ("All supported files", entries.SelectMany(entry => entry.Patterns).Distinct()));
            }
            return string.Join("|", entries.Select(entry =>
            {
                var patterns = string.Join(";", entry.Patterns.Select(extension => "*." + extension));
                return $"{entry.Name} ({patterns})|{patterns}";
            }));
        }
    }
}
