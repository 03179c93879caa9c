/*
 * Exposes a read-only bypass state, a command that sets bypass attribute values, and
 * UpdateIsBypassed.
 */
using System.Windows.Input;

namespace WPFPropertiesPanel.Effects
{
    public interface IBypassableEffectViewModel
    {
        ICommand SetBypassAttributeValuesCommand { get; }

        bool IsBypassed { get; }

        void UpdateIsBypassed();
    }
}
