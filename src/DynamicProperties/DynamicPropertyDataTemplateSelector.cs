/*
 * Picks the data template for a dynamic property row by checking, in a fixed order, whether it is
 * directional, boolean or a color, and falls back to the general template otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.Effects;

namespace WPFPropertiesPanel.DynamicProperties
{
    public class DynamicPropertyDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DirectionalTemplate { get; set; }

        public DataTemplate BooleanTemplate { get; set; }

        public DataTemplate ColorTemplate { get; set; }

        public DataTemplate GeneralTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var itemAsProperty = item as DynamicPropertyViewModel;

            if (itemAsProperty == null)
            {
                // Items that are not DynamicPropertyViewModel fall through to the default
                // selector.
                return base.SelectTemplate(item, container);
            }

            // Directional is tested first, so a directional property gets its template even if its
            // default value is a bool or Color.
            if (itemAsProperty.UserInterfaceType == ParameterUserInterfaceType.Directional)
            {
                return DirectionalTemplate;
            }

            // The type of DefaultValue, not of Value, chooses the template; a null default skips
            // both type checks and gets GeneralTemplate.
            if (itemAsProperty.DefaultValue?.GetType() == typeof(bool))
            {
                return BooleanTemplate;
            }

            if (itemAsProperty.DefaultValue?.GetType() == typeof(System.Windows.Media.Color))
            {
                return ColorTemplate;
            }

            return GeneralTemplate;
        }
    }
}
