// Stand-in for the host's IPropertiesPanel: the members the annotations, callouts and text call. Colours go as bytes
// (PropertiesPanelColorExtensions hands on the panel's Color calls) so that the editor stand-in names no WPF type.
using System.Collections.Generic;
using InteropDependencies.Annotations;
using InteropDependencies.Text;

namespace InteropDependencies.PropertiesPanel
{
    public partial interface IPropertiesPanel
    {
        /// <summary>False while the editor cannot take changes; the panel then keeps them to itself.</summary>
        bool IsReady { get; }
        void ChangeAnnotationDoubleProperty(CalloutType calloutType, PropertyType property, double value, PropertySetter propertySetter);
        void ChangeAnnotationColorProperty(CalloutType calloutType, CalloutPropertyType property, byte a, byte r, byte g, byte b, PropertySetter propertySetter);
        void ChangeCalloutStringPropertyValue(CalloutType calloutType, PropertyType property, string value);
        /// <summary>Gives the callouts of that type the shape in the file.</summary>
        void ChangeCalloutType(CalloutType calloutType, string fileName, string type);
        void RevertCalloutShape(CalloutType calloutType);
        void RevertCalloutSectionPropertyValues(IEnumerable<PropertyType> properties, CalloutType calloutType, PropertySetter propertySetter);
        /// <summary>Reverts the properties, and the shape too if asked, in one step.</summary>
        void RevertCallout(bool revertShape, IEnumerable<PropertyType> properties, PropertySetter propertySetter, CalloutType calloutType);
        void ChangeAutoRotateText(bool autoRotate);
        void ChangeAutoResizeText(bool autoResize);
        void ChangeEnableFontLigatures(bool enable);
        void RevertCalloutText();
        /// <summary>Takes the English family name.</summary>
        void SetSelectionFontName(string fontName);
        void SetSelectionFontSize(int fontSize);
        void SetSelectionUnderline(bool underline);
        void SetSelectionStrikethrough(bool strikethrough);
        void SetSelectionColor(byte a, byte r, byte g, byte b);
        void SetSelectionHAlign(FontHorizontalAlignment alignment);
        void SetSelectionVAlign(FontVerticalAlignment alignment);
        void SetSelectionHorizontalSpace(double space);
        void SetSelectionVerticalSpace(double space);
    }
}
