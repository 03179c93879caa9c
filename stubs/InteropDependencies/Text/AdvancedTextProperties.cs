// Stand-in for the host's InteropDependencies.Text.AdvancedTextProperties: the formatting of a text.
using System.Windows.Media;

namespace InteropDependencies.Text
{
    public class AdvancedTextProperties
    {
        public string FontName { get; set; }
        public Color Color { get; set; }
        public TextFontStyle FontStyle { get; set; }
        public int FontSize { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }
        public FontHorizontalAlignment HAlign { get; set; }
        public FontVerticalAlignment VAlign { get; set; }

        public AdvancedTextProperties Copy() => (AdvancedTextProperties)MemberwiseClone();
    }
}
