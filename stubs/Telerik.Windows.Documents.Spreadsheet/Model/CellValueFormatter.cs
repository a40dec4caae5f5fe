// Stand-in for Telerik's spreadsheet document library: renders a cell value with an Excel number format.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    internal static class CellValueFormatter
    {
        public static string Format(CellValue value, string formatString)
        {
            if (value == null || value.ValueType == CellValueType.Empty)
            {
                return string.Empty;
            }

            if (value.ValueType != CellValueType.Number || value.Number == null)
            {
                return value.RawValue;
            }

            var number = value.Number.Value;
            if (string.IsNullOrEmpty(formatString) || string.Equals(formatString, "General", StringComparison.OrdinalIgnoreCase) || formatString == "@")
            {
                return number.ToString("G15", CultureInfo.CurrentCulture);
            }

            var sections = formatString.Split(';');
            var section = sections[0];
            if (number < 0 && sections.Length > 1 && sections[1].Length > 0)
            {
                section = sections[1];
                number = -number;
            }
            else if (number == 0 && sections.Length > 2 && sections[2].Length > 0)
            {
                section = sections[2];
            }

            // Bracketed colours, conditions and elapsed-time codes are dropped here, so they never
            // change the text, unlike Telerik, which applies them as Excel does.
            section = Regex.Replace(section, @"\[[^\]]*\]|_.|\*.", string.Empty);
            if (IsDateFormat(section))
            {
                try
                {
                    return DateTime.FromOADate(number).ToString(ToDateTimeFormat(section), CultureInfo.CurrentCulture);
                }
                catch (ArgumentException)
                {
                    return number.ToString(CultureInfo.CurrentCulture);
                }
            }

            return number.ToString(section.Replace("\\", string.Empty), CultureInfo.CurrentCulture);
        }

        public static bool IsDateFormat(string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return false;
            }

            var outsideQuotes = Regex.Replace(format, "\"[^\"]*\"", string.Empty);
            return Regex.IsMatch(outsideQuotes, "[dDyYhHsS]|[mM]");
        }

        private static string ToDateTimeFormat(string format)
        {
            var result = new StringBuilder();
            var lastWasHour = false;
            for (var i = 0; i < format.Length; i++)
            {
                var c = format[i];
                if (c == 'm' || c == 'M')
                {
                    var run = 1;
                    while (i + run < format.Length && char.ToLowerInvariant(format[i + run]) == 'm')
                    {
                        run++;
                    }

                    var rest = format.Substring(i + run).TrimStart(' ', ':');
                    var isMinute = lastWasHour || rest.StartsWith("s", StringComparison.OrdinalIgnoreCase);
                    result.Append(isMinute ? 'm' : 'M', run);
                    i += run - 1;
                    lastWasHour = false;
                    continue;
                }

                if (c == 'h' || c == 'H')
                {
                    lastWasHour = true;
                    result.Append('H');
                    continue;
                }

                if (c == 'd' || c == 'D' || c == 'y' || c == 'Y' || c == 's' || c == 'S')
                {
                    lastWasHour = false;
                    result.Append(char.ToLowerInvariant(c));
                    continue;
                }

                result.Append(c);
            }

            return result.ToString();
        }
    }
}
