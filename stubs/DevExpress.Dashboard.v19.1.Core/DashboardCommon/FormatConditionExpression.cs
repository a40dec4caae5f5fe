// Stand-in for the DevExpress dashboard model's expression format condition.
namespace DevExpress.DashboardCommon
{
    public class FormatConditionExpression : FormatConditionBase
    {
        public string Expression { get; set; }
    }
}
