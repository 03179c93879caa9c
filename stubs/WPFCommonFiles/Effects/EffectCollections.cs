// Stand-in for the maker's WPFCommonFiles.Effects.EffectCollections: the definitions of the built-in effects.
using InteropDependencies.Effects;

namespace WPFCommonFiles.Effects
{
    public static partial class EffectCollections
    {
        public const string Visual = "categoryVisualEffects";

        public static EffectDef BackgroundRemovalDef { get; } = new EffectDef { ModelName = "BackgroundRemoval", Category = Visual };
        public static EffectDef BlendModeDef { get; } = new EffectDef { ModelName = "BlendModeEffect", Category = Visual };
        public static EffectDef BlurRegionDef { get; } = new EffectDef { ModelName = "BlurRegion", Category = Visual };
        public static EffectDef FreezeRegionDef { get; } = new EffectDef { ModelName = "FreezeRegion", Category = Visual };
        public static EffectDef ColorLUTDef { get; } = new EffectDef { ModelName = "LutEffect", Category = Visual };
        public static EffectDef BorderDef { get; } = new EffectDef { ModelName = "Border", Category = Visual };
        public static EffectDef ChromaKeyDef { get; } = new EffectDef { ModelName = "ChromaKey", Category = Visual };
        public static EffectDef ClipSpeedDef { get; } = new EffectDef { ModelName = "Clip Speed", Category = Visual };
        public static EffectDef ColorAdjustmentDef { get; } = new EffectDef { ModelName = "ColorAdjustment", Category = Visual };
        public static EffectDef ColorTintDef { get; } = new EffectDef { ModelName = "Tonal", Category = Visual };
        public static EffectDef ColorizeDef { get; } = new EffectDef { ModelName = "Colorize", Category = Visual };
        public static EffectDef DropShadowDef { get; } = new EffectDef { ModelName = "DropShadow", Category = Visual };
        public static EffectDef GlowDef { get; } = new EffectDef { ModelName = "Glow", Category = Visual };
        public static EffectDef HotSpotDef { get; } = new EffectDef { ModelName = "Hot Spot", Category = Visual };
        public static EffectDef MediaMatteDef { get; } = new EffectDef { ModelName = "MediaMatte", Category = Visual };
        public static EffectDef MotionBlurDef { get; } = new EffectDef { ModelName = "MotionBlur", Category = Visual };
        public static EffectDef OutlineEdgesDef { get; } = new EffectDef { ModelName = "Sketch", Category = Visual };
        public static EffectDef CornerRoundingDef { get; } = new EffectDef { ModelName = "RoundCorners", Category = Visual };
        public static EffectDef SpotlightDef { get; } = new EffectDef { ModelName = "Spotlight", Category = Visual };
    }
}
