// Plain stand-in of the editor: its font services for the annotations, callouts and text.
namespace EditorHost
{
    public partial class Editor
    {
        private EditorFontStyles _fontStyles;

        public EditorFonts Fonts { get; } = new EditorFonts();
        public EditorFontStyles FontStyles => _fontStyles ?? (_fontStyles = new EditorFontStyles(PropertiesPanel));
    }
}
