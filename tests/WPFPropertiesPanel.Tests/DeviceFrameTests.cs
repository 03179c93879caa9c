/*
 * Tests device frame listing, import, removal, migration and selection, plus the placeholder note
 * and name, on real files under a fresh temporary folder. The constructor points the editor's
 * program and app-data folders into that folder, fixes the UI culture to en-US, and stores each
 * ImportFinished event in _imported, so a test calls the importer and then reads the result.
 * Dispose restores the culture and deletes the folder. Helpers write plain files and zip packages,
 * build the populator and view model, and supply a dialog that ticks every frame and answers the
 * confirmation with a fixed value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using CommonFilesInterfaces.Dialogs;
using Downloads;
using EditorHost;
using InteropDependencies.PropertiesPanel;
using Prism.Events;
using SharedManagedTypes.IOHelpers;
using SystemWrapper.IO;
using SystemWrapper.IO.Compression;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Zip;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.DeviceFrames;
using WPFPropertiesPanel.PlaceholderMedia;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;
using WPFSharedFiles.DownloadAssets;
using WPFSharedFiles.Logging;

namespace WPFPropertiesPanel.Tests
{
    /// <summary>The device frames and placeholder media as the example creates them with the editor stand-in, on frames
    /// and packages made in a temporary folder.</summary>
    public class DeviceFrameTests : IDisposable
    {
        /// <summary>
        /// Import messages wrap each package path in newlines, so the expected texts are built with
        /// this.
        /// </summary>
        private static readonly string NL = Environment.NewLine;
        private readonly Editor _editor = new Editor();
        /// <summary>
        /// A new GUID per test instance keeps each test's files apart.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "device-frame-tests-" + Guid.NewGuid());
        /// <summary>
        /// The culture from before the test, put back in Dispose because the constructor and one
        /// test change it.
        /// </summary>
        private readonly CultureInfo _culture = CultureInfo.CurrentUICulture;
        private readonly AssetStoreDownloadMediator _mediator = new AssetStoreDownloadMediator();
        private readonly DeviceFrameImporter _importer;
        private ImportFinishedEventArgs _imported;

        public DeviceFrameTests()
        {
            _editor.ProgramInfo.ProgramFolder = Path.Combine(_root, "Program");
            // OldDownloaded sits beside this folder under 2.0 and is the source the migration
            // tests read from.
            _editor.ProgramInfo.LocalAppDataPath = Path.Combine(_root, "AppData", "3.0");
            // Frame names are looked up by language, so en-US matches the "en" entry written in
            // MakeFrames.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            _importer = new DeviceFrameImporter(new ZipSlipChecker(), _editor.ProgramInfo, new DirectoryWrap(), new FileWrap(), new ZipFileWrap(), _mediator);
            // Only the last ImportFinished event is kept; each test asserts on it right after the
            // call that raised it.
            _importer.ImportFinished += (s, e) => _imported = e;
        }

        public void Dispose()
        {
            CultureInfo.CurrentUICulture = _culture;
            // Some tests write nothing, so the folder may not exist.
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }

        private string BuiltIn => _editor.ProgramInfo.GetDeviceFrameFolder();
        private string Downloaded => _editor.ProgramInfo.GetDownloadedDeviceFrameFolder();
        private string OldDownloaded => Path.Combine(_root, "AppData", "2.0", "DeviceFrames");

        /// <summary>
        /// Creates the parent folders first; the text defaults to one character, and an empty text
        /// makes a zero-length file.
        /// </summary>
        private static string Write(string path, string text = "x")
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Each entry name is written as given, even a relative path that climbs out of the target
        /// folder, and each entry holds one character.
        /// </summary>
        private string MakeZip(string name, params string[] entries)
        {
            var path = Path.Combine(_root, "packages", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var entry in entries)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(entry).Open()))
                    {
                        writer.Write("x");
                    }
                }
            }
            return path;
        }

        private DeviceFramePopulator CreatePopulator() => new DeviceFramePopulator(new DirectoryWrap(), _editor.PropertiesPanel, _editor.ProgramInfo);

        private DeviceFramesViewModel CreateViewModel(IDeviceFrameDialogDisplayer displayer = null)
        {
            // Without a given dialog, one that declines the confirmation is used; Initialize runs
            // before the view model is returned.
            var viewModel = new DeviceFramesViewModel(_editor.PropertiesPanel, new GetPropertySetterProvider(_editor.EditAllAnimations), CreatePopulator(),
                                                      _importer, displayer ?? new RemoverDialog(false));
            viewModel.Initialize();
            return viewModel;
        }

        /// <summary>A built-in phone frame (named in its metadata) and an imported tablet frame.</summary>
        private void MakeFrames()
        {
            // phone gets a display name through DeviceFrameNames, keyed by file name and then
            // language; tablet has none.
            Write(Path.Combine(BuiltIn, "phone.mp4"));
            Write(Path.Combine(Downloaded, "tablet.mp4"));
            _editor.PropertiesPanel.DeviceFrameNames["phone.mp4"] = new Dictionary<string, string> { ["en"] = "Phone" };
        }

        [Fact]
        public void InstalledFramesAreListedBuiltInFirstWithTheirNames()
        {
            MakeFrames();
            // A non-mp4 file and an empty mp4 are expected to be left out of the list.
            Write(Path.Combine(Downloaded, "notes.txt"));
            Write(Path.Combine(Downloaded, "broken.mp4"), "");
            var frames = CreateViewModel().DeviceFramesOnDisk;
            // Built-in frames come first and are not removable; a frame with no name entry shows
            // its file name without the extension; Source equals Folder followed by FileName.
            Assert.Equal(new[] { "phone.mp4", "tablet.mp4" }, frames.Select(f => Path.GetFileName(f.Source)));
            Assert.Equal(new[] { "Phone", "tablet" }, frames.Select(f => f.Name));
            Assert.Equal(new[] { false, true }, frames.Select(f => f.IsRemovable));
            Assert.Equal(frames[1].Source, frames[1].Folder + frames[1].FileName);
        }

        [Fact]
        public void FramesNeedTheirFoldersAndANameNeedsAKnownLanguage()
        {
            var populator = CreatePopulator();
            // With no frame folders at all, the populator returns an empty list.
            Assert.Empty(populator.PopulateDeviceFrames());
            MakeFrames();
            // Under the invariant culture no language matches, so every name comes back empty,
            // tablet's file-name fallback included.
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
            Assert.Equal(new[] { "", "" }, populator.PopulateDeviceFrames().Select(f => f.Name));
        }

        [Fact]
        public void ImportUnpacksAPackageOnceAndTheListFollows()
        {
            var viewModel = CreateViewModel();
            var package = MakeZip("watch.zip", "watch.mp4");
            // A first import unpacks the entry into the downloaded folder and reports success with
            // the package path between newlines; the view model's list and message follow without
            // a manual refresh.
            _importer.ImportDeviceFrames(new[] { package });
            Assert.True(_imported.Success && !_imported.Error && !_imported.FromAssetStore && _imported.ShowImportResultMessage);
            Assert.Equal(string.Format(Resources.IDS_Device_Frames_Successfully_Imported, NL + package + NL), _imported.Message);
            Assert.True(File.Exists(Path.Combine(Downloaded, "watch.mp4")));
            Assert.Equal("watch.mp4", Assert.Single(viewModel.DeviceFramesOnDisk).FileName);
            Assert.Equal(_imported.Message, viewModel.ImportResultMessage);

            // Importing the same package again is neither a success nor an error, and the message
            // says it was already imported.
            _importer.ImportDeviceFrames(new[] { package });
            Assert.False(_imported.Success || _imported.Error);
            Assert.Equal(string.Format(Resources.IDS_Device_Frame_Already_Imported, NL + package + NL), _imported.Message);
        }

        [Fact]
        public void APackageLeavingTheFolderStopsTheWholeImport()
        {
            var good = MakeZip("good.zip", "ok.mp4");
            // The bad package's entry would land outside the folder; the whole batch fails, so
            // even the good package's file is not written and its path is missing from the
            // message.
            var bad = MakeZip("bad.zip", "../evil.mp4");
            _importer.ImportDeviceFrames(new[] { good, bad });
            Assert.True(_imported.Error);
            Assert.False(_imported.Success);
            Assert.Contains(NL + bad + NL, _imported.Message);
            Assert.DoesNotContain(good, _imported.Message);
            Assert.False(File.Exists(Path.Combine(Downloaded, "ok.mp4")));
            Assert.False(File.Exists(Path.Combine(_editor.ProgramInfo.LocalAppDataPath, "evil.mp4")));
        }

        [Fact]
        public void AFileThatIsNoPackageCannotBeImported()
        {
            // A .zip name with plain text inside is reported as unable to import.
            var plain = Write(Path.Combine(_root, "packages", "plain.zip"), "not a zip");
            _importer.ImportDeviceFrames(new[] { plain });
            Assert.True(_imported.Error);
            Assert.Equal(string.Format(Resources.IDS_Device_Frames_Unable_To_Import, NL + plain + NL), _imported.Message);
        }

        [Fact]
        public void CopiedFramesSkipBuiltInNamesAndKeepExistingFiles()
        {
            var viewModel = CreateViewModel();
            MakeFrames();
            // An older tablet.mp4 already in the downloaded folder must survive the copy.
            Write(Path.Combine(Downloaded, "tablet.mp4"), "old");
            var laptop = Write(Path.Combine(_root, "new", "laptop.mp4"));
            var phone = Write(Path.Combine(_root, "new", "phone.mp4"));
            var tablet = Write(Path.Combine(_root, "new", "tablet.mp4"), "new");
            // Copying skips phone because a built-in frame has that name, and it leaves the
            // existing tablet untouched; the message still lists laptop and tablet, no result
            // message is shown, and the list holds three frames.
            _importer.CopyDeviceFrameFiles(new[] { laptop, phone, tablet });
            Assert.True(_imported.Success);
            Assert.False(_imported.ShowImportResultMessage);
            Assert.Equal(string.Format(Resources.IDS_Device_Frames_Successfully_Imported, NL + laptop + NL + tablet + NL), _imported.Message);
            Assert.True(File.Exists(Path.Combine(Downloaded, "laptop.mp4")));
            Assert.False(File.Exists(Path.Combine(Downloaded, "phone.mp4")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(Downloaded, "tablet.mp4")));
            Assert.Equal(3, viewModel.DeviceFramesOnDisk.Count);
            Assert.Null(viewModel.ImportResultMessage);
        }

        [Fact]
        public void AnAssetStoreDownloadIsImportedAndItsStatusReported()
        {
            var package = MakeZip("watch.zip", "watch.mp4");
            // Each finished download returns a key into Statuses: the first import is flagged
            // FromAssetStore and marked COMPLETE, the repeat is marked ERROR even though its
            // import event carries no error.
            var first = _mediator.DeviceFrameDownloadFinished(package);
            Assert.True(_imported.FromAssetStore);
            Assert.Equal(DownloadStatus.COMPLETE, _mediator.Statuses[first]);
            var second = _mediator.DeviceFrameDownloadFinished(package);
            Assert.False(_imported.Error);
            Assert.Equal(DownloadStatus.ERROR, _mediator.Statuses[second]);
        }

        /// <summary>Does what DeviceFrameDialogDisplayer does, without its window: the person ticks every frame and presses
        /// Delete, then answers the confirmation.</summary>
        private class RemoverDialog : IDeviceFrameDialogDisplayer, IConfirmationDialogWrapper
        {
            private readonly bool _confirm;

            public RemoverDialog(bool confirm)
            {
                _confirm = confirm;
            }

            public List<string> Questions { get; } = new List<string>();
            public FileRemoverDialogViewModel Dialog { get; private set; }

            /// <summary>
            /// Presses the primary button once with nothing ticked, then ticks every file and
            /// presses again; it returns true only when DialogResult is true.
            /// </summary>
            public bool ShowRemoveDeviceFramesDialog(IEnumerable<DeviceFrameViewModel> deviceFrames)
            {
                Dialog = new FileRemoverDialogViewModel(new FileWrap(), this, deviceFrames.Select(f => new RemovableFile(f.Name, f.Source, f.IsRemovable)).ToList(),
                                                        new DeviceFrameFileRemoverDialogTextProvider());
                Dialog.PrimaryButtonCommand.Execute(null);
                foreach (var file in Dialog.Files)
                {
                    file.IsChecked = true;
                }
                Dialog.PrimaryButtonCommand.Execute(null);
                return Dialog.DialogResult == true;
            }

            /// <summary>
            /// Records header and message joined by "|" so a test can check the confirmation text,
            /// and answers with the value given to the constructor.
            /// </summary>
            public bool ShowConfirmation(string header, string message)
            {
                Questions.Add(header + "|" + message);
                return _confirm;
            }
        }

        [Fact]
        public void RemovingDeletesTheImportedFramesOnceConfirmed()
        {
            MakeFrames();
            var dialog = new RemoverDialog(true);
            var viewModel = CreateViewModel(dialog);
            Assert.True(viewModel.RemoveDeviceFramesCommand.CanExecute(null));
            // Once confirmed, only the imported tablet is deleted and the built-in phone stays;
            // with no removable frame left, the command can no longer execute.
            viewModel.RemoveDeviceFramesCommand.Execute(null);
            Assert.Equal(Resources.IDS_Remove_Device_Frames + "|" + Resources.IDS_Remove_Device_Frames_Confirmation_Message, Assert.Single(dialog.Questions));
            Assert.False(File.Exists(Path.Combine(Downloaded, "tablet.mp4")));
            Assert.True(File.Exists(Path.Combine(BuiltIn, "phone.mp4")));
            Assert.Equal("phone.mp4", Assert.Single(viewModel.DeviceFramesOnDisk).FileName);
            Assert.False(viewModel.RemoveDeviceFramesCommand.CanExecute(null));
        }

        /// <summary>
        /// The rule decides whether a source folder is migrated into a destination; tests pass
        /// either the editor's own rule or one that records its arguments.
        /// </summary>
        private DeviceFrameMigrator CreateMigrator(ErrorLogger logger, SharedManagedTypes.UserDataMigration.ShouldMigrateBasedOnLocationFunction rule) =>
            new DeviceFrameMigrator(new DirectoryWrap(), new HardLink(), new DeviceFramePathProvider(_editor.ProgramInfo), logger, rule);

        [Fact]
        public void MigrationLinksThePreviousVersionsFramesOnce()
        {
            // The migrated file is a hard link, so appending to the old file shows up in the new
            // one.
            var old = Write(Path.Combine(OldDownloaded, "a.mp4"), "abc");
            var logger = new ErrorLogger();
            CreateMigrator(logger, _editor.ShouldMigrateBasedOnLocation).Migrate();
            var migrated = Path.Combine(Downloaded, "a.mp4");
            File.AppendAllText(old, "d");
            Assert.Equal("abcd", File.ReadAllText(migrated));
            Assert.Equal("a.mp4", Assert.Single(CreatePopulator().PopulateDeviceFrames()).FileName);

            // After a first run, deleting the linked file and migrating again brings nothing back,
            // and no error is logged along the way.
            File.Delete(migrated);
            CreateMigrator(logger, _editor.ShouldMigrateBasedOnLocation).Migrate();
            Assert.False(File.Exists(migrated));
            Assert.Empty(logger.Errors);
        }

        [Fact]
        public void AFailedMigrationIsLoggedNotThrown()
        {
            Write(Path.Combine(OldDownloaded, "a.mp4"));
            Write(Path.Combine(Downloaded, "a.mp4"));
            var logger = new ErrorLogger();
            var paths = new List<string>();
            // Both folders already hold a.mp4, so linking fails; the rule receives the old folder
            // and then the new one, and the failure ends up as one logged message with an
            // IOException instead of escaping Migrate.
            CreateMigrator(logger, (source, destination) => { paths.Add(source); paths.Add(destination); return true; }).Migrate();
            Assert.Equal(new[] { OldDownloaded, Downloaded }, paths);
            Assert.Equal("There was a problem with trying to migrate device frames.", Assert.Single(logger.Errors));
            Assert.IsAssignableFrom<IOException>(Assert.Single(logger.Exceptions));
        }

        [Fact]
        public void AChosenFrameReachesTheEditorAndTheEditorsFrameIsShown()
        {
            MakeFrames();
            // With EditAllAnimations on, the choice goes out through the delayed setter.
            _editor.EditAllAnimations.EditAllAnimations = true;
            var viewModel = CreateViewModel();
            var tablet = viewModel.DeviceFramesOnDisk[1];
            viewModel.SetSelectedDeviceFrameCommand.Execute(tablet);
            Assert.Equal("tablet.mp4", _editor.PropertiesPanel.Values[PropertyType.DeviceFrameType]);
            Assert.Equal(PropertySetter.DelayedPropertySetter, _editor.PropertiesPanel.LastPropertySetter);
            Assert.Same(tablet, viewModel.SelectedDeviceFrame);
            Assert.Equal("tablet.mp4", viewModel.LastDeviceFrameName);

            // SetDeviceFrame matches file names ignoring case and selects phone without writing to
            // the editor; the choice survives a repopulate and an indeterminate spell, and an
            // unknown name selects nothing.
            viewModel.SetDeviceFrame("PHONE.mp4");
            Assert.Equal("phone.mp4", viewModel.SelectedDeviceFrame.FileName);
            Assert.Equal("tablet.mp4", _editor.PropertiesPanel.Values[PropertyType.DeviceFrameType]);
            viewModel.PopulateDeviceFrames();
            Assert.Equal("phone.mp4", viewModel.SelectedDeviceFrame.FileName);
            viewModel.IsDeviceFrameTypeIndeterminate = true;
            Assert.Null(viewModel.SelectedDeviceFrame);
            viewModel.IsDeviceFrameTypeIndeterminate = false;
            Assert.Equal("phone.mp4", viewModel.SelectedDeviceFrame.FileName);
            viewModel.SetDeviceFrame("watch.mp4");
            Assert.Null(viewModel.SelectedDeviceFrame);
        }

        [Fact]
        public void TheChosenFrameIsShownBackAndARevertShowsTheClipsOwn()
        {
            MakeFrames();
            var viewModel = CreateViewModel();
            var selection = new TimelineSelectionState(new CalloutSelectionStateViewModel(), _editor.PropertiesPanel, new EventAggregator());
            // Discarded after construction; the test relies on its set-up with these parts, not on
            // any of its members.
            _ = new PropertiesPanelViewModel(_editor.PropertiesPanel, _editor.ProgramInfo, _editor.UrlLauncher, _editor.Interop)
            {
                TimelineSelectionState = selection, CalloutSelectionState = new CalloutSelectionStateViewModel(),
                SelectedTabManager = new SelectedTabManager(selection, new AvailableTabsState()), DeviceFrames = viewModel
            };
            // The clip's own frame is null, and a revert returns to it.
            _editor.PropertiesPanel.AddEffect(EffectCollections.DeviceFrameDef, (PropertyType.DeviceFrameType, null));
            _editor.Selection.Select(SelectionKind.VideoClip);
            viewModel.SetSelectedDeviceFrameCommand.Execute(viewModel.DeviceFramesOnDisk[1]);
            // A second selection refreshes the panel, so the chosen tablet is shown back and a
            // revert is offered.
            _editor.Selection.Select(SelectionKind.VideoClip);
            Assert.Equal("tablet.mp4", viewModel.SelectedDeviceFrame.FileName);
            Assert.True(viewModel.ShouldShowRevertDeviceFrameType);

            viewModel.RevertDeviceFrameCommand.Execute(null);
            Assert.Null(viewModel.SelectedDeviceFrame);
            Assert.False(viewModel.ShouldShowRevertDeviceFrameType);
        }

        [Fact]
        public void APlaceholdersNoteAndNameReachTheEditorOncePerChange()
        {
            var placeholder = new PlaceholderMediaPropertiesViewModel(_editor.PlaceholderMedia);
            // Setting the same note twice and then the name makes two changes in all; setting
            // MultipleSelected adds none.
            placeholder.Note = "call Ann";
            placeholder.Note = "call Ann";
            placeholder.Name = "Intro";
            placeholder.MultipleSelected = true;
            Assert.Equal("call Ann", _editor.PlaceholderMedia.Note);
            Assert.Equal("Intro", _editor.PlaceholderMedia.Name);
            Assert.Equal(2, _editor.PlaceholderMedia.ChangeCount);
        }
    }
}
