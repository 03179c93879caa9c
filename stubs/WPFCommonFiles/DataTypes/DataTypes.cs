// Stand-in for the maker's WPFCommonFiles data types that the panel names.
using Prism.Events;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>The effects whose editors the panel's template selectors pick.</summary>
    public enum EffectType
    {
        None,
        DropShadow, Colorize, ColorAdjustment, Border, ChromaKey, Hotspot, DeviceFrame,
        NoiseRemoval, VolumeLeveling,
        CursorHighlight, CursorSpotlight, CursorMagnify,
        LeftClickRings, LeftClickRipple, LeftClickWarp, LeftClickScope, LeftClickTarget, LeftClickSound,
        RightClickRings, RightClickRipple, RightClickWarp, RightClickScope, RightClickTarget, RightClickSound,
        RightClickSoundVariant, RightClickTargetVariant
    }
}

namespace WPFCommonFiles.EditAllAnimations
{
    /// <summary>Whether the editor is in edit-all-animations mode; the editor hands it in.</summary>
    public interface IEditAllAnimationsViewModel
    {
        bool EditAllAnimations { get; set; }
    }
}

namespace WPFCommonFiles.Analytics
{
    /// <summary>Usage events of the open project; the editor hands it in.</summary>
    public interface IProjectAnalyticsEventTracker
    {
        void NewPreset();
    }
}

namespace WPFCommonFiles.ProjectEditRate
{
    /// <summary>The project's edit rate (timeline units a second); the editor hands it in.</summary>
    public partial interface IProjectRatesProvider
    {
        long EditRate { get; }
        /// <summary>Frames a second.</summary>
        double FrameRate { get; }
        /// <summary>Timeline units a frame.</summary>
        long DurationPerFrame { get; }
    }
}

namespace WPFCommonFiles.Events
{
    /// <summary>Asks the panel to focus the name of the selected marker.</summary>
    public class FocusOnMarkerNameEvent : PubSubEvent
    {
    }
}

namespace WPFCommonFiles.Transitions.Data
{
    /// <summary>A transition on the timeline.</summary>
    public partial class Transition
    {
    }
}

namespace WPFCommonFiles.ViewModel
{
    public class PropertiesPanelMarkerViewModel : ViewModelBase
    {
        private bool _isMarkerNameFocused;
        public bool IsMarkerNameFocused
        {
            get { return _isMarkerNameFocused; }
            set { SetProperty(ref _isMarkerNameFocused, value); }
        }
    }
}
