/*
 * A store of cursor bitmaps keyed by image pack type and cursor name, with add, remove and single
 * lookup, a per-pack listing as name and bitmap tuples, and a parameterless refresh.
 */
using InteropDependencies.CursorImage;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace WPFPropertiesPanel.CursorPath
{
	public interface ICursorBitmapImages
	{
		void RemoveCursor(CursorImagePackType imagePackType, string cursorName);
		void AddCursor(CursorImagePackType imagePackType, string cursorName, BitmapSource bitmap);
		BitmapSource GetCursorBitmap(CursorImagePackType imagePackType, string cursorName);
		IList<(string name, BitmapSource cursorImage)> GetAllImages(CursorImagePackType imagePackType);
		void RefreshCustomAndRecordedCursors();
	}
}
