/*
 * Exposes a read-only expanded state and a toggle expander command.
 */
using System.Windows.Input;

namespace WPFPropertiesPanel.ViewModel
{
	public interface IPropertiesExpander
	{
		bool IsExpanded { get; }

		ICommand ToggleExpanderCommand { get; }
	}
}
