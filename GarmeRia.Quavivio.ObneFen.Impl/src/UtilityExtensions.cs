using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    /// <summary>
    /// Sequence helpers for loops, sets and shuffles. Items for which the anchor predicate holds
    /// keep their positions in every shuffle.
    /// </summary>
    public static class UtilityExtensions
    {
        private static readonly Random Random = new Random();

        /// <summary>
        /// Null-safe Any: a null sequence has no items.
        /// </summary>
        public static bool Any(IEnumerable source)
        {
            return source != null && source.GetEnumerator().MoveNext();
        }

        /// <summary>
        /// Every combination taking one item from each sequence, in sequence order; for example
        /// [a,b] and [1,2] give [a,1], [a,2], [b,1], [b,2].
        /// </summary>
        public static IEnumerable<IEnumerable<T>> GetCartesianProduct<T>(this IEnumerable<IEnumerable<T>> sequences)
        {
            IEnumerable<IEnumerable<T>> product = new[] { Enumerable.Empty<T>() };
            foreach (var sequence in sequences)
            {
                var items = sequence.ToList();
                product = product.SelectMany(combo => items.Select(item => combo.Concat(new[] { item }))).ToList();
            }
            return product;
        }

        /// <summary>
        /// The number of ways to choose k of n items.
        /// </summary>
        public static long GetCombinationCount(int n, int k)
        {
            if (k < 0 || k > n)
            {
                return 0;
            }
            long count = 1;
            for (int i = 1; i <= Math.Min(k, n - k); i++)
            {
                count = count * (n - i + 1) / i;
            }
            return count;
        }

        /// <summary>
        /// Every set of k items in list order; for example a,b,c taken 2 at a time gives ab, ac,
        /// bc.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> GetCombinations<T>(this IEnumerable<T> source, int k)
        {
            var items = source.ToList();
            if (k == 0)
            {
                return new[] { Enumerable.Empty<T>() };
            }
            return items.SelectMany((item, i) => items.Skip(i + 1).GetCombinations(k - 1).Select(rest => new[] { item }.Concat(rest)));
        }

        /// <summary>
        /// Consecutive chunks of the given size; the last chunk holds what is left.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> SplitIntoChunks<T>(this IEnumerable<T> source, int size)
        {
            return source.Select((item, i) => new { item, i }).GroupBy(x => x.i / size).Select(g => g.Select(x => x.item).ToList());
        }

        /// <summary>
        /// Position of the first item matching the predicate, or -1 when none does.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            var index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Shuffles the items that are not anchored among their own positions.
        /// </summary>
        public static IEnumerable<T> AnchoredShuffle<T>(this IEnumerable<T> source, Func<T, bool> isAnchored)
        {
            var items = source.ToList();
            return FillFreeSlots(items, isAnchored, items.Where(x => !isAnchored(x)).OrderBy(x => Random.Next()).ToList());
        }

        /// <summary>
        /// Shows the items that are not anchored either in their order or in reverse, at random.
        /// </summary>
        public static IEnumerable<T> ReverseAnchoredShuffle<T>(this IEnumerable<T> source, Func<T, bool> isAnchored)
        {
            var items = source.ToList();
            var free = items.Where(x => !isAnchored(x)).ToList();
            if (Random.Next(2) == 1)
            {
                free.Reverse();
            }
            return FillFreeSlots(items, isAnchored, free);
        }

        /// <summary>
        /// Anchored items split the list into runs, and items are shuffled only within their run.
        /// </summary>
        public static IEnumerable<T> AnchoredShuffleBetween<T>(this IEnumerable<T> source, Func<T, bool> isAnchored)
        {
            var result = new List<T>();
            var run = new List<T>();
            foreach (var item in source)
            {
                if (isAnchored(item))
                {
                    result.AddRange(run.OrderBy(x => Random.Next()));
                    run.Clear();
                    result.Add(item);
                }
                else
                {
                    run.Add(item);
                }
            }
            result.AddRange(run.OrderBy(x => Random.Next()));
            return result;
        }

        private static List<T> FillFreeSlots<T>(List<T> items, Func<T, bool> isAnchored, List<T> free)
        {
            var next = 0;
            return items.Select(x => isAnchored(x) ? x : free[next++]).ToList();
        }
    }
}
