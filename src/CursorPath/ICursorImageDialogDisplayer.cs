/*
 * Shows a confirmation for deleting a cursor image and returns a bool.
 */
namespace WPFPropertiesPanel.CursorPath
{
	public interface ICursorImageDialogDisplayer
	{
		bool ShowDeleteCursorImageConfirmation();
	}
}
