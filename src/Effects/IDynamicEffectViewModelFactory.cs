/*
 * Creates a DynamicEffectViewModel from a PropertiesEffectDef.
 */
using InteropDependencies.Effects;

namespace WPFPropertiesPanel.Effects
{
	public interface IDynamicEffectViewModelFactory
	{
		DynamicEffectViewModel Create(PropertiesEffectDef effectDef);
	}
}
