// Stand-in for the maker's WPFCommonFiles.DataTypes.PropertyCategory: the kind of control a change comes from, which
// picks the property setter while all animations are edited.
namespace WPFCommonFiles.DataTypes
{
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
        Double,
        Effect,
        EffectData,
        EffectsControl,
        Image,
        Invalid,
        Live,
        Media,
        MouseEffects,
        PanelPopulation,
        VisualProperty,
    }
}
