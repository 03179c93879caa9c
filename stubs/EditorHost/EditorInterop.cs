// Plain stand-in of the editor's IEditorInterop: the gates to the selected media's cursor path and cursor images.
using System;
using InteropDependencies;
using InteropDependencies.CursorImage;
using InteropDependencies.CursorPath;

namespace EditorHost
{
    public partial class EditorInterop : IEditorInterop
    {
        public EditorCursorPath CursorPath { get; } = new EditorCursorPath();
        public EditorCursorImages CursorImages { get; } = new EditorCursorImages();

        public ICursorImageGate GetCursorImageGate() => CursorImages;

        public ICursorPathGate GetCursorPathGate() => CursorPath;

        public event EventHandler<CursorPathEditingModeChangedEventArgs> CursorPathEditingModeChanged
        {
            add { CursorPath.EditingModeChanged += value; }
            remove { CursorPath.EditingModeChanged -= value; }
        }
    }
}
