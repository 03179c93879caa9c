/*
 * Builds the quick-properties card view models from the editor's services and seeds the editor
 * with a sample selection. It also rebuilds those cards on later updates. Creation wires the
 * creator, resolver and launcher around the single Editor.QuickProperties object and hooks its
 * Changed event to a dirty flag. It then fills the selection and runs one build. After that,
 * UpdateQuickProperties rebuilds only when the media selection changed or the flag is set, and
 * clears the flag first. SampleImage writes a grey PNG the first time it is asked for and returns
 * the same temp path on every call.
 */
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.QuickProperties;
using InteropDependencies.Text;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Fonts;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.QuickProperties;
using WPFPropertiesPanel.QuickProperties;
using WPFSharedFiles.Dialogs;

namespace WPFPropertiesPanel.Example
{
    /// <summary>The quick properties of the selected media, and the quick property editor.</summary>
    public partial class Host
    {
        public QuickPropertyViewModelResolver QuickPropertyResolver { get; private set; }
        public QuickPropertiesViewModel QuickProperties { get; private set; }
        /// <summary>The open-file dialog of the quick properties' replace-with-file.</summary>
        public OpenFileDialogWrapper QuickPropertyFileDialog { get; } = new OpenFileDialogWrapper();
        /// <summary>The editor's selected media or its quick properties changed since the cards were built.</summary>
        private bool _quickPropertiesChanged;

        partial void CreateQuickProperties()
        {
            // The creator, the linking service, the launcher and the Changed handler all share
            // this one object, so every card and the quick property editor read and change the
            // same selection.
            var gate = Editor.QuickProperties;
            var creator = new QuickPropertyViewModelCreator(Editor.PropertiesPanel, Editor.AssetLibrary, new FontFamilyCollectionExtender(),
                                                            Editor.HistoryFreezer, ColorPickerState, gate, Editor.Fonts, ThemeColorPaletteFactory,
                                                            Editor.Analytics, new QuickPropertyEditorThemeResourcesViewModelFactory(),
                                                            QuickPropertyFileDialog, new SupportedFileExtensionChecker(),
                                                            new SupportedFileExtensionFilterBuilder());
            // The resolver builds the card view models through the creator, so each card gets the
            // creator's services.
            QuickPropertyResolver = new QuickPropertyViewModelResolver(creator);
            // The launcher gets the same creator and Editor.QuickProperties as the resolver, plus
            // a linking service built over both.
            var launcher = new QuickPropertyEditorLauncher(new ReusableDialogWrapper(), new ApplicationMainWindowWrapper(), gate, creator,
                                                           new QuickPropertyLinkingService(creator, gate), Editor.UrlLauncher);
            QuickProperties = new QuickPropertiesViewModel(ThemePickerFactory, launcher);
            // The panel hands each thumbnail the editor makes to its quick properties.
            Editor.PropertiesPanel.ParameterThumbnailLoaded += (sender, args) => QuickProperties.ThumbnailLoaded(args);
            // Changed only marks the cards stale, and the next UpdateQuickProperties rebuilds
            // them.
            gate.Changed += (sender, args) => _quickPropertiesChanged = true;

            // The selected media: a group holding two texts, a shape, an arrow, an image and an audio clip; all but the second
            // text are shown.
            var logo = SampleImage();
            // Six properties with object ids 1 to 6, all under the media name "Intro", which
            // becomes the section header on the next build.
            gate.SelectMedia("Intro", new BaseQuickProperty[]
            {
                new QuickPropertiesTextProperty
                {
                    // Theme mappings pair a key on this card with a theme entry name.
                    Label = "Title", LinkedObjectIds = { new ObjectId(1) }, Text = "Welcome",
                    ThemeMappings = { ["font-color"] = "foreground-1", ["font-family"] = "font-1" },
                    AdvancedTextProperties = new AdvancedTextProperties { FontName = "Arial", Color = Colors.White, FontSize = 36 }
                },
                new QuickPropertiesCalloutProperty
                {
                    Label = "Box", LinkedObjectIds = { new ObjectId(2) }, Color = Colors.SteelBlue, OutlineColor = Colors.White, HasFill = true,
                    HasOutline = true, Shape = CalloutConverter.RemixCalloutShapeToFileMap[CalloutConverter.RemixRectangle],
                    ThemeMappings = { ["fill"] = "accent-1" }
                },
                new QuickPropertiesArrowProperty
                {
                    Label = "Pointer", LinkedObjectIds = { new ObjectId(3) }, Color = Colors.OrangeRed, StrokeWidth = 4,
                    Style = CalloutConverter.StrokeStyleToString(RemixCalloutStrokeStyle.Straight)
                },
                new QuickPropertiesVisualProperty
                {
                    Label = "Logo", LinkedObjectIds = { new ObjectId(4) }, Filepath = logo, Online = true, Dimensions = new Size(160, 90),
                    ThemeMappings = { ["logo-1"] = "logo-1" }
                },
                new QuickPropertiesAudioProperty { Label = "Music", LinkedObjectIds = { new ObjectId(5) }, Filepath = "music.mp3", Online = false },
                new QuickPropertiesTextProperty
                {
                    Label = "Subtitle", LinkedObjectIds = { new ObjectId(6) }, Text = "A short tour",
                    AdvancedTextProperties = new AdvancedTextProperties { FontName = "Arial", Color = Colors.LightGray, FontSize = 24 }
                }
            }, 5);

            // The first build runs while UIUpdating is true, the same state the panel is in during
            // an update.
            Editor.PropertiesPanel.UIUpdating = true;
            // A default UpdateUIEventArgs gets past the guard only if its MediaSelectionChanged is
            // set or if SelectMedia above raised Changed.
            UpdateQuickProperties(new UpdateUIEventArgs());
            // Reset straight away, so UIUpdating is true only for the span of this build.
            Editor.PropertiesPanel.UIUpdating = false;
        }

        /// <summary>The image of the sample media: a grey picture made once in the temporary folder.</summary>
        private static string SampleImage()
        {
            // A fixed path under the temp folder, so every call and every run share one file.
            var path = Path.Combine(Path.GetTempPath(), "WPFPropertiesPanel.Example", "logo.png");
            // An existing file at the path is reused as it is, whatever it holds.
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // The buffer holds 160 × 90 pixels × 4 bytes (Bgra32) = 57,600 bytes. Every byte
                // is 0x90, including alpha, so the picture is grey and not fully opaque.
                var pixels = Enumerable.Repeat((byte)0x90, 160 * 90 * 4).ToArray();
                var encoder = new PngBitmapEncoder();
                // The stride is 160 × 4 = 640 bytes per row at 96 dpi, which matches the buffer
                // above.
                encoder.Frames.Add(BitmapFrame.Create(BitmapSource.Create(160, 90, 96, 96, PixelFormats.Bgra32, null, pixels, 160 * 4)));
                // The using block closes the file before the path is returned, so readers find it
                // complete.
                using (var stream = File.Create(path))
                {
                    encoder.Save(stream);
                }
            }
            return path;
        }

        /// <summary>The cards are built when the selection or its quick properties change, not on every update: each text
        /// card holds on to the font list for good.</summary>
        partial void UpdateQuickProperties(UpdateUIEventArgs args)
        {
            if (!args.MediaSelectionChanged && !_quickPropertiesChanged)
            {
                return;
            }
            // The flag is cleared before the build, so a Changed raised during the build sets it
            // again and triggers one more rebuild on the next update.
            _quickPropertiesChanged = false;
            var gate = Editor.QuickProperties;
            QuickProperties.MultipleSelected = gate.MultipleSelected;
            QuickProperties.SectionHeaderTitle = gate.SelectedMediaName;
            // The cards are rebuilt into the existing collection, which the QuickPropertiesTab is
            // bound to.
            QuickPropertyResolver.BuildQuickPropertyViewModels(QuickProperties.QuickPropertyViewModels, gate.GetQuickPropertiesForSelectedMedia());
            // An empty selection yields no cards, which hides the content view.
            QuickProperties.ShouldShowContentView = QuickProperties.QuickPropertyViewModels.Any();
        }

        partial void AddQuickPropertyViews(Panel views)
        {
            views.Children.Add(new QuickPropertiesTab { DataContext = QuickProperties });
            var multiple = new CheckBox { Content = "Several media selected" };
            // The check box state goes straight to the editor; an indeterminate state counts as
            // false.
            multiple.Click += (sender, e) => Editor.QuickProperties.SelectMultiple(multiple.IsChecked == true);
            views.Children.Add(multiple);
        }
    }
}
