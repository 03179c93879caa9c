// Plain stand-in of the editor: the selected media's cursor, sharing the editor's interop gates.
namespace EditorHost
{
    public partial class Editor
    {
        public Editor()
        {
            Cursor = new EditorCursor(PropertiesPanel, Interop);
        }

        public EditorCursor Cursor { get; }
    }
}
