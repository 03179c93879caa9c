/*
 * Takes AudioEventArgs updates and exposes whether loudness normalization can be applied.
 */
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.ViewModel
{
    public interface IAudioPropertiesViewModel
    {
        void UpdateAudioProperties(AudioEventArgs args);

        bool CanApplyLoudnessNormalization { get; }
    }
}
