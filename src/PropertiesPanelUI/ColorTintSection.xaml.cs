/*
 * Code-behind whose constructor only loads the control's XAML-defined layout.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class ColorTintSection : UserControl
    {
        public ColorTintSection()
        {
            InitializeComponent();
        }
    }
}
