/*
 * Loads a pay period's audit history, decides which crew and payroll actions are open for the
 * current payroll and crew statuses, and opens the dialogs for those actions with string-keyed or
 * typed parameters. The approve flow runs as a chain: ApproveandProcessPayroll, then
 * CheckForInitialRolloverFileUpload if the initial rollover is not yet imported, then
 * CheckForOnboardTXNSubmitted, ApproveTransaction, GetInvalidCrewContractDetails, and finally
 * ProcessPayrollAsync or the invalid-contracts dialog. One PayrollProcessRequest is passed along
 * this chain and filled in on the way. Most members read shared state from the other parts of the
 * class: _status, PayPeriodListSelectedItem, _tempobj, _clientId, and
 * IsCrewOnBoardDetailsViewVisible, which picks between the crew grid and the earning/deduction
 * list as the source of the selected crew.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// Class  PayrollItemViewModel
    /// </summary>
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region GetPayrollHistoryByPayId
        /// <summary>
        /// A blank payId returns before the list is touched, so any earlier history stays on
        /// screen. Otherwise the list is created or emptied, filled from the service, and left
        /// empty if the call is cancelled or returns nothing.
        /// </summary>
        private async Task GetPayrollHistoryByPayId(string payId)
        {
            if (String.IsNullOrWhiteSpace(payId))
                return;

            if (PayrollHistoryList == null)
                PayrollHistoryList = new SpecialisedObservableCollection<PayrollAuditLogResponse>();
            else
            {
                PayrollHistoryList.Clear();
                PayrollHistoryList.CleanupItemsOnUI();
            }

            // The current token is released before one is taken for this call.
            // CheckForInitialRolloverFileUpload, by contrast, takes the current token without
            // releasing it first.
            ReleaseCurrentCancelationToken();

            CancellationToken token = GetCurrentCancellationToken();

            List<PayrollAuditLogResponse> result = null;

            PayrollHistoryList.AddIsBusy();

            try
            {
                // Only OperationCanceledException is caught here. On cancellation result stays
                // null and no items are added. Other exceptions pass to the caller.
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollProcessHistory(payId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // The busy marker is removed in finally, so the indicator clears after success,
                // cancellation or any exception.
                PayrollHistoryList.RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                PayrollHistoryList.AddRange(result);
            }
        }

        #endregion
        #region AddExtraCrew
        /// <summary>
        /// Allows adding extra crew only for four payroll statuses: Open, ProcessedWithErrors,
        /// PayrollGenerated and CommonPoolCalculated. If _status has no value, the answer is false.
        /// </summary>
        private bool CanAddExtraCrew()
        {
            bool returnValue = false;

            if (_status.HasValue)
            {
                switch (_status.Value)
                {
                    case PayrollStatus.Open:
                    case PayrollStatus.ProcessedWithErrors:
                    case PayrollStatus.PayrollGenerated:
                    case PayrollStatus.CommonPoolCalculated:
                        returnValue = true;
                        break;

                    default:
                        returnValue = false;
                        break;
                }
            }

            return returnValue;
        }

        private void AddExtraCrew()
        {
            // The pay period's PayName is sent under the key "PayPeriodDescription".
            Dictionary<string, object> _navigationParameter = new Dictionary<string, object>();
            _navigationParameter.Add("ClientName", ClientName);
            _navigationParameter.Add("PayId", PayPeriodListSelectedItem.PayId);
            _navigationParameter.Add("PayPeriodDescription", PayPeriodListSelectedItem.PayName);
            VMService.ModuleNavigationService.GrossPayroll.NavigateToAddExtraCrewDialogView(NavigationContext, _navigationParameter);
        }
        #endregion

        #region NavigateToInsufficientOBDaysForTxnImportDialog
        /// <summary>
        /// Opens a confirmation listing the crews whose OB days are short. It does so only when the
        /// import file carries at least one crew detail; otherwise nothing happens and ImportSave
        /// is not called.
        /// </summary>
        private void NavigateToInsufficientOBDaysForTxnImportDialog(ImportPayrollTemplate importFile, List<CrewPayrollDetail> crews)
        {
            if (importFile != null && importFile.CrewsDetail != null && importFile.CrewsDetail.Any())
            {
                Dictionary<string, object> navigationParameter = new Dictionary<string, object>()
                    {
                        { "Action", new Action(async () => await ImportSave(importFile)) },
                        { "CrewList", crews },
                        { "Note", "OB days for the below listed crew(s) is less than full month and not marked as leaver, are you sure you want to continue?" },
                        { "Title", "Insufficient OB Days For Txn Import Confirmation" }
                    };

                // The seniority-rate confirmation dialog is reused here as a general confirmation,
                // with its text supplied through the "Title" and "Note" entries.
                VMService.ModuleNavigationService.GrossPayroll.NavigateToSeniorityRateConfirmationDialog(NavigationContext, navigationParameter);
            }
        }
        #endregion

        #region EditSingleCrewInput

        /// <summary>
        /// Needs two checks to pass. First, a crew is selected and the payroll status is set and is
        /// none of ReadyToProcess, ImportingInitialBalance, JobInProgress or RevertedToOwner.
        /// Second, the selected crew's own status passes CheckCrewStatusForEditStaticInput. A null
        /// payroll status gives false.
        /// </summary>
        bool CanEditSingleCrewInputCommand()
        {
            if (CheckCrewSelected() && _status.HasValue
                && _status.Value != PayrollStatus.ReadyToProcess
                && _status.Value != PayrollStatus.ImportingInitialBalance
                && _status.Value != PayrollStatus.JobInProgress
                && _status.Value != PayrollStatus.RevertedToOwner)
            {
                PayrollStatus? crewStatus = null;
                crewStatus = GetSelectedCrewStatus();

                return CheckCrewStatusForEditStaticInput(crewStatus);
            }

            return false;
        }

        /// <summary>
        /// Takes a nullable status; null matches none of the comparisons and yields false. The
        /// allowed set is the same as CheckCrewStatusForAddAdjustment except that PushedToOwner is
        /// missing.
        /// </summary>
        private static bool CheckCrewStatusForEditStaticInput(PayrollStatus? crewStatus)
        {
            return (crewStatus == PayrollStatus.Open || crewStatus == PayrollStatus.ProcessedWithErrors || crewStatus == PayrollStatus.Processing
                || crewStatus == PayrollStatus.CommonPoolCalculated || crewStatus == PayrollStatus.ImportingSalary);
        }

        /// <summary>
        /// Builds the edit request only when a pay period is selected and _tempobj has an Entity.
        /// Otherwise SharedObject is null and the edit view is still opened.
        /// </summary>
        private void EditSingleCrewInput()
        {
            PayrollSummaryRequest request = null;

            if (PayPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null)
            {
                // TransactionMonth takes the period start date. The single PPC id comes from the
                // crew grid's selection when the on-board view is visible, and from the
                // earning/deduction selection otherwise.
                request = new PayrollSummaryRequest
                {
                    FromDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                    ToDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                    PayId = PayPeriodListSelectedItem.PayId,
                    VesselId = _tempobj.Entity.VesselIdentifier,
                    TransactionMonth = PayPeriodListSelectedItem.PayPeriodStartDate,
                    StatusId = PayPeriodListSelectedItem.PalIdStatus,
                    ClientId = _tempobj.Entity.ClientIdentifier,
                    PpcIdList = new List<string> { IsCrewOnBoardDetailsViewVisible ? CrewViewModel.GetCrewGridListSelectedItem().PpcId :
                    GetEarningDeductionListSelectedItem().PPCId }
                };
            }

            EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter = new EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter
            {
                SharedObject = request,
                ClientSetupId = _clientId,
                VesselName = _tempobj.VesselName,
                PayDays = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayDays : 0,
            };


            VMService.ModuleNavigationService.GrossPayroll.NavigateEditCrewInput(NavigationContext, parameter);
        }
        #endregion

        #region ViewCrewTransaction

        /// <summary>
        /// Acts only in the earning/deduction view (not the on-board crew view) and only when an
        /// item there is selected. The raw entities are wrapped in new view models bound to the
        /// same NavigationContext.
        /// </summary>
        private void ViewCrewTransaction()
        {
            if (!IsCrewOnBoardDetailsViewVisible && EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null)
            {
                Dictionary<string, object> navigateData = new Dictionary<string, object>
                {
                    { "VesselId" , this._tempobj.VesselIdentifier },
                    { "PayPeriodListSelectedItem" , new PayrollPeriodHeaderViewModel(PayPeriodListSelectedItem.Entity, NavigationContext) },
                    { "CrewDetail" , new CrewTransactionContracViewModel(GetEarningDeductionListSelectedItem().Entity, NavigationContext){ VesselName = this._tempobj.VesselName } },
                    { "IsOpenPayroll" , GetEarningDeductionListSelectedItem().Entity.CrewStatus == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(PayrollStatus.Open)},
                    { "VesselName" , this._tempobj.VesselName },
                };
                VMService.ModuleNavigationService.GrossPayroll.CrewTransactionDetails(NavigationContext, navigateData);
            }

        }
        #endregion

        #region AddCrewAdjustment

        /// <summary>
        /// Which crew list is checked depends on the payroll status. Open and ProcessedWithErrors
        /// check the earning/deduction selection; PayrollGenerated and CommonPoolCalculated check
        /// the crew grid selection. For example, a payroll in CommonPoolCalculated whose selected
        /// grid crew has the PushedToOwner key as PaymentStatusId gives true. Any other payroll
        /// status, or no status, gives false.
        /// </summary>
        bool CanAddAdjustment()
        {
            bool isEnable = false;
            if (_status.HasValue)
            {
                switch (_status.Value)
                {
                    case PayrollStatus.Open:
                    case PayrollStatus.ProcessedWithErrors:
                        isEnable = this.EarningDeductionListStatusCheck();
                        break;
                    case PayrollStatus.PayrollGenerated:
                    case PayrollStatus.CommonPoolCalculated:
                        isEnable = this.CrewGridListStatusCheck();
                        break;
                    default:
                        isEnable = false;
                        break;
                }

            }
            return isEnable;
        }

        /// <summary>
        /// CrewStatus is stored as a key string. GetEnumItemFromKeyValue maps it to a member name,
        /// and Enum.Parse turns that name into PayrollStatus; Enum.Parse throws if the name is not
        /// a PayrollStatus member. A blank CrewStatus, or a failed selection check, gives false
        /// without parsing.
        /// </summary>
        bool EarningDeductionListStatusCheck()
        {
            bool isEnable = false;
            if (this.EarningDeductionListSelectedItemExcludeCheck() == true && !String.IsNullOrWhiteSpace(this.GetEarningDeductionListSelectedItem().CrewStatus))
            {
                PayrollStatus crewStatus = ((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), this.GetEarningDeductionListSelectedItem().CrewStatus)));

                isEnable = CheckCrewStatusForAddAdjustment(crewStatus);
            }

            return isEnable;

        }

        /// <summary>
        /// Same conversion as EarningDeductionListStatusCheck, applied to the crew grid selection's
        /// PaymentStatusId instead of CrewStatus.
        /// </summary>
        bool CrewGridListStatusCheck()
        {
            bool isEnable = false;
            if (this.CrewGridListSelectedItemExcludeCheck() == true && !String.IsNullOrWhiteSpace(this.CrewViewModel.GetCrewGridListSelectedItem().PaymentStatusId))
            {
                PayrollStatus crewStatus = ((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), this.CrewViewModel.GetCrewGridListSelectedItem().PaymentStatusId)));

                isEnable = CheckCrewStatusForAddAdjustment(crewStatus);
            }
            return isEnable;

        }

        /// <summary>
        /// Six crew statuses allow an adjustment: Open, ProcessedWithErrors, Processing,
        /// CommonPoolCalculated, ImportingSalary and PushedToOwner. Every other status gives false.
        /// </summary>
        private static bool CheckCrewStatusForAddAdjustment(PayrollStatus crewStatus)
        {
            bool isEnable;
            switch (crewStatus)
            {
                case PayrollStatus.Open:
                case PayrollStatus.ProcessedWithErrors:
                case PayrollStatus.Processing:
                case PayrollStatus.CommonPoolCalculated:
                case PayrollStatus.ImportingSalary:
                case PayrollStatus.PushedToOwner:
                    // Adjustment can be inititated
                    isEnable = true;
                    break;
                default:
                    isEnable = false;
                    break;
            }

            return isEnable;
        }

        /// <summary>
        /// Accepts exactly the same six crew statuses as CheckCrewStatusForAddAdjustment.
        /// </summary>
        private static bool CheckCrewStatusForEditOpeningBalance(PayrollStatus crewStatus)
        {
            bool isEnable;
            switch (crewStatus)
            {
                case PayrollStatus.Open:
                case PayrollStatus.ProcessedWithErrors:
                case PayrollStatus.Processing:
                case PayrollStatus.CommonPoolCalculated:
                case PayrollStatus.ImportingSalary:
                case PayrollStatus.PushedToOwner:
                    isEnable = true;
                    break;
                default:
                    isEnable = false;
                    break;
            }

            return isEnable;
        }

        /// <summary>
        /// Sends the shared entries first and then adds "CrewDetail" from whichever view is
        /// visible. The dialog opens only when that view's selection check passes and a pay period
        /// is selected. IsCrewOffsigner is always false on this path, and VesselName is null when
        /// _tempobj is null.
        /// </summary>
        private void AddCrewAdjustment()
        {
            Dictionary<string, object> _navigationParameter = new Dictionary<string, object>();
            _navigationParameter.Add("ClientId", _clientId);
            _navigationParameter.Add("PayId", PayPeriodListSelectedItem.PayId);
            _navigationParameter.Add("Status", this._status);
            _navigationParameter.Add("Currency", VesselCurrency);
            _navigationParameter.Add("IsCrewOffsigner", false);
            _navigationParameter.Add("VesselName", this._tempobj != null ? this._tempobj.VesselName : null);
            if (IsCrewOnBoardDetailsViewVisible)
            {
                if (CrewGridListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null)
                {
                    _navigationParameter.Add("CrewDetail", new PayrollCrewSummaryResponseViewModel(CrewViewModel.GetCrewGridListSelectedItem().Entity, NavigationContext));
                    VMService.ModuleNavigationService.GrossPayroll.AddCrewAdjustmentDialog(NavigationContext, _navigationParameter);
                }
            }
            else
            {
                if (EarningDeductionListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null)
                {
                    _navigationParameter.Add("CrewDetail", new CrewTransactionContracViewModel(GetEarningDeductionListSelectedItem().Entity, NavigationContext));
                    VMService.ModuleNavigationService.GrossPayroll.AddCrewAdjustmentDialog(NavigationContext, _navigationParameter);

                }
            }
        }

        /// <summary>
        /// Uses the selection check that matches the visible view, the same split used by
        /// AddCrewAdjustment.
        /// </summary>
        bool CanOpenTransaction()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                return CrewGridListSelectedItemExcludeCheck();
            }
            else
            {
                return EarningDeductionListSelectedItemExcludeCheck();
            }
        }
        #endregion

        #region ApproveandProcessPayroll
        /// <summary>
        /// The new request is handed down the confirmation chain, and later steps set
        /// MarkInitialBalancesImported and PayperiodList on it. The initial-balance check runs only
        /// while _isInitialRolloverAlreadyImported is false; otherwise the flow goes straight to
        /// the transaction-upload check.
        /// </summary>
        private async void ApproveandProcessPayroll()
        {
            PayrollProcessRequest request = new PayrollProcessRequest();

            if (!_isInitialRolloverAlreadyImported)
            {
                await this.CheckForInitialRolloverFileUpload(request);
            }
            else
            {
                CheckForOnboardTXNSubmitted(request);
            }
        }

        private void CheckForOnboardTXNSubmitted(PayrollProcessRequest request)
        {

            // Asks for confirmation only when the tracker list has a ProcessedWithErrors entry and
            // the first such entry is not completed. With a null or empty tracker list, the flow
            // goes straight to ApproveTransaction.
            if (PayrollProcessTrackerList != null && PayrollProcessTrackerList.Any(x => x.PalIdStatus == EnumsHelper.GetKeyValue(PayrollStatus.ProcessedWithErrors)) && !(PayrollProcessTrackerList.FirstOrDefault(x => x.PalIdStatus == EnumsHelper.GetKeyValue(PayrollStatus.ProcessedWithErrors)).IsCompleted))
            {
                DialogParameters confirmationParameters = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "The transaction excel yet not uploaded for some crews. Are you sure you want to process the payroll?",


                    Closed = async response =>
                    {
                        // A null or false response, such as a closed dialog or No, stops the flow
                        // without processing.
                        if (response.HasValue && response.Value)
                        {
                            ApproveTransaction(request);
                        }
                        else return;
                    }
                };

                VMService.DialogService.Confirm(confirmationParameters);
            }
            else
            {

                ApproveTransaction(request);

            }
        }

        /// <summary>
        /// Asks the service whether the master has not yet submitted initial balances for the
        /// selected pay period. If so, the user must confirm before the flow continues; otherwise
        /// it moves on to the transaction-upload check.
        /// </summary>
        private async Task CheckForInitialRolloverFileUpload(PayrollProcessRequest request)
        {
            this.AddIsBusy();

            CancellationToken token = GetCurrentCancellationToken();

            try
            {
                bool initialFileNotImported = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckInitialBalancesNotSubmittedByMaster(this.PayPeriodListSelectedItem.PayId, token);

                if (initialFileNotImported)
                {
                    DialogParameters dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "The initial balances excel yet not uploaded for the current period. Are you sure there is no initial balances to import against action 'Initial Balance File Import'?",

                        Closed = async response =>
                        {
                            if (response.HasValue && response.Value)
                            {
                                // The user's Yes is recorded on the shared request as
                                // MarkInitialBalancesImported, so the processing call carries that
                                // confirmation.
                                request.MarkInitialBalancesImported = true;
                                this.CheckForOnboardTXNSubmitted(request);
                            }
                            else
                            {
                                this.RemoveIsBusy();
                                return;
                            }
                        }
                    };

                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    this.CheckForOnboardTXNSubmitted(request);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // RemoveIsBusy runs in finally, which covers success, cancellation and any
                // exception raised inside the try.
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Does nothing unless a request is given and EarningDeductionList has items. If the
        /// contract check finds invalid contracts, or the overdue count is visible, the
        /// invalid-contracts dialog opens instead of processing.
        /// </summary>
        private async void ApproveTransaction(PayrollProcessRequest request)
        {
            if (request != null && EarningDeductionList != null && EarningDeductionList.Any())
            {
                // Returns null when the call fails; an alert has already been shown in that case.
                // Null stops the flow, so processing does not go ahead without the contract check.
                List<InvalidCrewContractResponse> invalidCrewContracts = await GetInvalidCrewContractDetails();

                if (invalidCrewContracts == null)
                    return;

                // A non-empty contract list or a visible overdue count each opens the dialog on
                // its own. For example, an empty list with IsOverDueCountVisible set still shows
                // the dialog, with only the overdue data to show.
                if ((invalidCrewContracts != null && invalidCrewContracts.Any()) || IsOverDueCountVisible)
                {
                    InvalidContractsNavParameter navigationParameter = new InvalidContractsNavParameter();

                    navigationParameter.InvalidCrewContracts = invalidCrewContracts;

                    navigationParameter.IsCalledForOffsigner = false;

                    navigationParameter.ClientName = ClientName;

                    // These lines read the backing field _payperiodListSelectedItem directly,
                    // while the rest of the method uses the PayPeriodListSelectedItem property.
                    navigationParameter.PayrollPeriodStartDate = _payperiodListSelectedItem.PayPeriodStartDate;

                    navigationParameter.PayrollPeriodEndDate = _payperiodListSelectedItem.PayPeriodEndDate;

                    navigationParameter.PayIds = new List<string>() { _payperiodListSelectedItem.PayId };

                    navigationParameter.PayrollStatusDescription = _payperiodListSelectedItem.StatusDescription;

                    navigationParameter.PayrollStatusShortCode = _payperiodListSelectedItem.StatusShortCode;

                    navigationParameter.PayrollStatusColorCode = _payperiodListSelectedItem.StatusColour;

                    navigationParameter.OverDueContractCount = this.OverDueContractCount;

                    navigationParameter.IsOverdueTabVisible = this._isOverdueContactRestricted;

                    VMService.ModuleNavigationService.GrossPayroll.NavigateToInvalidCrewContractDailog(NavigationContext, navigationParameter);
                }
                else
                {
                    // Processing is started only for a selected period with a non-blank PayId. The
                    // request's period list then holds just that one id.
                    if (PayPeriodListSelectedItem != null && !String.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
                    {
                        request.PayperiodList = new List<string> { PayPeriodListSelectedItem.PayId };
                        this.ProcessPayrollAsync(request);
                    }
                }
            }
        }

        /// <summary>
        /// A null service result is turned into an empty list, so null is returned only when the
        /// call threw. Every exception, including cancellation, shows an alert with the exception
        /// message, and the busy marker is cleared in finally. For example, a null reply gives an
        /// empty list, and ApproveTransaction then processes unless the overdue count is visible.
        /// </summary>
        private async Task<List<InvalidCrewContractResponse>> GetInvalidCrewContractDetails()
        {
            List<InvalidCrewContractResponse> invalidCrewContracts = null;

            this.AddIsBusy();

            try
            {
                invalidCrewContracts = (await VMService.DataService.GrossPayrollServiceCoreAPI.GetInvalidCrewContractDetails(new List<CrewContractParameter> { new CrewContractParameter { PayIds = new List<string> { this.PayPeriodListSelectedItem.PayId } } }, GetCurrentCancellationToken())) ?? new List<InvalidCrewContractResponse>();
            }
            catch (Exception ex)
            {
                VMService.DialogService.Alert(string.Format("An error occurred {0}", ex.Message));
            }
            finally
            {
                this.RemoveIsBusy();
            }

            return invalidCrewContracts;
        }

        #endregion

        #region Add Bulk Adjustment

        /// <summary>
        /// Sends vessel, client, pay id, period dates, payroll status and currency to the bulk
        /// adjustment dialog under the string keys shown.
        /// </summary>
        private void AddBulkAdjustment()
        {
            Dictionary<string, object> _navigationParameter = new Dictionary<string, object>() {
                { "VesselId" , _tempobj.VesselIdentifier }, { "ClientId", _clientId },{ "PayId" , PayPeriodListSelectedItem.PayId } ,
            { "PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate},{ "PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate},
            { "Status", _status}, {"Currency", VesselCurrency }
            };
            VMService.ModuleNavigationService.GrossPayroll.BulkAdjustmentNavigateDialog(NavigationContext, _navigationParameter);
        }

        #endregion

        #region ExportBulkAdjustmentSingleTypeFile

        /// <summary>
        /// Always true, so enabling this action depends on no state here.
        /// </summary>
        private bool CanExportBulkAdjustmentSingleTypeFile()
        {
            return true;
        }

        /// <summary>
        /// Opens the export dialog only when a pay period is selected.
        /// </summary>
        private void ExportBulkAdjustmentSingleTypeFile()
        {
            if (PayPeriodListSelectedItem != null)
            {
                Dictionary<string, object> _navigationParameter = new Dictionary<string, object>();
                _navigationParameter.Add("ClientName", ClientName);
                _navigationParameter.Add("ClientId", _clientId);
                _navigationParameter.Add("PayPeriodDescription", PayPeriodListSelectedItem.PayName);
                _navigationParameter.Add("PayId", PayPeriodListSelectedItem.PayId);
                VMService.ModuleNavigationService.GrossPayroll.NavigateToExportBulkAdjustmentFileDialog(NavigationContext, _navigationParameter);
            }

        }
        #endregion

        #region ExportBulkAdjustmentMultiTypeFile
        private bool CanExportBulkAdjustmentMultiTypeFile()
        {
            return true;
        }

        /// <summary>
        /// Asks the service to start a server-side export batch for the selected period and reports
        /// the outcome in an alert. A non-blank export id counts as success. Cancellation leaves
        /// _exportId null, so a cancelled request shows the failure alert, as does a blank id.
        /// </summary>
        private async void ExportBulkAdjustmentMultiTypeFile()
        {
            if (PayPeriodListSelectedItem != null && !String.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
            {
                ReleaseCurrentCancelationToken();

                CancellationToken token = GetCurrentCancellationToken();

                string _exportId = null;

                this.AddIsBusy();

                try
                {
                    _exportId = await VMService.DataService.GrossPayrollServiceCoreAPI.ExportPayrollBulkAdjustmentMultiTypeTemplateBatch(PayPeriodListSelectedItem.PayId, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (!String.IsNullOrWhiteSpace(_exportId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Export multi type bulk adjustment process request initialized successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Export multi type bulk adjustment process request initialization failed.");
                }
            }
        }
        #endregion

        #region ImportBulkAdjustmentMultiTypeFile
        /// <summary>
        /// Always true, like the other bulk-adjustment export checks.
        /// </summary>
        private bool CanImportBulkAdjustmentMultiTypeFile()
        {
            return true;
        }
        #endregion
    }
}
