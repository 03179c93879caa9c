/*
 * Populates behavior sections and updates their properties from BehaviorPropertyArgs, exposing the
 * sections as an observable collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using InteropDependencies.Effects;

namespace WPFPropertiesPanel.ViewModel.Behaviors
{
	public interface IBehaviorsViewModel
	{
		void PopulateBehaviorSections(IEnumerable<BehaviorPropertyArgs> args);
		void UpdateBehaviorProperties(IEnumerable<BehaviorPropertyArgs> args);
		ObservableCollection<BehaviorSectionViewModel> BehaviorSections { get; }
	}
}
