// Stand-in for the maker's WPFCommonFiles.Effects.EffectCollections: the device frame effect.
using InteropDependencies.Effects;

namespace WPFCommonFiles.Effects
{
    public static partial class EffectCollections
    {
        public static EffectDef DeviceFrameDef { get; } = new PropertiesEffectDef { ModelName = "DeviceFrameEffect", Category = Visual };
    }
}
