/*
 * Holds the editable state of one text quick property: its text plus font name, colour, style,
 * size, underline, strikethrough and alignment. These values are seeded from
 * AdvancedTextProperties and later replaced wholesale by CopyProperties. The font drop-down items
 * come from the font-family extender over the theming fonts and are rebuilt whenever that
 * collection raises CollectionChanged. Each item is given SetSelectedFontFamily, so picking one
 * writes FontFamily. Font family and style are stored as a name and an enum value and resolved to
 * list items on every read. A cached relay command flips the advanced-editing flag, which also
 * refreshes its tooltip.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using InteropDependencies.Project;
    using InteropDependencies.QuickProperties;
    using InteropDependencies.Text;
    using Prism.Commands;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;
    using System.Windows.Media;
    using Theming;
    using WPFCommonFiles.Analytics;
    using WPFCommonFiles.Fonts;
    using WPFCommonFiles.Interfaces;
    using WPFCommonFiles.ViewModel;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;
    using WPFElementsRes.Properties;
    using WPFPropertiesPanel.ViewModel.Annotations;
    using WPFSharedFiles.Extensions;
    using Theming.Colors;

    [DebuggerDisplay("QuickPropertiesTextViewModelLabel: {Label}; Text: {Text}")]
    public class QuickPropertiesTextViewModel : BaseQuickPropertyViewModel, IHistoryFreezerProvider
    {
        private readonly IQuickProperties _quickPropertiesGate;
        private readonly IHistoryFreezer _historyFreezer;
        private readonly IFontFamilyCollectionExtender _fontFamilyCollectionExtender;
        private readonly IThemingFontsCollection _themingFontsCollection;

        private bool _showAdvancedTextEditing;
        private string _text;
        private string _fontName;
        private Color _textColor;
        private TextFontStyle _fontStyle;
        private int _fontSize;
        private bool _textSelectionUnderline;
        private bool _textSelectionStrikethrough;
        private FontHorizontalAlignment _textSelectionHAlign;
        private FontVerticalAlignment _textSelectionVAlign;
        private bool _showHorizontalSpacing;
        private bool _showVerticalSpacing;
        private ICommand _toggleAdvancedTextEditingCommand;

        public IColorPickerStateViewModel ColorPickerStateViewModel { get; private set; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; private set; }

        public ObservableCollection<FontFamilyMenuItemViewModel> AvailableFontFamilyMenuItems { get; } =
                    new ObservableCollection<FontFamilyMenuItemViewModel>();

        /// <summary>
        /// Every service argument is required and throws ArgumentNullException when null; index,
        /// label and the analytics tracker are handed to the base class.
        /// </summary>
        public QuickPropertiesTextViewModel(IQuickProperties quickPropertiesGate,
                                            IHistoryFreezer historyFreezer,
                                            IFontFamilyCollectionExtender fontFamilyCollectionExtender,
                                            IColorPickerStateViewModel colorPickerStateViewModel,
                                            IThemeColorPaletteFactory themeColorPaletteFactory,
                                            IThemingFontsCollection themingFontsCollection,
                                            int index,
                                            string label,
                                            string text,
                                            AdvancedTextProperties advancedTextProperties,
                                            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker)
            : base(index, label, editingAnalyticsEventTrackerTracker)
        {
            _quickPropertiesGate = quickPropertiesGate ??
                                   throw new ArgumentNullException(nameof(quickPropertiesGate));
            _historyFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));

            ColorPickerStateViewModel = colorPickerStateViewModel ??
                                        throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            _fontFamilyCollectionExtender = fontFamilyCollectionExtender ??
                                            throw new ArgumentNullException(nameof(fontFamilyCollectionExtender));
            _themingFontsCollection = themingFontsCollection ?? throw new ArgumentNullException(nameof(themingFontsCollection));
            ThemeColorPaletteFactory = themeColorPaletteFactory ??
                                       throw new ArgumentNullException(nameof(themeColorPaletteFactory));

            // Values are written straight into the backing fields rather than through the setters,
            // so building the object raises no PropertyChanged events.
            _text = text;
            _fontName = advancedTextProperties.FontName;
            _textColor = advancedTextProperties.Color;
            _fontStyle = advancedTextProperties.FontStyle;
            _fontSize = advancedTextProperties.FontSize;
            _textSelectionUnderline = advancedTextProperties.Underline;
            _textSelectionStrikethrough = advancedTextProperties.Strikethrough;
            _textSelectionHAlign = advancedTextProperties.HAlign;
            _textSelectionVAlign = advancedTextProperties.VAlign;

            // The handler is subscribed before the first build so later theme font changes rebuild
            // the list. The initial call fills AvailableFontFamilyMenuItems, which the FontFamily
            // getter needs in order to resolve _fontName to an item.
            themingFontsCollection.CollectionChanged += ThemingFontsCollection_CollectionChanged;
            GenerateFontFamilyDropDownCollection();
        }

        /// <summary>
        /// Any change to the theming fonts triggers a full rebuild of the drop-down items, whatever
        /// the event arguments say.
        /// </summary>
        private void ThemingFontsCollection_CollectionChanged(object sender, EventArgs e)
        {
            GenerateFontFamilyDropDownCollection();
        }

        /// <summary>
        /// Overwrites every text attribute with those of another text quick property; the cast
        /// throws InvalidCastException when vm is a different quick property type. Values go
        /// through the private setters, so each changed one raises PropertyChanged. FontFamily is
        /// copied as the other model's resolved menu item. If the other model's font name has no
        /// matching item in its own list, null is passed and this model's font name becomes null.
        /// </summary>
        public override void CopyProperties(BaseQuickPropertyViewModel vm)
        {
            CopyPropertiesWithUIUpdating(() =>
            {
                CopyBaseProperties(vm);

                var quickPropertiesTextViewModel = (QuickPropertiesTextViewModel)vm;

                Text = quickPropertiesTextViewModel.Text;
                TextSelectionUnderline = quickPropertiesTextViewModel.TextSelectionUnderline;
                TextSelectionStrikethrough = quickPropertiesTextViewModel.TextSelectionStrikethrough;
                TextSelectionColor = quickPropertiesTextViewModel.TextSelectionColor;
                FontSize = quickPropertiesTextViewModel.FontSize;
                FontFamily = quickPropertiesTextViewModel.FontFamily;
                TextSelectionHAlign = quickPropertiesTextViewModel.TextSelectionHAlign;
                TextSelectionVAlign = quickPropertiesTextViewModel.TextSelectionVAlign;
                FontStyle = quickPropertiesTextViewModel.FontStyle;
            });
        }

        /// <summary>
        /// Returns the first style item whose textFontStyle equals the given value, or the type's
        /// default when none matches.
        /// </summary>
        public FontStyleComboxItem GetFontStyleComboBoxItemFromFontStyle(TextFontStyle fontStyle)
        {
            return AvailableFontStylesCollection.FirstOrDefault(x => x.textFontStyle == fontStyle);
        }

        /// <summary>
        /// Setting this also raises a change for AdvancedTextEditingToggleTooltip, but only when
        /// SetProperty reports an actual change, because the tooltip text is derived from this
        /// flag.
        /// </summary>
        public bool ShowAdvancedTextEditing
        {
            get
            {
                return _showAdvancedTextEditing;
            }
            set
            {
                if (SetProperty(ref _showAdvancedTextEditing, value))
                {
                    OnPropertyChanged("AdvancedTextEditingToggleTooltip");
                }
            }
        }

        public string Text
        {
            get { return _text; }
            private set { SetProperty(ref _text, value); }
        }

        /// <summary>
        /// Backed by the font name rather than by an item. The getter searches the current menu
        /// items for one whose StringVal matches, so it returns null when that name is not offered,
        /// for example after a rebuild that drops the font. Setting null stores a null name.
        /// </summary>
        public FontFamilyMenuItemViewModel FontFamily
        {
            get
            {
                return AvailableFontFamilyMenuItems.FirstOrDefault(f => f.StringVal == _fontName);
            }
            private set { SetProperty(ref _fontName, value?.StringVal); }
        }
        /// <summary>
        /// Clearing first replaces the list instead of appending to it. The extender receives the
        /// theming sub-collection and SetSelectedFontFamily, which each item uses to push its
        /// selection back into FontFamily.
        /// </summary>
        public void GenerateFontFamilyDropDownCollection()
        {
            AvailableFontFamilyMenuItems.Clear();
            AvailableFontFamilyMenuItems.AddRange(_fontFamilyCollectionExtender.GetAvailableFontFamilyMenuItemCollection(
                _themingFontsCollection.SubCollection, SetSelectedFontFamily));
        }

        /// <summary>
        /// Callback handed to the menu items; it routes a chosen item through the FontFamily
        /// setter, so storing the name and raising its change notification happen in one place.
        /// </summary>
        private void SetSelectedFontFamily(FontFamilyMenuItemViewModel fontFamilyMenuItemViewModel)
        {
            FontFamily = fontFamilyMenuItemViewModel;
        }

        public Color TextSelectionColor
        {
            get { return _textColor; }
            private set { SetProperty(ref _textColor, value); }
        }

        public bool ShowTextSelectionColorSwatch
        {
            get { return true; }
        }

        /// <summary>
        /// Exposes the static list from AvailableFontStyles; both the FontStyle getter and
        /// GetFontStyleComboBoxItemFromFontStyle search it.
        /// </summary>
        public IEnumerable<FontStyleComboxItem> AvailableFontStylesCollection
        {
            get { return AvailableFontStyles.AvailableFontStylesCollection; }
        }

        /// <summary>
        /// Stored as the TextFontStyle enum and looked up in AvailableFontStylesCollection on each
        /// read; the setter keeps only the item's textFontStyle.
        /// </summary>
        public FontStyleComboxItem FontStyle
        {
            get
            {
                return GetFontStyleComboBoxItemFromFontStyle(_fontStyle);
            }
            private set { SetProperty(ref _fontStyle, value.textFontStyle); }
        }

        public int FontSize
        {
            get { return _fontSize; }
            private set { SetProperty(ref _fontSize, value); }
        }

        public bool TextSelectionUnderline
        {
            get { return _textSelectionUnderline; }
            private set { SetProperty(ref _textSelectionUnderline, value); }
        }

        public bool TextSelectionStrikethrough
        {
            get { return _textSelectionStrikethrough; }
            private set { SetProperty(ref _textSelectionStrikethrough, value); }

        }

        public FontHorizontalAlignment TextSelectionHAlign
        {
            get { return _textSelectionHAlign; }
            private set { SetProperty(ref _textSelectionHAlign, value); }
        }

        public FontVerticalAlignment TextSelectionVAlign
        {
            get { return _textSelectionVAlign; }
            private set { SetProperty(ref _textSelectionVAlign, value); }
        }

        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel => null;

        public bool ShowHorizontalSpacing
        {
            get
            {
                return _showHorizontalSpacing;
            }
            set
            {
                SetProperty(ref _showHorizontalSpacing, value);
            }
        }

        public double HorizontalSpace
        {
            get { return 0d; }
            set { }
        }

        public bool ShowVerticalSpacing
        {
            get
            {
                return _showVerticalSpacing;
            }
            set
            {
                SetProperty(ref _showVerticalSpacing, value);
            }
        }

        public double VerticalSpace
        {
            get { return 0d; }
            set { }
        }

        // UI-ONLY PROPERTIES
        public string AdvancedTextEditingToggleTooltip
        {
            get
            {
                return ShowAdvancedTextEditing
                    ? Resources.IDS_Tooltip_Hide_Advanced_Text_Editing_Properties
                    : Resources.IDS_Tooltip_Show_Advanced_Text_Editing_Properties;
            }
        }

        /// <summary>
        /// Flips the flag through the property rather than the field, so the tooltip notification
        /// fires too.
        /// </summary>
        private void ToggleAdvancedTextEditing()
        {
            ShowAdvancedTextEditing = !ShowAdvancedTextEditing;
        }

        /// <summary>
        /// Created on first access and cached, so every binding gets the same command instance; it
        /// can always execute.
        /// </summary>
        public ICommand ToggleAdvancedTextEditingCommand
        {
            get
            {
                return _toggleAdvancedTextEditingCommand ??
                       (_toggleAdvancedTextEditingCommand = new RelayCommand(ToggleAdvancedTextEditing, () => true));
            }
        }
        /// <summary>
        /// Exposes the injected freezer as required by IHistoryFreezerProvider.
        /// </summary>
        public IHistoryFreezer HistoryFreezer
        {
            get
            {
                return _historyFreezer;
            }
        }
    }
}
