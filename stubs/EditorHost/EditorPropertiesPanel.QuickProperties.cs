// Plain stand-in of the editor's IPropertiesPanel: the thumbnails of media files that the quick properties ask for.
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using InteropDependencies.Thumbnail;

namespace EditorHost
{
    public partial class EditorPropertiesPanel
    {
        /// <summary>Raised with each thumbnail the editor made, tagged as it was asked for.</summary>
        public event EventHandler<ThumbnailLoadedEventArgs> ParameterThumbnailLoaded;

        public void LoadThumbnailForFile(string filePath, string requestSource, int width, int height) =>
            ParameterThumbnailLoaded?.Invoke(this, new ThumbnailLoadedEventArgs(requestSource, filePath, EditorThumbnails.Make(filePath, width)));
    }

    /// <summary>Makes thumbnails of image files; a file that is not there or not an image has none.</summary>
    public static class EditorThumbnails
    {
        public static ImageSource Make(string filePath, int width)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }
            try
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri(Path.GetFullPath(filePath));
                image.DecodePixelWidth = width;
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze();
                return image;
            }
            catch (Exception e) when (e is NotSupportedException || e is FileFormatException)
            {
                return null;
            }
        }
    }
}
