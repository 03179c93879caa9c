/*
 * Declares one method that takes RemixLineEventArgs for line section properties.
 */
using InteropDependencies.Annotations;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    public interface IRemixArrowAndLineViewModel
    {
        void UpdateRemixLineSectionProperties(RemixLineEventArgs args);
    }
}
