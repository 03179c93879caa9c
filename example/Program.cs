using System;
using System.Windows;
using System.Windows.Controls;
using EditorHost;
using Prism.Events;
using WPFCommonFiles.Interfaces;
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
    public class Host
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
        }

        public Window CreateWindow()
        {
            var views = new StackPanel();
            return new Window { Title = "Properties", Width = 360, Height = 720, DataContext = this,
                                Content = new ScrollViewer { Content = views } };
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
