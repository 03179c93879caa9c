/*
 * Code-behind for a Grid subclass whose constructor just loads its XAML content with
 * InitializeComponent.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Media.Animation;

    public partial class QuickPropertiesCalloutControlGrid : Grid
    {
        public QuickPropertiesCalloutControlGrid()
        {
            InitializeComponent();
        }
    }
}
