using System;
using System.Linq;

namespace Brarovo.Front.Api.Tests.Framework
{
    /// <summary>Random values for test data.</summary>
    public static class Rand
    {
        private const string Latin = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string Digits = "0123456789";
        private static readonly Random Random = new Random();

        /// <summary>A number from <paramref name="minValue"/> up to and including <paramref name="maxValue"/>.</summary>
        public static int GetRandomInt32(int minValue, int maxValue)
        {
            lock (Random)
                return Random.Next(minValue, maxValue + 1);
        }

        public static string GetRandomStringLatin(int length) => GetRandomString(Latin, length);

        public static string GetRandomStringLatinAlphaNum(int length) => GetRandomString(Latin + Digits, length);

        /// <summary>A moment from one hour to thirty days ahead, to the minute.</summary>
        public static DateTime GetRandomDateTimeFromNow()
        {
            var now = DateTime.Now;
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0).AddMinutes(GetRandomInt32(60, 30 * 24 * 60));
        }

        private static string GetRandomString(string alphabet, int length)
            => new string(Enumerable.Range(0, length).Select(_ => alphabet[GetRandomInt32(0, alphabet.Length - 1)]).ToArray());
    }
}
