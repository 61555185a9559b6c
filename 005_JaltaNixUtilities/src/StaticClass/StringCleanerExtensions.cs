using System.Text.RegularExpressions;

namespace JaltaNix.Utilities.StaticClass
{
    public static class StringCleanerExtensions
    {
        private static readonly Regex Spaces = new(@"\s+", RegexOptions.Compiled);

        /// <summary>
        /// Removes all whitespace, not just trims it; "12 345" becomes "12345". Null returns an
        /// empty string.
        /// </summary>
        public static string CleanUnicodeSpaces(this string s)
        {
            if (string.IsNullOrEmpty(s)) return s ?? string.Empty;

            // Eliminamos NBSP (00A0) y narrow NBSP (202F).
            string t = s.Replace("\u202F", "")
                        .Replace("\u00A0", "");

            // Eliminar todos los espacios en blanco y trim
            t = Spaces.Replace(t, "");
            // Trim has no effect after the regex; kept harmless.
            return t.Trim();
        }
    }
}
