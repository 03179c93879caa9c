/*
 * Code-behind for the blend mode view; it only loads the control's XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.BlendMode
{
    /// <summary>
    /// Interaction logic for BlendModeView.xaml
    /// </summary>
    public partial class BlendModeView : UserControl
    {
        public BlendModeView()
        {
            this.InitializeComponent();
        }
    }
}
