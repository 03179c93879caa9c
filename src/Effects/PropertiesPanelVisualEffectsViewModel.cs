/*
 * Fans the editor's state out to the visual effect sections. Each Update method takes one kind of
 * data from an editor update (values by type, indeterminate and revertable lists, ease-in/out,
 * hotspot, bypass state) and hands it to the sections that take it, while UpdateVisibleEffects
 * chooses which sections appear. The section view models are passed in and held for the object's
 * whole life, so the same instances receive every update and back the views. Each blending range
 * is filled in two passes: the int values carry its channel and the double values its brightness
 * pointers, both keyed by the parameter list EffectHelper returns for a model name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonControls;
using WPFPropertiesPanel.BackgroundRemoval;
using WPFPropertiesPanel.BlendMode;
using WPFPropertiesPanel.BlurRegion;
using WPFPropertiesPanel.FreezeRegion;
using WPFPropertiesPanel.LUTs;
using WPFPropertiesPanel.ViewModel.VisualEffects;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// The visual part of the panel: the visual effects (with clip speed and the hotspot), the effect modules and the
    /// dynamic effects, each shown while its effect is in the selection. The panel hands it the editor's state on each UpdateUI.
    /// </summary>
    public class PropertiesPanelVisualEffectsViewModel : IPropertiesPanelVisualEffectsViewModel
    {
        public PropertiesPanelVisualEffectsViewModel(BorderViewModel border, ChromaKeyViewModel chromaKey, ClipSpeedViewModel clipSpeed, ColorAdjustmentViewModel colorAdjustment,
                                                     ColorTintViewModel colorTint, ColorizeViewModel colorize, DropShadowViewModel dropShadow,
                                                     GlowViewModel glow, HotspotViewModel hotspot, MediaMatteViewModel mediaMatte,
                                                     MotionBlurViewModel motionBlur, OutlineEdgesViewModel outlineEdges,
                                                     RoundedCornersViewModel roundedCorners, SpotlightViewModel spotlight,
                                                     BackgroundRemovalViewModel backgroundRemoval, BlendModeViewModel blendMode,
                                                     BlurRegionViewModel blurRegion, FreezeRegionViewModel freezeRegion, LUTViewModel lut,
                                                     IEnumerable<DynamicEffectViewModel> dynamicEffects)
        {
            Border = border;
            ChromaKey = chromaKey;
            ClipSpeed = clipSpeed;
            ColorAdjustment = colorAdjustment;
            ColorTint = colorTint;
            Colorize = colorize;
            DropShadow = dropShadow;
            Glow = glow;
            Hotspot = hotspot;
            MediaMatte = mediaMatte;
            MotionBlur = motionBlur;
            OutlineEdges = outlineEdges;
            RoundedCorners = roundedCorners;
            Spotlight = spotlight;
            BackgroundRemoval = backgroundRemoval;
            BlendMode = blendMode;
            BlurRegion = blurRegion;
            FreezeRegion = freezeRegion;
            LUT = lut;
            // Copied into a list once, so a lazy sequence from the caller is not run again, and
            // every lookup by model name below sees the same view model instances.
            DynamicEffects = dynamicEffects.ToList();
        }

        public BorderViewModel Border { get; }
        public ChromaKeyViewModel ChromaKey { get; }
        public ClipSpeedViewModel ClipSpeed { get; }
        public ColorAdjustmentViewModel ColorAdjustment { get; }
        public ColorTintViewModel ColorTint { get; }
        public ColorizeViewModel Colorize { get; }
        public DropShadowViewModel DropShadow { get; }
        public GlowViewModel Glow { get; }
        public HotspotViewModel Hotspot { get; }
        public MediaMatteViewModel MediaMatte { get; }
        public MotionBlurViewModel MotionBlur { get; }
        public OutlineEdgesViewModel OutlineEdges { get; }
        public RoundedCornersViewModel RoundedCorners { get; }
        public SpotlightViewModel Spotlight { get; }
        public BackgroundRemovalViewModel BackgroundRemoval { get; }
        public BlendModeViewModel BlendMode { get; }
        public BlurRegionViewModel BlurRegion { get; }
        public FreezeRegionViewModel FreezeRegion { get; }
        public LUTViewModel LUT { get; }
        public List<DynamicEffectViewModel> DynamicEffects { get; }
        /// <summary>The dynamic effects the selection holds; the visual tab shows these.</summary>
        public ObservableCollection<DynamicEffectViewModel> VisibleDynamicEffects { get; } = new ObservableCollection<DynamicEffectViewModel>();

        /// <summary>The sections the visual tab shows itself (VisualEffectTemplateSelector shows the others), while their effect is in the selection.</summary>
        public ObservableCollection<object> VisibleEffects { get; } = new ObservableCollection<object>();

        public void UpdateVisibleEffects(IEnumerable<PropertiesEffectDef> effectsInSelection)
        {
            // Model names are collected once. Sections are matched by ModelName, not by comparing
            // the EffectDef objects themselves.
            var modelNames = effectsInSelection.Select(e => e.ModelName).ToList();
            // The array order is the display order in VisibleEffects. Example: a selection
            // reported as LUT then Glow gives [Glow, LUT], because Glow comes first here whatever
            // order the editor uses.
            var sections = new (EffectDef Effect, object Section)[]
            {
                (ClipSpeed.EffectDef, ClipSpeed), (ColorTint.EffectDef, ColorTint), (Glow.EffectDef, Glow), (MediaMatte.EffectDef, MediaMatte),
                (MotionBlur.EffectDef, MotionBlur), (OutlineEdges.EffectDef, OutlineEdges), (RoundedCorners.EffectDef, RoundedCorners),
                (Spotlight.EffectDef, Spotlight), (BackgroundRemoval.EffectDef, BackgroundRemoval), (BlendMode.EffectDef, BlendMode),
                (BlurRegion.EffectDef, BlurRegion), (FreezeRegion.EffectDef, FreezeRegion), (LUT.EffectDef, LUT)
            };
            // Both lists go through Show, so an update whose visible set is unchanged leaves them
            // untouched.
            Show(VisibleEffects, sections.Where(s => modelNames.Contains(s.Effect.ModelName)).Select(s => s.Section));
            Show(VisibleDynamicEffects, DynamicEffects.Where(d => modelNames.Contains(d.EffectDef.ModelName)));
        }

        /// <summary>Shows these items; the list is kept while they stay, so their views (and a slider being dragged) stay too.</summary>
        private static void Show<T>(ObservableCollection<T> shown, IEnumerable<T> present)
        {
            var items = present.ToList();
            // Items are compared with default equality, one by one and in order, so a change of
            // order alone still rebuilds the list. Example: shown [Glow, LUT] with present [Glow,
            // LUT] does nothing, while present [ClipSpeed, Glow, LUT] clears and re-adds all
            // three.
            if (!shown.SequenceEqual(items))
            {
                // Clear followed by Add raises a reset and then one add notice per item, so the
                // views are rebuilt only on this path.
                shown.Clear();
                foreach (var item in items)
                {
                    shown.Add(item);
                }
            }
        }

        public void UpdateDynamicEffectProperties(IEnumerable<PropertiesEffectDef> effectsInSelection)
        {
            foreach (var effect in effectsInSelection)
            {
                // An effect with no matching dynamic view model gives null and is skipped by the
                // null-conditional calls. If two dynamic effects share a model name, only the
                // first is updated.
                var dynamicEffect = DynamicEffects.FirstOrDefault(d => d.EffectDef.ModelName == effect.ModelName);
                dynamicEffect?.UpdateProperties(effect.Properties);
                // Easing data is handed over only when the editor sent some; the properties are
                // handed over in every case.
                if (effect.EasingData != null)
                {
                    dynamicEffect?.UpdateEasingData(effect.EasingData);
                }
            }
        }

        public void UpdateBlendingRangePreset()
        {
            // Only these five sections take part: the ones whose blending ranges are also filled
            // in below.
            BlendMode.UpdateBlendingRangePreset();
            ColorAdjustment.UpdateBlendingRangePreset();
            ColorTint.UpdateBlendingRangePreset();
            Colorize.UpdateBlendingRangePreset();
            LUT.UpdateBlendingRangePreset();
        }

        public void UpdateBypassableEffects()
        {
            // The seventeen fixed sections plus every dynamic effect. ClipSpeed and Hotspot have
            // no bypass switch in this list.
            var bypassables = new[] { Border.BypassableEffectViewModel, ChromaKey.BypassableEffectViewModel, ColorAdjustment.BypassableEffectViewModel,
                                      ColorTint.BypassableEffectViewModel, Colorize.BypassableEffectViewModel, DropShadow.BypassableEffectViewModel,
                                      Glow.BypassableEffectViewModel, MediaMatte.BypassableEffectViewModel, MotionBlur.BypassableEffectViewModel,
                                      OutlineEdges.BypassableEffectViewModel, RoundedCorners.BypassableEffectViewModel, Spotlight.BypassableEffectViewModel,
                                      BackgroundRemoval.BypassableEffectViewModel, BlendMode.BypassableEffectViewModel, BlurRegion.BypassableEffectViewModel,
                                      FreezeRegion.BypassableEffectViewModel, LUT.BypassableEffectViewModel }
                .Concat(DynamicEffects.Select(d => d.BypassableEffectViewModel));
            foreach (var bypassable in bypassables)
            {
                // Each one reads its state back from the editor with IsEffectBypassed, so a bypass
                // flipped through a switch only shows after this runs.
                bypassable.UpdateIsBypassed();
            }
        }

        /// <summary>Hands each visual effect and effect module the values the editor holds, and each blending range its pointers.</summary>
        public void UpdateDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            Border.UpdateBorderDoubleProperties(doubleProps);
            ChromaKey.UpdateChromaKeyDoubleProperties(doubleProps);
            ColorAdjustment.UpdateColorAdjustmentDoubleProperties(doubleProps);
            ColorTint.UpdateColorTintDoubleProperties(doubleProps);
            Colorize.UpdateColorizeDoubleProperties(doubleProps);
            DropShadow.UpdateDropShadowDoubleProperties(doubleProps);
            Glow.UpdateGlowDoubleProperties(doubleProps);
            MediaMatte.UpdateDoubleProperties(doubleProps);
            MotionBlur.UpdateDoubleProperties(doubleProps);
            OutlineEdges.UpdateDoubleProperties(doubleProps);
            RoundedCorners.UpdateRoundedCornersDoubleProperties(doubleProps);
            Spotlight.UpdateDoubleProperties(doubleProps);
            BlendMode.UpdateDoubleProperties(doubleProps);
            BlurRegion.UpdateDoubleProperties(doubleProps);
            FreezeRegion.UpdateDoubleProperties(doubleProps);
            LUT.UpdateDoubleProperties(doubleProps);
            // Blending ranges are handled last, after every section's own double values. Each
            // string is the model name EffectHelper uses to look up that effect's parameter list.
            UpdateBlendingRange("BlendModeEffect", doubleProps, BlendMode.UpdateBlendingRangeBrightnessParameters);
            UpdateBlendingRange("LutEffect", doubleProps, LUT.UpdateBlendingRangeBrightnessParameters);
            UpdateBlendingRange("Tonal", doubleProps, ColorTint.UpdateBlendingRangeBrightnessParameters);
            UpdateBlendingRange("Colorize", doubleProps, Colorize.UpdateBlendingRangeBrightnessParameters);
            UpdateBlendingRange("ColorAdjustment", doubleProps, ColorAdjustment.UpdateBlendingRangeBrightnessParameters);
        }

        private static void UpdateBlendingRange(string effectModelName, IReadOnlyDictionary<PropertyType, double> doubleProps,
                                                System.Action<PropertyType, double> updateBrightness)
        {
            // The first parameter of the list is the one UpdateBlendingRangeChannel reads as the
            // int channel, so it is skipped here. The rest are brightness pointers, and only those
            // present in this update are passed on. Example: with parameters [channel, p1, p2, p3,
            // p4] and only p2 in doubleProps, updateBrightness is called once, for p2.
            foreach (var brightness in WPFCommonFiles.Helpers.EffectHelper.GetBlendingRangeParameters(effectModelName).Skip(1).Where(doubleProps.ContainsKey))
            {
                updateBrightness(brightness, doubleProps[brightness]);
            }
        }

        /// <summary>Hands the modes, shapes and on/off values the editor holds, and each blending range its channel.</summary>
        public void UpdateIntProperties(IReadOnlyDictionary<PropertyType, int> intProps)
        {
            // Only these four sections take int values directly; LUT gets only its blending range
            // channel, below.
            BlendMode.UpdateIntProperties(intProps);
            MediaMatte.UpdateIntProperties(intProps);
            BlurRegion.UpdateIntProperties(intProps);
            FreezeRegion.UpdateIntProperties(intProps);
            UpdateBlendingRangeChannel("BlendModeEffect", intProps, BlendMode.UpdateBlendingRangeChannelParameters);
            UpdateBlendingRangeChannel("LutEffect", intProps, LUT.UpdateBlendingRangeChannelParameters);
            UpdateBlendingRangeChannel("Tonal", intProps, ColorTint.UpdateBlendingRangeChannelParameters);
            UpdateBlendingRangeChannel("Colorize", intProps, Colorize.UpdateBlendingRangeChannelParameters);
            UpdateBlendingRangeChannel("ColorAdjustment", intProps, ColorAdjustment.UpdateBlendingRangeChannelParameters);
        }

        private static void UpdateBlendingRangeChannel(string effectModelName, IReadOnlyDictionary<PropertyType, int> intProps, System.Action<int> updateChannel)
        {
            // Only the first parameter of the list is looked at. If the update has no value for
            // it, the channel is left as it was.
            if (intProps.TryGetValue(WPFCommonFiles.Helpers.EffectHelper.GetBlendingRangeParameters(effectModelName).First(), out var channel))
            {
                updateChannel(channel);
            }
        }

        public void UpdateStringProperties(IReadOnlyDictionary<PropertyType, string> stringProps)
        {
            // The LUT file name is the only string value used. A missing key or a null value means
            // the LUT section is not called.
            if (stringProps.TryGetValue(PropertyType.LutFileName, out var lutFileName) && lutFileName != null)
            {
                LUT.UpdateFileSource(lutFileName);
            }
        }

        /// <summary>
        /// Effect events are reduced to their int values and take the same path as
        /// UpdateIntProperties.
        /// </summary>
        public void UpdateEffectProperties(VisualEffectEventArgs args) => UpdateIntProperties(args.IntProperties);

        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            // Ease-in/out values go to these eleven sections only; the other sections get nothing
            // from this method.
            ColorAdjustment.UpdateColorAdjustmentEaseInOutProperties(args);
            ColorTint.UpdateEaseInOutProperties(args);
            Colorize.UpdateColorizeEaseInOutProperties(args);
            DropShadow.UpdateDropShadowEaseInOutProperties(args);
            Glow.UpdateGlowEaseInOutProperties(args);
            MediaMatte.UpdateEaseInOutProperties(args);
            OutlineEdges.UpdateEaseInOutProperties(args);
            Spotlight.UpdateEaseInOutProperties(args);
            BlendMode.UpdateEaseInOutProperties(args);
            BlurRegion.UpdateEaseInOutProperties(args);
            FreezeRegion.UpdateEaseInOutProperties(args);
        }

        /// <summary>
        /// A colour swatch is shown only when none of the R, G or B components differ across the
        /// selection.
        /// </summary>
        public void UpdateIndeterminateProperties(List<PropertyType> indeterminateProperties)
        {
            //Chroma Key
            ChromaKey.ShowChromaKeyColorSwatch = !indeterminateProperties.Contains(PropertyType.ChromaKeyUniformColorRed) &&
                !indeterminateProperties.Contains(PropertyType.ChromaKeyUniformColorGreen) &&
                !indeterminateProperties.Contains(PropertyType.ChromaKeyUniformColorBlue);

            //Drop Shadow
            DropShadow.ShowDropShadowColorSwatch = !indeterminateProperties.Contains(PropertyType.DropShadowColorRed) &&
                !indeterminateProperties.Contains(PropertyType.DropShadowColorGreen) &&
                !indeterminateProperties.Contains(PropertyType.DropShadowColorBlue);

            // Border
            Border.ShowBorderColorSwatch = !indeterminateProperties.Contains(PropertyType.BorderColorR) &&
                    !indeterminateProperties.Contains(PropertyType.BorderColorG) &&
                    !indeterminateProperties.Contains(PropertyType.BorderColorB);

            //Colorize
            Colorize.ShowColorizeColorSwatch = !indeterminateProperties.Contains(PropertyType.ColorizeR) &&
                !indeterminateProperties.Contains(PropertyType.ColorizeG) &&
                !indeterminateProperties.Contains(PropertyType.ColorizeB);

            // An indeterminate angle sets the quick angle to Direction.Unknown and hides it. When
            // the angle is no longer indeterminate, this method changes neither value.
            if (indeterminateProperties.Contains(PropertyType.DropShadowAngle))
            {
                DropShadow.QuickDropShadowAngle = Direction.Unknown;
                DropShadow.ShowQuickDropShadowAngle = false;

            }

            // These sections get the full list and handle their own indeterminate properties
            // beyond the swatches set above.
            ColorAdjustment.UpdateIndeterminateProperties(indeterminateProperties);
            ColorTint.UpdateIndeterminateProperties(indeterminateProperties);
            Colorize.UpdateIndeterminateProperties(indeterminateProperties);
            MediaMatte.UpdateIndeterminateProperties(indeterminateProperties);
            BlendMode.UpdateIndeterminateProperties(indeterminateProperties);
            BlurRegion.UpdateIndeterminateProperties(indeterminateProperties);
            FreezeRegion.UpdateIndeterminateProperties(indeterminateProperties);
            LUT.UpdateIndeterminateProperties(indeterminateProperties);
        }

        public void UpdateHotspotProperties(UpdateUIEventArgs args)
        {
            // Markers and hotspot data are each optional. An update carrying only one of them
            // leaves the other part of Hotspot untouched by this call.
            if (args.MarkersArgs != null)
            {
                Hotspot.UpdateMarkerProperties(args.MarkersArgs);
            }
            if (args.HotspotArgs != null)
            {
                Hotspot.UpdateHotspotProperties(args.HotspotArgs);
            }
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // The same sequence goes to all sixteen sections here (ClipSpeed, Hotspot and
            // BackgroundRemoval are not called), so a lazy sequence is enumerated again by each
            // call that reads it.
            Border.UpdateBorderRevertableProperties(revertableProperties);
            ChromaKey.UpdateChromaKeyRevertableProperties(revertableProperties);
            ColorAdjustment.UpdateColorAdjustmentRevertableProperties(revertableProperties);
            ColorTint.UpdateColorTintRevertableProperties(revertableProperties);
            Colorize.UpdateColorizeRevertableProperties(revertableProperties);
            DropShadow.UpdateDropShadowRevertableProperties(revertableProperties);
            Glow.UpdateGlowRevertableProperties(revertableProperties);
            MediaMatte.UpdateRevertableProperties(revertableProperties);
            MotionBlur.UpdateRevertableProperties(revertableProperties);
            OutlineEdges.UpdateRevertableProperties(revertableProperties);
            RoundedCorners.UpdateRoundedCornersRevertableProperties(revertableProperties);
            Spotlight.UpdateRevertableProperties(revertableProperties);
            BlendMode.UpdateRevertableProperties(revertableProperties);
            BlurRegion.UpdateRevertableProperties(revertableProperties);
            FreezeRegion.UpdateRevertableProperties(revertableProperties);
            LUT.UpdateRevertableProperties(revertableProperties);
        }
    }
}
