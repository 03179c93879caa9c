// Stand-in for the maker's EditionConstantsCS: what the installed edition of the editor offers.
namespace EditionConstantsCS
{
    public interface IEditionConstantsWrapper
    {
        bool IsAudiateIntegrationAvailable { get; }
    }
}
