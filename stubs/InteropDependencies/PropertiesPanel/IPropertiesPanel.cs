// Stand-in for the host's InteropDependencies.PropertiesPanel.IPropertiesPanel: the editor's side of the panel,
// with the members the panel calls. stubs/EditorHost implements it.
using System.Collections.Generic;
using InteropDependencies.Annotations;
using InteropDependencies.Model;

namespace InteropDependencies.PropertiesPanel
{
    public partial interface IPropertiesPanel
    {
        void RemoveEffectsWithName(string effectModelName);
        void RevertEffect(string effectModelName, IEnumerable<PropertyType> properties, PropertySetter propertySetter);
        void RevertPropertyValues(IEnumerable<PropertyType> properties, PropertySetter propertySetter);
        void RevertPropertyValue(PropertyType property, PropertySetter propertySetter);
        void RevertCalloutSectionPropertyValue(PropertyType property, CalloutType calloutType, PropertySetter propertySetter);
        void RevertEffectEaseIn(string effectModelName);
        void RevertEffectEaseOut(string effectModelName);
        void MakeEffectPreset(string effectModelName, string presetName);
        void MakeAnnotationPreset();
        void ChangeTransitionName(string transitionName);
        void ChangeEffectIntPropertyValue(PropertyType property, int value, PropertySetter propertySetter);
        void ChangeEffectDoublePropertyValue(PropertyType property, double value, PropertySetter propertySetter);
        void ChangeEffectDoublePropertyValues(Dictionary<PropertyType, double> values, PropertySetter propertySetter);
        void ChangeEffectStringPropertyValue(PropertyType property, string value, PropertySetter propertySetter);
        void ChangeEffectEaseIn(string effectModelName, double seconds);
        void ChangeEffectEaseOut(string effectModelName, double seconds);
        void ChangeEffectPropertyValue(string effectModelName, DynamicProperty property, PropertySetter propertySetter);
        void RevertEffectPropertyValue(string effectModelName, DynamicProperty property, PropertySetter propertySetter);
        void RevertAllEffectProperties(string effectModelName, PropertySetter propertySetter);
        void SetEffectBypassAttributeValues(string effectModelName, bool bypass);
        bool IsEffectBypassed(string effectModelName);
        /// <summary>Has the editor send the panel its current state again (UpdateUI).</summary>
        void ForceUIUpdate();
    }
}
