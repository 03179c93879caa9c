/*
 * Base class for quick-property view models that point at a media file. It keeps a file path and
 * an online flag, and derives from them a file name and one of three view states. Changing either
 * input re-raises the derived properties so bound views refresh. Derived classes fill both values
 * from the constructor or by copying them from another instance.
 */
using System.IO;
using WPFCommonFiles.Analytics;

namespace WPFPropertiesPanel.QuickProperties {
	public abstract class BaseMediaQuickPropertyViewModel : BaseQuickPropertyViewModel {
		#region Private Members

		private string _filePath;
		private bool _online;

		#endregion

		#region Construction

		protected BaseMediaQuickPropertyViewModel(int index, string label, string filePath, bool online,
			IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker) :
			base(index, label, editingAnalyticsEventTrackerTracker) {
			_filePath = filePath;
			_online = online;
		}

		#endregion

		#region Public Properties

		public string FilePath {
			get { return _filePath; }
			set {
				if (SetProperty(ref _filePath, value)) {
					OnPropertyChanged(nameof(CurrentMediaState));
					OnPropertyChanged(nameof(FileNameWithExtension));
				}
			}
		}

		/// <summary>
		/// Path.GetFileName keeps only the last path segment: a path ending in "media\clip.mp4"
		/// gives "clip.mp4", and a null path gives null.
		/// </summary>
		public string FileNameWithExtension => Path.GetFileName(FilePath);

		public bool Online {
			get { return _online; }
			set {
				if (SetProperty(ref _online, value)) {
					OnPropertyChanged(nameof(CurrentMediaState));
				}
			}
		}

		/// <summary>
		/// A null or empty path gives ImportMedia whatever Online is. A set path gives OnlineMedia
		/// when Online is true, and MissingMedia otherwise.
		/// </summary>
		public QuickPropertyMediaViewStates CurrentMediaState {
			get {
				if (!string.IsNullOrEmpty(FilePath)) {
					if (Online) {
						return QuickPropertyMediaViewStates.OnlineMedia;
					}
					return QuickPropertyMediaViewStates.MissingMedia;
				}
				return QuickPropertyMediaViewStates.ImportMedia;
			}
		}

		#endregion

		#region Public Methods

		protected void CopyBaseProperties(BaseQuickPropertyViewModel baseViewModel) {
			base.CopyBaseProperties(baseViewModel);

			// The cast throws InvalidCastException unless baseViewModel is a media quick-property
			// view model.
			var baseMediaViewModel = (BaseMediaQuickPropertyViewModel) baseViewModel;
			FilePath = baseMediaViewModel.FilePath;
			Online = baseMediaViewModel.Online;
		}

		#endregion
	}
}
