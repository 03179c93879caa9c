/*
 * Sets up the selected clip's audio state on the editor panel, registers the available transitions
 * and builds the audio and transition view models. CreateAudio first writes the mono and loudness
 * flags, three audio effects with their own values, and a Fade transition with a Softness property
 * to the panel. It then constructs the view models on that same panel. AddAudioViews places only
 * AudioProperties and AudioEmphasize as views; the other models are created but shown elsewhere.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Transitions.Data;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.AudioEffects;
using WPFPropertiesPanel.ViewModel.Transitions;

namespace WPFPropertiesPanel.Example
{
    /// <summary>The audio of the selected clip, its audio effects, and the transitions.</summary>
    public partial class Host
    {
        public AudioPropertiesViewModel AudioProperties { get; private set; }
        public AudioCompressionViewModel AudioCompression { get; private set; }
        public NoiseRemovalViewModel NoiseRemoval { get; private set; }
        public AudioEmphasizeViewModel AudioEmphasize { get; private set; }
        public TransitionsViewModel Transitions { get; private set; }

        partial void CreateAudio()
        {
            var panel = Editor.PropertiesPanel;
            // The selected clip: its audio, its audio effects with the clip's own values, and the transitions on offer.
            panel.CanMixToMono = true;
            // Both capability flags are set to true before any audio view model is constructed on
            // this panel.
            panel.IsLoudnessNormalizable = true;
            // Each AddEffect takes an effect definition followed by (PropertyType, value) pairs;
            // here compression gets ratio 10, threshold -20 and gain 9.
            panel.AddEffect(EffectCollections.AudioCompressionDef, (PropertyType.CompressionRatio, 10.0), (PropertyType.CompressionThreshold, -20.0),
                            (PropertyType.CompressionGain, 9.0));
            panel.AddEffect(EffectCollections.NoiseRemovalDef, (PropertyType.NoiseRemovalSensitivity, 50.0), (PropertyType.NoiseRemovalAmount, 50.0),
                            (PropertyType.NoiseRemovalTrainingType, "default"));
            // The ramp position is stored as the enum's int value, while the other emphasize
            // values are doubles.
            panel.AddEffect(EffectCollections.EmphasizeDef, (PropertyType.EmphasizeAmount, 50.0), (PropertyType.EmphasizeRampInTime, 0.5),
                            (PropertyType.EmphasizeRampOutTime, 0.5), (PropertyType.EmphasizeRampPosition, (int)RampPosition.Outside));
            // The Fade entry shares its Name with the transition added to the panel just below, so
            // both use the same "Fade" string.
            Editor.Transitions.Transitions.AddRange(new[]
            {
                new Transition { Name = "Fade", DisplayName = "Fade", Category = TransitionCategory.Fades },
                new Transition { Name = "FadeThroughBlack", DisplayName = "Fade Through Black", Category = TransitionCategory.Fades },
                new Transition { Name = "Wipe", DisplayName = "Wipe", Category = TransitionCategory.Wipes },
                new Transition { Name = "CubeRotate", DisplayName = "Cube Rotate", Category = TransitionCategory.ThreeD }
            });
            // A fade between the clips, which have trimmed content beside it.
            panel.AddTransition("Fade", true, new DynamicProperty { Name = "Softness", DefaultValue = 0.5, Value = 0.5, MinValue = 0.0, MaxValue = 1.0 });

            // AudioProperties takes the most editor services of the audio models, including the
            // EventAggregator that other parts of the host also receive.
            AudioProperties = new AudioPropertiesViewModel(panel, Editor.Audiate, TimelineSelectionState, Editor.AudiateGate, Editor.UrlLauncher,
                                                           Editor.Interop, EventAggregator, Editor.Features, Editor.Edition);
            AudioCompression = new AudioCompressionViewModel(panel, PropertySetterProvider, EffectModifier, TimelineSelectionState, ThemeColorPaletteFactory,
                                                             ColorPickerState, Editor.HistoryFreezer, PresetableEffect);
            // NoiseRemoval and AudioEmphasize need only the panel and the setter provider.
            NoiseRemoval = new NoiseRemovalViewModel(panel, PropertySetterProvider);
            AudioEmphasize = new AudioEmphasizeViewModel(panel, PropertySetterProvider);
            // Built after the four transitions were added to Editor.Transitions, which it
            // receives.
            Transitions = new TransitionsViewModel(panel, TimelineSelectionState, Editor.Transitions, Editor.HistoryFreezer, ColorPickerState,
                                                   ThemeColorPaletteFactory);
        }

        partial void AddAudioViews(Panel views)
        {
            // Added before the emphasize view, so it comes first in views.Children.
            views.Children.Add(new ContentControl { Content = AudioProperties });
            // The audio effects AudioEffectTemplateSelector names are shown through it by the audio tab; emphasize through its
            // template. The transitions show when a transition is selected.
            views.Children.Add(new ContentControl { Content = AudioEmphasize });
        }
    }
}
