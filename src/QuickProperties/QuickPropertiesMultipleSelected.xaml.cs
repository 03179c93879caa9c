/*
 * Code-behind for a user control; its constructor only calls InitializeComponent to load the XAML.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows.Controls;

    public partial class QuickPropertiesMultipleSelected : UserControl
    {
        public QuickPropertiesMultipleSelected()
        {
            InitializeComponent();
        }
    }
}
