/*
 * Hosts a nested set of tabs for one work order's logs: an audit log sub-tab and a rescheduled log
 * sub-tab, both built for the stored work order id. The constructor stores the id and then calls
 * Refresh, which builds a new TabCollectionViewModel holding both sub-tabs. Because the audit
 * sub-tab loads its list in its own constructor, each Refresh reloads the audit data. Cleanup
 * tears down the nested collection before the base cleanup.
 */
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
    internal class LogsTabViewModel : TabItemViewModel
    {
        #region Properties

        /// <summary>
        /// Passed to both sub-tabs every time Refresh rebuilds them.
        /// </summary>
        private string _workOrderId;

        /// <summary>
        /// Gets or sets log detail
        /// </summary>
        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LogsTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="changeTabOnDirty">if set to <c>true</c> [change tab on dirty].</param>
        /// <param name="workOrderId">The work order id.</param>
        public LogsTabViewModel(INavigationContext context, bool changeTabOnDirty, string workOrderId)
            : base(context, "LOGS", changeTabOnDirty)
        {
            // Must be set before Refresh, which reads it to build the sub-tabs.
            _workOrderId = workOrderId;

            // Load details
            this.Refresh(null);
        }

        public LogsTabViewModel()
            : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            // set content for designer for quick prototyping
            if (IsInDesignMode)
            {
                // Design-time only: both sub-tabs are created with their parameterless
                // constructors, so no data is loaded.
                this.Items = new TabCollectionViewModel(NavigationContext.DesignContext(), new TabItemViewModel[] 
                { 
                   new AuditLogSubTabViewModel(), 
                   new RescheduledLogSubTabViewModel()
                });
            }
        }

        #endregion

        #region Methods

        public override void Refresh(object parameter)
        {
            // Every call replaces Items with freshly constructed sub-tabs rather than refreshing
            // the existing ones.
            this.Items = new TabCollectionViewModel(this.NavigationContext, true, new TabItemViewModel[] 
            { 
                new AuditLogSubTabViewModel(this.NavigationContext, true, _workOrderId),
                new RescheduledLogSubTabViewModel(this.NavigationContext, true, _workOrderId)
            });
        }

        /// <summary>
        /// <see cref="TabItemViewModel.Cleanup"/>.
        /// </summary>
        public override void Cleanup()
        {
            // The same order as the other tabs: the contained sub-tabs first, then the collection
            // itself, then the reference.
            if (this.Items != null)
            {
                this.Items.CleanupItems();
                this.Items.Clear();
                this.Items.Cleanup();
                this.Items = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
