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
        /// <summary>The effect presets made, by effect model name and preset name.</summary>
        public List<(string Effect, string Name)> EffectPresets { get; } = new List<(string, string)>();
        public string TransitionName { get; private set; }
        /// <summary>The setter the panel asked for with its last change.</summary>
        public PropertySetter LastPropertySetter { get; private set; }

        /// <summary>The effect each property of Defaults belongs to, by model name.</summary>
        public Dictionary<PropertyType, string> PropertyEffects { get; } = new Dictionary<PropertyType, string>();

        /// <summary>Puts an effect on the selected clip with the clip's own value of each of its properties.</summary>
        public void AddEffect(EffectDef effect, params (PropertyType Property, object Value)[] ownValues)
        {
            Effects.Add(effect);
            foreach (var (property, value) in ownValues)
            {
                Defaults[property] = value;
                PropertyEffects[property] = effect.ModelName;
            }
        }

        /// <summary>The media of a several-media selection besides the clip; a change or revert reaches them too.</summary>
        private IEnumerable<EditorMedium> OtherSelectedMedia => Selection?.OtherSelectedMedia ?? Enumerable.Empty<EditorMedium>();

        public void RemoveEffectsWithName(string effectModelName)
        {
            Effects.RemoveAll(e => e.ModelName == effectModelName);
            foreach (var medium in OtherSelectedMedia)
            {
                medium.Effects.RemoveAll(e => e.ModelName == effectModelName);
            }
            Behaviors.RemoveAll(b => b.Def.ModelName == effectModelName);
            ForceUIUpdate();
        }

        public void RevertEffect(string effectModelName, IEnumerable<PropertyType> properties, PropertySetter propertySetter) =>
            RevertPropertyValues(properties, propertySetter);

        public void RevertPropertyValues(IEnumerable<PropertyType> properties, PropertySetter propertySetter)
        {
            foreach (var property in properties.ToList())
            {
                foreach (var values in OtherSelectedMedia.Select(m => m.Values).Prepend(Values))
                {
                    values.Remove(property);
                }
            }
            LastPropertySetter = propertySetter;
            RefreshPanel();
        }

        public void RevertPropertyValue(PropertyType property, PropertySetter propertySetter) =>
            RevertPropertyValues(new[] { property }, propertySetter);

        public void RevertCalloutSectionPropertyValue(PropertyType property, CalloutType calloutType, PropertySetter propertySetter) =>
            RevertCalloutSectionPropertyValues(new[] { property }, calloutType, propertySetter);

        public void RevertEffectEaseIn(string effectModelName) => ChangeEase(EaseIn, effectModelName, 0);

        public void RevertEffectEaseOut(string effectModelName) => ChangeEase(EaseOut, effectModelName, 0);

        public void MakeEffectPreset(string effectModelName, string presetName) => EffectPresets.Add((effectModelName, presetName));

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

        /// <summary>While the editor sends its state, the panel's setters write back what they were shown: that changes nothing.</summary>
        private void SetValue(PropertyType property, object value, PropertySetter propertySetter)
        {
            if (UIUpdating && Same(value, Values.TryGetValue(property, out var held) ? held : Defaults.GetValueOrDefault(property)))
            {
                return;
            }
            var carriers = OtherSelectedMedia.Where(m => m.Effects.Any(e => e.ModelName == PropertyEffects.GetValueOrDefault(property)));
            foreach (var values in carriers.Select(m => m.Values).Prepend(Values))
            {
                if (Defaults.TryGetValue(property, out var defaultValue) && Same(defaultValue, value))
                {
                    values.Remove(property);
                }
                else
                {
                    values[property] = value;
                }
            }
            LastPropertySetter = propertySetter;
            RefreshPanel();
        }

        /// <summary>Equal values; doubles that the panel's units turned back and forth count as equal.</summary>
        internal static bool Same(object value, object other) =>
            value is double number && other is double otherNumber ? Math.Abs(number - otherNumber) < 1e-9 : Equals(value, other);

        /// <summary>After a change the panel made, the editor sends it its state again (not while it is sending it).</summary>
        internal void RefreshPanel()
        {
            if (!UIUpdating)
            {
                ForceUIUpdate();
            }
        }

        public void ChangeEffectEaseIn(string effectModelName, double seconds) => ChangeEase(EaseIn, effectModelName, seconds);

        public void ChangeEffectEaseOut(string effectModelName, double seconds) => ChangeEase(EaseOut, effectModelName, seconds);

        /// <summary>An effect's own ease is none: an ease of 0 is no longer kept.</summary>
        private void ChangeEase(Dictionary<string, double> ease, string effectModelName, double seconds)
        {
            if (seconds == 0)
            {
                ease.Remove(effectModelName);
            }
            else
            {
                ease[effectModelName] = seconds;
            }
            RefreshPanel();
        }

        /// <summary>Values of the properties of effects that the editor describes at run time, by effect and property name.</summary>
        public Dictionary<(string Effect, string Property), object> EffectPropertyValues { get; } = new Dictionary<(string, string), object>();

        public void ChangeEffectPropertyValue(string effectModelName, DynamicProperty property, PropertySetter propertySetter)
        {
            var described = DescribeProperty(effectModelName, property);
            if (UIUpdating && Same(property.Value, described.Value))
            {
                return;
            }
            if (Same(property.Value, described.DefaultValue))
            {
                EffectPropertyValues.Remove((effectModelName, property.Name));
            }
            else
            {
                EffectPropertyValues[(effectModelName, property.Name)] = property.Value;
            }
            LastPropertySetter = propertySetter;
            RefreshPanel();
        }

        public void RevertEffectPropertyValue(string effectModelName, DynamicProperty property, PropertySetter propertySetter)
        {
            EffectPropertyValues.Remove((effectModelName, property.Name));
            LastPropertySetter = propertySetter;
            RefreshPanel();
        }

        /// <summary>A property of an effect described at run time as the editor holds it: the value set, else its default.</summary>
        internal DynamicProperty DescribeProperty(string effectModelName, DynamicProperty property)
        {
            var set = EffectPropertyValues.TryGetValue((effectModelName, property.Name), out var value);
            return new DynamicProperty
            {
                Name = property.Name, UserInterfaceType = property.UserInterfaceType, DefaultValue = property.DefaultValue, MinValue = property.MinValue,
                MaxValue = property.MaxValue, Value = set ? value : property.DefaultValue, IsRevertible = set
            };
        }

        public void RevertAllEffectProperties(string effectModelName, PropertySetter propertySetter)
        {
            foreach (var key in EffectPropertyValues.Keys.Where(k => k.Effect == effectModelName).ToList())
            {
                EffectPropertyValues.Remove(key);
            }
            LastPropertySetter = propertySetter;
            RefreshPanel();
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
