// Stand-in for the host's InteropDependencies.CursorImage gate members that take or answer WPF bitmaps and points: each
// hands on to the gate's WPF-free form. An image without a file is a blank (transparent) placeholder of its size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace InteropDependencies.CursorImage
{
    public static class CursorImageGateExtensions
    {
        public static Dictionary<string, BitmapSource> GetCursorBitmapsDictionary(this ICursorImageGate gate, CursorImagePackType imagePackType) =>
            gate.GetCursorImageSources(imagePackType).ToDictionary(image => image.Key, image => ToBitmap(image.Value));

        public static Point GetCursorHotspot(this ICursorImageGate gate, string cursorName)
        {
            var (x, y) = gate.GetCursorHotspotPosition(cursorName);
            return new Point(x, y);
        }

        public static void AdjustCursorHotspot(this ICursorImageGate gate, string cursorName, Point hotspot, bool persistToDisk) =>
            gate.MoveCursorHotspot(cursorName, hotspot.X, hotspot.Y, persistToDisk);

        /// <summary>Imports an image file into the custom pack; no file, or one that is no image, adds nothing and answers default.</summary>
        public static KeyValuePair<string, BitmapSource> AddCustomCursorToDefaultPack(this ICursorImageGate gate, string imageFilePath)
        {
            var bitmap = Load(imageFilePath);
            return bitmap == null
                ? default
                : new KeyValuePair<string, BitmapSource>(gate.AddCustomCursor(imageFilePath, bitmap.PixelWidth, bitmap.PixelHeight), bitmap);
        }

        private static BitmapSource ToBitmap(CursorImageSource image) =>
            Load(image.FilePath) ?? BitmapSource.Create(image.PixelWidth, image.PixelHeight, 96, 96, PixelFormats.Bgra32, null,
                                                        new byte[image.PixelWidth * image.PixelHeight * 4], image.PixelWidth * 4);

        private static BitmapSource Load(string imageFilePath)
        {
            if (string.IsNullOrEmpty(imageFilePath) || !File.Exists(imageFilePath))
            {
                return null;
            }
            try
            {
                var bitmap = BitmapFrame.Create(new Uri(Path.GetFullPath(imageFilePath)), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                bitmap.Freeze();
                return bitmap;
            }
            catch (Exception e) when (e is NotSupportedException || e is FileFormatException || e is IOException || e is UnauthorizedAccessException)
            {
                return null;
            }
        }
    }
}
