// Stand-in for the DevExpress WPF dashboard view model as the item loader sees it.
using System.Collections.Generic;
using System.Threading;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Native;

namespace DevExpress.DashboardWpf.Internal
{
    public interface IDashboardInteractivityItemProvider
    {
        IDashboardControl DashboardControl { get; }

        IEnumerable<string> GetItems();

        IEnumerable<string> GetLoadingItems();

        IDashboardInteractivityItem GetItem(string name);

        IDashboardInteractivityItem GetMasterItem(string name);

        DashboardItemDataInfo GetItemData(string name, List<DashboardItemState> masterItemStates, CancellationToken token);

        DashboardState GetDashboardState();

        void SetDashboardState(DashboardState initialState);

        SetInitialDashboardStateBaseEventArgs RaiseInitialState(DashboardCommon.Dashboard dashboard, DashboardState initialState);
    }
}
