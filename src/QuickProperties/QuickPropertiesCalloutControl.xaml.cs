/*
 * Code-behind for a callout user control; the constructor only calls InitializeComponent.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows.Controls;

    public partial class QuickPropertiesCalloutControl : UserControl
    {
        public QuickPropertiesCalloutControl()
        {
            InitializeComponent();
        }
    }
}
