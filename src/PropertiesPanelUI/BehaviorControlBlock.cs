/*
 * Lookless Control whose template must supply a TextBox named PART_SliderBlockTextBox. When the
 * template is applied, the box's Text is bound to Value on the BehaviorControlBlockViewModel
 * DataContext. The binding uses the view model's string format and explicit updates, so edits
 * reach the source only when the box loses keyboard focus.
 */
using System.Windows;
using System.Windows.Controls;
using WPFPropertiesPanel.ViewModel;
using System.Windows.Data;
using NeverTranslateNS;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    [TemplatePart(Name = "PART_SliderBlockTextBox", Type = typeof(TextBox))]
    public class BehaviorControlBlock : Control
    {
        static BehaviorControlBlock()
        {
            // Points WPF at the theme style keyed on this type to find its template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BehaviorControlBlock), new FrameworkPropertyMetadata(typeof(BehaviorControlBlock)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var textBox = this.GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_SliderBlockTextBox")) as TextBox;
            var valueSource = this.DataContext as BehaviorControlBlockViewModel;

            // If the part is missing, or the DataContext is not the view model yet, no binding is
            // made. Nothing retries when the DataContext changes later.
            if (textBox == null || valueSource == null)
            {
                return;
            }

            var textBinding = new Binding
            {
                Path = new PropertyPath(NeverTranslateClass.NeverTranslate("Value")),
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                StringFormat = valueSource.TextBoxStringFormat,
            };

            textBox.SetBinding(TextBox.TextProperty, textBinding);
            // Explicit updates mean typing alone never writes Value; this focus-loss handler
            // commits it.
            textBox.LostKeyboardFocus += (sender, e) => textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        }
    }
}
