/*
 * Contract for reverting properties: commands for general, single-property, ease-in and ease-out
 * reverts, plus methods that revert a whole effect by model name or one callout property of a
 * given callout type.
 */
using System.Windows.Input;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel
{
    public interface IPropertyReverter
    {
        ICommand RevertPropertiesCommand { get; }
        ICommand RevertPropertyCommand { get; }
        ICommand RevertEaseInCommand { get; }
        ICommand RevertEaseOutCommand { get; }
        void RevertEffect(string effectModelName);
        void RevertCalloutProperty(PropertyType propertyType, CalloutType calloutType);
    }
}
