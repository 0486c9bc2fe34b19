namespace Evtavo.Platform.Helper
{
    public static class StringExtension
    {
        /// <summary>
        /// The number a config value holds; 0 when it holds none.
        /// </summary>
        public static int ToInt(this string value)
        {
            int.TryParse(value, out int number);
            return number;
        }
    }
}
