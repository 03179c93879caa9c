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
        /// <summary>The properties of a media with a recorded cursor; their own values are the panel's Defaults (the host sets them).</summary>
        private static readonly PropertyType[] MediaProperties =
        {
            PropertyType.CursorMediaOpacity, PropertyType.CursorMediaScale, PropertyType.CursorSmoothingEasing, PropertyType.CursorSmoothingLingering,
            PropertyType.CursorSmoothingDelay, PropertyType.CursorSmoothingDuration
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

        private IEnumerable<PropertyType> SelectedMediaProperties =>
            MediaWithCursorSelected ? MediaProperties.Where(_panel.Defaults.ContainsKey) : Enumerable.Empty<PropertyType>();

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
                DoubleProperties = SelectedMediaProperties.ToDictionary(p => p, p => Convert.ToDouble(_panel.GetValue(p))),
                StringProperties = new Dictionary<PropertyType, string>(),
                RevertableProperties = _panel.Values.Keys.ToList(),
                IndeterminateProperties = new List<PropertyType>()
            };
        }
    }
}
