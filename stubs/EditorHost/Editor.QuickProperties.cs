// Plain stand-in of the editor: its quick properties and its media library.
using InteropDependencies.AssetLibrary;

namespace EditorHost
{
    public partial class Editor
    {
        private EditorQuickProperties _quickProperties;

        public EditorQuickProperties QuickProperties => _quickProperties ?? (_quickProperties = new EditorQuickProperties(PropertiesPanel));
        public EditorAssetLibrary AssetLibrary { get; } = new EditorAssetLibrary();
    }

    /// <summary>The editor's media library; the plain views take no drops from it.</summary>
    public class EditorAssetLibrary : IAssetMediaRetriever
    {
    }
}
