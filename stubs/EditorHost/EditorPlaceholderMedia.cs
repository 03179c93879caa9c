// Plain stand-in of the editor's IPlaceholderMedia: the name and note of the selected placeholder.
using InteropDependencies.PlaceholderMedia;

namespace EditorHost
{
    public class EditorPlaceholderMedia : IPlaceholderMedia
    {
        public string Name { get; set; }
        public string Note { get; set; }
        /// <summary>How many changes of name and note the panel sent.</summary>
        public int ChangeCount { get; private set; }

        public void ChangeSelectedPlaceholderName(string name)
        {
            Name = name;
            ChangeCount++;
        }

        public void ChangeSelectedPlaceholderNote(string note)
        {
            Note = note;
            ChangeCount++;
        }
    }
}
