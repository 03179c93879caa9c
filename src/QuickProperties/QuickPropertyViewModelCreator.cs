/*
 * Turns quick-property models into two kinds of view models: editable rows for the properties
 * panel and entries for the quick-property editor. Both paths test each model against five
 * concrete types (text, callout, visual, audio, arrow) and pass the matching fields plus services
 * received in the constructor; a model of any other type produces nothing. Panel view models get a
 * running index that counts only recognised models, while editor entries get linked object ids and
 * theme-resource view models built from the model's theme mappings. The creator keeps only its
 * injected services, so repeated calls build fresh view models from the same inputs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using InteropDependencies;
using InteropDependencies.AssetLibrary;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonControls.ExtensionMethods;
using WPFSharedFiles.Dialogs;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using InteropDependencies.Project;
using SharedManagedTypes.SupportedFileExtensions;
using Theming;
using Theming.Colors;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Fonts;
using WPFCommonFiles.QuickProperties;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.Theming;
using WPFSharedFiles;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// Every view model built here receives the same service instances held in these fields, so all
    /// panel rows share one color picker state, one history freezer and one quick-properties gate.
    /// </summary>
    public class QuickPropertyViewModelCreator : IQuickPropertyViewModelCreator 
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IAssetMediaRetriever _assetMediaRetriever;
        private readonly IFontFamilyCollectionExtender _fontFamilyCollectionExtender;
        private readonly IHistoryFreezer _historyFreezer;
        private readonly IColorPickerStateViewModel _colorPickerStateViewModel;
        /// <summary>
        /// Passed to every panel view model, whatever its type.
        /// </summary>
        private readonly IQuickProperties _quickPropertiesGate;
        private readonly IThemingFontsCollection _themingFontsCollection;
        private readonly IThemeColorPaletteFactory _themeColorPaletteFactory;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;
        private readonly IQuickPropertyEditorThemeResourcesViewModelFactory _quickPropertyEditorThemeResourcesViewModelFactory;
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming the
        /// parameter, so a missing service is reported when the creator is built rather than when a
        /// view model is created.
        /// </summary>
        public QuickPropertyViewModelCreator(IPropertiesPanel propertiesPanel,
                                             IAssetMediaRetriever assetMediaRetriever,
                                             IFontFamilyCollectionExtender fontFamilyCollectionExtender,
                                             IHistoryFreezer historyFreezer,
                                             IColorPickerStateViewModel colorPickerStateViewModel,
                                             IQuickProperties quickPropertiesGate,
                                             IThemingFontsCollection themingFontsCollection,
                                             IThemeColorPaletteFactory themeColorPaletteFactory,
                                             IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
                                             IQuickPropertyEditorThemeResourcesViewModelFactory quickPropertyEditorThemeResourcesViewModelFactory,
                                             IOpenFileDialogWrapper openFileDialogWrapper,
                                             ISupportedFileExtensionChecker supportedFileExtensionChecker,
                                             ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _assetMediaRetriever = assetMediaRetriever ?? throw new ArgumentNullException(nameof(assetMediaRetriever));
            _fontFamilyCollectionExtender = fontFamilyCollectionExtender ?? throw new ArgumentNullException(nameof(fontFamilyCollectionExtender));
            _historyFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _colorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            _themingFontsCollection = themingFontsCollection ?? throw new ArgumentNullException(nameof(themingFontsCollection));
            _themeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
            _quickPropertyEditorThemeResourcesViewModelFactory = quickPropertyEditorThemeResourcesViewModelFactory ?? throw new ArgumentNullException(nameof(quickPropertyEditorThemeResourcesViewModelFactory));
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
            _supportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder ?? throw new ArgumentNullException(nameof(supportedFileExtensionFilterBuilder));

        }

        /// <summary>
        /// Enumerates the input once and returns a new list, preserving input order among the
        /// recognised models.
        /// </summary>
        public IEnumerable<BaseQuickPropertyViewModel> CreatePropertiesPanelViewModels(IEnumerable<BaseQuickProperty> quickProperties)
        {
            var result = new List<BaseQuickPropertyViewModel>();

            // Counts only recognised models, so indexes are positions in the result, not the
            // input: for [text, unknown, arrow] the text row gets index 0 and the arrow row index
            // 1.
            var index = 0;
            foreach (var quickProperty in quickProperties)
            {
                // Stays null when the model matches none of the five types below.
                BaseQuickPropertyViewModel viewModel = null;

                if (quickProperty is QuickPropertiesTextProperty textProperty)
                {
                    // Each branch passes index++, which hands the current value to the view model
                    // and then advances it, so the counter moves only when a view model is
                    // actually created.
                    viewModel = new QuickPropertiesTextViewModel(_quickPropertiesGate, 
                                                                 _historyFreezer,
                                                                 _fontFamilyCollectionExtender, 
                                                                 _colorPickerStateViewModel, 
                                                                 _themeColorPaletteFactory, 
                                                                 _themingFontsCollection,
                                                                 index++,
                                                                 textProperty.Label,
                                                                 textProperty.Text,
                                                                 textProperty.AdvancedTextProperties.Copy(),
                                                                 _editingAnalyticsEventTrackerTracker);
                }
                else if (quickProperty is QuickPropertiesCalloutProperty calloutProperty)
                {
                    // Callout rows carry fill color, shape, outline color and the fill and outline
                    // switches, and share the color picker, history freezer and palette factory
                    // with the text and arrow rows.
                    viewModel = new QuickPropertiesCalloutViewModel(_quickPropertiesGate,
                                                                    _colorPickerStateViewModel, 
                                                                    _historyFreezer,
                                                                    _themeColorPaletteFactory,
                                                                    index++,
                                                                    calloutProperty.Label,
                                                                    calloutProperty.Color,
                                                                    calloutProperty.Shape,
                                                                    calloutProperty.OutlineColor,
                                                                    calloutProperty.HasFill,
                                                                    calloutProperty.HasOutline,
                                                                    _editingAnalyticsEventTrackerTracker);
                }
                else if (quickProperty is QuickPropertiesVisualProperty visualProperty)
                {
                    // Visual rows are the only panel rows that get the properties panel and asset
                    // media retriever; together with the file dialog and extension services they
                    // let the row pick and check a replacement file.
                    viewModel = new QuickPropertiesVisualViewModel(_openFileDialogWrapper,
                                                                   _quickPropertiesGate,
                                                                   _propertiesPanel,
                                                                   _assetMediaRetriever,
                                                                   _supportedFileExtensionChecker,
                                                                   _supportedFileExtensionFilterBuilder,
                                                                   index++,
                                                                   visualProperty.Label,
                                                                   visualProperty.Filepath,
                                                                   visualProperty.Dimensions,
                                                                   visualProperty.Online,
                                                                   _editingAnalyticsEventTrackerTracker);
                }
                else if (quickProperty is QuickPropertiesAudioProperty audioProperty)
                {
                    // Audio rows use the same file dialog and extension services as visual rows,
                    // but no panel, asset retriever or dimensions.
                    viewModel = new QuickPropertiesAudioViewModel(_openFileDialogWrapper,
                                                                  _quickPropertiesGate,
                                                                  _supportedFileExtensionChecker,
                                                                  _supportedFileExtensionFilterBuilder,
                                                                  index++,
                                                                  audioProperty.Label,
                                                                  audioProperty.Filepath,
                                                                  audioProperty.Online,
                                                                  _editingAnalyticsEventTrackerTracker);
                }
                else if (quickProperty is QuickPropertiesArrowProperty arrowProperty)
                {
                    // Arrow rows carry color, stroke width and style, with the same color services
                    // as callout rows.
                    viewModel = new QuickPropertiesArrowViewModel(_quickPropertiesGate,
                                                                  _colorPickerStateViewModel,
                                                                  _historyFreezer,
                                                                  _themeColorPaletteFactory,
                                                                  index++,
                                                                  arrowProperty.Label,
                                                                  arrowProperty.Color,
                                                                  arrowProperty.StrokeWidth,
                                                                  arrowProperty.Style,
                                                                  _editingAnalyticsEventTrackerTracker);
                }

                // Unrecognised models are skipped, so the result can be shorter than the input; an
                // empty input gives an empty list.
                if (viewModel != null)
                {
                    result.Add(viewModel);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds one editor entry per recognised model, each with that model's own
        /// LinkedObjectIds; unrecognised models are dropped and order is kept.
        /// </summary>
        public IEnumerable<IQuickPropertyEditorQuickProperty> CreateEditorViewModels(IList<BaseQuickProperty> quickProperties)
        {
            var result = new List<IQuickPropertyEditorQuickProperty>();

            foreach (var quickProperty in quickProperties)
            {
                var viewModel = CreateEditorViewModel(quickProperty, quickProperty.LinkedObjectIds);

                if (viewModel != null)
                {
                    result.Add(viewModel);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Takes the linked ids as a separate argument, so a caller can build an entry for a model
        /// with a different id set than the model carries; returns null for any model type not
        /// handled below.
        /// </summary>
        public IQuickPropertyEditorQuickProperty CreateEditorViewModel(BaseQuickProperty quickProperty, IEnumerable<ObjectId> linkedObjectIds)
        {
            if (quickProperty is QuickPropertiesTextProperty textProperty)
            {
                // The string key picks which of the model's theme mappings the resource view model
                // covers; text entries get a "font-color" set drawn from the color labels and a
                // "font-family" set drawn from the font labels.
                var themeFontColorResources = _quickPropertyEditorThemeResourcesViewModelFactory.Create(ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels, "font-color", textProperty.ThemeMappings);
                var themeFontFamilyResources = _quickPropertyEditorThemeResourcesViewModelFactory.Create(ThemeTagToUserLabelProvider.ThemeFontResourceTagToUserLabels, "font-family", textProperty.ThemeMappings);

                // Only the color is taken from AdvancedTextProperties; the rest of that object is
                // not handed to the editor entry.
                return new QuickPropertyEditorTextViewModel(textProperty.Label,
                                                            linkedObjectIds.ToObservableCollection(),
                                                            QuickPropertyType.Text,
                                                            textProperty.Text,
                                                            textProperty.AdvancedTextProperties.Color,
                                                            themeFontColorResources,
                                                            themeFontFamilyResources);
            }

            if (quickProperty is QuickPropertiesCalloutProperty calloutProperty)
            {
                // Callouts get two color sets from the same label table, keyed "fill" and
                // "outline".
                var themeFillColorResources = _quickPropertyEditorThemeResourcesViewModelFactory.Create(ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels, "fill", calloutProperty.ThemeMappings);
                var themeOutlineColorResources = _quickPropertyEditorThemeResourcesViewModelFactory.Create(ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels, "outline", calloutProperty.ThemeMappings);

                return new QuickPropertyEditorCalloutViewModel(calloutProperty.Label,
                                                               linkedObjectIds.ToObservableCollection(),
                                                               QuickPropertyType.Callout,
                                                               calloutProperty.Color,
                                                               calloutProperty.OutlineColor,
                                                               calloutProperty.HasFill,
                                                               calloutProperty.HasOutline,
                                                               themeFillColorResources,
                                                               themeOutlineColorResources);
            }
            
            if (quickProperty is QuickPropertiesArrowProperty arrowProperty)
            {
                // Arrows use the "outline" key for their single color set.
                var themeOutlineColorResources = _quickPropertyEditorThemeResourcesViewModelFactory.Create(ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels, "outline", arrowProperty.ThemeMappings);

                return new QuickPropertyEditorArrowViewModel(arrowProperty.Label,
                                                             linkedObjectIds.ToObservableCollection(),
                                                             QuickPropertyType.Arrow,
                                                             arrowProperty.Color,
                                                             themeOutlineColorResources);
            }
            
            if (quickProperty is QuickPropertiesVisualProperty visualProperty)
            {
                // Visual entries use the logo label table with the "logo-1" key.
                var themeLogo1Resources = _quickPropertyEditorThemeResourcesViewModelFactory.Create(ThemeTagToUserLabelProvider.ThemeLogoResourceTagToUserLabels, "logo-1", visualProperty.ThemeMappings);

                // The only editor entry that receives the properties panel.
                return new QuickPropertyEditorVisualMediaViewModel(_propertiesPanel,
                                                                   visualProperty.Label,
                                                                   linkedObjectIds.ToObservableCollection(),
                                                                   QuickPropertyType.Visual,
                                                                   visualProperty.Filepath,
                                                                   themeLogo1Resources);
            }
            
            if (quickProperty is QuickPropertiesAudioProperty audioProperty)
            {
                // Audio entries get no theme resources, only label, ids and file path.
                return new QuickPropertyEditorAudioMediaViewModel(audioProperty.Label,
                                                                  linkedObjectIds.ToObservableCollection(),
                                                                  QuickPropertyType.Audio,
                                                                  audioProperty.Filepath);
            }

            // CreateEditorViewModels filters this null out; any other caller of this method has to
            // check for it.
            return null;
        }
    }
}
