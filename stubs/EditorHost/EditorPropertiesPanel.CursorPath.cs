// Plain stand-in of the editor's IPropertiesPanel: the cursor tab's part.
using InteropDependencies.PropertiesPanel;

namespace EditorHost
{
    public partial class EditorPropertiesPanel
    {
        public void ChangeDoublePropertyValue(PropertyType property, double value, PropertySetter propertySetter) =>
            SetValue(property, value, propertySetter);

        /// <summary>Sends the panel the editor's state; while it does, the panel's changes send nothing back.</summary>
        public void RaiseUpdateUI(UpdateUIEventArgs args)
        {
            var updating = UIUpdating;
            UIUpdating = true;
            try
            {
                UpdateUI?.Invoke(this, args);
            }
            finally
            {
                UIUpdating = updating;
            }
        }
    }
}
