/*
 * Declares a speed as a double and two durations as long values.
 */
namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IClipSpeedViewModel
    {
        double ClipSpeedValue { get; set; }

        long ClipSpeedOriginalDuration { get; set; }

        long MediaDuration { get; set; }

    }
}
