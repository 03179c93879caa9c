/*
 * Builds the background removal view model from three required dependencies, each null-checked in
 * the constructor. The effect modifier and timeline selection state are kept as read-only
 * properties. The properties panel is not stored here: it goes into a BypassableEffectViewModel
 * together with the background removal effect definition.
 */
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Effects;
using System;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.BackgroundRemoval
{
    public class BackgroundRemovalViewModel : IBackgroundRemovalViewModel
    {
        public BackgroundRemovalViewModel(
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IPropertiesPanel propertiesPanel)
        {
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            if (propertiesPanel == null)
            {
                throw new ArgumentNullException(nameof(propertiesPanel));
            }

            BypassableEffectViewModel = new BypassableEffectViewModel(propertiesPanel, EffectDef);
        }
        /// <summary>
        /// Not cached: each read returns whatever EffectCollections.BackgroundRemovalDef holds at
        /// that moment.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.BackgroundRemovalDef;
        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
    }
}
