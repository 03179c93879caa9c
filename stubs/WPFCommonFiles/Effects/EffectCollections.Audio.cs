// Stand-in for the maker's WPFCommonFiles.Effects.EffectCollections: the audio effects.
using InteropDependencies.Effects;

namespace WPFCommonFiles.Effects
{
    public static partial class EffectCollections
    {
        public const string Audio = "categoryAudioEffects";

        public static EffectDef AudioCompressionDef { get; } = new EffectDef { ModelName = "WinCompression", Category = Audio };
        public static EffectDef NoiseRemovalDef { get; } = new EffectDef { ModelName = "NoiseRemoval", Category = Audio };
        public static EffectDef EmphasizeDef { get; } = new EffectDef { ModelName = "Emphasize", Category = Audio };
    }
}
