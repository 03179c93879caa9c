// Plain stand-in of the editor's IPropertiesPanel: the audio of the selected clip, its transition, and the clip's own
// values of the properties it keeps.
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;

namespace EditorHost
{
    public partial class EditorPropertiesPanel
    {
        /// <summary>The clip's own value of each property (the host hands them with the clip's effects and its cursor); a value
        /// set back to it is no longer kept.</summary>
        public Dictionary<PropertyType, object> Defaults { get; } = new Dictionary<PropertyType, object>();

        /// <summary>The value of a property: the one set, else its default.</summary>
        public object GetValue(PropertyType property) => Values.TryGetValue(property, out var value) ? value : Defaults[property];

        /// <summary>Volume of the selected clip as a factor; 1 is its own volume.</summary>
        public double Gain { get; private set; } = 1;
        public bool MixToMono { get; private set; }
        public bool CanMixToMono { get; set; }
        public bool IsLoudnessNormalizable { get; set; }
        public bool ShouldApplyLoudnessNormalization { get; private set; }

        public void ChangeGain(double gain)
        {
            Gain = gain;
            ForceUIUpdate();
        }

        public void ChangeMixToMono(bool mixToMono) => MixToMono = mixToMono;

        public bool CanSetShouldApplyLoudnessNormalization() => IsLoudnessNormalizable;

        /// <summary>Taken only where the clip allows it; the panel is then shown the editor's value.</summary>
        public void SetShouldApplyLoudnessNormalization(bool shouldApply)
        {
            if (CanSetShouldApplyLoudnessNormalization())
            {
                ShouldApplyLoudnessNormalization = shouldApply;
            }
            ForceUIUpdate();
        }

        /// <summary>The audio state of the selection, as the editor hands it to the panel.</summary>
        public AudioEventArgs GetAudioArgs() => new AudioEventArgs
        {
            Gain = Gain,
            MixToMonoApplied = MixToMono,
            CanMixToMono = CanMixToMono,
            ShouldApplyLoudnessNormalization = ShouldApplyLoudnessNormalization,
            IsLoudnessNormalizable = IsLoudnessNormalizable
        };

        /// <summary>The attributes of the selected transition.</summary>
        public List<DynamicProperty> TransitionAttributes { get; } = new List<DynamicProperty>();
        public bool TransitionUseTrimmedContent { get; private set; }
        public bool TransitionReversed { get; private set; }
        public bool TransitionBypassed { get; private set; }
        public int RemovedTransitionsCount { get; private set; }

        public void ChangeTransitionStyle(bool useTrimmedContent) => TransitionUseTrimmedContent = useTrimmedContent;

        public void ChangeTransitionReverseFlag(bool isReversed) => TransitionReversed = isReversed;

        public void SetTransitionBypassAttributeValues(bool bypass)
        {
            TransitionBypassed = bypass;
            ForceUIUpdate();
        }

        public void ChangeTransitionAttributeValue(DynamicProperty attribute)
        {
            var kept = TransitionAttributes.FirstOrDefault(a => a.Name == attribute.Name);
            if (kept == null)
            {
                TransitionAttributes.Add(attribute);
            }
            else
            {
                kept.Value = attribute.Value;
            }
        }

        /// <summary>Removes the selected transitions; nothing is selected afterwards.</summary>
        public void RemoveTransitions()
        {
            RemovedTransitionsCount++;
            TransitionName = null;
            TransitionAttributes.Clear();
            Selection.Select(SelectionKind.Nothing);
        }
    }
}
