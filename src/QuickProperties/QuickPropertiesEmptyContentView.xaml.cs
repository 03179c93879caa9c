/*
 * Code-behind for a Grid subclass shown as the empty view; it only calls InitializeComponent.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class QuickPropertiesEmptyContentView : Grid
    {
        public QuickPropertiesEmptyContentView()
        {
            InitializeComponent();
        }
    }
}
