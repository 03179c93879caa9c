using System.Windows.Controls;

namespace WPFPropertiesPanel.BlendingRange
{
    /// <summary>
    /// Interaction logic for BlendingRangeView.xaml
    /// </summary>
    public partial class BlendingRangeView : UserControl
    {
        /// <summary>
        /// The markup defines the open and closed visual states for the advanced controls.
        /// </summary>
        public BlendingRangeView()
        {
            InitializeComponent();
        }
    }
}
