// Stand-in for Telerik's spreadsheet document library: writes the workbook model to .xlsx with ClosedXML.
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.DataValidation;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
{
    internal static class XlsxWriter
    {
        /// <summary>Device-independent pixels to points (sizes in the model are pixels).</summary>
        internal const double PointsPerPixel = 0.75;

        /// <summary>Approximate pixels per character of Excel's default font, for column widths.</summary>
        internal const double PixelsPerCharacter = 7.0;

        public static void Write(Workbook workbook, Stream output)
        {
            using (var book = new XLWorkbook())
            {
                if (!workbook.Worksheets.Any())
                {
                    book.AddWorksheet("Sheet1");
                }

                foreach (var worksheet in workbook.Worksheets)
                {
                    var sheet = book.AddWorksheet(SheetName(book, worksheet.Name));
                    WriteWorksheet(sheet, worksheet);
                    if (worksheet == workbook.ActiveWorksheet)
                    {
                        sheet.SetTabActive();
                    }
                }

                book.SaveAs(output);
            }
        }

        /// <summary>Excel's sheet-name rules: at most 31 characters, none of : \\ / ? * [ ], unique in the book.</summary>
        private static string SheetName(XLWorkbook book, string name)
        {
            var clean = new string((name ?? string.Empty).Select(c => ":\\/?*[]".IndexOf(c) >= 0 ? '_' : c).ToArray()).Trim('\'');
            if (clean.Length == 0)
            {
                clean = "Sheet";
            }

            clean = clean.Length > 31 ? clean.Substring(0, 31) : clean;
            var candidate = clean;
            for (var i = 2; book.Worksheets.Contains(candidate); i++)
            {
                var suffix = " (" + i + ")";
                candidate = (clean.Length + suffix.Length > 31 ? clean.Substring(0, 31 - suffix.Length) : clean) + suffix;
            }

            return candidate;
        }

        /// <summary>
        /// Writes widths, heights, hidden state, styles, values, merges, number-type validation and
        /// frozen panes only; images, shapes and hyperlinks are not exported, unlike Telerik's
        /// provider.
        /// </summary>
        private static void WriteWorksheet(IXLWorksheet sheet, Worksheet worksheet)
        {
            foreach (var column in worksheet.AllColumns)
            {
                var target = sheet.Column(column.Key + 1);
                if (column.Value.Width != null)
                {
                    target.Width = column.Value.Width.Value / PixelsPerCharacter;
                }

                if (column.Value.IsHidden)
                {
                    target.Hide();
                }

                ApplyStyle(target.Style, Resolve(worksheet, column.Value.Properties));
            }

            foreach (var row in worksheet.AllRows)
            {
                var target = sheet.Row(row.Key + 1);
                if (row.Value.Height != null)
                {
                    target.Height = row.Value.Height.Value * PointsPerPixel;
                }

                if (row.Value.IsHidden)
                {
                    target.Hide();
                }

                ApplyStyle(target.Style, Resolve(worksheet, row.Value.Properties));
            }

            foreach (var data in worksheet.AllCells)
            {
                var cell = sheet.Cell(data.Row + 1, data.Column + 1);
                WriteValue(cell, data.Value);
                ApplyStyle(cell.Style, worksheet.GetEffectiveProperties(data.Row, data.Column));
            }

            foreach (var range in worksheet.MergedRanges)
            {
                sheet.Range(range.FromIndex.RowIndex + 1, range.FromIndex.ColumnIndex + 1, range.ToIndex.RowIndex + 1, range.ToIndex.ColumnIndex + 1).Merge();
            }

            foreach (var rule in worksheet.ValidationRules)
            {
                var range = sheet.Range(rule.Key.FromIndex.RowIndex + 1, rule.Key.FromIndex.ColumnIndex + 1, rule.Key.ToIndex.RowIndex + 1, rule.Key.ToIndex.ColumnIndex + 1);
                WriteValidation(range, rule.Value);
            }

            var frozen = worksheet.ViewState.FrozenTopLeftCellIndex;
            if (frozen != null)
            {
                sheet.SheetView.Freeze(frozen.RowIndex, frozen.ColumnIndex);
            }
        }

        private static CellProperties Resolve(Worksheet worksheet, CellProperties properties)
        {
            var result = properties.Clone();
            var style = worksheet.Workbook.Styles.GetByName(result.StyleName);
            if (style != null)
            {
                result.Inherit(style.Properties);
            }

            return result;
        }

        private static void WriteValue(IXLCell cell, CellValue value)
        {
            switch (value.ValueType)
            {
                case CellValueType.Number:
                    cell.Value = value.Number ?? 0;
                    break;
                case CellValueType.Text:
                    cell.Value = value.RawValue;
                    break;
                case CellValueType.Boolean:
                    cell.Value = value.RawValue == "TRUE";
                    break;
                case CellValueType.Formula:
                    cell.FormulaA1 = value.RawValue.Substring(1);
                    break;
            }
        }

        private static void ApplyStyle(IXLStyle style, CellProperties p)
        {
            if (p.Format != null)
            {
                style.NumberFormat.Format = p.Format.FormatString;
            }

            if (p.IsBold != null)
            {
                style.Font.Bold = p.IsBold.Value;
            }

            if (p.IsItalic != null)
            {
                style.Font.Italic = p.IsItalic.Value;
            }

            if (p.Underline != null)
            {
                style.Font.Underline = p.Underline == UnderlineType.Double ? XLFontUnderlineValues.Double
                    : p.Underline == UnderlineType.Single ? XLFontUnderlineValues.Single : XLFontUnderlineValues.None;
            }

            if (p.FontSize != null)
            {
                style.Font.FontSize = p.FontSize.Value * PointsPerPixel;
            }

            if (!string.IsNullOrEmpty(p.FontFamily?.FamilyName))
            {
                style.Font.FontName = p.FontFamily.FamilyName;
            }

            if (p.ForeColor != null)
            {
                style.Font.FontColor = ToColor(p.ForeColor);
            }

            // Only solid and Gray125 pattern fills are written; other pattern types export as no
            // fill and fills that are not a PatternFill are skipped, whereas Telerik's provider
            // keeps them.
            if (p.Fill is PatternFill fill)
            {
                switch (fill.PatternType)
                {
                    case PatternType.Solid:
                        style.Fill.PatternType = XLFillPatternValues.Solid;
                        style.Fill.BackgroundColor = ToColor(fill.PatternColor);
                        break;
                    case PatternType.Gray125:
                        style.Fill.PatternType = XLFillPatternValues.Gray125;
                        style.Fill.PatternColor = ToColor(fill.PatternColor);
                        style.Fill.BackgroundColor = ToColor(fill.BackgroundColor);
                        break;
                    default:
                        style.Fill.PatternType = XLFillPatternValues.None;
                        break;
                }
            }

            if (p.HorizontalAlignment != null)
            {
                style.Alignment.Horizontal = ToHorizontal(p.HorizontalAlignment.Value);
            }

            if (p.VerticalAlignment != null)
            {
                style.Alignment.Vertical = ToVertical(p.VerticalAlignment.Value);
            }

            if (p.IsWrapped != null)
            {
                style.Alignment.WrapText = p.IsWrapped.Value;
            }

            if (p.IsLocked != null)
            {
                style.Protection.Locked = p.IsLocked.Value;
            }

            if (p.LeftBorder != null)
            {
                style.Border.LeftBorder = ToBorder(p.LeftBorder.Style);
                style.Border.LeftBorderColor = ToColor(p.LeftBorder.Color);
            }

            if (p.TopBorder != null)
            {
                style.Border.TopBorder = ToBorder(p.TopBorder.Style);
                style.Border.TopBorderColor = ToColor(p.TopBorder.Color);
            }

            if (p.RightBorder != null)
            {
                style.Border.RightBorder = ToBorder(p.RightBorder.Style);
                style.Border.RightBorderColor = ToColor(p.RightBorder.Color);
            }

            if (p.BottomBorder != null)
            {
                style.Border.BottomBorder = ToBorder(p.BottomBorder.Style);
                style.Border.BottomBorderColor = ToColor(p.BottomBorder.Color);
            }
        }

        private static void WriteValidation(IXLRange range, IDataValidationRule rule)
        {
            // Rules not derived from NumberDataValidationRuleBase write nothing, while Telerik's
            // provider also exports list and custom rules.
            if (!(rule is NumberDataValidationRuleBase numberRule))
            {
                return;
            }

            var validation = range.CreateDataValidation();
            var context = numberRule.Context;
            IXLValidationCriteria criteria;
            if (rule is TextLengthDataValidationRule)
            {
                criteria = validation.TextLength;
            }
            else if (rule is WholeNumberDataValidationRule)
            {
                criteria = validation.WholeNumber;
            }
            else if (rule is DateDataValidationRule)
            {
                criteria = validation.Date;
            }
            else
            {
                criteria = validation.Decimal;
            }

            var first = context.Argument1 ?? string.Empty;
            // Operators other than these five write no comparison, while Telerik's provider
            // exports every operator.
            switch (context.ComparisonOperator)
            {
                case ComparisonOperator.Between:
                    criteria.Between(first, context.Argument2 ?? string.Empty);
                    break;
                case ComparisonOperator.EqualsTo:
                    criteria.EqualTo(first);
                    break;
                case ComparisonOperator.GreaterThan:
                    criteria.GreaterThan(first);
                    break;
                case ComparisonOperator.LessThan:
                    criteria.LessThan(first);
                    break;
                case ComparisonOperator.LessThanOrEqualsTo:
                    criteria.EqualOrLessThan(first);
                    break;
            }

            validation.ErrorStyle = context.ErrorStyle == ErrorStyle.Warning ? XLErrorStyle.Warning
                : context.ErrorStyle == ErrorStyle.Information ? XLErrorStyle.Information : XLErrorStyle.Stop;
            validation.ErrorTitle = context.ErrorAlertTitle ?? string.Empty;
            validation.ErrorMessage = context.ErrorAlertContent ?? string.Empty;
            validation.ShowErrorMessage = true;
            validation.InputTitle = context.InputMessageTitle ?? string.Empty;
            validation.InputMessage = context.InputMessageContent ?? string.Empty;
            validation.ShowInputMessage = !string.IsNullOrEmpty(context.InputMessageContent);
        }

        private static XLColor ToColor(ThemableColor color)
        {
            // Only LocalValue is written, so a theme colour is not kept as a theme reference as
            // Telerik's export keeps it; a null colour becomes opaque black.
            var c = color?.LocalValue ?? System.Windows.Media.Colors.Black;
            return XLColor.FromArgb(c.A, c.R, c.G, c.B);
        }

        private static XLBorderStyleValues ToBorder(CellBorderStyle style)
        {
            switch (style)
            {
                case CellBorderStyle.Thin:
                    return XLBorderStyleValues.Thin;
                case CellBorderStyle.Medium:
                    return XLBorderStyleValues.Medium;
                case CellBorderStyle.Thick:
                    return XLBorderStyleValues.Thick;
                case CellBorderStyle.Dashed:
                    return XLBorderStyleValues.Dashed;
                case CellBorderStyle.Dotted:
                    return XLBorderStyleValues.Dotted;
                case CellBorderStyle.Double:
                    return XLBorderStyleValues.Double;
                default:
                    return XLBorderStyleValues.None;
            }
        }

        private static XLAlignmentHorizontalValues ToHorizontal(RadHorizontalAlignment value)
        {
            switch (value)
            {
                case RadHorizontalAlignment.Left:
                    return XLAlignmentHorizontalValues.Left;
                case RadHorizontalAlignment.Center:
                    return XLAlignmentHorizontalValues.Center;
                case RadHorizontalAlignment.Right:
                    return XLAlignmentHorizontalValues.Right;
                case RadHorizontalAlignment.Justify:
                    return XLAlignmentHorizontalValues.Justify;
                case RadHorizontalAlignment.Fill:
                    return XLAlignmentHorizontalValues.Fill;
                case RadHorizontalAlignment.CenterContinuous:
                    return XLAlignmentHorizontalValues.CenterContinuous;
                case RadHorizontalAlignment.Distributed:
                    return XLAlignmentHorizontalValues.Distributed;
                default:
                    return XLAlignmentHorizontalValues.General;
            }
        }

        private static XLAlignmentVerticalValues ToVertical(RadVerticalAlignment value)
        {
            switch (value)
            {
                case RadVerticalAlignment.Top:
                    return XLAlignmentVerticalValues.Top;
                case RadVerticalAlignment.Center:
                    return XLAlignmentVerticalValues.Center;
                case RadVerticalAlignment.Justify:
                    return XLAlignmentVerticalValues.Justify;
                case RadVerticalAlignment.Distributed:
                    return XLAlignmentVerticalValues.Distributed;
                default:
                    return XLAlignmentVerticalValues.Bottom;
            }
        }
    }
}
