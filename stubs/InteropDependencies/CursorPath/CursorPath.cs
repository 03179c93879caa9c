// Stand-in for the host's InteropDependencies.CursorPath: the cursor path of the selected media and its editing.
using System;

namespace InteropDependencies.CursorPath
{
    /// <summary>How the path runs into and out of a point; Unspecified stands for a mixed or empty selection.</summary>
    public enum CursorPathLineType
    {
        Unspecified,
        LinearInLinearOut,
        LinearInCurvedOut,
        CurvedInLinearOut,
        CurvedInCurvedOut
    }

    /// <summary>How the cursor moves between points; Unspecified stands for a mixed or empty selection.</summary>
    public enum CursorPathInterpolaterType
    {
        Unspecified,
        Bezier,
        Adaptive,
        Minimal,
        Averaged,
        EaseBoth,
        EaseIn,
        EaseOut,
        EaseNone
    }

    public class CursorPathEditingModeChangedEventArgs : EventArgs
    {
    }

    public interface ICursorPathGate
    {
        /// <summary>Whether the selected media have a cursor path to edit.</summary>
        bool CanEditCursorPath();
        bool IsAnySelectedMediaInCursorPathEditingMode();
        void StartEditingCursorPath();
        void StopEditingCursorPath();
        /// <summary>Puts the media's recorded cursor path back.</summary>
        void RestoreMediaCursorPath();
        bool CanChangeAnySelectedKeyframeToLineType(CursorPathLineType lineType);
        void SetLineType(CursorPathLineType lineType);
        void SetInterpolaterType(CursorPathInterpolaterType interpolaterType);
        void SetSmoothCursorAcrossEditsOnSelectedMedia(bool smooth);
    }
}
