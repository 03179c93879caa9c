/*
 * Common base for quick-property view models. It holds an index and a label, requires an analytics
 * tracker, and sends edits back to the project through a callback keyed by Index. Derived classes
 * implement CopyProperties, usually by wrapping CopyBaseProperties and their own setters in
 * CopyPropertiesWithUIUpdating. That way values pulled from another instance update bindings
 * without being sent back through UpdateProperty.
 */
using System;
using System.Runtime.CompilerServices;
using InteropDependencies.Thumbnail;
using SharedManagedTypes;
using WPFCommonFiles.Analytics;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.QuickProperties {
	public abstract class BaseQuickPropertyViewModel : ViewModelBase {
		#region Private Members

		private string _label;
		private bool _isUIUpdating;

		#endregion

		#region Construction

		protected BaseQuickPropertyViewModel(int index, string label,
			IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker) {
			Index = index;
			_label = label;
			EditingAnalyticsEventTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
		}

		#endregion

		#region Public Methods

		public abstract void CopyProperties(BaseQuickPropertyViewModel vm);

		/// <summary>
		/// Stores the value and raises change notification. It calls changeProperty with Index and
		/// the new value only when SetProperty reports a change and no copy is in progress.
		/// </summary>
		protected void UpdateProperty<T>(ref T property, T value, Action<int, T> changeProperty,
			[CallerMemberName] string propertyName = null) {
			if (SetProperty(ref property, value, propertyName)) {
				// When the view has updated the property, don't notify the project.
				if (_isUIUpdating) {
					return;
				}
				changeProperty(Index, value);
			}
		}

		#region Label

		public string Label {
			get { return _label; }
			private set { SetProperty(ref _label, value); }
		}

		#endregion

		#region Index

		public int Index { get; private set; }

		#endregion

		#region Update From Project

		protected void CopyBaseProperties(BaseQuickPropertyViewModel baseViewModel) {
			Index = baseViewModel.Index;
			Label = baseViewModel.Label;
		}

		/// <summary>
		/// _isUIUpdating is set true only inside the action handed to ValueRestorer.CallAction. As
		/// a result, UpdateProperty calls made by copyProperties skip their callback.
		/// </summary>
		protected void CopyPropertiesWithUIUpdating(Action copyProperties) {
			// The UI is updating, don't notify any listeners.
			ValueRestorer.CallAction(ref _isUIUpdating, () => {
				_isUIUpdating = true;
				copyProperties();
			});
		}

		#endregion

		#region Thumbnail

		public virtual void ThumbnailLoaded(ThumbnailLoadedEventArgs args) {

		}

		#endregion

		#region EditingAnalyticsEventTracker

		protected IEditingAnalyticsEventTracker EditingAnalyticsEventTracker { get; }

		#endregion

		public virtual void PerformUpdates()
		{

		}

		#endregion
	}
}
