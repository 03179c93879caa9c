// Stand-in for the maker's open-file dialog wrapper (WPFSharedFiles.Dialogs): a plain stand-in with no window;
// the files it answers with are set by the host (the example) or a test.
using System.Linq;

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
        /// <summary>The files a person would choose; none means the dialog is cancelled.</summary>
        public string[] FilesToChoose { get; set; } = new string[0];

        public bool Multiselect { get; set; }
        public string Filter { get; set; }
        public int FilterIndex { get; set; }
        public string[] FileNames { get; private set; } = new string[0];
        public string FileName => FileNames.FirstOrDefault();

        public object CreateFileDialog()
        {
            ResetFileDialog();
            return this;
        }

        public bool ShowDialog()
        {
            FileNames = Multiselect ? FilesToChoose.ToArray() : FilesToChoose.Take(1).ToArray();
            return FileNames.Length > 0;
        }

        public void ResetFileDialog()
        {
            Multiselect = false;
            Filter = null;
            FilterIndex = 0;
            FileNames = new string[0];
        }
    }
}
