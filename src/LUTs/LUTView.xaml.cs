using System.Windows.Controls;

namespace WPFPropertiesPanel.LUTs
{
    /// <summary>
    /// Interaction logic for LUTView.xaml
    /// </summary>
    public partial class LUTView : UserControl
    {
        /// <summary>
        /// Code-behind only; behaviour lives in LUTViewModel.
        /// </summary>
        public LUTView()
        {
            InitializeComponent();
        }
    }
}
