/*
 * Code-behind for a Grid subclass used with an outline; its constructor only calls
 * InitializeComponent to load the XAML.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Media.Animation;

    public partial class QuickPropertiesCalloutControlGridWithOutline : Grid
    {
        public QuickPropertiesCalloutControlGridWithOutline()
        {
            InitializeComponent();
        }
    }
}
