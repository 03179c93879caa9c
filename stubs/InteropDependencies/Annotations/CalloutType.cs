// Stand-in for the host's InteropDependencies.Annotations.CalloutType.
namespace InteropDependencies.Annotations
{
    public enum CalloutType
    {
        RemixShape17,
        RemixLine,
        Keystrokes,
        Sketch,
        SpotlightOrPixelate
    }
}
