using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Helpers;

namespace WPFPropertiesPanel
{
    public static class PropertyComponentsProvider
    {
        /// <summary>
        /// Each of these getters builds a new list on every call, so a caller may modify its copy
        /// without affecting anyone else.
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
            PropertyType.PropColorTintLightToneRed,
            PropertyType.PropColorTintLightToneGreen,
            PropertyType.PropColorTintLightToneBlue,
            PropertyType.PropColorTintLightToneAlpha
        };
        public static List<PropertyType> ColorTintDarkToneColorProperties => new List<PropertyType>
        {
            PropertyType.PropColorTintDarkToneRed,
            PropertyType.PropColorTintDarkToneGreen,
            PropertyType.PropColorTintDarkToneBlue,
            PropertyType.PropColorTintDarkToneAlpha
        };
        /// <summary>
        /// Only the RGB channels; alpha for the blur tint is a separate enable flag listed in
        /// BlurRegionProperties.
        /// </summary>
        public static List<PropertyType> BlurRegionColorProperties => new List<PropertyType>
        {
            PropertyType.PropBlurTintColorRed,
            PropertyType.PropBlurTintColorGreen,
            PropertyType.PropBlurTintColorBlue
        };
        public static List<PropertyType> FreezeRegionProperties => new List<PropertyType>
        {
            PropertyType.PropFreezeRegionBlending,
            PropertyType.PropFreezeRegionPowerStretch,
            PropertyType.PropFreezeRegionNoiseReduction,
            PropertyType.PropFreezeRegionMotionReduction,
            PropertyType.PropFreezeRegionSharpness,
            PropertyType.PropFreezeRegionFineDetail,
            PropertyType.PropFreezeRegionAdvancedOptionsEnable
        };

        /// <summary>
        /// Unlike the getters above, this list and the next are single shared instances, so
        /// altering them changes every later lookup.
        /// </summary>
        private static readonly List<PropertyType> _colorTintProperties = new List<PropertyType>
        {
            PropertyType.PropColorTintLightToneRed,
            PropertyType.PropColorTintLightToneGreen,
            PropertyType.PropColorTintLightToneBlue,
            PropertyType.PropColorTintLightToneAlpha,
            PropertyType.PropColorTintDarkToneRed,
            PropertyType.PropColorTintDarkToneGreen,
            PropertyType.PropColorTintDarkToneBlue,
            PropertyType.PropColorTintDarkToneAlpha,
            PropertyType.PropColorTintLightDarkBalance,
            PropertyType.PropColorTintOversaturation
        };
        /// <summary>
        /// Repeats the RGB tint channels of BlurRegionColorProperties; keep both in step when a
        /// channel is added.
        /// </summary>
        private static readonly List<PropertyType> BlurRegionProperties = new List<PropertyType>
        {
            PropertyType.PropBlurTintColorDesaturation,
            PropertyType.PropBlurTintColorAlphaEnable,
            PropertyType.PropBlurRegionAdvancedOptionsEnable,
            PropertyType.PropBlurRegionMaskInvert,
            PropertyType.PropBlurTintColorEnable,
            PropertyType.PropBlurRegionPower,
            PropertyType.PropBlurRegionFeathering,
            PropertyType.PropBlurRegionEdgeTreatment,
            PropertyType.PropBlurRegionBlurType,
            PropertyType.PropBlurRegionBlurEnable,
            PropertyType.PropBlurTintColorRed,
            PropertyType.PropBlurTintColorGreen,
            PropertyType.PropBlurTintColorBlue,
            PropertyType.PropBlurTintOpacity
        };

        /// <summary>
        /// Keys are the effect model names passed to PropertyReverter.RevertEffect, and a name
        /// missing here makes that revert do nothing. The dictionary is rebuilt on each access, and
        /// the Tonal entry concatenates lazily, so its blending-range parameters are fetched when
        /// enumerated.
        /// </summary>
        public static Dictionary<string, IEnumerable<PropertyType>> EffectTypeToEffectProperties => new Dictionary<string, IEnumerable<PropertyType>>
        {
            ["Tonal"] = _colorTintProperties.Concat(EffectHelper.GetBlendingRangeParameters("Tonal")),
            ["BlurRegion"] = BlurRegionProperties,
            ["FreezeRegion"] = FreezeRegionProperties
        };
    }
}
