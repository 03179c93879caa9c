/*
 * Exposes a read-only hotspot edit mode flag and a UI update entry point.
 */
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.CursorPath
{
	public interface ICursorEditHotspotViewModel
	{
		bool IsInHotspotEditMode { get; }

		void UpdateUI(UpdateUIEventArgs e);
	}
}
