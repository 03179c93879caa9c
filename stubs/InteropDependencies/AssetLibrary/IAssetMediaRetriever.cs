// Stand-in for the host's InteropDependencies.AssetLibrary.IAssetMediaRetriever: the editor's library media, which a
// dropped library item is fetched from. The plain views of the panel take no drops, so it has nothing to offer.
namespace InteropDependencies.AssetLibrary
{
    public interface IAssetMediaRetriever
    {
    }
}
