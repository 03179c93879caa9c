using InteropDependencies;
using InteropDependencies.CursorImage;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WPFCommonFiles.Events;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Drives hotspot editing for one custom cursor at a time. Every hotspot change goes straight
    /// to the cursor gate and is persisted, so Cancel works by writing the cached original value
    /// back.
    /// </summary>
    public class CursorEditHotspotViewModel : BindableBase, ICursorEditHotspotViewModel
    {
        private readonly IEditorInterop _editorGate;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICursorBitmapImages _cursorBitmapImages;

        private bool _isInHotspotEditMode;
        private Point _hotspot;

        private ICommand? _saveHotspotEditCommand;
        private ICommand? _cancelHotspotEditModeCommand;

        private Point _hotspotCache;
        private string? _hotspotCursorNameCache;
        private BitmapSource? _hotspotCursorImageBitmap;

        public CursorEditHotspotViewModel(
            IEditorInterop editorGate,
            IEventAggregator eventAggregator,
            ICursorBitmapImages cursorBitmapImages)
        {
            _editorGate = editorGate ?? throw new ArgumentNullException(nameof(editorGate));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _cursorBitmapImages = cursorBitmapImages ?? throw new ArgumentNullException(nameof(cursorBitmapImages));

            _eventAggregator.GetEvent<StartedEditingCustomCursorEvent>().Subscribe(OnStartedEditingCursor);

            _eventAggregator.GetEvent<LeaveEditingCustomCursorEvent>().Subscribe(OnLeaveEditingCursor);
        }

        private void OnStartedEditingCursor(string cursorName)
        {
            StartEditingHotspot(cursorName);
        }

        private void StartEditingHotspot(string cursorName)
        {
            //Cache the hotspot to retrieve when cancelling
            _hotspotCache = _editorGate.GetCursorImageGate().GetCursorHotspot(cursorName);
            //Cache the cursor for use when setting the hotspot back (in setting Hotspot property)
            _hotspotCursorNameCache = cursorName;
            //Get the cursor image bitmap, given the cursorName, and save it for display in the canvas
            HotspotCursorImageBitmap = _cursorBitmapImages.GetCursorBitmap(CursorImagePackType.Custom,
                cursorName);
            //Get the hotspot for this cursor as persisted to disk, for interaction
            Hotspot = _hotspotCache;
            // Set last, so the view only switches to edit mode once the bitmap and hotspot are
            // ready.
            IsInHotspotEditMode = true;
        }

        private void OnLeaveEditingCursor()
        {
            LeaveHotspotEditMode(false);
        }

        public bool IsInHotspotEditMode
        {
            get => _isInHotspotEditMode;
            private set => SetProperty(ref _isInHotspotEditMode, value);
        }

        public void UpdateUI(InteropDependencies.PropertiesPanel.UpdateUIEventArgs e)
        {
            UpdateCursorImageProperties();
        }

        private void UpdateCursorImageProperties()
        {
            RaisePropertyChanged(nameof(CursorImageScaledOnControl));
            RaisePropertyChanged(nameof(DrawingHotspot));
        }

        /// <summary>
        /// The size the hotspot drawing control has. 
        /// </summary>
        public Size CursorImageControlSize { get => new Size(115, 115); }

        /// <summary>
        /// The hotspot position on the cursor image in cursor image coordinate system 
        /// from upper left corner
        /// </summary>
        public Point Hotspot
        {
            get => _hotspot;
            set
            {
                // Each change, including each mouse-move during a drag, is persisted to disk.
                if (SetProperty(ref _hotspot, value))
                {
                    AdjustCursorHotspot(_hotspotCursorNameCache, _hotspot, true);
                    RaisePropertyChanged(nameof(HotspotX));
                    RaisePropertyChanged(nameof(HotspotY));
                    RaisePropertyChanged(nameof(DrawingHotspot));
                }
            }
        }

        public double HotspotX
        {
            get => Hotspot.X;
            set => Hotspot = new Point(value, Hotspot.Y);
        }
        public double HotspotY
        {
            get => Hotspot.Y;
            set => Hotspot = new Point(Hotspot.X, value);
        }

        /// <summary>
        /// The scale factor from cursor image coordinates to control coordinates. 
        /// </summary>
        public double CursorImageScaledOnControl
        {
            // The size falls back to 1x1 without a bitmap, so the divisor is never zero. With a
            // 32x32 image in the 115 control, the scale is 115/32 ≈ 3.59.
            get
            {
                //Scale by the larger of height and width
                return (HotspotCursorImageSize.Width < HotspotCursorImageSize.Height) ?
                    CursorImageControlSize.Height / HotspotCursorImageSize.Height :
                    CursorImageControlSize.Width / HotspotCursorImageSize.Width;
            }
        }

        /// <summary>
        /// The hotspot in control coordinates. 
        /// </summary>
        public Point DrawingHotspot
        {
            get
            {
                if (HotspotCursorImageBitmap == null)
                {
                    return new Point(0, 0);
                }

                //Move one corner to center of cursorimage
                var cursorImageOrigoCached = Hotspot;
                // The Y axis is flipped around the image centre. For a 32x32 image, hotspot (8,8)
                // becomes (-8,8), which at scale 3.59 gives the control point ≈ (28.8,86.2).
                Point hotspotControlMiddle = new Point(
                    cursorImageOrigoCached.X - HotspotCursorImageSize.Width / 2,
                    HotspotCursorImageSize.Height - cursorImageOrigoCached.Y - HotspotCursorImageSize.Height / 2);
                //Scale 
                Point drawingHotspot = new Point(
                    hotspotControlMiddle.X * CursorImageScaledOnControl,
                    hotspotControlMiddle.Y * CursorImageScaledOnControl);
                //Move to control coordinate system
                return new Point(
                    drawingHotspot.X + (CursorImageControlSize.Width / 2),
                    drawingHotspot.Y + (CursorImageControlSize.Height / 2));
            }
            // Inverse of the getter: it re-centres, unscales and flips Y back. The result is not
            // clamped, so a drag outside the control yields a hotspot outside the image.
            set
            {
                var controlHotspot = value;
                //Put cursor image in center
                Point controlHotspotControlMiddle = new Point(
                    controlHotspot.X - (CursorImageControlSize.Width / 2),
                    controlHotspot.Y - (CursorImageControlSize.Height / 2));
                //Scale
                var hotspot = new Point(
                    controlHotspotControlMiddle.X / CursorImageScaledOnControl,
                    controlHotspotControlMiddle.Y / CursorImageScaledOnControl);
                //Move to cursorimage coordinate system (upper left corner)
                var cursorImageOrigo = new Point(
                    HotspotCursorImageSize.Width / 2 + hotspot.X,
                    HotspotCursorImageSize.Height - (HotspotCursorImageSize.Height / 2 + hotspot.Y));
                //Set 
                Hotspot = cursorImageOrigo;
            }
        }

        public bool CanCancelHotspotEditMode
        {
            // Cancel is enabled only while the current hotspot differs from the one read when
            // editing began.
            get => _hotspotCache != Hotspot;
        }

        /// <summary>
        /// Tell the interop to adjust the cursor hotspot indicated by the name
        /// </summary>
        /// <param name="cursorName">The name of the cursor to adjust</param>
        /// <param name="hotspot">The new cursor hotspot to set, in cursor image coordinate
        /// system (upper left corner coordinates)</param>
        /// <param name="persistToDisk">Should the changes be persisted to disk</param>
        private void AdjustCursorHotspot(string cursorName, in Point hotspot, bool persistToDisk)
        {
            _editorGate.GetCursorImageGate().AdjustCursorHotspot(cursorName, hotspot, persistToDisk);

            RaisePropertyChanged(nameof(CanCancelHotspotEditMode));
        }

        public ICommand SaveHotspotEditCommand
        {
            get => _saveHotspotEditCommand ??= new DelegateCommand(() =>
            {
                LeaveHotspotEditMode(false);
            });
        }

        public ICommand CancelHotspotEditModeCommand
        {
            get => _cancelHotspotEditModeCommand ??= new DelegateCommand(() =>
            {
                LeaveHotspotEditMode(true);
            }, () => CanCancelHotspotEditMode)
                .ObservesProperty(() => CanCancelHotspotEditMode);
        }

        public BitmapSource? HotspotCursorImageBitmap
        {
            get => _hotspotCursorImageBitmap;
            set
            {
                if (SetProperty(ref _hotspotCursorImageBitmap, value))
                {
                    RaisePropertyChanged(nameof(HotspotCursorImageSize));
                    RaisePropertyChanged(nameof(DrawingHotspot));
                }
            }
        }

        /// <summary>
        /// The size of the cursor image
        /// </summary>
        /// <remarks>Assumes square or rectangle cursor images.</remarks>
        public Size HotspotCursorImageSize
        {
            get => HotspotCursorImageBitmap != null ? 
                new Size(HotspotCursorImageBitmap.Width, HotspotCursorImageBitmap.Height) :
                new Size(1, 1);
        }

        public void LeaveHotspotEditMode(bool revertChanges)
        {
            if (revertChanges)
            {
                // Writes the original hotspot back and persists it. This is skipped when saving,
                // since changes were already persisted while editing.
                AdjustCursorHotspot(_hotspotCursorNameCache, _hotspotCache, true);
            }
            // Clearing the bitmap makes DrawingHotspot return (0,0) and resets the image size to
            // 1x1.
            _hotspotCache = new Point(0, 0);
            // After this, Hotspot changes would target an empty cursor name until editing starts
            // again.
            _hotspotCursorNameCache = string.Empty;
            HotspotCursorImageBitmap = null;
            IsInHotspotEditMode = false;
        }
    }
}
