// Plain stand-in of the editor's cursor selection: whether a media with a recorded cursor is selected, and what the
// editor reports of it to the panel with UpdateUI.
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.CursorPath;
using InteropDependencies.PropertiesPanel;

namespace EditorHost
{
    public class EditorCursor
    {
        private static readonly Dictionary<PropertyType, double> MediaDefaults = new Dictionary<PropertyType, double>
        {
            [PropertyType.CursorMediaOpacity] = 1, [PropertyType.CursorMediaScale] = 1,
            [PropertyType.CursorSmoothingEasing] = 0, [PropertyType.CursorSmoothingLingering] = 0,
            [PropertyType.CursorSmoothingDelay] = 0, [PropertyType.CursorSmoothingDuration] = 0
        };
        private readonly EditorPropertiesPanel _panel;

        public EditorCursor(EditorPropertiesPanel panel, EditorInterop interop)
        {
            _panel = panel;
            Interop = interop;
            Interop.CursorPath.Changed += (s, e) => _panel.RefreshPanel();
            Interop.CursorImages.Changed += (s, e) => _panel.RefreshPanel();
        }

        public EditorInterop Interop { get; }
        public bool MediaWithCursorSelected { get; set; }

        /// <summary>Selects a media with a recorded cursor: its path of that many points and the cursors recorded with it.</summary>
        public void SelectMediaWithCursor(int pathPoints, params string[] recordedCursors)
        {
            MediaWithCursorSelected = Interop.CursorImages.MediaWithCursorSelected = true;
            Interop.CursorPath.SetRecordedPath(pathPoints);
            Interop.CursorImages.SetRecordedCursors(recordedCursors);
            _panel.RaiseSelectionChanged();
        }

        private IEnumerable<KeyValuePair<PropertyType, double>> Defaults =>
            MediaWithCursorSelected ? MediaDefaults : Enumerable.Empty<KeyValuePair<PropertyType, double>>();

        private static T Common<T>(IEnumerable<T> values, T mixed)
        {
            var distinct = values.Distinct().ToList();
            return distinct.Count == 1 ? distinct[0] : mixed;
        }

        /// <summary>The cursor tab's state: the properties of the selection, with those that differ from their defaults as revertable.</summary>
        public UpdateUIEventArgs CreateUpdateUIEventArgs(bool mediaSelectionChanged)
        {
            var path = Interop.CursorPath;
            var selected = path.Points.Where(p => p.IsSelected).ToList();
            return new UpdateUIEventArgs
            {
                MediaSelectionChanged = mediaSelectionChanged,
                BaseArgs = new BasicEventArgs
                {
                    ShowCursorTab = MediaWithCursorSelected,
                    ShowBasicCursorProperties = MediaWithCursorSelected,
                    AllowCursorPathEditing = path.CanEditCursorPath(),
                    CanRestore = path.IsModified,
                    ShouldSetCursorMediaProperties = MediaWithCursorSelected
                },
                EffectSelectionArgs = new EffectSelectionArgs(),
                CursorPathArgs = new CursorPathEventArgs
                {
                    CursorPathLineType = Common(selected.Select(p => p.LineType), CursorPathLineType.Unspecified),
                    CursorPathInterpolaterType = Common(selected.Select(p => p.InterpolaterType), CursorPathInterpolaterType.Unspecified),
                    IsAnyCursorPathPointSelected = selected.Any(),
                    SmoothCursorAcrossEdits = path.SmoothCursorAcrossEdits
                },
                CursorImageArgs = new CursorImageEventArgs { CursorImageReplacementType = Interop.CursorImages.ReplacementType },
                DoubleProperties = Defaults.ToDictionary(d => d.Key, d => _panel.Values.TryGetValue(d.Key, out var value) ? (double)value : d.Value),
                StringProperties = new Dictionary<PropertyType, string>(),
                RevertableProperties = _panel.Values.Where(v => !(MediaDefaults.TryGetValue(v.Key, out var d) && Equals(v.Value, d))).Select(v => v.Key).ToList(),
                IndeterminateProperties = new List<PropertyType>()
            };
        }
    }
}
