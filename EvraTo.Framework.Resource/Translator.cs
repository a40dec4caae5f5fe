/*
 * Turns a dotted translation key into display text without a lookup table. Translate trims the
 * key, keeps the part after the last dot and passes it to ToWords. ToWords puts a space at
 * underscores, hyphens and case changes and upper-cases the first letter of each word. AppendSpace
 * keeps spaces single and never adds one at the start.
 */
using System;
using System.Globalization;
using System.Text;

namespace EvraTo.Framework.Resource
{
    /// <summary>
    /// Gives the display text of a translation key such as "label.vesselName" or "button.print": the
    /// key's last part written out in words ("Vessel Name", "Print").
    /// </summary>
    internal static class Translator
    {
        public static string Translate(string key)
        {
            // A null or all-whitespace key gives an empty string, so markup shows no text.
            if (string.IsNullOrWhiteSpace(key))
            {
                return string.Empty;
            }

            string name = key.Trim();
            int lastDot = name.LastIndexOf('.');
            // A key ending in a dot keeps its full text: "label." becomes "Label.".
            if (lastDot >= 0 && lastDot < name.Length - 1)
            {
                name = name.Substring(lastDot + 1);
            }

            return ToWords(name);
        }

        /// <summary>
        /// Splits an identifier at underscores and at case changes and capitalises each word.
        /// </summary>
        public static string ToWords(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            for (int i = 0; i < identifier.Length; i++)
            {
                char current = identifier[i];
                if (current == '_' || current == '-')
                {
                    AppendSpace(builder);
                    continue;
                }

                if (i > 0 && char.IsUpper(current))
                {
                    char previous = identifier[i - 1];
                    bool nextIsLower = i + 1 < identifier.Length && char.IsLower(identifier[i + 1]);
                    // The first two tests split "vesselName" into "Vessel Name" and "page2Count"
                    // into "Page2 Count". The third splits "HTMLParser" at P, since P follows a
                    // capital and comes before a lower-case letter, which gives "HTML Parser".
                    if (char.IsLower(previous) || char.IsDigit(previous) || (char.IsUpper(previous) && nextIsLower))
                    {
                        AppendSpace(builder);
                    }
                }

                if (builder.Length == 0 || builder[builder.Length - 1] == ' ')
                {
                    builder.Append(char.ToUpper(current, CultureInfo.InvariantCulture));
                }
                else
                {
                    builder.Append(current);
                }
            }

            // Trim drops the trailing space that an underscore at the end leaves, so "name_" gives
            // "Name".
            return builder.ToString().Trim();
        }

        private static void AppendSpace(StringBuilder builder)
        {
            if (builder.Length > 0 && builder[builder.Length - 1] != ' ')
            {
                builder.Append(' ');
            }
        }
    }
}
