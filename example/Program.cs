using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EditorHost;
using InteropDependencies.Effects;
using InteropDependencies.Model;
using Prism.Events;
using SystemWrapper.IO;
using Theming.Colors;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.LUTs;
using WPFPropertiesPanel.BackgroundRemoval;
using WPFPropertiesPanel.BlendMode;
using WPFPropertiesPanel.BlurRegion;
using WPFPropertiesPanel.FreezeRegion;
using WPFPropertiesPanel.LUTs;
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
        public ColorPickerStateViewModel ColorPickerState { get; } = new ColorPickerStateViewModel();
        public ThemeColorPaletteFactory ThemeColorPaletteFactory { get; } = new ThemeColorPaletteFactory();
        public OpenFileDialogWrapper OpenFileDialog { get; } = new OpenFileDialogWrapper();
        public BackgroundRemovalViewModel BackgroundRemoval { get; }
        public BlendModeViewModel BlendMode { get; }
        public BlurRegionViewModel BlurRegion { get; }
        public FreezeRegionViewModel FreezeRegion { get; }
        public LUTViewModel LUT { get; }
        public DynamicEffectViewModelFactory DynamicEffectFactory { get; }
        public List<DynamicEffectViewModel> DynamicEffects { get; }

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

            // Effect modules.
            var history = Editor.HistoryFreezer;
            BackgroundRemoval = new BackgroundRemovalViewModel(EffectModifier, TimelineSelectionState, panel);
            BlendMode = new BlendModeViewModel(EffectModifier, TimelineSelectionState, PresetableEffect, history, Editor.ProgramInfo, panel, PropertySetterProvider);
            BlurRegion = new BlurRegionViewModel(EffectModifier, TimelineSelectionState, history, PresetableEffect, ColorPickerState,
                                                 ThemeColorPaletteFactory, PropertyReverter, panel, PropertySetterProvider);
            FreezeRegion = new FreezeRegionViewModel(EffectModifier, TimelineSelectionState, history, PresetableEffect, ColorPickerState,
                                                     ThemeColorPaletteFactory, PropertyReverter, panel, PropertySetterProvider);
            var lutFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WPFPropertiesPanel.Example", "LUTs");
            var lutPopulator = new LUTFileSourcePopulator(new DirectoryWrap(), Path.Combine(AppContext.BaseDirectory, "LUTs"), lutFolder);
            LUT = new LUTViewModel(EffectModifier, TimelineSelectionState, PresetableEffect, history, Editor.ProgramInfo, panel, PropertySetterProvider,
                                   lutPopulator, new LUTFileImporter(new FileWrap(), new DirectoryWrap(), OpenFileDialog, EventAggregator, lutFolder),
                                   EventAggregator, new LUTFileRemover(new FileWrap(), lutPopulator, ConfirmLutRemoval));
            DynamicEffectFactory = new DynamicEffectViewModelFactory(panel, TimelineSelectionState, history, EffectModifier, ColorPickerState,
                                                                     PropertySetterProvider, PresetableEffect, ThemeColorPaletteFactory);
            panel.Effects.Add(new PropertiesEffectDef
            {
                ModelName = "Blinds", Category = "categoryVisualEffects",
                Properties =
                {
                    new DynamicProperty { Name = "NumBlinds", DefaultValue = 8.0, Value = 8.0, MinValue = 1.0, MaxValue = 40.0 },
                    new DynamicProperty { Name = "Angle", DefaultValue = 0.0, Value = 0.0, UserInterfaceType = ParameterUserInterfaceType.Directional },
                    new DynamicProperty { Name = "Shadow", DefaultValue = true, Value = true }
                }
            });
            DynamicEffects = panel.Effects.OfType<PropertiesEffectDef>().Select(DynamicEffectFactory.Create).ToList();
            panel.UpdateUI += (s, e) => UpdateBypassableEffects();
        }

        private void UpdateBypassableEffects()
        {
            var bypassables = new[] { BackgroundRemoval.BypassableEffectViewModel, BlendMode.BypassableEffectViewModel, BlurRegion.BypassableEffectViewModel,
                                      FreezeRegion.BypassableEffectViewModel, LUT.BypassableEffectViewModel }
                .Concat(DynamicEffects.Select(d => d.BypassableEffectViewModel));
            foreach (var bypassable in bypassables)
            {
                bypassable.UpdateIsBypassed();
            }
        }

        /// <summary>The LUT remover's dialog: asks for each of the user's LUT files whether to remove it.</summary>
        private static IEnumerable<LUTFileSource> ConfirmLutRemoval(IReadOnlyList<LUTFileSource> userFiles) =>
            userFiles.Where(f => MessageBox.Show("Remove " + f.DisplayName + "?", "LUT", MessageBoxButton.YesNo) == MessageBoxResult.Yes).ToList();

        public Window CreateWindow()
        {
            var views = new StackPanel();
            views.Children.Add(new BackgroundRemovalView { DataContext = BackgroundRemoval });
            views.Children.Add(new BlendModeView { DataContext = BlendMode });
            views.Children.Add(new ContentControl { Content = BlurRegion });
            views.Children.Add(new FreezeRegionView { DataContext = FreezeRegion });
            views.Children.Add(new LUTView { DataContext = LUT });
            foreach (var dynamicEffect in DynamicEffects)
            {
                views.Children.Add(new ContentControl { Content = dynamicEffect });
            }
            var window = new Window { Title = "Properties", Width = 360, Height = 720, DataContext = this,
                                      Content = new ScrollViewer { Content = views } };
            window.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/WPFPropertiesPanel;component/Effects/EffectModuleTemplates.xaml")
            });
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
