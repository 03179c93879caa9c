// Stand-in for the host's cursor parts of UpdateUI: the cursor effects, the cursor path and the cursor image.
using InteropDependencies.CursorImage;
using InteropDependencies.CursorPath;

namespace InteropDependencies.PropertiesPanel
{
    /// <summary>Whether each click effect shows before the click; null where the selected effects disagree.</summary>
    public class CursorEffectEventArgs
    {
        public bool? LeftClickRingsShowBefore { get; set; }
        public bool? LeftClickRippleShowBefore { get; set; }
        public bool? LeftClickWarpShowBefore { get; set; }
        public bool? LeftClickScopeShowBefore { get; set; }
        public bool? LeftClickTargetShowBefore { get; set; }
        public bool? RightClickRingsShowBefore { get; set; }
        public bool? RightClickRippleShowBefore { get; set; }
        public bool? RightClickWarpShowBefore { get; set; }
        public bool? RightClickScopeShowBefore { get; set; }
        public bool? RightClickTargetShowBefore { get; set; }
    }

    /// <summary>The selected cursor path points: their common line type and interpolation (Unspecified when mixed or none).</summary>
    public class CursorPathEventArgs
    {
        public CursorPathLineType CursorPathLineType { get; set; }
        public CursorPathInterpolaterType CursorPathInterpolaterType { get; set; }
        public bool IsAnyCursorPathPointSelected { get; set; }
        /// <summary>Null when the selected media disagree.</summary>
        public bool? SmoothCursorAcrossEdits { get; set; }
    }

    public class CursorImageEventArgs
    {
        public CursorImageReplacementType CursorImageReplacementType { get; set; }
    }
}
