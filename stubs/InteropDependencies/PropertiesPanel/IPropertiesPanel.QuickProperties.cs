// Stand-in for the host's IPropertiesPanel: the member the quick properties call.
namespace InteropDependencies.PropertiesPanel
{
    public partial interface IPropertiesPanel
    {
        /// <summary>Asks for a thumbnail of the file; the editor hands it back tagged with requestSource.</summary>
        void LoadThumbnailForFile(string filePath, string requestSource, int width, int height);
    }
}
