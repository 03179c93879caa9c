/*
 * Code-behind for a tab user control; the constructor only calls InitializeComponent.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows.Controls;

    public partial class QuickPropertiesTab : UserControl
    {
        public QuickPropertiesTab()
        {
            InitializeComponent();
        }
    }
}
