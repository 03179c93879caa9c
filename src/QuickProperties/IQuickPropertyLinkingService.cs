/*
 * Links and unlinks quick properties held in observable collections, and evaluates linkability
 * across a whole collection.
 */
using InteropDependencies.QuickProperties;
using System.Collections.ObjectModel;

namespace WPFPropertiesPanel.QuickProperties
{
	public interface IQuickPropertyLinkingService
	{
		void LinkObjects(ObservableCollection<IQuickPropertyEditorQuickProperty> sourceCollection, IQuickPropertyEditorQuickProperty quickProperty);
		/// <summary>
		/// The collection argument is named as the destination for properties that become unlinked.
		/// </summary>
		void UnlinkObjects(ObservableCollection<IQuickPropertyEditorQuickProperty> collectionToMoveUnlinkedPropertiesTo, IQuickPropertyEditorQuickProperty quickProperty);
		void EvaluateLinkability(ObservableCollection<IQuickPropertyEditorQuickProperty> sourceCollection);
	}
}
