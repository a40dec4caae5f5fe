/*
 * Builds the HTML text for a work-basket job description view from a dictionary passed to Refresh.
 * The office text comes from the work order in that dictionary. The vessel text is fetched from
 * the vessel service, but only when the order has a schedule task. Refresh fills the office text
 * and the visibility flag at once, then starts the vessel fetch without waiting for it, so
 * VesselJobDescription changes later through its property setter. Any text that does not already
 * start with an HTML DOCTYPE is passed through the shared HTML formatter.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public class WorkBasketJobDetailsViewModel : BaseNavigationViewModel
    {
        #region Private Declararions
        private string _officeJobDescription;
        private string _vesselJobDescription;
        /// <summary>
        /// True only when the work order has a non-blank ScheduleTaskId; the same check decides
        /// whether the vessel text is fetched.
        /// </summary>
        private bool _isVesselGuidelinesVisible;
        #endregion

        #region Properties
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        public string VesselJobDescription
        {
            get { return _vesselJobDescription; }
            set { Set(() => VesselJobDescription, ref _vesselJobDescription, value); }
        }

        public bool IsVesselGuidelinesVisible
        {
            get { return _isVesselGuidelinesVisible; }
            set { Set(() => IsVesselGuidelinesVisible, ref _isVesselGuidelinesVisible, value); }
        }
        #endregion
        #region Constructor
        public WorkBasketJobDetailsViewModel() : base("Job Description", "Job Description", (BaseIconViewModel)null)
        {
        }
        #endregion

        #region Methods
        protected override void Refresh(object parameter)
        {
            // A null or non-dictionary parameter leaves every property unchanged.
            Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
            if (parameters !=null)
            {
                // Both "JobId" and "WorkOrderRequest" must be present, because the dictionary
                // indexer throws when a key is missing.
                string jobId = parameters["JobId"] as string;
                WorkOrderDetail workOrderRequest = parameters["WorkOrderRequest"] as WorkOrderDetail;
                if (workOrderRequest != null)
                {
                    // The guideline always comes first, then a line break, then the description.
                    OfficeJobDescription = workOrderRequest.JobDescriptionGuidline + "<br/>";
                    // Text that is already a full HTML document is appended as it is, and so is
                    // blank or null text.
                    if (!string.IsNullOrWhiteSpace(workOrderRequest.JobDescription)&&!workOrderRequest.JobDescription.StartsWith("<!DOCTYPE html"))
                    {
                        OfficeJobDescription += SharedFunctions.GetJobDescriptionInHtmlFormat(workOrderRequest.JobDescription);
                    }
                    else
                    {
                        OfficeJobDescription += workOrderRequest.JobDescription;
                    }
                    IsVesselGuidelinesVisible = !string.IsNullOrWhiteSpace(workOrderRequest.ScheduleTaskId);
                    if (IsVesselGuidelinesVisible)
                    {
                        // The returned task is kept but not awaited, so Refresh returns before the
                        // vessel text arrives.
                        var taskData = this.GetVesselJobDescription(jobId);
                    }
                }

            }
        }
        private async Task GetVesselJobDescription(string jobId)
        {
            AddIsBusy();
            // Drops the token from any earlier request before creating a fresh one for this fetch.
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(jobId))
                {
                    // A blank jobId skips the call and keeps the previous vessel text.
                    VesselJobDescription = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselJobDescription(jobId, cancelToken);
                }
            }
            catch (System.OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Also runs after a cancelled or skipped fetch, and then applies to whatever text the
            // property already held.
            if (!string.IsNullOrWhiteSpace(VesselJobDescription) && !VesselJobDescription.StartsWith("<!DOCTYPE html"))
            {
                VesselJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(VesselJobDescription);
            }
        }
        #endregion
    }
}
