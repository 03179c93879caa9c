using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelDropShadowSection.xaml
    /// </summary>
    public partial class PropertiesPanelDropShadowSection : UserControl
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesPanelDropShadowSection"/> class.
        /// </summary>
        public PropertiesPanelDropShadowSection()
        {
            // Builds the sliders and text boxes declared in the markup, so the named fields are
            // null until this call returns.
            InitializeComponent();
        }
        #endregion  // Construction
    }
}
