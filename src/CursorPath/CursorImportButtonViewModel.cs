/*
 * Lets the user pick an image file and add it as a custom cursor. The import command opens a file
 * dialog filtered to the supported image types plus GIF. It hands the chosen path to the cursor
 * image gate. When the gate returns a non-empty key with an image, it publishes an
 * AddedCustomCursorEvent through the event aggregator so that subscribers learn about the new
 * cursor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using InteropDependencies.CursorImage;
using Microsoft.Win32;
using NeverTranslateNS;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.EventArguments;
using WPFCommonFiles.Events;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorImportButtonViewModel : BindableBase, ICursorImageViewModel
    {
        private readonly ICursorImageGate _cursorImageGate;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;
        private readonly IEventAggregator _eventAggregator;

        public CursorImportButtonViewModel(ICursorImageGate cursorImageGate, 
            ISupportedFileExtensionFilterBuilder filterBuilder, IEventAggregator eventAggregator)
        {
            _cursorImageGate = cursorImageGate ?? throw new ArgumentNullException(nameof(cursorImageGate));
            _supportedFileExtensionFilterBuilder = filterBuilder ?? throw new ArgumentNullException(nameof(filterBuilder));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        }

        public BitmapSource? ImageBitmap => null;

        public string ImageId => string.Empty;
        
        private bool _isSelected;
        public bool IsSelected 
        {
            get => false;
            set => SetProperty(ref _isSelected, value);
        }

        private ICommand? _importCustomCursorsCommand;
        public ICommand ImportCustomCursorsCommand
        {
            get
            {
                // The command is created once, on first access, and the same instance is reused
                // afterwards.
                return _importCustomCursorsCommand ??= new DelegateCommand(ImportCustomCursors);
            }
        }

        private void ImportCustomCursors()
        {
            var customCursorKeyAndImage = _cursorImageGate.AddCustomCursorToDefaultPack(GetSelectedImageFile());
           
            // A result with an empty or null key, or with a null image, is dropped and no event is
            // published.
            if (string.IsNullOrEmpty(customCursorKeyAndImage.Key) || customCursorKeyAndImage.Value == null)
            {
                return;
            }

            _eventAggregator.GetEvent<AddedCustomCursorEvent>().Publish(
                new CustomCursorAddedEventArgs(customCursorKeyAndImage.Key, customCursorKeyAndImage.Value));
        }

        private string GetSelectedImageFile()
        {
            // The filter is built from the supported image extensions, with GIF added to the list
            // passed in.
            var filterExtension = _supportedFileExtensionFilterBuilder.BuildImageFilterExtensions(new List<string>
            {
                NeverTranslateClass.NeverTranslate("*.gif")
            });

            var openFileDialog = new OpenFileDialog
            {
                Filter = filterExtension
            };
            // FileName is returned whatever the dialog result is; if no file was chosen it is an
            // empty string.
            openFileDialog.ShowDialog();

            return openFileDialog.FileName;
        }
    }
}
