/*
 * Represents one cursor image in the picker list and carries out the actions on it. Selecting asks
 * the cursor image gate to switch to this image. Editing switches first and then publishes
 * StartedEditingCustomCursorEvent, which CursorEditHotspotViewModel handles by caching the hotspot
 * and loading the custom bitmap. Deleting asks for confirmation, removes the cursor through the
 * gate and then publishes DeletedCustomCursorEvent. Only images whose id starts with the Custom
 * prefix are marked modifiable.
 */
using InteropDependencies.CursorImage;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WPFCommonFiles;
using WPFCommonFiles.Events;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorImageViewModel : BindableBase, ICursorImageViewModel
    {
        private readonly ICursorImageGate _cursorImageGate;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICursorImageDialogDisplayer _cursorImageDialogDisplayer;
        private BitmapSource? _imageBitmap;
        private string _imageId;
        private bool _isSelected;
        private ICommand? _changeCursorImagecommand;
        private ICommand? _startEditingCursorImageCommand;
        private ICommand? _deleteCursorImageCommand;
        private bool _canModify;

        public CursorImageViewModel(
            BitmapSource? imageBitmap, 
            string imageId, 
            ICursorImageGate cursorImageGate,
            IEventAggregator eventAggregator,
            ICursorImageDialogDisplayer cursorImageDialogDisplayer)
        {
            // A null bitmap or a null id throws ArgumentNullException, so every item starts with
            // an image and an id.
            ImageBitmap = imageBitmap ?? throw new ArgumentNullException(nameof(imageBitmap));
            ImageId = imageId ?? throw new ArgumentNullException(nameof(imageId));
            // CanModify is computed once here from the id prefix, and the ImageId setter does not
            // recompute it.
            CanModify = ImageId.StartsWith(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Custom"));
            _cursorImageGate = cursorImageGate ?? throw new ArgumentNullException(nameof(cursorImageGate));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _cursorImageDialogDisplayer = cursorImageDialogDisplayer ?? throw new ArgumentNullException(nameof(cursorImageDialogDisplayer));
        }

        public BitmapSource? ImageBitmap 
        { 
            get => _imageBitmap;
            set
            {
                SetProperty(ref _imageBitmap, value);
            }
        }

        public string ImageId 
        { 
            get => _imageId; 
            set => SetProperty(ref _imageId, value); 
        }

        public bool IsSelected 
        { 
            get => _isSelected;
            set => SetProperty(ref _isSelected, value); 
        }

        /// <summary>
        /// Command for staging a switch to this cursor image
        /// </summary>
        public ICommand ChangeCursorImageCommand 
        { 
            // The command is created on first read, and the same instance is reused afterwards.
            get => _changeCursorImagecommand ??= new DelegateCommand(ChangeCursorImage);
        }

        private void ChangeCursorImage()
        {
            // An image that is already selected skips the gate call, so clicking the current
            // cursor changes nothing.
            if (!IsSelected)
            {
                _cursorImageGate.ChangeCursorImage(ImageId);
            }
        }


        /// <summary>
        /// Command for starting editing this cursor in situ
        /// </summary>
        public ICommand StartEditingCursorImageCommand 
        {
            get => _startEditingCursorImageCommand ??= new DelegateCommand(StartEditingCursorImage);
        }

        private void StartEditingCursorImage()
        {
            // The switch is requested before the event is published, so it happens before the
            // hotspot editor reacts.
            ChangeCursorImage();
            _eventAggregator.GetEvent<StartedEditingCustomCursorEvent>().Publish(ImageId);
        }


        /// <summary>
        /// Command for deleting this cursor
        /// </summary>
        public ICommand DeleteCursorImageCommand
        {
            get => _deleteCursorImageCommand ??= new DelegateCommand(DeleteCursorImage);
        }

        private void DeleteCursorImage()
        {
            // The && short-circuits. The gate removes the cursor only after the user confirms, and
            // the deleted event is published only when the removal returns true.
            if (_cursorImageDialogDisplayer.ShowDeleteCursorImageConfirmation() &&
                _cursorImageGate.RemoveCustomCursor(ImageId))
            {
                _eventAggregator.GetEvent<DeletedCustomCursorEvent>().Publish(ImageId);
            }
        }

        /// <summary>
        /// Is this cursor modifiable (changeable). Only custom cursors are modifiable.
        /// </summary>
        public bool CanModify 
        { 
            get => _canModify; 
            set => SetProperty(ref _canModify, value);
        }
    }
}
