/*
 * Drives the command actions of a multi-vessel payroll screen: editing crew input, viewing
 * transactions, single and bulk adjustments, approving and processing, re-running, and opening
 * summaries. Two flags select which grid's selection is used. IsCrewOnBoardDetailsViewVisible
 * picks the crew grid over the earning/deduction list, and IsExtraCrewGridVisible picks the
 * extra-crew lists. The Can* predicates gate the commands, and each action packs the current
 * selection into a dictionary or parameter object for the GrossPayroll navigation service.
 * Approval is a chain: the initial-balance check, then the onboard-transaction check, then the
 * contract check, then the non-approved-crew step. Confirmation dialogs carry the chain on from
 * their Closed callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.Resource;

namespace  EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// The extra-crew route sends a string-keyed dictionary to the extra-crew editor. The other
        /// route sends a GrossPayrollNavParameter to the regular crew editor.
        /// </summary>
        private void EditSingleCrewInput()
        {
            if (IsExtraCrewGridVisible)
            {
                var navParam = new Dictionary<string, object>();
                navParam.Add("ClientId", _clientId);

                if (IsCrewOnBoardDetailsViewVisible)
                {
                    // The PecId key is always added, with a null value when nothing is selected.
                    // It comes from the after-process list in the on-board view and from the
                    // before-process list otherwise.
                    navParam.Add("PecId", GetExtraCrewAfterProcessSelectedItem() != null ? CrewViewModel.ExtraCrewPayrollSummaryResponseList.SelectedItem.PecId : null);
                }
                else
                {
                    navParam.Add("PecId", GetExtraCrewBeforeProcessSelectedItem() != null ? ExtraCrewTransactionSummaryResponseList.SelectedItem.PECId : null);
                }
                // The four period keys are only present when a period is selected, so the
                // receiving view must cope with them being absent.
                if (PayPeriodListSelectedItem != null)
                {
                    navParam.Add("PayRollPeriodDate", PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayDays : 0);
                    navParam.Add("PayPeriodId", PayPeriodListSelectedItem.PayId);
                    navParam.Add("PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate);
                    navParam.Add("PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate);
                }
                this.VMService.ModuleNavigationService.GrossPayroll.NavigateToEditExtraCrewInput_MV(this.NavigationContext, navParam);
            }
            else
            {
                // The request stays null unless a period is selected and _tempobj carries an
                // entity, in which case SharedObject is null.
                PayrollSummaryRequest request = null;
                if (PayPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null)
                {
                    request = new PayrollSummaryRequest
                    {
                        FromDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                        ToDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                        PayId = PayPeriodListSelectedItem.PayId,
                        VesselId = _tempobj.Entity.VesselIdentifier,
                        TransactionMonth = PayPeriodListSelectedItem.PayPeriodStartDate,
                        StatusId = PayPeriodListSelectedItem.PalIdStatus,
                        ClientId = _tempobj.Entity.ClientIdentifier,
                        IsDirectEmploymentClient = false
                    };
                }

                // PpcId comes from the crew grid in the on-board view and from the
                // earning/deduction selection otherwise. PayDays falls back to 0 when no period is
                // selected.
                GrossPayrollNavParameter gpParam = new GrossPayrollNavParameter
                {
                    SharedObject = request,
                    ClientSetupId = _clientId,
                    VesselName = _tempobj.VesselName,
                    PpcId = IsCrewOnBoardDetailsViewVisible ? CrewViewModel.GetCrewGridListSelectedItem().PpcId : GetEarningDeductionListSelectedItem().PPCId,
                    PayDays = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayDays : 0
                };
                this.VMService.ModuleNavigationService.GrossPayroll.NavigateEditCrewInput_MV(this.NavigationContext, gpParam);
            }
        }

        /// <summary>
        /// Returns null if CrewViewModel, its after-process list or that list's selection is
        /// missing, so callers need only one null check.
        /// </summary>
        private PayrollExtraCrewSummaryResponseViewModel GetExtraCrewAfterProcessSelectedItem()
        {
            return (CrewViewModel != null && CrewViewModel.ExtraCrewPayrollSummaryResponseList != null && CrewViewModel.ExtraCrewPayrollSummaryResponseList.SelectedItem != null) ? CrewViewModel.ExtraCrewPayrollSummaryResponseList.SelectedItem : null;
        }

        /// <summary>
        /// Returns null for a missing before-process list or selection; callers test the result
        /// before reading the list's SelectedItem directly.
        /// </summary>
        private ExtraCrewTransactionSummaryResponseViewModelWrapper GetExtraCrewBeforeProcessSelectedItem()
        {
            return (ExtraCrewTransactionSummaryResponseList != null && ExtraCrewTransactionSummaryResponseList.SelectedItem != null) ? ExtraCrewTransactionSummaryResponseList.SelectedItem : null;
        }

        private void ViewCrewTransaction()
        {
            // Acts only in the before-process earning/deduction view with a row selected; in any
            // other state the command does nothing.
            if (!IsCrewOnBoardDetailsViewVisible && EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null)
            {
                var navParam = new Dictionary<string, object>();
                navParam.Add("VesselId", _tempobj.VesselIdentifier);
                // Passes new view models built from the selected entities and the navigation
                // context, not the selected view model instances themselves.
                navParam.Add("PayPeriodListSelectedItem", new PayrollPeriodHeaderViewModel(PayPeriodListSelectedItem.Entity, NavigationContext));
                navParam.Add("CrewDetail", new CrewTransactionContracViewModel(GetEarningDeductionListSelectedItem().Entity, NavigationContext));
                // True when the crew's status key equals the key value of PayrollStatus.OPEN.
                navParam.Add("IsOpenPayroll", GetEarningDeductionListSelectedItem().Entity.CrewStatus == EnumsHelper.GetKeyValue(PayrollStatus.OPEN));
                navParam.Add("VesselName", _tempobj.VesselName);
                this.VMService.ModuleNavigationService.GrossPayroll.CrewTransactionDetails(this.NavigationContext, navParam);
            }
        }

        // Add Adjustment
        private bool CanAddAdjustment()
        {
            // The period status in _status decides which selection is checked. OPEN and REJECTED
            // check the before-process lists, and PENDINGAPPROVAL and APPROVED check the
            // after-process lists. The selected crew's own status must then pass
            // CheckCrewStatusForAddAdjustment. For example, with _status APPROVED, the extra-crew
            // grid hidden and the selected crew's PaymentStatusId mapping to PROCESSED, the result
            // is true. A null _status or any other period status gives false.
            var IsAllowed = false;

            if (_status.HasValue)
            {
                switch (_status.Value)
                {
                    case PayrollStatus.OPEN:
                    case PayrollStatus.REJECTED:
                        IsAllowed = IsExtraCrewGridVisible ? ExtraCrewBeforeProcessAddAdjustmentStatusCheck() : EarningDeductionListStatusCheck();
                        break;

                    case PayrollStatus.PENDINGAPPROVAL:
                    case PayrollStatus.APPROVED:
                        IsAllowed = IsExtraCrewGridVisible ? ExtraCrewAfterProcessAddAdjustmentStatusCheck() : CrewGridListStatusCheck();
                        break;

                    default:
                        IsAllowed = false;
                        break;
                }
            }
            return IsAllowed;
        }

        private bool EarningDeductionListStatusCheck()
        {
            var IsAllowed = false;
            // A failed selection check or a blank CrewStatus leaves the result false.
            if (EarningDeductionListSelectedItemExcludeCheck())
            {
                if (!string.IsNullOrWhiteSpace(GetEarningDeductionListSelectedItem().CrewStatus))
                {
                    // The stored status is a key value. GetEnumItemFromKeyValue turns it into an
                    // enum member name, and Enum.Parse converts that name. Enum.Parse throws if
                    // the name is not a PayrollStatus member, so an unknown key raises an
                    // exception instead of returning false.
                    var enumPayrollStatus = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), GetEarningDeductionListSelectedItem().CrewStatus));

                    IsAllowed = CheckCrewStatusForAddAdjustment(enumPayrollStatus);
                }
            }
            return IsAllowed;
        }

        private bool ExtraCrewBeforeProcessAddAdjustmentStatusCheck()
        {
            var IsAllowed = false;
            if (GetExtraCrewBeforeProcessSelectedItem() != null)
            {
                // Before processing, extra-crew rows carry their state in CrewStatus. The
                // after-process checks below read PaymentStatusId instead.
                if (!string.IsNullOrWhiteSpace(GetExtraCrewBeforeProcessSelectedItem().CrewStatus))
                {
                    var enumPayrollStatus = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), GetExtraCrewBeforeProcessSelectedItem().CrewStatus));
                    IsAllowed = CheckCrewStatusForAddAdjustment(enumPayrollStatus);
                }
            }
            return IsAllowed;
        }

        private bool CrewGridListStatusCheck()
        {
            var IsAllowed = false;
            if (CrewGridListSelectedItemExcludeCheck())
            {
                // Rows in the processed crew grid report their state through PaymentStatusId,
                // which is mapped to the enum the same way.
                if (!string.IsNullOrWhiteSpace(CrewViewModel.GetCrewGridListSelectedItem().PaymentStatusId))
                {
                    var enumPayrollStatus = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), CrewViewModel.GetCrewGridListSelectedItem().PaymentStatusId));
                    IsAllowed = CheckCrewStatusForAddAdjustment(enumPayrollStatus);
                }
            }
            return IsAllowed;
        }

        private bool ExtraCrewAfterProcessAddAdjustmentStatusCheck()
        {
            var IsAllowed = false;

            if (GetExtraCrewAfterProcessSelectedItem() != null)
            {
                // A blank PaymentStatusId on the selected after-process extra-crew row leaves the
                // result false.
                if (!string.IsNullOrWhiteSpace(GetExtraCrewAfterProcessSelectedItem().PaymentStatusId))
                {
                    var enumPayrollStatus = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), GetExtraCrewAfterProcessSelectedItem().PaymentStatusId));
                    IsAllowed = CheckCrewStatusForAddAdjustment(enumPayrollStatus);
                }
            }
            return IsAllowed;
        }

        private static bool CheckCrewStatusForAddAdjustment(PayrollStatus crewStatus)
        {
            bool IsAllowed = false;
            // Six crew statuses allow an adjustment. Any other value, such as PENDINGAPPROVAL,
            // returns false.
            switch (crewStatus)
            {
                case PayrollStatus.OPEN:
                case PayrollStatus.PROCESSED:
                case PayrollStatus.REJECTED:
                case PayrollStatus.APPROVED:
                case PayrollStatus.PAYPROCESSED:
                case PayrollStatus.ALLOTMENTPPROCESSED:
                    IsAllowed = true;
                    break;

                default:
                    IsAllowed = false;
                    break;
            }
            return IsAllowed;
        }

        private static bool CheckCrewStatusForEditOpeningBalance(PayrollStatus crewStatus)
        {
            bool IsAllowed = false;

            // Accepts exactly the same six statuses as CheckCrewStatusForAddAdjustment; editing
            // one switch does not change the other.
            switch (crewStatus)
            {
                case PayrollStatus.OPEN:
                case PayrollStatus.PROCESSED:
                case PayrollStatus.REJECTED:
                case PayrollStatus.APPROVED:
                case PayrollStatus.PAYPROCESSED:
                case PayrollStatus.ALLOTMENTPPROCESSED:
                    IsAllowed = true;
                    break;

                default:
                    IsAllowed = false;
                    break;
            }

            return IsAllowed;
        }

        private void AddCrewAdjustment()
        {
            // PayPeriodListSelectedItem must be non-null on entry because PayId is read here. The
            // four common keys are added before the view-specific branches.
            var navParam = new Dictionary<string, object>();
            navParam.Add("ClientId", _clientId);
            navParam.Add("PayId", PayPeriodListSelectedItem.PayId);
            navParam.Add("Status", _status);
            navParam.Add("Currency", VesselCurrency);
            if (IsCrewOnBoardDetailsViewVisible)
            {
                if (IsExtraCrewGridVisible)
                {
                    // With no after-process extra-crew selection, no dialog opens and the command
                    // ends silently.
                    if (GetExtraCrewAfterProcessSelectedItem() != null)
                    {
                        PayrollExtraCrewSummaryResponseViewModel objExtraCrewTxnSummary = GetExtraCrewAfterProcessSelectedItem();
                        // The selected after-process view model itself is passed as CrewDetail.
                        navParam.Add("CrewDetail", objExtraCrewTxnSummary);
                        this.VMService.ModuleNavigationService.GrossPayroll.AddExtraCrewAdjustmentDialog_MV(this.NavigationContext, navParam);
                    }
                }
                else
                {
                    // Payroll
                    navParam.Add("IsCrewOffsigner", false);
                    if (CrewGridListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null)
                    {
                        // The selected entity is wrapped in a new summary view model, and the
                        // screen's HasCrewListAccess is copied onto it for the dialog.
                        navParam.Add("CrewDetail", new PayrollCrewSummaryResponseViewModel(CrewViewModel.GetCrewGridListSelectedItem().Entity, NavigationContext)
                        {
                            HasCrewListAccess = HasCrewListAccess
                        });
                        this.VMService.ModuleNavigationService.GrossPayroll.AddCrewAdjustmentDialog_MV(this.NavigationContext, navParam);
                    }
                }
            }
            else
            {
                if (IsExtraCrewGridVisible)
                {
                    if (GetExtraCrewBeforeProcessSelectedItem() != null) // Extra Crew
                    {
                        // The selected before-process wrapper is passed as is;
                        // GetExtraCrewBeforeProcessSelectedItem above has already confirmed it is
                        // non-null.
                        ExtraCrewTransactionSummaryResponseViewModelWrapper objExtraCrewTxnSummary = ExtraCrewTransactionSummaryResponseList.SelectedItem;
                        navParam.Add("CrewDetail", objExtraCrewTxnSummary);
                        this.VMService.ModuleNavigationService.GrossPayroll.AddExtraCrewAdjustmentDialog_MV(this.NavigationContext, navParam);
                    }
                }
                else
                {
                    // Payroll
                    navParam.Add("IsCrewOffsigner", false);
                    if (EarningDeductionListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null)
                    {
                        // In the before-process view the detail is a
                        // CrewTransactionContracViewModel, not the summary type used in the
                        // on-board branch.
                        navParam.Add("CrewDetail", new CrewTransactionContracViewModel(GetEarningDeductionListSelectedItem().Entity, NavigationContext)
                        {
                            HasCrewListAccess = HasCrewListAccess
                        });
                        this.VMService.ModuleNavigationService.GrossPayroll.AddCrewAdjustmentDialog_MV(this.NavigationContext, navParam);
                    }
                }
            }
        }

        // Open Transaction
        private bool CanOpenTransaction()
        {
            // Uses the same selection check as the grid currently shown.
            return IsCrewOnBoardDetailsViewVisible ? CrewGridListSelectedItemExcludeCheck() : EarningDeductionListSelectedItemExcludeCheck();
        }

        /// <summary>
        /// Starts the approval chain with a fresh request, which each step fills in and passes on.
        /// The initial-balance check only runs while _isInitialRolloverAlreadyImported is false.
        /// </summary>
        private async void ApproveandProcessPayroll()
        {
            PayrollProcessRequest_MV request = new PayrollProcessRequest_MV();
            if (!_isInitialRolloverAlreadyImported)
            {
                await CheckForInitialRolloverFileUpload(request);
            }
            else
            {
                CheckForOnboardTXNSubmitted(request);
            }
        }

        private void CheckForOnboardTXNSubmitted(PayrollProcessRequest_MV request)
        {
            // Check if any non-approved crew and transaction uploaded or not
            if (PayrollProcessTrackerList != null
                && PayrollProcessTrackerList.Any(x => x.PalIdStatus == EnumsHelper.GetKeyValue(PayrollStatus.REJECTED))
                && !PayrollProcessTrackerList.FirstOrDefault(x => x.PalIdStatus == EnumsHelper.GetKeyValue(PayrollStatus.REJECTED)).IsCompleted)
            {
                // Confirm receives a callback, so the process goes on from Closed once the user
                // answers, not from the line after Confirm.
                var dialogParameters = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "The transaction excel yet not uploaded for some crews. Are you sure you want to process the payroll?",
                    Closed = async (response) =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            ApproveTransaction(request);
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                ApproveTransaction(request);
            }
        }

        private async Task CheckForInitialRolloverFileUpload(PayrollProcessRequest_MV request)
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                // The service reports whether initial balances are still not submitted for the
                // selected PayId. A true answer needs the user's confirmation before going on.
                var initialFileNotImported = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckInitialBalancesNotSubmittedByMaster(PayPeriodListSelectedItem.PayId, token);
                if (initialFileNotImported)
                {
                    var dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "The initial balances excel yet not uploaded for the current period. Are you sure there is no initial balances to import against action 'Initial Balance File Import'?",
                        Closed = async (response) =>
                        {
                            if (response.HasValue && response.Value)
                            {
                                // The Yes answer is recorded on the request, so the eventual
                                // process call carries it along the rest of the chain.
                                request.MarkInitialBalancesImported = true; 
                                CheckForOnboardTXNSubmitted(request);
                            }
                            else
                            {
                                // A No answer ends the chain here, and no process request is sent.
                                RemoveIsBusy();
                                return;
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    CheckForOnboardTXNSubmitted(request);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // The busy indicator added at entry is removed whenever this method exits, whether
                // by a normal return or by cancellation.
                RemoveIsBusy();
            }
        }

        private async void ApproveTransaction(PayrollProcessRequest_MV request)
        {
            // Nothing happens without a request and a non-empty earning/deduction list.
            if (request != null
                        && EarningDeductionList != null
                        && EarningDeductionList.Any())
            {
                var invalidCrewContracts = await GetInvalidCrewContractDetails();

                // A null result means the lookup threw and its alert was already shown. That case
                // stops here, so processing does not go ahead without the contract check.
                if (invalidCrewContracts == null)
                    return;

                // Any invalid contracts open a dialog listing them, and processing stops there.
                // Only an empty result lets the chain go on.
                if (invalidCrewContracts != null && invalidCrewContracts.Any())
                {
                    var navigationParameter = new Dictionary<string, object>();
                    navigationParameter.Add("invalidCrewContracts", invalidCrewContracts);
                    navigationParameter.Add("IsCalledForOffsigner", false);
                    VMService.ModuleNavigationService.GrossPayroll.NavigateToInvalidCrewContractDailog_MV(this.NavigationContext, navigationParameter);
                }
                else
                {
                    if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
                    {
                        // The request is limited to the single selected period before the
                        // non-approved crew step.
                        request.PayperiodList = new List<string> { PayPeriodListSelectedItem.PayId };
                        await CheckForNonApprovedCrewAndProcess(request);
                    }
                }
            }
        }

        private void ApproveProcessWithNonApprovedCrews(List<string> selectedNonApprovedCrews)
        {
            // Works on the stored _payrollProcessRequest field, which must have been set before
            // this runs. Without it or a selected period, nothing is processed.
            if (_payrollProcessRequest != null && PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
            {
                _payrollProcessRequest.PayperiodList = new List<string> { PayPeriodListSelectedItem.PayId };
                // NonApprovedCrewList is replaced only for a non-empty selection; an empty or null
                // list leaves any earlier value on the request.
                if (selectedNonApprovedCrews != null && selectedNonApprovedCrews.Any())
                {
                    _payrollProcessRequest.NonApprovedCrewList = new List<string>();
                    _payrollProcessRequest.NonApprovedCrewList.AddRange(selectedNonApprovedCrews);
                }
                // ProcessPayrollAsync is started without awaiting it; the discard drops the
                // returned task.
                _ = ProcessPayrollAsync(_payrollProcessRequest);
            }
        }

        /// <summary>
        /// Returns null when the call throws, after the error alert has been shown. An empty
        /// answer is returned as an empty list.
        /// </summary>
        private async Task<List<InvalidCrewContractResponse>> GetInvalidCrewContractDetails()
        {
            List<InvalidCrewContractResponse> invalidCrewContracts = null;
            AddIsBusy();
            try
            {
                invalidCrewContracts = await VMService.DataService.GrossPayrollServiceCoreAPI.GetInvalidCrewContractDetails(new List<CrewContractParameter>
                {
                    new CrewContractParameter
                    {
                        // One contract parameter is sent, carrying just the selected period's
                        // PayId.
                        PayIds = new List<string>
                        {
                            PayPeriodListSelectedItem.PayId
                        }
                    }

                }, GetCurrentCancellationToken()) ?? new List<InvalidCrewContractResponse>();

            }
            catch (Exception ex)
            {
                // The exception message is shown to the user; invalidCrewContracts stays null so
                // the caller can tell the failure apart.
                VMService.DialogService.Alert($"An error occurred {ex.Message}");
            }
            finally
            {
                RemoveIsBusy();
            }
            return invalidCrewContracts;
        }

        /// <summary>
        /// Returns null after alerting when the call throws. A null answer from the service is
        /// passed through unchanged, so null alone does not prove a failure.
        /// </summary>
        private async Task<List<NonApprovedCrewDetailResponse>> GetNonApprovedCrewDetails(List<string> crewList)
        {
            List<NonApprovedCrewDetailResponse> nonApprovedCrewList = null;
            AddIsBusy();
            try
            {
                nonApprovedCrewList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetNonApprovedCrewDetails(PayPeriodListSelectedItem.PayId, crewList, GetCurrentCancellationToken());
            }
            catch (Exception ex)
            {
                VMService.DialogService.Alert($"An error occurred {ex.Message}");
            }
            finally
            {
                RemoveIsBusy();
            }
            return nonApprovedCrewList;
        }


        private void AddBulkAdjustment()
        {
            // Reads _tempobj and PayPeriodListSelectedItem without null checks, so both must be
            // set before the bulk dialog is opened.
            var navParam = new Dictionary<string, object>{
                           {"VesselId", _tempobj.VesselIdentifier},
                           { "ClientId", _clientId},
                           { "PayId", PayPeriodListSelectedItem.PayId},
                           {"PayRollPeriodStartDate",PayPeriodListSelectedItem.PayPeriodStartDate},
                           {"PayRollPeriodEndDate",PayPeriodListSelectedItem.PayPeriodEndDate},
                           { "Status", _status},
                           { "Currency", VesselCurrency},
                           {"HasCrewListAccess", HasCrewListAccess }

            };
            VMService.ModuleNavigationService.GrossPayroll.BulkAdjustmentNavigateDialog_MV(NavigationContext, navParam);
        }

        private bool CanSendToMaster()
        {
            // A period must be selected and have a non-blank PayId.
            return PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId);
        }

        private void SendToMaster()
        {
            // The excel generation runs without being awaited; the discarded task is not observed
            // here.
            _ = GeneratePayrollExcelAndSendToMaster();
        }

        private bool CanEarningDeductionSummary()
        {
            // Requires every value that EarningDeductionSummary passes to navigation: PayId, the
            // period text, the vessel identifier and the currency.
            return PayPeriodListSelectedItem != null
                        && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId)
                        && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayPeriodStartAndEndDate)
                        && _tempobj != null
                        && !string.IsNullOrWhiteSpace(_tempobj.VesselIdentifier)
                        && !string.IsNullOrWhiteSpace(VesselCurrency);
        }

        private void EarningDeductionSummary()
        {
            // Repeats the null checks so a call outside the command guard does not navigate with
            // missing data.
            if (PayPeriodListSelectedItem != null && _tempobj != null)
            {
                this.VMService.ModuleNavigationService.GrossPayroll.NavigateVesselTransactionSummary_MV(this.NavigationContext,
                    PayPeriodListSelectedItem.PayId, PayPeriodListSelectedItem.PayPeriodStartAndEndDate, _tempobj.VesselIdentifier, VesselCurrency);
            }
        }

        // Crew Allotment summary (By Masters)
        private void CrewAllotmentSummary()
        {
            // The three keys are always present, with null values when the period or vessel entity
            // is missing.
            var navParam = new Dictionary<string, object>{
                          { "PayRollPeriodDate",PayPeriodListSelectedItem!=null? PayPeriodListSelectedItem.PayPeriodStartAndEndDate:null},
                          { "VesselName",_tempobj!=null && _tempobj.Entity!=null?_tempobj.Entity.VesselName:null},
                          { "Currency",_tempobj!=null && _tempobj.Entity!=null?_tempobj.Entity.VesselCurrencyId:null}

            };
            // A crew-grid selection wins over an earning/deduction selection. With neither,
            // CrewDetail is left out of the parameters.
            if (CrewGridListSelectedItemExcludeCheck())
            {
                navParam.Add("CrewDetail", CrewViewModel.GetCrewGridListSelectedItem().Entity);
            }
            else if (EarningDeductionListSelectedItemExcludeCheck())
            {
                navParam.Add("CrewDetail", GetEarningDeductionListSelectedItem().Entity);
            }
            this.VMService.ModuleNavigationService.GrossPayroll.NavigateCrewAllotmentDetailsView_MV(this.NavigationContext, navParam);
        }

        private bool CanReRun()
        {
            // Only PENDINGAPPROVAL or APPROVED periods can be re-run; a null _status compares
            // unequal to both, so it gives false.
            return PayPeriodListSelectedItem != null
                && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId)
                && ((_status == PayrollStatus.PENDINGAPPROVAL || _status == PayrollStatus.APPROVED));
        }

        private async void ReRun()
        {
            // A re-run skips the initial-balance, onboard-transaction and contract checks and goes
            // straight to the non-approved crew step with a fresh single-period request.
            PayrollProcessRequest_MV request = new PayrollProcessRequest_MV();
            request.PayperiodList = new List<string> { PayPeriodListSelectedItem.PayId };
            await CheckForNonApprovedCrewAndProcess(request);
        }

        private bool CanDownloadPortageBill()
        {
            // Uses the same condition as CanSendToMaster: a selected period with a non-blank
            // PayId.
            return PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId);
        }
    }
}
