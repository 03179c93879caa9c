/*
 * Declares a single parameterless Launch method.
 */
namespace WPFPropertiesPanel.QuickProperties
{
	public interface IQuickPropertyEditorLauncher
	{
		void Launch();
	}
}
