// Stand-in for the host's InteropDependencies.Project.IHistoryFreezer: groups a control's changes into one undo step.
namespace InteropDependencies.Project
{
    /// <summary>The kind of control edit, for the undo step's name.</summary>
    public enum FreezeType
    {
        Undefined,
        Value,
        FileName,
        TextboxChangedProperties,
        RevertSection
    }

    public interface IHistoryFreezer
    {
        void StartControlEdit(FreezeType freezeType);

        /// <summary>Closes the edit; with discard the edit changed nothing and leaves no undo step.</summary>
        void EndControlEdit(FreezeType freezeType, bool discard);
    }
}
