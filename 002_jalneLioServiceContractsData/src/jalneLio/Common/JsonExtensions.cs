/*
 * Serializes any object to JSON with Newtonsoft. The static settings drop null members and members
 * equal to their type's default, so values such as 0, false and null are omitted.
 */
using Newtonsoft.Json;

namespace jalneLio.Common
{
    public static class JsonExtensions
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore,
        };

        /// <summary>
        /// Compact JSON without null and default-valued members.
        /// </summary>
        public static string ToJson(object value) => JsonConvert.SerializeObject(value, Settings);
    }
}
