// Stand-in for the maker's WPFCommonFiles.ViewModel.MarkerItem: a timeline marker as the panel's marker lists show it.
// (Every user of MarkerItem imports WPFCommonFiles.ViewModel, and the quiz feedback options import it for nothing else.)
using System.Windows.Media;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.ViewModel
{
    public class MarkerItem : ViewModelBase
    {
        private ImageSource _thumbnail;
        public string Name { get; set; }
        public ObjectId MarkerId { get; set; }
        public string MarkerUuid { get; set; }
        public long Time { get; set; }
        /// <summary>The marker's frame, once the editor has made it.</summary>
        public ImageSource Thumbnail
        {
            get { return _thumbnail; }
            set { SetProperty(ref _thumbnail, value); }
        }
    }
}
