// Plain stand-in of the editor: the selected media's cursor and the feature switches.
using FeatureSwitching;

namespace EditorHost
{
    public partial class Editor
    {
        private EditorCursor _cursor;

        public EditorCursor Cursor => _cursor ?? (_cursor = new EditorCursor(PropertiesPanel));
        public EditorInterop Interop => Cursor.Interop;
        /// <summary>The editor's feature switches; the host turns on the ones it wants.</summary>
        public FeatureManager Features { get; } = new FeatureManager();
    }
}
