/*
 * Code-behind for a ScrollViewer subclass holding the quick properties content; the constructor
 * only calls InitializeComponent.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;

    using WPFCommonFiles.ViewModel;

    public partial class QuickPropertiesContentView : ScrollViewer
    {
        public QuickPropertiesContentView()
        {
            InitializeComponent();
        }
    }
}
