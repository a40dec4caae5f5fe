// Stand-in for the DevExpress dashboard model's TextGroupInterval values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum TextGroupInterval
    {
        Alphabetical
    }
}
