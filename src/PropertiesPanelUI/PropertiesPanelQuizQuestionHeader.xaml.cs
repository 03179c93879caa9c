/*
 * A WPF user control for the header of a quiz question in the properties panel. It exposes a
 * title, a flag for showing a delete button, and delete and collapse commands as dependency
 * properties that its markup and a parent view can bind to. Those properties get change
 * notification from the WPF property system, apart from the PropertyChanged event the class also
 * offers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	/// <summary>
	/// Interaction logic for PropertiesPanelQuizQuestionHeader.xaml
	/// </summary>
	public partial class PropertiesPanelQuizQuestionHeader : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
		public PropertiesPanelQuizQuestionHeader()
		{
			// Builds the visual tree defined in the XAML markup, so it must run before any named
			// element of the control is used.
			InitializeComponent();
		}

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null reference.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }
        /// <summary>
        /// Defaults to an empty string, so an unbound header shows no text rather than null.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
			DependencyProperty.Register("Title",
			typeof(string), typeof(PropertiesPanelQuizQuestionHeader),
			new PropertyMetadata(string.Empty));

		/// <summary>
		/// Defaults to false, so the delete button is off unless a consumer sets or binds it.
		/// </summary>
		public static readonly DependencyProperty HasDeleteButtonProperty =
			DependencyProperty.Register("HasDeleteButton",
			typeof(bool), typeof(PropertiesPanelQuizQuestionHeader),
			new PropertyMetadata(false));

		public static readonly DependencyProperty DeleteCommandProperty =
			DependencyProperty.Register("DeleteCommand",
			typeof(ICommand), typeof(PropertiesPanelQuizQuestionHeader),
			new PropertyMetadata(null));

		public static readonly DependencyProperty CollapseCommandProperty =
			DependencyProperty.Register("CollapseCommand",
			typeof(ICommand), typeof(PropertiesPanelQuizQuestionHeader),
			new PropertyMetadata(null));

		/// <summary>
		/// These wrappers only forward to GetValue and SetValue, because XAML bindings bypass them
		/// and any extra logic here would not run on binding updates.
		/// </summary>
		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		public bool HasDeleteButton
		{
			get { return (bool)GetValue(HasDeleteButtonProperty); }
			set { SetValue(HasDeleteButtonProperty, value); }
		}


		public ICommand DeleteCommand
		{
			get { return (ICommand)GetValue(DeleteCommandProperty); }
			set { SetValue(DeleteCommandProperty, value); }
		}

		public ICommand CollapseCommand
		{
			get { return (ICommand)GetValue(CollapseCommandProperty); }
			set { SetValue(CollapseCommandProperty, value); }
		}
	}
}
