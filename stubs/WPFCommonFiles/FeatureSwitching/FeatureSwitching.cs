// Stand-in for the maker's FeatureSwitching: whether a feature that ships switched off is on. The host answers from a
// table it sets (stubs/EditorHost); every switch is off unless set.
namespace FeatureSwitching
{
    public enum FeatureSwitchNames
    {
        AudiateSyncSingleMediaLocking,
        CustomCursors
    }

    public partial interface ICamtasiaFeatureManager
    {
        bool IsFeatureEnabled(FeatureSwitchNames featureSwitchName);
    }

    /// <summary>The same switches under the name another version of the panel asks for them.</summary>
    public interface ISelnozoFeatureManager : ICamtasiaFeatureManager { }
}
