/*
 * Declares one member, UpdateUI, taking UpdateUIEventArgs for the cursor section.
 */
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.CursorPath
{
	public interface ICursorSectionViewModel
	{
		void UpdateUI(UpdateUIEventArgs e);
	}
}
