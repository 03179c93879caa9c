/*
 * Declares the easing curve choices and the cursor smoothing view model contract. Easing and
 * lingering are nullable bools, each with an indeterminate flag and a revert command. Delay and
 * duration are doubles with revertable flags. There is also an overall revert command and an
 * update that takes revertable property types.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Windows.Input;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.CursorSmoothing
{
	public enum CursorSmoothingEasingType
	{
		Linear,
		EaseInQuad,
		EaseOutQuad,
		EaseInOutQuad,
		EaseInCubic,
		EaseOutCubic,
		EaseInOutCubic
	}

	public interface ICursorSmoothingViewModel
	{
		IBypassableEffectViewModel BypassableEffectViewModel { get; }

		bool IsEasingIndeterminate { get; set; }

		bool IsEasingRevertable { get; set; }

		bool? Easing { get; set; }

		ICommand RevertEasingCommand { get; }

		bool IsLingeringIndeterminate { get; set; }

		ICommand RevertLingeringCommand { get; }

		bool? Lingering { get; set; }

		bool IsDelayRevertable { get; set; }

		double Delay { get; set; }

		bool IsDurationRevertable { get; set; }

		double Duration { get; set; }

		ICommand RevertCursorSmoothingCommand { get; }

		void UpdateCursorSmoothingRevertableProperties(IEnumerable<PropertyType> revertableProperties);
	}
}
