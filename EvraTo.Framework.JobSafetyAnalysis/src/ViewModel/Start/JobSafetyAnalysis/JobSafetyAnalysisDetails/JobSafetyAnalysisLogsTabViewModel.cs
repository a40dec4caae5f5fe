/*
 * Loads and shows the audit log of the current job safety analysis job. Each Refresh with a
 * parameter awaits GetAuditLogs, which builds a request covering every audit event type except
 * Version. It then asks the vessel JSA service for that job's entries and wraps each one in a
 * JsaAuditLogDetailViewModel. Only after that is the base refresh called. Cleanup cleans and drops
 * the list.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.DataServiceContracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.Custom;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Handles the display of the LOGS tab within the JSA screen.
    /// </summary>
    public class JobSafetyAnalysisLogsTabViewModel : TabItemViewModel<JsaJobDetailResponseViewModel>
    {
        #region Private fields

        /// <summary>
        /// Holds the jsa audit logs list.
        /// </summary>
        private SpecialisedObservableCollection<JsaAuditLogDetailViewModel> _logList;

        #endregion

        #region Public properties

        /// <summary>
        /// Null until the first load that returns entries, and again after Cleanup.
        /// </summary>
        public SpecialisedObservableCollection<JsaAuditLogDetailViewModel> LogList
        {
            get
            {
                return _logList;
            }

            set
            {
                Set(() => this.LogList, ref this._logList, value);
            }
        }
        #endregion

        #region Contractors

        /// <summary>
        /// The default constructor.
        /// </summary>
        /// <param name="context">The Navigation context.</param>
        public JobSafetyAnalysisLogsTabViewModel(INavigationContext context)
            : base(context, "LOGS", true, false)
        {
        }

        /// <summary>
        /// The design constructor.
        /// </summary>
        public JobSafetyAnalysisLogsTabViewModel() : base(NavigationContext.DesignContext(), "LOGS", true, false)
        {
        }


        #endregion

        #region Methods

        #region Private methods
        /// <summary>
        /// Gets the Log entries from the data service.
        /// </summary>
        /// <param name="JobId">The job identifier.</param>
        /// <returns>The task of the operation.</returns>
        private async Task GetAuditLogs(string JobId)
        {
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                var cancellationToken = CreateCurrentCancelationToken();

                var request = GetAuditLogsRequest(JobId);
                var logs = await VMService.DataService.VesselJSAService.GetJsaAuditLogByJobId(request, cancellationToken);

                // A null result leaves the previous list, if any, in place.
                if (logs != null)
                {
                    // A new collection is assigned on each load, so entries from an earlier job
                    // are replaced, not merged.
                    LogList = new SpecialisedObservableCollection<JsaAuditLogDetailViewModel>(logs.Select(l => new JsaAuditLogDetailViewModel(l, NavigationContext)).ToList());
                }

            }
            catch (OperationCanceledException)
            {
               
            }
            // Reached after a normal completion and after a cancellation, which is swallowed
            // above.
            RemoveIsBusy();
        }

        /// <summary>
        /// Generates a request for the LOG status.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <returns>The audit log request.</returns>
        private JSAAuditLogRequest GetAuditLogsRequest(string jobId)
        {
            // EventTypes holds the key value of every JSAAuditEventType except Version, so version
            // events are not requested.
            var request = new JSAAuditLogRequest
            {
                JobId = jobId,
                EventTypes = new List<string>(EnumsHelper.GetValues<JSAAuditEventType>().Where(x => x != JSAAuditEventType.Version).Select(y => y.GetKeyValue()))
            };

            return request;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; with a null parameter no logs are
        /// fetched and only the base refresh runs.
        /// </summary>
        public override async void Refresh(JsaJobDetailResponseViewModel parameter)
        {
            if (parameter != null)
            {
                // Awaited so the log list is set before base.Refresh is called.
                await GetAuditLogs(parameter.JobId);                   
            }
            base.Refresh(parameter);
        }

        #endregion

        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this.LogList != null)
            {
                // The collection's own Cleanup runs before the property is set to null.
                LogList.Cleanup();
                LogList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
