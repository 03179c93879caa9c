/*
 * Code-behind for the quick properties visual control; it only loads its XAML.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    public partial class QuickPropertiesVisualControl
    {
        public QuickPropertiesVisualControl()
        {
            InitializeComponent();
        }
    }
}
