/*
 * Code-behind for the arrow quick property control; the constructor only loads its XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties {
	/// <summary>
	/// Interaction logic for QuickPropertiesArrowControl.xaml
	/// </summary>
	public partial class QuickPropertiesArrowControl : UserControl {
		#region Construction
		public QuickPropertiesArrowControl() {
			InitializeComponent();
		}
		#endregion
	}
}
