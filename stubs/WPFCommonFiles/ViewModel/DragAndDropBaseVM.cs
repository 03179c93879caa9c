// Stand-in for the maker's WPFCommonFiles.ViewModel.DragAndDropBaseVM and WPFCommonFiles.Interfaces.IFocusReporter.
namespace WPFCommonFiles.ViewModel
{
    /// <summary>Base of view models whose list items a person reorders by dragging.</summary>
    public abstract class DragAndDropBaseVM : WPFCommonViewModel.ViewModel.ViewModelBase
    {
        /// <summary>Moves the item dragged from nOldIndex to nNewIndex; a view model with no such list moves nothing.</summary>
        public virtual void MoveItems(int nOldIndex, int nNewIndex)
        {
        }
    }
}

namespace WPFCommonFiles.Interfaces
{
    /// <summary>A view model that tells where the keyboard focus goes; nothing calls a member through it.</summary>
    public interface IFocusReporter
    {
    }
}
