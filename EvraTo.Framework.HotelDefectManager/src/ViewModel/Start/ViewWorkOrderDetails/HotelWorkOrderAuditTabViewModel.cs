/*
 * Hosts the LOGS tab of a work order: the constructor builds a scrolling audit log collection for
 * the given work order id and starts its first load straight away. Cleanup releases the
 * collection's items, empties it, cleans up the collection itself and drops the reference, all
 * before the base cleanup.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails;

public class HotelWorkOrderAuditTabViewModel : TabItemViewModel<HDMReportWorkOrderViewModel>
{
    string _workOrderId;
    HotelWorkOrderAuditLogScrollCollection _workOrderAuditLogList;
    public HotelWorkOrderAuditLogScrollCollection WorkOrderAuditLogList { get => _workOrderAuditLogList; set => Set(() => WorkOrderAuditLogList, ref _workOrderAuditLogList, value); }

    public HotelWorkOrderAuditTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string workOrderId)
        : base(navigtionContext, "LOGS", canChangeTabOnDirty)
    {
        _workOrderId = workOrderId;
        WorkOrderAuditLogList = new HotelWorkOrderAuditLogScrollCollection(NavigationContext, _workOrderId);
        WorkOrderAuditLogList.Refresh();
    }

    // Design
    public HotelWorkOrderAuditTabViewModel()
        : base(Common.Services.Default.NavigationContext.DesignContext(), "LOGS")
    {
        // The parameterless constructor serves the designer. It fills the list with an empty
        // collection only when running in design mode.
        if (IsInDesignMode)
        {
            WorkOrderAuditLogList = new HotelWorkOrderAuditLogScrollCollection();
        }
    }

    public override void Cleanup()
    {
        if (WorkOrderAuditLogList != null)
        {
            WorkOrderAuditLogList.CleanupItems();
            WorkOrderAuditLogList.Clear();
            WorkOrderAuditLogList.Cleanup();
            WorkOrderAuditLogList = null;
        }

        base.Cleanup();
    }
}
