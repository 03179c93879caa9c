/*
 * Fails validation of a quiz name TextBox when its value is null, empty or only whitespace, and
 * gives the localized quiz-name message as the error. The base behavior gets the rule from
 * CreateValidationRule.
 */
using System.Globalization;
using System.Windows.Controls;
using WPFCommonControls.AttachedBehaviors;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.AttachedBehaviors
{
    /// <summary>
    /// Behavior class for quiz textbox validation for empty quiz names
    /// </summary>
    public class QuizTextBoxEmptyValidationBehavior : BaseValidationRuleTextBoxBehavior
    {
        /// <inheritdoc/>
        protected override ValidationRule CreateValidationRule()
        {
            return new QuizTextBoxEmptyValidationRule();
        }

        /// <summary>
        /// ValidationRule class for Quiz name textbox validation.
        /// </summary>
        private class QuizTextBoxEmptyValidationRule : ValidationRule
        {
            public override ValidationResult Validate(object value, CultureInfo cultureInfo)
            {
                if (value == null)
                {
                    return new ValidationResult(false, Resources.IDS_Quiz_NameEmptyValidationRuleText);
                }
                // The cast expects a string; a non-null value of another type would throw here.
                var stringValue = (string) value;
                // Trimming first means a value such as "   " fails just like an empty one.
                stringValue = stringValue.Trim();
                if (string.IsNullOrEmpty(stringValue))
                {
                    return new ValidationResult(false, Resources.IDS_Quiz_NameEmptyValidationRuleText);
                }
                return new ValidationResult(true, null);
            }
        }
    }
}
