/*
 * Code-behind for the hotspot editing section; it only loads its XAML and holds no logic.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Interaction logic for CursorImageHotspotSection.xaml
    /// </summary>
    public partial class CursorImageHotspotSection : UserControl
    {
        public CursorImageHotspotSection()
        {
            InitializeComponent();
        }
    }
}
