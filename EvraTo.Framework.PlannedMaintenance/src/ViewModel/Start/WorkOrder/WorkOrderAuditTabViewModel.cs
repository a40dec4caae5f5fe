using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    /// <summary>
    /// View model to hold planned work order's audit log list
    /// </summary>
    public class WorkOrderAuditTabViewModel : TabItemViewModel
    {
        private string _workOrderId;
        private WorkOrderAuditLogScrollCollection _workOrderAuditLogList;

        /// <summary>
        /// Gets/sets WorkOrderAuditLogList
        /// </summary>
        public WorkOrderAuditLogScrollCollection WorkOrderAuditLogList { get => _workOrderAuditLogList; set => Set(() => WorkOrderAuditLogList, ref _workOrderAuditLogList, value); }


        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderAuditTabViewModel"/> class.
        /// </summary>
        public WorkOrderAuditTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string workOrderId)
            : base(navigtionContext, "LOGS", canChangeTabOnDirty, false)
        {
            _workOrderId = workOrderId;

            //Refresh logs
            WorkOrderAuditLogList = new WorkOrderAuditLogScrollCollection(NavigationContext, _workOrderId);
            // The load is not awaited; items arrive after the constructor returns.
            WorkOrderAuditLogList.Refresh();
        }

        /// <summary>
        /// Design constructor
        /// </summary>
        public WorkOrderAuditTabViewModel() : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            if (IsInDesignMode)
            {
                WorkOrderAuditLogList = new WorkOrderAuditLogScrollCollection();
            }
        }

        /// <summary>
        /// Calls on close
        /// </summary>
        public override void Cleanup()
        {
            if (WorkOrderAuditLogList != null)
            {
                // Release all items
                WorkOrderAuditLogList.CleanupItems();
                WorkOrderAuditLogList.Clear();

                // Manually dispose
                WorkOrderAuditLogList.Cleanup();
                // Nulling the property raises a change notification so bound views release the
                // collection.
                WorkOrderAuditLogList = null;
            }
            base.Cleanup();
        }
    }
}
