// Stand-in for the maker's WPFCommonFiles.Audiate: hands a clip to the maker's audio editing program, and the event
// that tells the panel its link state changed.
using Prism.Events;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Audiate
{
    public interface IAudiateIntegration
    {
        void EditInAudiate(string fileName, ObjectId objectId, bool hasVideo);
        /// <summary>Brings back the running edit of a linked clip.</summary>
        void LaunchAudiateFromLinking();
    }
}

namespace WPFCommonFiles.Events
{
    /// <summary>Raised when an edit in the audio editing program starts or ends.</summary>
    public class AudiateLinkStateChangedEvent : PubSubEvent<bool>
    {
    }
}
