/*
 * Backs the cursor replacement section, combining cursor image selection, hotspot editing and
 * image keyframe navigation. Every query about the current cursor goes to the cursor image gate,
 * which is fetched from the editor interop at call time, so this class caches no values. UpdateUI
 * forwards each update to the selection and hotspot child view models. It then raises change
 * notifications for the gate-backed properties, which makes bindings and the navigation commands'
 * can-execute state read the gate again. Leaving custom cursor editing is signalled by publishing
 * LeaveEditingCustomCursorEvent, either when the media selection changes during hotspot editing or
 * when the section is closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using FeatureSwitching;
using InteropDependencies;
using InteropDependencies.CursorImage;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.EventArguments;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.SelectionLogic;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorReplacementViewModel : BindableBase, ICursorReplacementViewModel
    {
        /// <summary>
        /// This is the source of the cursor image gate; each gate-backed member calls
        /// GetCursorImageGate afresh rather than storing the gate.
        /// </summary>
        private readonly IEditorInterop _editorGate;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;
        private readonly ISelnozoFeatureManager _selnozoFeatureManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICursorImageDialogDisplayer _cursorImageDialogDisplayer;
        private readonly ICursorBitmapImages _cursorBitmapImages;

        
        public ISelectedTabManager SelectedTabManager { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }
        
        public CursorReplacementViewModel(
            IEditorInterop editorGate,
            ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder,
            ISelnozoFeatureManager selnozoFeatureManager, 
            ISelectedTabManager selectedTabManager,
            ITimelineSelectionState timelineSelectionState,
            IEventAggregator eventAggregator,
            ICursorImageDialogDisplayer cursorImageDialogDisplayer,
            ICursorBitmapImages cursorBitmapImages,
            ICursorSelectionViewModel cursorSelectionViewModel,
            ICursorEditHotspotViewModel cursorEditHotspotViewModel)
        {
            _editorGate = editorGate ?? throw new ArgumentNullException(nameof(editorGate));
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder ?? throw new ArgumentNullException(nameof(supportedFileExtensionFilterBuilder));
            _selnozoFeatureManager = selnozoFeatureManager ?? throw new ArgumentNullException(nameof(selnozoFeatureManager));
            SelectedTabManager = selectedTabManager ?? throw new ArgumentNullException(nameof(selectedTabManager));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _cursorImageDialogDisplayer = cursorImageDialogDisplayer ?? throw new ArgumentNullException(nameof(cursorImageDialogDisplayer));
            _cursorBitmapImages = cursorBitmapImages ?? throw new ArgumentNullException(nameof(cursorBitmapImages));
            CursorSelectionViewModel = cursorSelectionViewModel ?? throw new ArgumentNullException(nameof(cursorSelectionViewModel));
            CursorEditHotspotViewModel = cursorEditHotspotViewModel ?? throw new ArgumentNullException(nameof(cursorEditHotspotViewModel));
        }

        public ICursorSelectionViewModel CursorSelectionViewModel { get; }

        public ICursorEditHotspotViewModel CursorEditHotspotViewModel { get; }
        
        public void UpdateUI(UpdateUIEventArgs e)
        {
            // Hotspot editing is abandoned when the selected media changes, and the leave event is
            // published before the child view models receive this update.
            if (e.MediaSelectionChanged && CursorEditHotspotViewModel.IsInHotspotEditMode)
            {
                _eventAggregator.GetEvent<LeaveEditingCustomCursorEvent>().Publish();
            }
            
            CursorSelectionViewModel.UpdateUI(e);
            CursorEditHotspotViewModel.UpdateUI(e);
            // Raises the gate-backed properties again so that bindings query the gate for the new
            // state.
            UpdateCursorImageProperties();
        }
        
        public bool CanMovePlayheadToPreviousImage
        {
            // The gate uses one method for both directions, and setting goToPreviousKeyframe to
            // true asks about moving backwards.
            get { return _editorGate.GetCursorImageGate().CanMovePlayheadToNextImage(goToPreviousKeyframe:true); }
        }

        public bool CanMovePlayheadToNextImage
        {
            get { return _editorGate.GetCursorImageGate().CanMovePlayheadToNextImage(goToPreviousKeyframe: false); }
        }

        private ICommand? _previousCursorImageCommand;
        public ICommand PreviousCursorImageCommand 
        {
            get
            {
                // ObservesProperty makes Prism re-evaluate CanExecute whenever a change
                // notification for CanMovePlayheadToPreviousImage is raised, which
                // UpdateCursorImageProperties does on each UI update.
                return _previousCursorImageCommand ??=
                    new DelegateCommand(MovePlayheadToPreviousCursorImage,
                        () => CanMovePlayheadToPreviousImage)
                        .ObservesProperty(() => CanMovePlayheadToPreviousImage);
            }
        }

        private void MovePlayheadToPreviousCursorImage()
        {
            _editorGate.GetCursorImageGate().MovePlayheadToNextImage(goToPreviousImage:true);
        }

        private ICommand? _nextCursorImageCommand;
        public ICommand NextCursorImageCommand
        {
            get
            {
                return _nextCursorImageCommand ??=
                    new DelegateCommand(MovePlayheadToNextCursorImage, () => CanMovePlayheadToNextImage)
                        .ObservesProperty(() => CanMovePlayheadToNextImage);
            }
        }

        private void MovePlayheadToNextCursorImage()
        {
            _editorGate.GetCursorImageGate().MovePlayheadToNextImage(goToPreviousImage: false);
        }

        /// <summary>
        /// Looks up the bitmap for the current cursor id in a fixed pack order (Custom, Mac,
        /// TwentyTwenty, then Windows) and returns the first non-null result. For example, if the
        /// Custom pack has no bitmap for the id but the Mac pack does, the Mac bitmap is returned
        /// and the remaining packs are not queried. When no pack has a bitmap, the loop ends with
        /// null and that null is returned.
        /// </summary>
        public BitmapSource CursorImageBitmap
        {
            get
            {
                BitmapSource? bitmap = null; 
                var cursorId = CurrentCursorId;

                var bitmapTypes = new List<CursorImagePackType>
                {
                    CursorImagePackType.Custom, 
                    CursorImagePackType.Mac,
                    CursorImagePackType.TwentyTwenty,
                    CursorImagePackType.Windows
                };

                foreach (var imagePackType in bitmapTypes)
                {
                    bitmap = _cursorBitmapImages.GetCursorBitmap(imagePackType, cursorId);
                    if (bitmap != null) { break; }
                }

                return bitmap!;
            }
        }

        private string CurrentCursorId
        {
            get
            {
                return _editorGate.GetCursorImageGate().GetCursorImageId();
            }
        }

        private void UpdateCursorImageProperties()
        {
            RaisePropertyChanged(nameof(CanMovePlayheadToPreviousImage));
            RaisePropertyChanged(nameof(CanMovePlayheadToNextImage));
            RaisePropertyChanged(nameof(CursorImageBitmap));
            RaisePropertyChanged(nameof(CanOpenCursorImageSection));
            RaisePropertyChanged(nameof(IsCursorImageSectionOpen));
            RaisePropertyChanged(nameof(IsPlayheadOverImageKeyframe));
            RaisePropertyChanged(nameof(CanAddOrRemoveCursorImageKeyframe));
        }

        /// <summary>
        /// Stores the user's open or closed choice. The getter also requires
        /// CanOpenCursorImageSection, so the section reads as closed while the gate disallows
        /// changing the image, even if this flag is true.
        /// </summary>
        private bool _isCursorImageSectionOpen;
        public bool IsCursorImageSectionOpen
        {
            get => CanOpenCursorImageSection && _isCursorImageSectionOpen;
            set
            {
                // SetProperty returns false when the value is unchanged, so setting the same value
                // again neither notifies nor publishes.
                if (!SetProperty(ref _isCursorImageSectionOpen, value)) { return; }
                // Only a change to closed publishes the leave event; opening the section publishes
                // nothing.
                if (!_isCursorImageSectionOpen)
                {
                    _eventAggregator.GetEvent<LeaveEditingCustomCursorEvent>().Publish();
                }
            }
        }

        public bool CanOpenCursorImageSection => _editorGate.GetCursorImageGate().CanChangeCursorImage();

        public bool IsPlayheadOverImageKeyframe => _editorGate.GetCursorImageGate().IsPlayheadOverKeyframe();

        private ICommand? _cursorImageKeyframeAddRemovecommand;
        public ICommand CursorImageKeyframeAddRemovecommand
        {
            get
            {
                // This command has no can-execute predicate; CanAddOrRemoveCursorImageKeyframe is
                // exposed as a separate property.
                return _cursorImageKeyframeAddRemovecommand ??=
                    new DelegateCommand(AddOrRemoveCursorImageKeyframe);
            }
        }

        private void AddOrRemoveCursorImageKeyframe()
        {
            // Acts as a toggle: a keyframe under the playhead is removed, and otherwise the gate
            // is asked to add one.
            if (IsPlayheadOverImageKeyframe)
            {
                _editorGate.GetCursorImageGate().RemoveKeyframe();
                return;
            }
            
            _editorGate.GetCursorImageGate().AddKeyframe();
        }

        /// <summary>
        /// This property is raised again by UpdateCursorImageProperties along with the other
        /// gate-backed properties.
        /// </summary>
        public bool CanAddOrRemoveCursorImageKeyframe =>
            _editorGate.GetCursorImageGate().CanAddOrRemoveKeyframe();
    }
}
