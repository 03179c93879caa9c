// Stand-in for the maker's SharedManagedTypes.ValueRestorer.
using System;

namespace SharedManagedTypes
{
    public static class ValueRestorer
    {
        /// <summary>Runs the action and then puts the value back as it was, also when the action throws.</summary>
        public static void CallAction<T>(ref T value, Action action)
        {
            var saved = value;
            try
            {
                action();
            }
            finally
            {
                value = saved;
            }
        }
    }
}
