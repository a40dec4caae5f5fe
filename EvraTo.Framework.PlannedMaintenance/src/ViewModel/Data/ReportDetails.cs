/*
 * Two plain value holders for report data. JobCategory pairs a type with due and overdue figures;
 * ReportDetails pairs a category and a label with one numeric value.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class JobCategory
    {
        /// <summary>
        /// The empty constructor leaves type null and both values at 0.
        /// </summary>
        public JobCategory()
        {
        }

        public JobCategory(string type, double dueValue, double overDueValue)
        {
            this.type = type;
            this.dueValue = dueValue;
            this.overDueValue = overDueValue;
        }

        public string type { get; set; }
        public double dueValue { get; set; }
        public double overDueValue { get; set; }
    }

    public class ReportDetails
    {
        public ReportDetails(string Category, string LabelText, double Value)
        {
            this.Category = Category;
            this.LabelText = LabelText;
            this.Value = Value;
        }

        public string Category { get; set; }
        public string LabelText { get; set; }
        public double Value { get; set; }
    }
}
