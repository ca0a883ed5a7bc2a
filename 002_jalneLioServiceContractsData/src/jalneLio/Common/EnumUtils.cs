using System;
using System.Linq;

namespace jalneLio.Common
{
    public static class EnumUtils
    {
        /// <summary>
        /// The largest value declared in the enum.
        /// </summary>
        public static T GetLast<T>() where T : struct, Enum => Enum.GetValues(typeof(T)).Cast<T>().Max();
    }
}
