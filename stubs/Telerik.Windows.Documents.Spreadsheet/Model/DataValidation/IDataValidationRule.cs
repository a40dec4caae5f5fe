// Stand-in for Telerik's spreadsheet document library: a validation rule set on cells.
namespace Telerik.Windows.Documents.Spreadsheet.Model.DataValidation
{
    public interface IDataValidationRule
    {
        bool Evaluate(Worksheet worksheet, int rowIndex, int columnIndex, ICellValue cellValue);
    }
}
