// Stand-in for the DevExpress dashboard's title view model: the title text and how it shows.
namespace DevExpress.DashboardCommon.ViewModel
{
    public class DashboardTitleViewModel
    {
        public DashboardTitleViewModel(string text, bool visible, bool showMasterFilterState)
        {
            Text = text;
            Visible = visible;
            ShowMasterFilterState = showMasterFilterState;
        }

        public string Text { get; private set; }

        public bool Visible { get; private set; }

        public bool ShowMasterFilterState { get; private set; }
    }
}
