// Stand-in for the maker's file-remover dialog (WPFCommonFiles.CustomControls.FileRemoverDialog and its view model
// in WPFCommonFiles.Dialogs). It is kept in this assembly because it is a reusable dialog of WPFSharedFiles, which
// already uses WPFCommonFiles. It lists files to tick, asks for confirmation and deletes the ticked removable ones.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommonFilesInterfaces.Dialogs;
using Prism.Mvvm;
using SystemInterface.IO;
using WPFCommonFiles.Dialogs;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Dialogs
{
    /// <summary>A file of the remover dialog and whether it is ticked.</summary>
    public class RemovableFileItem : BindableBase
    {
        private bool _isChecked;

        public RemovableFileItem(RemovableFile file)
        {
            File = file;
        }

        public RemovableFile File { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }
    }

    public class FileRemoverDialogViewModel : ReusableDialogViewModel
    {
        private readonly IFile _file;
        private readonly IConfirmationDialogWrapper _dialogWrapper;

        public FileRemoverDialogViewModel(IFile file, IConfirmationDialogWrapper dialogWrapper, IEnumerable<RemovableFile> removableFiles,
            IFileRemoverDialogTextProvider textProvider)
        {
            _file = file;
            _dialogWrapper = dialogWrapper;
            TextProvider = textProvider;
            Files = removableFiles.Select(f => new RemovableFileItem(f)).ToList();
            HeaderText = textProvider.HeaderText;
            PrimaryButtonText = Resources.IDS_Delete;
            SecondaryButtonText = Resources.IDS_Cancel;
        }

        public IFileRemoverDialogTextProvider TextProvider { get; }

        public IReadOnlyList<RemovableFileItem> Files { get; }

        /// <summary>Deletes the ticked removable files once the person confirms; otherwise the dialog stays open.</summary>
        protected override void PrimaryButtonHandler()
        {
            var chosen = Files.Where(f => f.IsChecked && f.File.IsRemovable).ToList();
            if (!chosen.Any() || !_dialogWrapper.ShowConfirmation(HeaderText, TextProvider.ConfirmationDialogMessage))
            {
                return;
            }
            foreach (var item in chosen)
            {
                _file.Delete(item.File.FilePath);
            }
            DialogResult = true;
        }
    }

    /// <summary>Asks the question in a yes/no message box.</summary>
    public class ReusableDialogWrapper : IConfirmationDialogWrapper
    {
        public bool ShowConfirmation(string header, string message) =>
            MessageBox.Show(message, header, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
    }
}

namespace WPFCommonFiles.CustomControls
{
    /// <summary>The remover's content: a label, a check box per file (disabled, with a tooltip, when it cannot be removed)
    /// and a warning when such a file is listed.</summary>
    public class FileRemoverDialog : ReusableDialogContent
    {
        public FileRemoverDialog(FileRemoverDialogViewModel viewModel)
        {
            ViewModel = viewModel;
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = viewModel.TextProvider.SelectToRemoveLabel });
            foreach (var item in viewModel.Files)
            {
                var checkBox = new CheckBox { Content = item.File.Name, IsEnabled = item.File.IsRemovable, DataContext = item };
                checkBox.SetBinding(ToggleButton.IsCheckedProperty, nameof(RemovableFileItem.IsChecked));
                if (!item.File.IsRemovable)
                {
                    checkBox.ToolTip = viewModel.TextProvider.FileInUseToolTip;
                    ToolTipService.SetShowOnDisabled(checkBox, true);
                }
                panel.Children.Add(checkBox);
            }
            if (viewModel.Files.Any(f => !f.File.IsRemovable))
            {
                panel.Children.Add(new TextBlock { Text = viewModel.TextProvider.WarningForDefault, TextWrapping = TextWrapping.Wrap });
            }
            Content = panel;
        }
    }
}
