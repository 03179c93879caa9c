/*
 * Code-behind for a WPF user control whose constructor only loads the control's XAML-defined
 * content through InitializeComponent.
 */
using System.Windows.Controls;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.BackgroundRemoval
{
    /// <summary>
    /// Interaction logic for BackgroundRemovalView.xaml
    /// </summary>
    public partial class BackgroundRemovalView : UserControl
    {
        public BackgroundRemovalView()
        {
            InitializeComponent();
        }
    }
}
