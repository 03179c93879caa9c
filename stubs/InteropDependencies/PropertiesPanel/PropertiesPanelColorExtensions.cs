// Stand-in for the host's IPropertiesPanel colour calls: the panel's Color arguments, handed on as bytes: the interface takes bytes so that the
// editor stand-in names no WPF type and loads in the tests.
using System.Windows.Media;
using InteropDependencies.Annotations;

namespace InteropDependencies.PropertiesPanel
{
    public static class PropertiesPanelColorExtensions
    {
        public static void ChangeAnnotationColorProperty(this IPropertiesPanel panel, CalloutType calloutType, CalloutPropertyType property,
                                                         Color color, PropertySetter propertySetter) =>
            panel.ChangeAnnotationColorProperty(calloutType, property, color.A, color.R, color.G, color.B, propertySetter);

        public static void SetSelectionColor(this IPropertiesPanel panel, Color color) =>
            panel.SetSelectionColor(color.A, color.R, color.G, color.B);
    }
}
