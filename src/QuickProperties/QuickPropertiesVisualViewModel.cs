/*
 * Represents one image-type quick property: it keeps the media file path and pixel size and shows
 * a thumbnail. When the media is online and no thumbnail is loaded yet, it requests one scaled to
 * a fixed height. It then accepts the matching result when the panel broadcasts load results,
 * pairing requests with results by a fixed request-source tag plus the file path. Commands remove
 * the media, replace it through an open-file dialog filtered to supported types, or replace it
 * with a supplied file name. Each command addresses the gate by this property's Index.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using InteropDependencies.AssetLibrary;
    using InteropDependencies.PropertiesPanel;
    using InteropDependencies.QuickProperties;
    using InteropDependencies.Thumbnail;
    using Prism.Commands;
    using SharedManagedTypes.SupportedFileExtensions;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using WPFCommonFiles.Analytics;
    using WPFCommonViewModel.Command;
    using System;
    using WPFSharedFiles.Dialogs;

    [DebuggerDisplay("QuickPropertiesVisualViewModel Label: {Label}; Visual filepath: {FilePath}; Size: {_dimensions}")]
    public class QuickPropertiesVisualViewModel : BaseMediaQuickPropertyViewModel
    {
        private readonly IQuickProperties _quickPropertiesGate;
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;
        private Size _dimensions;
        private ImageSource _thumbnail;
        private ICommand _removeVisualCommand;
        private ICommand _replaceVisualCommand;
        private ICommand _replaceVisualWithFileCommand;

        public static double ThumbnailHeight { get { return 75.3; } }

        public IAssetMediaRetriever AssetMediaRetriever { get; }
        public ISupportedFileExtensionChecker SupportedFileExtensionChecker { get; }

        public QuickPropertiesVisualViewModel
        (
            IOpenFileDialogWrapper openFileDialogWrapper
          , IQuickProperties quickPropertiesGate
          , IPropertiesPanel propertiesPanel
          , IAssetMediaRetriever assetMediaRetriever
          , ISupportedFileExtensionChecker supportedFileExtensionChecker
          , ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder
          , int index
          , string label
          , string filePath
          , Size dimensions
          , bool online
          , IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker
        ) : base(index, label, filePath, online, editingAnalyticsEventTrackerTracker)
        {
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
            AssetMediaRetriever = assetMediaRetriever ?? throw new ArgumentNullException(nameof(assetMediaRetriever));
            SupportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder ?? throw new ArgumentNullException(nameof(supportedFileExtensionFilterBuilder));
            _dimensions = dimensions;
        }

        /// <summary>
        /// Does nothing unless the media state is OnlineMedia. The fixed tag passed here is the one
        /// ThumbnailLoaded checks, so both strings must stay identical. The checked cast throws
        /// OverflowException instead of wrapping when a size falls outside the int range.
        /// </summary>
        protected void RequestThumbnail()
        {
            if (CurrentMediaState == QuickPropertyMediaViewStates.OnlineMedia)
            {
                var thumbnailSize = GetThumbnailSize(_dimensions);
                checked { _propertiesPanel.LoadThumbnailForFile(FilePath, "QuickProperties_VisualPropertyThumbnail", (int)thumbnailSize.Width, (int)thumbnailSize.Height); }
            }
        }

        /// <summary>
        /// Scales the media size so its height becomes ThumbnailHeight, keeping the aspect ratio,
        /// then truncates both sides to whole numbers. For 1920 by 1080 the scale factor is 1080 /
        /// 75.3 ≈ 14.34, so the width is 1920 / 14.34 ≈ 133.9 → 133 and the height is 75.3 → 75. A
        /// zero height gives a zero factor; the divisions then yield infinity or NaN, and the
        /// checked cast throws OverflowException.
        /// </summary>
        private static Size GetThumbnailSize(Size dimensions)
        {
            var scaleFactor = dimensions.Height / ThumbnailHeight;

            checked
            {
                return new Size((int)(dimensions.Width / scaleFactor), (int)(dimensions.Height / scaleFactor));
            }
        }

        /// <summary>
        /// Raises the change notification on every assignment, even when the same image is set
        /// again.
        /// </summary>
        public ImageSource Thumbnail
        {
            get
            {
                return _thumbnail; 
            }
            set 
            {
                _thumbnail = value;
                OnPropertyChanged("Thumbnail");
            }
        }

        /// <summary>
        /// Copies the base properties and the dimensions from another visual quick property; the
        /// cast throws InvalidCastException for any other type.
        /// </summary>
        public override void CopyProperties(BaseQuickPropertyViewModel vm)
        {
            CopyPropertiesWithUIUpdating(() =>
            {
                // Captured before the base copy so the comparison below can tell whether the copy
                // changed FilePath.
                var currentFilePath = FilePath;

                CopyBaseProperties(vm);

                var quickPropertiesVisualViewModel = (QuickPropertiesVisualViewModel)vm;

                _dimensions = quickPropertiesVisualViewModel._dimensions;

                // Only update the thumbnail if we have a different underlying image
                if (FilePath != currentFilePath)
                {
                    Thumbnail = quickPropertiesVisualViewModel.Thumbnail;
                }
            });
        }

        /// <summary>
        /// Results from other request sources are dropped first. After that, a thumbnail is taken
        /// only when its file path equals this property's, so of the sibling properties receiving
        /// the same broadcast, only those showing that file update.
        /// </summary>
        public override void ThumbnailLoaded(ThumbnailLoadedEventArgs args)
        {
            if (args.RequestSource != "QuickProperties_VisualPropertyThumbnail")
            {
                return;
            }

            if (args.FilePath == FilePath)
            {
                Thumbnail = args.Thumbnail;
            }
        }

        /// <summary>
        /// Asks for a thumbnail only while none is set, so once one has arrived, further update
        /// passes send no requests; RequestThumbnail adds the online-media condition.
        /// </summary>
        public override void PerformUpdates()
        {
            if (Thumbnail == null)
            {
                RequestThumbnail();
            }
        }

        /// <summary>
        /// Asks the gate to remove the media at this property's Index.
        /// </summary>
        private void RemoveVisual()
        {
            _quickPropertiesGate.RemoveQuickPropertiesMedia(Index);
        }

        public ICommand RemoveVisualCommand
        {
            get { return _removeVisualCommand ?? (_removeVisualCommand = new RelayCommand(RemoveVisual, () => true)); }
        }

        /// <summary>
        /// Builds a filter covering all supported file categories with no extra extensions and
        /// shows a single-selection dialog. The media is replaced only when ShowDialog returns
        /// true. ResetFileDialog runs whether or not a file was chosen.
        /// </summary>
        private void ReplaceVisual()
        {
            var filterString = _supportedFileExtensionFilterBuilder.BuildFileExtensionFilter(SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories.ALLSUPPORTED, Enumerable.Empty<string>());

            _openFileDialogWrapper.CreateFileDialog();
            _openFileDialogWrapper.Multiselect = false;
            _openFileDialogWrapper.Filter = filterString;
            _openFileDialogWrapper.FilterIndex = 0;

            if (_openFileDialogWrapper.ShowDialog())
            {
                _quickPropertiesGate.ReplaceQuickPropertiesMedia(Index, _openFileDialogWrapper.FileName);
            }
            _openFileDialogWrapper.ResetFileDialog();
        }

        public ICommand ReplaceVisualCommand
        {
            get { return _replaceVisualCommand ?? (_replaceVisualCommand = new RelayCommand(ReplaceVisual, () => true)); }
        }

        /// <summary>
        /// Passes the given name to the gate unchanged; no extension check happens here, and the
        /// command's can-execute accepts any argument.
        /// </summary>
        private void ReplaceVisualWithFile(string fileName)
        {
            _quickPropertiesGate.ReplaceQuickPropertiesMedia(Index, fileName);
        }

        public ICommand ReplaceVisualWithFileCommand
        {
            get { return _replaceVisualWithFileCommand ?? (_replaceVisualWithFileCommand = new RelayCommand<string>(ReplaceVisualWithFile, (x) => true)); }
        }
    }
}
