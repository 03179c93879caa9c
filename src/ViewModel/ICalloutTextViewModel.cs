/*
 * Updates callout text from TextUpdateEventArgs, and auto rotate and resize settings from
 * RemixCalloutEventArgs.
 */
using InteropDependencies.Annotations;

namespace WPFPropertiesPanel.ViewModel
{
    public interface ICalloutTextViewModel
    {
        void UpdateTextProperties(TextUpdateEventArgs args);
        void UpdateAutoRotateAndResizeProperties(RemixCalloutEventArgs args);
    }
}
