/*
 * Code-behind for the cursor replacement properties view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorPath
{
    public partial class CursorReplacementProperties : UserControl
    {
        public CursorReplacementProperties()
        {
            InitializeComponent();
        }
    }
}
