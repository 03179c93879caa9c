using System.Windows.Media.Imaging;

namespace WPFPropertiesPanel.CursorPath
{
	/// <summary>
	/// One cursor image entry shown in the panel, identified by ImageId.
	/// </summary>
	public interface ICursorImageViewModel
	{
		/// <summary>
		/// The unique ID for this cursor image.
		/// </summary>
		string ImageId { get; }

		/// <summary>
		/// The bitmap (image) that will be displayed in its own panel.
		/// </summary>
		BitmapSource ImageBitmap { get; }

        /// <summary>
        /// Settable so the view can mark which image is chosen.
        /// </summary>
        bool IsSelected { get; set; }
    }
}
