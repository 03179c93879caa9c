// Stand-in for the host's InteropDependencies.ExternalWebAccess: opens the maker's online help.
namespace InteropDependencies.ExternalWebAccess
{
    public enum HelpTopics
    {
        AudiateIntegrationMore,
        QUICK_PROPERTIES
    }

    public partial interface IUrlLauncherGate
    {
        void LaunchOnlineHelp(HelpTopics helpTopic);
    }
}
