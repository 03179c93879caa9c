// Stand-in for the maker's WPFCommonFiles.ViewModel.MarkerItem: a timeline marker as the panel's marker lists show it.
// (Every user of MarkerItem imports WPFCommonFiles.ViewModel, and the quiz feedback options import it for nothing else.)
namespace WPFCommonFiles.ViewModel
{
    public class MarkerItem
    {
        public string Name { get; set; }
    }
}
