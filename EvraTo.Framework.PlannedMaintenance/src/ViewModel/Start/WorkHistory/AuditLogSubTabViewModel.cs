using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    /// <summary>
    /// Audit log sub-tab of the logs tab. It shows the audit entries of one work order through a
    /// scrolling collection that is rebuilt on every refresh.
    /// </summary>
    public class AuditLogSubTabViewModel : TabItemViewModel
    {
        #region Properties

        /// <summary>
        /// Set once in the constructor and read by every refresh, so a refresh always reloads the
        /// same work order.
        /// </summary>
        private string _workOrderId;

        /// <summary>
        /// Gets or sets log detail
        /// </summary>
        private WorkOrderAuditLogScrollCollection _auditLogList;
        public WorkOrderAuditLogScrollCollection AuditLogList
        {
            get { return _auditLogList; }
            set
            {
                Set(() => AuditLogList, ref _auditLogList, value);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AuditLogSubTabViewModel"/> class.
        /// </summary>
        /// <param name="navigtionContext">The navigtion context.</param>
        /// <param name="canChangeTabOnDirty">if set to <c>true</c> [can change tab on dirty].</param>
        /// <param name="workOrderId">The work order id.</param>
        public AuditLogSubTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string workOrderId)
            : base(navigtionContext, "AUDIT", canChangeTabOnDirty, true)
        {
            // Must be assigned before Refresh runs, because Refresh builds the collection from
            // this id.
            _workOrderId = workOrderId;
            
            // Load details
            this.Refresh(null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditLogSubTabViewModel"/> class.
        /// </summary>
        public AuditLogSubTabViewModel()
            : base(NavigationContext.DesignContext(), "AUDIT", true)
        {
            // set content for designer for quick prototyping
            if (IsInDesignMode)
            {
                this.AuditLogList = new WorkOrderAuditLogScrollCollection();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the whole collection rather than reloading the old one. The previous instance
        /// is dropped without the cleanup steps that Cleanup applies.
        /// </summary>
        public override void Refresh(object parameter)
        {
            this.AuditLogList = new WorkOrderAuditLogScrollCollection(this.NavigationContext, _workOrderId);
            // The collection is assigned to the property before it loads, so the bound view
            // already holds the instance that receives the entries.
            this.AuditLogList.Refresh();
        }

        /// <summary>
        /// <see cref="TabItemViewModel.Cleanup"/>.
        /// </summary>
        public override void Cleanup()
        {
            if (this.AuditLogList != null)
            {
                // Order matters: the items are cleaned up before they are removed, then the
                // collection itself is cleaned up, and only then is the property nulled so
                // bindings release it.
                this.AuditLogList.CleanupItems();
                this.AuditLogList.Clear();
                this.AuditLogList.Cleanup();
                this.AuditLogList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
