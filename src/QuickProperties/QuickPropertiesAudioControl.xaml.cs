/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for QuickPropertiesAudioControl.xaml
    /// </summary>
    public partial class QuickPropertiesAudioControl : UserControl
    {
        public QuickPropertiesAudioControl()
        {
            this.InitializeComponent();
        }
    }
}
