// Stand-in for the host's InteropDependencies.Effects.NoiseTrainingType: what the noise removal learns the noise from.
namespace InteropDependencies.Effects
{
    public enum NoiseTrainingType
    {
        Default,
        Analyzed
    }
}
