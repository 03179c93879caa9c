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
        public AvailableTabsState AvailableTabsState { get; } = new AvailableTabsState();
        public SelectedTabManager SelectedTabManager { get; }
        public GetPropertySetterProvider PropertySetterProvider { get; }
        public PropertyReverter PropertyReverter { get; }
        public EffectModifier EffectModifier { get; }
        public PresetableEffectViewModel PresetableEffect { get; }
        public PresetableAnnotationViewModel PresetableAnnotation { get; }
        public PropertiesExpander PropertiesExpander { get; } = new PropertiesExpander();
        public HeaderTitleViewModel HeaderTitle { get; } = new HeaderTitleViewModel();
        public TimelineLengthViewModel TimelineLength { get; }
        public Host()
        {
            var panel = Editor.PropertiesPanel;
            TimelineSelectionState = new TimelineSelectionState(CalloutSelectionState, panel, EventAggregator);
            SelectedTabManager = new SelectedTabManager(TimelineSelectionState, AvailableTabsState);
            PropertySetterProvider = new GetPropertySetterProvider(Editor.EditAllAnimations);
            PropertyReverter = new PropertyReverter(panel, PropertySetterProvider);
            EffectModifier = new EffectModifier(panel);
            PresetableEffect = new PresetableEffectViewModel(panel, TimelineSelectionState, new ReusableDialogWrapper(),
                                                             new ApplicationMainWindowWrapper(), Editor.Analytics);
            PresetableAnnotation = new PresetableAnnotationViewModel(panel, TimelineSelectionState, Editor.Analytics);
            TimelineLength = new TimelineLengthViewModel(Editor.ProjectRates);

            ColorPickerState = new ColorPickerStateViewModel();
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
            Editor.PropertiesPanel.UpdateUI += (sender, args) => OnUpdateUI(args);
        }

        public ColorPickerStateViewModel ColorPickerState { get; }
        public ThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public OpenFileDialogWrapper OpenFileDialog { get; }

        /// <summary>Hands the editor's state to the view models, as the panel does on UpdateUI.</summary>
        private void OnUpdateUI(UpdateUIEventArgs args)
        {
            Editor.PropertiesPanel.UIUpdating = true;
            UpdateEffectModules(args);
            UpdateVisualEffects(args);
            UpdateDeviceFrames(args);
            UpdateCursorEffects(args);
            UpdateCursorPath(args);
            UpdateAudio(args);
            UpdateAnnotations(args);
            UpdateBehaviors(args);
            UpdateQuiz(args);
            UpdateQuickProperties(args);
            Editor.PropertiesPanel.UIUpdating = false;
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
        partial void AddEffectModuleViews(Panel views);
        partial void AddVisualEffectViews(Panel views);
        partial void AddDeviceFrameViews(Panel views);
        partial void AddCursorEffectViews(Panel views);
        partial void AddCursorPathViews(Panel views);
        partial void AddAudioViews(Panel views);
        partial void AddAnnotationViews(Panel views);
        partial void AddBehaviorViews(Panel views);
        partial void AddQuizViews(Panel views);
        partial void AddQuickPropertyViews(Panel views);
        partial void UpdateEffectModules(UpdateUIEventArgs args);
        partial void UpdateVisualEffects(UpdateUIEventArgs args);
        partial void UpdateDeviceFrames(UpdateUIEventArgs args);
        partial void UpdateCursorEffects(UpdateUIEventArgs args);
        partial void UpdateCursorPath(UpdateUIEventArgs args);
        partial void UpdateAudio(UpdateUIEventArgs args);
        partial void UpdateAnnotations(UpdateUIEventArgs args);
        partial void UpdateBehaviors(UpdateUIEventArgs args);
        partial void UpdateQuiz(UpdateUIEventArgs args);
        partial void UpdateQuickProperties(UpdateUIEventArgs args);

        public Window CreateWindow()
        {
            var views = new StackPanel();
            AddEffectModuleViews(views);
            AddVisualEffectViews(views);
            AddDeviceFrameViews(views);
            AddCursorEffectViews(views);
            AddCursorPathViews(views);
            AddAudioViews(views);
            AddAnnotationViews(views);
            AddBehaviorViews(views);
            AddQuizViews(views);
            AddQuickPropertyViews(views);
            var window = new Window { Title = "Properties", Width = 360, Height = 720, DataContext = this,
                                      Content = new ScrollViewer { Content = views } };
            foreach (var templates in new[] { "Effects/EffectModuleTemplates.xaml", "Effects/VisualEffectTemplates.xaml", "PropertiesPanelUI/AudioAndTransitionTemplates.xaml" })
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
