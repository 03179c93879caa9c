// Plain stand-in of the editor's IPropertiesPanel: keeps the effects of its selection, the property values, ease in
// and out and presets, and changes them as the panel asks.
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Annotations;
using InteropDependencies.Effects;
using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;

namespace EditorHost
{
    public partial class EditorPropertiesPanel : IPropertiesPanel
    {
        /// <summary>Effects on the selected media.</summary>
        public List<EffectDef> Effects { get; } = new List<EffectDef>();
        /// <summary>Property values that differ from their defaults; a revert removes them.</summary>
        public Dictionary<PropertyType, object> Values { get; } = new Dictionary<PropertyType, object>();
        public Dictionary<string, double> EaseIn { get; } = new Dictionary<string, double>();
        public Dictionary<string, double> EaseOut { get; } = new Dictionary<string, double>();
        public int AnnotationPresetCount { get; private set; }
        public string TransitionName { get; private set; }
        /// <summary>The setter the panel asked for with its last change.</summary>
        public PropertySetter LastPropertySetter { get; private set; }

        public void RemoveEffectsWithName(string effectModelName)
        {
            Effects.RemoveAll(e => e.ModelName == effectModelName);
            RemoveBehaviorsWithName(effectModelName);
        }

        public void RevertEffect(string effectModelName, IEnumerable<PropertyType> properties, PropertySetter propertySetter) =>
            RevertPropertyValues(properties, propertySetter);

        public void RevertPropertyValues(IEnumerable<PropertyType> properties, PropertySetter propertySetter)
        {
            foreach (var property in properties.ToList())
            {
                Values.Remove(property);
            }
            LastPropertySetter = propertySetter;
            RefreshPanel();
        }

        public void RevertPropertyValue(PropertyType property, PropertySetter propertySetter) =>
            RevertPropertyValues(new[] { property }, propertySetter);

        public void RevertCalloutSectionPropertyValue(PropertyType property, CalloutType calloutType, PropertySetter propertySetter) =>
            RevertCalloutSectionPropertyValues(new[] { property }, calloutType, propertySetter);

        public void RevertEffectEaseIn(string effectModelName) => EaseIn.Remove(effectModelName);

        public void RevertEffectEaseOut(string effectModelName) => EaseOut.Remove(effectModelName);

        public void MakeEffectPreset(string effectModelName, string presetName) { }

        public void MakeAnnotationPreset() => AnnotationPresetCount++;

        public void ChangeTransitionName(string transitionName) => TransitionName = transitionName;

        public void ChangeEffectIntPropertyValue(PropertyType property, int value, PropertySetter propertySetter) =>
            SetValue(property, value, propertySetter);

        public void ChangeEffectDoublePropertyValue(PropertyType property, double value, PropertySetter propertySetter) =>
            SetValue(property, value, propertySetter);

        public void ChangeEffectDoublePropertyValues(Dictionary<PropertyType, double> values, PropertySetter propertySetter)
        {
            foreach (var pair in values)
            {
                SetValue(pair.Key, pair.Value, propertySetter);
            }
        }

        public void ChangeEffectStringPropertyValue(PropertyType property, string value, PropertySetter propertySetter) =>
            SetValue(property, value, propertySetter);

        private void SetValue(PropertyType property, object value, PropertySetter propertySetter)
        {
            if (Defaults.TryGetValue(property, out var defaultValue) && Equals(defaultValue, value))
            {
                Values.Remove(property);
            }
            else
            {
                Values[property] = value;
            }
            LastPropertySetter = propertySetter;
            RefreshPanel();
        }

        /// <summary>After a change the panel made, the editor sends it its state again (not while it is sending it).</summary>
        internal void RefreshPanel()
        {
            if (!UIUpdating)
            {
                ForceUIUpdate();
            }
        }

        public void ChangeEffectEaseIn(string effectModelName, double seconds) => EaseIn[effectModelName] = seconds;

        public void ChangeEffectEaseOut(string effectModelName, double seconds) => EaseOut[effectModelName] = seconds;

        /// <summary>Values of the properties of effects that the editor describes at run time, by effect and property name.</summary>
        public Dictionary<(string Effect, string Property), object> EffectPropertyValues { get; } = new Dictionary<(string, string), object>();

        public void ChangeEffectPropertyValue(string effectModelName, DynamicProperty property, PropertySetter propertySetter)
        {
            EffectPropertyValues[(effectModelName, property.Name)] = property.Value;
            LastPropertySetter = propertySetter;
        }

        public void RevertEffectPropertyValue(string effectModelName, DynamicProperty property, PropertySetter propertySetter)
        {
            EffectPropertyValues.Remove((effectModelName, property.Name));
            LastPropertySetter = propertySetter;
        }

        public void RevertAllEffectProperties(string effectModelName, PropertySetter propertySetter)
        {
            foreach (var key in EffectPropertyValues.Keys.Where(k => k.Effect == effectModelName).ToList())
            {
                EffectPropertyValues.Remove(key);
            }
            LastPropertySetter = propertySetter;
        }

        /// <summary>Model names of the bypassed effects.</summary>
        public HashSet<string> BypassedEffects { get; } = new HashSet<string>();

        public void SetEffectBypassAttributeValues(string effectModelName, bool bypass)
        {
            if (bypass)
            {
                BypassedEffects.Add(effectModelName);
            }
            else
            {
                BypassedEffects.Remove(effectModelName);
            }
            ForceUIUpdate();
        }

        public bool IsEffectBypassed(string effectModelName) => BypassedEffects.Contains(effectModelName);

        /// <summary>Raised with the editor's state of the selection after a change the panel shows, and when the panel asks for it.</summary>
        public event EventHandler<UpdateUIEventArgs> UpdateUI;

        public void ForceUIUpdate() => RaiseUpdateUI(Selection?.CreateUpdateUIEventArgs(false) ?? new UpdateUIEventArgs());
    }
}
