// Stand-in for the maker's WPFCommonFiles.Effects.EffectCollections: the definitions of the built-in effects.
using InteropDependencies.Effects;

namespace WPFCommonFiles.Effects
{
    public static class EffectCollections
    {
        private const string Visual = "categoryVisualEffects";

        public static EffectDef BackgroundRemovalDef { get; } = new EffectDef { ModelName = "BackgroundRemoval", Category = Visual };
        public static EffectDef BlendModeDef { get; } = new EffectDef { ModelName = "BlendModeEffect", Category = Visual };
        public static EffectDef BlurRegionDef { get; } = new EffectDef { ModelName = "BlurRegion", Category = Visual };
        public static EffectDef FreezeRegionDef { get; } = new EffectDef { ModelName = "FreezeRegion", Category = Visual };
        public static EffectDef ColorLUTDef { get; } = new EffectDef { ModelName = "LutEffect", Category = Visual };
    }
}
