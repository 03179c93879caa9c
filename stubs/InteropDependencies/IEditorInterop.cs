// Stand-in for the host's InteropDependencies.IEditorInterop: calls into the editor's project and its gates to the
// selected media's cursor.
using System;
using InteropDependencies.CursorImage;
using InteropDependencies.CursorPath;

namespace InteropDependencies
{
    public partial interface IEditorInterop
    {
        void SaveProject();
        ICursorImageGate GetCursorImageGate();
        ICursorPathGate GetCursorPathGate();
        /// <summary>Raised when the selected media start or stop editing their cursor path.</summary>
        event EventHandler<CursorPathEditingModeChangedEventArgs> CursorPathEditingModeChanged;
    }
}
