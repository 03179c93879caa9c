/*
 * Handles one drag-and-drop reorder in a quick-property list: it checks the drag, highlights the
 * side of the drop target where the item will land, and moves the item. Both indices are looked up
 * once in the constructor, so an instance describes the list as it was when created.
 */
using System;
using InteropDependencies.QuickProperties;
using System.Collections.ObjectModel;

namespace WPFPropertiesPanel.QuickProperties
{
    public class QuickPropertyReorderLogic
    {
        private readonly ObservableCollection<IQuickPropertyEditorQuickProperty> _quickProperties;
        private readonly IQuickPropertyEditorQuickProperty _dropTarget;
        private readonly IQuickPropertyEditorQuickProperty _movingItem;
        private readonly int _dropTargetIndex;
        private readonly int _movingItemIndex;

        public QuickPropertyReorderLogic(ObservableCollection<IQuickPropertyEditorQuickProperty> quickProperties,
            IQuickPropertyEditorQuickProperty dropTarget,
            IQuickPropertyEditorQuickProperty movingItem)
        {
            _quickProperties = quickProperties ?? throw new ArgumentNullException(nameof(quickProperties));
            _dropTarget = dropTarget ?? throw new ArgumentNullException(nameof(dropTarget));
            _movingItem = movingItem ?? throw new ArgumentNullException(nameof(movingItem));

            _dropTargetIndex = _quickProperties.IndexOf(_dropTarget);
            _movingItemIndex = _quickProperties.IndexOf(_movingItem);
        }

        public bool IsValidDrag()
        {
            return _dropTarget != _movingItem && _quickProperties.Contains(_dropTarget);
        }

        public void SetDropHighlightZone()
        {
            // When moving down, e.g. from 1 to 4, the item lands below the target, so the lower
            // zone is lit; when moving up, the upper zone is lit.
            if (_movingItemIndex < _dropTargetIndex)
            {
                _dropTarget.ShouldHighlightLowerDropZone = true;
            }
            else
            {
                _dropTarget.ShouldHighlightUpperDropZone = true;
            }
        }

        public void MoveDropTarget()
        {
            ResetDropZones();
            // Move takes the item out and reinserts it at the target's old index. This pushes the
            // target down a slot when the item moves up and up a slot when it moves down, matching
            // the zone that was shown.
            _quickProperties.Move(_movingItemIndex, _dropTargetIndex);
        }

        public void ResetDropZones()
        {
            _dropTarget.ShouldHighlightLowerDropZone = false;
            _dropTarget.ShouldHighlightUpperDropZone = false;
        }
    }
}
