/*
 * Validates and imports a bulk adjustment file, fetches template settings, and tears down the
 * payroll item view model. Before importing, the rows in `_importFile` are checked on the server
 * by an error collection. If any row fails, the failing rows are dropped from `_importFile` and
 * the validation view opens. Otherwise a summary dialog asks for confirmation and then queues the
 * import. The trimmed file stays in `_importFile`, so a later "ImportAdjustmentToken" message can
 * show the summary for the remaining rows. `Cleanup` detaches every event and messenger
 * subscription before it releases child collections and commands, and calls the base cleanup last.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.EntityWrapper;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.Resource;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll;

public partial class PayrollItemViewModel_NS: DetailViewModel<ClientSetUpResponseViewModel>
{
    private async Task ImportBulkAdjustmentsAfterValidation()
    {
        // Does nothing when there is no file or the file has no rows, so no dialog or navigation
        // happens in that case.
        if (_importFile != null && _importFile.CrewAdjustmentDetailList != null && _importFile.CrewAdjustmentDetailList.Any())
        {
            // `PpcIds` is the comma-joined list of every row's header id; for example, rows "A"
            // and "B" give "A,B", so the server validates all rows in one request.
            var invalidAdjustmentDetails = new ImportAdjustmentValidationErrorCollectionViewModel_NS(NavigationContext)
            {
                AdjustmentRequest = new ValidateCrewBulkAdjustmentRequest()
                {
                    PayrollPeriodId = _importFile.PayrollPeriodId,
                    PayItemId = _importFile.PayItemId,
                    PpcIds = string.Join(",", _importFile.CrewAdjustmentDetailList.Select(c => c.PeriodTransactionHeaderId).ToList())
                }
            };

            // Loads the validation errors from the server; each error carries the `PpcId` of a
            // failing row.
            await invalidAdjustmentDetails.RefreshAsync();

            if (invalidAdjustmentDetails != null && invalidAdjustmentDetails.Any())
            {
                // If either the client object or the selected pay period is missing, the invalid
                // rows are neither removed nor shown, and nothing else happens.
                if (_tempobj != null && _payPeriodListSelectedItem != null)
                {
                    // The failing rows are removed before navigating, so `_importFile` now holds
                    // only rows that passed validation.
                    RemoveInvalidAdjustments(invalidAdjustmentDetails);
                    Dictionary<string, object> inputParameters = new Dictionary<string, object>();
                    inputParameters.Add("ClientId", this._tempobj.ClientIdentifier);
                    inputParameters.Add("PayRollPeriodStartDate", _payPeriodListSelectedItem.PayPeriodStartDate);
                    inputParameters.Add("PayRollPeriodEndDate", _payPeriodListSelectedItem.PayPeriodEndDate);
                    inputParameters.Add("PayId", _payPeriodListSelectedItem.PayId);
                    inputParameters.Add("PsnId", _importFile.PayItemId);
                    inputParameters.Add("InvalidAdjustmentDetails", invalidAdjustmentDetails);
                    VMService.ModuleNavigationService.GrossPayroll.NavigateImportBulkAdjustmentValidation_MV(this.NavigationContext, inputParameters);
                }
            }
            else
            {
                ShowImportedTotalAndImport();
            }
        }
    }

    private void RemoveInvalidAdjustments(ImportAdjustmentValidationErrorCollectionViewModel_NS invalidAdjustmentDetails)
    {
        if(_importFile != null && _importFile.CrewAdjustmentDetailList != null && _importFile.CrewAdjustmentDetailList.Any()
            && invalidAdjustmentDetails != null && invalidAdjustmentDetails.Any())
        {
            // Each error removes only the first row whose `PeriodTransactionHeaderId` equals its
            // `PpcId`. For example, two errors for "X" remove two "X" rows, but one error removes
            // only one.
            invalidAdjustmentDetails.ToList().ForEach(invalidAdjustment => _importFile.CrewAdjustmentDetailList.Remove(_importFile.CrewAdjustmentDetailList.Where(input => input.PeriodTransactionHeaderId == invalidAdjustment.PpcId).FirstOrDefault()));
        }
    }

    private void ShowImportedTotalAndImport()
    {
        // Assumes `_importFile` and its row list are non-null; both callers check `_importFile`
        // first.
        if (_importFile.CrewAdjustmentDetailList.Any())
        {
            // For example, rows with values 100, 50 and -20 show a count of 3 and a total of 130
            // in `_bulkAdjustmentExcelclientCurrency`.
            var dialogParameters = new DialogParameters
            {
                Content = $"Bulk adjustment import Summary:\n\nTotal No. of transaction(s) imported: {_importFile.CrewAdjustmentDetailList.Count}.\nTotal amount of adjustment(s) imported: {_importFile.CrewAdjustmentDetailList.Sum(item => item.Value)} {_bulkAdjustmentExcelclientCurrency}.",
                Closed = async (response) =>
                {
                    // The dialog result is a nullable bool, so the import runs only on an explicit
                    // true. Null or false takes the `RemoveIsBusy` branch.
                    if (response.HasValue && response.Value)
                    {
                        await ImportBulkAdjustments(_importFile);
                    }
                    else
                    {
                        RemoveIsBusy();
                    }
                }
            };
            this.VMService.DialogService.Alert(dialogParameters);
        }
        else
        {
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "No records to import.");
        }
    }

    private async Task FetchPayrollBulkAdjustmentExcelConfigurationAsync(string clientId, CancellationToken token, Action<BulkAdjustmentTemplateMV> onCompleted)
    {
        BulkAdjustmentTemplateMV templateConfig = null;

        // A blank client id skips the server call, and the callback then receives null.
        if (!string.IsNullOrWhiteSpace(clientId))
        {
            AddIsBusy();
            try
            {
                templateConfig = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollBulkAdjustmentMVExcelConfiguration(clientId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        // The callback runs even after cancellation, so it must handle a null configuration.
        if (onCompleted != null)
            onCompleted(templateConfig);
    }
    private async Task FetchPayrollExportTemplateDetailsAsync(ExportTemplateTypes exportTemplateType, CancellationToken token, Action<PayrollExportTemplateDetail> onCompleted)
    {
        List<PayrollExportTemplateDetail> payrollExportTemplateDetail = null;

        AddIsBusy();
        try
        {
            payrollExportTemplateDetail = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollExportTemplateDetails(exportTemplateType, token);
        }
        catch (OperationCanceledException) { }
        finally
        {
            RemoveIsBusy();
        }

        if (onCompleted != null)
            onCompleted((payrollExportTemplateDetail != null && payrollExportTemplateDetail.Any()) ? payrollExportTemplateDetail.First() : null);
    }

    private async Task ImportBulkAdjustments(ImportBulkAdjustmentRequest importFile)
    {
        AddIsBusy();
        // Clearing the previous request id first ensures that an earlier successful import cannot
        // make this attempt report success.
        _bulkAdjustmentImportRequestId = null;
        try
        {
            // If the request is cancelled, _bulkAdjustmentImportRequestId stays null and the
            // failure message is shown.
            _bulkAdjustmentImportRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportPayrollBulkAdjustmentBatch_MV(importFile, GetCurrentCancellationToken());
        }
        catch (OperationCanceledException) { }
        // A non-null id means the server accepted and queued the batch. The file is processed
        // later, and a system notification follows.
        if (_bulkAdjustmentImportRequestId != null)
        {
            VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success,
                                              "The adjustment excel file will be saved shortly. You will get a system notification once it is saved.");
        }
        else
        {
            VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error,
                                              "Import failed.");
        }
        RemoveIsBusy();
    }

    private void ImportValidAdjustments(string adjustmentToken)
    {
        // Acts only when the message payload is exactly "ImportAdjustmentToken"; `Cleanup`
        // unregisters this handler under that same token.
        if(adjustmentToken == "ImportAdjustmentToken")
        {
            if (_importFile != null)
            {
                ShowImportedTotalAndImport();
            }
        }
    }

    #region Cleanup
    public override void Cleanup()
    {
        // A new delegate instance still unsubscribes, because event removal matches delegates by
        // target and method.
        ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= new EventHandler<CustomQueueResponse>(RefreshAfterQueuingProcessCompleted);
        ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= new EventHandler<CustomQueueResponse>(ReportCreated);

        // Each `Unregister` call names the same message type, token and handler, so only this view
        // model's matching subscriptions are removed.
        Messenger.Default.Unregister<OpenPayrollRequest>(this, this.NavigationContext.ID, new Action<OpenPayrollRequest>(this.RefreshPayrollTrackerDetails));
        Messenger.Default.Unregister<PayrollItemViewModel_NS>(this, this.NavigationContext.ID, new Action<PayrollItemViewModel_NS>(this.RefreshList));
        Messenger.Default.Unregister<PayrollItemViewModel_NS>(this, "RefreshAfterCrewSummaryChangeToken", new Action<PayrollItemViewModel_NS>(this.RefreshList));
        Messenger.Default.Unregister<bool>(this, "RefreshPayrollCrewListToken", new Action<bool>(this.RefreshCrewList));
        Messenger.Default.Unregister<List<string>>(this, this.NavigationContext.ID, new Action<List<string>>(this.RefreshSelectedCrew));
        Messenger.Default.Unregister<string>(this, "SetSyncRequestIdToken", new Action<string>(this.SetSyncRequestId));
        Messenger.Default.Unregister<string>(this, "ImportAdjustmentToken", new Action<string>(ImportValidAdjustments));

        // Event handlers are detached from the earning and deduction list before its own cleanup,
        // so that list stops calling back into this view model.
        this.CleanupEarningDeductionList();
        if (_editSingleCrewInputCommand != null)
            _editSingleCrewInputCommand = null;
        if (_editCrewInputCommand != null)
            _editCrewInputCommand = null;
        if (this.PayrollProcessTrackerList != null)
        {
            this.PayrollProcessTrackerList.Cleanup();
            this.PayrollProcessTrackerList = null;
        }
        if (this._payPeriodList != null)
        {
            this._payPeriodList.Cleanup();
            this._payPeriodList = null;
        }
        if (_payPeriodListSelectedItem != null)
        {
            this._payPeriodListSelectedItem.Cleanup();
            this._payPeriodListSelectedItem = null;
        }
        if (this._payPeriodeYearsList != null)
        {
            this._payPeriodeYearsList.Clear();
            this._payPeriodeYearsList = null;
        }
        if (this._payrollActions != null)
        {
            this._payrollActions.Clear();
            this._payrollActions = null;
        }
        if (this._logActions != null)
        {
            this._logActions.Clear();
            this._logActions = null;
        }
        if (this._tempobj != null)
        {
            this._tempobj.Cleanup();
            this._tempobj = null;
        }
        if (this._actionsVisibility != null)
        {
            this._actionsVisibility.Cleanup();
            this._actionsVisibility = null;
        }
        if (this._addActions != null)
        {
            this._addActions.Clear();
            this._addActions = null;
        }
        if (this._contextMenuActions != null)
        {
            this._contextMenuActions.Clear();
            this._contextMenuActions = null;
        }
        if (this._payrollProcessTrackerList != null)
        {
            this._payrollProcessTrackerList.Cleanup();
            this._payrollProcessTrackerList = null;
        }
        if (this._additionalColumnsWrapper != null)
        {

            // The wrapper's items are cleared before the wrapper itself is cleaned up.
            _additionalColumnsWrapper.Clear();
            this._additionalColumnsWrapper.Cleanup();
            this._additionalColumnsWrapper = null;
        }
        if (this._payrollHistoryList != null)
        {
            this._payrollHistoryList.Cleanup();
            this._payrollHistoryList = null;
        }
        if(this._syncCrewDataCommand != null)
        {
            this._syncCrewDataCommand = null;
        }

        if (this._payrollProcessRequestIds != null)
        {
            this._payrollProcessRequestIds.Clear();
            this._payrollProcessRequestIds = null;
        }
        if (this.IncludeExcludeCrewSummary != null)
        {
            this.IncludeExcludeCrewSummary.Cleanup();
            this.IncludeExcludeCrewSummary = null;
        }
        if (this._menus != null)
        {
            this._menus.Clear();
            this._menus = null;
        }
        if (this._exportToExcelsMenu != null)
        {
            this._exportToExcelsMenu.Cleanup();
            this._exportToExcelsMenu = null;
        }
        if (this._importFile != null)
        {
            _importFile = null;
        }

        // Command references are dropped before `base.Cleanup`, which runs last so that the base
        // teardown sees this class already released.
        this.CleanUpCommands();
        base.Cleanup();
    }
    #endregion
    private void CleanupEarningDeductionList()
    {
        if (this.EarningDeductionList != null)
        {
            // Removing the handlers before the list's `Cleanup` call means the list's teardown
            // cannot raise selection callbacks here.
            this.EarningDeductionList.OnSelectedItemChanged -= new Action<CrewTransactionContracViewModel>(this.OnEarningDeductionListSelectedItemChanged);
            this.EarningDeductionList.OnSelectedItemsChanged -= new Action(this.OnEarningDeductionListSelectedItemsChanged);
            this.EarningDeductionList.Cleanup();
            this.EarningDeductionList = null;
        }
    }

    private void CleanUpCommands()
    {
        // Only the fields are nulled, and any bindings recreate nothing here.
        this._crewExcludeIncludeCommand = null;
        this._crewExcludePermanentlyCommand = null;
        this._navigateOpenPayrollCommand = null;
        this._approveTransactionCommand = null;
        this._addBulkAdjustmentCommand = null;
        _reRunCommand = null;
        this._closeCurrentPeriodCommand = null;
        this._crewLogCommand = null;
        this._vesselLogCommand = null;
        this._searchCommand = null;
        this._refreshCommand = null;
        this._addAdjustmentCommand = null;
        this._payrollHistoryCommand = null;
        this._reRunCrewCommand = null;
        this._navigateToSyncMismatchCrewCommand = null;
        this._additionalColumnCheckUncheckedCommand = null;
        this._exportBulkAdjustmentSingleTypeCommand = null;
        this._importBulkAdjustmentSingleTypeCommand = null;
        this._navigateToServiceValidationCommand = null;
    }
}
