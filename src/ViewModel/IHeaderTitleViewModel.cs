/*
 * Updates the header title from BasicEventArgs and a multi-select flag.
 */
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel
{
	public interface IHeaderTitleViewModel
	{
		void UpdateHeaderTitle(BasicEventArgs args, bool multiSelect);
	}
}
