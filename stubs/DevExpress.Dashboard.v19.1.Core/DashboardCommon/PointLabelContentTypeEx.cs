// Stand-in for the DevExpress dashboard model's PointLabelContentTypeEx values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum PointLabelContentTypeEx
    {
        Value
    }
}
