// Stand-in for the host's IProgramInfoGate: the cursor effects' part.
namespace InteropDependencies.ApplicationInfo
{
    public partial interface IProgramInfoGate
    {
        /// <summary>The folder that holds the sound files of the click sound effects.</summary>
        string GetMediaFolderForSoundFX();
    }
}
