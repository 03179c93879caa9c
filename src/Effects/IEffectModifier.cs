/*
 * Exposes one command, DeleteEffectCommand.
 */
using System.Windows.Input;

namespace WPFPropertiesPanel.Effects
{
	public interface IEffectModifier
	{
		ICommand DeleteEffectCommand { get; }
    }
}
