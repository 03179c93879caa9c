using System;
using System.Windows;
using System.Windows.Controls;
using EditorHost;
using InteropDependencies.PropertiesPanel;
using Prism.Events;
using Theming.Colors;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles.Dialogs;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.PropertiesPanelUI;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;

namespace WPFPropertiesPanel.Example
{
    /// <summary>
    /// Does the editor's part: creates the editor stand-in, creates the panel's classes with it as the editor
    /// would, and shows their views in one window.
    /// </summary>
    public partial class Host
    {
        public Editor Editor { get; } = new Editor();
        public IEventAggregator EventAggregator { get; } = new EventAggregator();
        public CalloutSelectionStateViewModel CalloutSelectionState { get; } = new CalloutSelectionStateViewModel();
        public TimelineSelectionState TimelineSelectionState { get; }
        public SelectedTabManager SelectedTabManager { get; }
        public GetPropertySetterProvider PropertySetterProvider { get; }
        public PropertyReverter PropertyReverter { get; }
        public EffectModifier EffectModifier { get; }
        public PresetableEffectViewModel PresetableEffect { get; }
        public PresetableAnnotationViewModel PresetableAnnotation { get; }
        public HeaderTitleViewModel HeaderTitle { get; } = new HeaderTitleViewModel();
        public TimelineLengthViewModel TimelineLength { get; }
        /// <summary>The panel's view model: the editor creates it first, then the rest, and hands it the rest.</summary>
        public PropertiesPanelViewModel Panel { get; }
        public Host()
        {
            var panel = Editor.PropertiesPanel;
            Panel = new PropertiesPanelViewModel(panel, Editor.ProgramInfo, Editor.UrlLauncher, Editor.Interop);
            TimelineSelectionState = new TimelineSelectionState(CalloutSelectionState, panel, EventAggregator);
            SelectedTabManager = new SelectedTabManager(TimelineSelectionState, new AvailableTabsState());
            // The panel's selection logic is joined first: the areas' set-up below already makes the editor raise UpdateUI.
            Panel.TimelineSelectionState = TimelineSelectionState;
            Panel.CalloutSelectionState = CalloutSelectionState;
            Panel.SelectedTabManager = SelectedTabManager;
            PropertySetterProvider = new GetPropertySetterProvider(Editor.EditAllAnimations);
            PropertyReverter = new PropertyReverter(panel, PropertySetterProvider);
            EffectModifier = new EffectModifier(panel);
            PresetableEffect = new PresetableEffectViewModel(panel, TimelineSelectionState, new ReusableDialogWrapper(),
                                                             new ApplicationMainWindowWrapper(), Editor.Analytics);
            PresetableAnnotation = new PresetableAnnotationViewModel(panel, TimelineSelectionState, Editor.Analytics);
            TimelineLength = new TimelineLengthViewModel(Editor.ProjectRates);

            ColorPickerState = Panel;
            ThemeColorPaletteFactory = new ThemeColorPaletteFactory();
            OpenFileDialog = new OpenFileDialogWrapper();
            CreateEffectModules();
            CreateVisualEffects();
            CreateDeviceFrames();
            CreateCursorEffects();
            CreateCursorPath();
            CreateAudio();
            CreateAnnotations();
            CreateBehaviors();
            CreateQuiz();
            CreateQuickProperties();
            JoinPanel();
            Editor.PropertiesPanel.UpdateUI += (sender, args) => OnUpdateUI(args);
        }

        public IColorPickerStateViewModel ColorPickerState { get; }
        public ThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public OpenFileDialogWrapper OpenFileDialog { get; }

        /// <summary>After the panel (which hands the editor's state to its sections), the host shows what the editor
        /// reports outside UpdateUI: the placeholder media and the quick properties.</summary>
        private void OnUpdateUI(UpdateUIEventArgs args)
        {
            UpdateDeviceFrames(args);
            UpdateQuickProperties(args);
        }

        // Each area of the panel creates its view models, adds their views and takes the editor's updates in its own
        // file (Host.<Area>.cs).
        partial void CreateEffectModules();
        partial void CreateVisualEffects();
        partial void CreateDeviceFrames();
        partial void CreateCursorEffects();
        partial void CreateCursorPath();
        partial void CreateAudio();
        partial void CreateAnnotations();
        partial void CreateBehaviors();
        partial void CreateQuiz();
        partial void CreateQuickProperties();
        partial void JoinPanel();
        partial void AddEffectModuleViews(Panel views);
        partial void AddVisualEffectViews(Panel views);
        partial void AddDeviceFrameViews(Panel views);
        partial void AddCursorPathViews(Panel views);
        partial void AddAudioViews(Panel views);
        partial void AddAnnotationViews(Panel views);
        partial void AddQuizViews(Panel views);
        partial void AddQuickPropertyViews(Panel views);
        partial void UpdateDeviceFrames(UpdateUIEventArgs args);
        partial void UpdateQuickProperties(UpdateUIEventArgs args);

        /// <summary>
        /// The window: the editor's selection chooser, then the panel: its header, the media tabs with each area's views
        /// where the tabs and template selectors put them, and the sections of a selection that is no media.
        /// </summary>
        public Window CreateWindow()
        {
            var media = new PropertiesPanelMedia { DataContext = Panel };
            AddEffectModuleViews(Tab(media, "VisualTab"));
            AddVisualEffectViews(Tab(media, "VisualTab"));
            AddDeviceFrameViews(Tab(media, "VisualTab"));
            AddAudioViews(Tab(media, "AudioTab"));
            AddAnnotationViews(Tab(media, "AnnotationTab"));
            AddCursorPathViews(Tab(media, "CursorTab"));
            var quiz = new StackPanel();
            AddQuizViews(quiz);
            AddQuickPropertyViews(Tab(media, "QuickPropertiesTab"));
            var window = new Window { Title = "Properties", Width = 380, Height = 760, DataContext = this,
                                      Content = new ScrollViewer { Content = PanelView(media, quiz) } };
            foreach (var templates in new[] { "Effects/EffectModuleTemplates.xaml", "Effects/VisualEffectTemplates.xaml", "PropertiesPanelUI/AudioAndTransitionTemplates.xaml",
                                              "Effects/CursorEffectTemplates.xaml", "CursorPath/CursorPathTemplates.xaml", "ViewModel/Annotations/AnnotationTemplates.xaml",
                                              "ViewModel/Behaviors/BehaviorTemplates.xaml", "PropertiesPanelUI/QuizTemplates.xaml", "PropertiesPanelUI/PanelTemplates.xaml" })
            {
                window.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri("pack://application:,,,/WPFPropertiesPanel;component/" + templates)
                });
            }
            return window;
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            application.Run(new Host().CreateWindow());
        }
    }
}
