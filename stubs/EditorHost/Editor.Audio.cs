// Plain stand-in of the editor: its services that the audio and transition view models call.
namespace EditorHost
{
    public partial class Editor
    {
        public EditorEdition Edition { get; } = new EditorEdition();
        public EditorFeatures Features { get; } = new EditorFeatures();
        public EditorInterop Interop { get; } = new EditorInterop();
        public EditorUrlLauncher UrlLauncher { get; } = new EditorUrlLauncher();
        public EditorAudiateGate AudiateGate { get; } = new EditorAudiateGate();
        public EditorAudiate Audiate { get; } = new EditorAudiate();
        public EditorTransitions Transitions { get; } = new EditorTransitions();
    }
}
