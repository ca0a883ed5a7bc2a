/*
 * Picks a random element from any sequence by copying it into a list and drawing an index through
 * Rand.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brarovo.Front.Api.Tests.Framework.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>A random element of the sequence.</summary>
        /// <exception cref="InvalidOperationException">The sequence is empty.</exception>
        public static T GetRandom<T>(this IEnumerable<T> source)
        {
            var items = source.ToList();
            if (items.Count == 0)
                throw new InvalidOperationException("The sequence contains no elements.");
            // Rand's upper bound is inclusive, so Count - 1 keeps the index in range: three items
            // draw 0, 1 or 2.
            return items[Rand.GetRandomInt32(0, items.Count - 1)];
        }
    }
}
