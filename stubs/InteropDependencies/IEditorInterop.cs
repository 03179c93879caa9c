// Stand-in for the host's InteropDependencies.IEditorInterop: calls into the editor's project.
namespace InteropDependencies
{
    public partial interface IEditorInterop
    {
        void SaveProject();
    }
}
