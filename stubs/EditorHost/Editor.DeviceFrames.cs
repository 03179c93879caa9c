// Plain stand-in of the editor: its placeholder media, and its rule for carrying the user's device frames over
// from the previous version.
using System.IO;

namespace EditorHost
{
    public partial class Editor
    {
        public EditorPlaceholderMedia PlaceholderMedia { get; }

        /// <summary>Migrate once: the previous version has the files and this version has none yet.</summary>
        public bool ShouldMigrateBasedOnLocation(string sourcePath, string destinationPath) =>
            Directory.Exists(sourcePath) && !Directory.Exists(destinationPath);
    }
}
