// Plain stand-in of the editor's IProgramInfoGate: the cursor effects' part.
using System;
using System.IO;

namespace EditorHost
{
    public partial class EditorProgramInfo
    {
        /// <summary>Where the click sound files are; the host may set another folder.</summary>
        public string SoundFXFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "SoundFX");

        public string GetMediaFolderForSoundFX() => SoundFXFolder;
    }
}
