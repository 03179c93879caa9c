/*
 * Declares a chroma key view model: color picker state and bypass sub-view-models, a key color
 * with a swatch flag, four double settings and a three-state ChromaKeyInvert.
 * ChromaKeyColorComponents returns PropertyType values and UpdateChromaKeyRevertableProperties
 * takes them.
 */
using System.Collections.Generic;
using System.Windows.Media;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IChromaKeyViewModel
    {
        IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        bool ShowChromaKeyColorSwatch { get; set; }

        Color ChromaKeyColor { get; set; }

        double ChromaKeyTolerance { get; set; }

        double ChromaKeySoftness { get; set; }

        double ChromaKeyHue { get; set; }

        double ChromaKeyDefringe { get; set; }

        /// <summary>
        /// bool?, so null is valid besides true and false.
        /// </summary>
        bool? ChromaKeyInvert { get; set; }

        IEnumerable<PropertyType> ChromaKeyColorComponents();

        void UpdateChromaKeyRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
