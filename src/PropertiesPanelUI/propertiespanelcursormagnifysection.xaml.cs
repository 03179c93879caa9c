/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML-defined content.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	public partial class PropertiesPanelCursorMagnifySection : System.Windows.Controls.UserControl
	{
		public PropertiesPanelCursorMagnifySection()
		{
			// Must run in the constructor so the markup's named elements exist before anything
			// uses them.
			InitializeComponent();
		}
	}
}
