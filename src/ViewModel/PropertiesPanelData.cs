/*
 * Two pairs of an enum value with its display string, one for volume variation presets and one for
 * click sound types.
 */
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.ViewModel.AudioEffects;
using WPFPropertiesPanel.ViewModel.CursorEffects;

namespace WPFPropertiesPanel.ViewModel
{
    public struct VolumeVariationBoxItem
    {
        public VariationPresets enumVal { get; set; }
        public string stringVal { get; set; }
    }

    public struct ClickSoundBoxItem
    {
        public ClickSoundType enumVal { get; set; }
        public string stringVal { get; set; }
    }
}
