/*
 * Code-behind for a Grid subclass used as a panel header; it only calls InitializeComponent.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows.Controls;

    public partial class QuickPropertiesPropertiesPanelHeaderControl : Grid
    {
        public QuickPropertiesPropertiesPanelHeaderControl()
        {
            InitializeComponent();
        }
    }
}
