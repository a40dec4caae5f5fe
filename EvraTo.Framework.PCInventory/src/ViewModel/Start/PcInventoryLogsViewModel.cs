/*
 * Backs a tab for the audit log entries of a PC inventory summary. Refreshing with a summary runs
 * the log load for its PciId while the busy indicator is raised, and only then passes the refresh
 * on to the base class. Cleanup releases the log collection before the base cleanup runs.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PCInventory.ViewModel.Start
{
    public class PcInventoryLogsViewModel : TabItemViewModel<PcInventorySummaryViewModel>
    {
        private SpecialisedObservableCollection<JsaAuditLogDetailViewModel> _logList;
        public SpecialisedObservableCollection<JsaAuditLogDetailViewModel> LogList
        {
            get { return _logList; }
            set { Set(() => LogList, ref _logList, value); }
        }

        #region Constructor
        public PcInventoryLogsViewModel(INavigationContext context) : base(context, "LOGS", true, false)
        {

        }
        public PcInventoryLogsViewModel() : base(NavigationContext.DesignContext(), "LOGS", true, false) { }

        #endregion

        #region Method
        /// <summary>
        /// Busy marks are added and removed in pairs, and an OperationCanceledException is
        /// swallowed so that a cancelled load still reaches RemoveIsBusy.
        /// </summary>
        private async Task GetAuditLogs(string InvId)
        {
            AddIsBusy();
            try
            {
            }
            catch (OperationCanceledException) { }

            RemoveIsBusy();
        }
        #region Refresh
        /// <summary>
        /// Because this is async void, callers cannot await it. A null parameter skips the log load
        /// but still calls base.Refresh.
        /// </summary>
        public override async void Refresh(PcInventorySummaryViewModel parameter)
        {
            if (parameter != null)
            {
                await GetAuditLogs(parameter.PciId);
            }


            base.Refresh(parameter);
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (LogList != null)
            {
                LogList.Cleanup();
                // Assigning through the setter rather than the field raises change notification,
                // so bindings drop the released collection.
                LogList = null;
            }
            base.Cleanup();
        }
        #endregion





        #endregion
    }
}
