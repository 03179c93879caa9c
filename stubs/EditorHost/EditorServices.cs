// Plain stand-ins of the editor's smaller services that the panel calls.
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Project;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.EditAllAnimations;
using WPFCommonFiles.ProjectEditRate;

namespace EditorHost
{
    public class EditorEditAllAnimations : IEditAllAnimationsViewModel
    {
        public bool EditAllAnimations { get; set; }
    }

    public class EditorProjectRates : IProjectRatesProvider
    {
        /// <summary>Timeline units a second.</summary>
        public long EditRate { get; set; } = 30;
        public double FrameRate { get; set; } = 30;
        /// <summary>Timeline units a frame.</summary>
        public long DurationPerFrame => (long)(EditRate / FrameRate);
    }

    /// <summary>Counts usage events on this machine; sends nothing anywhere.</summary>
    public partial class EditorAnalytics : IProjectAnalyticsEventTracker
    {
        public int NewPresetCount { get; private set; }

        public void NewPreset() => NewPresetCount++;
    }
}

namespace EditorHost
{
    /// <summary>Where the editor keeps its files.</summary>
    public partial class EditorProgramInfo : IProgramInfoGate
    {
    }

    /// <summary>The editor's undo history: each outermost control edit that changed something is one undo step.</summary>
    public class EditorHistoryFreezer : IHistoryFreezer
    {
        private readonly System.Collections.Generic.Stack<FreezeType> _openEdits = new System.Collections.Generic.Stack<FreezeType>();

        public System.Collections.Generic.List<FreezeType> UndoSteps { get; } = new System.Collections.Generic.List<FreezeType>();

        private bool _changed;

        public bool IsEditing => _openEdits.Count > 0;

        public void StartControlEdit(FreezeType freezeType)
        {
            if (!IsEditing)
            {
                _changed = false;
            }
            _openEdits.Push(freezeType);
        }

        /// <summary>The editor changed something; an open edit records it.</summary>
        public void Changed() => _changed = true;

        public void EndControlEdit(FreezeType freezeType, bool discard)
        {
            if (_openEdits.Count > 0)
            {
                _openEdits.Pop();
            }
            if (!discard && _openEdits.Count == 0 && _changed)
            {
                UndoSteps.Add(freezeType);
            }
        }
    }
}
