// Stand-in for the host's InteropDependencies.PlaceholderMedia.IPlaceholderMedia: changes to the selected placeholder.
namespace InteropDependencies.PlaceholderMedia
{
    public interface IPlaceholderMedia
    {
        void ChangeSelectedPlaceholderName(string name);
        void ChangeSelectedPlaceholderNote(string note);
    }
}
