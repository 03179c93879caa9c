using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.Effects;
using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;
using SystemWrapper.IO;
using WPFCommonFiles.LUTs;
using WPFPropertiesPanel.BackgroundRemoval;
using WPFPropertiesPanel.BlendMode;
using WPFPropertiesPanel.BlurRegion;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.FreezeRegion;
using WPFPropertiesPanel.LUTs;

namespace WPFPropertiesPanel.Example
{
    /// <summary>The effect modules: blend mode, blending range, blur and freeze regions, LUTs, background removal and
    /// dynamic effects.</summary>
    public partial class Host
    {
        public BackgroundRemovalViewModel BackgroundRemoval { get; private set; }
        public BlendModeViewModel BlendMode { get; private set; }
        public BlurRegionViewModel BlurRegion { get; private set; }
        public FreezeRegionViewModel FreezeRegion { get; private set; }
        public LUTViewModel LUT { get; private set; }
        public List<DynamicEffectViewModel> DynamicEffects { get; private set; }

        partial void CreateEffectModules()
        {
            var panel = Editor.PropertiesPanel;
            // The editor's defaults of the blend mode and of each blending range (the whole range, no channel).
            panel.Defaults[PropertyType.BlendMode] = (int)WPFCommonFiles.BlendMode.Modes.Over;
            foreach (var effect in new[] { "BlendModeEffect", "LutEffect", "Tonal", "Colorize", "ColorAdjustment" })
            {
                var parameters = WPFCommonFiles.Helpers.EffectHelper.GetBlendingRangeParameters(effect).ToList();
                panel.Defaults[parameters[0]] = (int)WPFCommonFiles.BlendingRange.Channel.Nothing;
                panel.Defaults[parameters[1]] = panel.Defaults[parameters[2]] = 0.0;
                panel.Defaults[parameters[3]] = panel.Defaults[parameters[4]] = 1.0;
            }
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
            var dynamicEffectFactory = new DynamicEffectViewModelFactory(panel, TimelineSelectionState, history, EffectModifier, ColorPickerState,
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
            DynamicEffects = panel.Effects.OfType<PropertiesEffectDef>().Select(dynamicEffectFactory.Create).ToList();
        }


        /// <summary>The LUT remover's dialog: asks for each of the user's LUT files whether to remove it.</summary>
        private static IEnumerable<LUTFileSource> ConfirmLutRemoval(IReadOnlyList<LUTFileSource> userFiles) =>
            userFiles.Where(f => MessageBox.Show("Remove " + f.DisplayName + "?", "LUT", MessageBoxButton.YesNo) == MessageBoxResult.Yes).ToList();

        partial void AddEffectModuleViews(Panel views)
        {
            views.Children.Add(new BackgroundRemovalView { DataContext = BackgroundRemoval });
            views.Children.Add(new BlendModeView { DataContext = BlendMode });
            views.Children.Add(new ContentControl { Content = BlurRegion });
            views.Children.Add(new FreezeRegionView { DataContext = FreezeRegion });
            views.Children.Add(new LUTView { DataContext = LUT });
            // The dynamic effects the selection holds.
            var dynamicEffects = new ItemsControl();
            dynamicEffects.SetBinding(ItemsControl.ItemsSourceProperty, "VisualEffects.VisibleDynamicEffects");
            views.Children.Add(dynamicEffects);
        }
    }
}
