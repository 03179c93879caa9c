using System.Windows.Controls;

namespace WPFPropertiesPanel.DeviceFrames
{
    /// <summary>
    /// Interaction logic for DeviceFrameSection.xaml
    /// </summary>
    public partial class DeviceFrameSection : UserControl
    {
        public DeviceFrameSection()
        {
            InitializeComponent();
        }
    }
}
