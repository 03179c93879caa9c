using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using EditorHost;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Events;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.PlaceholderMedia;
using WPFPropertiesPanel.PropertiesPanelUI;

namespace WPFPropertiesPanel.Example
{
    /// <summary>
    /// The panel itself: the editor hands the panel's view model the selection logic and every area's view models, and
    /// the window shows the panel for the selection the editor stand-in reports.
    /// </summary>
    public partial class Host
    {
        public PropertiesPanelVisualEffectsViewModel VisualEffects { get; private set; }

        partial void JoinPanel()
        {
            VisualEffects = new PropertiesPanelVisualEffectsViewModel(Border, ChromaKey, ClipSpeed, ColorAdjustment, ColorTint, Colorize, DropShadow, Glow, Hotspot,
                                                                      MediaMatte, MotionBlur, OutlineEdges, RoundedCorners, Spotlight, BackgroundRemoval,
                                                                      BlendMode, BlurRegion, FreezeRegion, LUT, DynamicEffects);
            Panel.HeaderTitleViewModel = HeaderTitle;
            Panel.PropertiesPanelViewChanger = PropertiesPanelViewChanger;
            Panel.EffectModifier = EffectModifier;
            Panel.EditAllAnimationsViewModel = Editor.EditAllAnimations;
            Panel.EditAllAnimationsToggle = EditAllAnimationsToggle;
            Panel.VisualEffects = VisualEffects;
            Panel.DeviceFrames = DeviceFrames;
            Panel.AudioProperties = AudioProperties;
            Panel.AudioCompression = AudioCompression;
            Panel.NoiseRemoval = NoiseRemoval;
            Panel.AudioEmphasize = AudioEmphasize;
            Panel.Transitions = Transitions;
            Panel.CursorSection = CursorSection;
            Panel.RemixShape = RemixShape;
            Panel.RemixArrowAndLine = RemixArrowAndLine;
            Panel.SketchMotion = SketchMotion;
            Panel.SpotlightOrPixelate = SpotlightOrPixelate;
            Panel.KeystrokeCallouts = KeystrokeCallouts;
            Panel.CalloutText = CalloutText;
            Panel.Behaviors = Behaviors;

            // The timeline's clips: a screen recording with its cursor, and a music clip.
            Editor.Selection.VideoClipFile = @"C:\Media\Recording.mp4";
            Editor.Selection.AudioClipFile = @"C:\Media\Music.mp3";
            Editor.Selection.RecordedCursorPathPoints = 5;
            Editor.Selection.RecordedCursors = new[] { "Recorded1", "Recorded2" };

            // The clip also carries an effect this panel cannot show, and the editor shows the sample picture as a marker's frame.
            var unsupported = new EffectDef { ModelName = "ZoomAndPan", Category = EffectCollections.Visual };
            Editor.PropertiesPanel.Effects.Add(unsupported);
            Editor.Selection.UnsupportedEffects.Add(unsupported.ModelName);
            Editor.PropertiesPanel.MarkerFrameFile = SampleImage();
            // Several media: besides the recording, a second recording whose blend mode and cursor smoothing are its own, and the
            // music clip, which AudioClip selects.
            var secondRecording = new EditorMedium { IsRecording = true };
            secondRecording.Effects.AddRange(Editor.PropertiesPanel.Effects.Where(e => e.Category != EffectCollections.Audio));
            secondRecording.Values[PropertyType.BlendMode] = (int)WPFCommonFiles.BlendMode.Modes.Multiply;
            secondRecording.Values[PropertyType.CursorSmoothingEasing] = 3.0;
            var music = Editor.Selection.AudioClip;
            music.Effects.AddRange(Editor.PropertiesPanel.Effects.Where(e => e.Category == EffectCollections.Audio));
            Editor.Selection.OtherMedia.AddRange(new[] { secondRecording, music });
            PropertiesPanelVisualState.IsPanelOpen = true;
            Editor.PropertiesPanel.ForceUIUpdate();
        }

        /// <summary>The panel of a tab of the media tabs, which the areas add their views to.</summary>
        private static Panel Tab(PropertiesPanelMedia media, string tabName) => (Panel)((TabItem)media.FindName(tabName)).Content;

        /// <summary>Shows the element only while the Host's property at the path is true.</summary>
        private static T ShownWhen<T>(T element, string path) where T : FrameworkElement
        {
            element.SetBinding(UIElement.VisibilityProperty, new Binding(path) { Converter = new BooleanToVisibilityConverter() });
            return element;
        }

        private static ItemsControl EffectList(string path, string templateSelector)
        {
            var list = new ItemsControl();
            list.SetBinding(ItemsControl.ItemsSourceProperty, path);
            list.SetResourceReference(ItemsControl.ItemTemplateSelectorProperty, templateSelector);
            return list;
        }

        private Panel PanelView(PropertiesPanelMedia media, Panel quiz)
        {
            var view = new StackPanel();

            // The editor's part: its selection on the timeline, and editing a callout's text on the canvas.
            void SelectOnTimeline(SelectionKind kind)
            {
                Editor.Selection.Select(kind);
                if (kind == SelectionKind.Effect && Editor.Selection.SelectedEffect != null)
                {
                    // The person picked an effect on the timeline: the panel opens on its tab.
                    PropertiesPanelViewChanger.ChangeMediaViewForEffect(Editor.Selection.SelectedEffect.Category, Editor.Selection.SelectedEffect.ModelName);
                }
            }
            var chooser = new ComboBox { ItemsSource = Enum.GetValues(typeof(SelectionKind)), SelectedItem = SelectionKind.VideoClip };
            chooser.SelectionChanged += (s, e) =>
            {
                if ((SelectionKind)chooser.SelectedItem != Editor.Selection.Kind)
                {
                    SelectOnTimeline((SelectionKind)chooser.SelectedItem);
                }
            };
            var effect = new ComboBox { ItemsSource = Editor.PropertiesPanel.Effects, DisplayMemberPath = "ModelName" };
            effect.SelectionChanged += (s, e) =>
            {
                // A pick the editor already shows (the list refreshed under it) selects nothing again.
                if (effect.SelectedItem is EffectDef picked && (Editor.Selection.Kind != SelectionKind.Effect || picked != Editor.Selection.SelectedEffect))
                {
                    Editor.Selection.SelectedEffect = picked;
                    SelectOnTimeline(SelectionKind.Effect);
                }
            };
            // The choosers show the editor's selection and the clip's current effects.
            Editor.PropertiesPanel.UpdateUI += (s, e) =>
            {
                chooser.SelectedItem = Editor.Selection.Kind;
                effect.Items.Refresh();
            };
            var editingText = new CheckBox { Content = "Editor: the person edits the callout's text" };
            editingText.Click += (s, e) =>
            {
                Editor.Selection.IsEditingText = editingText.IsChecked == true;
                Editor.PropertiesPanel.ForceUIUpdate();
            };
            view.Children.Add(new TextBlock { Text = "Editor: selected on the timeline" });
            view.Children.Add(chooser);
            view.Children.Add(new TextBlock { Text = "Editor: the effect picked on the timeline" });
            view.Children.Add(effect);
            view.Children.Add(editingText);
            var addMarker = new Button { Content = "Editor: add a marker" };
            addMarker.Click += (s, e) =>
            {
                // The editor adds a marker and selects it (its marker selection is the first marker), then asks the panel to
                // focus the marker's name.
                var markers = Editor.PropertiesPanel.Markers;
                markers.Insert(0, new Marker { Name = "Marker " + (markers.Count + 1), Id = new ObjectId(200 + markers.Count), Uuid = "marker-" + markers.Count });
                Editor.Selection.Select(SelectionKind.Marker);
                EventAggregator.GetEvent<FocusOnMarkerNameEvent>().Publish();
            };
            view.Children.Add(addMarker);

            var open = new ToggleButton { Content = "Properties", Command = PropertiesPanelVisualState.TogglePropertiesCommand };
            open.SetBinding(ToggleButton.IsCheckedProperty, new Binding("PropertiesPanelVisualState.IsPanelOpen") { Mode = BindingMode.OneWay });
            view.Children.Add(open);

            var panel = ShownWhen(new StackPanel(), "PropertiesPanelVisualState.IsPanelOpen");
            var header = new TextBlock { FontWeight = FontWeights.Bold };
            header.SetBinding(TextBlock.TextProperty, "HeaderTitle.HeaderTitle");
            panel.Children.Add(ShownWhen(header, "TimelineSelectionState.MediaSelected"));
            panel.Children.Add(ShownWhen(new TextBlock { Text = "Nothing is selected." }, "TimelineSelectionState.NothingSelected"));
            foreach (var (content, path) in new[] { ("Edit all animations", "Panel.EditAllAnimationsButtonsAreVisible"),
                                                    ("Edit all animations of the effects", "Panel.EditAllAnimationsButtonIsVisibleForEffects"),
                                                    ("Edit all animations of the annotations", "Panel.EditAllAnimationsButtonIsVisibleForAnnotations") })
            {
                var editAll = new ToggleButton { Content = content };
                editAll.SetBinding(ToggleButton.IsCheckedProperty, new Binding("Panel.EditAllAnimations") { Mode = BindingMode.OneWay });
                editAll.SetBinding(ButtonBase.CommandProperty, "Panel.EditAllAnimationsToggledCommand");
                panel.Children.Add(ShownWhen(editAll, path));
            }
            panel.Children.Add(ShownWhen(new TextBlock { Text = "The selection holds an effect this panel cannot show." }, "Panel.ShowUnsupportedEffectProperties"));
            Tab(media, "TextTab").Children.Add(new ContentControl { Content = CalloutText });
            Tab(media, "PlaceholderTab").Children.Add(new PlaceholderMediaTab { DataContext = PlaceholderMedia });
            panel.Children.Add(ShownWhen(media, "TimelineSelectionState.MediaSelected"));

            // A selection of effects or behaviors without their media, a transition, a quiz or markers.
            var effects = ShownWhen(new StackPanel(), "TimelineSelectionState.ShowEffectsPanel");
            foreach (var templateSelector in new[] { "VisualEffectTemplateSelector", "AudioEffectTemplateSelector", "CursorEffectTemplateSelector" })
            {
                effects.Children.Add(EffectList("Panel.ListEffectsSelected", templateSelector));
            }
            // The other sections and the dynamic effects of the picked effect, as the visual tab shows them.
            foreach (var path in new[] { "VisualEffects.VisibleEffects", "VisualEffects.VisibleDynamicEffects" })
            {
                var sections = new ItemsControl();
                sections.SetBinding(ItemsControl.ItemsSourceProperty, path);
                effects.Children.Add(sections);
            }
            panel.Children.Add(effects);
            var behaviors = new ContentControl();
            behaviors.SetBinding(ContentControl.ContentProperty, "Panel.Behaviors");
            panel.Children.Add(ShownWhen(behaviors, "TimelineSelectionState.ShowBehaviorsPanel"));
            panel.Children.Add(ShownWhen(new ContentControl { Content = Transitions }, "TimelineSelectionState.TransitionSelected"));
            panel.Children.Add(ShownWhen(quiz, "TimelineSelectionState.AnyQuizSelected"));
            var markers = new ItemsControl();
            markers.SetBinding(ItemsControl.ItemsSourceProperty, "Panel.SelectedMarkers");
            panel.Children.Add(ShownWhen(markers, "TimelineSelectionState.MarkerSelected"));
            view.Children.Add(panel);

            // The editor selects the recording once the window shows, when the cursor images have loaded.
            view.Loaded += (s, e) => view.Dispatcher.BeginInvoke(new Action(SelectRecording), DispatcherPriority.ApplicationIdle);
            return view;
        }
    }
}
