// Stand-in for the DevExpress WPF dashboard item that loads data and takes part in filtering.
using System.Collections.Generic;
using System.Threading;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.ViewModel;

namespace DevExpress.DashboardWpf.Internal
{
    public interface IDashboardInteractivityItem
    {
        bool IsLoaded { get; }

        bool IsLoading { get; }

        DashboardItemState ItemState { get; }

        DashboardItemDataInfo ItemData { get; }

        bool Assign(BaseDashboardItemViewModelXpf source);

        IEnumerable<MasterFilterValues> GetMasterFilterValues();

        void LoadData(List<DashboardItemState> masterItemStates, CancellationToken token);
    }
}
