/*
 * A section header control, derived from BaseSectionHeaderControl, that adds an
 * edit-all-animations button. Separate dependency properties decide whether the button is visible
 * and whether it is enabled, and a third holds a command for the markup to bind to its toggle.
 * Both flags default to false, so the button stays hidden and disabled until a consumer sets them.
 */
using System.Windows;
using System.Windows.Input;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	/// <summary>
	/// Interaction logic for SectionHeaderControl.xaml
	/// </summary>
	public partial class SectionHeaderControl : BaseSectionHeaderControl
	{
		public SectionHeaderControl()
		{
			// Loads the XAML markup for this control's visual tree.
			InitializeComponent();
		}

		public static readonly DependencyProperty IsEditAllAnimationsButtonVisibleProperty =
			DependencyProperty.Register("IsEditAllAnimationsButtonVisible",
			typeof(bool), typeof(SectionHeaderControl),
			new PropertyMetadata(false));

		public static readonly DependencyProperty IsEditAllAnimationsButtonEnabledProperty =
			DependencyProperty.Register("IsEditAllAnimationsButtonEnabled",
			typeof(bool), typeof(SectionHeaderControl),
			new PropertyMetadata(false));

		public static readonly DependencyProperty EditAllAnimationsToggledCommandProperty =
			DependencyProperty.Register("EditAllAnimationsToggledCommand",
			typeof(ICommand), typeof(SectionHeaderControl),
			new PropertyMetadata(null));

		/// <summary>
		/// Visibility and enabled state are kept apart, so the button can be shown but greyed out.
		/// </summary>
		public bool IsEditAllAnimationsButtonVisible
		{
			get { return (bool)GetValue(IsEditAllAnimationsButtonVisibleProperty); }
			set { SetValue(IsEditAllAnimationsButtonVisibleProperty, value); }
		}

		public bool IsEditAllAnimationsButtonEnabled
		{
			get { return (bool)GetValue(IsEditAllAnimationsButtonEnabledProperty); }
			set { SetValue(IsEditAllAnimationsButtonEnabledProperty, value); }
		}

		/// <summary>
		/// Defaults to null, in which case a button bound to this command has nothing to run.
		/// </summary>
		public ICommand EditAllAnimationsToggledCommand
		{
			get { return (ICommand)GetValue(EditAllAnimationsToggledCommandProperty); }
			set { SetValue(EditAllAnimationsToggledCommandProperty, value); }
		}
	}
}
