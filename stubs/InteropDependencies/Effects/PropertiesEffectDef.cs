// Stand-in for the host's effect definitions that carry their properties.
using System.Collections.Generic;
using InteropDependencies.Model;

namespace InteropDependencies.Effects
{
    /// <summary>An effect whose properties the editor describes at run time.</summary>
    public class PropertiesEffectDef : EffectDef
    {
        public List<DynamicProperty> Properties { get; set; } = new List<DynamicProperty>();
        /// <summary>The effect's ease in and out as the editor holds them.</summary>
        public EffectEasingData EasingData { get; set; }
    }

    /// <summary>The kind of control that edits a property.</summary>
    public enum ParameterUserInterfaceType
    {
        Numeric,
        Directional,
        Movement
    }
}
