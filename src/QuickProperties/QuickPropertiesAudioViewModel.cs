/*
 * View model for one audio entry in the quick properties list, addressed by the Index passed to
 * the base class. It exposes three commands that forward to the IQuickProperties gate: remove the
 * media, replace it with a file picked in an open-file dialog filtered to audio extensions, and
 * replace it with a file name given as the command parameter. Every gate call discards its return
 * value. The dialog wrapper is shared state, and ReplaceAudio drives it in a fixed order: create,
 * configure, show, then reset.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System;
    using System.Linq;
    using System.Diagnostics;
    using System.Windows.Input;

    using InteropDependencies.QuickProperties;
    using SharedManagedTypes.SupportedFileExtensions;
    using WPFSharedFiles.Dialogs;
    using WPFCommonViewModel.Command;
    using WPFCommonFiles.Analytics;

    [DebuggerDisplay("QuickPropertiesAudioViewModelLabel: {Label}; Audio filepath: {FilePath}")]
    public class QuickPropertiesAudioViewModel : BaseMediaQuickPropertyViewModel
    {
        private readonly IOpenFileDialogWrapper _fileDialogWrapper;
        /// <summary>
        /// Every gate call made here passes Index, so the entry being changed is fixed by the
        /// base-class index given at construction.
        /// </summary>
        private readonly IQuickProperties _quickPropertiesGate;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;

        private ICommand _removeAudioCommand;
        private ICommand _replaceAudioCommand;
        private ICommand _replaceAudioWithFileCommand;

        /// <summary>
        /// The only injected service exposed publicly; the other three stay private to the command
        /// handlers.
        /// </summary>
        public ISupportedFileExtensionChecker SupportedFileExtensionChecker { get; }

        public QuickPropertiesAudioViewModel(
            IOpenFileDialogWrapper fileDialogWrapper,
            IQuickProperties quickPropertiesGate,
            ISupportedFileExtensionChecker supportedFileExtensionChecker,
            ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder,
            int index,
            string label,
            string filePath,
            bool online,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker)
            : base(index, label, filePath, online, editingAnalyticsEventTrackerTracker)
        {
            // Each dependency is checked once here and throws ArgumentNullException when null, so
            // the command handlers can dereference them without further checks.
            _fileDialogWrapper = fileDialogWrapper ?? throw new ArgumentNullException(nameof(fileDialogWrapper));
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            SupportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder ?? throw new ArgumentNullException(nameof(supportedFileExtensionFilterBuilder));
        }

        /// <summary>
        /// Audio adds no state beyond the base class, so only the base properties are copied inside
        /// the CopyPropertiesWithUIUpdating wrapper.
        /// </summary>
        public override void CopyProperties(BaseQuickPropertyViewModel vm)
        {
            CopyPropertiesWithUIUpdating(() =>
            {
                CopyBaseProperties(vm);
            });
        }

        public override void PerformUpdates()
        {
            // No updates to perform...
        }

        private void RemoveAudio()
        {
            _ = _quickPropertiesGate.RemoveQuickPropertiesMedia(Index);
        }

        public ICommand RemoveAudioCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding gets the same
                // instance; it can always execute.
                return _removeAudioCommand ?? (_removeAudioCommand = new RelayCommand(
                    RemoveAudio,
                    () => true
                    ));
            }
        }

        private void ReplaceAudio()
        {
            // Builds a filter for the Audio category with no extra extensions, so the dialog
            // offers only the supported audio types.
            var filter = _supportedFileExtensionFilterBuilder.BuildFileExtensionFilter(
                SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories.Audio,
                Enumerable.Empty<string>());

            // The dialog is created before Multiselect, Filter and FilterIndex are set on the
            // wrapper; single selection matches the single file the gate accepts.
            _ = _fileDialogWrapper.CreateFileDialog();
            _fileDialogWrapper.Multiselect = false;
            _fileDialogWrapper.Filter = filter;
            _fileDialogWrapper.FilterIndex = 0;

            // The gate is called only when ShowDialog returns true; if the dialog is cancelled,
            // the current audio stays as it is.
            if (_fileDialogWrapper.ShowDialog())
            {
                _ = _quickPropertiesGate.ReplaceQuickPropertiesMedia(Index, _fileDialogWrapper.FileName);
            }

            // The reset runs both after a confirmed pick and after a cancel, so the next
            // ReplaceAudio starts from a fresh dialog.
            _fileDialogWrapper.ResetFileDialog();
        }

        public ICommand ReplaceAudioCommand
        {
            get
            {
                return _replaceAudioCommand ?? (_replaceAudioCommand = new RelayCommand(
                    ReplaceAudio,
                    () => true
                    ));
            }
        }

        /// <summary>
        /// The file name goes to the gate unchanged; this path does no extension or null check of
        /// its own.
        /// </summary>
        private void ReplaceAudioWithFile(string fileName)
        {
            _ = _quickPropertiesGate.ReplaceQuickPropertiesMedia(Index, fileName);
        }

        public ICommand ReplaceAudioWithFileCommand
        {
            get
            {
                // Typed as RelayCommand<string> so the string command parameter becomes the file
                // name; it always reports that it can execute.
                return _replaceAudioWithFileCommand ?? (_replaceAudioWithFileCommand = new RelayCommand<string>(ReplaceAudioWithFile, x => true));
            }
        }
    }
}
