// Plain stand-in of the editor's IPropertiesPanel: keeps the effects of its selection, the property values, ease in
// and out and presets, and changes them as the panel asks.
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Annotations;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;

namespace EditorHost
{
    public class EditorPropertiesPanel : IPropertiesPanel
    {
        /// <summary>Effects on the selected media.</summary>
        public List<EffectDef> Effects { get; } = new List<EffectDef>();
        /// <summary>Property values that differ from their defaults; a revert removes them.</summary>
        public Dictionary<PropertyType, object> Values { get; } = new Dictionary<PropertyType, object>();
        public Dictionary<string, double> EaseIn { get; } = new Dictionary<string, double>();
        public Dictionary<string, double> EaseOut { get; } = new Dictionary<string, double>();
        /// <summary>Effect presets by name, each with the effect's model name.</summary>
        public Dictionary<string, string> EffectPresets { get; } = new Dictionary<string, string>();
        public int AnnotationPresetCount { get; private set; }
        public string TransitionName { get; private set; }
        /// <summary>The setter the panel asked for with its last change.</summary>
        public PropertySetter LastPropertySetter { get; private set; }

        public void RemoveEffectsWithName(string effectModelName) => Effects.RemoveAll(e => e.ModelName == effectModelName);

        public void RevertEffect(string effectModelName, IEnumerable<PropertyType> properties, PropertySetter propertySetter) =>
            RevertPropertyValues(properties, propertySetter);

        public void RevertPropertyValues(IEnumerable<PropertyType> properties, PropertySetter propertySetter)
        {
            foreach (var property in properties.ToList())
            {
                Values.Remove(property);
            }
            LastPropertySetter = propertySetter;
        }

        public void RevertPropertyValue(PropertyType property, PropertySetter propertySetter) =>
            RevertPropertyValues(new[] { property }, propertySetter);

        public void RevertCalloutSectionPropertyValue(PropertyType property, CalloutType calloutType, PropertySetter propertySetter) =>
            RevertPropertyValues(new[] { property }, propertySetter);

        public void RevertEffectEaseIn(string effectModelName) => EaseIn.Remove(effectModelName);

        public void RevertEffectEaseOut(string effectModelName) => EaseOut.Remove(effectModelName);

        public void MakeEffectPreset(string effectModelName, string presetName) => EffectPresets[presetName] = effectModelName;

        public void MakeAnnotationPreset() => AnnotationPresetCount++;

        public void ChangeTransitionName(string transitionName) => TransitionName = transitionName;
    }
}
