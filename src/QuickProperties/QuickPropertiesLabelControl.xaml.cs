/*
 * Code-behind for a label user control; the constructor only calls InitializeComponent.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows.Controls;

    public partial class QuickPropertiesLabelControl : UserControl
    {
        public QuickPropertiesLabelControl()
        {
            InitializeComponent();
        }
    }
}
