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
            // The selected clip: its audio, the editor's defaults of its audio effects, and the transitions on offer.
            panel.CanMixToMono = true;
            panel.IsLoudnessNormalizable = true;
            panel.Defaults[PropertyType.CompressionRatio] = 10.0;
            panel.Defaults[PropertyType.CompressionThreshold] = -20.0;
            panel.Defaults[PropertyType.CompressionGain] = 9.0;
            panel.Defaults[PropertyType.NoiseRemovalSensitivity] = 50.0;
            panel.Defaults[PropertyType.NoiseRemovalAmount] = 50.0;
            panel.Defaults[PropertyType.NoiseRemovalTrainingType] = "default";
            panel.Defaults[PropertyType.EmphasizeAmount] = 50.0;
            panel.Defaults[PropertyType.EmphasizeRampInTime] = 0.5;
            panel.Defaults[PropertyType.EmphasizeRampOutTime] = 0.5;
            panel.Defaults[PropertyType.EmphasizeRampPosition] = (int)RampPosition.Outside;
            panel.Effects.AddRange(new[] { EffectCollections.AudioCompressionDef, EffectCollections.NoiseRemovalDef, EffectCollections.EmphasizeDef });
            Editor.Transitions.Transitions.AddRange(new[]
            {
                new Transition { Name = "Fade", DisplayName = "Fade", Category = TransitionCategory.Fades },
                new Transition { Name = "FadeThroughBlack", DisplayName = "Fade Through Black", Category = TransitionCategory.Fades },
                new Transition { Name = "Wipe", DisplayName = "Wipe", Category = TransitionCategory.Wipes },
                new Transition { Name = "CubeRotate", DisplayName = "Cube Rotate", Category = TransitionCategory.ThreeD }
            });
            panel.TransitionAttributes.Add(new DynamicProperty { Name = "Softness", DefaultValue = 0.5, Value = 0.5, MinValue = 0.0, MaxValue = 1.0 });

            AudioProperties = new AudioPropertiesViewModel(panel, Editor.Audiate, TimelineSelectionState, Editor.AudiateGate, Editor.UrlLauncher,
                                                           Editor.Interop, EventAggregator, Editor.Features, Editor.Edition);
            AudioCompression = new AudioCompressionViewModel(panel, PropertySetterProvider, EffectModifier, TimelineSelectionState, ThemeColorPaletteFactory,
                                                             ColorPickerState, Editor.HistoryFreezer, PresetableEffect);
            AudioCompression.Clear();
            NoiseRemoval = new NoiseRemovalViewModel(panel, PropertySetterProvider);
            AudioEmphasize = new AudioEmphasizeViewModel(panel, PropertySetterProvider);
            Transitions = new TransitionsViewModel(panel, TimelineSelectionState, Editor.Transitions, Editor.HistoryFreezer, ColorPickerState,
                                                   ThemeColorPaletteFactory);
            Transitions.ShowUseTrimmedContentCheckBox = true;
            // The editor hands the panel the state of the selection it starts with.
            UpdateAudio(new UpdateUIEventArgs());
        }

        partial void UpdateAudio(UpdateUIEventArgs args)
        {
            var panel = Editor.PropertiesPanel;
            var audioArgs = panel.GetAudioArgs();
            audioArgs.SingleSelectedMediaHasAudiateMetadata = Editor.AudiateGate.SingleMediaSelectedHasMetadata();
            AudioProperties.UpdateAudioProperties(audioArgs);

            var revertable = panel.Values.Keys.ToList();
            AudioCompression.Ratio = Convert.ToInt32(panel.GetValue(PropertyType.CompressionRatio));
            AudioCompression.Threshold = Convert.ToInt32(panel.GetValue(PropertyType.CompressionThreshold));
            AudioCompression.Gain = Convert.ToInt32(panel.GetValue(PropertyType.CompressionGain));
            AudioCompression.UpdateVariationPreset();
            AudioCompression.UpdateRevertableProperties(revertable);
            NoiseRemoval.Sensitivity = (double)panel.GetValue(PropertyType.NoiseRemovalSensitivity);
            NoiseRemoval.Amount = (double)panel.GetValue(PropertyType.NoiseRemovalAmount);
            NoiseRemoval.UpdateNoiseTrainingType((string)panel.GetValue(PropertyType.NoiseRemovalTrainingType));
            NoiseRemoval.UpdateRevertableProperties(revertable);
            AudioEmphasize.EmphasizeAmount = (double)panel.GetValue(PropertyType.EmphasizeAmount);
            AudioEmphasize.RampInTime = (double)panel.GetValue(PropertyType.EmphasizeRampInTime);
            AudioEmphasize.RampOutTime = (double)panel.GetValue(PropertyType.EmphasizeRampOutTime);
            AudioEmphasize.CurrentRampValue = (int)panel.GetValue(PropertyType.EmphasizeRampPosition);
            AudioEmphasize.UpdateRevertableProperties(revertable);
            foreach (var bypassable in new[] { AudioCompression.BypassableEffectViewModel, NoiseRemoval.BypassableEffectViewModel,
                                               AudioEmphasize.BypassableEffectViewModel })
            {
                bypassable.UpdateIsBypassed();
            }

            TimelineSelectionState.TransitionName = panel.TransitionName;
            Transitions.IsBypassed = panel.TransitionBypassed;
            Transitions.IsReversed = panel.TransitionReversed;
            Transitions.UseTrimmedContent = panel.TransitionUseTrimmedContent;
            Transitions.UpdateTransitionAttributes(panel.TransitionAttributes);
        }

        partial void AddAudioViews(Panel views)
        {
            views.Children.Add(new ContentControl { Content = AudioProperties });
            // The audio effects AudioEffectTemplateSelector names are shown through it; emphasize through its template.
            foreach (var effectType in new[] { EffectType.VolumeLeveling, EffectType.NoiseRemoval })
            {
                var view = new ContentControl { Content = effectType };
                view.SetResourceReference(ContentControl.ContentTemplateSelectorProperty, "AudioEffectTemplateSelector");
                views.Children.Add(view);
            }
            views.Children.Add(new ContentControl { Content = AudioEmphasize });
            views.Children.Add(new ContentControl { Content = Transitions });
        }
    }
}
