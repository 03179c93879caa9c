/*
 * Groups property types into the lists the panel handles together: colour channels for fill,
 * border and the tint tones, and the full property set of each effect. The public members are
 * expression-bodied, so each read builds a new list that callers may change without affecting
 * later reads. The two private lists are built once and shared. EffectTypeToEffectProperties maps
 * an effect model name to the properties that make up that effect, and
 * PropertyReverter.RevertEffect looks effects up there.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Helpers;

namespace WPFPropertiesPanel
{
    public static class PropertyComponentsProvider
    {
        /// <summary>
        /// Four channel types in the order Reg, Green, Blue, Alpha; the border list below keeps the
        /// same order.
        /// </summary>
        public static List<PropertyType> FillColorPropertyTypes => new List<PropertyType>
        {
            PropertyType.PropFillColorReg,
            PropertyType.PropFillColorGreen,
            PropertyType.PropFillColorBlue,
            PropertyType.PropFillColorAlpha
        };
        public static List<PropertyType> BorderColorPropertyTypes => new List<PropertyType>
        {
            PropertyType.PropBorderColorReg,
            PropertyType.PropBorderColorGreen,
            PropertyType.PropBorderColorBlue,
            PropertyType.PropBorderColorAlpha
        };
        public static List<PropertyType> ColorTintLightToneColorProperties => new List<PropertyType>
        {
            PropertyType.TintColorL1,
            PropertyType.TintColorL2,
            PropertyType.TintColorL3,
            PropertyType.TintColorL4
        };
        public static List<PropertyType> ColorTintDarkToneColorProperties => new List<PropertyType>
        {
            PropertyType.TintColorD1,
            PropertyType.TintColorD2,
            PropertyType.TintColorD3,
            PropertyType.TintColorD4
        };
        /// <summary>
        /// Only the RGB channels; alpha for the blur colour is its opacity, listed in
        /// BlurRegionProperties.
        /// </summary>
        public static List<PropertyType> BlurRegionColorProperties => new List<PropertyType>
        {
            PropertyType.BlurRegionTargetColorR,
            PropertyType.BlurRegionTargetColorG,
            PropertyType.BlurRegionTargetColorB
        };
        public static List<PropertyType> FreezeRegionProperties => new List<PropertyType>
        {
            PropertyType.FreezeRegionIntRect,
            PropertyType.FreezeRegionIntInvert,
            PropertyType.FreezeRegionIntFreezeEndFrame,
            PropertyType.FreezeRegionDoubleOpacity,
            PropertyType.FreezeRegionDoubleRotation,
            PropertyType.FreezeRegionDoubleRectRadius,
            PropertyType.FreezeRegionDoubleBlend
        };

        /// <summary>
        /// Eight tone colours plus intensity and desaturate. Used only for the Tonal entry of
        /// EffectTypeToEffectProperties, where it is concatenated with the blending-range
        /// parameters.
        /// </summary>
        private static readonly List<PropertyType> _colorTintProperties = new List<PropertyType>
        {
            PropertyType.TintColorL1,
            PropertyType.TintColorL2,
            PropertyType.TintColorL3,
            PropertyType.TintColorL4,
            PropertyType.TintColorD1,
            PropertyType.TintColorD2,
            PropertyType.TintColorD3,
            PropertyType.TintColorD4,
            PropertyType.TintIntensity,
            PropertyType.TintDesaturate
        };
        /// <summary>
        /// Holds all four target colour channels, unlike BlurRegionColorProperties, so reverting
        /// the BlurRegion effect resets the alpha channel too.
        /// </summary>
        private static readonly List<PropertyType> BlurRegionProperties = new List<PropertyType>
        {
            PropertyType.BlurRegionShape,
            PropertyType.BlurRegionInvertRegion,
            PropertyType.BlurRegionShapeRotationAngle,
            PropertyType.BlurRegionCornerRadius,
            PropertyType.BlurRegionBlurStrength,
            PropertyType.BlurRegionFeather,
            PropertyType.BlurRegionWidth,
            PropertyType.BlurRegionHeight,
            PropertyType.BlurRegionPositionX,
            PropertyType.BlurRegionPositionY,
            PropertyType.BlurRegionTargetColorR,
            PropertyType.BlurRegionTargetColorG,
            PropertyType.BlurRegionTargetColorB,
            PropertyType.BlurRegionTargetColorA
        };

        /// <summary>
        /// A new dictionary is built on each read, and EffectHelper is asked for the Tonal
        /// blending-range parameters at that moment. Keys use the default case-sensitive string
        /// comparison, so "tonal" finds no entry.
        /// </summary>
        public static Dictionary<string, IEnumerable<PropertyType>> EffectTypeToEffectProperties => new Dictionary<string, IEnumerable<PropertyType>>
        {
            ["Tonal"] = _colorTintProperties.Concat(EffectHelper.GetBlendingRangeParameters("Tonal")),
            ["BlurRegion"] = BlurRegionProperties,
            ["FreezeRegion"] = FreezeRegionProperties
        };
    }
}
