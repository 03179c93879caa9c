/*
 * Holds a name, a note and a multiple-selection flag for placeholder media.
 */
namespace WPFPropertiesPanel.PlaceholderMedia
{
	public interface IPlaceholderMediaPropertiesViewModel
	{
		bool MultipleSelected { get; set; }
		string Name { get; set; }
		string Note { get; set; }
	}
}
