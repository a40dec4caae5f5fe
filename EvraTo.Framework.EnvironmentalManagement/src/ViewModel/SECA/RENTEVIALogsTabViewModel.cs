/*
 * Shows the audit log entries of one RENTEVIA detail as a tab. Refresh passes the parameter's
 * RENTEVIADetailId to GetAuditLogs, which fetches the log responses, wraps each in a
 * RenteviaAuditLogResponseViewModel and puts them in LogList, before base.Refresh runs. Cleanup
 * releases the list before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    public class RENTEVIALogsTabViewModel : TabItemViewModel<RENTEVIADetailResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Replaced as a whole on each successful fetch; a null service result leaves the previous
        /// list in place.
        /// </summary>
        private SpecialisedObservableCollection<RenteviaAuditLogResponseViewModel> _logList;

        public SpecialisedObservableCollection<RenteviaAuditLogResponseViewModel> LogList
        {
            get => _logList;
            set => Set(() => LogList, ref _logList, value);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Tab caption is "LOGS"; the remaining flags go straight to the base tab.
        /// </summary>
        public RENTEVIALogsTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "LOGS", true, false)
        {
        }
        // override the navigation context for the design mode.
        public RENTEVIALogsTabViewModel() : this(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()) { }
        #endregion

        private async Task GetAuditLogs(string RENTEVIADetailId)
        {
            base.AddIsBusy();

            try
            {
                // The token from any earlier fetch is released before a new one is created for
                // this call.
                base.ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken cancellationToken = base.CreateCurrentCancelationToken();

                List<Contracts.Custom.EnvironmentalManagement.RenteviaAuditLogResponse> logs = await VMService.DataService.VesselServiceCoreAPI.RenteviaEntryAuditLog(RENTEVIADetailId, cancellationToken);


                if (logs != null)
                {
                    // Each response is wrapped with the shared navigation context, and the
                    // projection is materialised with ToList before the collection is built.
                    LogList = new SpecialisedObservableCollection<RenteviaAuditLogResponseViewModel>(logs.Select(l => new RenteviaAuditLogResponseViewModel(l, NavigationContext)).ToList()); 
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // In a finally block, so the busy count is lowered whatever the outcome.
                base.RemoveIsBusy();
            }
        }

        /// <summary>
        /// async void: base.Refresh runs only after the log fetch has finished, and exceptions from the
        /// fetch are not seen by the caller.
        /// </summary>
        public async override void Refresh(RENTEVIADetailResponseViewModel parameter)
        {
            // A null parameter skips the fetch, but base.Refresh still runs.
            if (parameter != null)
            {
                try
                {
                    // Any exception from the fetch is caught here and dropped, leaving LogList as
                    // it was.
                    await GetAuditLogs(parameter.RENTEVIADetailId);
                }
                catch (Exception)
                {
                }
            }

            base.Refresh(parameter);
        }
        public override void Cleanup()
        {
            // The list is cleaned up and dropped before the base tab is cleaned up.
            if (LogList != null)
            {
                LogList.Cleanup();
                LogList = null;
            }

            base.Cleanup();
        }
    }
}
