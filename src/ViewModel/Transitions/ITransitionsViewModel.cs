/*
 * Declares a transition view model with nullable UseTrimmedContent and IsReversed, a bypass flag
 * with its command, and attributes that UpdateTransitionAttributes is given as DynamicProperty
 * values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using InteropDependencies.Model;
using WPFPropertiesPanel.DynamicProperties;

namespace WPFPropertiesPanel.ViewModel.Transitions
{
    public interface ITransitionsViewModel
    {
        bool ShowUseTrimmedContentCheckBox { get; set; }

        bool? UseTrimmedContent { get; set; }

        bool? IsReversed { get; set; }

        ICommand SetBypassAttributeValuesCommand { get; }

        bool IsBypassed { get; set; }

        /// <summary>
        /// Get-only, and ObservableCollection raises change notifications on add and remove, so
        /// bound views see item changes without the collection being replaced.
        /// </summary>
        ObservableCollection<DynamicPropertyViewModel> Attributes { get; }

        void UpdateTransitionAttributes(IEnumerable<DynamicProperty> newAttributes);
    }
}
