// Stand-in for the host's IPropertiesPanel: the members the audio and transition view models call.
using InteropDependencies.Model;

namespace InteropDependencies.PropertiesPanel
{
    public partial interface IPropertiesPanel
    {
        /// <summary>Sets the volume of the selected clips as a factor (1 is unchanged).</summary>
        void ChangeGain(double gain);
        void ChangeMixToMono(bool mixToMono);
        bool CanSetShouldApplyLoudnessNormalization();
        void SetShouldApplyLoudnessNormalization(bool shouldApply);
        /// <summary>True: the transition uses the clips' trimmed content.</summary>
        void ChangeTransitionStyle(bool useTrimmedContent);
        void ChangeTransitionReverseFlag(bool isReversed);
        void SetTransitionBypassAttributeValues(bool bypass);
        void ChangeTransitionAttributeValue(DynamicProperty attribute);
        void RemoveTransitions();
    }
}
