// Plain stand-in of the editor's quick properties (InteropDependencies.QuickProperties.IQuickProperties): the objects of the
// selected media, the quick properties shown for it (each controlling one or more of the objects), and the changes the
// panel makes to them. After a change it sends the panel its state again (UpdateUI); an unchanged value is no change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.DataTypes;

namespace EditorHost
{
    public class EditorQuickProperties : IQuickProperties
    {
        private readonly EditorPropertiesPanel _propertiesPanel;
        private readonly List<(string Label, List<ObjectId> Ids)> _shown = new List<(string, List<ObjectId>)>();

        public EditorQuickProperties(EditorPropertiesPanel propertiesPanel)
        {
            _propertiesPanel = propertiesPanel;
        }

        /// <summary>The objects of the selected media, by id; each is a quick property of its own object.</summary>
        public Dictionary<ObjectId, BaseQuickProperty> Objects { get; } = new Dictionary<ObjectId, BaseQuickProperty>();
        public string SelectedMediaName { get; private set; }
        public bool MultipleSelected { get; private set; }
        /// <summary>Raised when the selected media or its quick properties change, before the editor sends the panel its state.</summary>
        public event EventHandler Changed;

        /// <summary>Selects a media with these objects; the first shownCount of them are shown.</summary>
        public void SelectMedia(string name, IEnumerable<BaseQuickProperty> objects, int shownCount)
        {
            SelectedMediaName = name;
            MultipleSelected = false;
            Objects.Clear();
            _shown.Clear();
            foreach (var quickProperty in objects)
            {
                Objects[quickProperty.LinkedObjectIds.Single()] = quickProperty;
            }
            _shown.AddRange(Objects.Values.Take(shownCount).Select(o => (o.Label, o.LinkedObjectIds.ToList())));
            Refresh();
        }

        public void SelectMultiple(bool multiple)
        {
            MultipleSelected = multiple;
            Refresh();
        }

        public IEnumerable<BaseQuickProperty> GetQuickPropertiesForSelectedMedia() =>
            _shown.Select(shown => Labeled(Objects[shown.Ids[0]].CloneWith(shown.Ids), shown.Label)).ToList();

        public IEnumerable<BaseQuickProperty> GetUnusedQuickPropertiesForSelectedMedia(IReadOnlyDictionary<QuickPropertyType, string> defaultNames)
        {
            var used = _shown.SelectMany(shown => shown.Ids).ToHashSet();
            return Objects.Where(pair => !used.Contains(pair.Key))
                          .Select(pair => Labeled(pair.Value.CloneWith(new[] { pair.Key }), pair.Value.Label ?? defaultNames[pair.Value.QuickPropertyType]))
                          .ToList();
        }

        public void UpdateQuickProperties(IEnumerable<IQuickPropertyEditorQuickProperty> quickProperties)
        {
            var shown = quickProperties.Select(q => (q.Label, q.LinkedObjectIds.ToList())).ToList();
            _shown.Clear();
            _shown.AddRange(shown);
            Refresh();
        }

        /// <summary>A quick property like the given one (its first object's values, its label) controlling these objects.</summary>
        public BaseQuickProperty CreateQuickPropertyBasedOnExistingQuickProperty(IQuickPropertyEditorQuickProperty existingQuickProperty,
                                                                                  IEnumerable<ObjectId> linkedObjectIds) =>
            Labeled(Objects[existingQuickProperty.LinkedObjectIds[0]].CloneWith(linkedObjectIds), existingQuickProperty.Label);

        public IEnumerable<BaseQuickProperty> GetUnlinkedQuickPropertyObjects(IQuickPropertyEditorQuickProperty quickProperty) =>
            quickProperty.LinkedObjectIds.Select(id => Objects[id].CloneWith(new[] { id })).ToList();

        public bool ChangeQuickPropertiesShape(int index, string shapeFileName) =>
            Change<QuickPropertiesCalloutProperty>(index, callout => callout.Shape == shapeFileName, callout => callout.Shape = shapeFileName);

        public bool ChangeQuickPropertiesStrokeStyle(int index, string strokeStyle) =>
            Change<QuickPropertiesArrowProperty>(index, arrow => arrow.Style == strokeStyle, arrow => arrow.Style = strokeStyle);

        public bool RemoveQuickPropertiesMedia(int index) =>
            Change<BaseMediaQuickProperty>(index, media => media.Filepath == null, media =>
            {
                media.Filepath = null;
                media.Online = false;
            });

        /// <summary>The media is online when the file is there.</summary>
        public bool ReplaceQuickPropertiesMedia(int index, string filePath) =>
            Change<BaseMediaQuickProperty>(index, media => media.Filepath == filePath && media.Online == File.Exists(filePath), media =>
            {
                media.Filepath = filePath;
                media.Online = File.Exists(filePath);
            });

        /// <summary>Changes each object the quick property at index controls, where the value differs; true when any did.</summary>
        private bool Change<T>(int index, Func<T, bool> isUnchanged, Action<T> change) where T : BaseQuickProperty
        {
            if (index < 0 || index >= _shown.Count)
            {
                return false;
            }
            var changed = _shown[index].Ids.Select(id => Objects[id]).OfType<T>().Where(o => !isUnchanged(o)).ToList();
            changed.ForEach(change);
            if (changed.Count > 0)
            {
                Refresh();
            }
            return changed.Count > 0;
        }

        private void Refresh()
        {
            Changed?.Invoke(this, EventArgs.Empty);
            _propertiesPanel.RefreshPanel();
        }

        private static BaseQuickProperty Labeled(BaseQuickProperty quickProperty, string label)
        {
            quickProperty.Label = label;
            return quickProperty;
        }
    }
}
