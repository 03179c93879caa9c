/*
 * Contract that exposes only the bypass view model for background removal.
 */
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.BackgroundRemoval
{
    public interface IBackgroundRemovalViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
    }
}
