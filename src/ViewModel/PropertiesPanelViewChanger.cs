/*
 * Decides when the properties panel opens and which tab it shows after timeline selection changes
 * or effect picks. A media selection change is handled first, and the effect selection is looked
 * at only when media did not change. Media opens the panel on the Media or Placeholder tab, but
 * only for a single selection. Effects open it only when a device frame is among them. Tab changes
 * record the manual tab in the selected tab manager and then call SetSelectedTab.
 * ChangeMediaViewForEffect can also start cursor path editing and sets ScrollToBottom.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using System;
using System.Linq;
using WPFCommonFiles;
using WPFCommonFiles.CursorPath;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel
{
    public class PropertiesPanelViewChanger : ViewModelBase, IPropertiesPanelViewChanger
    {
        private ITimelineSelectionState _timelineSelectionState;
        private IPropertiesPanelVisualState _propertiesPanelVisualState;
        private SelectionLogic.ISelectedTabManager _selectedTabManager;
        private ICursorPathEditCoordinator _cursorPathEditCoordinator;

        public PropertiesPanelViewChanger(
            ITimelineSelectionState timelineSelectionState,
            IPropertiesPanelVisualState propertiesPanelVisualState,
            SelectionLogic.ISelectedTabManager selectedTabManager,
            ICursorPathEditCoordinator cursorPathEditCoordinator)
        {
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException("timelineSelectionState");
            _propertiesPanelVisualState = propertiesPanelVisualState ?? throw new ArgumentNullException("propertiesPanelVisualState");
            _selectedTabManager = selectedTabManager ?? throw new ArgumentNullException("selectedTabManager");
            _cursorPathEditCoordinator = cursorPathEditCoordinator ?? throw new ArgumentNullException("cursorPathEditCoordinator");
        }

        private bool _scrollToBottom;
        public bool ScrollToBottom
        {
            get { return _scrollToBottom; }
            set { SetProperty(ref _scrollToBottom, value); }
        }

        public void OpenPropertiesPanelOnSelectionChange(UpdateUIEventArgs updateUIArgs)
        {
            // Null args are ignored, and the panel state stays as it is.
            if (null == updateUIArgs) { return; }
            if (updateUIArgs.MediaSelectionChanged)
            {
                OpenPropertiesForMediaSelection();
            }
            else if (updateUIArgs.EffectSelectionChanged)
            {
                OpenPropertiesForEffectSelection(updateUIArgs.EffectSelectionArgs);
            }
        }

        private void OpenPropertiesForMediaSelection()
        {
            // With several items selected nothing happens: the panel is neither opened nor moved
            // to another tab.
            if (_timelineSelectionState.Multiselect) { return; }
            // Quick-properties media is checked before placeholder media, so if both flags are
            // true the Media tab wins. If neither is true, nothing is opened.
            if (_timelineSelectionState.MediaWithQuickPropertiesSelected)
            {
                OpenPropertiesToMediaTab(MediaTabType.Media);
            }
            else if (_timelineSelectionState.PlaceholderMediaSelected)
            {
                OpenPropertiesToMediaTab(MediaTabType.Placeholder);
            }
        }

        private void OpenPropertiesForEffectSelection(EffectSelectionArgs effectSelectionArgs)
        {
            // only when a device frame is selected do the properties open
            if (effectSelectionArgs.EffectsInSelection.Any(e => e.ModelName == "DeviceFrameEffect"))
            {
                _propertiesPanelVisualState.IsPanelOpen = true;
            }
        }

        private void OpenPropertiesToMediaTab(MediaTabType mediaTabType)
        {
            _propertiesPanelVisualState.IsPanelOpen = true;
            // The panel is opened before the tab is chosen, so both happen for every
            // single-selection media change that matches.
            ChangeMediaView(mediaTabType);
        }

        public void ChangeMediaView(MediaTabType mediaTabType)
        {
            _selectedTabManager.SetManuallySelectedTab(mediaTabType);
            _selectedTabManager.SetSelectedTab();
        }

        public void ChangeMediaViewForEffect(string effectCategoryName, string effectModelName)
        {
            _selectedTabManager.SetManuallySelectedTabForEffect(effectCategoryName, effectModelName);
            _selectedTabManager.SetSelectedTab();

            // Editing starts only for the model name "CursorPath", and only when the coordinator
            // reports that it can edit; for any other effect the coordinator is not asked.
            if (effectModelName == "CursorPath" &&
                _cursorPathEditCoordinator.CanEdit())
            {
                _cursorPathEditCoordinator.StartEditing();
            }

            // Every effect except "Clip Speed" and "Hot Spot" asks the view to scroll to the
            // bottom; for example, "CursorPath" gives true and "Hot Spot" gives false. Because
            // ScrollToBottom uses SetProperty, setting true twice in a row raises no second
            // change.
            var shouldScrollToBottom = effectModelName != "Clip Speed" &&
                                       effectModelName != "Hot Spot";

            ScrollToBottom = shouldScrollToBottom;
        }
    }
}
