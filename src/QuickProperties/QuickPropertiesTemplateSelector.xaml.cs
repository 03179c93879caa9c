/*
 * Picks a DataTemplate from the runtime type of the bound quick property view model, returning
 * whichever of the five settable template properties matches. A template property left unset
 * yields null for its type.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System.Windows.Controls;
    using System.Windows;

    public class QuickPropertiesTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TextPropertyTemplate { get; set; }

        public DataTemplate CalloutPropertyTemplate { get; set; }

        public DataTemplate VisualPropertyTemplate { get; set; }

        public DataTemplate AudioPropertyTemplate { get; set; }

        public DataTemplate ArrowPropertyTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The type checks run in order and the first match wins, so any view model type that
            // derives from another listed type must be checked before that type.
            if (item is QuickPropertiesArrowViewModel)
            {
                return ArrowPropertyTemplate;
            }
            else if (item is QuickPropertiesTextViewModel)
            {
                return TextPropertyTemplate;
            }
            else if (item is QuickPropertiesCalloutViewModel)
            {
                return CalloutPropertyTemplate;
            }
            else if (item is QuickPropertiesVisualViewModel)
            {
                return VisualPropertyTemplate;
            }
            else if (item is QuickPropertiesAudioViewModel)
            {
                return AudioPropertyTemplate;
            }

            // Other items, including null, fall through to the base DataTemplateSelector, which
            // returns null by default.
            return base.SelectTemplate(item, container);
        }
    }
}
