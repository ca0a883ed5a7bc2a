namespace jalneLio.Common
{
    public static class EncodingHelper
    {
        /// <summary>
        /// Trims white space; null stays null.
        /// </summary>
        public static string Trim(string value) => value?.Trim();

        /// <summary>
        /// Finds the first control character of the text.
        /// </summary>
        public static bool TryGetControlChar(string value, out char controlChar)
        {
            foreach (var c in value ?? string.Empty)
            {
                if (char.IsControl(c))
                {
                    controlChar = c;
                    return true;
                }
            }

            controlChar = default(char);
            return false;
        }
    }
}
