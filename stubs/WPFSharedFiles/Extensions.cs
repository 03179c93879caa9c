// Stand-in for the maker's WPFSharedFiles.Extensions collection helpers.
using System.Collections.Generic;
using System.Linq;

namespace WPFSharedFiles.Extensions
{
    public static class CollectionExtensions
    {
        public static void AppendDictionary<TKey, TValue>(this IDictionary<TKey, TValue> target, IDictionary<TKey, TValue> source)
        {
            foreach (var pair in source ?? new Dictionary<TKey, TValue>())
            {
                target[pair.Key] = pair.Value;
            }
        }

        public static bool IsSameCollection<T>(this IEnumerable<T> first, IEnumerable<T> second) =>
            first != null && second != null && first.SequenceEqual(second);

        public static void AddRange<T>(this ICollection<T> target, IEnumerable<T> items)
        {
            foreach (var item in items ?? Enumerable.Empty<T>())
            {
                target.Add(item);
            }
        }
    }
}
