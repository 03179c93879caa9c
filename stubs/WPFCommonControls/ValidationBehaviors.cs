// Stand-in for the maker's WPFCommonControls.AttachedBehaviors: a text box behavior that checks the text with a rule
// among its Text binding's ValidationRules, so text the rule fails marks the text box invalid and does not reach the
// binding's source.
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    public abstract class BaseValidationRuleTextBoxBehavior : Behavior<TextBox>
    {
        protected abstract ValidationRule CreateValidationRule();

        protected override void OnAttached()
        {
            var rule = CreateValidationRule();
            // The text the binding brings from its source is checked too, so the text box shows invalid while it fails.
            rule.ValidatesOnTargetUpdated = true;
            var rules = BindingOperations.GetBinding(AssociatedObject, TextBox.TextProperty).ValidationRules;
            // A binding in a template is shared by every text box made from it: it takes the rule once.
            if (!rules.Any(r => r.GetType() == rule.GetType()))
            {
                rules.Add(rule);
            }
        }
    }
}
