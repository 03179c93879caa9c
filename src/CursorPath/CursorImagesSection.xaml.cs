using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Interaction logic for CursorImagesSection.xaml
    /// </summary>
    public partial class CursorImagesSection : UserControl
    {
        /// <summary>
        /// View that lists cursor image packs.
        /// </summary>
        public CursorImagesSection()
        {
            InitializeComponent();
        }
    }
}
