/*
 * Code-behind for the advanced text editing control; the constructor only loads its XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties {
	/// <summary>
	/// Interaction logic for QuickPropertiesAdvancedTextEditingControl.xaml
	/// </summary>
	public partial class QuickPropertiesAdvancedTextEditingControl : UserControl {
		public QuickPropertiesAdvancedTextEditingControl() {
			InitializeComponent();
		}
	}
}
