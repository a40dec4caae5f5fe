// Stand-in for the DevExpress WPF dashboard's initial-state arguments.
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWpf.Internal
{
    public class SetInitialDashboardStateWpfEventArgs : SetInitialDashboardStateBaseEventArgs
    {
        public SetInitialDashboardStateWpfEventArgs(DashboardCommon.Dashboard dashboard)
            : base(dashboard)
        {
        }
    }
}
