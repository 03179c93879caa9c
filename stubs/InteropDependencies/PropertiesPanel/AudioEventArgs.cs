// Stand-in for the host's InteropDependencies.PropertiesPanel.AudioEventArgs: the audio state of the selection that
// the editor hands the panel.
namespace InteropDependencies.PropertiesPanel
{
    public class AudioEventArgs
    {
        /// <summary>Null when the selected clips differ.</summary>
        public bool? MixToMonoApplied { get; set; }
        public bool CanMixToMono { get; set; }
        /// <summary>A factor: 1 is the clip's own volume.</summary>
        public double Gain { get; set; }
        public bool? ShouldApplyLoudnessNormalization { get; set; }
        public bool IsLoudnessNormalizable { get; set; }
        public bool SingleSelectedMediaHasAudiateMetadata { get; set; }
    }
}
