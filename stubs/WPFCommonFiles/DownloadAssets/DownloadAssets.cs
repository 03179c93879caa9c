// Stand-in for the maker's asset-store download types (Downloads, WPFCommonFiles.DownloadAssets).
using System;

namespace Downloads
{
    public enum DownloadStatus
    {
        COMPLETE,
        ERROR
    }
}

namespace WPFCommonFiles.DownloadAssets
{
    /// <summary>A finished asset-store download: its id and the file it was saved to.</summary>
    public class AssetStoreDownloadBaseEventArgs : EventArgs
    {
        public Guid Guid { get; set; }
        public string DownloadFileName { get; set; }
    }
}
