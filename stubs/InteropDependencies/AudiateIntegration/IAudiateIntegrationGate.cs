// Stand-in for the host's InteropDependencies.AudiateIntegration: whether the selected clip is linked to the maker's
// audio editing program, and whether an edit there is running.
using System;
using WPFCommonFiles.DataTypes;

namespace InteropDependencies.AudiateIntegration
{
    public interface IAudiateIntegrationGate
    {
        event EventHandler AudiateMetaDataAdded;
        event EventHandler AudiateMetaDataRemoved;
        bool SingleMediaSelectedHasMetadata();
        AudiateEditInfo GetAudiateEditInfo();
        bool IsEditingInAudiate();
        /// <summary>Drops the link of the selected clip; raises AudiateMetaDataRemoved.</summary>
        void RemoveAudiateMetaData();
    }

    /// <summary>The selected clip, as the audio editing program is asked to open it.</summary>
    public class AudiateEditInfo
    {
        public string FileName { get; set; }
        public ObjectId ObjectID { get; set; }
        public bool HasVideo { get; set; }
    }
}
