/*
 * Part of the payroll item view model that validates and prepares a multi-type bulk adjustment
 * import, plus crew-input navigation and loading of client header details. Rows read from a sheet
 * sit in the shared _validTransactionsInSheet, _invalidTransactionsInSheet and the pending
 * _importBulkAdjustmentMultiTypeRequest. Validation errors are merged with sheet-level errors, and
 * the matching rows are taken out of the pending request. The duplicate check then asks the
 * service for duplicates, strips them and either shows a duplicate dialog or goes straight to
 * BulkAdjustmentFinalList. That method stamps each remaining row with a reason and opens the
 * transaction dialog that carries out the import.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;

    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using GalaSoft.MvvmLight.CommandWpf;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using Contracts = EvraTo.Contracts;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model;

    using EvraTo.Framework.Resource.Common;
    using EvraTo.Framework.Resource.Extensions;
    using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;

    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Resource;
    using Telerik.Windows.Spreadsheet.Dialogs;
    using EvraTo.Framework.Resource.Dictionary;
    using EvraTo.DataServices.ShipSure.DAL;
    using System.Data;

    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Converts each sheet-level invalid transaction into the server validation response shape
        /// and appends it to the given errors. CrewPCN becomes PcnId and AdjustmentTypeId becomes
        /// PsnId, the same key pair that RemoveMultiTypeInvalidAdjustments matches on. When there
        /// are no sheet-level invalid rows, the input is returned unchanged, even if it is null.
        /// </summary>
        private List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse> AddInvalidTransactionsInSheetToValidationErrors(List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse> validationErrors)
        {
            if (_invalidTransactionsInSheet != null && _invalidTransactionsInSheet.Any())
            {
                var invalidTransactionsInSheet = _invalidTransactionsInSheet.Select(transaction => new ValidateZENNOZAMultiTypeBulkAdjustmentResponse
                {
                    PpcId = transaction.PpcId,
                    PcnId = transaction.CrewPCN,
                    CrewFullName = transaction.CrewFullName,
                    RankDescription = transaction.CrewRank,
                    PsnId = transaction.AdjustmentTypeId,
                    ErrorDescription = transaction.ErrorMessage
                }).ToList();

                if (validationErrors == null)
                {
                    // A null input gets a fresh list, so the caller still receives the sheet
                    // errors.
                    validationErrors = new List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse>(invalidTransactionsInSheet);
                }
                else
                {
                    // AddRange changes the caller's list in place, so the caller's reference also
                    // sees the added rows.
                    validationErrors.AddRange(invalidTransactionsInSheet);
                }
            }
            return validationErrors;
        }

        /// <summary>
        /// Collects every row that must not be imported, marks why it failed, and removes those
        /// rows from the pending request. invalidAdjustmentDetails must be non-null whenever valid
        /// sheet rows exist, because ForEach is called on it.
        /// </summary>
        private List<ImportBulkAdjustmentMultiTypeResponse> RemoveMultiTypeInvalidAdjustments(List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse> invalidAdjustmentDetails)
        {
            List<ImportBulkAdjustmentMultiTypeResponse> invalidCrewAdjustmentDetailList = new List<ImportBulkAdjustmentMultiTypeResponse>();

            if (this._validTransactionsInSheet != null && this._validTransactionsInSheet.Any())
            {
                invalidAdjustmentDetails.ForEach(invalidAdjustment =>
                {
                    // A valid sheet row counts as invalid when its PpcId and AdjustmentTypeId
                    // match the error's PpcId and PsnId.
                    if (_validTransactionsInSheet.Any(validAdjustment => string.Equals(validAdjustment.PpcId, invalidAdjustment.PpcId) && string.Equals(validAdjustment.AdjustmentTypeId, invalidAdjustment.PsnId)))
                    {
                        var adjustments = _validTransactionsInSheet.Where(validAdjustment => string.Equals(validAdjustment.PpcId, invalidAdjustment.PpcId) && string.Equals(validAdjustment.AdjustmentTypeId, invalidAdjustment.PsnId)).ToList();
                        if (adjustments != null && adjustments.Any())
                        {
                            // Empty messages, or messages equal to this error, are replaced;
                            // otherwise the error is appended on a new line. Example: an existing
                            // "A" plus error "B" gives "A" + newline + "B", while an existing "B"
                            // plus error "B" stays "B".
                            adjustments.ForEach(adjustment => adjustment.ErrorMessage = (string.IsNullOrWhiteSpace(adjustment.ErrorMessage) ||
                                                                                        string.Equals(adjustment.ErrorMessage, invalidAdjustment.ErrorDescription))
                                                                                        ? invalidAdjustment.ErrorDescription : adjustment.ErrorMessage + System.Environment.NewLine + invalidAdjustment.ErrorDescription);
                            // One row can match several errors and be added more than once; the
                            // Distinct on return collapses such repeats.
                            invalidCrewAdjustmentDetailList.AddRange(adjustments);
                        }
                    }
                });
            }

            if (this._invalidTransactionsInSheet != null && this._invalidTransactionsInSheet.Any())
            {
                // Rows already rejected while reading the sheet are always part of the invalid
                // set.
                invalidCrewAdjustmentDetailList.AddRange(this._invalidTransactionsInSheet);
            }

            if (this._importBulkAdjustmentMultiTypeRequest != null && this._importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList != null &&
                this._importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Any())
            {
                // Each collected row is removed from the pending request, so only rows with no
                // known error reach the duplicate check and the import.
                invalidCrewAdjustmentDetailList.ForEach(adjustment => this._importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Remove(adjustment));
            }
            return invalidCrewAdjustmentDetailList.Distinct().ToList();
        }


        /// <summary>
        /// Fire-and-forget entry point that callers cannot await. It expects
        /// _importBulkAdjustmentMultiTypeRequest to be non-null, because it is dereferenced without
        /// a check. Each pending row is reduced to period header id, adjustment id and amount
        /// before the duplicate lookup.
        /// </summary>
        public async void MultiTypeBulkAdjustmentDuplicateCheck()
        {
            if (_importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Any())
            {
                List<BulkAdjustmentMultiTypeTransactionDetails> crewDetailList = _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Select(x => new BulkAdjustmentMultiTypeTransactionDetails()
                {
                    PeriodTransactionHeaderId = x.PpcId,
                    AdjustmentId = x.AdjustmentTypeId,
                    Value = x.Amount
                }).ToList();

                // Cancels any earlier request first, so only the latest call's token is live.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                List<BulkAdjustmentMultiTypeTransactionDetails> duplicateCrewAdjustmentDetail = null;
                // The busy counter is released in the finally block, so the indicator clears on
                // success, cancellation or failure.
                this.AddIsBusy();
                try
                {
                    // If the call is cancelled, the import ends here.
                    duplicateCrewAdjustmentDetail = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetDuplicteTransactionDetailsForImport_MV(crewDetailList, token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (duplicateCrewAdjustmentDetail != null && duplicateCrewAdjustmentDetail.Any())
                {
                    // Duplicates are removed from the pending request before the dialog opens.
                    // Passing BulkAdjustmentFinalList lets the dialog continue the import with the
                    // rows that remain.
                    List<ImportBulkAdjustmentMultiTypeResponse> duplicateRecordList = RemoveMultiTypeBulkAdjustmentDuplicateRecord(duplicateCrewAdjustmentDetail);

                    this.VMService.ModuleNavigationService.GrossPayroll.
                        NavigateImportDuplicateBulkAdjustmentDialogView_MV(this.NavigationContext, this.ClientName, this._status,
                             this.PayPeriodListSelectedItem.PayName, this.VesselCurrency, duplicateRecordList, this.BulkAdjustmentFinalList);
                }
                else
                {
                    this.BulkAdjustmentFinalList();
                }
            }
            else
            {
                // Reached when the pending request has no rows.
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "No records to import.");
            }
        }

        /// <summary>
        /// For each duplicate reported by the service, takes the first pending row with the same
        /// PpcId, AdjustmentTypeId and amount value, then removes a matching row from the pending
        /// request. The result keeps the service's order, and an entry is null when no pending row
        /// matches. Amount must have a value on the rows that are compared.
        /// </summary>
        public List<ImportBulkAdjustmentMultiTypeResponse> RemoveMultiTypeBulkAdjustmentDuplicateRecord(List<BulkAdjustmentMultiTypeTransactionDetails> duplicateCrewAdjustmentDetail)
        {
            var duplicateRecords = new List<ImportBulkAdjustmentMultiTypeResponse>();
            duplicateCrewAdjustmentDetail.ForEach(invalidAdjustment =>
                      duplicateRecords.Add(_importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Where(input => (input.PpcId == invalidAdjustment.PeriodTransactionHeaderId
                      && input.AdjustmentTypeId == invalidAdjustment.AdjustmentId
                      && input.Amount.Value == invalidAdjustment.Value)).FirstOrDefault()));
            duplicateCrewAdjustmentDetail.ForEach(invalidAdjustment => _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Remove(_importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Where(input => (input.PpcId
            == invalidAdjustment.PeriodTransactionHeaderId
            && input.AdjustmentTypeId == invalidAdjustment.AdjustmentId
            && input.Amount.Value == invalidAdjustment.Value)).FirstOrDefault()));
            return duplicateRecords;
        }
        /// <summary>
        /// Final step before import. It runs either directly after a clean duplicate check or as
        /// the duplicate dialog's callback, so it acts on whatever rows are still pending at that
        /// moment.
        /// </summary>
        public void BulkAdjustmentFinalList()
        {
            if (_importBulkAdjustmentMultiTypeRequest != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Any())
            {
                _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.ForEach(transaction =>
                {
                    // Substring(3, 8) needs a PayName of at least 11 characters, or it throws.
                    // Example: a PayName of "XYZABCDEFGH" contributes "ABCDEFGH" to the reason.
                    // The time part uses the current culture's default format.
                    transaction.AdjustmentReason = string.Format("Bulk adjustment from excel - {0}_{1}_{2}", this.ClientName, PayPeriodListSelectedItem.PayName.Substring(3, 8), DateTime.Now.ToString()); ;
                });
                // ImportMultiTypeBulkAdjustments is handed to the dialog as the action that
                // performs the actual import.
                this.VMService.ModuleNavigationService.GrossPayroll.
                           NavigateBulkAdjustmentMultiTypeTransactionDialogView_MV(this.NavigationContext, this.ClientName, this._status,
                                this.PayPeriodListSelectedItem.PayName, this.VesselCurrency, _importBulkAdjustmentMultiTypeRequest, ImportMultiTypeBulkAdjustments);
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "No records to import.");
            }
        }

        void SetSyncRequestId(string requestId)
        {
            _syncCrewBatchResponse = requestId;
        }

        /// <summary>
        /// Opens one of two crew input editors, depending on whether the extra crew grid is shown.
        /// Each editor receives its own parameter shape.
        /// </summary>
        private void EditCrewStaticInput()
        {
            if (this.IsExtraCrewGridVisible)
            {
                var nav = new Dictionary<string, object>();
                // With no pay period selected, the dictionary carries only ClientId.
                nav.Add("ClientId", _clientId);

                if (this.PayPeriodListSelectedItem != null)
                {
                    // The key "PayRollPeriodDate" carries PayDays, not a date.
                    nav.Add("PayRollPeriodDate", this.PayPeriodListSelectedItem != null ? this.PayPeriodListSelectedItem.PayDays : 0);
                    nav.Add("PayPeriodId", this.PayPeriodListSelectedItem.PayId);
                    nav.Add("PayRollPeriodStartDate", this.PayPeriodListSelectedItem.PayPeriodStartDate);
                    nav.Add("PayRollPeriodEndDate", this.PayPeriodListSelectedItem.PayPeriodEndDate);
                }

                this.VMService.ModuleNavigationService.GrossPayroll.NavigateToEditExtraCrewInput_MV(this.NavigationContext, nav);
            }
            else
            {
                // The request stays null unless a pay period and the entity of _tempobj are both
                // available. Navigation still happens, with SharedObject null and PayDays 0.
                PayrollSummaryRequest request = null;

                if (this.PayPeriodListSelectedItem != null && this._tempobj != null && this._tempobj.Entity != null)
                {
                    request = new PayrollSummaryRequest
                    {
                        FromDate = this.PayPeriodListSelectedItem.PayPeriodStartDate,
                        ToDate = this.PayPeriodListSelectedItem.PayPeriodEndDate,
                        PayId = this.PayPeriodListSelectedItem.PayId,
                        VesselId = this._tempobj.Entity.VesselIdentifier,
                        TransactionMonth = this.PayPeriodListSelectedItem.PayPeriodStartDate,
                        StatusId = this.PayPeriodListSelectedItem.PalIdStatus,
                        ClientId = this._tempobj.Entity.ClientIdentifier,
                        IsDirectEmploymentClient = false
                    };
                }

                EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter nav = new EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter
                {
                    SharedObject = request,
                    ClientSetupId = this._clientId,
                    PayDays = this.PayPeriodListSelectedItem != null ? this.PayPeriodListSelectedItem.PayDays : 0,
                };

                this.VMService.ModuleNavigationService.GrossPayroll.NavigateEditCrewInput_MV(this.NavigationContext, nav);
            }
        }

        /// <summary>
        /// Loads client header settings and copies them into both view model properties and
        /// _tempobj. A blank clientId does nothing.
        /// </summary>
        private async Task GetClientHeaderDetail(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                ClientSetUpResponse clientEntity = null;
                this.AddIsBusy();
                try
                {
                    clientEntity = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail_MV(clientId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // Results are applied only while _tempobj exists, so a missing holder discards the
                // fetched values.
                if (clientEntity != null && this._tempobj != null)
                {
                    this.AllotmentFileOption = clientEntity.AllotmentFileOptionDescription;
                    // True only when AllotmentFileOption is exactly 0; null or any other value
                    // gives false.
                    this.IncludeAllotmentInTransaction = (clientEntity.AllotmentFileOption != null && clientEntity.AllotmentFileOption == 0) ? true : false;
                    // Example: an id of "AC1" and a name of "Main" give "AC1 - Main". A null or
                    // empty id shows "NA".
                    this.AccountingCompany = !string.IsNullOrEmpty(clientEntity.AccountingCompanyId) ? clientEntity.AccountingCompanyId + " - " + clientEntity.AccountingCompanyName : "NA";

                    // Chained assignments keep the private field, the bound property and _tempobj
                    // holding the same value.
                    this._tempobj.FrequencyIdentifier = this._payFrequencyId = clientEntity.FrequencyIdentifier;
                    this._tempobj.FrequencyDescription = this.PayFrequency = clientEntity.FrequencyDescription;
                    this._tempobj.VesselCurrencyId = this.VesselCurrency = clientEntity.VesselCurrencyId;
                    this._tempobj.VesselIdentifier = clientEntity.VesselIdentifier;
                    this._tempobj.AccountingCompanyId = clientEntity.AccountingCompanyId;
                    this._tempobj.AccountingCompanyName = clientEntity.AccountingCompanyName;
                    this._tempobj.ClientIsFirstSetupTemplate = clientEntity.ClientIsFirstSetupTemplate;
                    this._tempobj.EditInitial = clientEntity.EditInitial;
                    this._tempobj.ChartHeaderIdentifier = clientEntity.ChartHeaderIdentifier;

                    // A null onboard flag is treated as not onboard.
                    this._tempobj.IsVesselOnboard = this.IsVesselOnboard = (clientEntity.IsVesselOnboard ?? false);
                    this.IsTimesheetApplicable = clientEntity.IsTimesheetApplicable.GetValueOrDefault(); ;
                    this.IsPreProcessEstimatesRequired = clientEntity.AllowPreProcessEstimates;
                    this.IsMultiVesselClient = clientEntity.IsMultiVessel;

                    // Pushes shared context to the crew child view model. VesselName is set only
                    // when _tempobj is not multi-vessel and is null otherwise.
                    if (this.CrewViewModel != null)
                    {
                        this.CrewViewModel.VesselCurrency = this.VesselCurrency;
                        this.CrewViewModel.PeriodDate = this.PayPeriodListSelectedItem != null ? this.PayPeriodListSelectedItem.PayPeriodStartAndEndDate : null;
                        this.CrewViewModel.VesselName = (this._tempobj != null && this._tempobj.Entity != null && !this._tempobj.IsMultiVessel) ? this._tempobj.Entity.VesselName : null;
                        this.CrewViewModel.IsMultiVesselClient = clientEntity.IsMultiVessel;
                    }
                }
            }
        }

        private void SetOnboardVesselActions()
        {
            // Hides the send allotment, import, import allotment and send to master actions.
            // Nothing in this method turns them back on.
            this.ActionsVisibility.IsSendAllotmentVisible = this.ActionsVisibility.IsImportVisible = this.ActionsVisibility.IsImportAllotmentVisible = this.ActionsVisibility.IsSendToMasterVisible = false;
        }
    }
}
