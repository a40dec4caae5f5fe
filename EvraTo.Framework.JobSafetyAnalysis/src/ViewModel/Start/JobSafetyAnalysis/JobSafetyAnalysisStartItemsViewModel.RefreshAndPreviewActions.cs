/*
 * Manages the job list's refresh, preview and job actions, each starting by releasing the current
 * cancellation token before it calls the JSA data service. RefreshItemsAsync rebuilds the side
 * filter when needed and may pass the start parameter on to Refresh. NavigateToJSAPreview loads
 * the selected job's control rights and records the detail-view navigation before moving to the
 * detail. Submit-for-approval and delete both refresh the list and show an alert only after a
 * successful result.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Unity;
    using EvraTo.Contracts.Custom.JobSafetyAnalysis;
    using EvraTo.Contracts.Custom.Vessel;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Helpers;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
    using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;

    /// <summary>
    /// All job safety analysis list view model
    /// </summary>
    public partial class JobSafetyAnalysisStartItemsViewModel : SideListViewModel<JsaJobDetailResponseViewModel>
    {
        /// <summary>
        /// Refreshes the side filter and the job list for the given start parameter
        /// </summary>
        /// <param name="startParameter">start parameter</param>
        /// <returns>returns task</returns>
        private async Task RefreshItemsAsync(JobSafetyAnalysisStartParameter startParameter)
        {
            // Any earlier operation's token is released before a new one is created, so the calls
            // below run under a token of their own.
            this.ReleaseCurrentCancelationToken();
            var cancellationToken = this.CreateCurrentCancelationToken();

            await this.GetCurrentUser(cancellationToken);

            // The side filter is rebuilt when there is none yet or the page was opened from the
            // vessel dashboard, so a dashboard start always gets a filter built from its own
            // parameter.
            if (this.SideFilter == null ||
                (startParameter != null && startParameter.IsFromVesselDashboard))
            {
                this.SideFilter = new JobSafetyAnalysisSideViewModel(
                    this.NavigationContext,
                    this._vesselId,
                    startParameter,
                    this.ApplyFilterAction);

                this.SetUpJobTypeAndStatusFilter();

                // The overdue closure check is armed only for a dashboard start when the stored
                // _startParameter (not the argument) has no closure click, no pending-actions
                // origin, and a selected vessel.
                if (startParameter != null && startParameter.IsFromVesselDashboard
                    && !this._startParameter.IsClosureClicked && !this._startParameter.IsFromPendingActions
                    && this._startParameter.SelectedVessel != null)
                {
                    this._checkOverdueClosure = true;
                }

                // Clearing the flag here means the block at the end of this method is skipped
                // after the filter has been rebuilt.
                this._isRefreshJSADetail = false;
            }

            // A non-blank search text from the start parameter replaces the filter's current text,
            // while a blank or whitespace value leaves it unchanged.
            if (this._sideFilter != null && startParameter != null && !string.IsNullOrWhiteSpace(startParameter.JsaSearchText))
            {
                this._sideFilter.SearchText = startParameter.JsaSearchText;
            }

            // This runs only when the filter was not rebuilt above and the start is not from the
            // dashboard. The flag is cleared before Refresh, so a later pass through this method
            // does not repeat this step.
            if (this._isRefreshJSADetail && startParameter != null && !startParameter.IsFromVesselDashboard)
            {
                this._isRefreshJSADetail = false;
                this._sideFilter = null;
                this.Refresh(startParameter);
            }
        }

        /// <summary>
        /// Click event to see the results for the search
        /// </summary>
        private async void NavigateToJSAPreview()
        {
            if (this.SelectedItem != null)
            {
                // ---- Get all JSA Control Rights Enumerations based on JSA Job Id
                this._availableActionRights = new List<string>();
                this.ReleaseCurrentCancelationToken();
                // Unlike the refresh and delete paths, this takes the current token rather than
                // creating a new one.
                var cancellationToken = this.GetCurrentCancellationToken();
                this.AddIsBusy();
                try
                {
                    this._availableActionRights =
                        await this.VMService.DataService.VesselJSAService.GetJSAControlRights(this.SelectedItem.JobId, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                var @params = new Dictionary<string, object>
                                {
                                    { "JobId", this.SelectedItem.JobId },
                                    { "VesselId", this.SelectedItem.VesselId },
                                    { "IsSelectAllStatus", true },
                                    { "SearchText", this._startParameter?.JsaSearchText },
                                    { "SelectedRiskAssessment", default(RiskAssessment) }
                                };

                var sourceReport = new { this.SelectedItem.VesselId, this.SelectedItem.JobId };

                this.SetURL(new Common.Model.PageSourceParameters()
                {
                    PageTags = EvraTo.Framework.Common.Helpers.ContextDataHelper.GenerateSourceTags(sourceReport, null, null, true),
                    NavigationDetails = new Common.Model.PageSourceNavigationDetails()
                    {
                        ModuleName = "JobSafetyAnalysis",
                        ViewName = "JobSafetyAnalysisListDetailView",
                        Param = @params
                    },
                });
            }

            // These two calls run even when no item is selected, after the rights load when one
            // is.
            this.RaiseCommandChange();
            this.NavigateToDetail();
        }

        /// <summary>
        /// Submit for approval only when check status is overdue
        /// </summary>
        /// <returns>returns task</returns>
        private async Task JSASubmitForApproval()
        {
            this.AddIsBusy();
            // The result stays null if the call is cancelled, so the success check below fails and
            // nothing is refreshed.
            UpdateResponse<bool> result = null;
            this.ReleaseCurrentCancelationToken();
            var cancellationToken = this.GetCurrentCancellationToken();
            try
            {
                result = await this.VMService.DataService.VesselJSAService.JSASubmitForApproval(this.SelectedItem.JobId, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null && result.Result)
            {
                // The detail refresh is not awaited and reuses this method's token, so the alert
                // is shown without waiting for it.
                _ = this.RefreshUpdatedJobDetailsAsync(this.SelectedItem.JobId, cancellationToken);
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.INFO, "Job successfully sent for approval");
            }
        }

        /// <summary>
        /// Gets Delete Command method
        /// </summary>
        /// <returns>returns task</returns>
        private async Task DeleteCommand()
        {
            this.AddIsBusy();
            UpdateResponse<bool> result = null;
            this.ReleaseCurrentCancelationToken();
            var cancellationToken = this.CreateCurrentCancelationToken();
            try
            {
                result = await this.VMService.DataService.VesselJSAService.DeleteJSA(this.SelectedItem.JobId, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Success is judged by the affected-record count. A null result from a cancelled call
            // makes the comparison false, so neither the alert nor Refresh runs.
            if (result?.RecordsAffected > 0)
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.INFO, "Job deleted successfully");
                this.Refresh();
            }
        }
    }
}
