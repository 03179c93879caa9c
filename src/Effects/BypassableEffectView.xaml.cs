using System.Windows.Controls;

namespace WPFPropertiesPanel
{
    /// <summary>
    /// Shows the bypass switch of the IBypassableEffectViewModel given as its Content.
    /// </summary>
    public partial class BypassableEffectView : ContentControl
    {
        public BypassableEffectView()
        {
            InitializeComponent();
        }
    }
}
