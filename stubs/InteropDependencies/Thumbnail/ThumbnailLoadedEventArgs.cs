// Stand-in for the host's InteropDependencies.Thumbnail.ThumbnailLoadedEventArgs: a thumbnail the editor made of a file,
// with the tag of whoever asked for it.
using System;
using System.Windows.Media;

namespace InteropDependencies.Thumbnail
{
    public class ThumbnailLoadedEventArgs : EventArgs
    {
        public ThumbnailLoadedEventArgs(string requestSource, string filePath, ImageSource thumbnail)
        {
            RequestSource = requestSource;
            FilePath = filePath;
            Thumbnail = thumbnail;
        }

        public string RequestSource { get; }
        public string FilePath { get; }
        /// <summary>Null when the file could not be read.</summary>
        public ImageSource Thumbnail { get; }
        /// <summary>The marker whose frame the thumbnail shows; unset for a thumbnail of a file.</summary>
        public WPFCommonFiles.DataTypes.ObjectId MediaId { get; set; }
    }
}
