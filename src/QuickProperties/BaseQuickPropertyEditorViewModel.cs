/*
 * Holds the state that every quick property editor entry shares: a label, the ids of the objects
 * it controls and its quick property type, all fixed when the entry is built. IsLinked is worked
 * out from the id collection's count on each read, so it follows adds and removes on that same
 * collection, though it raises no change notice of its own. The two drop-zone flags and the
 * linking flag go through SetProperty, so bound views are told when they change.
 */
using System;
using System.Collections.ObjectModel;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// One entry of the quick property editor: the objects it controls (more than one: linked), and the flags the
    /// linking and the drag and drop set on it.
    /// </summary>
    public abstract class BaseQuickPropertyEditorViewModel : ViewModelBase, IQuickPropertyEditorQuickProperty
    {
        private bool _canBeLinkedToQuickPropertyAbove;
        private bool _shouldHighlightUpperDropZone;
        private bool _shouldHighlightLowerDropZone;

        protected BaseQuickPropertyEditorViewModel(string label, ObservableCollection<ObjectId> linkedObjectIds, QuickPropertyType quickPropertyType)
        {
            Label = label;
            LinkedObjectIds = linkedObjectIds ?? throw new ArgumentNullException(nameof(linkedObjectIds));
            QuickPropertyType = quickPropertyType;
        }

        public string Label { get; }

        public ObservableCollection<ObjectId> LinkedObjectIds { get; }

        public QuickPropertyType QuickPropertyType { get; }

        /// <summary>
        /// One id gives false, two or more give true, and an empty collection gives false.
        /// </summary>
        public bool IsLinked => LinkedObjectIds.Count > 1;

        public bool CanBeLinkedToQuickPropertyAbove
        {
            get { return _canBeLinkedToQuickPropertyAbove; }
            set { SetProperty(ref _canBeLinkedToQuickPropertyAbove, value); }
        }

        public bool ShouldHighlightUpperDropZone
        {
            get { return _shouldHighlightUpperDropZone; }
            set { SetProperty(ref _shouldHighlightUpperDropZone, value); }
        }

        public bool ShouldHighlightLowerDropZone
        {
            get { return _shouldHighlightLowerDropZone; }
            set { SetProperty(ref _shouldHighlightLowerDropZone, value); }
        }
    }
}
