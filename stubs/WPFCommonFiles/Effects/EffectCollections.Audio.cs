// Stand-in for the maker's WPFCommonFiles.Effects.EffectCollections: the audio effects.
using InteropDependencies.Effects;

namespace WPFCommonFiles.Effects
{
    public static partial class EffectCollections
    {
        public const string Audio = "categoryAudioEffects";

        public static EffectDef AudioCompressionDef { get; } = new PropertiesEffectDef { ModelName = "WinCompression", Category = Audio };
        public static EffectDef NoiseRemovalDef { get; } = new PropertiesEffectDef { ModelName = "NoiseRemoval", Category = Audio };
        public static EffectDef EmphasizeDef { get; } = new PropertiesEffectDef { ModelName = "Emphasize", Category = Audio };
    }
}
