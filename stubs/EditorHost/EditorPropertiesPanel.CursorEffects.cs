// Plain stand-in of the editor's IPropertiesPanel: the cursor effects' part. It plays no sound; it keeps each preview asked for.
using System.Collections.Generic;

namespace EditorHost
{
    public partial class EditorPropertiesPanel
    {
        /// <summary>The click sounds previewed, each with the volume (a fraction) it was to play at.</summary>
        public List<(string SoundFilePath, double Volume)> ClickSoundPreviews { get; } = new List<(string, double)>();

        public void PreviewClickSound(string soundFilePath, double volume) => ClickSoundPreviews.Add((soundFilePath, volume));
    }
}
