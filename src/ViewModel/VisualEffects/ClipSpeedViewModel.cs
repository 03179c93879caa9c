/*
 * Keeps a clip's playback speed and its resulting duration in step. Setting the speed sends it to
 * the properties panel and recomputes the duration as the original duration divided by the speed.
 * That duration is split into minutes, seconds and frames at the project frame rate. Editing any
 * part rebuilds a frame count, turns it back into a speed, and assigns that speed, so the duration
 * is always derived from the speed. ClipSpeedOriginalDuration must be set before the speed
 * changes, otherwise the computed duration is 0 and is ignored.
 */
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using SharedManagedTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using System;
using WPFCommonFiles.ProjectEditRate;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public class ClipSpeedViewModel : ViewModelBase, IClipSpeedViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IProjectRatesProvider _projectRatesProvider;
        /// <summary>
        /// A speed of 1 is the default. Revert returns to it, and the revert button is hidden only
        /// at exactly this value.
        /// </summary>
        private double _clipSpeedValueDefault = 1;
        private bool _shouldChangeClipSpeed;

        private double _clipSpeedValue;
        private long _mediaDuration;
        private int _mediaDurationMinutesPart, _mediaDurationSecondsPart, _mediaDurationFramesPart;
        private long _clipSpeedOriginalDuration;

        public ITimelineSelectionState TimelineSelectionState { get; set; }
        public IEffectModifier EffectModifier { get; }
        public IPropertiesExpander PropertiesExpander { get; }

        public ClipSpeedViewModel(
            ITimelineSelectionState timelineSelectionState,
            IPropertiesPanel propertiesPanel,
            IProjectRatesProvider projectRatesProvider,
            IEffectModifier effectModifier
            )
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PropertiesExpander = new PropertiesExpander();
        }

        public EffectDef EffectDef => EffectCollections.ClipSpeedDef;

        public double ClipSpeedValue
        {
            get => _clipSpeedValue;
            set
            {
                // Zero is rejected because the duration is computed by dividing by the speed. Zero
                // is also what CalculateClipSpeedFromFrames returns for a zero frame count, so
                // those edits stop here.
                if (_clipSpeedValue == value || value == 0)
                    return;

                if (!_shouldChangeClipSpeed)
                {
                    _shouldChangeClipSpeed = true;
                }

                _clipSpeedValue = value;

                // The panel receives the new speed before any change notification or duration
                // update.
                _propertiesPanel.ChangeClipSpeedValue(value);

                if (_shouldChangeClipSpeed)
                {
                    OnPropertyChanged(nameof(ClipSpeedValue));
                    // Example: original 1000 at speed 4 gives 250. At speed 2, original 1001 gives
                    // 500.5, which Math.Round's default to-even rounding makes 500. The checked
                    // cast throws OverflowException if the quotient exceeds the long range.
                    MediaDuration = checked((long)Math.Round(ClipSpeedOriginalDuration / value));
                    _shouldChangeClipSpeed = false;
                }

                OnPropertyChanged(nameof(ShowClipSpeedRevertButton));
            }
        }

        /// <summary>
        /// Uses exact double comparison, so a speed of 1.0000001 still shows the button.
        /// </summary>
        public bool ShowClipSpeedRevertButton => !(ClipSpeedValue == _clipSpeedValueDefault);
        
        public long MediaDuration
        {
            get => _mediaDuration;
            set
            {
                // Once the duration is nonzero, it can never be set back to 0. An unchanged value
                // also raises no notifications.
                if (_mediaDuration == value || value == 0)
                    return;

                _mediaDuration = value;

                // The duration is converted from time units to frames, then split at the project
                // frame rate. The parts are cached so that each part setter can combine its new
                // value with the other two.
                long frameCount = TimeHelper.TimeUnitsToFrame(_mediaDuration, _projectRatesProvider.DurationPerFrame);
                _mediaDurationMinutesPart = TimeHelper.GetMinutesOnly(_projectRatesProvider.FrameRate, frameCount);
                _mediaDurationSecondsPart = TimeHelper.GetSecondsOnly(_projectRatesProvider.FrameRate, frameCount);
                _mediaDurationFramesPart = TimeHelper.GetFramesOnly(_projectRatesProvider.FrameRate, frameCount);

                OnPropertyChanged(nameof(MediaDuration));
                OnPropertyChanged(nameof(MediaDurationMinutesPart));
                OnPropertyChanged(nameof(MediaDurationSecondsPart));
                OnPropertyChanged(nameof(MediaDurationFramesPart));
                OnPropertyChanged(nameof(ClipSpeedDurationEditable));
            }
        }

        /// <summary>
        /// Stays false until the first nonzero duration is set.
        /// </summary>
        public bool ClipSpeedDurationEditable => _mediaDuration > 0;

        /// <summary>
        /// This inverts the duration formula: speed = original duration / new duration in time
        /// units. For example, original 1000 and new 250 give speed 4.0. A frame count of 0 gives
        /// 0, which the speed setter ignores.
        /// </summary>
        private double CalculateClipSpeedFromFrames(long frameCount)
        {
            if (frameCount == 0)
                return 0;
            return (double)ClipSpeedOriginalDuration / (double)TimeHelper.FrameToTimeUnits(frameCount, _projectRatesProvider.DurationPerFrame);
        }

        public int? MediaDurationMinutesPart
        {
            // Returns null while the duration is 0, so the minutes, seconds and frames fields show
            // empty.
            get => _mediaDuration > 0 ? _mediaDurationMinutesPart : default(int?);
            set
            {
                // Null or unchanged input is ignored. The cached part field is not written here;
                // it is refreshed when the speed change recomputes MediaDuration.
                if (!value.HasValue || _mediaDurationMinutesPart == value.Value)
                    return;

                long frames = TimeHelper.CalculateMediaDurationFramesFromParts(_projectRatesProvider.FrameRate,
                    value.Value, _mediaDurationSecondsPart, _mediaDurationFramesPart);

                // Triggers the chain frames → speed → panel → duration → all three parts.
                ClipSpeedValue = CalculateClipSpeedFromFrames(frames);
            }
        }

        public int? MediaDurationSecondsPart
        {
            get => _mediaDuration > 0 ? _mediaDurationSecondsPart : default(int?);
            set
            {
                if (!value.HasValue || _mediaDurationSecondsPart == value.Value)
                    return;

                long frames = TimeHelper.CalculateMediaDurationFramesFromParts(_projectRatesProvider.FrameRate,
                    _mediaDurationMinutesPart, value.Value, _mediaDurationFramesPart);

                ClipSpeedValue = CalculateClipSpeedFromFrames(frames);
            }
        }

        public int? MediaDurationFramesPart
        {
            get => _mediaDuration > 0 ? _mediaDurationFramesPart : default(int?);
            set
            {
                if (!value.HasValue || _mediaDurationFramesPart == value.Value)
                    return;

                long frames = TimeHelper.CalculateMediaDurationFramesFromParts(_projectRatesProvider.FrameRate,
                    _mediaDurationMinutesPart, _mediaDurationSecondsPart, value.Value);

                ClipSpeedValue = CalculateClipSpeedFromFrames(frames);
            }
        }
        public long ClipSpeedOriginalDuration
        {
            get => _clipSpeedOriginalDuration;
            // Only notifies. MediaDuration is not recomputed, so a new original duration shows in
            // the duration only after the next speed change.
            set => SetProperty(ref _clipSpeedOriginalDuration, value);
        }

        private void RevertClipSpeed()
        {
            // Goes through the setter so the panel and duration update too. If the speed is
            // already 1, nothing happens.
            ClipSpeedValue = _clipSpeedValueDefault;
        }

        private ICommand _revertClipSpeedCommand;
        /// <summary>
        /// Cached on first access and can always execute.
        /// </summary>
        public ICommand RevertClipSpeedCommand => _revertClipSpeedCommand ?? (_revertClipSpeedCommand = new RelayCommand(() => RevertClipSpeed(), () => true));
    }
}
