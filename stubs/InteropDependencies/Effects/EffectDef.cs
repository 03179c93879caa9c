// Stand-in for the host's InteropDependencies.Effects.EffectDef: an effect or behavior by model name and category.
namespace InteropDependencies.Effects
{
    public class EffectDef
    {
        public string ModelName { get; set; }
        public string Category { get; set; }
    }
}
