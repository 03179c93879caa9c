/*
 * Decides which media tab of the properties panel is shown for the current timeline selection. A
 * pick made by the user or by an effect is held in _manuallySelectedTab. GetCurrentTab honours
 * that pick only while the selection and AvailableTabsState still allow the tab; otherwise
 * DefaultMediaTab chooses by a fixed priority. SetSelectedTab writes the result into
 * SelectedTabIndex with _manuallySelectingTab cleared, so a computed tab is not stored as a manual
 * pick. UpdateSelectedTabs refreshes the tab flags from event args and then re-chooses the tab.
 */
using System;
using InteropDependencies.Project;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.SelectionLogic
{
    /// <summary>
    /// SelectedTabIndex carries the new index. ManuallySelectingTab is false when the change came
    /// from SetSelectedTab and true otherwise.
    /// </summary>
    public class SelectedTabChangedEventArgs : EventArgs
    {
        public int SelectedTabIndex { get; set; }
        public bool ManuallySelectingTab { get; set; }
    }

    public class SelectedTabManager : ViewModelBase, ISelectedTabManager
    {
        public AvailableTabsState AvailableTabsState { get; }

        private readonly ITimelineSelectionState _timelineSelectionState;

        public SelectedTabManager(ITimelineSelectionState timelineSelectionState, AvailableTabsState availableTabsState)
        {
            AvailableTabsState = availableTabsState ?? throw new ArgumentNullException(nameof(availableTabsState));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
        }

        /// <summary>
        /// This stays true except while SetSelectedTab runs. While it is true, any change to
        /// SelectedTabIndex is recorded as the manual pick.
        /// </summary>
        bool _manuallySelectingTab = true;
        /// <summary>
        /// Undefined means there is no pick, and GetCurrentTab then goes straight to
        /// DefaultMediaTab.
        /// </summary>
        MediaTabType _manuallySelectedTab = MediaTabType.Undefined;

        /// <summary>
        /// Returns the manual pick only when its case condition holds. For example, a Behaviors
        /// pick survives only with visual media selected and ShowBehaviorsTab true, and Visual is
        /// also allowed when an annotation is selected. Undefined and any unlisted value fall
        /// through to the default tab.
        /// </summary>
        public MediaTabType GetCurrentTab()
        {
            switch (_manuallySelectedTab)
            {
                case MediaTabType.QuickProperties:
                    if (_timelineSelectionState.MediaWithQuickPropertiesSelected)
                        return _manuallySelectedTab;
                    break;
                case MediaTabType.Placeholder:
                    if (_timelineSelectionState.PlaceholderMediaSelected)
                        return _manuallySelectedTab;
                    break;
                case MediaTabType.Text:
                    if (_timelineSelectionState.AnnotationSelected && AvailableTabsState.ShowTextTab)
                        return _manuallySelectedTab;
                    break;
                case MediaTabType.Annotation:
                    if (_timelineSelectionState.AnnotationSelected && AvailableTabsState.ShowAnnotationTab)
                        return _manuallySelectedTab;
                    break;
                case MediaTabType.Visual:
                    if (_timelineSelectionState.AnnotationSelected || _timelineSelectionState.VisualMediaSelected)
                        return _manuallySelectedTab;
                    break;
                case MediaTabType.Cursor:
                    if (AvailableTabsState.ShowBasicCursorProperties)
                        return _manuallySelectedTab;
                    break;
                case MediaTabType.Audio:
                    if (_timelineSelectionState.AudioMediaSelected)
                        return _manuallySelectedTab;
                    break;
                case MediaTabType.Behaviors:
                    if (_timelineSelectionState.VisualMediaSelected && AvailableTabsState.ShowBehaviorsTab)
                        return _manuallySelectedTab;
                    break;
                case MediaTabType.Undefined:
                default:
                    break;
            }

            return DefaultMediaTab();
        }

        /// <summary>
        /// The first true check wins. With quick-properties media and audio both selected, the
        /// result is QuickProperties. Text-only callouts are tested before annotations in general,
        /// so they open Text. Returns Undefined when nothing matches.
        /// </summary>
        private MediaTabType DefaultMediaTab()
        {
            if (_timelineSelectionState.MediaWithQuickPropertiesSelected)
                return MediaTabType.QuickProperties;
            if (_timelineSelectionState.PlaceholderMediaSelected)
                return MediaTabType.Placeholder;
            if (_timelineSelectionState.TextOnlyCalloutSelected)
                return MediaTabType.Text;
            if (_timelineSelectionState.AnnotationSelected)
                return MediaTabType.Annotation;
            if (_timelineSelectionState.VisualMediaSelected)
                return MediaTabType.Visual;
            if (_timelineSelectionState.AudioMediaSelected)
                return MediaTabType.Audio;
            if (_timelineSelectionState.CursorPathEffectOnlySelected)
                return MediaTabType.Cursor;

            return MediaTabType.Undefined;
        }

        /// <summary>
        /// Maps an effect to the tab that holds it. The model name CursorPath is checked first and
        /// wins over any category, and an unrecognised category clears the pick to Undefined. Only
        /// the stored pick changes; the shown tab follows on the next SetSelectedTab.
        /// </summary>
        public void SetManuallySelectedTabForEffect(string effectCategoryName, string effectModelName)
        {
            if (effectModelName == "CursorPath")
            {
                _manuallySelectedTab = MediaTabType.Cursor;
            }
            else if (effectCategoryName == "categoryVisualEffects")
            {
                _manuallySelectedTab = MediaTabType.Visual;
            }
            else if (effectCategoryName == "categoryAudioEffects")
            {
                _manuallySelectedTab = MediaTabType.Audio;
            }
            else if (effectCategoryName == "categoryCursorEffects" || effectCategoryName == "categoryClickEffects")
            {
                _manuallySelectedTab = MediaTabType.Cursor;
            }
            else if (effectCategoryName == "categoryBehaviors")
            {
                _manuallySelectedTab = MediaTabType.Behaviors;
            }
            else
            {
                _manuallySelectedTab = MediaTabType.Undefined;
            }
        }

        /// <summary>
        /// No check is made here; GetCurrentTab decides later whether the pick can be shown.
        /// </summary>
        public void SetManuallySelectedTab(MediaTabType mediaTabType)
        {
            _manuallySelectedTab = mediaTabType;
        }

        /// <summary>
        /// Also sets _manuallySelectingTab back to true, so later index changes count as manual
        /// picks again.
        /// </summary>
        public void ResetManuallySelectedTab()
        {
            _manuallySelectedTab = MediaTabType.Undefined;
            _manuallySelectingTab = true;
        }

        public event EventHandler<SelectedTabChangedEventArgs> SelectedTabChanged;

        private int _selectedTabIndex;
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                // Goes on only for a real change. The cast to MediaTabType relies on tab positions
                // and enum values lining up.
                if (SetProperty(ref _selectedTabIndex, value))
                {
                    if (_manuallySelectingTab)
                        SetManuallySelectedTab((MediaTabType)_selectedTabIndex);

                    // The event fires before the extra property-changed notice. Handlers receive
                    // the flag as it was for this change.
                    SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs { SelectedTabIndex = value, ManuallySelectingTab = _manuallySelectingTab });
                    OnPropertyChanged(nameof(SelectedTabIndex));
                }
            }
        }

        /// <summary>
        /// Clearing the flag around the assignment keeps the computed tab from being written back
        /// as a manual pick. If the computed tab equals the current index, nothing is raised.
        /// </summary>
        public void SetSelectedTab()
        {
            _manuallySelectingTab = false;
            SelectedTabIndex = (int)GetCurrentTab();
            _manuallySelectingTab = true;
        }

        /// <summary>
        /// The flags must be set before SetSelectedTab because GetCurrentTab reads them.
        /// ShowTextTab is fed from HasCalloutText.
        /// </summary>
        public void UpdateSelectedTabs(BasicEventArgs args)
        {
            AvailableTabsState.ShowTextTab = args.HasCalloutText;
            AvailableTabsState.ShowAnnotationTab = args.ShowAnnotationTab;
            AvailableTabsState.ShowBasicCursorProperties = args.ShowBasicCursorProperties;
            AvailableTabsState.ShowBehaviorsTab = args.ShowBehaviorsTab;

            SetSelectedTab();
        }
    }
}
