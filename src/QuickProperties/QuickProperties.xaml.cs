/*
 * Code-behind for the quick properties user control; the constructor only loads its XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties {
    /// <summary>
    /// Interaction logic for QuickProperties.xaml
    /// </summary>
    public partial class QuickProperties : UserControl {
        public QuickProperties() {
            InitializeComponent();
        }
    }
}
