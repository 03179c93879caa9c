using InteropDependencies;
using InteropDependencies.CursorImage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using WPFSharedFiles.Services;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Caches cursor thumbnails per pack type. Windows, Mac and custom packs load on background
    /// tasks at construction, while the recorded pack stays empty until
    /// RefreshCustomAndRecordedCursors runs.
    /// </summary>
    public class CursorBitmapImages : ICursorBitmapImages
    {
        private readonly IEditorInterop _editorGate;
        private readonly IDispatcherService _dispatcherService;

        private Task? _loadWindowsCursorsImages;
        private Task? _loadMacCursorsImages;
        //Recorded cursors are not loaded at starting the application
        private Task? _loadCustomCursorsImages;

        private Dictionary<string, BitmapSource?> _winCursorBitmapCache 
            = new();
        private Dictionary<string, BitmapSource?> _macCursorBitmapCache 
            = new();
        private Dictionary<string, BitmapSource?> _recordedCursorBitmapCache
            = new();
        private Dictionary<string, BitmapSource?> _customCursorBitmapCache
            = new();

        public CursorBitmapImages(IEditorInterop editorGate,
            IDispatcherService dispatcherService)
        {
            _editorGate = editorGate ?? throw new ArgumentNullException(nameof(editorGate));
            _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));

            StartCursorImageLoadingTasks();
        }

        private void StartCursorImageLoadingTasks()
        {
            // Each pack is fetched and frozen off the UI thread, then copied into its cache
            // through the dispatcher, so the cache dictionaries are only filled on the dispatcher
            // thread.
            _loadWindowsCursorsImages = Task.Run(() =>
            {
                Dictionary<string, BitmapSource?> winCursorBitmapCache
                = _editorGate.GetCursorImageGate().GetCursorBitmapsDictionary(
                    CursorImagePackType.Windows);

                //Ensures access from different threads
                foreach (KeyValuePair<string, BitmapSource?> winCursorBitmap in winCursorBitmapCache)
                {
                    winCursorBitmap.Value?.Freeze();
                }

                // Until this queued copy runs, lookups for this pack find nothing and
                // GetCursorBitmap returns null.
                _dispatcherService.BeginInvoke(() =>
                {
                    foreach (var cursorBitmapData in winCursorBitmapCache)
                    {
                        // Add throws on a duplicate key, so a cursor added through AddCursor
                        // before this copy runs would make it fail.
                        _winCursorBitmapCache.Add(cursorBitmapData.Key, cursorBitmapData.Value);
                    }
                });
            });

            _loadMacCursorsImages = Task.Run(() =>
            {
                Dictionary<string, BitmapSource?> macCursorBitmapCache
                = _editorGate.GetCursorImageGate().GetCursorBitmapsDictionary(
                    CursorImagePackType.Mac);

                //Ensures access from different threads
                foreach (KeyValuePair<string, BitmapSource?> macCursorBitmap in macCursorBitmapCache)
                {
                    macCursorBitmap.Value?.Freeze();
                }

                _dispatcherService.BeginInvoke(() =>
                {
                    foreach (var cursorBitmapData in macCursorBitmapCache)
                    {
                        _macCursorBitmapCache.Add(cursorBitmapData.Key, cursorBitmapData.Value);
                    }
                });
            });
            
            // Custom cursors load at startup like the fixed packs, so custom thumbnails are there
            // before any refresh.
            _loadCustomCursorsImages = Task.Run(() =>
            {
                Dictionary<string, BitmapSource?> customCursorBitmapCache
                = _editorGate.GetCursorImageGate().GetCursorBitmapsDictionary(
                    CursorImagePackType.Custom);

                //Ensures access from different threads
                foreach (KeyValuePair<string, BitmapSource?> customCursorBitmap in customCursorBitmapCache)
                {
                    customCursorBitmap.Value?.Freeze();
                }

                _dispatcherService.BeginInvoke(() =>
                {
                    foreach (var cursorBitmapData in customCursorBitmapCache)
                    {
                        _customCursorBitmapCache[cursorBitmapData.Key] = cursorBitmapData.Value;
                    }
                });
            });
        }

        /// <summary>
        /// Returns null for a pack type not listed here. RemoveCursor, AddCursor and GetAllImages
        /// dereference the result without a check and throw on such a type.
        /// </summary>
        private Dictionary<string, BitmapSource?>? DictionaryForImagePackType(CursorImagePackType imagePackType)
        {
            return imagePackType switch
            {
                CursorImagePackType.Windows => _winCursorBitmapCache,
                CursorImagePackType.Mac => _macCursorBitmapCache,
                CursorImagePackType.Recorded => _recordedCursorBitmapCache,
                CursorImagePackType.Custom => _customCursorBitmapCache,
                _ => null
            };
        }

        public void RemoveCursor(CursorImagePackType imagePackType, string cursorName)
        {
            var imageDictionary = DictionaryForImagePackType(imagePackType);
            // Removing a name that is not present is a no-op and returns false.
            imageDictionary!.Remove(cursorName);
        }

        public void AddCursor(CursorImagePackType imagePackType, string cursorName, BitmapSource? bitmap)
        {
            var imageDictionary = DictionaryForImagePackType(imagePackType);
            // Throws if the name is already cached in this pack.
            imageDictionary!.Add(cursorName, bitmap);
        }

        /// <summary>
        /// Get cursor bitmap
        /// </summary>
        /// <param name="imagePackType">The pack of cursor images to get bitmap from</param>
        /// <param name="cursorName">The name of cursor bitmap to get</param>
        /// <returns>Null if not found, otherwise the bitmap for the cursor</returns>
        /// <remarks>Value could be null (if image not found), but no need to make a nullable reference type (as "?"), as 
        /// when implementing the interface from a class, the return value must be non NRT.</remarks>
        public BitmapSource GetCursorBitmap(CursorImagePackType imagePackType, string cursorName)
        {
            var imageDictionary = DictionaryForImagePackType(imagePackType);
            BitmapSource? imageValue = null;
            // A pack type with no dictionary or a missing name both leave imageValue null.
            imageDictionary?.TryGetValue(cursorName, out imageValue);
            return imageValue;
        }

        /// <summary>
        /// Gets all images for a pack type.
        /// </summary>
        /// <param name="imagePackType">The type of cursors to get</param>
        /// <returns>An enumerable list of cursor ids and bitmaps</returns>
        /// <remarks>Avoiding model bindings directly in the cursor dictionaries in this class as 
        /// these dictionaries can be modified from another thread later on.</remarks>
        public IList<(string name, BitmapSource? cursorImage)> GetAllImages(CursorImagePackType imagePackType)
            => DictionaryForImagePackType(imagePackType)!.Select(item => (item.Key, item.Value)).ToList(); 

        /// <summary>
        /// Replaces whole dictionaries rather than merging, so any AddCursor or RemoveCursor
        /// changes to these two packs are dropped. These bitmaps are not frozen here, unlike the
        /// startup loads.
        /// </summary>
        public void RefreshCustomAndRecordedCursors()
        {
            _recordedCursorBitmapCache = _editorGate.GetCursorImageGate().GetCursorBitmapsDictionary(
                    CursorImagePackType.Recorded);

            _customCursorBitmapCache = _editorGate.GetCursorImageGate().GetCursorBitmapsDictionary(
                    CursorImagePackType.Custom);
        }
    }
}
