/*
 * Code-behind for a text user control; its constructor only calls InitializeComponent.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows.Controls;

    public partial class QuickPropertiesTextControl : UserControl
    {
        public QuickPropertiesTextControl()
        {
            InitializeComponent();
        }
    }
}
