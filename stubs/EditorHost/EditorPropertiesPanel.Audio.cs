// Plain stand-in of the editor's IPropertiesPanel: the audio of the selected clip, its transition, and the clip's own
// values of the properties it keeps.
using System;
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

        /// <summary>Volume of the (first) selected medium as a factor; 1 is its own volume.</summary>
        public double Gain => SelectedMedia[0].Gain;
        /// <summary>The selected media's flags; null where they differ.</summary>
        public bool? MixToMono => Agreed(m => m.MixToMono);
        public bool CanMixToMono { get; set; }
        public bool IsLoudnessNormalizable { get; set; }
        public bool? ShouldApplyLoudnessNormalization => Agreed(m => m.ShouldApplyLoudnessNormalization);

        private bool? Agreed(Func<EditorMedium, bool> flag) => SelectedMedia.Select(flag).Distinct().Count() == 1 ? flag(SelectedMedia[0]) : (bool?)null;

        public void ChangeGain(double gain) => Change(() => SelectedMedia.ForEach(m => m.Gain = gain));

        public void ChangeMixToMono(bool mixToMono) => Change(() => SelectedMedia.ForEach(m => m.MixToMono = mixToMono));

        public bool CanSetShouldApplyLoudnessNormalization() => IsLoudnessNormalizable;

        /// <summary>Taken only where the clip allows it; the panel is then shown the editor's value.</summary>
        public void SetShouldApplyLoudnessNormalization(bool shouldApply) => Change(() =>
        {
            if (CanSetShouldApplyLoudnessNormalization())
            {
                SelectedMedia.ForEach(m => m.ShouldApplyLoudnessNormalization = shouldApply);
            }
        });

        /// <summary>The audio state of the selection, as the editor hands it to the panel.</summary>
        public AudioEventArgs GetAudioArgs() => new AudioEventArgs
        {
            Gain = Gain,
            MixToMonoApplied = MixToMono,
            CanMixToMono = CanMixToMono,
            ShouldApplyLoudnessNormalization = ShouldApplyLoudnessNormalization,
            IsLoudnessNormalizable = IsLoudnessNormalizable
        };

        /// <summary>The attributes of the transition.</summary>
        public List<DynamicProperty> TransitionAttributes { get; } = new List<DynamicProperty>();
        /// <summary>Whether the clips beside the transition have trimmed content it can use.</summary>
        public bool TransitionHasTrimmedContent { get; private set; }
        public bool TransitionUseTrimmedContent { get; private set; }
        public bool TransitionReversed { get; private set; }
        public bool TransitionBypassed { get; private set; }
        public int RemovedTransitionsCount { get; private set; }

        /// <summary>Puts a transition of that kind between the clips (the host hands it with the clips' trimmed content and its attributes).</summary>
        public void AddTransition(string transitionName, bool hasTrimmedContent, params DynamicProperty[] attributes)
        {
            TransitionName = transitionName;
            TransitionHasTrimmedContent = hasTrimmedContent;
            TransitionAttributes.AddRange(attributes);
        }

        /// <summary>The transition's attributes as the editor hands them to the panel: copies, which the panel writes into.</summary>
        public List<DynamicProperty> GetTransitionAttributes() => TransitionAttributes.Select(a => Copy(a, a.Value, a.IsRevertible)).ToList();

        public void ChangeTransitionStyle(bool useTrimmedContent) => Change(() => TransitionUseTrimmedContent = useTrimmedContent);

        public void ChangeTransitionReverseFlag(bool isReversed) => Change(() => TransitionReversed = isReversed);

        public void SetTransitionBypassAttributeValues(bool bypass) => Change(() => TransitionBypassed = bypass);

        public void ChangeTransitionAttributeValue(DynamicProperty attribute) => Change(() =>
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
        });

        /// <summary>Removes the selected transitions; nothing is selected afterwards.</summary>
        public void RemoveTransitions()
        {
            RemovedTransitionsCount++;
            TransitionName = null;
            TransitionAttributes.Clear();
            SelectNothing();
        }
    }
}
