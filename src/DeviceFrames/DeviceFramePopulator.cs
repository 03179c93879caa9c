/*
 * Builds the device frame view models by scanning two folders for .mp4 files. The folder list is
 * fixed at construction. Each scan caches every file's metadata through the properties panel,
 * keeps only the files whose caching succeeds, and names them for the current UI culture; frames
 * from the default folder are flagged as default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.PropertiesPanel;
using SystemInterface.IO;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFramePopulator : IDeviceFramePopulator
    {
        private const string mp4FileExtension = "*.mp4";
        private readonly IDirectory _directory;
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IProgramInfoGate _programInfoGate;
        /// <summary>
        /// Holds the default folder first and the downloaded folder second, and this order sets the
        /// order of the returned list.
        /// </summary>
        private List<string> _deviceFrameDirectories;

        public DeviceFramePopulator(IDirectory directory, IPropertiesPanel propertiesPanel, IProgramInfoGate programInfoGate)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            BuildDeviceFrameValidDirectoriesArray();
        }

        /// <summary>
        /// The folder paths are read only once here, so later changes to the gate's folders are not
        /// picked up by the scans.
        /// </summary>
        private void BuildDeviceFrameValidDirectoriesArray()
        {
            _deviceFrameDirectories = new List<string>()
            {
                _programInfoGate.GetDeviceFrameFolder(),
            };
            _deviceFrameDirectories.Add(_programInfoGate.GetDownloadedDeviceFrameFolder()); 
        }

        public List<DeviceFrameViewModel> PopulateDeviceFrames()
        {
            var deviceFrameViewModels = new List<DeviceFrameViewModel>();
            foreach (var deviceFrameDirectory in _deviceFrameDirectories)
            {
                // Missing folders are skipped rather than created, so without a downloaded folder
                // only the default frames are returned.
                if (_directory.Exists(deviceFrameDirectory))
                {
                    deviceFrameViewModels.AddRange(Populate(deviceFrameDirectory));
                }
            }
            return deviceFrameViewModels;
        }

        private List<DeviceFrameViewModel> Populate(string deviceFrameDirectory)
        {
            var deviceFrameViewModels = new List<DeviceFrameViewModel>();
            
            // Uses exact string comparison, so a path differing only in case or by a trailing
            // separator counts as not default.
            var isDefaultDeviceFrame = deviceFrameDirectory == _programInfoGate.GetDeviceFrameFolder();
            var deviceFrameFileNames = _directory.GetFiles(deviceFrameDirectory, mp4FileExtension);
            foreach (var dffile in deviceFrameFileNames)
            {
                // The file name is the cache key and the full path is the source; a false result
                // drops the file from the list.
                var result = _propertiesPanel.CacheDeviceFrameMetaDataForFile(Path.GetFileName(dffile), dffile);
                if (result)
                {
                    var displayName = GetDeviceFrameNameForCurrentCulture(dffile);
                    var vm = new DeviceFrameViewModel
                    {
                        Name = displayName,
                        Source = dffile,
                        IsDefaultDeviceFrame = isDefaultDeviceFrame
                    };
                    deviceFrameViewModels.Add(vm);
                }
            }
            return deviceFrameViewModels;
        }

        private string GetDeviceFrameNameForCurrentCulture(string deviceFramePathOnDisk)
        {
            string metadataPrefix = Thread.CurrentThread.CurrentUICulture.Name;
            // The UI culture name, such as en-US, is mapped to a metadata prefix; when the lookup
            // leaves no prefix, the display name is empty instead of falling back to another
            // language.
            SupportedDeviceFrameLanguages.CulturePrefixToMetadataPrefixDictionary.TryGetValue(metadataPrefix, out metadataPrefix);
            if (string.IsNullOrEmpty(metadataPrefix))
                return string.Empty;

            return _propertiesPanel.GetDeviceFrameDisplayName(metadataPrefix, deviceFramePathOnDisk);
        }
    }
}
