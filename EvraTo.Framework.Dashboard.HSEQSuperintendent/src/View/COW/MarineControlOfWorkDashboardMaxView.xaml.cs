/*
 * Code-behind for the maximised marine control-of-work dashboard, which only loads its XAML.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.COW
{
    public partial class MarineControlOfWorkDashboardMaxView
    {
        public MarineControlOfWorkDashboardMaxView()
        {
            this.InitializeComponent();
        }
    }
}
