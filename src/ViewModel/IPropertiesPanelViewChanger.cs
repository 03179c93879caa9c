namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// Opens the properties panel and picks its tab when the selection changes.
    /// </summary>
    public interface IPropertiesPanelViewChanger
    {
    }
}
