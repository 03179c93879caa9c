/*
 * An enum of three media view states: import, missing and online.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    public enum QuickPropertyMediaViewStates
    {
        ImportMedia,
        MissingMedia,
        OnlineMedia,
    }
}
