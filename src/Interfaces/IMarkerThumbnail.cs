using System.Windows.Media;
using WPFCommonFiles.DataTypes;
namespace WPFPropertiesPanel.Interfaces
{
    /// <summary>
    /// Interface for setting and getting marker thumbnail corresponding to the marker Id
    /// </summary>
    public interface IMarkerThumbnail
    {
        /// <summary>
        /// Method gets the marker thumbnail from the marker editor object.
        /// </summary>
        /// <param name="markerId">Selected marker's object Id</param>
        /// <returns>Returns a ImageSource containing thumbnail image of the marker.</returns>
        ImageSource GetThumbnail(ObjectId markerId);

        /// <summary>
        /// Sets the maker thumbnail in the marker editor object
        /// </summary>
        /// <param name="bitmap">Thumbnail image source</param>
        /// <param name="markerId">Selected marker's object Id </param>
        void SetThumbnail(ImageSource bitmap, ObjectId markerId);

    }
}
