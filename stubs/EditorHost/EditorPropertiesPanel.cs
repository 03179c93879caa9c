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
        /// <summary>The clip on the timeline, a screen recording with its cursor.</summary>
        public EditorMedium Recording { get; } = new EditorMedium { IsRecording = true };
        /// <summary>Effects on the clip.</summary>
        public List<EffectDef> Effects => Recording.Effects;
        /// <summary>The clip's property values that differ from their defaults; a revert removes them.</summary>
        public Dictionary<PropertyType, object> Values => Recording.Values;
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

        /// <summary>Puts an effect on the clip with the clip's own value of each of its properties.</summary>
        public void AddEffect(EffectDef effect, params (PropertyType Property, object Value)[] ownValues)
        {
            Effects.Add(effect);
            SetOwnValues(effect.ModelName, ownValues);
        }

        /// <summary>The clip's own values of the properties of an effect (or of the recorded cursor), which the media carrying it share.</summary>
        public void SetOwnValues(string effectModelName, params (PropertyType Property, object Value)[] ownValues)
        {
            foreach (var (property, value) in ownValues)
            {
                Defaults[property] = value;
                PropertyEffects[property] = effectModelName;
            }
        }

        /// <summary>The media a change, revert or removal reaches.</summary>
        private List<EditorMedium> SelectedMedia => Selection.SelectedMedia;

        /// <summary>The selected media that carry the property's effect; the first of them for a property that none carries.</summary>
        internal List<EditorMedium> Carriers(PropertyType property, List<EditorMedium> media) =>
            Carriers(PropertyEffects.GetValueOrDefault(property), media);

        /// <summary>The selected media that carry the effect; the first of them where none carries it.</summary>
        private static List<EditorMedium> Carriers(string effectModelName, List<EditorMedium> media) =>
            media.Where(m => m.Carries(effectModelName)).DefaultIfEmpty(media[0]).ToList();

        /// <summary>Removing the effect selected on the timeline selects nothing.</summary>
        public void RemoveEffectsWithName(string effectModelName)
        {
            bool selectedRemoved = Selection.Kind == SelectionKind.Effect && Selection.SelectedEffect?.ModelName == effectModelName;
            SelectedMedia.ForEach(m => m.Effects.RemoveAll(e => e.ModelName == effectModelName));
            Behaviors.RemoveAll(b => b.Def.ModelName == effectModelName);
            if (selectedRemoved)
            {
                SelectNothing();
            }
            else
            {
                RefreshPanel();
            }
        }

        /// <summary>What was selected is gone: the open undo step takes the change, and the editor selects nothing.</summary>
        private void SelectNothing()
        {
            HistoryFreezer.Changed();
            Selection.Select(SelectionKind.Nothing);
        }

        public void RevertEffect(string effectModelName, IEnumerable<PropertyType> properties, PropertySetter propertySetter) =>
            RevertPropertyValues(properties, propertySetter);

        public void RevertPropertyValues(IEnumerable<PropertyType> properties, PropertySetter propertySetter) => Change(() =>
        {
            foreach (var property in properties.ToList())
            {
                SelectedMedia.ForEach(m => m.Values.Remove(property));
            }
        }, propertySetter);

        public void RevertPropertyValue(PropertyType property, PropertySetter propertySetter) =>
            RevertPropertyValues(new[] { property }, propertySetter);

        public void RevertCalloutSectionPropertyValue(PropertyType property, CalloutType calloutType, PropertySetter propertySetter) =>
            RevertCalloutSectionPropertyValues(new[] { property }, calloutType, propertySetter);

        public void RevertEffectEaseIn(string effectModelName) => ChangeEase(EaseIn, effectModelName, 0);

        public void RevertEffectEaseOut(string effectModelName) => ChangeEase(EaseOut, effectModelName, 0);

        public void MakeEffectPreset(string effectModelName, string presetName) => EffectPresets.Add((effectModelName, presetName));

        public void MakeAnnotationPreset() => AnnotationPresetCount++;

        public void ChangeTransitionName(string transitionName) => Change(() => TransitionName = transitionName);

        public void ChangeEffectIntPropertyValue(PropertyType property, int value, PropertySetter propertySetter) =>
            SetValue(property, value, propertySetter);

        public void ChangeEffectDoublePropertyValue(PropertyType property, double value, PropertySetter propertySetter) =>
            SetValue(property, value, propertySetter);

        /// <summary>All the values (a colour's channels) are set before the panel is sent the new state.</summary>
        public void ChangeEffectDoublePropertyValues(Dictionary<PropertyType, double> values, PropertySetter propertySetter) => Change(() =>
        {
            foreach (var pair in values)
            {
                Store(pair.Key, pair.Value);
            }
        }, propertySetter);

        public void ChangeEffectStringPropertyValue(PropertyType property, string value, PropertySetter propertySetter) =>
            SetValue(property, value, propertySetter);

        private void SetValue(PropertyType property, object value, PropertySetter propertySetter) => Change(() => Store(property, value), propertySetter);

        /// <summary>Sets the value on the selected media that carry its effect; the clip's own value is no longer kept.</summary>
        private void Store(PropertyType property, object value)
        {
            foreach (var values in Carriers(property, SelectedMedia).Select(m => m.Values))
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
        }

        /// <summary>
        /// A change the panel asks for. While the editor sends its state, the panel's setters write back what they were shown (or
        /// clear what it shows as mixed): that is no change. Else it is made, the open undo step takes it, and the panel is sent the new state.
        /// </summary>
        internal void Change(Action change, PropertySetter? propertySetter = null)
        {
            if (UIUpdating)
            {
                return;
            }
            change();
            LastPropertySetter = propertySetter ?? LastPropertySetter;
            RefreshPanel();
        }

        /// <summary>The editor's undo history, which records the changes made during a control edit.</summary>
        internal EditorHistoryFreezer HistoryFreezer { get; set; }

        /// <summary>Equal values; doubles that the panel's units turned back and forth count as equal.</summary>
        internal static bool Same(object value, object other) =>
            value is double number && other is double otherNumber ? Math.Abs(number - otherNumber) < 1e-9 : Equals(value, other);

        /// <summary>After a change the panel made, the open undo step takes it and the editor sends the panel its state again (not while it is sending it).</summary>
        internal void RefreshPanel()
        {
            if (!UIUpdating)
            {
                HistoryFreezer.Changed();
                ForceUIUpdate();
            }
        }

        public void ChangeEffectEaseIn(string effectModelName, double seconds) => ChangeEase(EaseIn, effectModelName, seconds);

        public void ChangeEffectEaseOut(string effectModelName, double seconds) => ChangeEase(EaseOut, effectModelName, seconds);

        /// <summary>An effect's own ease is none: an ease of 0 is no longer kept.</summary>
        private void ChangeEase(Dictionary<string, double> ease, string effectModelName, double seconds) => Change(() =>
        {
            if (seconds == 0)
            {
                ease.Remove(effectModelName);
            }
            else
            {
                ease[effectModelName] = seconds;
            }
        });

        /// <summary>Values of the properties of effects that the editor describes at run time, by effect and property name.</summary>
        public Dictionary<(string Effect, string Property), object> EffectPropertyValues { get; } = new Dictionary<(string, string), object>();

        public void ChangeEffectPropertyValue(string effectModelName, DynamicProperty property, PropertySetter propertySetter) => Change(() =>
        {
            if (Same(property.Value, property.DefaultValue))
            {
                EffectPropertyValues.Remove((effectModelName, property.Name));
            }
            else
            {
                EffectPropertyValues[(effectModelName, property.Name)] = property.Value;
            }
        }, propertySetter);

        public void RevertEffectPropertyValue(string effectModelName, DynamicProperty property, PropertySetter propertySetter) =>
            Change(() => EffectPropertyValues.Remove((effectModelName, property.Name)), propertySetter);

        /// <summary>A property of an effect described at run time as the editor holds it: the value set, else its default.</summary>
        internal DynamicProperty DescribeProperty(string effectModelName, DynamicProperty property)
        {
            var set = EffectPropertyValues.TryGetValue((effectModelName, property.Name), out var value);
            return Copy(property, set ? value : property.DefaultValue, set);
        }

        /// <summary>A copy of a property the editor holds, for the panel to write into.</summary>
        internal static DynamicProperty Copy(DynamicProperty property, object value, bool isRevertible) => new DynamicProperty
        {
            Name = property.Name, UserInterfaceType = property.UserInterfaceType, DefaultValue = property.DefaultValue, MinValue = property.MinValue,
            MaxValue = property.MaxValue, Value = value, IsRevertible = isRevertible
        };

        public void RevertAllEffectProperties(string effectModelName, PropertySetter propertySetter) => Change(() =>
        {
            foreach (var key in EffectPropertyValues.Keys.Where(k => k.Effect == effectModelName).ToList())
            {
                EffectPropertyValues.Remove(key);
            }
        }, propertySetter);

        /// <summary>The bypass reaches the selected media that carry the effect; the first of them answers.</summary>
        public void SetEffectBypassAttributeValues(string effectModelName, bool bypass) => Change(() =>
        {
            foreach (var bypassed in Carriers(effectModelName, SelectedMedia).Select(m => m.BypassedEffects))
            {
                if (bypass)
                {
                    bypassed.Add(effectModelName);
                }
                else
                {
                    bypassed.Remove(effectModelName);
                }
            }
        });

        public bool IsEffectBypassed(string effectModelName) => Carriers(effectModelName, SelectedMedia)[0].BypassedEffects.Contains(effectModelName);

        /// <summary>Raised with the editor's state of the selection after a change the panel shows, and when the panel asks for it.</summary>
        public event EventHandler<UpdateUIEventArgs> UpdateUI;

        public void ForceUIUpdate() => RaiseUpdateUI(Selection?.CreateUpdateUIEventArgs(false) ?? new UpdateUIEventArgs());
    }
}
