// Stand-in for the host's InteropDependencies.PropertiesPanel.IPropertiesPanel: the editor's side of the panel,
// with the members the panel calls. stubs/EditorHost implements it.
using System.Collections.Generic;
using InteropDependencies.Annotations;

namespace InteropDependencies.PropertiesPanel
{
    public interface IPropertiesPanel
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
    }
}
