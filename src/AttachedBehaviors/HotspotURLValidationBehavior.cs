using System.Globalization;
using System.Windows.Controls;
using WPFCommonControls.AttachedBehaviors;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.AttachedBehaviors
{
    /// <summary>
    /// Behavior class for hotspot URL textbox validation for empty URLs.
    /// </summary>
    public class HotspotURLValidationBehavior : BaseValidationRuleTextBoxBehavior
    {
        /// <inheritdoc/>
        protected override ValidationRule CreateValidationRule()
        {
            return new HotspotURLValidationRule();
        }

        /// <summary>
        /// ValidationRule class for hotspot URL textbox validation.
        /// Basic rule that checks for empty URLs.
        /// </summary>
        private class HotspotURLValidationRule : ValidationRule
        {
            public override ValidationResult Validate(object value, CultureInfo cultureInfo)
            {
                // A null value is treated as an empty URL.
                if (value == null)
                {
                    return new ValidationResult(false, Resources.IDS_URLValidationRuleText);
                }
                // The value must be a string, or the cast throws.
                var stringValue = (string) value;
                // Only emptiness is checked, so any non-blank text passes, including text without
                // a protocol.
                stringValue = stringValue.Trim();
                if (string.IsNullOrEmpty(stringValue))
                {
                    return new ValidationResult(false, Resources.IDS_URLValidationRuleText);
                }
                return new ValidationResult(true, null);
            }
        }
    }
}
