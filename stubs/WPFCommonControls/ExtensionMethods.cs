// Stand-in for the maker's WPFCommonControls.ExtensionMethods: a collection as an observable collection, and the first
// ancestor of a type in the element tree. Two classes, so that the collection helper loads without WPF.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace WPFCommonControls.ExtensionMethods
{
    public static class EnumerableExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source) => new ObservableCollection<T>(source);
    }

    public static class VisualTreeExtensions
    {
        /// <summary>The nearest ancestor of type T (through the visual tree, else the logical one); null when there is none.</summary>
        public static T FindVisualAncestor<T>(this DependencyObject dependencyObject) where T : DependencyObject
        {
            var parent = dependencyObject;
            do
            {
                parent = parent is Visual ? VisualTreeHelper.GetParent(parent) ?? LogicalTreeHelper.GetParent(parent)
                                          : LogicalTreeHelper.GetParent(parent);
            }
            while (parent != null && !(parent is T));
            return (T)parent;
        }
    }
}
