// Plain stand-in of the editor's cursor path gate: the selected media's cursor path points, their editing and
// restoring the recorded path.
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.CursorPath;

namespace EditorHost
{
    public class CursorPathPoint
    {
        public CursorPathLineType LineType { get; set; } = CursorPathLineType.LinearInLinearOut;
        public CursorPathInterpolaterType InterpolaterType { get; set; } = CursorPathInterpolaterType.Bezier;
        public bool IsSelected { get; set; }
    }

    public class EditorCursorPath : ICursorPathGate
    {
        private int _recordedPointCount;

        public List<CursorPathPoint> Points { get; } = new List<CursorPathPoint>();
        public bool IsEditing { get; private set; }
        /// <summary>Whether the path differs from the recorded one.</summary>
        public bool IsModified { get; private set; }
        public bool SmoothCursorAcrossEdits { get; private set; }

        public event EventHandler<CursorPathEditingModeChangedEventArgs> EditingModeChanged;
        /// <summary>Raised after each change the editor shows in the panel.</summary>
        public event EventHandler Changed;

        /// <summary>The media's path as recorded: that many points, straight lines.</summary>
        public void SetRecordedPath(int pointCount)
        {
            _recordedPointCount = pointCount;
            Points.Clear();
            Points.AddRange(Enumerable.Range(0, pointCount).Select(i => new CursorPathPoint()));
            IsModified = false;
        }

        /// <summary>Selects the points with these indices and no other; points are selected only while the path is edited.</summary>
        public void SelectPoints(params int[] indices)
        {
            if (!IsEditing)
            {
                return;
            }
            for (var i = 0; i < Points.Count; i++)
            {
                Points[i].IsSelected = indices.Contains(i);
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public bool CanEditCursorPath() => Points.Count > 0;

        public bool IsAnySelectedMediaInCursorPathEditingMode() => IsEditing;

        public void StartEditingCursorPath()
        {
            if (!IsEditing && CanEditCursorPath())
            {
                SetEditing(true);
            }
        }

        public void StopEditingCursorPath()
        {
            if (IsEditing)
            {
                Points.ForEach(p => p.IsSelected = false);
                SetEditing(false);
            }
        }

        private void SetEditing(bool editing)
        {
            IsEditing = editing;
            EditingModeChanged?.Invoke(this, new CursorPathEditingModeChangedEventArgs());
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void RestoreMediaCursorPath()
        {
            SetRecordedPath(_recordedPointCount);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A point takes a line type unless it curves a side the point does not have: the first point has no way in and
        /// the last no way out.
        /// </summary>
        public bool Allows(int index, CursorPathLineType lineType)
        {
            var curvedIn = lineType == CursorPathLineType.CurvedInLinearOut || lineType == CursorPathLineType.CurvedInCurvedOut;
            var curvedOut = lineType == CursorPathLineType.LinearInCurvedOut || lineType == CursorPathLineType.CurvedInCurvedOut;
            return lineType != CursorPathLineType.Unspecified && !(curvedIn && index == 0) && !(curvedOut && index == Points.Count - 1);
        }

        public bool CanChangeAnySelectedKeyframeToLineType(CursorPathLineType lineType) =>
            IsEditing && Points.Where((p, i) => p.IsSelected && Allows(i, lineType)).Any();

        public void SetLineType(CursorPathLineType lineType) => ChangeSelectedPoints((p, i) =>
        {
            if (Allows(i, lineType))
            {
                p.LineType = lineType;
            }
        });

        public void SetInterpolaterType(CursorPathInterpolaterType interpolaterType) => ChangeSelectedPoints((p, i) => p.InterpolaterType = interpolaterType);

        private void ChangeSelectedPoints(Action<CursorPathPoint, int> change)
        {
            for (var i = 0; i < Points.Count; i++)
            {
                if (Points[i].IsSelected)
                {
                    change(Points[i], i);
                    IsModified = true;
                }
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void SetSmoothCursorAcrossEditsOnSelectedMedia(bool smooth)
        {
            SmoothCursorAcrossEdits = smooth;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
