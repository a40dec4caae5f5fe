/*
 * Loads pages of job safety analysis job details for a side list and keeps the list's selected
 * item in step with them. Each page request is built from `_startParameter` and, when present,
 * `SideFilter` and the stored job type, status and risk filter lists. Returned rows are wrapped in
 * view models that share page-level settings. The class also loads the current user, and sends the
 * selected job to the office before refreshing it. `AddIsBusy` and `RemoveIsBusy` are paired
 * through `finally` blocks so the busy state is released on cancellation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    public partial class JobSafetyAnalysisStartItemsViewModel : SideListViewModel<JsaJobDetailResponseViewModel>
    {

        /// <summary>
        /// Returns an empty result in three cases: `_startParameter` is null, the service call is
        /// cancelled, or the page has no rows. Otherwise it returns the wrapped rows with the
        /// response's paging figures.
        /// </summary>
        protected async Task<ScrollResult<List<JsaJobDetailResponseViewModel>>> GetScrollItemsAsync(PagedRequest request, object parameter, CancellationToken token)
        {
            var req = new JsaJobDetailRequest();


            PagedResponse<List<JsaJobDetailResponse>> jsaJobDetailList = null;

            // Without a start parameter no request is sent at all.
            if (_startParameter != null)
            {
                req.VesselId = _startParameter.SelectedVessel.Identifier;
                req.IsOverdueForClosure = _startParameter.IsClosureClicked;

                req.IsFromOverviewCompletedJobs = _startParameter.IsFromOverviewCompletedJobs;
                 req.IsReducedRisk = _startParameter.IsRiskReducedClicked;
                // Filter values are copied only when a side filter exists. A blank search text or
                // an empty list leaves that request field at its default.
                if (SideFilter != null)
                {
                    if (!string.IsNullOrWhiteSpace(SideFilter.SearchText))
                    {
                        req.JobName = SideFilter.SearchText;
                    }
                    if (_jobTypeList != null && _jobTypeList.Any())
                    {
                        req.JobTypeIdList = _jobTypeList;
                    }

                    if (_jobStatusList != null && _jobStatusList.Any())
                    {
                        req.StatusIdList = _jobStatusList;
                    }

                    // Red wins over Green. With both selected, `riskType` is Red; with neither
                    // matching, it is null. An empty selection leaves `riskType` untouched.
                    if (_selectedRiskFilter != null && _selectedRiskFilter.Any())
                    {
                        if (_selectedRiskFilter.Any(x => x == JSARiskFilter.Red.GetKeyValue()))
                        {
                            req.riskType = RiskAssessment.Red;
                        }
                        else if (_selectedRiskFilter.Any(x => x == JSARiskFilter.Green.GetKeyValue()))
                        {
                            req.riskType = RiskAssessment.Green;
                        }
                        else
                        {
                            req.riskType = null;
                        }
                    }
                    req.FromDate = SideFilter.FromDate;
                    req.ToDate = SideFilter.ToDate;
                }


                // A cancelled call is swallowed, so `jsaJobDetailList` stays null and the method
                // falls through to the empty result.
                try
                {
                    jsaJobDetailList = await this.VMService.DataService
                        .VesselJSAService
                        .GetJsaJobDetailPaged(new Framework.Common.Model.Common.CorePagedRequest<JsaJobDetailRequest>(request, req), token);
                }
                catch (OperationCanceledException)
                {
                    //canceled
                }

                if (jsaJobDetailList != null && jsaJobDetailList.Result != null && jsaJobDetailList.Result.Any())
                {
                    // Each row receives the page-level PIN acknowledgement setting and open-task
                    // flag, plus the vessel from the start parameter.
                    var resultLst = jsaJobDetailList.Result.Select(x => new JsaJobDetailResponseViewModel(x, this.NavigationContext) { CrewToolboxTalkAcknowledgementWithPINPassword = _crewToolboxTalkAcknowledgementWithPINPassword, IsFromOpenTaskCount = _startParameter.IsFromOpenTaskCount }).ToList();
                    resultLst.ForEach(x => x.SelectedVessel = _startParameter.SelectedVessel);

                    if (resultLst != null)
                    {
                        // Selection is decided on every page that returns rows. If the preselected
                        // job id is on this page, that job is chosen; otherwise the first row is.
                        // For example, with rows A and B, an id of B selects B, while an id of C
                        // selects A.
                        if (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.SelectedJobId))
                        {
                            if (resultLst.Any(x => x.JobId == _startParameter.SelectedJobId))
                            {
                                SelectedItem = resultLst.Where(x => x.JobId == _startParameter.SelectedJobId).FirstOrDefault();
                            }
                            else
                            {
                                SelectedItem = resultLst.FirstOrDefault();
                            }
                        }
                        else
                        {
                            SelectedItem = resultLst.FirstOrDefault();
                        }

                    }





                    return new ScrollResult<List<JsaJobDetailResponseViewModel>>(resultLst, jsaJobDetailList.TotalPages,
                        jsaJobDetailList.TotalRecords,
                        jsaJobDetailList.PageSize, jsaJobDetailList.PageNumber);
                }

            }
            return ScrollResult<List<JsaJobDetailResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// `_loginUserDetail` is cleared first, so it stays null if loading the user is cancelled.
        /// </summary>
        protected async Task InitializeAsync(CancellationToken cancellationToken)
        {
            _loginUserDetail = null;
            AddIsBusy();
            try
            {
                _loginUserDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task SendJobToTheOfficeAsync()
        {
            AddIsBusy();

            UpdateResponse<bool>? res = null;
            // The previous token is released before a fresh one is taken. The same token is then
            // used for both the send and the follow-up refresh.
            ReleaseCurrentCancelationToken();
            var cancellationToken = GetCurrentCancellationToken();
            try
            {
                res = await VMService.DataService.VesselJSAService.SendJSAToOffice(this.SelectedItem.JobId, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, whether from cancellation or a false result, skips the refresh and
            // the success alert.
            if (res != null && res.Result)
            {
                // The refresh task is not awaited, so the success alert is shown while the refresh
                // may still be running.
                Task refreshUpdatedJob = RefreshUpdatedJobDetailsAsync(this.SelectedItem.JobId, cancellationToken);
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Job sent to office successfully");

            }

        }


    }
}
