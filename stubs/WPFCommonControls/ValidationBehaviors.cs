// Stand-in for the maker's WPFCommonControls.AttachedBehaviors: a text box behavior that checks the text with a rule
// and marks the text box invalid while the rule fails.
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    public abstract class BaseValidationRuleTextBoxBehavior : Behavior<TextBox>
    {
        private ValidationRule _rule;

        protected abstract ValidationRule CreateValidationRule();

        protected override void OnAttached()
        {
            _rule = CreateValidationRule();
            AssociatedObject.TextChanged += OnTextChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.TextChanged -= OnTextChanged;
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var expression = AssociatedObject.GetBindingExpression(TextBox.TextProperty);
            if (expression == null)
            {
                return;
            }
            var result = _rule.Validate(AssociatedObject.Text, CultureInfo.CurrentCulture);
            if (result.IsValid)
            {
                System.Windows.Controls.Validation.ClearInvalid(expression);
            }
            else
            {
                System.Windows.Controls.Validation.MarkInvalid(expression, new ValidationError(_rule, expression, result.ErrorContent, null));
            }
        }
    }
}
