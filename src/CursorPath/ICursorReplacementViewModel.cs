/*
 * A cursor replacement view model that takes UI updates and exposes a tab manager, the timeline
 * selection state and the current cursor bitmap. It also exposes commands to step to the previous
 * or next cursor image and to add or remove an image keyframe, each paired with a read-only Can
 * flag.
 */
using InteropDependencies.PropertiesPanel;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.SelectionLogic;

namespace WPFPropertiesPanel.CursorPath
{
	public interface ICursorReplacementViewModel
	{
		void UpdateUI(UpdateUIEventArgs e);

        ISelectedTabManager SelectedTabManager { get; }
        ITimelineSelectionState TimelineSelectionState { get; }
		bool CanMovePlayheadToPreviousImage { get; }
        bool CanMovePlayheadToNextImage { get; }

        ICommand PreviousCursorImageCommand { get; }
        ICommand NextCursorImageCommand { get; }

        BitmapSource CursorImageBitmap { get; }

        /// <summary>
        /// The only settable member of this interface; every other property is get-only.
        /// </summary>
        bool IsCursorImageSectionOpen { get; set; }

        bool IsPlayheadOverImageKeyframe { get; }

        ICommand CursorImageKeyframeAddRemovecommand { get; }

        bool CanAddOrRemoveCursorImageKeyframe { get; }
    }
}
