// Stand-in for the maker's font helpers (WPFCommonFiles.Fonts, WPFCommonFiles.ViewModel.FontStyleComboxItem and
// Theming.IThemingFontsCollection): the font families the editor offers, their menu items and names, and the font styles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media;
using InteropDependencies.Text;
using WPFCommonFiles.ViewModel;

namespace Theming
{
    /// <summary>The font families the editor offers; the editor hands it in and raises CollectionChanged when they change.</summary>
    public interface IThemingFontsCollection
    {
        IEnumerable<string> SubCollection { get; }
        event EventHandler CollectionChanged;
    }
}

namespace WPFCommonFiles.ViewModel
{
    public class FontStyleComboxItem
    {
        public FontStyleComboxItem(TextFontStyle textFontStyle, string displayString)
        {
            this.textFontStyle = textFontStyle;
            DisplayString = displayString;
        }

        public TextFontStyle textFontStyle { get; }
        public string DisplayString { get; }
    }
}

namespace WPFCommonFiles.Fonts
{
    /// <summary>The font style of the selected text: gives the item of a bold and italic pair, and sets the style.</summary>
    public interface IAvailableFontStyles
    {
        FontStyleComboxItem GetFontStyle(bool isBold, bool isItalic);
        void SetFontStyle(TextFontStyle fontStyle);
    }

    public static class AvailableFontStyles
    {
        /// <summary>One item for each font style.</summary>
        public static IEnumerable<FontStyleComboxItem> AvailableFontStylesCollection { get; } = Enum.GetValues<TextFontStyle>()
            .Select(style => new FontStyleComboxItem(style, style.ToString())).ToList();
    }

    /// <summary>A font family of the font menu, under its name in the person's language.</summary>
    public class FontFamilyMenuItemViewModel
    {
        public FontFamilyMenuItemViewModel(string stringVal, Action<FontFamilyMenuItemViewModel> select)
        {
            StringVal = stringVal;
        }

        public string StringVal { get; }

        public override string ToString() => StringVal;
    }

    public interface IFontFamilyCollectionExtender
    {
        IEnumerable<FontFamilyMenuItemViewModel> GetAvailableFontFamilyMenuItemCollection(IEnumerable<string> fontFamilies,
                                                                                          Action<FontFamilyMenuItemViewModel> select);
    }

    /// <summary>Makes the font menu: the default item (no name) first, then the given families under their names in the person's language.</summary>
    public class FontFamilyCollectionExtender : IFontFamilyCollectionExtender
    {
        public IEnumerable<FontFamilyMenuItemViewModel> GetAvailableFontFamilyMenuItemCollection(IEnumerable<string> fontFamilies,
                                                                                                 Action<FontFamilyMenuItemViewModel> select) =>
            new[] { string.Empty }.Concat(fontFamilies.Select(FontFamilyNameConverter.ToUIFontFamily))
                                  .Select(name => new FontFamilyMenuItemViewModel(name, select)).ToList();
    }

    /// <summary>Turns a font family's English name into its name in the person's language and back.</summary>
    public static class FontFamilyNameConverter
    {
        public static string ToEnglishFontFamily(string uiName) =>
            string.IsNullOrEmpty(uiName) ? uiName : FamilyName(uiName, XmlLanguage.GetLanguage("en-us"));

        public static string ToUIFontFamily(string englishName) =>
            string.IsNullOrEmpty(englishName) ? englishName : FamilyName(englishName, XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag));

        private static string FamilyName(string name, XmlLanguage language) =>
            new FontFamily(name).FamilyNames.TryGetValue(language, out var familyName) ? familyName : name;
    }
}
