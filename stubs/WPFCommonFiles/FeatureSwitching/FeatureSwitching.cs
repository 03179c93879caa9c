// Stand-in for the maker's FeatureSwitching: switches that turn features of the editor on and off.
namespace FeatureSwitching
{
    public enum FeatureSwitchNames
    {
        AudiateSyncSingleMediaLocking
    }

    public partial interface ICamtasiaFeatureManager
    {
        bool IsFeatureEnabled(FeatureSwitchNames featureSwitchName);
    }
}
