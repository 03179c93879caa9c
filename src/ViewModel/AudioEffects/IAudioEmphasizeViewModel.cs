/*
 * Declares three ramp positions and the emphasize view model, with amount, ramp-in and ramp-out
 * times, an int CurrentRampValue and a revertable properties update.
 */
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
	public enum RampPosition
	{
		Outside,
		Span,
		Inside
	}

	public interface IAudioEmphasizeViewModel
	{
		IBypassableEffectViewModel BypassableEffectViewModel { get; }

		double EmphasizeAmount { get; set; }

		double RampInTime { get; set; }

		double RampOutTime { get; set; }

		int CurrentRampValue { get; set; }

		void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
	}
}
