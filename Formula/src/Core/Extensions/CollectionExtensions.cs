using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Formula.Core.Extensions
{
    /// <summary>
    /// Sequence helpers the launcher's lists use.
    /// </summary>
    public static class CollectionExtensions
    {
        private static readonly Random _random = new Random();

        /// <summary>
        /// The items as an array; a null sequence gives an empty one, and null items are left out unless told to keep them.
        /// </summary>
        public static T[] ToArrayOrEmpty<T>(this IEnumerable<T> source, bool skipNull = true) =>
            source == null ? new T[0] : (skipNull ? source.Where(x => x != null) : source).ToArray();

        /// <summary>
        /// The items in a random order.
        /// </summary>
        public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source)
        {
            lock (_random)
            {
                return source.OrderBy(_ => _random.Next()).ToArray();
            }
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// A copy that shares nothing with the source, made through JSON.
        /// </summary>
        public static T DeepClone<T>(this T source) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
    }
}
