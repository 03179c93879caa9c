using System;
using System.Linq;
using System.Windows.Controls;
using InteropDependencies.PropertiesPanel;
using SharedManagedTypes.IOHelpers;
using SystemWrapper.IO;
using SystemWrapper.IO.Compression;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Zip;
using WPFPropertiesPanel.DeviceFrames;
using WPFPropertiesPanel.PlaceholderMedia;
using WPFSharedFiles.DownloadAssets;
using WPFSharedFiles.Logging;

namespace WPFPropertiesPanel.Example
{
    /// <summary>The device frames and the placeholder media.</summary>
    public partial class Host
    {
        public DeviceFrameImporter DeviceFrameImporter { get; private set; }
        /// <summary>The editor's asset store tells the panel through it when it has downloaded a device-frame package.</summary>
        public AssetStoreDownloadMediator AssetStoreDownloads { get; } = new AssetStoreDownloadMediator();
        public DeviceFramesViewModel DeviceFrames { get; private set; }
        public PlaceholderMediaPropertiesViewModel PlaceholderMedia { get; private set; }

        partial void CreateDeviceFrames()
        {
            var panel = Editor.PropertiesPanel;
            var directory = new DirectoryWrap();
            var file = new FileWrap();
            // The user's frames of the previous version are carried over before the first listing.
            new DeviceFrameMigrator(directory, new HardLink(), new DeviceFramePathProvider(Editor.ProgramInfo), new ErrorLogger(),
                                    Editor.ShouldMigrateBasedOnLocation).Migrate();
            DeviceFrameImporter = new DeviceFrameImporter(new ZipSlipChecker(), Editor.ProgramInfo, directory, file, new ZipFileWrap(),
                                                          AssetStoreDownloads);
            DeviceFrames = new DeviceFramesViewModel(panel, PropertySetterProvider, new DeviceFramePopulator(directory, panel, Editor.ProgramInfo),
                                                     DeviceFrameImporter, new DeviceFrameDialogDisplayer(file));
            DeviceFrames.Initialize();
            // The selected clip has the device frame effect, with no frame of its own; the visual tab shows it through its template selector.
            panel.AddEffect(EffectCollections.DeviceFrameDef, (PropertyType.DeviceFrameType, null));
            PlaceholderMedia = new PlaceholderMediaPropertiesViewModel(Editor.PlaceholderMedia);
        }

        partial void UpdateDeviceFrames(UpdateUIEventArgs args)
        {
            PlaceholderMedia.MultipleSelected = TimelineSelectionState.Multiselect;
            PlaceholderMedia.Name = Editor.PlaceholderMedia.Name;
            PlaceholderMedia.Note = Editor.PlaceholderMedia.Note;
        }

        partial void AddDeviceFrameViews(Panel views)
        {
            // The editor's import: packages (.zip) are unpacked, frame videos (.mp4) copied.
            var import = new Button { Content = "Import device frames..." };
            import.Click += (sender, e) =>
            {
                var dialog = new Microsoft.Win32.OpenFileDialog { Multiselect = true, Filter = "Device frames (*.zip;*.mp4)|*.zip;*.mp4" };
                if (dialog.ShowDialog() != true)
                {
                    return;
                }
                var packages = dialog.FileNames.Where(f => f.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)).ToList();
                var videos = dialog.FileNames.Except(packages).ToList();
                if (packages.Any())
                {
                    DeviceFrameImporter.ImportDeviceFrames(packages);
                }
                if (videos.Any())
                {
                    DeviceFrameImporter.CopyDeviceFrameFiles(videos);
                }
            };
            views.Children.Add(import);

            // The editor's asset store: it downloads a device-frame package (here the package the person picks) and says so.
            var download = new Button { Content = "Asset store: download a device-frame package..." };
            download.Click += (sender, e) =>
            {
                var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Device-frame packages (*.zip)|*.zip" };
                if (dialog.ShowDialog() == true)
                {
                    AssetStoreDownloads.DeviceFrameDownloadFinished(dialog.FileName);
                }
            };
            views.Children.Add(download);
        }
    }
}
