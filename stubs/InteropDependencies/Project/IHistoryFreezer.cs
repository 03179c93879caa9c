// Stand-in for the host's InteropDependencies.Project.IHistoryFreezer: groups a control's changes into one undo step.
namespace InteropDependencies.Project
{
    public interface IHistoryFreezer
    {
    }
}
