/*
 * Backs a cursor image picker. It holds the available pack types, the images of the chosen pack
 * and the replacement setting, and marks the image whose ID matches the editor's current cursor.
 * UpdateUI is the entry point for editor updates. It copies the replacement type in, rebuilds the
 * pack list and chosen pack when the media selection changed, then re-marks the selection. Setting
 * CurrentCursorImagePackType always rebuilds CursorImages, so the refresh and the custom cursor
 * add and remove handlers refresh the list as a side effect. Those handlers respond to aggregator
 * events by updating the shared bitmap store before switching to the Custom pack.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FeatureSwitching;
using InteropDependencies;
using InteropDependencies.CursorImage;
using InteropDependencies.PropertiesPanel;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonFiles.Events;
using WPFCommonFiles.EventArguments;
using WPFSharedFiles.Extensions;
using SharedManagedTypes.SupportedFileExtensions;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorSelectionViewModel : BindableBase, ICursorSelectionViewModel
    {
        private readonly IEditorInterop _editorGate;
        private readonly ICursorBitmapImages _cursorBitmapImages;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISelnozoFeatureManager _selnozoFeatureManager;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;
        private readonly ICursorImageDialogDisplayer _cursorImageDialogDisplayer;

        /// <summary>
        /// The list is refilled in place rather than replaced, so the view's binding keeps the same
        /// collection instance.
        /// </summary>
        private ObservableCollection<ICursorImageViewModel> _cursorImages = new ObservableCollection<ICursorImageViewModel>();

        private int _currentCursorReplacementIndex;
        private CursorImagePackType _currentCursorImagePackType;
        /// <summary>
        /// This stays null until RefreshCustomAndRecordedCursors first builds the pack list.
        /// </summary>
        private ObservableCollection<CursorImagePackType> _cursorImagePackTypes;

        public CursorSelectionViewModel(
            IEditorInterop editorGate,
            ICursorBitmapImages cursorBitmapImages,
            IEventAggregator eventAggregator,
            ISelnozoFeatureManager selnozoFeatureManager,
            ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder,
            ICursorImageDialogDisplayer cursorImageDialogDisplayer)
        {
            _editorGate = editorGate ?? throw new ArgumentNullException(nameof(editorGate));
            _cursorBitmapImages = cursorBitmapImages ?? throw new ArgumentNullException(nameof(cursorBitmapImages));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _selnozoFeatureManager = selnozoFeatureManager ?? throw new ArgumentNullException(nameof(selnozoFeatureManager));
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder ?? throw new ArgumentNullException(nameof(supportedFileExtensionFilterBuilder));
            _cursorImageDialogDisplayer = cursorImageDialogDisplayer ?? throw new ArgumentNullException(nameof(cursorImageDialogDisplayer));

            // Custom cursor changes made elsewhere arrive through these events. They are
            // subscribed for the lifetime of this view model.
            _eventAggregator.GetEvent<DeletedCustomCursorEvent>().Subscribe(OnCustomCursorRemoved);
            _eventAggregator.GetEvent<AddedCustomCursorEvent>().Subscribe(OnCustomCursorAdded);
        }

        private void UpdateCursorImageProperties()
        {
            UpdateCursorImageSelectionState();
        }

        private void OnCustomCursorRemoved(string cursorName)
        {
            // The cursor is removed from the store before the pack is set, so the rebuilt list no
            // longer contains the deleted cursor.
            _cursorBitmapImages.RemoveCursor(CursorImagePackType.Custom, cursorName);
            CurrentCursorImagePackType = CursorImagePackType.Custom;
            UpdateCursorImageProperties();
        }

        private void OnCustomCursorAdded(CustomCursorAddedEventArgs e)
        {
            // Events missing a name or bitmap are ignored: nothing is stored, switched or
            // published.
            if (string.IsNullOrEmpty(e.CursorName) || e.Bitmap == null)
            {
                return;
            }

            // The cursor is added before switching packs, so the rebuilt Custom list includes it.
            // The editing event is published only after the cursor is stored.
            _cursorBitmapImages.AddCursor(CursorImagePackType.Custom, e.CursorName, e.Bitmap);
            CurrentCursorImagePackType = CursorImagePackType.Custom;
            _eventAggregator.GetEvent<StartedEditingCustomCursorEvent>().Publish(e.CursorName);
            UpdateCursorImageProperties();
        }

        /// <summary>
        /// The ID is read from the editor on each access rather than cached, so selection marks
        /// follow the editor's current cursor.
        /// </summary>
        private string CurrentCursorId => _editorGate.GetCursorImageGate().GetCursorImageId();

        public ObservableCollection<ICursorImageViewModel> CursorImages
        {
            get => _cursorImages;
            private set => SetProperty(ref _cursorImages, value);
        }

        public int CurrentCursorReplacementIndex
        {
            get => _currentCursorReplacementIndex;
            set
            {
                // SetProperty returns false for an unchanged index, so the editor is not rewritten
                // and no event fires. The index is cast straight to CursorImageReplacementType, so
                // the view's item order must match the enum's numeric values.
                if (SetProperty(ref _currentCursorReplacementIndex, value))
                {
                    _editorGate.GetCursorImageGate().SetCursorImageReplacementType((CursorImageReplacementType)_currentCursorReplacementIndex);
                    _eventAggregator.GetEvent<CursorImageReplaceSelectionChangedEvent>().Publish();
                }
            }
        }

        public CursorImagePackType CurrentCursorImagePackType
        {
            get => _currentCursorImagePackType;
            set
            {
                // There is no equality check, so assigning the same pack still rebuilds the image
                // list and re-marks the selection.
                _currentCursorImagePackType = value;
                RaisePropertyChanged(nameof(CurrentCursorImagePackType));
                CursorImages.Clear();
                CursorImages.AddRange(GetCursorImages());
                UpdateCursorImageProperties();
            }
        }

        private ObservableCollection<ICursorImageViewModel> GetCursorImages()
        {
            var cursorImages = new ObservableCollection<ICursorImageViewModel>();

            // With the feature on, the import button is added first, so it precedes every image in
            // the list.
            if (_selnozoFeatureManager.IsFeatureEnabled(FeatureSwitchNames.CustomCursors))
            {
                cursorImages.Add(new CursorImportButtonViewModel(_editorGate.GetCursorImageGate(), _supportedFileExtensionFilterBuilder, _eventAggregator));
            }

            // Each entry pairs a cursor name with its image, and each gets its own view model
            // wired to the editor gate and dialogs.
            foreach (var (name, image) in _cursorBitmapImages.GetAllImages(CurrentCursorImagePackType))
            {
                cursorImages.Add(new CursorImageViewModel(image, name, _editorGate.GetCursorImageGate(), _eventAggregator, _cursorImageDialogDisplayer));
            }

            return cursorImages;
        }

        public ObservableCollection<CursorImagePackType> CursorImagePackTypes
        {
            get => _cursorImagePackTypes;
            private set => SetProperty(ref _cursorImagePackTypes, value);
        }

        private void UpdateCursorImageSelectionState()
        {
            // Only items whose ImageId equals the editor's current ID end up selected. All others
            // are cleared, so at most the matching items show as chosen.
            CursorImages.ToList().ForEach(image => image.IsSelected = image.ImageId == CurrentCursorId);
        }

        private void RefreshCustomAndRecordedCursors()
        {
            _cursorBitmapImages.RefreshCustomAndRecordedCursors();

            // The Recorded pack is offered only when the refreshed store holds at least one
            // recorded image.
            var isRecordingSufaceAsCursorPresent = _cursorBitmapImages.GetAllImages(CursorImagePackType.Recorded).Any();

            var customCursorEnabled = _selnozoFeatureManager.IsFeatureEnabled(FeatureSwitchNames.CustomCursors);

            // The ID is read once, so all three bitmap lookups below compare against the same
            // value.
            var cursorId = CurrentCursorId;

            // The resulting order is Recorded (if present), Windows, Fancy, then Custom (if
            // enabled). With both present that gives Recorded, Windows, Fancy, Custom.
            CursorImagePackTypes = new ObservableCollection<CursorImagePackType>
            {
                CursorImagePackType.Windows,
                CursorImagePackType.Fancy
            };

            if (isRecordingSufaceAsCursorPresent)
            {
                CursorImagePackTypes.Insert(0, CursorImagePackType.Recorded);
            }

            if (customCursorEnabled)
            {
                CursorImagePackTypes.Add(CursorImagePackType.Custom);
            }

            // The pack is the first one holding the current cursor, checked in order Fancy,
            // Recorded, Custom. A custom cursor with the feature off falls back to Windows, as
            // does no match. Each assignment rebuilds the image list.
            if (_cursorBitmapImages.GetCursorBitmap(CursorImagePackType.Fancy, cursorId) != null)
            {
                CurrentCursorImagePackType = CursorImagePackType.Fancy;
            }
            else if (_cursorBitmapImages.GetCursorBitmap(CursorImagePackType.Recorded, cursorId) != null)
            {
                CurrentCursorImagePackType = CursorImagePackType.Recorded;
            }
            else if (_cursorBitmapImages.GetCursorBitmap(CursorImagePackType.Custom, cursorId) != null)
            {
                CurrentCursorImagePackType = customCursorEnabled ? CursorImagePackType.Custom : CursorImagePackType.Windows;
            }
            else
            {
                CurrentCursorImagePackType = CursorImagePackType.Windows;
            }
        }

        public void UpdateUI(UpdateUIEventArgs e)
        {
            var cursorImageArgs = e.CursorImageArgs;

            if (cursorImageArgs != null)
            {
                // The backing field is written directly, so the editor is not written back and no
                // CursorImageReplaceSelectionChangedEvent is published; only the view is notified.
                _currentCursorReplacementIndex = (int)cursorImageArgs.CursorImageReplacementType;
                RaisePropertyChanged(nameof(CurrentCursorReplacementIndex));
            }

            // The pack list and chosen pack are rebuilt only when the media selection changed.
            // Otherwise only the selection marks are refreshed.
            if (e.MediaSelectionChanged)
            {
                RefreshCustomAndRecordedCursors();
            }
            UpdateCursorImageProperties();
        }

        public void SelectionChanges()
        {
        }
    }
}
