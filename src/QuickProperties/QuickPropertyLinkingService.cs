/*
 * Merges an editor item with the one directly above it, splits a linked item back into separate
 * items in place, and sets which items may link to the item above. Link and unlink build new items
 * through the gate and the view-model creator, and they edit the given collection directly. Any
 * CollectionChanged handlers on that collection therefore run during each call.
 */
using InteropDependencies;
using InteropDependencies.QuickProperties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace WPFPropertiesPanel.QuickProperties
{
    public class QuickPropertyLinkingService : IQuickPropertyLinkingService
    {
        private readonly IQuickPropertyViewModelCreator _quickPropertyViewModelCreator;
        private readonly IQuickProperties _quickPropertiesGate;

        public QuickPropertyLinkingService(IQuickPropertyViewModelCreator quickPropertyViewModelCreator,
            IQuickProperties quickPropertiesGate)
        {
            _quickPropertyViewModelCreator = quickPropertyViewModelCreator ?? throw new ArgumentNullException(nameof(quickPropertyViewModelCreator));
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
        }

        public void LinkObjects(ObservableCollection<IQuickPropertyEditorQuickProperty> sourceCollection,
            IQuickPropertyEditorQuickProperty quickProperty)
        {
            // The item needs a neighbour above it, since at index 0 this gives -1. For example, an
            // item at 3 with its partner at 2 gives index = 2.
            var index = sourceCollection.IndexOf(quickProperty) - 1;
            var previousQuickPropertyViewModel = sourceCollection[index];
            sourceCollection.Remove(quickProperty);
            sourceCollection.Remove(previousQuickPropertyViewModel);

            // Ids are ordered with the upper item's first: above [a, b] plus item [c] gives [a, b,
            // c]. The new item is based on the upper one.
            var objectIds = previousQuickPropertyViewModel.LinkedObjectIds.ToList();
            objectIds.AddRange(quickProperty.LinkedObjectIds);
            
            var newQuickProperty = _quickPropertiesGate.CreateQuickPropertyBasedOnExistingQuickProperty(previousQuickPropertyViewModel, objectIds);
            var newViewModel = _quickPropertyViewModelCreator.CreateEditorViewModel(newQuickProperty, newQuickProperty.LinkedObjectIds);
            // After both removals the items before index keep their places, so inserting at index
            // puts the merged item where the upper one was.
            sourceCollection.Insert(index, newViewModel);
        }

        public void UnlinkObjects(ObservableCollection<IQuickPropertyEditorQuickProperty> collectionToMoveUnlinkedPropertiesTo,
            IQuickPropertyEditorQuickProperty quickProperty)
        {
            // An item with one id or none has nothing to split.
            if (quickProperty.LinkedObjectIds.Count <= 1)
            {
                return;
            }

            var currentIndex = collectionToMoveUnlinkedPropertiesTo.IndexOf(quickProperty);
            var movedItemIndex = currentIndex + 1;

            var newQuickProperties = _quickPropertiesGate.GetUnlinkedQuickPropertyObjects(quickProperty);
            foreach (var newQuickProperty in newQuickProperties)
            {
                var newViewModel = _quickPropertyViewModelCreator.CreateEditorViewModel(newQuickProperty, newQuickProperty.LinkedObjectIds);
                // Example: a linked item at 2 and three items from the gate. They are inserted at
                // 3, 4 and 5, then RemoveAt(2) shifts them to 2, 3 and 4, in their order.
                collectionToMoveUnlinkedPropertiesTo.Insert(movedItemIndex, newViewModel);
                movedItemIndex++;
            }

            collectionToMoveUnlinkedPropertiesTo.RemoveAt(currentIndex);
        }

        public void EvaluateLinkability(ObservableCollection<IQuickPropertyEditorQuickProperty> sourceCollection)
        {
            for (var index = 0; index < sourceCollection.Count; index++)
            {
                var currentViewModel = sourceCollection[index];
                if (index == 0)
                {
                    currentViewModel.CanBeLinkedToQuickPropertyAbove = false;
                    continue;
                }

                var quickPropertyViewModelAbove = sourceCollection[index - 1];
                // An item is linkable only when it has the same runtime type as the item above.
                // The first item never is, since nothing sits above it.
                currentViewModel.CanBeLinkedToQuickPropertyAbove = currentViewModel.GetType() == quickPropertyViewModelAbove.GetType();
            }
        }
    }
}
