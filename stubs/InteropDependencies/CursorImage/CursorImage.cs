// Stand-in for the host's InteropDependencies.CursorImage: the cursor images the editor holds and the replacement of
// the recorded cursor. The gate names no WPF type; CursorImageGateExtensions hands the panel's bitmaps and points on to it.
using System.Collections.Generic;

namespace InteropDependencies.CursorImage
{
    /// <summary>The packs of cursor images. Fancy and TwentyTwenty are the Mac pack under the names some callers use.</summary>
    public enum CursorImagePackType
    {
        Windows,
        Mac,
        Recorded,
        Custom,
        Fancy = Mac,
        TwentyTwenty = Mac
    }

    /// <summary>What the selected media show for their cursor: the recorded one, a chosen image, or nothing.</summary>
    public enum CursorImageReplacementType
    {
        Original,
        Replace,
        Hide
    }

    /// <summary>One cursor image of the editor: its size in pixels and, for an imported one, its file.</summary>
    public class CursorImageSource
    {
        public CursorImageSource(int pixelWidth, int pixelHeight, string filePath = null)
        {
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
            FilePath = filePath;
        }

        public int PixelWidth { get; }
        public int PixelHeight { get; }
        public string FilePath { get; }
    }

    public interface ICursorImageGate
    {
        Dictionary<string, CursorImageSource> GetCursorImageSources(CursorImagePackType imagePackType);
        (double X, double Y) GetCursorHotspotPosition(string cursorName);
        void MoveCursorHotspot(string cursorName, double x, double y, bool persistToDisk);
        /// <summary>Adds an imported image to the custom pack and answers the name it gets.</summary>
        string AddCustomCursor(string imageFilePath, int pixelWidth, int pixelHeight);
        bool RemoveCustomCursor(string cursorName);
        string GetCursorImageId();
        void ChangeCursorImage(string cursorImageId);
        void SetCursorImageReplacementType(CursorImageReplacementType replacementType);
        bool CanChangeCursorImage();
        bool CanMovePlayheadToNextImage(bool goToPreviousKeyframe);
        void MovePlayheadToNextImage(bool goToPreviousImage);
        bool IsPlayheadOverKeyframe();
        bool CanAddOrRemoveKeyframe();
        void AddKeyframe();
        void RemoveKeyframe();
    }
}
