// Stand-in for the host's InteropDependencies.ApplicationInfo.IProgramInfoGate: where the editor keeps its files.
namespace InteropDependencies.ApplicationInfo
{
    public partial interface IProgramInfoGate
    {
    }
}
