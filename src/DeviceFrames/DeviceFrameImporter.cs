/*
 * Imports device frames into the downloaded device frame folder and reports each outcome through
 * ImportFinished. Archives picked by the user or delivered by the asset store download mediator
 * are checked for zip slip and then extracted, while loose frame files are copied instead. Both
 * paths share RunImport, which makes sure the destination exists, runs the given action and turns
 * the outcome or exception into event args with a formatted message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InteropDependencies.ApplicationInfo;
using SystemInterface.IO;
using SystemInterface.IO.Compression;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.Zip;
using WPFElementsRes.Properties;
using WPFSharedFiles.DownloadAssets;
using Environment = System.Environment;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFrameImporter : IDeviceFrameImporter
    {
        /// <summary>
        /// Raised once per import call or asset store download; ShowImportResultMessage is false
        /// only for plain file copies.
        /// </summary>
        public event EventHandler<ImportFinishedEventArgs> ImportFinished;

        private readonly IZipSlipChecker _zipSlipChecker;
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IZipFile _zipFile;
        private readonly IAssetStoreDownloadMediator _assetStoreDownloadMediator;

        public DeviceFrameImporter(IZipSlipChecker zipSlipChecker, IProgramInfoGate programInfoGate, IDirectory directory, IFile file, IZipFile zipFile,
            IAssetStoreDownloadMediator assetStoreDownloadMediator)
        {
            _zipSlipChecker = zipSlipChecker ?? throw new ArgumentNullException(nameof(zipSlipChecker));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _zipFile = zipFile ?? throw new ArgumentNullException(nameof(zipFile));
            _assetStoreDownloadMediator = assetStoreDownloadMediator ?? throw new ArgumentNullException(nameof(assetStoreDownloadMediator));
            _assetStoreDownloadMediator.DeviceFrameDownloaded += _assetStoreDownloadMediator_DeviceFrameDownloaded;
        }

        /// <summary>
        /// Handles one downloaded archive the same way as a user import and raises ImportFinished
        /// first. Only then does it hand the download's guid back to the mediator, with COMPLETE
        /// when Success is true and ERROR otherwise, which includes the zip slip and
        /// already-imported cases.
        /// </summary>
        private void _assetStoreDownloadMediator_DeviceFrameDownloaded(object sender, AssetStoreDownloadBaseEventArgs assetStoreDownloadBaseEventArgs)
        {
            var eventArgs = BuildEventArgsFromImport(new string[]{assetStoreDownloadBaseEventArgs.DownloadFileName});
            eventArgs.FromAssetStore = true;
            eventArgs.ShowImportResultMessage = true;
            ImportFinished?.Invoke(this, eventArgs);
            var downloadStatus = eventArgs.Success ? Downloads.DownloadStatus.COMPLETE : Downloads.DownloadStatus.ERROR;
            var guid = assetStoreDownloadBaseEventArgs.Guid;
            _assetStoreDownloadMediator.ImportFinished(ref guid, downloadStatus, assetStoreDownloadBaseEventArgs.DownloadFileName);
        }

        public void ImportDeviceFrames(IEnumerable<string> deviceFrames)
        {
            var eventArgs = BuildEventArgsFromImport(deviceFrames);
            eventArgs.FromAssetStore = false;
            eventArgs.ShowImportResultMessage = true;
            ImportFinished?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Copies files instead of extracting archives. Files whose name already exists in the
        /// default folder are dropped up front, and files already in the destination are skipped
        /// but still named in the message. Example: with a.mp4 in the default folder and b.mp4
        /// already downloaded, input [a.mp4, b.mp4, c.mp4] copies only c.mp4, and the message lists
        /// the b and c paths.
        /// </summary>
        public void CopyDeviceFrameFiles(IEnumerable<string> deviceFrameFiles)
        {
            Action<IEnumerable<string>, string> importAction = (files, destination) =>
            {
                foreach (var file in files)
                {
                    var destFileName = Path.Combine(destination, Path.GetFileName(file));
                    
                    if (!_file.Exists(destFileName))
                    {
                        _file.Copy(file, destFileName);
                    }
                }
            };

            var defaultDeviceFrameFolder = _programInfoGate.GetDeviceFrameFolder();
            // The filter is deferred, so its existence checks run each time RunImport enumerates
            // the sequence.
            var deviceFramesToProcess = deviceFrameFiles.Where(dff => !_file.Exists(Path.Combine(defaultDeviceFrameFolder, Path.GetFileName(dff))));

            var finishedEventArgs = RunImport(importAction, deviceFramesToProcess);
            finishedEventArgs.FromAssetStore = false;
            finishedEventArgs.ShowImportResultMessage = false;
            ImportFinished?.Invoke(this, finishedEventArgs);
        }

        private ImportFinishedEventArgs BuildEventArgsFromImport(IEnumerable<string> deviceFrames)
        {
            // One flagged archive rejects the whole batch before anything is extracted; the
            // message names only the flagged archives, and Error is true.
            var zipFilesContainingZipSlip = _zipSlipChecker.ZipFilesContainingZipSlip(deviceFrames);
            if (zipFilesContainingZipSlip.Any())
            {
                var message = string.Format(Resources.IDS_DeviceFrame_ZipSlip_Detected, "Camtasia", BuildDeviceFramesString(zipFilesContainingZipSlip));
                return new ImportFinishedEventArgs()
                {
                    Success = false,
                    Error = true,
                    Message = message
                };
            }

            Action<IEnumerable<string>, string> importAction = (files, destination) =>
            {
                foreach (var file in files)
                {
                    // Archives are extracted in order. If one throws, the earlier ones stay
                    // extracted, the rest are not attempted, and RunImport reports the whole batch
                    // as failed.
                    _zipFile.ExtractToDirectory(file, destination);
                }
            };
            return RunImport(importAction, deviceFrames);
        }

        /// <summary>
        /// The order of the catches matters: an IOException is reported as already imported with
        /// Error false, while any other exception is reported as a failure with Error true.
        /// </summary>
        private ImportFinishedEventArgs RunImport(Action<IEnumerable<string>, string> importAction, IEnumerable<string> deviceFrames)
        {
            string message;
            var deviceFramesString = BuildDeviceFramesString(deviceFrames);
            try
            {
                // The destination is always the downloaded folder, which is created on first use.
                var destination = _programInfoGate.GetDownloadedDeviceFrameFolder();
                if (!_directory.Exists(destination))
                {
                    _directory.CreateDirectory(destination);
                }
                importAction(deviceFrames, destination);
            }
            catch (IOException)
            {
                message = string.Format(Resources.IDS_Device_Frame_Already_Imported, deviceFramesString);
                return new ImportFinishedEventArgs()
                {
                    Success = false,
                    Error = false,
                    Message = message
                };
            }
            catch
            {
                message = string.Format(Resources.IDS_Device_Frames_Unable_To_Import, deviceFramesString);
                return new ImportFinishedEventArgs()
                {
                    Success = false,
                    Error = true,
                    Message = message
                };
            }

            message = string.Format(Resources.IDS_Device_Frames_Successfully_Imported, deviceFramesString);
            return new ImportFinishedEventArgs()
            {
                Success = true,
                Error = false,
                Message = message
            };
        }

        /// <summary>
        /// Puts each entry on its own line after a leading newline: [a.zip, b.zip] gives newline,
        /// a.zip, newline, b.zip, newline; an empty list gives a lone newline.
        /// </summary>
        private string BuildDeviceFramesString(IEnumerable<string> deviceFrames)
        {
            var deviceFramesString = Environment.NewLine;
            foreach (var deviceFrame in deviceFrames)
            {
                deviceFramesString += deviceFrame + Environment.NewLine;
            }
            return deviceFramesString;
        }
    }
}
