/*
 * Declares a hotspot view model: timeline length and project rate providers, four bool action
 * flags, a go-to time split into minute, second and frame ints, URL text, and updates from hotspot
 * and marker event arguments.
 */
using WPFCommonFiles.ProjectEditRate;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IHotspotViewModel
    {
        ITimelineLengthViewModel TimelineLengthViewModel { get; }

        IProjectRatesProvider ProjectRatesProvider { get; }

        bool HotspotClickToContinue { get; set; }

        bool HotspotGoToFrame { get; set; }

        bool HotspotGoToMarker { get; set; }

        bool HotspotJumpToURL { get; set; }

        /// <summary>
        /// Minute, second and frame are separate ints, each settable alone.
        /// </summary>
        int HotspotGotoFrameMinute { get; set; }

        int HotspotGotoFrameSecond { get; set; }

        int HotspotGotoFrameFrame { get; set; }

        /// <summary>
        /// Get-only, so the URL text can't be set through this interface.
        /// </summary>
        string HotspotURLText { get; }

        void UpdateHotspotProperties(HotspotEventArgs args);

        void UpdateMarkerProperties(MarkersEventArgs args);

    }
}
