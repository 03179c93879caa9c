// Stand-in for the maker's WPFCommonFiles.Effects.EffectCollections: the cursor and click effects.
using InteropDependencies.Effects;

namespace WPFCommonFiles.Effects
{
    public static partial class EffectCollections
    {
        public const string Cursor = "categoryCursorEffects";
        public const string Click = "categoryClickEffects";

        public static EffectDef CursorHighlightDef { get; } = new EffectDef { ModelName = "CursorHilight", Category = Cursor };
        public static EffectDef CursorMagnifyDef { get; } = new EffectDef { ModelName = "CursorMagnify", Category = Cursor };
        public static EffectDef CursorSpotlightDef { get; } = new EffectDef { ModelName = "CursorSpotlight", Category = Cursor };
        public static EffectDef LeftClickRingsDef { get; } = new EffectDef { ModelName = "LeftClickRings", Category = Click };
        public static EffectDef LeftClickRippleDef { get; } = new EffectDef { ModelName = "LeftClickRipple", Category = Click };
        public static EffectDef LeftClickScopeDef { get; } = new EffectDef { ModelName = "LeftClickScope", Category = Click };
        public static EffectDef LeftClickSoundDef { get; } = new EffectDef { ModelName = "LeftClickSound", Category = Click };
        public static EffectDef LeftClickTargetDef { get; } = new EffectDef { ModelName = "LeftClickTarget", Category = Click };
        public static EffectDef LeftClickWarpDef { get; } = new EffectDef { ModelName = "LeftClickWarp", Category = Click };
        public static EffectDef RightClickRingsDef { get; } = new EffectDef { ModelName = "RightClickRings", Category = Click };
        public static EffectDef RightClickRippleDef { get; } = new EffectDef { ModelName = "RightClickRipple", Category = Click };
        public static EffectDef RightClickScopeDef { get; } = new EffectDef { ModelName = "RightClickScope", Category = Click };
        public static EffectDef RightClickSoundDef { get; } = new EffectDef { ModelName = "RightClickSound", Category = Click };
        public static EffectDef RightClickTargetDef { get; } = new EffectDef { ModelName = "RightClickTarget", Category = Click };
        public static EffectDef RightClickWarpDef { get; } = new EffectDef { ModelName = "RightClickWarp", Category = Click };
    }
}
