// Stand-in for the DevExpress dashboard's padding around items.
namespace DevExpress.DashboardCommon.Native
{
    public class DashboardItemPadding
    {
        public DashboardItemPadding(int padding)
        {
            Padding = padding;
        }

        public int Padding { get; private set; }
    }
}
