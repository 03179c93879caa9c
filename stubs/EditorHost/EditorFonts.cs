// Plain stand-ins of the editor's font services: the font families it offers, as the host gives them, and the font
// style of the selected text.
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Text;
using Theming;
using WPFCommonFiles.Fonts;
using WPFCommonFiles.ViewModel;

namespace EditorHost
{
    public class EditorFonts : IThemingFontsCollection
    {
        public IEnumerable<string> SubCollection { get; private set; } = Enumerable.Empty<string>();

        public event EventHandler CollectionChanged;

        public void SetFonts(IEnumerable<string> fontFamilies)
        {
            SubCollection = fontFamilies.ToList();
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class EditorFontStyles : IAvailableFontStyles
    {
        private readonly EditorPropertiesPanel _propertiesPanel;

        public EditorFontStyles(EditorPropertiesPanel propertiesPanel)
        {
            _propertiesPanel = propertiesPanel;
        }

        public FontStyleComboxItem GetFontStyle(bool isBold, bool isItalic)
        {
            var style = isBold ? (isItalic ? TextFontStyle.BoldItalic : TextFontStyle.Bold) : (isItalic ? TextFontStyle.Italic : TextFontStyle.Regular);
            return AvailableFontStyles.AvailableFontStylesCollection.First(item => item.textFontStyle == style);
        }

        public void SetFontStyle(TextFontStyle fontStyle) => _propertiesPanel.SetSelectionFontStyle(fontStyle);
    }
}
