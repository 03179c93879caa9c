/*
 * Declares one method that takes RemixCalloutEventArgs for callout section properties.
 */
using InteropDependencies.Annotations;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    public interface IRemixCalloutViewModel
    {
        void UpdateRemixCalloutSectionProperties(RemixCalloutEventArgs args);
    }
}
