/*
 * Declares visual and audio file categories and the quick properties view model. It has write-only
 * header title and multi-select setters, an observable collection of view models, a content view
 * flag and thumbnail load handling.
 */
using InteropDependencies.Thumbnail;
using System.Collections.ObjectModel;

namespace WPFPropertiesPanel.QuickProperties
{
	public enum FileCategories
	{
		Visual,
		Audio
	}

	public interface IQuickPropertiesViewModel
	{
		bool MultipleSelected { set; }

		string SectionHeaderTitle { set; }

		ObservableCollection<BaseQuickPropertyViewModel> QuickPropertyViewModels { get; }

		bool ShouldShowContentView { get; set; }

        void ThumbnailLoaded(ThumbnailLoadedEventArgs thumbnailLoadedArgs);
    }
}
