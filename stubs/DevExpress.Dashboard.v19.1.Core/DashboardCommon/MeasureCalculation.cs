// Stand-in for the DevExpress dashboard model's measure calculation.
namespace DevExpress.DashboardCommon
{
    public abstract class MeasureCalculation
    {
    }
}
