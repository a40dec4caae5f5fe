// Stand-in for Telerik's spreadsheet document library: a rule that the value is a date meeting a comparison.
using System;
using System.Globalization;

namespace Telerik.Windows.Documents.Spreadsheet.Model.DataValidation
{
    public class DateDataValidationRule : NumberDataValidationRuleBase
    {
        public DateDataValidationRule(NumberDataValidationRuleContext context)
            : base(context)
        {
        }

        protected override double? GetComparedValue(ICellValue cellValue)
        {
            return cellValue.ValueType == CellValueType.Number ? ParseNumber(cellValue) : null;
        }

        /// <summary>Date arguments may be written as dates or as serial numbers.</summary>
        protected override double? ParseArgument(string argument)
        {
            if (DateTime.TryParse(argument, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date)
                || DateTime.TryParse(argument, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date.ToOADate();
            }

            return base.ParseArgument(argument);
        }
    }
}
