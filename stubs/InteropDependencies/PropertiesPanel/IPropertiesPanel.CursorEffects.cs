// Stand-in for the host's IPropertiesPanel: the members the cursor effects call.
namespace InteropDependencies.PropertiesPanel
{
    public partial interface IPropertiesPanel
    {
        /// <summary>Plays a click sound file once; volume is a fraction, 1 being full volume.</summary>
        void PreviewClickSound(string soundFilePath, double volume);
    }
}
