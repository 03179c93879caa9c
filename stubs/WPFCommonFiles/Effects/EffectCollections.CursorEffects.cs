// Stand-in for the maker's WPFCommonFiles.Effects.EffectCollections: the cursor and click effects.
using InteropDependencies.Effects;

namespace WPFCommonFiles.Effects
{
    public static partial class EffectCollections
    {
        public const string Cursor = "categoryCursorEffects";
        public const string Click = "categoryClickEffects";

        public static EffectDef CursorHighlightDef { get; } = new PropertiesEffectDef { ModelName = "CursorHilight", Category = Cursor };
        public static EffectDef CursorMagnifyDef { get; } = new PropertiesEffectDef { ModelName = "CursorMagnify", Category = Cursor };
        public static EffectDef CursorSpotlightDef { get; } = new PropertiesEffectDef { ModelName = "CursorSpotlight", Category = Cursor };
        public static EffectDef LeftClickRingsDef { get; } = new PropertiesEffectDef { ModelName = "LeftClickRings", Category = Click };
        public static EffectDef LeftClickRippleDef { get; } = new PropertiesEffectDef { ModelName = "LeftClickRipple", Category = Click };
        public static EffectDef LeftClickScopeDef { get; } = new PropertiesEffectDef { ModelName = "LeftClickScope", Category = Click };
        public static EffectDef LeftClickSoundDef { get; } = new PropertiesEffectDef { ModelName = "LeftClickSound", Category = Click };
        public static EffectDef LeftClickTargetDef { get; } = new PropertiesEffectDef { ModelName = "LeftClickTarget", Category = Click };
        public static EffectDef LeftClickWarpDef { get; } = new PropertiesEffectDef { ModelName = "LeftClickWarp", Category = Click };
        public static EffectDef RightClickRingsDef { get; } = new PropertiesEffectDef { ModelName = "RightClickRings", Category = Click };
        public static EffectDef RightClickRippleDef { get; } = new PropertiesEffectDef { ModelName = "RightClickRipple", Category = Click };
        public static EffectDef RightClickScopeDef { get; } = new PropertiesEffectDef { ModelName = "RightClickScope", Category = Click };
        public static EffectDef RightClickSoundDef { get; } = new PropertiesEffectDef { ModelName = "RightClickSound", Category = Click };
        public static EffectDef RightClickTargetDef { get; } = new PropertiesEffectDef { ModelName = "RightClickTarget", Category = Click };
        public static EffectDef RightClickWarpDef { get; } = new PropertiesEffectDef { ModelName = "RightClickWarp", Category = Click };
    }
}
