// Stand-in for the DevExpress dashboard model's range of a range set and its style.
namespace DevExpress.DashboardCommon
{
    public class RangeInfo
    {
        public object Value { get; set; }

        public DashboardFormatConditionComparisonType ValueComparison { get; set; }

        public StyleSettingsBase StyleSettings { get; set; }
    }
}
