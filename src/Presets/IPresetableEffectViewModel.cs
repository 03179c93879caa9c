/*
 * Exposes one command for making an effect preset.
 */
using System.Windows.Input;

namespace WPFPropertiesPanel.Presets
{
	public interface IPresetableEffectViewModel
	{
		ICommand MakeEffectPresetCommand { get; }
	}
}
