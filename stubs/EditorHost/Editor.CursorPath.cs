// Plain stand-in of the editor: the selected media's cursor, sharing the editor's interop gates.
namespace EditorHost
{
    public partial class Editor
    {
        public Editor()
        {
            Cursor = new EditorCursor(PropertiesPanel, Interop);
            PropertiesPanel.Selection = Selection = new EditorSelection(this);
            PropertiesPanel.HistoryFreezer = HistoryFreezer;
            PlaceholderMedia = new EditorPlaceholderMedia(PropertiesPanel);
        }

        public EditorCursor Cursor { get; }
        public EditorSelection Selection { get; }
    }
}
