/*
 * Pushes visual effect state into the properties panel. Double, int and string values arrive as
 * dictionaries keyed by PropertyType. Other methods take indeterminate and revertable property
 * sets, ease, effect and hotspot arguments, and the effect lists used for visibility and dynamic
 * properties. Blending preset and bypass state are refreshed by parameterless calls.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;

namespace WPFPropertiesPanel.Effects
{
	public interface IPropertiesPanelVisualEffectsViewModel
	{
		void UpdateVisibleEffects(IEnumerable<PropertiesEffectDef> effectsInSelection);

		void UpdateDynamicEffectProperties(IEnumerable<PropertiesEffectDef> effectsInSelection);

		void UpdateBlendingRangePreset();
		void UpdateBypassableEffects();

		void UpdateDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps);
		void UpdateEaseInOutProperties(EaseInOutEventArgs args);
		void UpdateEffectProperties(VisualEffectEventArgs args);
		/// <summary>
		/// Takes a List, while UpdateRevertableProperties accepts any IEnumerable.
		/// </summary>
		void UpdateIndeterminateProperties(List<PropertyType> indeterminateProperties);
		void UpdateHotspotProperties(UpdateUIEventArgs args);
		void UpdateIntProperties(IReadOnlyDictionary<PropertyType, int> intProps);
		void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
		void UpdateStringProperties(IReadOnlyDictionary<PropertyType, string> stringProps);
	}
}
