// Stand-in for Telerik's spreadsheet document library: the comparisons a number validation rule makes.
namespace Telerik.Windows.Documents.Spreadsheet.Model.DataValidation
{
    public enum ComparisonOperator
    {
        Between,
        EqualsTo,
        GreaterThan,
        LessThan,
        LessThanOrEqualsTo
    }
}
