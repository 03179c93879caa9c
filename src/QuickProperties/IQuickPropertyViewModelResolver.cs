/*
 * Builds quick property view models into an existing observable collection from a sequence of
 * BaseQuickProperty models.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using InteropDependencies.QuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
	public interface IQuickPropertyViewModelResolver
	{
		void BuildQuickPropertyViewModels(ObservableCollection<BaseQuickPropertyViewModel> existingQuickPropertyViewModels,
			IEnumerable<BaseQuickProperty> quickProperties);
	}
}
