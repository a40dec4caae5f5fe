/*
 * Wires the work basket to messages from the dialogs and wizards it opens, and sets flags that
 * other work basket code reads later: Control of Work menu access, whether external condition
 * reports can be shown, and whether the list must reload after an office reschedule cancellation.
 * Before report work done, a vessel-view check asks the office about a pending reschedule request
 * and may cancel it there, and the result decides whether reporting goes ahead. The file also
 * opens the bulk postponement and report e-form dialogs and exports the reschedule request report
 * as a PDF. Each server call is bracketed by AddIsBusy and RemoveIsBusy, so the busy indicator
 * drops again even when the call is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        #region Messengers

        /// <summary>
        /// Must stay paired with UnregisterMessengers, using the same tokens and handlers, or the
        /// instance keeps receiving messages after it is torn down.
        /// </summary>
        private void RegisterMessengers()
        {
            // Dialogs opened with ParentId = ID report back through the ID channel.
            Messenger.Default.Register<bool>(this, ID, RefreshList);
            // An e-form save and a report work done both end in the same list reload as a dialog
            // reply on ID.
            Messenger.Default.Register<bool>(this, "ReportEformSaveToken", RefreshList);
            Messenger.Default.Register<bool>(this, "ReportWorkDoneToken", RefreshList);
            // The link JSA dialog returns the chosen JSA on ID + "LinkJSA".
            Messenger.Default.Register<JsaJobDetailResponseViewModel>(this, ID + "LinkJSA", AddJsaItem);
            // The report work done wizard asks for the environmental logbook on this token.
            Messenger.Default.Register<Dictionary<string, object>>(this, "NavigateToBrowsePageStartView", NavigateToBrowsePageStartView);
        }

        /// <summary>
        /// Each line mirrors one Register call, including the ID + "LinkJSA" token built the same
        /// way.
        /// </summary>
        private void UnregisterMessengers()
        {
            Messenger.Default.Unregister<bool>(this, ID, RefreshList);
            Messenger.Default.Unregister<bool>(this, "ReportEformSaveToken", RefreshList);
            Messenger.Default.Unregister<bool>(this, "ReportWorkDoneToken", RefreshList);
            Messenger.Default.Unregister<JsaJobDetailResponseViewModel>(this, ID + "LinkJSA", AddJsaItem);
            Messenger.Default.Unregister<Dictionary<string, object>>(this, "NavigateToBrowsePageStartView", NavigateToBrowsePageStartView);
        }

        #endregion

        #region Access Checks

        /// <summary>
        /// Control of Work access is granted by the user's menu named "Control Of Work".
        /// </summary>
        private async Task CheckWorkPlanningMenuAccess()
        {
            // Stays null when the menu request is cancelled, which leaves access denied.
            List<MenuDetail> menus = null;

            AddIsBusy();
            try
            {
                // Reuses the current shared token instead of creating one, so this lookup can be
                // cut short by whatever cancels that token.
                menus = await VMService.DataService.SSSharedAPI.GetUserMenu(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The match is exact and case-sensitive, so a menu named "Control of work" would not
            // grant access.
            _hasControlOfWorkMenuAccess = menus != null && menus.Any(x => x.MenuName == "Control Of Work");
        }

        /// <summary>
        /// External condition reports are shown for a reported work order when the report viewer
        /// address is configured.
        /// </summary>
        private Task CheckCbmExternalReport()
        {
            // The flag reflects the selection at the moment of the call and is not updated by
            // itself when the selection changes.
            _cbmExternalReportsAvailable = VMService.ModuleService.ManifestConfiguration != null
                && !string.IsNullOrWhiteSpace(VMService.ModuleService.ManifestConfiguration.ReportDetailUrl)
                && SelectedWorkOrder != null
                && SelectedWorkOrder.WorkBasketJobDetail != null
                && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderHistoryId);

            // Nothing is awaited. The completed task lets this check be awaited like the
            // asynchronous ones.
            return Task.CompletedTask;
        }

        #endregion

        #region Report Work Done

        /// <summary>
        /// Starts from true and turns false only in three cases: the office data comes back null,
        /// the office reports an error, or the office cancellation does not return a true result.
        /// </summary>
        private async Task<bool> CanProceedToReportWorkDone()
        {
            bool proceedToReportWorkDone = true;

            // Only the vessel view checks with the office, and only for orders in rescheduling
            // request status. Without a JWT token the check is skipped and reporting goes ahead.
            if (IsVesselView && SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.ReschedulingRequest))
            {
                var accessToken = VMService.SecurityService.GetCurrentJWTToken();
                if (accessToken != null && !string.IsNullOrWhiteSpace(accessToken.Token))
                {
                    var response = await CheckLatestWorkOrderAndRescheduleDataFromOffice(accessToken.Token);
                    // A null response comes from blank vessel, work order or POR ids, or from a
                    // failed call. It blocks reporting without any message to the user.
                    if (response == null)
                    {
                        proceedToReportWorkDone = false;
                    }
                    else if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                    {
                        VMService.DialogService.Alert(response.ErrorMessage);
                        proceedToReportWorkDone = false;
                    }
                    else
                    {
                        // Only a request still submitted and pending in the office is cancelled
                        // there; any other office state lets reporting go ahead unchanged.
                        if (response.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Submitted) && response.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.ReschedulingRequest))
                        {
                            // For example, an office state of Submitted with the order still in
                            // ReschedulingRequest is cancelled here, while Submitted with any
                            // other order status lets reporting go ahead untouched.
                            var cancelResponse = await CancelPendingRescheduleRequestInOffice(accessToken.Token);
                            // A null cancel response, from blank ids or cancellation, counts as
                            // failure and blocks reporting.
                            proceedToReportWorkDone = cancelResponse != null && cancelResponse.Result;
                        }
                    }
                }
            }

            return proceedToReportWorkDone;
        }

        private async Task<LatestWorkOrderRescheduleOfficeData> CheckLatestWorkOrderAndRescheduleDataFromOffice(string accessToken)
        {
            var request = new LatestWorkOrderRescheduleOfficeDataRequest
            {
                VesselId = _vesselId,
                WorkOrderId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
                PorId = SelectedWorkOrder.WorkBasketJobDetail.PorId,
                AccessToken = accessToken
            };

            AddIsBusy();
            LatestWorkOrderRescheduleOfficeData response = null;
            // A default CancellationToken can never be cancelled, so this call runs to completion
            // regardless of the shared token used elsewhere.
            CancellationToken cancelToken = new CancellationToken();

            try
            {
                // All three ids are required. With any one blank the office is not contacted and
                // null is returned.
                if (!string.IsNullOrWhiteSpace(request.WorkOrderId) && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.PorId))
                {
                    response = await VMService.DataService.VesselPMSService.GetLatestWorkOrderAndRescheduleDataFromOffice(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return response;
        }

        private async Task<UpdateResponse<bool>> CancelPendingRescheduleRequestInOffice(string accessToken)
        {
            // The user's primary role is sent when present, and otherwise the first listed role.
            var user = await VMService.UserSessionData.GetCurrentUser();
            var request = new CancelOfficeWorkOrderRescheduleRequest
            {
                VesselId = _vesselId,
                PwoId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
                PorId = SelectedWorkOrder.WorkBasketJobDetail.PorId,
                AccessToken = accessToken,
                UserId = user.UserId,
                RoleIdentifier = user.PrimaryRole != null ? user.PrimaryRole.RoleId : user.Roles.FirstOrDefault().RoleId,
                IsRangeWO = SelectedWorkOrder.WorkBasketJobDetail.IsInRangeWorkOrder
            };

            AddIsBusy();
            UpdateResponse<bool> response = null;
            CancellationToken cancelToken = new CancellationToken();

            try
            {
                // The same three-id rule as the office data lookup applies, with the work order id
                // sent as PwoId.
                if (!string.IsNullOrWhiteSpace(request.PwoId) && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.PorId))
                {
                    response = await VMService.DataService.VesselPMSService.CancelPendingWorkOrderRescheduleRequest(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The success alert and the reload flag need a true Result. A false Result or a
            // skipped call stays silent here and is handled by the caller.
            if (response != null && response.Result)
            {
                // The list is reloaded after report work done, because the office cancellation
                // changed the order's state.
                _refreshViewOnCancellingRescheduleRequestInOffice = true;
                VMService.DialogService.AlertOnUI(MessageType.Success, "Reschedule request has been cancelled successfully.");
            }

            return response;
        }

        #endregion

        #region Bulk Postponement

        private bool CanPostponeBulkWorkOrder()
        {
            // Uses the same security key as single-job postponement but needs no selected job. For
            // example, a postpone period of 0 or null disables the command.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "9430905B-979F-4DFB-9FC8-69BD292724EC").Permission && !string.IsNullOrWhiteSpace(_vesselId) && _postponePeriod.HasValue && _postponePeriod.Value > 0;
        }

        private void PostponeBulkWorkOrder()
        {
            var parameters = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID,
                ValidDays = _postponePeriod.Value,
                SaveAction = RefreshList
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigatePostponeBulkWorkOrder(NavigationContext, parameters);
        }

        #endregion

        #region Report E-Form

        private bool CanEditReportEform()
        {
            // An order with no report e-form status has no e-form to edit, so the command stays
            // disabled.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", RoleRightsBasedAction.EditReportEform).Permission
                && SelectedWorkOrder != null
                && SelectedWorkOrder.WorkBasketJobDetail != null
                && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.ReportEformStatusId);
        }

        private void EditReportEform()
        {
            // IsViewMode is false so the form opens editable. It is bound to the parent e-form
            // template and to the work order history and e-form history ids of the reported job.
            var navigationParameters = new EformNavigationParameter()
            {
                VesselId = SelectedWorkOrder.WorkBasketJobDetail.VesselId,
                ComponentId = SelectedWorkOrder.WorkBasketJobDetail.ComponentId,
                WorkOrderId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
                SelectedReportFormEtpId = SelectedWorkOrder.WorkBasketJobDetail.ParentReportEformEtpId,
                SystemAreaId = SelectedWorkOrder.WorkBasketJobDetail.SystemAreaId,
                ReportEformTemplateName = SelectedWorkOrder.WorkBasketJobDetail.ReportEformTemplateName,
                EfhId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderHistoryEFhId,
                IsViewMode = false,
                PwhId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderHistoryId,
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewReportEform(NavigationContext, navigationParameters);
        }

        #endregion

        #region Print Work Basket Reschedule Request

        private bool CanPrintWorkBasketRescheduleRequest()
        {
            // Only a vessel is needed, because the report is run for the whole vessel's basket.
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        private void PrintWorkBasketRescheduleRequest()
        {
            // The task is discarded, so exceptions other than cancellation thrown by the export
            // are not observed here.
            _ = PrintWorkBasketRescheduleRequestAsync();
        }

        private async Task PrintWorkBasketRescheduleRequestAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // The print runs on the shared token, so another command that releases it can end the
            // export early. That lands in the empty catch without a message.
            var token = CreateCurrentCancelationToken();

            try
            {
                // The report definition is looked up by the key of the reschedule request report,
                // not by a path.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.MR_WBRescheduleReq.ToKeyValue(), token);

                if (reportRequest != null)
                {
                    // The export format is forced to PDF whatever the stored definition says.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // A substring match, so any parameter whose name contains "@sVES_ID" gets
                        // the vessel id, and all other parameters keep their stored values.
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                    }

                    // The progress object must exist before ExportVesselReport, which reports
                    // through Progress.
                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                // Cleanup runs on every path, including "No details found" and cancellation, so
                // CleanupProgess is also called when no progress object was created.
                CleanupProgess();
            }
        }

        #endregion
    }
}
