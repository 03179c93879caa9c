// Stand-in for the host's InteropDependencies.Timeline.MatteModes: how a media matte uses the track above it.
namespace InteropDependencies.Timeline
{
    public enum MatteModes
    {
        MatteNone,
        MatteAlpha,
        MatteAlphaInverted,
        MatteLuminance,
        MatteLuminanceInverted
    }
}
