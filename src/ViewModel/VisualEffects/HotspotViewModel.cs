/*
 * Keeps the hotspot settings shown in the properties panel in step with the editor. Each bindable
 * property stores its value and, only when the value actually changes, forwards the new setting to
 * the IPropertiesPanel and raises notifications for itself and for CanRevertHotspot.
 * UpdateHotspotProperties and UpdateMarkerProperties carry data the other way, loading the
 * editor's current hotspot and marker list through those same setters, so a load can also push
 * changed values back to the panel. The jump target is held as four flags plus a URL, a marker and
 * a minute/second/frame time, which ConvertToTime turns into the panel's time units at the project
 * frame rate.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using SharedManagedTypes;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFSharedFiles.Extensions;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    /// A view model of Hotspot effect which consists of:
    /// 1. Visual expandable detail area
    /// 2. Effect mode
    /// 3. All details of the effect properties
    /// 4. Any supporting bind-able commands
    /// </summary>
    public class HotspotViewModel : ViewModelBase, IHotspotViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Target of every setting change made in this class and the source of CanRevertHotspot.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Nullable, as is _hotspotOpenURLInNewTab: null is stored and announced, but the setters
        /// only send the panel a value when one is present.
        /// </summary>
        private bool? _hotspotPauseAtEnd;
        /// <summary>
        /// One of four jump-type flags, with go-to-marker, go-to-frame and click-to-continue;
        /// UpdateHotspotProperties sets at most one of them true from the args' jump type, but the
        /// setters themselves never clear the others.
        /// </summary>
        private bool _hotspotJumpToURL;
        private string _hotspotURLText;
        private bool? _hotspotOpenURLInNewTab;
        private bool _hotspotGoToMarker;
        private Marker _hotspotSelectedMarker;
        private bool _hotspotGoToFrame;
        /// <summary>
        /// Time parts of the go-to-frame target; ConvertToTime combines them, and their setters
        /// reject out-of-range values.
        /// </summary>
        private int _hotspotGotoFrameMinute;
        private int _hotspotGotoFrameSecond;
        private int _hotspotGotoFrameFrame;
        private bool _hotspotClickToContinue;
        private ICommand _hotspotCurrentPositionCommand;
        private ICommand _testHotspotCommand;
        private ICommand _RevertHotspotCommand;

        public ITimelineLengthViewModel TimelineLengthViewModel { get; }
        public IProjectRatesProvider ProjectRatesProvider { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IEffectModifier EffectModifier { get; }
        public IPropertiesExpander PropertiesExpander { get; }

        /// <summary>
        /// Markers offered for the go-to-marker choice; UpdateMarkerProperties replaces the whole
        /// list.
        /// </summary>
        public ObservableCollection<Marker> Markers { get; } = new ObservableCollection<Marker>();

        public HotspotViewModel(ITimelineSelectionState timelineSelectionState, IPropertiesPanel propertiesPanel, IHistoryFreezer historyFreezer, ITimelineLengthViewModel timelineLengthViewModel, IProjectRatesProvider projectRatesProvider, IEffectModifier effectModifier)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            TimelineLengthViewModel = timelineLengthViewModel ?? throw new ArgumentNullException(nameof(timelineLengthViewModel));
            ProjectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));

            PropertiesExpander = new PropertiesExpander();

            // HasMarkers is computed from Markers and has no setter, so each collection change
            // must announce it for bindings to re-read it.
            Markers.CollectionChanged += (o, e) =>
            {
                OnPropertyChanged(nameof(HasMarkers));
            };
        }
        
        public EffectDef EffectDef => EffectCollections.HotSpotDef;

        /// <summary>
        /// Asked of the panel on every read rather than cached; the setters raise its notification
        /// after each forwarded change so bindings query it again.
        /// </summary>
        public bool CanRevertHotspot => _propertiesPanel.CanRevertHotspot();

        public bool HasMarkers => Markers.Any();

        public bool? HotspotPauseAtEnd
        {
            get => _hotspotPauseAtEnd;
            set
            {
                // SetProperty stores the value and reports whether it differed; everything below
                // runs only on a real change, so setting the same value twice sends nothing to the
                // panel.
                var propertyChanged = SetProperty(ref _hotspotPauseAtEnd, value);
                if (propertyChanged)
                {
                    if (_hotspotPauseAtEnd.HasValue)
                    {
                        _propertiesPanel.ChangeHotspotPauseAtEndValue(_hotspotPauseAtEnd.Value);
                    }
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public bool HotspotJumpToURL
        {
            get => _hotspotJumpToURL;
            set
            {
                var propertyChanged = SetProperty(ref _hotspotJumpToURL, value);
                if (propertyChanged)
                {
                    // Only turning the flag on changes the hotspot type; turning it off sends
                    // nothing, so the panel keeps its type until another jump flag is set true.
                    if (value)
                    {
                        _propertiesPanel.ChangeHotspotType(HotspotJumpTypes.Url);
                    }
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public string HotspotURLText
        {
            get => _hotspotURLText;
            set
            {
                var propertyChanged = SetProperty(ref _hotspotURLText, value);
                if (propertyChanged)
                {
                    // Works on a copy, so the raw text stays in the field if the fixed-up URL is
                    // rejected below.
                    var url = value;
                    EffectHelper.FixUpHotspotURL(ref url);

                    // Allow to enter custom protocol
                    if (!EffectHelper.HasHotspotProtocol(url))
                    {
                        // In that case the field keeps the raw typed text, the panel is not
                        // updated and the notifications below are skipped.
                        return;
                    }

                    // The field is overwritten with the fixed-up form, so the view shows the same
                    // text that is sent to the panel.
                    _hotspotURLText = url;
                    _propertiesPanel.ChangeHotspotURL(url);
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public bool? HotspotOpenURLInNewTab
        {
            get => _hotspotOpenURLInNewTab;
            set
            {
                var propertyChanged = SetProperty(ref _hotspotOpenURLInNewTab, value);
                if (propertyChanged)
                {
                    if (_hotspotOpenURLInNewTab.HasValue)
                    {
                        _propertiesPanel.ChangeHotspotOpenInNewTab(_hotspotOpenURLInNewTab.Value);
                    }
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public bool HotspotGoToMarker
        {
            get => _hotspotGoToMarker;
            set
            {
                var propertyChanged = SetProperty(ref _hotspotGoToMarker, value);
                if (propertyChanged)
                {
                    if (value)
                    {
                        // Go-to-marker needs a target: with none selected and markers available,
                        // the first marker is chosen. It is written to the field directly, so
                        // HotspotSelectedMarker's setter and its notification do not run.
                        if (_hotspotSelectedMarker == null && Markers != null && Markers.Any())
                        {
                            _hotspotSelectedMarker = Markers.First();
                        }
                        // Still null only when there are no markers; then the panel is not told of
                        // a marker jump at all.
                        if (_hotspotSelectedMarker != null)
                        {
                            _propertiesPanel.ChangeHotspotGotoMarker(_hotspotSelectedMarker);
                        }
                    }
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public Marker HotspotSelectedMarker
        {
            get => _hotspotSelectedMarker;
            set
            {
                var propertyChanged = SetProperty(ref _hotspotSelectedMarker, value);
                if (propertyChanged)
                {
                    // Clearing the selection to null is kept locally but not sent to the panel.
                    if (_hotspotSelectedMarker != null)
                    {
                        _propertiesPanel.ChangeHotspotGotoMarker(_hotspotSelectedMarker);
                    }
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public bool HotspotGoToFrame
        {
            get => _hotspotGoToFrame;
            set
            {
                var propertyChanged = SetProperty(ref _hotspotGoToFrame, value);
                if (propertyChanged)
                {
                    if (value)
                    {
                        // Enabling go-to-frame sends the time currently held in the minute, second
                        // and frame parts.
                        _propertiesPanel.ChangeHotspotGotoTime(ConvertToTime());
                    }
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public int HotspotGotoFrameMinute
        {
            get => _hotspotGotoFrameMinute;
            set
            {
                // Negative minutes are dropped silently: the field and the panel keep their old
                // value.
                if (value < 0)
                {
                    return;
                }
                var propertyChanged = SetProperty(ref _hotspotGotoFrameMinute, value);
                if (propertyChanged)
                {
                    _propertiesPanel.ChangeHotspotGotoTime(ConvertToTime());
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public int HotspotGotoFrameSecond
        {
            get => _hotspotGotoFrameSecond;
            set
            {
                // Only 0 through 59 is accepted; 60, for example, is dropped rather than carried
                // into the minutes.
                if (value < 0 || value > 59)
                {
                    return;
                }
                var propertyChanged = SetProperty(ref _hotspotGotoFrameSecond, value);
                if (propertyChanged)
                {
                    _propertiesPanel.ChangeHotspotGotoTime(ConvertToTime());
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public int HotspotGotoFrameFrame
        {
            get => _hotspotGotoFrameFrame;
            set
            {
                // Frames must be below the project frame rate: at 30 fps, 0 through 29 pass and 30
                // is dropped; at 29.97 fps, 29 still passes because the bound is compared as a
                // double.
                if (value < 0 || value >= ProjectRatesProvider.FrameRate)
                {
                    return;
                }
                var propertyChanged = SetProperty(ref _hotspotGotoFrameFrame, value);
                if (propertyChanged)
                {
                    _propertiesPanel.ChangeHotspotGotoTime(ConvertToTime());
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        /// <summary>
        /// Has no setter, so UpdateHotspotProperties raises its notification explicitly after
        /// reloading the time parts.
        /// </summary>
        public double HotspotTimelineFrameRate => ProjectRatesProvider.FrameRate;

        public bool HotspotClickToContinue
        {
            get => _hotspotClickToContinue;
            set
            {
                var propertyChanged = SetProperty(ref _hotspotClickToContinue, value);
                if (propertyChanged)
                {
                    if (value)
                    {
                        _propertiesPanel.ChangeHotspotType(HotspotJumpTypes.ClickToContinue);
                    }
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        /// <summary>
        /// Each command is built on first read and then reused, and its can-execute always returns
        /// true; this holds for all three below.
        /// </summary>
        public ICommand HotspotCurrentPositionCommand =>
            _hotspotCurrentPositionCommand ?? (_hotspotCurrentPositionCommand = new RelayCommand(
                () => _propertiesPanel.HotspotCurrentPosition(), () => true));
        public ICommand TestHotspotCommand =>
            _testHotspotCommand ?? (_testHotspotCommand = new RelayCommand(
                () => _propertiesPanel.TestHotspot(), () => true));
        public ICommand RevertHotspotCommand =>
            _RevertHotspotCommand ?? (_RevertHotspotCommand = new RelayCommand(
                () => _propertiesPanel.RevertHotSpot(), () => true));

        public void UpdateMarkerProperties(MarkersEventArgs args)
        {
            // The selected marker field is left as it is when the list is replaced.
            Markers.Clear();
            Markers.AddRange(args.Markers);
        }

        public void UpdateHotspotProperties(HotspotEventArgs args)
        {
            // The marker is set before the jump flags so that, when HotspotGoToMarker becomes
            // true, a marker from the args is already present and the first-marker fallback runs
            // only if the args carry none.
            HotspotSelectedMarker = args.CurrentMarker;
            HotspotPauseAtEnd = args.HotspotPauseAtEnd;
            // Flags that change run their setters, so one switching to true can send
            // ChangeHotspotType, a marker or a time back to the panel.
            HotspotJumpToURL = args.HotspotJumpType == HotspotJumpTypes.Url;
            HotspotGoToMarker = args.HotspotJumpType == HotspotJumpTypes.Marker;
            HotspotGoToFrame = args.HotspotJumpType == HotspotJumpTypes.FrameTime;
            HotspotClickToContinue = args.HotspotJumpType == HotspotJumpTypes.ClickToContinue;
            HotspotURLText = args.HotspotJumpURL;
            HotspotOpenURLInNewTab = args.HotspotOpenInNewTab;

            // Turns the stored time units into a frame count using the duration per frame, then
            // splits that count into minutes, seconds and leftover frames at the frame rate.
            var frameCount = TimeHelper.TimeUnitsToFrame(args.HotspotJumpTime, ProjectRatesProvider.DurationPerFrame);
            // The parts are set one at a time and each setter forwards ConvertToTime, so the panel
            // can receive times built from a mix of new and old parts before the last one is set.
            HotspotGotoFrameMinute = TimeHelper.GetMinutesOnly(ProjectRatesProvider.FrameRate, frameCount);
            HotspotGotoFrameSecond = TimeHelper.GetSecondsOnly(ProjectRatesProvider.FrameRate, frameCount);
            HotspotGotoFrameFrame = TimeHelper.GetFramesOnly(ProjectRatesProvider.FrameRate, frameCount);

            OnPropertyChanged(nameof(HotspotTimelineFrameRate));
        }

        /// <summary>
        /// Rebuilds a frame count from the three parts at the current frame rate, then converts it
        /// to time units with the duration per frame; this runs the split in
        /// UpdateHotspotProperties in reverse.
        /// </summary>
        private long ConvertToTime()
        {
            var frameCount = TimeHelper.CalculateMediaDurationFramesFromParts(
                ProjectRatesProvider.FrameRate, HotspotGotoFrameMinute, HotspotGotoFrameSecond, HotspotGotoFrameFrame);
            return TimeHelper.FrameToTimeUnits(frameCount, ProjectRatesProvider.DurationPerFrame);
        }
    }
}
