/*
 * Supplies property setters: one chosen by property category for normal writes, and a separate one
 * for reverts.
 */
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel
{
    public interface IGetPropertySetterProvider
    {
        PropertySetter GetPropertySetter(PropertyCategory propertyCategory);
        PropertySetter GetRevertPropertySetter();
    }
}
