/*
 * Chooses a data template for each editor list item by checking whether the quick property is in
 * the editor view model's VisibleProperties. The view model is found as the DataContext of the
 * window hosting the item.
 */
using InteropDependencies.QuickProperties;
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;

namespace WPFPropertiesPanel.QuickProperties
{
    public class QuickPropertyEditorTemplateSelector : DataTemplateSelector
    {
        public DataTemplate VisibleTemplate
        {
            get;
            set;
        }

        public DataTemplate AvailableTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Items that are not editor quick properties fall back to the base selector. Members of
        /// VisibleProperties get VisibleTemplate, and all other quick properties get
        /// AvailableTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var viewModel = (container as FrameworkElement).FindVisualAncestor<Window>().DataContext as QuickPropertyEditorViewModel;

            var quickProperty = item as IQuickPropertyEditorQuickProperty;

            if (quickProperty == null)
            {
                return base.SelectTemplate(item, container);
            }

            if (viewModel.VisibleProperties.Contains(quickProperty))
            {
                return VisibleTemplate;
            }

            return AvailableTemplate;
        }
    }
}
