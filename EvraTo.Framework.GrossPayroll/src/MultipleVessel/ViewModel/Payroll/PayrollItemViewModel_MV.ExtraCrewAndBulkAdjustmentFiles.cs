/*
 * Handles the multi-vessel payroll detail view's commands: editing crew opening balances, adding
 * and removing extra crew, building the extra-crew context menu, and exporting and importing bulk
 * adjustment Excel files. Each service call runs between AddIsBusy and RemoveIsBusy and swallows
 * OperationCanceledException, and the outcome is then reported through dialog alerts. The
 * multi-type import reads the first worksheet, checks the template id and pay period id against
 * the client's cell configuration, and turns each data row into a validated adjustment record. It
 * then hands the request to ImportMultiTypeBulkAdjustmentValidation. The handlers share
 * PayPeriodListSelectedItem, _tempobj, the current cancellation token and the import request
 * fields.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Command Methods
        /// <summary>
        /// Does nothing unless a pay period is selected and _tempobj carries an Entity. It first
        /// asks the service whether earlier pay periods are still open, and navigates to the crew
        /// opening balance editor only when none are returned.
        /// </summary>
        private async void EditMultipleCrewOpeningBalance()
        {

            if (PayPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null)
            {
                AddIsBusy();
                var payIds = new List<string> { PayPeriodListSelectedItem.PayId };
                List<PreviousPayPeriodResponse> previousPayperiod = null;
                try
                {
                    // If the check is cancelled, previousPayperiod stays null, which the branch
                    // below treats the same as "no open previous period", so navigation still
                    // happens.
                    previousPayperiod = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (previousPayperiod != null && previousPayperiod.Any())
                {
                    foreach (var payPeriod in previousPayperiod)
                    {
                        // One error alert is raised for each open previous period returned, so two
                        // open periods give two alerts.
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Cannot edit opening balance of crew(s) for pay period {payPeriod.PayName} as previous pay period is not closed.");
                    }
                }
                else
                {
                    // TransactionMonth takes the period start date, the same value as FromDate.
                    var request = new PayrollSummaryRequest
                    {

                        FromDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                        ToDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                        PayId = PayPeriodListSelectedItem.PayId,
                        VesselId = _tempobj.Entity.VesselIdentifier,
                        TransactionMonth = PayPeriodListSelectedItem.PayPeriodStartDate,
                        StatusId = PayPeriodListSelectedItem.PalIdStatus,
                        ClientId = _tempobj.Entity.ClientIdentifier,
                    };
                    var parameter = new GrossPayrollNavParameter { SharedObject = request, ClientSetupId = _clientId, VesselName = _tempobj.VesselName, ClientName = _tempobj != null && _tempobj.Entity != null ? _tempobj.Entity.ClientName : string.Empty, HasCrewListAccess = HasCrewListAccess };

                    // The request travels as SharedObject together with client and vessel names
                    // and the crew list access flag, for the opening balance editor to use.
                    VMService.ModuleNavigationService.GrossPayroll.NavigateToEditCrewOpeningBalanceByCrewId_MV(NavigationContext, parameter);
                }
            }
        }
        private bool CanAddExtraCrew()
        {
            // Always true, so the add-extra-crew command is never disabled by this check.
            return true;
        }

        private void AddExtraCrew()
        {
            // The dialog receives its values by key, so these key strings must match what the
            // add-extra-crew dialog reads.
            var forwardingParameters = new Dictionary<string, object>();
            {
                forwardingParameters.Add("ClientName", ClientName);
                forwardingParameters.Add("PayId", PayPeriodListSelectedItem.PayId);
                forwardingParameters.Add("PayPeriodDescription", PayPeriodListSelectedItem.PayName);

            }
            VMService.ModuleNavigationService.GrossPayroll.NavigateToAddExtraCrewDialogView_MV(NavigationContext, forwardingParameters);

        }

        private bool CanRemoveExtraCrew()
        {
            // Enables removal only while the extra crew grid is shown and a row is selected; an
            // empty or null list disables it.
            return IsExtraCrewGridVisible && ExtraCrewTransactionSummaryResponseList != null && ExtraCrewTransactionSummaryResponseList.Any() && ExtraCrewTransactionSummaryResponseList.SelectedItem != null;
        }

        private void RemoveExtraCrew()
        {
            // Removal runs inside the Closed callback only when the response is explicitly true
            // ("Yes"); a null or false response does nothing.
            var alertConfirmDialogParameters = new DialogParameters()
            {
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Content = Messages.RemoveExtraCrewFromPayrollConfirmationMessage,
                Closed = async (response) =>
                {
                    if (response.HasValue && response.Value == true)
                    {
                        // The selected item is read when the dialog closes, not when the command
                        // was invoked.
                        await RemoveCrewFromPayroll(ExtraCrewTransactionSummaryResponseList.SelectedItem.PECId);
                    }
                }
            };

            VMService.DialogService.Confirm(alertConfirmDialogParameters);
        }

        /// <summary>
        /// Drops any earlier cancellation token and creates a fresh one, so this removal is not
        /// cancelled by an older request's token.
        /// </summary>
        private async Task RemoveCrewFromPayroll(string pecId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Starts as an empty response rather than null, so after a cancelled call the
            // OperationSuccess check below decides which alert appears.
            UpdateResponse<SaveExtraCrewResponse> result = new UpdateResponse<SaveExtraCrewResponse>();


            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.RemoveExtraCrewFromPayroll_MV(pecId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Three outcomes: success with a blank server error message shows success and updates
            // the list locally; success with a message shows that message; anything else shows the
            // generic failure text.
            if (result != null && result.OperationSuccess)
            {
                if (result.Result == null || string.IsNullOrWhiteSpace(result.Result.ErrorMessage))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, Messages.ExtraCrewRemovedFromPayrollSuccessfullyMessage);
                    UpdateExtraCrewListAfterRemoveCrew();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, result.Result.ErrorMessage);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Messages.FailedToRemoveExtraCrewFromPayrollMessage);
            }
        }

        /// <summary>
        /// Updates the extra crew grid locally instead of reloading it. IsColumnForExtraDataLoaded
        /// is false during the update and set back to true at the end.
        /// </summary>
        private void UpdateExtraCrewListAfterRemoveCrew()
        {
            IsColumnForExtraDataLoaded = false;

            //Remove Local item from the list
            var removedItem = ExtraCrewTransactionSummaryResponseList.SelectedItem;
            // Removes the row that was selected when removal finished; the service has already
            // deleted it on the server.
            ExtraCrewTransactionSummaryResponseList.Remove(removedItem);

            // When the last row is removed, selection, serial numbers, item count and footer
            // totals are left untouched.
            if (ExtraCrewTransactionSummaryResponseList != null && ExtraCrewTransactionSummaryResponseList.Any())
            {
                // Selection moves to the first remaining row, which keeps CanRemoveExtraCrew true
                // while rows remain.
                ExtraCrewTransactionSummaryResponseList.SelectedItem = ExtraCrewTransactionSummaryResponseList.FirstOrDefault();

                //Update list items count 
                var srNo = 1;
                // Renumbers the rows from 1 over a copied list. For example, rows 1, 2 and 3 with
                // row 2 removed become 1 and 2.
                ExtraCrewTransactionSummaryResponseList.ToList().ForEach(x => { x.SerialNumber = srNo; srNo++; });
                // The item count goes to EarningDeductionList, not to the extra crew list itself.
                EarningDeductionList.ListItemCount = ExtraCrewTransactionSummaryResponseList.ItemsCount;
                // A null FinalBalance counts as zero. For example, balances 100, null and 50 give
                // a footer of 150.
                FinalBalanceExtraCrewFooter = ExtraCrewTransactionSummaryResponseList.Sum(x => x.FinalBalance.GetValueOrDefault());
                CalculateExtraCrewFooterTotals();
            }
            IsColumnForExtraDataLoaded = true;
        }

        /// <summary>
        /// Rebuilds the extra crew context menu on every call. Any previous _contextMenuActions
        /// list is cleared and released, and the new list is returned without being stored in that
        /// field.
        /// </summary>
        private List<MenuItem> GetContextMenuForExtraCrewActions()
        {
            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }

            var contextMenuActions = new List<MenuItem>();

            // A null status limits the menu to Crew Logs at most.
            var selectedCrewStatus = default(PayrollStatus?);
            selectedCrewStatus = GetSelectedCrewStatus();

            // Without ActionsVisibility the menu is returned empty.
            if (ActionsVisibility != null)
            {
                if (selectedCrewStatus != null)
                {
                    // Add Adjustment needs both a status that allows adjustments and the
                    // visibility flag.
                    if (CheckCrewStatusForAddAdjustment(selectedCrewStatus.Value) && ActionsVisibility.IsAddAdjustmentVisible)
                    {
                        contextMenuActions.Add(new MenuItem
                        {
                            Command = AddAdjustmentCommand,
                            Label = "Add Adjustment",
                            Icon = "PlusGeometry"
                        });
                    }

                    // Edit Crew Inputs additionally requires CheckCrewSelected to pass.
                    if (CheckCrewStatusForEditStaticInput(selectedCrewStatus) && CheckCrewSelected() && ActionsVisibility.IsEditStaticInputsVisible)
                    {
                        contextMenuActions.Add(new MenuItem
                        {
                            Command = EditSingleCrewInputCommand,
                            Label = "Edit Crew Inputs",
                            Icon = "EditGeometry"
                        });
                    }

                    // View Crew Summary and Remove Extra Crew depend only on their visibility
                    // flags once a status exists.
                    if (ActionsVisibility.IsViewCrewSummaryVisible)
                    {
                        contextMenuActions.Add(new MenuItem
                        {
                            Command = ViewCrewSummaryCommand,
                            Label = "View Crew Summary",
                            Icon = "ViewGeometry"
                        });
                    }

                    if (ActionsVisibility.IsRemoveExtraCrewVisible)
                    {
                        contextMenuActions.Add(new MenuItem
                        {
                            Command = RemoveExtraCrewCommand,
                            Label = "Remove Extra Crew",
                            Icon = "RemoveGeometry"
                        });
                    }
                }

                // Crew Logs ignores the crew status and is shown whenever its flag is set.
                if (ActionsVisibility.IsCrewLogVisible)
                {
                    contextMenuActions.Add(new MenuItem
                    {
                        Command = CrewLogCommand,
                        Label = "Crew Logs",
                        Icon = "EngineLogBook"
                    });
                }
            }

            return contextMenuActions;
        }

        private bool CanExportBulkAdjustmentSingleTypeFile()
        {
            // Always true, so the single-type export command is always enabled.
            return true;
        }

        /// <summary>
        /// Opens the single-type export dialog with the client and pay period values passed by key;
        /// nothing happens without a selected pay period.
        /// </summary>
        private void ExportBulkAdjustmentSingleTypeFile()
        {
            if (PayPeriodListSelectedItem != null)
            {
                var forwardingParameters = new Dictionary<string, object>();
                forwardingParameters.Add("ClientName", ClientName);
                forwardingParameters.Add("ClientId", _clientId);
                forwardingParameters.Add("PayPeriodDescription", PayPeriodListSelectedItem.PayName);
                forwardingParameters.Add("PayId", PayPeriodListSelectedItem.PayId);

                VMService.ModuleNavigationService.GrossPayroll.NavigateToExportBulkAdjustmentFileDialog_MV(NavigationContext, forwardingParameters);
            }
        }

        private bool CanExportBulkAdjustmentMultiTypeFile()
        {
            // Always true; the null and blank checks happen inside the handler instead.
            return true;
        }

        /// <summary>
        /// Asks the server to start a multi-type bulk adjustment export batch for the selected pay
        /// period. Success is judged only by getting back a non-blank export id; no file is
        /// produced here.
        /// </summary>
        private async void ExportBulkAdjustmentMultiTypeFile()
        {
            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
            {
                // Releases the old token before reading the current one, so the export runs under
                // a fresh token.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                string _exportId = null;

                AddIsBusy();
                try
                {
                    _exportId = await VMService.DataService.GrossPayrollServiceCoreAPI.ExportPayrollBulkAdjustmentMultiTypeTemplateBatch_MV(PayPeriodListSelectedItem.PayId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves _exportId null, so the failure alert is shown.
                if (!string.IsNullOrWhiteSpace(_exportId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Export multi type bulk adjustment process request initialized successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Export multi type bulk adjustment process request initialization failed.");
                }
            }
        }

        private bool CanImportBulkAdjustmentMultiTypeFile()
        {
            // Always true; the import handler checks the workbook, template and pay period itself.
            return true;
        }

        /// <summary>
        /// Imports a multi-type bulk adjustment workbook. Each run starts a new request object, so
        /// rows from an earlier import are not carried over.
        /// </summary>
        private async void ImportBulkAdjustmentMultiTypeFile()
        {
            _importBulkAdjustmentMultiTypeRequest = new ImportBulkAdjustmentMultiTypeRequest();

            var token = GetCurrentCancellationToken();

            BulkAdjustmentTemplateMVMultiType templateConfig = null;

            PayrollExportTemplateDetail payrollExportTemplateDetail = null;


            Spire.Xls.Workbook importedWorkbook = new Spire.Xls.Workbook();

            string importErrors;
            // ImportExcelFile returns the workbook and reports problems through importErrors; any
            // error text ends the import with a plain alert.
            importedWorkbook = ImportExcelFile(out importErrors, true);

            if (!string.IsNullOrWhiteSpace(importErrors))
            {
                VMService.DialogService.Alert(importErrors);
            }
            else
            {
                // A null workbook or one without worksheets ends the import silently.
                if (importedWorkbook != null && importedWorkbook.Worksheets != null && importedWorkbook.Worksheets.Any())
                {
                    // Both configuration fetches run at the same time, and their callbacks store
                    // the results in the locals before the checks below.
                    await Task.WhenAll(FetchPayrollBulkAdjustmentMultitTypeExcelConfigurationAsync(_tempobj != null ? _tempobj.ClientIdentifier : default, token, (result) =>
                    {
                        templateConfig = result;
                    }),
                    FetchPayrollExportTemplateDetailsAsync(ExportTemplateTypes.CrewAdjustmentBulkUploadMasterExcelAccessMV, token, (result) =>
                    {
                        payrollExportTemplateDetail = result;
                    }));

                    if (templateConfig != null)
                    {
                        // The template id cell's row and column come from the client's
                        // configuration, not fixed positions; a missing or mismatched id ends the
                        // import with the invalid-file alert.
                        var templateId = importedWorkbook.Worksheets[0][templateConfig.TemplateId.row, templateConfig.TemplateId.column].Value;

                        // The client currency is read from the fixed cell at row 3, column 7 of
                        // the first sheet, unlike the cells that come from the configuration.
                        _bulkAdjustmentExcelclientCurrency = importedWorkbook.Worksheets[0][3, 7].Value;

                        // The file must carry the key of the same export template type the
                        // configuration was fetched for; otherwise the invalid-format alert is
                        // shown.
                        if (!string.IsNullOrWhiteSpace(templateId) && templateId == EnumsHelper.GetKeyValue(ExportTemplateTypes.CrewAdjustmentBulkUploadMasterExcelAccessMV))
                        {
                            // The period id cell position also comes from the configuration, and
                            // the id must equal the selected pay period's PayId.
                            _importBulkAdjustmentMultiTypeRequest.PayrollPeriodId = importedWorkbook.Worksheets[0][templateConfig.PeriodId.row, templateConfig.PeriodId.column].Value;

                            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_importBulkAdjustmentMultiTypeRequest.PayrollPeriodId) && _importBulkAdjustmentMultiTypeRequest.PayrollPeriodId == PayPeriodListSelectedItem.PayId)
                            {
                                // to get crew list not having PPC values 
                                List<PayrollCrewIncludeExcludeDetail> includeExcludePayroll = null;

                                try
                                {
                                    // A cancelled lookup leaves the list null, and the import
                                    // carries on.
                                    includeExcludePayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(PayPeriodListSelectedItem.PayId, null, GetCurrentCancellationToken());
                                }
                                catch (OperationCanceledException)
                                {
                                }

                                // Records which pay period this import was built for, separately
                                // from later changes to the selection.
                                _importPayPeriodId = PayPeriodListSelectedItem.PayId;

                                _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList = new List<ImportBulkAdjustmentMultiTypeResponse>();

                                // Data rows start right after the configured header row and run up
                                // to the sheet's row count. Columns are fixed: 1 to 8 hold text
                                // fields, 9 the amount and 10 the adjustment type id.
                                for (int count = 0, i = templateConfig.ColumnHeader.row + 1; i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
                                {
                                    ImportBulkAdjustmentMultiTypeResponse crewDetail = new ImportBulkAdjustmentMultiTypeResponse();
                                    crewDetail.PpcId = importedWorkbook.Worksheets[0][i, 1].Value;
                                    crewDetail.VesselName = importedWorkbook.Worksheets[0][i, 2].Value;
                                    crewDetail.CrewFullName = importedWorkbook.Worksheets[0][i, 3].Value;
                                    crewDetail.CrewPCN = importedWorkbook.Worksheets[0][i, 4].Value;
                                    crewDetail.MovementType = importedWorkbook.Worksheets[0][i, 5].Value;
                                    crewDetail.ServicePeriod = importedWorkbook.Worksheets[0][i, 6].Value;
                                    crewDetail.CrewRank = importedWorkbook.Worksheets[0][i, 7].Value;
                                    crewDetail.AdjustmentType = importedWorkbook.Worksheets[0][i, 8].Value;
                                    crewDetail.AdjustmentTypeId = importedWorkbook.Worksheets[0][i, 10].Value;

                                    // A failed parse leaves amount at 0. For example, "abc"
                                    // becomes 0, which ValidateRecord then reports as an invalid
                                    // amount rather than as a parse error.
                                    var adjustmentValue = decimal.TryParse(importedWorkbook.Worksheets[0][i, 9].Value, out var amount);

                                    crewDetail.Amount = amount;
                                    // Validation runs on every row before the vessel filter below,
                                    // and its message travels with the record.
                                    crewDetail.ErrorMessage = ValidateRecord(crewDetail);

                                    count++;


                                    // Rows with a blank vessel name are skipped, which drops
                                    // trailing empty rows. It also means the "mandatory details
                                    // missing" message is never kept for a row missing only its
                                    // vessel name.
                                    if (!string.IsNullOrWhiteSpace(crewDetail.VesselName))
                                    {
                                        _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Add(crewDetail);
                                    }

                                }

                                if (_importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Any())
                                {
                                    // Further checking and submission continue in
                                    // ImportMultiTypeBulkAdjustmentValidation.
                                    ImportMultiTypeBulkAdjustmentValidation();
                                }
                                else
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "No records to import.");
                                }
                            }
                            else
                            {
                                // A pay period mismatch and a template id mismatch both show this
                                // same message.
                                VMService.DialogService.AlertOnUI(MessageType.Error, $"Invalid file format for pay period '{PayPeriodListSelectedItem?.PayName}' of client '{_tempobj.ClientName}'.");
                            }
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, $"Invalid file format for pay period '{PayPeriodListSelectedItem?.PayName}' of client '{_tempobj.ClientName}'.");
                        }
                    }
                    else
                    {
                        // Also reached when the client id is blank, because the configuration
                        // fetch then skips the service call and reports null.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Configuration for excel not found.");
                    }
                }
            }

            // The imported workbook is disposed whichever branch ran.
            if (importedWorkbook != null)
            {
                importedWorkbook.Dispose();
            }
        }

        /// <summary>
        /// Returns null for a valid row, otherwise the error text. Missing fields with amount 5
        /// give "Mandatory transaction details are missing." Missing fields with amount 0 give " -
        /// Mandatory transaction details are missing." followed by "\n - Amount cannot be negative
        /// or null." A bad amount alone gives "Amount cannot be negative or null." A zero amount
        /// counts as invalid too.
        /// </summary>
        private string ValidateRecord(ImportBulkAdjustmentMultiTypeResponse crewDetail)
        {
            string _record_result = null;
            if (crewDetail != null)
            {
                if (!(
                        !string.IsNullOrWhiteSpace(crewDetail.VesselName) &&
                        !string.IsNullOrWhiteSpace(crewDetail.CrewFullName) &&
                        !string.IsNullOrWhiteSpace(crewDetail.MovementType) &&
                        !string.IsNullOrWhiteSpace(crewDetail.ServicePeriod) &&
                        !string.IsNullOrWhiteSpace(crewDetail.AdjustmentType) &&
                        !string.IsNullOrWhiteSpace(crewDetail.AdjustmentTypeId)))
                {
                    // The leading " - " is used only when an amount message will follow, so the
                    // combined text reads as two dashed lines.
                    _record_result = (crewDetail.Amount != null &&
                            crewDetail.Amount > 0)
                        ? "Mandatory transaction details are missing."
                        : " - Mandatory transaction details are missing.";
                }

                if (crewDetail.Amount == null || crewDetail.Amount <= 0)
                {
                    if (!string.IsNullOrWhiteSpace(_record_result))
                    {
                        _record_result += "\n - Amount cannot be negative or null.";
                    }
                    else if (string.IsNullOrWhiteSpace(_record_result))
                    {
                        _record_result = "Amount cannot be negative or null.";
                    }
                }
            }
            return _record_result;
        }

        /// <summary>
        /// Skips the service call for a blank client id. The callback always runs, with null after
        /// a skip or a cancellation, so the caller can rely on it being invoked.
        /// </summary>
        private async Task FetchPayrollBulkAdjustmentMultitTypeExcelConfigurationAsync(string clientId, CancellationToken token, Action<BulkAdjustmentTemplateMVMultiType> onCompleted)
        {
            BulkAdjustmentTemplateMVMultiType templateConfig = null;

            if (!string.IsNullOrWhiteSpace(clientId))
            {
                AddIsBusy();
                try
                {
                    templateConfig = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollBulkAdjustmentMVMultiTypeExcelConfiguration(clientId, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            onCompleted?.Invoke(templateConfig);
        }

        /// <summary>
        /// Submits the import batch; any non-null request id counts as accepted. Saving happens
        /// later on the server and is announced by a system notification.
        /// </summary>
        private async void ImportMultiTypeBulkAdjustments(ImportBulkAdjustmentMultiTypeRequest importFile)
        {
            AddIsBusy();
            _bulkAdjustmentMultiTypeImportRequestId = null;

            try
            {
                // The request id is cleared before the call, so a cancelled request leaves it
                // null and the failure message is shown.
                _bulkAdjustmentMultiTypeImportRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportPayrollBulkAdjustmentMultiTypeBatch_MV(importFile, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }

            if (_bulkAdjustmentMultiTypeImportRequestId != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "The adjustment excel file will be saved shortly. You will get a system notification once it is saved.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Import failed.");
            }

            // The busy state is cleared only after the result alert has been raised.
            RemoveIsBusy();
        }

        private bool CanImportBulkAdjustmentSingleTypeFile()
        {
            // Always true, so the single-type import command is never disabled by this check.
            return true;
        }

        #endregion
    }
}
