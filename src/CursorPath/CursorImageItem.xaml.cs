using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Interaction logic for CursorImageItem.xaml
    /// </summary>
    public partial class CursorImageItem : Button
    {
        /// <summary>
        /// Button that shows a single cursor thumbnail.
        /// </summary>
        public CursorImageItem()
        {
            InitializeComponent();
        }
    }
}
