/*
 * Predicate-based helpers for any IList<T>, each making at most one pass over the list. The
 * counting, testing, finding and filtering helpers only read the list, while the three removal
 * helpers change it in place. The removal helpers walk by index rather than foreach, so the list
 * can shrink while the loop runs.
 */
using System;
using System.Collections.Generic;
namespace AldaRix.Extensions
{
    public static class IListExtensions
    {
        /// <summary>
        /// The predicate is called once per element, so for {1, 2, 3} and x &gt; 1 the result is 2.
        /// </summary>
        public static int CountByPredicate<T> (this IList<T> list, Predicate<T> predicate)
        {
            int count = 0;
            foreach (var element in list)
            {
                if (predicate(element))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Stops at the first match, and an empty list returns false.
        /// </summary>
        public static bool Exists<T> (this IList<T> list, Predicate<T> predicate)
        {
            foreach (var element in list)
            {
                if (predicate(element))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first match, or default(T) when nothing matches, so a miss looks the same as
        /// a matching element that equals default.
        /// </summary>
        public static T Find<T> (this IList<T> list, Predicate<T> predicate)
        {
            foreach (var element in list)
            {
                if (predicate(element))
                {
                    return element;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Builds a new List&lt;T&gt; of the matches in their original order and leaves the source
        /// list untouched.
        /// </summary>
        public static IList<T> Select<T> (this IList<T> list, Predicate<T> predicate)
        {
            List<T> filteredList = new List<T> ();
            foreach (var element in list)
            {
                if (predicate(element))
                {
                    filteredList.Add (element);
                }
            }
            return filteredList;
        }

        /// <summary>
        /// An empty list returns true, and the loop stops at the first element that fails.
        /// </summary>
        public static bool TrueForAll<T> (this IList<T> list, Predicate<T> predicate)
        {
            foreach (var element in list)
            {
                if (predicate(element) == false)
                {
                    return false;
                }
            }
            return true;
        }

        public static void RemoveAllByPredicate<T> (this IList<T> list, Predicate<T> predicate)
        {
            // Walks from the end so that RemoveAt only shifts indexes already visited: removing b
            // at index 1 of {a, b, c} leaves a at index 0 still to be checked.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (predicate(list[i]))
                {
                    list.RemoveAt (i);
                }
            }
        }

        public static void RemoveFirstByPredicate<T> (this IList<T> list, Predicate<T> predicate)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (predicate(list[i]))
                {
                    list.RemoveAt (i);
                    // Leaving the loop right after RemoveAt means the index shift it causes is
                    // never met.
                    break;
                }
            }
        }

        public static void RemoveLastByPredicate<T> (this IList<T> list, Predicate<T> predicate)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (predicate(list[i]))
                {
                    list.RemoveAt (i);
                    break;
                }
            }
        }
    } // public static class IListExtensions.cs
}
