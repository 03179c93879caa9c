/*
 * Reports whether two sequences hold equal elements in the same order, treating a null on either
 * side, even both, as not the same.
 */
using System.Collections.Generic;
using System.Linq;

namespace WPFPropertiesPanel
{
    public static class CollectionContentComparer
    {
        public static bool IsSameCollection<T>(IEnumerable<T> oldCollection, IEnumerable<T> newCollection)
        {
            if (oldCollection == null || newCollection == null)
            {
                return false;
            }
            return oldCollection.SequenceEqual(newCollection);
        }
    }
}
