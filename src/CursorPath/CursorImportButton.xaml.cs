using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Interaction logic for CursorImportButton.xaml
    /// </summary>
    public partial class CursorImportButton : Button
    {
        /// <summary>
        /// Button that starts a custom cursor import.
        /// </summary>
        public CursorImportButton()
        {
            InitializeComponent();
        }
    }
}
