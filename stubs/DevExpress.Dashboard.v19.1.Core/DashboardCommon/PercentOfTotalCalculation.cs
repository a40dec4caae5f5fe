// Stand-in for the DevExpress dashboard model's percent-of-total calculation.
namespace DevExpress.DashboardCommon
{
    public class PercentOfTotalCalculation : MeasureCalculation
    {
    }
}
