/*
 * Code-behind for the placeholder media tab; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PlaceholderMedia
{
    /// <summary>
    /// Interaction logic for PlaceholderMediaTab.xaml
    /// </summary>
    public partial class PlaceholderMediaTab : UserControl
    {
        public PlaceholderMediaTab()
        {
            InitializeComponent();
        }
    }
}
