// Stand-in for the maker's FeatureSwitching: whether a feature that ships switched off is on. The answers come from a
// table the host sets; every switch is off unless set.
using System.Collections.Generic;

namespace FeatureSwitching
{
    public enum FeatureSwitchNames
    {
        CustomCursors
    }

    public interface ISelnozoFeatureManager
    {
        bool IsFeatureEnabled(FeatureSwitchNames featureSwitchName);
    }

    public interface ICamtasiaFeatureManager
    {
        bool IsFeatureEnabled(FeatureSwitchNames featureSwitchName);
    }

    /// <summary>The host's feature switches.</summary>
    public class FeatureManager : ISelnozoFeatureManager, ICamtasiaFeatureManager
    {
        private readonly Dictionary<FeatureSwitchNames, bool> _switches = new Dictionary<FeatureSwitchNames, bool>();

        public void SetFeatureEnabled(FeatureSwitchNames featureSwitchName, bool enabled) => _switches[featureSwitchName] = enabled;

        public bool IsFeatureEnabled(FeatureSwitchNames featureSwitchName) =>
            _switches.TryGetValue(featureSwitchName, out var enabled) && enabled;
    }
}
