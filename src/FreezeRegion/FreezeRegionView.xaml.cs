using System.Windows.Controls;

namespace WPFPropertiesPanel.FreezeRegion
{
    /// <summary>
    /// Interaction logic for FreezeRegionView.xaml
    /// </summary>
    public partial class FreezeRegionView : UserControl
    {
        /// <summary>
        /// Code-behind only; the freeze region controls are defined in markup.
        /// </summary>
        public FreezeRegionView()
        {
            InitializeComponent();
        }
    }
}
