// Stand-in for the DevExpress dashboard model's value comparison format condition.
namespace DevExpress.DashboardCommon
{
    public class FormatConditionValue : FormatConditionBase
    {
        public DashboardFormatCondition Condition { get; set; }

        public object Value1 { get; set; }

        public StyleSettingsBase StyleSettings { get; set; }
    }
}
