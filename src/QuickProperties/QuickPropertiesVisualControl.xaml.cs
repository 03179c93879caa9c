namespace WPFPropertiesPanel.QuickProperties
{
    using WPFElementsRes.ViewModel;
    using WPFSharedFiles.UserControl;

    public partial class QuickPropertiesVisualControl
    {
        /// <summary>
        /// Visual-only control; all behaviour comes from its XAML.
        /// </summary>
        public QuickPropertiesVisualControl()
        {
            InitializeComponent();
        }
    }
}
