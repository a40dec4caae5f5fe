// Stand-in for Telerik's spreadsheet document library: a rule that the value is a whole number meeting a comparison.
using System;

namespace Telerik.Windows.Documents.Spreadsheet.Model.DataValidation
{
    public class WholeNumberDataValidationRule : NumberDataValidationRuleBase
    {
        public WholeNumberDataValidationRule(NumberDataValidationRuleContext context)
            : base(context)
        {
        }

        protected override double? GetComparedValue(ICellValue cellValue)
        {
            var number = cellValue.ValueType == CellValueType.Number ? ParseNumber(cellValue) : null;
            return number != null && Math.Floor(number.Value) == number.Value ? number : null;
        }
    }
}
