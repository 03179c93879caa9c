// Stand-in for the maker's WPFCommonFiles.DataTypes.ObjectId, kept with the host's types that carry it.
namespace WPFCommonFiles.DataTypes
{
    /// <summary>The editor's id of an object on the timeline (marker, behavior, ...).</summary>
    public readonly record struct ObjectId(long Value);
}
