/*
 * Holds one shared array of the separator characters semicolon and comma.
 */
namespace jalneLio.Common
{
    public static class StringExtensions
    {
        public static readonly char[] SeparatorsSemicolonAndComma = { ';', ',' };
    }
}
