// Stand-in for the maker's WPFCommonFiles.ObservableRangeCollection: an ObservableCollection that swaps its whole
// content with one Reset notification.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace WPFCommonFiles
{
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        /// <summary>Replaces every item by the given ones and raises one Reset.</summary>
        public void ReplaceRange(IEnumerable<T> items)
        {
            var newItems = items.ToList();
            CheckReentrancy();
            Items.Clear();
            foreach (var item in newItems)
            {
                Items.Add(item);
            }
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
