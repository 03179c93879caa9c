// Stand-in for the maker's file-remover dialog types that hold no WPF type (CommonFilesInterfaces.Dialogs,
// WPFCommonFiles.Dialogs). The dialog itself and its view model are in stubs/WPFSharedFiles/Dialogs/FileRemoverDialog.cs.
namespace CommonFilesInterfaces.Dialogs
{
    /// <summary>A file the remover dialog lists; one that is not removable is listed but cannot be chosen.</summary>
    public class RemovableFile
    {
        public RemovableFile(string name, string filePath, bool isRemovable)
        {
            Name = name;
            FilePath = filePath;
            IsRemovable = isRemovable;
        }

        public string Name { get; }
        public string FilePath { get; }
        public bool IsRemovable { get; }
    }
}

namespace WPFCommonFiles.Dialogs
{
    /// <summary>The wording of one use of the file-remover dialog.</summary>
    public interface IFileRemoverDialogTextProvider
    {
        string HeaderText { get; }
        string ConfirmationDialogMessage { get; }
        string SelectToRemoveLabel { get; }
        string FileInUseToolTip { get; }
        string WarningForDefault { get; }
    }

    /// <summary>Asks a yes/no question.</summary>
    public interface IConfirmationDialogWrapper
    {
        bool ShowConfirmation(string header, string message);
    }
}
