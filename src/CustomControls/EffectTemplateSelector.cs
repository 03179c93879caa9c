/*
 * Three DataTemplateSelector subclasses choose a WPF DataTemplate for an item, and that item must
 * be an EffectType value. Each selector maps its own group of effect kinds to templates: visual,
 * audio or cursor. Each template is set as a property on the selector, and any EffectType the
 * selector does not list gets that selector's fallback template. The container argument is never
 * read, so the choice depends only on the value.
 */
using WPFCommonFiles.DataTypes;
using System.Windows;
using System.Windows.Controls;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.CustomControls
{
    /// <summary>
    /// Maps the visual effect kinds, such as DropShadow or ChromaKey, to their templates. Every
    /// other kind, None included, gets NonVisualTemplate.
    /// </summary>
    public class VisualEffectTemplateSelector :  DataTemplateSelector
    {
        /// <summary>
        /// These are plain CLR properties, not dependency properties. They are assigned once when
        /// the selector is created and cannot take bindings. A template left unset makes its case
        /// return null.
        /// </summary>
        public DataTemplate DropShadowTemplate { get; set; }
        public DataTemplate ColorizeTemplate { get; set; }
        public DataTemplate ColorAdjustmentTemplate { get; set; }
        public DataTemplate BorderTemplate { get; set; }
        public DataTemplate ChromaKeyTemplate { get; set; }
        public DataTemplate HotspotTemplate { get; set; }
        /// <summary>
        /// This is the fallback for any value without a case below. That includes numeric values
        /// that are not defined names in the enum.
        /// </summary>
        public DataTemplate NonVisualTemplate { get; set; }
        public DataTemplate DeviceFrameTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // This is an unboxing cast. A null item throws NullReferenceException, and an item of
            // an unrelated type throws InvalidCastException, so the bound data must be effect
            // types.
            EffectType eType = (EffectType) item;
            switch (eType)
            {
                case EffectType.DropShadow:
                    return DropShadowTemplate;
                case EffectType.Colorize:
                    return ColorizeTemplate;
                case EffectType.ColorAdjustment:
                    return ColorAdjustmentTemplate;
                case EffectType.Border:
                    return BorderTemplate;
                case EffectType.ChromaKey:
                    return ChromaKeyTemplate;
                case EffectType.Hotspot:
                    return HotspotTemplate;
                case EffectType.DeviceFrame:
                    return DeviceFrameTemplate;
                default:
                    return NonVisualTemplate;
            }
        }
    }

    /// <summary>
    /// Only NoiseRemoval and VolumeLeveling have their own templates. Every other EffectType,
    /// visual and cursor kinds included, gets NonAudioTemplate.
    /// </summary>
    public class AudioEffectTemplateSelector : DataTemplateSelector
    {
        public DataTemplate VolumeLevelingTemplate { get; set; }
        public DataTemplate NoiseRemovalTemplate { get; set; }
        public DataTemplate NonAudioTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Uses the same unboxing cast as the visual selector, so the same null and type rules
            // apply.
            EffectType eType = (EffectType)item;
            switch (eType)
            {
                case EffectType.NoiseRemoval:
                    return NoiseRemovalTemplate;
                case EffectType.VolumeLeveling:
                    return VolumeLevelingTemplate;
                default:
                    return NonAudioTemplate;
            }
        }
    }

    /// <summary>
    /// Maps cursor and click effects to templates in three groups: left-click, right-click and
    /// cursor-wide.
    /// </summary>
    public class CursorEffectTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CursorHighlightTemplate { get; set; }
        public DataTemplate CursorSpotlightTemplate { get; set; }
        public DataTemplate CursorMagnifyTemplate { get; set; }

        public DataTemplate LeftClickRingsTemplate { get; set; }
        public DataTemplate LeftClickRippleTemplate { get; set; }
        public DataTemplate LeftClickWarpTemplate { get; set; }
        public DataTemplate LeftClickScopeTemplate { get; set; }
        public DataTemplate LeftClickTargetTemplate { get; set; }
        public DataTemplate LeftClickSoundTemplate { get; set; }

        public DataTemplate RightClickRingsTemplate { get; set; }
        public DataTemplate RightClickRippleTemplate { get; set; }
        public DataTemplate RightClickWarpTemplate { get; set; }
        public DataTemplate RightClickScopeTemplate { get; set; }
        public DataTemplate RightClickTargetTemplate { get; set; }
        public DataTemplate RightClickSoundTemplate { get; set; }

        public DataTemplate NonCursorTemplate { get; set; }

        /// <summary>
        /// For example, LeftClickWarp returns LeftClickWarpTemplate, while DropShadow matches no
        /// case and returns NonCursorTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            EffectType eType = (EffectType)item;
            switch (eType)
            {
                case EffectType.LeftClickRings:
                    return LeftClickRingsTemplate;
                case EffectType.LeftClickRipple:
                    return LeftClickRippleTemplate;
                case EffectType.LeftClickWarp:
                    return LeftClickWarpTemplate;
                case EffectType.LeftClickScope:
                    return LeftClickScopeTemplate;
                case EffectType.LeftClickTarget:
                    return LeftClickTargetTemplate;
                case EffectType.LeftClickSound:
                    return LeftClickSoundTemplate;

                case EffectType.RightClickRings:
                    return RightClickRingsTemplate;
                case EffectType.RightClickRipple:
                    return RightClickRippleTemplate;
                case EffectType.RightClickWarp:
                    return RightClickWarpTemplate;
                case EffectType.RightClickScope:
                    return RightClickScopeTemplate;
                case EffectType.RightClickTarget:
                    return RightClickTargetTemplate;
                case EffectType.RightClickSound:
                    return RightClickSoundTemplate;

                case EffectType.CursorHighlight:
                    return CursorHighlightTemplate;
                case EffectType.CursorSpotlight:
                    return CursorSpotlightTemplate;
                case EffectType.CursorMagnify:
                    return CursorMagnifyTemplate;


                // Reached by every non-cursor effect and by None.
                default:
                    return NonCursorTemplate;
            }
        }
    }
}
