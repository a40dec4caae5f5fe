/*
 * Runs the multi-vessel payroll detail view's actions on the selected pay period. These actions
 * close or unlock the period, open crew summary screens, start payslip generation or download, and
 * launch payroll or offsigner imports. Server calls share one pattern: obtain a cancellation
 * token, raise the busy indicator with AddIsBusy, await a GrossPayrollServiceCoreAPI method,
 * swallow OperationCanceledException, lower the indicator in finally, then report through
 * DialogService.AlertOnUI. Every period action reads PayPeriodListSelectedItem, and the crew
 * summary and unlock messages also read _tempobj for client details. Payslip work goes through
 * CreatePayslip, and imports go through ImportAsync with a prepared ImportPayrollTemplate.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.IO;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using Spire.Pdf.Bookmarks;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Closes the selected pay period in two awaited steps. It first asks the server which
        /// earlier periods are still open, and only if that list is null or empty does it submit a
        /// batch close request. Callers can await the returned Task, so the whole sequence finishes
        /// before they continue.
        /// </summary>
        private async Task ClosePayroll()
        {
            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
            {
                // The previous token is released before a new one is created, so this action gets
                // a fresh token. The close call below uses the local token, while the check call
                // reads the current one through GetCurrentCancellationToken.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                // The check API takes a list, so the single selected PayId is wrapped in a
                // one-element list.
                var payIds = new List<string> { PayPeriodListSelectedItem.PayId };
                List<PreviousPayPeriodResponse> previousPayperiod = null;
                try
                {
                    previousPayperiod = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The busy indicator is lowered before the result is inspected, so it never
                    // stays raised while an alert is on screen.
                    RemoveIsBusy();
                }
                // One error alert is raised per returned period. For example, two still-open
                // earlier periods produce two alerts, each naming that period's PayName, and no
                // close request is sent.
                if (previousPayperiod != null && previousPayperiod.Any())
                {
                    foreach(var  payPeriod in previousPayperiod)
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Cannot close pay period {0} as previous pay period is not closed.", payPeriod.PayName));
                }
                else
                {
                    // The field is cleared first so that the check below only sees the response
                    // from this call. A cancelled call then leaves it null and is reported as a
                    // failure rather than reusing an earlier response.
                    _closePayrollResponse = null;
                    // The batch endpoint takes a list of requests, so a single
                    // PayrollPeriodRequest carrying the selected PayId is wrapped in a list.
                    var closeRequest = new List<PayrollPeriodRequest> { new PayrollPeriodRequest { PayId = PayPeriodListSelectedItem.PayId } };
                    if (closeRequest != null && closeRequest.Any())
                    {
                        AddIsBusy();
                        try
                        {
                            _closePayrollResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.ClosePayrollPeriodsBatch_MV(closeRequest, false, token);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                        // Only the first response row is examined. A non-blank LongDescription is
                        // shown verbatim as an error, while a blank one means the close request
                        // was accepted. A null or empty response, including one left null by
                        // cancellation, reports that initialization failed.
                        if (_closePayrollResponse != null && _closePayrollResponse.Any())
                        {
                            if (!string.IsNullOrWhiteSpace(_closePayrollResponse.FirstOrDefault().LongDescription))
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, _closePayrollResponse.FirstOrDefault().LongDescription);
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Info, "Payroll close process request initialized successfully.");
                            }
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Payroll close process request initialization failed.");
                        }
                    }
                }
                
            }
        }

        /// <summary>
        /// Unlocks the selected pay period for the current client and then reloads the view.
        /// Because the method is async void, callers cannot await it or observe its completion.
        /// </summary>
        private async void UnlockCurrentPeriod()
        {
            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                List<UnlockPayPeriodsProjectionRow> unlockedPayroll = null;
                // The unlock API takes Lookup objects, so the selected PayId is carried in the
                // Identifier property.
                var requestedPayIds = new List<Lookup> { new Lookup() { Identifier = PayPeriodListSelectedItem.PayId } };
                if (requestedPayIds != null && requestedPayIds.Any())
                {
                    AddIsBusy();
                    try
                    {
                        unlockedPayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.UnlockPayrollPeriods(requestedPayIds, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // Rows from the server are only inspected when _tempobj is set, because the
                    // messages include its ClientName. Each row whose ErrorType has the value 1
                    // raises its own error alert, while rows with any other ErrorType raise
                    // nothing.
                    if (unlockedPayroll != null && unlockedPayroll.Any() && _tempobj != null)
                    {
                        unlockedPayroll.ForEach(payroll =>
                        {
                            if (payroll.ErrorType != null && payroll.ErrorType.Value == 1)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Pay period '{0}' unlocking failed for client '{1}' as '{2}'.", PayPeriodListSelectedItem.PayName, _tempobj.ClientName, "Portage not submitted"));
                            }
                        });
                    }
                    else
                    {
                        // When no rows come back, the unlock is reported as successful, but only
                        // if _tempobj is available to name the client. If _tempobj is null, no
                        // message is shown at all.
                        if( _tempobj!= null)
                        VMService.DialogService.AlertOnUI(MessageType.Info, string.Format("Pay period '{0}' unlocked for client '{1}' successfully.", PayPeriodListSelectedItem.PayName, _tempobj.ClientName));
                    }
                    // The data is reloaded whatever the outcome, so the grids reflect the period's
                    // state on the server after the call.
                    SearchData();
                }
            }
        }

        /// <summary>
        /// Opens a crew summary screen for the selected crew row. The branches are tried in order,
        /// and the first two require the selected crew's CrewId to appear in more than one row of
        /// its grid. For example, a CrewId found in 3 earnings/deductions rows gives Count 3 &gt; 1
        /// and leads to the multi-service view. The later branches accept any selected row, so they
        /// must stay after the duplicate checks or the multi-service view would never be reached.
        /// </summary>
        private void ViewCrewSummary()
        {
            if(!IsExtraCrewGridVisible)
            {
                if (!IsCrewOnBoardDetailsViewVisible && PayPeriodListSelectedItem != null && EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null && EarningDeductionList.Count(x=>x.CrewId == EarningDeductionList.SelectedItem.CrewId ) > 1)
                {
                    // The earnings/deductions row is copied field by field into a
                    // PayrollCrewSummaryResponse, because the summary view expects that shape
                    // rather than the grid row.
                    var earningDeductionSelectedItem = GetEarningDeductionListSelectedItem();
                    var parameters = new Dictionary<string, object>
                {
                    {"PayRollPeriodDate", PayPeriodListSelectedItem.Entity },
                    {"CrewDetail", new PayrollCrewSummaryResponse
                    {
                        CrewId = earningDeductionSelectedItem.CrewId,
                        VesselId = earningDeductionSelectedItem.VesselId,
                        RankDescription = earningDeductionSelectedItem.RankDescription,
                        DepartmentShortCode = earningDeductionSelectedItem.DepartmentShortCode,
                        DepartmentName = earningDeductionSelectedItem.DepartmentName,
                        FirstName = earningDeductionSelectedItem.CrewFirstName,
                        LastName = earningDeductionSelectedItem.CrewLastName,
                        MiddleName = earningDeductionSelectedItem.CrewMiddleName,
                        SetId = earningDeductionSelectedItem.SetId,
                        PpcId = earningDeductionSelectedItem.PPCId,
                        IsLeaver = earningDeductionSelectedItem.IsLeaver,
                        PaymentStatusId = earningDeductionSelectedItem.CrewStatus,
                        CrewPCN = earningDeductionSelectedItem.CrewPCN,
                        FDS = earningDeductionSelectedItem.FDS,
                        LDS = earningDeductionSelectedItem.LDS,
                        PPHId = earningDeductionSelectedItem.PPHId,
                        ContractId = earningDeductionSelectedItem.ContractId
                    }
                    },
                    {"ClientDetail", _tempobj.Entity},
                    {"IsDirectEmploymentClient",false },
                };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateMultiServiceCrewSummaryView_MV(parameters);
                }
                else if (PayPeriodListSelectedItem != null && _tempobj != null && IsCrewOnBoardDetailsViewVisible && CrewViewModel != null && CrewViewModel.CrewGridList != null && CrewViewModel.GetCrewGridListSelectedItem() != null && CrewViewModel.CrewGridList.Count(x=>x.CrewId == CrewViewModel.GetCrewGridListSelectedItem().CrewId) > 1)
                {
                    // The crew-on-board grid row already wraps a suitable entity, so its Entity is
                    // passed directly as CrewDetail.
                    var parameters = new Dictionary<string, object>
                {
                    {"PayRollPeriodDate", PayPeriodListSelectedItem.Entity },
                    {"CrewDetail", CrewViewModel.GetCrewGridListSelectedItem().Entity },
                    {"ClientDetail", _tempobj.Entity},
                    {"IsDirectEmploymentClient",false },
                };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateMultiServiceCrewSummaryView_MV(parameters);
                }
                else if (PayPeriodListSelectedItem != null && _tempobj != null && IsCrewOnBoardDetailsViewVisible && CrewViewModel != null && CrewViewModel.CrewGridList != null && CrewViewModel.GetCrewGridListSelectedItem() != null)
                {
                    // The single-row summary view also receives IsCrewOffsigner and
                    // IsDirectlyEmployedRecord, both false. The multi-service branches do not pass
                    // these flags.
                    var parameters = new Dictionary<string, object>
                {
                    {"PayRollPeriodDate", PayPeriodListSelectedItem.Entity },
                    {"CrewDetail", CrewViewModel.GetCrewGridListSelectedItem().Entity },
                    {"ClientDetail", _tempobj.Entity},
                    { "IsCrewOffsigner", false },
                    { "IsDirectlyEmployedRecord", false },
                    { "IsDirectEmploymentClient",false },
                };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateCrewSummaryView_MV(parameters);
                }
                else if (PayPeriodListSelectedItem != null && _tempobj != null && !IsCrewOnBoardDetailsViewVisible && EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null)
                {
                    // This branch mirrors the first one but also copies VesselName, and it goes to
                    // the standard single-row summary view.
                    var earningDeductionSelectedItem = GetEarningDeductionListSelectedItem();
                    var parameters = new Dictionary<string, object>
                {
                    {"PayRollPeriodDate", PayPeriodListSelectedItem.Entity },
                    {"CrewDetail", new PayrollCrewSummaryResponse
                    {
                        CrewId = earningDeductionSelectedItem.CrewId,
                        VesselId = earningDeductionSelectedItem.VesselId,
                        VesselName = earningDeductionSelectedItem.VesselName,
                        RankDescription = earningDeductionSelectedItem.RankDescription,
                        DepartmentShortCode = earningDeductionSelectedItem.DepartmentShortCode,
                        DepartmentName = earningDeductionSelectedItem.DepartmentName,
                        FirstName = earningDeductionSelectedItem.CrewFirstName,
                        LastName = earningDeductionSelectedItem.CrewLastName,
                        MiddleName = earningDeductionSelectedItem.CrewMiddleName,
                        SetId = earningDeductionSelectedItem.SetId,
                        PpcId = earningDeductionSelectedItem.PPCId,
                        IsLeaver = earningDeductionSelectedItem.IsLeaver,
                        PaymentStatusId = earningDeductionSelectedItem.CrewStatus,
                        CrewPCN = earningDeductionSelectedItem.CrewPCN,
                        FDS = earningDeductionSelectedItem.FDS,
                        LDS = earningDeductionSelectedItem.LDS,
                        PPHId = earningDeductionSelectedItem.PPHId,
                        ContractId = earningDeductionSelectedItem.ContractId
                    }
                    },
                    {"ClientDetail", _tempobj.Entity},
                    { "IsCrewOffsigner", false },
                    { "IsDirectlyEmployedRecord", false },
                    { "IsDirectEmploymentClient",false },
                };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateCrewSummaryView_MV(parameters);
                }
            }
            else
            {
                // With the extra crew grid shown, a summary is only opened when the crew-on-board
                // view is hidden. Unlike the other branches, each parameter here is wrapped in a
                // view-model built with NavigationContext, and PecId is passed separately.
                if(!IsCrewOnBoardDetailsViewVisible)
                {

                    var selectedItem = ExtraCrewTransactionSummaryResponseList.SelectedItem;
                    var parameters = new Dictionary<string, object>
                    {
                    {"PayRollPeriodDate", new PayrollPeriodHeaderViewModel(PayPeriodListSelectedItem.Entity,NavigationContext) },
                    {"CrewDetail", new PayrollCrewSummaryResponseViewModel(new PayrollCrewSummaryResponse
                    {
                        CrewId=selectedItem.CrewId,
                        FirstName=selectedItem.CrewFirstName,
                        LastName=selectedItem.CrewLastName,
                        MiddleName=selectedItem.CrewMiddleName,
                        PaymentStatusId=selectedItem.CrewStatus,
                        CrewPCN = selectedItem.CrewPCN,
                        PPHId=selectedItem.PPHId,
                        RankDescription=selectedItem.RankDescription,
                        DepartmentName=selectedItem.DepartmentName

                    } ,NavigationContext)},
                    {"PecId",selectedItem.PECId },
                    {"ClientDetail", new ClientSetUpResponseViewModel(_tempobj.Entity,NavigationContext)},
                };
                    // The parameters are built before this check, but navigation only happens when
                    // an extra crew row counted before processing is selected.
                    if (GetExtraCrewBeforeProcessSelectedItem() != null)
                    {
                        VMService.ModuleNavigationService.GrossPayroll.NavigateExtraCrewSummaryView_MV(parameters);

                    }
                }
            }
           
        }

        /// <summary>
        /// Gates the crew summary command on the same selection test used elsewhere through
        /// CheckCrewSelected.
        /// </summary>
        private bool CanViewCrewSummary()
        {
            return CheckCrewSelected();
        }

        /// <summary>
        /// Starts payslip generation for the whole selected period. It only runs when the period
        /// status matches the key value of Transferred or ClosedMultiVessel, as returned by
        /// EnumsHelper.GetKeyValue. A null crewId means no crew filter is sent.
        /// </summary>
        private async void GeneratePaySlipByPayId()
        {
            if (PayPeriodListSelectedItem != null && (PayPeriodListSelectedItem.PalIdStatus == EnumsHelper.GetKeyValue(PayrollStatus.Transferred) || PayPeriodListSelectedItem.PalIdStatus == EnumsHelper.GetKeyValue(PayrollStatus.ClosedMultiVessel)))
            {
                await CreatePayslip(PayPeriodListSelectedItem.PayId, null, PayslipGenerationStage.New);
            }
        }

        /// <summary>
        /// Sends one payslip request for a period, optionally limited to one crew member, and tells
        /// the user whether the server accepted it. The stage flag selects both the server-side
        /// action and the wording of the message.
        /// </summary>
        private async Task CreatePayslip(string payId, string crewId, PayslipGenerationStage payslipGenerationFlag)
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            List<string> crewIds = null;
            // A blank crewId leaves crewIds null. Any other value becomes a one-element list, so
            // callers can target a single crew member without building a list themselves.
            if (!string.IsNullOrWhiteSpace(crewId))
            {
                crewIds = new List<string>();
                crewIds.Add(crewId);
            }
            AddIsBusy();
            try
            {
                // The result is kept in _payslipResultResponse, and only whether it holds any rows
                // decides success below.
                _payslipResultResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePaySlip_MV(new GenerateMultiVesselPaySlipRequest { PayId = payId, CrewIds = crewIds, PayslipGenerationFlag = payslipGenerationFlag }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A non-empty response counts as success, while null or empty counts as failure. Both
            // helpers pick their wording from the same stage flag.
            if (_payslipResultResponse != null && _payslipResultResponse.Any())
            {
                GeneratePayslipSuccessfullMessage(payslipGenerationFlag);
            }
            else
            {
                GeneratePayslipFailureMessage(payslipGenerationFlag);
            }
        }

        /// <summary>
        /// New, the regeneration stages (ReRun and Regenerate) and the download stages (Download
        /// and DownloadXml) each share one success message. Any other stage value falls through the
        /// switch without an alert.
        /// </summary>
        private void GeneratePayslipSuccessfullMessage(PayslipGenerationStage payslipGenerationFlag)
        {
            switch (payslipGenerationFlag)
            {
                case PayslipGenerationStage.New:
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Payslip generation started.");
                    break;
                case PayslipGenerationStage.ReRun:
                case PayslipGenerationStage.Regenerate:
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Payslip regeneration started.");
                    break;
                case PayslipGenerationStage.Download:
                case PayslipGenerationStage.DownloadXml:
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Payslip will get downloaded soon.");
                    break;
            }
        }

        /// <summary>
        /// Uses the same grouping of stages as the success helper, with error alerts. A stage not
        /// listed here shows no failure message.
        /// </summary>
        private void GeneratePayslipFailureMessage(PayslipGenerationStage payslipGenerationFlag)
        {
            switch (payslipGenerationFlag)
            {
                case PayslipGenerationStage.New:
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Initiation of payslip generation process failed.");
                    break;
                case PayslipGenerationStage.ReRun:
                case PayslipGenerationStage.Regenerate:
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Initiation of payslip regeneration process failed.");
                    break;
                case PayslipGenerationStage.Download:
                case PayslipGenerationStage.DownloadXml:
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Initiation of payslip download process failed.");
                    break;
            }
        }

        /// <summary>
        /// Allows import only when the tracker list is loaded and no tracker step is Complete while
        /// its period status is other than Open. For example, a Complete step on an Open period
        /// still allows import, but a Complete step on a Transferred period blocks it. A null list
        /// also blocks it.
        /// </summary>
        private bool CanImport()
        {

            return PayrollProcessTrackerList != null
                && !PayrollProcessTrackerList.Any(x => x.TrackerStatus == CustomTrackerStatus.Complete && x.PalIdStatus != EnumsHelper.GetKeyValue(PayrollStatus.Open));
        }

        /// <summary>
        /// Starts a payroll import for the selected period, checking first whether the initial
        /// balances were submitted. When _isInitialRolloverAlreadyImported is already set, that
        /// check is skipped and the import starts at once.
        /// </summary>
        private async void Import()
        {
            var importFile = new ImportPayrollTemplate();
            if (PayPeriodListSelectedItem != null)
            {
                if (!_isInitialRolloverAlreadyImported)
                {
                    AddIsBusy();
                    var token = GetCurrentCancellationToken();
                    try
                    {
                        // A true result means the initial balances have not been submitted, so the
                        // user must confirm before the import goes ahead.
                        var initialFileNotImported = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckInitialBalancesNotSubmittedByMaster(PayPeriodListSelectedItem.PayId, token);
                        if (initialFileNotImported)
                        {
                            var dialogParameters = new DialogParameters()
                            {
                                OkButtonContent = "Yes",
                                CancelButtonContent = "No",
                                Content = "The initial balances excel yet not uploaded for the current period. Are you sure there is no initial balances to import against action 'Initial Balance File Import'?",
                                Closed = async (response) =>
                                {
                                    // Only an explicit Yes proceeds. The template is then flagged
                                    // so the import also records the initial balances as handled.
                                    // No, or a dismissal without a value, stops without importing.
                                    if (response.HasValue && response.Value)
                                    {
                                        importFile.MarkInitialBalancesImported = true;
                                        var result = ImportAsync(importFile);
                                    }
                                    else
                                    {
                                        RemoveIsBusy();
                                        return;
                                    }
                                }
                            };
                            VMService.DialogService.Confirm(dialogParameters);
                        }
                        else
                        {
                            var result = ImportAsync(importFile);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                else
                {
                    var result = ImportAsync(importFile);
                }
            }
        }

        /// <summary>
        /// Starts an offsigner import without checking the period selection or initial balances.
        /// The template is flagged with IsOffSigner so ImportAsync treats it differently from a
        /// normal payroll import.
        /// </summary>
        private void ImportOffsigners()
        {
            var importFile = new ImportPayrollTemplate();
            importFile.IsOffSigner = true;
            var result = ImportAsync(importFile);
        }
    }
}
