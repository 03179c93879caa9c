// Stand-in for the maker's WPFCommonFiles.Effects.EffectCollections: cursor smoothing.
using InteropDependencies.Effects;

namespace WPFCommonFiles.Effects
{
    public static partial class EffectCollections
    {
        public static EffectDef CursorSmoothingDef { get; } = new PropertiesEffectDef { ModelName = "CursorSmoothing", Category = Cursor };
    }
}
