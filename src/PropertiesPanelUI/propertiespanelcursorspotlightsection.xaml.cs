/*
 * Code-behind for a WPF user control whose layout and bindings live only in its XAML markup.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	public partial class PropertiesPanelCursorSpotlightSection : System.Windows.Controls.UserControl
	{
		public PropertiesPanelCursorSpotlightSection()
		{
			// Creates the elements described in the markup; skipping it would leave this control
			// empty.
			InitializeComponent();
		}
	}
}
