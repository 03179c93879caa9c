/*
 * Turns BaseQuickProperty models into panel view models or editor view models. Editor view models
 * are built either singly, with linked ObjectIds, or as a batch from an IList.
 */
using System.Collections.Generic;
using InteropDependencies;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.QuickProperties
{
	public interface IQuickPropertyViewModelCreator
	{
		IEnumerable<BaseQuickPropertyViewModel> CreatePropertiesPanelViewModels(IEnumerable<BaseQuickProperty> quickProperties);
		IEnumerable<IQuickPropertyEditorQuickProperty> CreateEditorViewModels(IList<BaseQuickProperty> quickProperties);
		IQuickPropertyEditorQuickProperty CreateEditorViewModel(BaseQuickProperty quickProperty, IEnumerable<ObjectId> linkedObjectIds);
	}
}
