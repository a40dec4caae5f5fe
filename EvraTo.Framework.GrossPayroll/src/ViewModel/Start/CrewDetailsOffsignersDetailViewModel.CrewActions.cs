/*
 * Runs the actions offered on the offsigner crew list. One set of actions turns the selected crew,
 * or the stored `_payIds`, into batch requests grouped by pay identifier, for the allotment Excel,
 * the portage bill and payslip generation. Another set passes the single selected crew to dialogs
 * and views for adjustments, the allotment summary and the opening balance. Most service calls
 * follow the same pattern: `AddIsBusy` before the await, `RemoveIsBusy` in `finally`, cancellation
 * swallowed, then an alert chosen from the response kept in a field. Shared state read here
 * includes `_payIds`, `_invalidAllotmentDetails`, `_selectedMenu`, `_inputParameters` and the
 * list's selection.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class CrewDetailsOffsignersDetailViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Builds one AllotmentRequest per entry of `_payIds` and attaches the invalid allotment
        /// and payment card identifiers recorded for that pay. For example, rows (P1, CAL A), (P1,
        /// CAL A, CPC C1) and (P2, CPC C2) give P1 the allotment ids [A] and card ids [C1], and
        /// give P2 only the card ids [C2].
        /// </summary>
        private async Task ExportAllotmentIntialisation()
        {
            AddIsBusy();
            List<AllotmentRequest> allotmentRequests = new List<AllotmentRequest>();
            // The token is taken once, before the requests are built, and passed to the batch
            // call.
            var token = GetCurrentCancellationToken();
            foreach (var payId in _payIds)
            {
                AllotmentRequest allotmentRequest = new AllotmentRequest();
                allotmentRequest.PayId = payId;
                // The list is assigned only when at least one row for this pay has a non-blank
                // CAL_Id; otherwise the property keeps whatever a new AllotmentRequest starts
                // with.
                if (_invalidAllotmentDetails != null && _invalidAllotmentDetails.Any(x => string.Equals(x.PayId, payId) && !string.IsNullOrWhiteSpace(x.CAL_Id)))
                {
                    // Distinct collapses rows for the same pay that repeat a CAL_Id into one
                    // identifier.
                    allotmentRequest.InvalidAllotmentIds = _invalidAllotmentDetails.Where(x => string.Equals(x.PayId, payId) && !string.IsNullOrWhiteSpace(x.CAL_Id)).Select(x => x.CAL_Id).Distinct().ToList();
                }

                // This check is independent of the one above, so a single row holding both
                // identifiers adds to both lists.
                if (_invalidAllotmentDetails != null && _invalidAllotmentDetails.Any(x => string.Equals(x.PayId, payId) && !string.IsNullOrWhiteSpace(x.CPC_ID)))
                {
                    allotmentRequest.InvalidPaymentCardIds = _invalidAllotmentDetails.Where(x => string.Equals(x.PayId, payId) && !string.IsNullOrWhiteSpace(x.CPC_ID)).Select(x => x.CPC_ID).Distinct().ToList();
                }
                allotmentRequests.Add(allotmentRequest);
            }

            try
            {
                // The response is kept in a field and examined only after `finally`. Because
                // cancellation is swallowed, a cancelled call still reaches the alert below.
                this._allotmentsSendResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollAllotmentsExcelBatch(allotmentRequests, token);
            }
            catch (OperationCanceledException)
            {
                //No need to handle this exception as this exception is expected.
            }
            finally
            {
                RemoveIsBusy();
            }

            // Success here depends only on a non-null response; its contents are not inspected,
            // unlike the portage and payslip checks, which also require at least one element.
            if (this._allotmentsSendResponse != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Allotment excel sending process request initialized successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Allotment excel sending process request initialized failed.");
            }
        }

        private bool CanSendAllotments()
        {
            // True only when at least one crew is selected and no selected crew has
            // IsVesselOnboard equal to true; a null IsVesselOnboard counts as not on board because
            // the comparison is with true.
            return this.OffsignerCrewList != null && this.OffsignerCrewList.SelectedItemCount > 0 && this.OffsignerCrewList.SelectedItems != null
                && !this.OffsignerCrewList.SelectedItems.Any(x => x.IsVesselOnboard == true);
        }

        private void DownloadPortageBill()
        {
            // The flag is stored in `_sendToMaster` and also passed directly, so PortageProcess
            // itself works from its argument.
            _sendToMaster = false;
            PortageProcess(_sendToMaster);
        }

        private void SendPortageToMaster()
        {
            _sendToMaster = true;
            PortageProcess(_sendToMaster);
        }

        /// <summary>
        /// Async void, so DownloadPortageBill and SendPortageToMaster return at the first await and
        /// cannot observe completion or errors. `sendToMaster` selects both the service mode and
        /// the wording of the alert.
        /// </summary>
        private async void PortageProcess(bool sendToMaster)
        {
            List<PayrollPeriodRequest> payrollExcelRequest = new List<PayrollPeriodRequest>();
            if (this.OffsignerCrewList != null && this.OffsignerCrewList.SelectedItems != null && this.OffsignerCrewList.SelectedItems.Any())
            {
                // Groups the selection by PayId so each pay gets one request. For example,
                // selected rows (P1, T1), (P1, T2), (P2, T3) become P1 with [T1, T2] and P2 with
                // [T3].
                IEnumerable<IGrouping<string, OffSignerCrewDetailResponseViewModel>> groupByPayIdList = this.OffsignerCrewList.SelectedItems.GroupBy(x => x.PayId);
                foreach (var request in groupByPayIdList)
                {
                    payrollExcelRequest.Add(new PayrollPeriodRequest()
                    {
                        PayId = request.Key,
                        PPC_IdList = new List<string>(this.OffsignerCrewList.SelectedItems.Where(x => x.PayId == request.Key).Select(y => y.PeriodTransactionHeaderId).ToList())
                    });
                }
            }
            // With no selection the request list stays empty, and the service is still called with
            // it.
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                this._portageSendResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollPortageExcelBatch(payrollExcelRequest, sendToMaster, token);
            }
            catch (OperationCanceledException)
            {
                //No need to handle this exception as this exception is expected.
            }
            finally
            {
                RemoveIsBusy();
            }

            // Success needs a non-null, non-empty response; the message then differs only by
            // whether the bill was sent to the master or just generated.
            if (this._portageSendResponse != null && this._portageSendResponse.Any())
            {
                if (sendToMaster)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Portage sending process request initialized successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Portage generate process request initialized successfully.");
                }
            }
            else
            {
                if (sendToMaster)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Portage sending process request initialized failed.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Portage generate process request initialized failed.");
                }
            }
        }

        private void RefreshData()
        {
            // Only a Vessel selection gives an identifier, as OnMenuSelectionChanged passes it, so
            // the side list reselects that vessel; every other case, including no selection,
            // writes null under "FleetId".
            var fleetId = (_selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Vessel) ? _selectedMenu.Identifier : null;
            _inputParameters["FleetId"] = fleetId;

            //refresh command search
            if (_inputParameters != null)
            {
                // Refresh receives the whole parameter dictionary, including the FleetId entry
                // just written.
                this.Refresh(_inputParameters);
            }
        }

        private void PrintData()
        {

        }

        /// <summary>
        /// Does nothing for a null or empty id. The token comes from CreateCurrentCancelationToken,
        /// called right after ReleaseCurrentCancelationToken, rather than from
        /// GetCurrentCancellationToken as in the batch methods.
        /// </summary>
        private async void GetVesselDetails(string vesId)
        {
            if (!string.IsNullOrEmpty(vesId))
            {
                VesselPreview vesselDetail = null;

                ReleaseCurrentCancelationToken();

                CancellationToken cancelToken = CreateCurrentCancelationToken();
                AddIsBusy();

                try
                {
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(vesId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    //No need to handle this exception as this exception is expected.
                }
                finally
                {
                    RemoveIsBusy();
                }

                // VesselDetail is replaced only when a preview came back, so a cancelled or empty
                // load leaves the previous preview in place.
                if (vesselDetail != null)
                {
                    VesselDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Downloads the document identified by `identifier`, using a fixed EtxId and the caller's
        /// token. Only in single-file mode is the file opened and an alert shown; with
        /// `isMultipleFiles` true the returned path is not used here.
        /// </summary>
        private async Task DownloadPayslipForPeirod(string identifier, bool isMultipleFiles, CancellationToken cancelToken)
        {
            //get file from id   
            string path = null;
            DownloadDocumentRequest request = new DownloadDocumentRequest();
            request.EttId = identifier;
            request.EtxId = "GLAS00000119";
            AddIsBusy();
            ProgressIndicator progress = new ProgressIndicator();
            try
            {
                path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, null, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //No need to handle this exception as this exception is expected.
            }
            finally
            {
                RemoveIsBusy();
            }
            if (!isMultipleFiles)
            {
                if (!string.IsNullOrWhiteSpace(path))
                {
                    // Process.Start with a file path opens the downloaded file in the application
                    // the system associates with its type.
                    System.Diagnostics.Process.Start(path);
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Payslip downloaded successfully.");
                }
            }
        }

        private void AddCrewAdjustment()
        {
            // Works on SelectedItem only, so only one crew is passed to the dialog even when
            // several rows are selected.
            if (this.OffsignerCrewList != null && this.OffsignerCrewList.SelectedItem != null)
            {
                OffSignerCrewDetailResponseViewModel selectedCrew = this.OffsignerCrewList.SelectedItem;
                Dictionary<string, object> keyValues = new Dictionary<string, object>();

                keyValues.Add("ClientId", selectedCrew.ClientId);
                keyValues.Add("PayId", selectedCrew.PayId);
                if (!string.IsNullOrWhiteSpace(selectedCrew.CrewStatus))
                {
                    // The stored status text is mapped by EnumsHelper to a PayrollStatus member
                    // name and then parsed; Enum.Parse throws if the name returned is not a
                    // member. The Status key is added only for a non-blank status, so the dialog
                    // may receive no Status entry.
                    PayrollStatus? crewStatus = (PayrollStatus?)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), selectedCrew.CrewStatus));
                    keyValues.Add("Status", crewStatus);
                }
                keyValues.Add("Currency", selectedCrew.CurrencyId);
                // IsCrewOffsigner is always true here, which marks the dialog as opened from the
                // offsigner list.
                keyValues.Add("IsCrewOffsigner", true);
                keyValues.Add("VesselName", selectedCrew.VesselName);
                CrewEarningDeductionSummaryResponse crewetails = new CrewEarningDeductionSummaryResponse()
                {
                    CrewFirstName = selectedCrew.CrewForeName,
                    CrewLastName = selectedCrew.CrewSurname,
                    CrewMiddleName = selectedCrew.CrewMiddleName,
                    CrewId = selectedCrew.CrewId,
                    SetId = selectedCrew.SetId,
                    RankDescription = selectedCrew.RankDescription,
                    DepartmentName = selectedCrew.Department,
                    CrewStatus = selectedCrew.CrewStatus,
                    NatId = selectedCrew.NatId,
                    PPCId = selectedCrew.PeriodTransactionHeaderId
                };
                // The crew summary is wrapped in a CrewTransactionContracViewModel bound to this
                // NavigationContext, whereas CrewAllotmentSummary passes the raw response.
                keyValues.Add("CrewDetail", new CrewTransactionContracViewModel(crewetails, NavigationContext));
                VMService.ModuleNavigationService.GrossPayroll.AddCrewAdjustmentDialog(NavigationContext, keyValues);
            }
        }
        private void CrewAllotmentSummary()
        {
            if (this.OffsignerCrewList != null && this.OffsignerCrewList.SelectedItem != null)
            {
                OffSignerCrewDetailResponseViewModel selectedCrew = this.OffsignerCrewList.SelectedItem;
                string payperiod = null;
                // The period text is built only when both dates are set: each is formatted as a
                // short date in the current culture and joined with " - ". Otherwise
                // PayRollPeriodDate is passed as null.
                if (StartDate.HasValue && EndDate.HasValue)
                {
                    payperiod = StartDate.Value.ToShortDateString() + " - " + EndDate.Value.ToShortDateString();
                }
                Dictionary<string, object> keyValues = new Dictionary<string, object>
                {
                    { "PayRollPeriodDate", payperiod },
                    { "VesselName", selectedCrew.VesselName },
                    { "Currency", selectedCrew.CurrencyId }
                };
                // Unlike the adjustment dialog, this summary omits CrewStatus and NatId.
                CrewEarningDeductionSummaryResponse crewetails = new CrewEarningDeductionSummaryResponse()
                {
                    CrewFirstName = selectedCrew.CrewForeName,
                    CrewLastName = selectedCrew.CrewSurname,
                    CrewMiddleName = selectedCrew.CrewMiddleName,
                    CrewId = selectedCrew.CrewId,
                    SetId = selectedCrew.SetId,
                    RankDescription = selectedCrew.RankDescription,
                    DepartmentName = selectedCrew.Department,
                    PPCId = selectedCrew.PeriodTransactionHeaderId
                };
                keyValues.Add("CrewDetail", crewetails);
                VMService.ModuleNavigationService.GrossPayroll.NavigateCrewAllotmentDetailsView(NavigationContext, keyValues);

            }
        }

        private void RegeneratePayrollPreview()
        {
            this.GeneratePaySlipPreview(true);
        }

        private async void RegenerateCrewPayslip()
        {
            List<PayrollPayslipRequest> request = new List<PayrollPayslipRequest>();
            // Grouping works as in PortageProcess, but each period transaction header is wrapped
            // in a Lookup and the stage is NotGeneratePayslip. This method reads SelectedItems
            // without the null checks used elsewhere.
            IEnumerable<IGrouping<string, OffSignerCrewDetailResponseViewModel>> payslipRequestGroupByPayId = this.OffsignerCrewList.SelectedItems.GroupBy(x => x.PayId);
            if (payslipRequestGroupByPayId != null && payslipRequestGroupByPayId.Any())
            {
                foreach (var payslipRequest in payslipRequestGroupByPayId)
                {
                    request.Add(new PayrollPayslipRequest()
                    {
                        PayId = payslipRequest.Key,
                        CrewDetails = new List<Lookup>(this.OffsignerCrewList.SelectedItems.Where(x => x.PayId == payslipRequest.Key).Select(y => new Lookup() { Identifier = y.PeriodTransactionHeaderId }).ToList()),
                        PayslipGenerationFlag = PayslipGenerationStage.NotGeneratePayslip
                    });
                }
            }
            // The service is called only when at least one group was built, so an empty selection
            // produces no alert.
            if (request.Any())
            {
                // The current token is released before GetCurrentCancellationToken is asked for
                // the token used by this call.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    _payslipResultResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePaySlip(request, token);
                }
                catch (OperationCanceledException)
                {
                    //No need to handle this exception as this exception is expected.
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Success needs a non-empty result; a cancelled call leaves
                // `_payslipResultResponse` as it was before this check.
                if (_payslipResultResponse != null && _payslipResultResponse.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Payslip regeneration started.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Payslip regeneration failed.");
                }
            }
        }

        private async void ViewCrewPayslipWithoutPassword()
        {
            // Builds a single request for the one selected crew with the GeneratePayslip9D stage.
            if ((this.OffsignerCrewList != null) && (this.OffsignerCrewList.Any()) && (this.OffsignerCrewList.SelectedItem != null))
            {
                List<PayrollPayslipRequest> request = new List<PayrollPayslipRequest>();
                request.Add(new PayrollPayslipRequest()
                {
                    PayId = this.OffsignerCrewList.SelectedItem.PayId,
                    CrewDetails = new List<Lookup>() { new Lookup() { Identifier = this.OffsignerCrewList.SelectedItem.PeriodTransactionHeaderId } },
                    PayslipGenerationFlag = PayslipGenerationStage.GeneratePayslip9D
                });

                if (request.Any())
                {
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = GetCurrentCancellationToken();
                    AddIsBusy();
                    try
                    {
                        _payslipResultResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePaySlip(request, token);
                    }
                    catch (OperationCanceledException)
                    {
                        //No need to handle this exception as this exception is expected.
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    if (_payslipResultResponse != null && _payslipResultResponse.Any())
                    {
                        // The message promises a later download; this method itself only reports
                        // whether the generation request returned results.
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Payslip will get downloaded soon.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Initiation of payslip download process failed.");
                    }
                }
            }
        }
        /// <summary>
        /// The previous-period check runs only for crew whose IsExtraCrew is exactly false; for
        /// true or null, previousPayperiod stays null and navigation follows at once.
        /// </summary>
        private async void EditSingleCrewOpeningBalance()
        {
            if (this.OffsignerCrewList != null && this.OffsignerCrewList.Any() && this.OffsignerCrewList.SelectedItem != null)
            {
                List<string> payIds = new List<string>() { this.OffsignerCrewList.SelectedItem.PayId };
                List<PreviousPayPeriodResponse> previousPayperiod = null;
                if (this.OffsignerCrewList.SelectedItem.IsExtraCrew != null && this.OffsignerCrewList.SelectedItem.IsExtraCrew == false)
                {
                    AddIsBusy();
                    try
                    {
                        // If this call is cancelled, previousPayperiod stays null and the else
                        // branch still navigates to the editor.
                        previousPayperiod = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    {
                        //No need to handle this exception as this exception is expected.
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                if (previousPayperiod != null && previousPayperiod.Any())
                {
                    foreach (PreviousPayPeriodResponse payPeriod in previousPayperiod)
                    {
                        // One error alert is raised per returned period, each naming its PayName,
                        // and no navigation happens in this branch.
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Cannot edit opening balance of crew(s) for pay period {0} as previous pay period is not closed.", payPeriod.PayName));
                    }
                }
                else
                {
                    // GetValueOrDefault turns an unset date into DateTime.MinValue.
                    // TransactionMonth reuses StartDate, so both fields carry the same value.
                    PayrollSummaryRequest request = new PayrollSummaryRequest()
                    {
                        FromDate = this.StartDate.GetValueOrDefault(),
                        ToDate = this.EndDate.GetValueOrDefault(),
                        PayId = this.OffsignerCrewList.SelectedItem.PayId,
                        VesselId = this.OffsignerCrewList.SelectedItem.VesId,
                        TransactionMonth = this.StartDate.GetValueOrDefault(),
                        StatusId = this.OffsignerCrewList.SelectedItem.CrewStatus,

                        ClientId = this.OffsignerCrewList.SelectedItem.ClientId
                    };

                    // The navigation parameter carries the summary request as SharedObject, plus
                    // the client, vessel name and period transaction header of the selected crew.
                    GrossPayrollNavParameter parameter = new GrossPayrollNavParameter();
                    parameter.SharedObject = request;
                    parameter.ClientSetupId = this.OffsignerCrewList.SelectedItem.ClientId;
                    parameter.VesselName = this.OffsignerCrewList.SelectedItem.VesselName;
                    parameter.PpcId = this.OffsignerCrewList.SelectedItem.PeriodTransactionHeaderId;
                    VMService.ModuleNavigationService.GrossPayroll.NavigateToEditCrewOpeningBalance(NavigationContext, parameter);
                }
            }
        }
    }
  }
