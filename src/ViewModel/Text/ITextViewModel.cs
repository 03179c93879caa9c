/*
 * Declares two operations: a parameterless Initialize and UpdateTextProperties, which receives a
 * TextUpdateEventArgs.
 */
using InteropDependencies.Annotations;

namespace WPFPropertiesPanel.ViewModel.Text
{
    public interface ITextViewModel
    {
        void Initialize();

        void UpdateTextProperties(TextUpdateEventArgs args);
    }
}
