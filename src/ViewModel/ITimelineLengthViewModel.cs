/*
 * Holds a settable long timeline length and a read-only int minutes value.
 */
namespace WPFPropertiesPanel.ViewModel
{
	public interface ITimelineLengthViewModel
	{
		long TimelineLength { get; set; }
		int TimelineLengthMinutes { get; }
	}
}
