// Plain stand-in of the editor's IPlaceholderMedia: the name and note of the selected placeholder.
using InteropDependencies.PlaceholderMedia;

namespace EditorHost
{
    public class EditorPlaceholderMedia : IPlaceholderMedia
    {
        private readonly EditorPropertiesPanel _panel;

        public EditorPlaceholderMedia(EditorPropertiesPanel panel)
        {
            _panel = panel;
        }

        public string Name { get; set; }
        public string Note { get; set; }
        /// <summary>How many changes of name and note the panel sent.</summary>
        public int ChangeCount { get; private set; }

        /// <summary>The panel shows the new name in its header once the editor sends its state.</summary>
        public void ChangeSelectedPlaceholderName(string name) => _panel.Change(() =>
        {
            Name = name;
            ChangeCount++;
        });

        public void ChangeSelectedPlaceholderNote(string note) => _panel.Change(() =>
        {
            Note = note;
            ChangeCount++;
        });
    }
}
