// Stand-in for Telerik's spreadsheet document library: the settings of a number-based validation rule.
namespace Telerik.Windows.Documents.Spreadsheet.Model.DataValidation
{
    /// <summary>
    /// Telerik's context also carries IgnoreBlank, ShowInputMessage and ShowErrorMessage, which
    /// this stub lacks.
    /// </summary>
    public class NumberDataValidationRuleContext
    {
        public NumberDataValidationRuleContext(Worksheet worksheet, CellIndex cellIndex)
        {
            Worksheet = worksheet;
            CellIndex = cellIndex;
        }

        public Worksheet Worksheet { get; }

        public CellIndex CellIndex { get; }

        public ComparisonOperator ComparisonOperator { get; set; }

        public string Argument1 { get; set; }

        public string Argument2 { get; set; }

        public ErrorStyle ErrorStyle { get; set; }

        public string ErrorAlertTitle { get; set; }

        public string ErrorAlertContent { get; set; }

        public string InputMessageTitle { get; set; }

        public string InputMessageContent { get; set; }
    }
}
