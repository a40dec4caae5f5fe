// Stand-in for the DevExpress dashboard model's dashboard title settings.
namespace DevExpress.DashboardCommon
{
    public class DashboardTitle
    {
        public DashboardTitle()
        {
            Visible = true;
            ShowMasterFilterState = true;
        }

        public string Text { get; set; }

        public bool Visible { get; set; }

        public bool ShowMasterFilterState { get; set; }
    }
}
