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
        /// <summary>The name the properties of a recorded cursor (opacity, scale, smoothing) go under, as an effect's go under its
        /// model name: each recording carries them, with the clip's own values as the host sets them.</summary>
        public const string RecordedCursor = "RecordedCursor";
        private readonly EditorPropertiesPanel _panel;
        private bool _recordingLoaded;

        public EditorCursor(EditorPropertiesPanel panel, EditorInterop interop)
        {
            _panel = panel;
            Interop = interop;
            Interop.CursorPath.Changed += (s, e) => _panel.RefreshPanel();
            Interop.CursorImages.Changed += (s, e) => _panel.RefreshPanel();
        }

        public EditorInterop Interop { get; }
        public bool MediaWithCursorSelected { get; set; }

        /// <summary>Loads the recording's cursor path of that many points and the cursors recorded with it, once.</summary>
        public void LoadRecording(int pathPoints, string[] recordedCursors)
        {
            if (!_recordingLoaded)
            {
                Interop.CursorPath.SetRecordedPath(pathPoints);
                Interop.CursorImages.SetRecordedCursors(recordedCursors);
                _recordingLoaded = true;
            }
        }

        private static T Common<T>(IEnumerable<T> values, T mixed)
        {
            var distinct = values.Distinct().ToList();
            return distinct.Count == 1 ? distinct[0] : mixed;
        }

        /// <summary>The cursor tab's state; the values of the recording's cursor properties are added with the effects'.</summary>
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
                DoubleProperties = new Dictionary<PropertyType, double>(),
                StringProperties = new Dictionary<PropertyType, string>(),
                RevertableProperties = new List<PropertyType>(),
                IndeterminateProperties = new List<PropertyType>()
            };
        }
    }
}
