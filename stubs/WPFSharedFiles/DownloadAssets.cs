// Stand-in for the maker's WPFSharedFiles.DownloadAssets asset-store download mediator: a plain stand-in with no
// network. The host says when a device frame download has finished; the mediator keeps the import status it is told.
using System;
using System.Collections.Generic;
using Downloads;
using WPFCommonFiles.DownloadAssets;

namespace WPFSharedFiles.DownloadAssets
{
    public interface IAssetStoreDownloadMediator
    {
        event EventHandler<AssetStoreDownloadBaseEventArgs> DeviceFrameDownloaded;
        void ImportFinished(ref Guid guid, DownloadStatus downloadStatus, string downloadFileName);
    }

    public class AssetStoreDownloadMediator : IAssetStoreDownloadMediator
    {
        public event EventHandler<AssetStoreDownloadBaseEventArgs> DeviceFrameDownloaded;

        /// <summary>Import status of each download, by its id.</summary>
        public Dictionary<Guid, DownloadStatus> Statuses { get; } = new Dictionary<Guid, DownloadStatus>();

        /// <summary>A device frame package has been downloaded to downloadFileName; returns the download's id.</summary>
        public Guid DeviceFrameDownloadFinished(string downloadFileName)
        {
            var guid = Guid.NewGuid();
            DeviceFrameDownloaded?.Invoke(this, new AssetStoreDownloadBaseEventArgs { Guid = guid, DownloadFileName = downloadFileName });
            return guid;
        }

        public void ImportFinished(ref Guid guid, DownloadStatus downloadStatus, string downloadFileName) => Statuses[guid] = downloadStatus;
    }
}
