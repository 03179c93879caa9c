// Stand-in for the maker's colour lookup table (LUT) files: the entries of the LUT list, and the populator, importer
// and remover that work on the .cube files of the built-in and the user's LUT folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Prism.Events;
using PropertyPanel.Interfaces;
using SystemInterface.IO;
using WPFSharedFiles.Dialogs;

namespace PropertyPanel.Interfaces
{
    public interface ILUTFileSourcePopulator
    {
        IEnumerable<WPFCommonFiles.LUTs.ILUTSource> PopulateAll();
        IEnumerable<WPFCommonFiles.LUTs.ILUTSource> PopulateUser();
    }

    public interface ILUTFileImporter
    {
        void ImportFilesWithImportDialog();
    }

    public interface ILUTFileRemover
    {
        /// <summary>Removes the user's LUT files that the person chooses; true when any was removed.</summary>
        bool Remove();
    }
}

namespace WPFCommonFiles.LUTs
{
    /// <summary>An entry of the LUT list: a file, a command or a separator.</summary>
    public interface ILUTSource
    {
        string DisplayName { get; }
    }

    public class LUTFileSource : ILUTSource
    {
        public LUTFileSource(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
        public string DisplayName => Path.GetFileNameWithoutExtension(FileName);
    }

    public class LUTCommandSource : ILUTSource
    {
        public LUTCommandSource(string displayName, ICommand command)
        {
            DisplayName = displayName;
            Command = command;
        }

        public string DisplayName { get; }
        public ICommand Command { get; }
    }

    public class Separator : ILUTSource
    {
        public string DisplayName => string.Empty;
    }

    public class ImportLUTFilesFinishedEvent : PubSubEvent
    {
    }

    public class LUTsMigrated : PubSubEvent
    {
    }

    public class LUTFileSourcePopulator : ILUTFileSourcePopulator
    {
        public const string LutFilePattern = "*.cube";
        private readonly IDirectory _directory;
        private readonly string _builtInFolder;

        public LUTFileSourcePopulator(IDirectory directory, string builtInFolder, string userFolder)
        {
            _directory = directory;
            _builtInFolder = builtInFolder;
            UserFolder = userFolder;
        }

        public string UserFolder { get; }

        public IEnumerable<ILUTSource> PopulateAll() => Populate(_builtInFolder).Concat(PopulateUser()).ToList();

        public IEnumerable<ILUTSource> PopulateUser() => Populate(UserFolder).ToList();

        private IEnumerable<ILUTSource> Populate(string folder) =>
            folder != null && _directory.Exists(folder)
                ? _directory.GetFiles(folder, LutFilePattern).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).Select(f => new LUTFileSource(f))
                : Enumerable.Empty<ILUTSource>();
    }

    /// <summary>Copies the .cube files chosen in the open-file dialog into the user's LUT folder.</summary>
    public class LUTFileImporter : ILUTFileImporter
    {
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly IEventAggregator _eventAggregator;
        private readonly string _userFolder;

        public LUTFileImporter(IFile file, IDirectory directory, IOpenFileDialogWrapper openFileDialogWrapper, IEventAggregator eventAggregator, string userFolder)
        {
            _file = file;
            _directory = directory;
            _openFileDialogWrapper = openFileDialogWrapper;
            _eventAggregator = eventAggregator;
            _userFolder = userFolder;
        }

        public void ImportFilesWithImportDialog()
        {
            _openFileDialogWrapper.CreateFileDialog();
            _openFileDialogWrapper.Multiselect = true;
            _openFileDialogWrapper.Filter = "LUT files (*.cube)|" + LUTFileSourcePopulator.LutFilePattern;
            var chosen = _openFileDialogWrapper.ShowDialog() ? _openFileDialogWrapper.FileNames : new string[0];
            _openFileDialogWrapper.ResetFileDialog();

            var lutFiles = chosen.Where(f => string.Equals(Path.GetExtension(f), ".cube", StringComparison.OrdinalIgnoreCase) && _file.Exists(f)).ToList();
            if (!lutFiles.Any())
            {
                return;
            }

            _directory.CreateDirectory(_userFolder);
            foreach (var lutFile in lutFiles)
            {
                _file.Copy(lutFile, Path.Combine(_userFolder, Path.GetFileName(lutFile)), true);
            }
            _eventAggregator.GetEvent<ImportLUTFilesFinishedEvent>().Publish();
        }
    }

    /// <summary>Deletes the user's LUT files that the host's choice (its remove dialog) picks.</summary>
    public class LUTFileRemover : ILUTFileRemover
    {
        private readonly IFile _file;
        private readonly ILUTFileSourcePopulator _populator;
        private readonly Func<IReadOnlyList<LUTFileSource>, IEnumerable<LUTFileSource>> _chooseFilesToRemove;

        public LUTFileRemover(IFile file, ILUTFileSourcePopulator populator, Func<IReadOnlyList<LUTFileSource>, IEnumerable<LUTFileSource>> chooseFilesToRemove)
        {
            _file = file;
            _populator = populator;
            _chooseFilesToRemove = chooseFilesToRemove;
        }

        public bool Remove()
        {
            var userFiles = _populator.PopulateUser().OfType<LUTFileSource>().ToList();
            var chosen = userFiles.Count == 0 ? new List<LUTFileSource>() : _chooseFilesToRemove(userFiles).ToList();
            foreach (var lut in chosen)
            {
                _file.Delete(lut.FileName);
            }
            return chosen.Count > 0;
        }
    }
}
