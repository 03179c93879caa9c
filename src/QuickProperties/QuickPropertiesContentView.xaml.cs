namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;

    using WPFCommonFiles.ViewModel;
    using WPFPropertiesPanel.Automation.Peers;

    public partial class QuickPropertiesContentView : ScrollViewer
    {
        public QuickPropertiesContentView()
        {
            InitializeComponent();
        }
    }
}
