// Plain stand-in of the editor, the host program of the panel: it holds what the panel sets and answers reads from
// that. No rendering, no video. One class per host interface that the panel calls; Editor holds one of each.
namespace EditorHost
{
    public partial class Editor
    {
        public EditorPropertiesPanel PropertiesPanel { get; } = new EditorPropertiesPanel();
        public EditorEditAllAnimations EditAllAnimations { get; } = new EditorEditAllAnimations();
        public EditorProjectRates ProjectRates { get; } = new EditorProjectRates();
        public EditorAnalytics Analytics { get; } = new EditorAnalytics();
        public EditorProgramInfo ProgramInfo { get; } = new EditorProgramInfo();
        public EditorHistoryFreezer HistoryFreezer { get; } = new EditorHistoryFreezer();
    }
}
