// Stand-in for the maker's WPFCommonFiles.ViewModel.MarkerItem: a timeline marker as the panel's marker lists show it.
// A selected marker is also the panel's view model of it, whose name box the panel can focus.
using System.Windows.Media;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.ViewModel
{
    public class MarkerItem : PropertiesPanelMarkerViewModel
    {
        private ImageSource _thumbnail;
        private string _name;
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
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
