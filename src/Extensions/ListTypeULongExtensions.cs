/*
 * Supplies Sum overloads for ulong sequences, which LINQ's built-in Sum does not cover; the
 * selector forms project each element and reuse the plain loops.
 */
using System.Collections.Generic;
using System.Linq;
using FolderVisualizer.Annotations;

namespace FolderVisualizer.Extensions
{
    public static class ListTypeULongExtensions
    {
        public static ulong Sum([NotNull]this IEnumerable<ulong> source)
        {
            ulong sum = 0;
            foreach (ulong num in source)
            {
                // In the default unchecked context a total above ulong.MaxValue wraps around
                // instead of throwing.
                sum += num;
            }
            return sum;
        }
        public static ulong? Sum([NotNull]this IEnumerable<ulong?> source)
        {
            ulong sum = 0;
            foreach (ulong? num in source)
            {
                // Nulls are skipped, so an empty or all-null sequence gives 0 and never null.
                if (num != null)
                {
                    sum += num.GetValueOrDefault();
                }
            }
            return sum;
        }
        public static ulong Sum<T>([NotNull]this IEnumerable<T> source, System.Func<T, ulong> selector)
        {
            return Sum(source.Select(selector));
        }
        public static ulong? Sum<T>([NotNull]this IEnumerable<T> source, System.Func<T, ulong?> selector)
        {
            return Sum(source.Select(selector));
        }
    }
}
