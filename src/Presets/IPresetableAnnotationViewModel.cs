/*
 * Exposes one command for making an annotation preset.
 */
using System.Windows.Input;

namespace WPFPropertiesPanel.Presets
{
	public interface IPresetableAnnotationViewModel
	{
		ICommand MakeAnnotationPresetCommand { get; }
	}
}
