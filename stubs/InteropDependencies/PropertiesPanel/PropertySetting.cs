// Stand-in for the host's property setter kinds and property categories.
namespace InteropDependencies.PropertiesPanel
{
    /// <summary>How the editor applies a change: at once, delayed until edit-all-animations ends, or without history.</summary>
    public enum PropertySetter
    {
        RegularPropertySetter,
        DelayedPropertySetter,
        SimplePropertySetter
    }

    public enum PropertyCategory
    {
        AnimationProperty,
        Annotation,
        Basic,
        BlendModeCategory,
        Color,
        ColorPicker,
        ConstantValue,
        Cursor,
        CursorHighlight,
        CursorMagnify,
        CursorSpotlight,
        Double,
        Effect,
        EffectData,
        EffectsControl,
        Image,
        Invalid,
        LeftClickRings,
        LeftClickRipple,
        LeftClickScope,
        LeftClickSound,
        LeftClickTarget,
        LeftClickWarp,
        Live,
        Media,
        MouseEffects,
        PanelPopulation,
        RightClick,
        RightClickRings,
        RightClickRipple,
        RightClickScope,
        RightClickScopeVariant,
        RightClickSound,
        RightClickSoundVariant,
        RightClickTarget,
        RightClickTargetVariant,
        RightClickWarp,
        VisualProperty,
    }
}
