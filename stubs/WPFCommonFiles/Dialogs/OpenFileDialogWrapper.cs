// Stand-in for the maker's open-file dialog wrapper (WPFSharedFiles.Dialogs): it wraps WPF's own open-file dialog
// (Microsoft.Win32.OpenFileDialog) with the options its callers set, and answers with what the person picks there.
using Microsoft.Win32;

namespace WPFSharedFiles.Dialogs
{
    public interface IOpenFileDialogWrapper
    {
        object CreateFileDialog();
        bool Multiselect { get; set; }
        string Filter { get; set; }
        int FilterIndex { get; set; }
        string FileName { get; }
        string[] FileNames { get; }
        bool ShowDialog();
        void ResetFileDialog();
    }

    public class OpenFileDialogWrapper : IOpenFileDialogWrapper
    {
        private OpenFileDialog _dialog = new OpenFileDialog();

        public bool Multiselect { get => _dialog.Multiselect; set => _dialog.Multiselect = value; }
        public string Filter { get => _dialog.Filter; set => _dialog.Filter = value; }
        public int FilterIndex { get => _dialog.FilterIndex; set => _dialog.FilterIndex = value; }
        public string[] FileNames => _dialog.FileNames;
        public string FileName => _dialog.FileName;

        public object CreateFileDialog() => _dialog = new OpenFileDialog();

        public bool ShowDialog() => _dialog.ShowDialog() == true;

        public void ResetFileDialog() => _dialog.Reset();
    }
}
