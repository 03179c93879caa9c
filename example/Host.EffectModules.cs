/*
 * Puts the selected clip's effect modules on the editor panel and builds their view models.
 * CreateEffectModules adds each effect with its own values, passing blend mode and LUT through
 * BlendingRange so that five blending-range pairs follow their own values. It then constructs the
 * module view models on the same panel and history. It also defines a Blinds dynamic effect, adds
 * it to panel.Effects and turns it into a DynamicEffectViewModel through the factory. LUT files
 * come from a built-in folder beside the program and from a per-user folder.
 */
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
using WPFCommonFiles.Effects;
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
        /// <summary>
        /// Holds one entry, created from the Blinds definition in CreateEffectModules.
        /// </summary>
        public List<DynamicEffectViewModel> DynamicEffects { get; private set; }

        partial void CreateEffectModules()
        {
            var panel = Editor.PropertiesPanel;
            // The selected clip's effect modules with the clip's own value of each of their properties; each blending range
            // covers the whole range on no channel.
            panel.AddEffect(EffectCollections.BackgroundRemovalDef);
            // Enum values go in as ints; BlendingRange appends the blending-range pairs for the
            // "BlendModeEffect" model after these three own values.
            panel.AddEffect(EffectCollections.BlendModeDef, BlendingRange("BlendModeEffect", (PropertyType.BlendMode, (int)WPFCommonFiles.BlendMode.Modes.Over),
                            (PropertyType.Invert, 0), (PropertyType.Intensity, 1.0)));
            // Blur region: oval, not inverted, opaque black target colour, strength 0.5, feather
            // 0.1, and a 200 by 100 region at position 0, 0.
            panel.AddEffect(EffectCollections.BlurRegionDef, (PropertyType.BlurRegionShape, (int)WPFPropertiesPanel.BlurRegion.Shapes.Oval), (PropertyType.BlurRegionInvertRegion, 0),
                            (PropertyType.BlurRegionTargetColorR, 0.0), (PropertyType.BlurRegionTargetColorG, 0.0), (PropertyType.BlurRegionTargetColorB, 0.0),
                            (PropertyType.BlurRegionTargetColorA, 1.0), (PropertyType.BlurRegionBlurStrength, 0.5), (PropertyType.BlurRegionFeather, 0.1),
                            (PropertyType.BlurRegionShapeRotationAngle, 0.0), (PropertyType.BlurRegionWidth, 200.0), (PropertyType.BlurRegionHeight, 100.0),
                            (PropertyType.BlurRegionPositionX, 0.0), (PropertyType.BlurRegionPositionY, 0.0), (PropertyType.BlurRegionCornerRadius, 0.0));
            // Freeze region: a rectangle shape stored as an int, not inverted, full opacity, and
            // no rotation, radius or blend.
            panel.AddEffect(EffectCollections.FreezeRegionDef, (PropertyType.FreezeRegionIntRect, (int)WPFPropertiesPanel.FreezeRegion.Shapes.Rectangle),
                            (PropertyType.FreezeRegionIntInvert, 0), (PropertyType.FreezeRegionIntFreezeEndFrame, 0), (PropertyType.FreezeRegionDoubleOpacity, 1.0),
                            (PropertyType.FreezeRegionDoubleRotation, 0.0), (PropertyType.FreezeRegionDoubleRectRadius, 0.0), (PropertyType.FreezeRegionDoubleBlend, 0.0));
            // Built-in LUTs live in a LUTs folder under AppContext.BaseDirectory; the same path
            // goes to the populator below.
            var builtInLuts = Path.Combine(AppContext.BaseDirectory, "LUTs");
            // The clip's LUT is Neutral.cube from that folder at full intensity, with the
            // "LutEffect" blending range appended.
            panel.AddEffect(EffectCollections.ColorLUTDef, BlendingRange("LutEffect", (PropertyType.LutFileName, Path.Combine(builtInLuts, "Neutral.cube")),
                            (PropertyType.LutIntensity, 1.0)));
            var history = Editor.HistoryFreezer;
            // BackgroundRemoval takes only the modifier, selection and panel, matching the bare
            // AddEffect above that gave it no own values.
            BackgroundRemoval = new BackgroundRemovalViewModel(EffectModifier, TimelineSelectionState, panel);
            BlendMode = new BlendModeViewModel(EffectModifier, TimelineSelectionState, PresetableEffect, history, Editor.ProgramInfo, panel, PropertySetterProvider);
            BlurRegion = new BlurRegionViewModel(EffectModifier, TimelineSelectionState, history, PresetableEffect, ColorPickerState,
                                                 ThemeColorPaletteFactory, PropertyReverter, panel, PropertySetterProvider);
            FreezeRegion = new FreezeRegionViewModel(EffectModifier, TimelineSelectionState, history, PresetableEffect, ColorPickerState,
                                                     ThemeColorPaletteFactory, PropertyReverter, panel, PropertySetterProvider);
            // User LUTs go under the local application data folder, in
            // WPFPropertiesPanel.Example\LUTs; the populator and the importer share this path.
            var lutFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WPFPropertiesPanel.Example", "LUTs");
            var lutPopulator = new LUTFileSourcePopulator(new DirectoryWrap(), builtInLuts, lutFolder);
            // The remover gets the same populator instance as the view model, and
            // ConfirmLutRemoval as the callback that picks which user files to remove.
            LUT = new LUTViewModel(EffectModifier, TimelineSelectionState, PresetableEffect, history, Editor.ProgramInfo, panel, PropertySetterProvider,
                                   lutPopulator, new LUTFileImporter(new FileWrap(), new DirectoryWrap(), OpenFileDialog, EventAggregator, lutFolder),
                                   EventAggregator, new LUTFileRemover(new FileWrap(), lutPopulator, ConfirmLutRemoval));
            var dynamicEffectFactory = new DynamicEffectViewModelFactory(panel, TimelineSelectionState, history, EffectModifier, ColorPickerState,
                                                                         PropertySetterProvider, PresetableEffect, ThemeColorPaletteFactory);
            // Blinds has three properties: NumBlinds, 8 within 1 to 40; Angle, 0 with a
            // directional control; and Shadow, a bool set to true.
            var blinds = new PropertiesEffectDef
            {
                ModelName = "Blinds", Category = "categoryVisualEffects",
                Properties =
                {
                    new DynamicProperty { Name = "NumBlinds", DefaultValue = 8.0, Value = 8.0, MinValue = 1.0, MaxValue = 40.0 },
                    new DynamicProperty { Name = "Angle", DefaultValue = 0.0, Value = 0.0, UserInterfaceType = ParameterUserInterfaceType.Directional },
                    new DynamicProperty { Name = "Shadow", DefaultValue = true, Value = true }
                }
            };
            // Added to panel.Effects before the factory creates its view model from the same
            // definition object.
            panel.Effects.Add(blinds);
            DynamicEffects = new List<DynamicEffectViewModel> { dynamicEffectFactory.Create(blinds) };
        }


        /// <summary>An effect's own values with those of its blending range: the whole range, on no channel.</summary>
        private static (PropertyType, object)[] BlendingRange(string effectModelName, params (PropertyType, object)[] ownValues)
        {
            // ToList allows the indexing below, which reads items 0 to 4, so the helper must
            // return at least five parameters for the model name.
            var range = WPFCommonFiles.Helpers.EffectHelper.GetBlendingRangeParameters(effectModelName).ToList();
            // Own values come first, then the range pairs. For example, the LUT's two own values
            // plus these five give seven pairs, with range[0] set to Channel.Nothing as an int,
            // range[1] and range[2] to 0.0, and range[3] and range[4] to 1.0.
            return ownValues.Concat(new (PropertyType, object)[] { (range[0], (int)WPFCommonFiles.BlendingRange.Channel.Nothing), (range[1], 0.0), (range[2], 0.0),
                                                                  (range[3], 1.0), (range[4], 1.0) }).ToArray();
        }

        /// <summary>The LUT remover's dialog: asks for each of the user's LUT files whether to remove it.</summary>
        private static IEnumerable<LUTFileSource> ConfirmLutRemoval(IReadOnlyList<LUTFileSource> userFiles) =>
            userFiles.Where(f => MessageBox.Show("Remove " + f.DisplayName + "?", "LUT", MessageBoxButton.YesNo) == MessageBoxResult.Yes).ToList();

        partial void AddEffectModuleViews(Panel views)
        {
            // The dynamic effects the selection holds; the other effect modules are among the visual tab's sections.
            var dynamicEffects = new ItemsControl();
            // The binding names only a path, so it resolves against the DataContext the
            // ItemsControl inherits after it joins views.
            dynamicEffects.SetBinding(ItemsControl.ItemsSourceProperty, "VisualEffects.VisibleDynamicEffects");
            views.Children.Add(dynamicEffects);
        }
    }
}
