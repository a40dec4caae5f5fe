// Stand-in for Telerik's spreadsheet document library: reads and writes the active worksheet as comma-separated values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv
{
    /// <summary>
    /// The delimiter is fixed to a comma and the quote to a double quote, with no Settings, unlike
    /// Telerik's CsvFormatProvider, whose Settings choose delimiter, quote and encoding.
    /// </summary>
    public class CsvFormatProvider : IWorkbookFormatProvider
    {
        public string Name => "Csv";

        public string FilesDescription => "CSV (Comma delimited)";

        public string[] SupportedExtensions => new[] { ".csv" };

        public bool CanImport => true;

        public bool CanExport => true;

        /// <summary>Each record becomes a row; fields that read as invariant numbers become numbers.</summary>
        public Workbook Import(Stream input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();
            string text;
            using (var reader = new StreamReader(input, Encoding.UTF8, true, 4096, true))
            {
                text = reader.ReadToEnd();
            }

            var row = 0;
            foreach (var record in ParseRecords(text))
            {
                for (var column = 0; column < record.Count; column++)
                {
                    var field = record[column];
                    if (field.Length == 0)
                    {
                        continue;
                    }

                    if (double.TryParse(field, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                    {
                        worksheet.Cells[row, column].SetValue(number);
                    }
                    else
                    {
                        worksheet.Cells[row, column].SetValue(field);
                    }
                }

                row++;
            }

            return workbook;
        }

        /// <summary>Writes the active worksheet's used range, each value as its format shows it.</summary>
        public void Export(Workbook workbook, Stream output)
        {
            if (workbook == null)
            {
                throw new ArgumentNullException(nameof(workbook));
            }

            var worksheet = workbook.ActiveWorksheet ?? workbook.Worksheets.FirstOrDefault();
            var builder = new StringBuilder();
            if (worksheet != null)
            {
                var used = worksheet.UsedCellRange;
                for (var row = 0; row <= used.ToIndex.RowIndex; row++)
                {
                    var fields = new List<string>();
                    for (var column = 0; column <= used.ToIndex.ColumnIndex; column++)
                    {
                        var value = worksheet.GetCell(row, column)?.Value ?? CellValue.Empty;
                        var format = worksheet.GetEffectiveProperties(row, column).Format;
                        fields.Add(Quote(value.GetResultValueAsString(format)));
                    }

                    builder.Append(string.Join(",", fields)).Append("\r\n");
                }
            }

            var bytes = new UTF8Encoding(true).GetBytes(builder.ToString());
            output.Write(bytes, 0, bytes.Length);
        }

        private static string Quote(string field)
        {
            return field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + field.Replace("\"", "\"\"") + "\"" : field;
        }

        private static IEnumerable<List<string>> ParseRecords(string text)
        {
            var record = new List<string>();
            var field = new StringBuilder();
            var quoted = false;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    record.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }

                    record.Add(field.ToString());
                    field.Clear();
                    yield return record;
                    record = new List<string>();
                }
                else
                {
                    field.Append(c);
                }
            }

            if (field.Length > 0 || record.Count > 0)
            {
                record.Add(field.ToString());
                yield return record;
            }
        }
    }
}
