/*
 * Stores the timeline length and derives its whole minutes from the project's edit rate.
 */
using System;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel
{
    public class TimelineLengthViewModel : ViewModelBase, ITimelineLengthViewModel
    {
        private readonly IProjectRatesProvider _projectRatesProvider;

        public TimelineLengthViewModel(IProjectRatesProvider projectRatesProvider)
        {
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
        }

        /// <summary>
        /// Computed on each read from the current edit rate, not cached. For example, a length of
        /// 36000 at edit rate 30 gives 1200 seconds and 20 minutes. Any fraction of a minute is
        /// dropped.
        /// </summary>
        public int TimelineLengthMinutes => GetTimelineLengthInMinutes();

        private long _timelineLength;
        public long TimelineLength
        {
            get { return _timelineLength; }
            set
            {
                if (SetProperty(ref _timelineLength, value))
                {
                    OnPropertyChanged(nameof(TimelineLength));
                    // The minutes are raised with the length because they have no setter of their
                    // own and depend only on it.
                    OnPropertyChanged(nameof(TimelineLengthMinutes));
                }
            }
        }

        /// <summary>
        /// The checked cast throws OverflowException if the minute count does not fit in an int,
        /// instead of wrapping to a wrong value.
        /// </summary>
        private int GetTimelineLengthInMinutes() =>
            checked((int)(TimelineLength / _projectRatesProvider.EditRate / 60));
    }
}
