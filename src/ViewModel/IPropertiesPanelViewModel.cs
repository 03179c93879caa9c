/*
 * Holds a settable audio editing mode flag and a Clear method.
 */
namespace WPFPropertiesPanel.ViewModel
{
	public interface IPropertiesPanelViewModel
	{
		bool AudioEditingMode { get; set; }

		void Clear();
	}
}
