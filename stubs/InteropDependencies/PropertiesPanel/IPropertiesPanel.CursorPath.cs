// Stand-in for the host's IPropertiesPanel: the members the cursor tab calls.
namespace InteropDependencies.PropertiesPanel
{
    public partial interface IPropertiesPanel
    {
        /// <summary>Changes a property of the selected media themselves (not of one of their effects).</summary>
        void ChangeDoublePropertyValue(PropertyType property, double value, PropertySetter propertySetter);
    }
}
