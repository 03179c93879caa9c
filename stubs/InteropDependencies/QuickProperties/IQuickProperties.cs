// Stand-in for the host's InteropDependencies.QuickProperties gate: the editor's quick properties of the selected media,
// which the panel reads and changes (by the quick property's index in the list shown), and an entry of the quick
// property editor as the editor reads it back.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFCommonFiles.DataTypes;

namespace InteropDependencies.QuickProperties
{
    public interface IQuickPropertyEditorQuickProperty
    {
        string Label { get; }
        ObservableCollection<ObjectId> LinkedObjectIds { get; }
        bool CanBeLinkedToQuickPropertyAbove { get; set; }
        bool ShouldHighlightUpperDropZone { get; set; }
        bool ShouldHighlightLowerDropZone { get; set; }
    }

    public interface IQuickProperties
    {
        /// <summary>The quick properties shown, in order.</summary>
        IEnumerable<BaseQuickProperty> GetQuickPropertiesForSelectedMedia();
        /// <summary>The objects no quick property shown controls; one without a label is named after its kind.</summary>
        IEnumerable<BaseQuickProperty> GetUnusedQuickPropertiesForSelectedMedia(IReadOnlyDictionary<QuickPropertyType, string> defaultNames);
        /// <summary>Shows these quick properties, in this order.</summary>
        void UpdateQuickProperties(IEnumerable<IQuickPropertyEditorQuickProperty> quickProperties);
        BaseQuickProperty CreateQuickPropertyBasedOnExistingQuickProperty(IQuickPropertyEditorQuickProperty existingQuickProperty,
                                                                           IEnumerable<ObjectId> linkedObjectIds);
        /// <summary>One quick property for each object the given one controls.</summary>
        IEnumerable<BaseQuickProperty> GetUnlinkedQuickPropertyObjects(IQuickPropertyEditorQuickProperty quickProperty);
        /// <summary>The Change, Remove and Replace methods answer whether anything changed.</summary>
        bool ChangeQuickPropertiesShape(int index, string shapeFileName);
        bool ChangeQuickPropertiesStrokeStyle(int index, string strokeStyle);
        bool RemoveQuickPropertiesMedia(int index);
        bool ReplaceQuickPropertiesMedia(int index, string filePath);
    }
}
