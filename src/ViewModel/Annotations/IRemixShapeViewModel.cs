/*
 * Declares one method that takes RemixShapeEventArgs for shape section properties.
 */
using InteropDependencies.Annotations;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    public interface IRemixShapeViewModel
    {
        void UpdateRemixShapeSectionProperties(RemixShapeEventArgs args);
    }
}
