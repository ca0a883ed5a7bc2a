// Stand-in for the product's shared framework library (Brarovo.Framework.Common): the helper extension methods the
// front-end calls (NotIn and IsNullOrEmpty are in Contracts/CollectionExtensions.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brarovo.Framework.Common
{
    public static class SequenceExtensions
    {
        public static IEnumerable<T> AsSequence<T>(this T item)
        {
            yield return item;
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        public static bool IsEmpty<T>(this IEnumerable<T> source) => !source.Any();

        public static bool HasDuplicates<T>(this IEnumerable<T> source)
        {
            var seen = new HashSet<T>();
            return source.Any(item => !seen.Add(item));
        }

        public static string Join(this IEnumerable<string> source, string separator) => string.Join(separator, source);

        /// <summary>Splits the items into those that match and those that do not, keeping their order.</summary>
        public static (IReadOnlyList<T> matching, IReadOnlyList<T> others) Split<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            var matching = new List<T>();
            var others = new List<T>();
            foreach (var item in source)
                (predicate(item) ? matching : others).Add(item);
            return (matching, others);
        }
    }

    public static class ValueExtensions
    {
        private static readonly object True = true;
        private static readonly object False = false;

        public static bool IsNullOrWhiteSpace(this string value) => string.IsNullOrWhiteSpace(value);

        /// <summary>Whether the type is, or derives from, a type made from the generic type definition.</summary>
        public static bool IsGenericSubclassOf(this Type type, Type genericTypeDefinition)
        {
            for (var current = type; current != null; current = current.BaseType)
            {
                if (current.IsGenericType && current.GetGenericTypeDefinition() == genericTypeDefinition)
                    return true;
            }
            return false;
        }

        /// <summary>A shared boxed value, so that setting a bool property allocates nothing.</summary>
        public static object ToBoxedBool(this bool value) => value ? True : False;

        /// <summary>The text shown for an enum value: its name with the words split ("ReadyToUpgrade" → "Ready to upgrade").</summary>
        public static string ConvertToString(this Enum value)
        {
            var name = value.ToString();
            var text = new System.Text.StringBuilder();
            for (var i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
                    text.Append(' ').Append(char.ToLowerInvariant(name[i]));
                else
                    text.Append(name[i]);
            }
            return text.ToString();
        }
    }
}

namespace Brarovo.CashServer.Services.Extensions
{
    public static class ValueInExtensions
    {
        public static bool In<T>(this T value, params T[] values) => values.Contains(value);
    }
}
