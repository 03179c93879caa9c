using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using WPFCommonFiles.Helpers;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.AttachedBehaviors
{
    /// <inheritdoc/>
    public class AddProtocolTextBoxValueOnFocusLostBehavior : Behavior<TextBox>
    {
        /// <inheritdoc/>
        protected override void OnAttached()
        {
            // Both events normally fire for one focus change, so the fix-up can run twice on the
            // same text.
            AssociatedObject.LostFocus += OnLostFocus;
            AssociatedObject.LostKeyboardFocus += OnLostFocus;
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            //If textbox contains a URL without protocol, let the helper fix it up when focus is lost.
            //Helpful for interactivity hotpsot item editors' URL input textbox.
            var url = AssociatedObject.Text;
            EffectTypeHelper.FixUpHotspotURL(ref url);
            // The text is written back even when the helper left it unchanged.
            AssociatedObject.Text = url;
        }
    }
}
