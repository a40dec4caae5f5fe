// Stand-in for Telerik's spreadsheet document library: a rule that the value is a number meeting a comparison.
namespace Telerik.Windows.Documents.Spreadsheet.Model.DataValidation
{
    public class DecimalDataValidationRule : NumberDataValidationRuleBase
    {
        public DecimalDataValidationRule(NumberDataValidationRuleContext context)
            : base(context)
        {
        }

        protected override double? GetComparedValue(ICellValue cellValue)
        {
            return cellValue.ValueType == CellValueType.Number ? ParseNumber(cellValue) : null;
        }
    }
}
