// Stand-in for the host's InteropDependencies.Media.MediaTypes.
namespace InteropDependencies.Media
{
    public enum MediaTypes
    {
        Video,
        Audio,
        Callout
    }
}
