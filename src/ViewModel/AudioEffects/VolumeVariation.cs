namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    /// <summary>
    /// One choice of the compression preset picker.
    /// </summary>
    public class VolumeVariation
    {
        public VolumeVariation(VariationPresets preset)
        {
            Preset = preset;
        }

        public VariationPresets Preset { get; }

        public override string ToString() => Preset.ToString();
    }
}
