// Stand-in for Telerik's spreadsheet document library: a rule on the length of the value's text.
namespace Telerik.Windows.Documents.Spreadsheet.Model.DataValidation
{
    public class TextLengthDataValidationRule : NumberDataValidationRuleBase
    {
        public TextLengthDataValidationRule(NumberDataValidationRuleContext context)
            : base(context)
        {
        }

        protected override double? GetComparedValue(ICellValue cellValue)
        {
            return (cellValue.RawValue ?? string.Empty).Length;
        }
    }
}
