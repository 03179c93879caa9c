// Stand-in for the host's property setter kinds.
namespace InteropDependencies.PropertiesPanel
{
    /// <summary>How the editor applies a change: at once, delayed until edit-all-animations ends, or without history.</summary>
    public enum PropertySetter
    {
        RegularPropertySetter,
        DelayedPropertySetter,
        SimplePropertySetter
    }
}
