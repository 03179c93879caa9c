/*
 * Links device frame files from a folder for an earlier major version into the folder for the
 * current one, so the files are available there without copying their data. Migrate takes the
 * destination from the path provider, derives the source path from it with MigrationPathModifier,
 * and lets the injected location function decide whether to go ahead. MigrateDeviceFrameFiles then
 * creates the destination directory and hard-links each file from the source into it under the
 * same file name. Any exception is logged and swallowed, so a failed migration never reaches the
 * caller.
 */
using System;
using System.IO;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.UserDataMigration;
using SystemInterface.IO;
using WPFCommonFiles;
using WPFSharedFiles.Logging;

namespace WPFPropertiesPanel.DeviceFrames
{
    /// <summary>
    /// All five dependencies are required; the constructor throws ArgumentNullException for any
    /// null, so the methods below never check them.
    /// </summary>
    public class DeviceFrameMigrator : IUserDataMigrator
    {
        private readonly IDirectory _directory;
        private readonly IHardLink _hardLink;
        private readonly IDeviceFramePathProvider _deviceFramePathProvider;
        private readonly IErrorLogger _errorLogger;
        private readonly ShouldMigrateBasedOnLocationFunction _shouldMigrateBasedOnLocationFunc;

        public DeviceFrameMigrator(
            IDirectory directory,
            IHardLink hardLink,
            IDeviceFramePathProvider deviceFramePathProvider,
            IErrorLogger errorLogger,
            ShouldMigrateBasedOnLocationFunction shouldMigrateBasedOnLocationFunc)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _hardLink = hardLink ?? throw new ArgumentNullException(nameof(hardLink));
            _deviceFramePathProvider =
                deviceFramePathProvider ?? throw new ArgumentNullException(nameof(deviceFramePathProvider));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _shouldMigrateBasedOnLocationFunc = shouldMigrateBasedOnLocationFunc ??
                                                throw new ArgumentNullException(nameof(shouldMigrateBasedOnLocationFunc));
        }

        public void Migrate()
        {
            var destinationPath = _deviceFramePathProvider.FilePath;
            // The source is the destination path with its major version replaced, so both paths
            // depend only on the provider's FilePath.
            var sourcePath = MigrationPathModifier.ReplaceMajorVersionInPath(destinationPath);

            // If the function returns false, nothing is created or linked, not even the
            // destination directory.
            if (!_shouldMigrateBasedOnLocationFunc.Invoke(sourcePath, destinationPath))
            {
                return;
            }

            MigrateDeviceFrameFiles(sourcePath, destinationPath);
        }

        private void MigrateDeviceFrameFiles(string sourcePath, string destinationPath)
        {
            try
            {
                // The directory is created before any link is made, because a hard link cannot be
                // created in a folder that does not exist.
                _directory.CreateDirectory(destinationPath);
                var existingFiles = _directory.GetFiles(sourcePath);

                foreach (var source in existingFiles)
                {
                    // Only the file name is kept from the source path, so every link lands
                    // directly in the destination folder with its original name.
                    var destination = Path.Combine(destinationPath, Path.GetFileName(source));
                    _hardLink.CreateHardLink(destination, source);
                }
            }
            catch(Exception ex)
            {
                // An exception from any step stops the loop, and links already made stay in place;
                // only the message and exception are logged.
                _errorLogger.LogError(NeverTranslateClass.NeverTranslate("There was a problem with trying to migrate device frames."));
                _errorLogger.LogException(ex);
            }
        }
    }
}
