// Stand-in for the maker's WPFCommonFiles.Effects.EffectCollections: the definitions of the built-in effects, each an effect
// the editor describes with its properties (PropertiesEffectDef), as it hands the panel every effect of a selection.
using InteropDependencies.Effects;

namespace WPFCommonFiles.Effects
{
    public static partial class EffectCollections
    {
        public const string Visual = "categoryVisualEffects";

        public static EffectDef BackgroundRemovalDef { get; } = new PropertiesEffectDef { ModelName = "BackgroundRemoval", Category = Visual };
        public static EffectDef BlendModeDef { get; } = new PropertiesEffectDef { ModelName = "BlendModeEffect", Category = Visual };
        public static EffectDef BlurRegionDef { get; } = new PropertiesEffectDef { ModelName = "BlurRegion", Category = Visual };
        public static EffectDef FreezeRegionDef { get; } = new PropertiesEffectDef { ModelName = "FreezeRegion", Category = Visual };
        public static EffectDef ColorLUTDef { get; } = new PropertiesEffectDef { ModelName = "LutEffect", Category = Visual };
        public static EffectDef BorderDef { get; } = new PropertiesEffectDef { ModelName = "Border", Category = Visual };
        public static EffectDef ChromaKeyDef { get; } = new PropertiesEffectDef { ModelName = "ChromaKey", Category = Visual };
        public static EffectDef ClipSpeedDef { get; } = new PropertiesEffectDef { ModelName = "Clip Speed", Category = Visual };
        public static EffectDef ColorAdjustmentDef { get; } = new PropertiesEffectDef { ModelName = "ColorAdjustment", Category = Visual };
        public static EffectDef ColorTintDef { get; } = new PropertiesEffectDef { ModelName = "Tonal", Category = Visual };
        public static EffectDef ColorizeDef { get; } = new PropertiesEffectDef { ModelName = "Colorize", Category = Visual };
        public static EffectDef DropShadowDef { get; } = new PropertiesEffectDef { ModelName = "DropShadow", Category = Visual };
        public static EffectDef GlowDef { get; } = new PropertiesEffectDef { ModelName = "Glow", Category = Visual };
        public static EffectDef HotSpotDef { get; } = new PropertiesEffectDef { ModelName = "Hot Spot", Category = Visual };
        public static EffectDef MediaMatteDef { get; } = new PropertiesEffectDef { ModelName = "MediaMatte", Category = Visual };
        public static EffectDef MotionBlurDef { get; } = new PropertiesEffectDef { ModelName = "MotionBlur", Category = Visual };
        public static EffectDef OutlineEdgesDef { get; } = new PropertiesEffectDef { ModelName = "Sketch", Category = Visual };
        public static EffectDef CornerRoundingDef { get; } = new PropertiesEffectDef { ModelName = "RoundCorners", Category = Visual };
        public static EffectDef SpotlightDef { get; } = new PropertiesEffectDef { ModelName = "Spotlight", Category = Visual };
    }
}
