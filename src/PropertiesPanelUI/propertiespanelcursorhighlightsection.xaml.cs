/*
 * Code-behind for a WPF user control whose content and behavior come entirely from its XAML
 * markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	public partial class PropertiesPanelCursorHighlightSection : System.Windows.Controls.UserControl
	{
		public PropertiesPanelCursorHighlightSection()
		{
			// Builds the control's elements from its markup; without this call the control would
			// show nothing.
			InitializeComponent();
		}
	}
}
