using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelMedia.xaml
    /// </summary>
    public partial class PropertiesPanelMedia : UserControl
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesPanelMedia"/> class.
        /// </summary>
        public PropertiesPanelMedia()
        {
            this.InitializeComponent();
            // Loaded and Unloaded can fire more than once for one instance, so the flag follows
            // every show and hide.
            this.Loaded += this.PropertiesPanelMediaLoaded;
            this.Unloaded += this.PropertiesPanelMediaUnloaded;
        }

        #endregion  // Construction
        #region Methods and Events
        /// <summary>
        /// Properties panel media side panel unloaded
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The events.</param>
        private void PropertiesPanelMediaUnloaded(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                // Resets the flag set on load, so effects stop showing on the media once the panel
                // leaves the tree; null means no view model was found at load.
                this.ViewModel.ShowAllEffectsOnMedia = false;
            }
        }

        /// <summary>
        /// Properties panel media side panel loaded
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The events.</param>
        private void PropertiesPanelMediaLoaded(object sender, RoutedEventArgs e)
        {
            // The view model is read here rather than in the constructor because the data context
            // is normally inherited only once the control is in the tree. A non-matching context
            // leaves it null.
            this.ViewModel = this.DataContext as ViewModel.PropertiesPanelViewModel;
            if (this.ViewModel != null)
            {
                this.ViewModel.ShowAllEffectsOnMedia = true;
            }
        }
        #endregion  // Methods and Events

        #region Properties
        /// <summary>
        /// Gets or sets the viewModel.
        /// </summary>
        /// <value>The viewModel.</value>
        private ViewModel.PropertiesPanelViewModel ViewModel { get; set; }
        #endregion  // Properties
    }
}
