/*
 * Sends payroll import requests for bulk multi-type adjustments and CALNEVIO seniority rates,
 * loads client header detail into the shared _tempobj and the crew child view model, keeps
 * additional-column visibility flags in step with the user's column picks, and opens the audit log
 * view for a crew member or the vessel. Crew selection is read from the CrewViewModel grid when
 * IsCrewOnBoardDetailsViewVisible is true and from EarningDeductionList otherwise, and every check
 * method follows that same split. Each import clears its request-id field, brackets the service
 * call with AddIsBusy/RemoveIsBusy and reports the outcome with an alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {

        #region Instance Variable
        #endregion Instance Variable
        #region Properties
        #endregion Properties
        #region View Models
        #endregion View Models
        #region Visibility Properties

        #endregion Visibility Properties

        #region Public Methods

        /// <summary>
        /// Stamps every adjustment row with a generated reason, then opens the confirmation dialog
        /// and hands it ImportMultiTypeBulkAdjustments as the method to import with. No service
        /// call is made here.
        /// </summary>
        public void BulkAdjustmentFinalList()
        {
            if (_importBulkAdjustmentMultiTypeRequest != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Any())
            {
                _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.ForEach(transaction =>
                {
                    // Substring(3, 8) reads characters 3 through 10 of PayName, so PayName must
                    // have at least 11 characters and PayPeriodListSelectedItem must be set. The
                    // timestamp uses the current culture's default date format.
                    transaction.AdjustmentReason = $"Bulk adjustment from excel - {ClientName}_{PayPeriodListSelectedItem.PayName.Substring(3, 8)}_{DateTime.Now.ToString()}";
                });
                VMService.ModuleNavigationService.GrossPayroll.NavigateBulkAdjustmentMultiTypeTransactionDialogView(NavigationContext, this.ClientName, _vesselCurrency, _status, this.PayPeriodListSelectedItem.PayName, _importBulkAdjustmentMultiTypeRequest, ImportMultiTypeBulkAdjustments);
            }
            else
            {
                // A null request, a null detail list or an empty detail list all end here, and no
                // dialog is opened.
                VMService.DialogService.AlertOnUI(MessageType.Error, "No records to import.");
            }
        }

        #endregion Public Methods

        #region Commands

        private async void ImportMultiTypeBulkAdjustments(ImportBulkAdjustmentMultiTypeRequest importFile)
        {
            // The busy indicator stays on until the alert has been shown.
            AddIsBusy();
            _bulkAdjustmentMultiTypeImportRequestId = null;
            try
            {
                // The token is the one current when the call starts. Cancellation is swallowed,
                // which leaves the id null, so a cancelled import reports "Import failed."
                _bulkAdjustmentMultiTypeImportRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportPayrollBulkAdjustmentMultiTypeBatch(importFile, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }

            // The request id field is cleared before the call, so it is only set when this
            // call succeeds.
            if (_bulkAdjustmentMultiTypeImportRequestId != null)
                VMService.DialogService.AlertOnUI(MessageType.Success, "The adjustment excel file will be saved shortly. You will get a system notification once it is saved.");
            else
                VMService.DialogService.AlertOnUI(MessageType.Error, "Import failed.");
            RemoveIsBusy();
        }

        /// <summary>
        /// The period id is taken from _importPayPeriodId and overwrites whatever the caller set.
        /// The import runs only when that id is not blank and the file has at least one seniority
        /// rate row. Otherwise the method returns with no alert and no busy state.
        /// </summary>
        private async void ImportCALNEVIOSenorityRate(ImportPayrollSeniorityRateRequest importFile)
        {
            importFile.PayrollPeriodId = _importPayPeriodId;
            if (importFile != null && !String.IsNullOrWhiteSpace(importFile.PayrollPeriodId) && importFile.CrewSeniorityRateList.Any())
            {
                AddIsBusy();
                _crewDetailCALNEVIORequestId = null;
                try
                {
                    // One service call covers both modes. IsApplySeniorityRates only changes the
                    // wording of the messages below.
                    _crewDetailCALNEVIORequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportCALNEVIOSeniorityRateFileTemplateBatch(importFile, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }

                var type = MessageType.Success;
                string message;
                // As with the bulk import, the request id is cleared before the call, so the
                // result shown reflects this call.
                if (_crewDetailCALNEVIORequestId != null)
                {
                    message = importFile.IsApplySeniorityRates ? "The CALNEVIO seniority rates will be applied shortly. You will get a system notification once it is saved." : "The CALNEVIO excel file will be saved shortly. You will get a system notification once it is saved.";
                    type = MessageType.Success;
                }
                else
                {
                    message = importFile.IsApplySeniorityRates ? "Failed to apply seniority rates." : "Failed to import CALNEVIO excel file.";
                    type = MessageType.Error;
                }
                VMService.DialogService.AlertOnUI(type, message);
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Overwrites any earlier id; passing null clears it.
        /// </summary>
        private void SetSyncRequestId(string requestId)
        {
            _syncCrewBatchResponseId = requestId;
        }

        /// <summary>
        /// Builds the edit-crew navigation parameter from the selected pay period and the current
        /// client entity. When either is missing, SharedObject is null and PayDays falls back to 0,
        /// but navigation still happens.
        /// </summary>
        private void EditCrewStaticInput()
        {
            PayrollSummaryRequest request = null;
            if (PayPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null)
            {
                // TransactionMonth takes the period start date, so it carries the full start date
                // and not only a month.
                request = new PayrollSummaryRequest
                {
                    FromDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                    ToDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                    PayId = PayPeriodListSelectedItem.PayId,
                    VesselId = _tempobj.Entity.VesselIdentifier,
                    TransactionMonth = PayPeriodListSelectedItem.PayPeriodStartDate,
                    StatusId = PayPeriodListSelectedItem.PalIdStatus,
                    ClientId = _tempobj.Entity.ClientIdentifier
                };
            }
            GrossPayrollNavParameter gRNavParameter = new GrossPayrollNavParameter
            {
                SharedObject = request,
                ClientSetupId = _clientId,
                VesselName = _tempobj?.VesselName,
                PayDays = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayDays : 0,
            };

            VMService.ModuleNavigationService.GrossPayroll.NavigateEditCrewInput(NavigationContext, gRNavParameter);
        }

        /// <summary>
        /// Fetches the client header and copies its settings into this view model, _tempobj and
        /// CrewViewModel. A blank clientId does nothing. The current cancellation token is released
        /// and a new one created before the call, so the request uses a token of its own.
        /// </summary>
        private async Task GetClientHeaderDetail(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                ClientSetUpResponse clientEntity = null;

                AddIsBusy();
                try
                {
                    PayrollClientHeaderRequest request = new PayrollClientHeaderRequest
                    {
                        ClientId = clientId,
                    };
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // The busy state is removed in finally, so it clears on success, cancellation
                    // or error before any results are applied.
                    RemoveIsBusy();
                }
                // Nothing is changed when the call was cancelled or returned null, or when
                // _tempobj is null, so earlier values stay as they were.
                if (clientEntity != null && _tempobj != null)
                {
                    this.AllotmentFileOption = clientEntity.AllotmentFileOptionDescription;
                    // Only option 0 includes allotments in transactions; any other value turns
                    // them off.
                    IncludeAllotmentInTransaction = clientEntity.AllotmentFileOption == 0;
                    // For example, id "AC1" with name "Main" shows "AC1 - Main". A blank id shows
                    // "NA" even when a name exists.
                    this.AccountingCompany = !String.IsNullOrWhiteSpace(clientEntity.AccountingCompanyId) ? clientEntity.AccountingCompanyId + " - " + clientEntity.AccountingCompanyName : "NA";
                    _isOverdueContactRestricted = clientEntity.RestrictOverdueContracts;
                    // Chained assignments write the same value to the local field or property and
                    // to _tempobj, keeping the two in step.
                    _payFrequencyId = _tempobj.FrequencyIdentifier = clientEntity.FrequencyIdentifier;
                    PayFrequency = _tempobj.FrequencyDescription = clientEntity.FrequencyDescription;
                    VesselCurrency = _tempobj.VesselCurrencyId = clientEntity.VesselCurrencyId;
                    _tempobj.VesselIdentifier = clientEntity.VesselIdentifier;
                    _tempobj.AccountingCompanyId = clientEntity.AccountingCompanyId;
                    _tempobj.AccountingCompanyName = clientEntity.AccountingCompanyName;
                    _tempobj.ClientIsFirstSetupTemplate = clientEntity.ClientIsFirstSetupTemplate;
                    _tempobj.EditInitial = clientEntity.EditInitial;
                    _tempobj.ChartHeaderIdentifier = clientEntity.ChartHeaderIdentifier;
                    // A null onboard flag counts as not onboard.
                    _tempobj.IsVesselOnboard = IsVesselOnboard = clientEntity.IsVesselOnboard ?? false;
                    IsPreProcessEstimatesRequired = clientEntity.AllowPreProcessEstimates;
                    IsSeniorityRateEnabled = clientEntity.EnableSeniorityRate;
                    IsImportOTHoursTA = clientEntity.ImportOTHoursTA;
                    if (CrewViewModel != null)
                    {
                        CrewViewModel.VesselCurrency = this.VesselCurrency;
                        // With no period selected, PeriodDate becomes null. The start and end
                        // dates below are then left unchanged rather than cleared.
                        CrewViewModel.PeriodDate = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayPeriodStartAndEndDate : null;
                        // Multi-vessel setups get a null vessel name; only a single-vessel entity
                        // passes its name down.
                        CrewViewModel.VesselName = _tempobj != null && _tempobj.Entity != null && !_tempobj.IsMultiVessel ? _tempobj.Entity.VesselName : null;
                        if (PayPeriodListSelectedItem != null)
                        {
                            CrewViewModel.PayrollPeriodStartDate = PayPeriodListSelectedItem.PayPeriodStartDate;
                            CrewViewModel.PayrollPeriodEndDate = PayPeriodListSelectedItem.PayPeriodEndDate;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called with the column wrapper that was toggled. Any other object, or null, is ignored.
        /// </summary>
        private void SetSelectedColumnsNumber(object item)
        {
            GrossPayrollAdditionalColumnsWrapper wrapper = null;
            if (item != null)
                wrapper = item as GrossPayrollAdditionalColumnsWrapper;

            if (EarningDeductionList != null && AdditionalColumnsWrapper != null && wrapper != null)
            {
                // The count is rebuilt from every wrapper, not adjusted by one, so it stays right
                // however many toggles came before.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                // The as cast to the nullable enum gives null when AdditionalColumn is not a
                // CrewOnboardAdditionalColumn, so no branch matches. Columns without a branch here
                // only change the count.
                if ((wrapper.AdditionalColumn as CrewOnboardAdditionalColumn?) == CrewOnboardAdditionalColumn.RankCategory)
                {
                    IsRankCategoryVisible = wrapper.IsSelected;
                }
                else if ((wrapper.AdditionalColumn as CrewOnboardAdditionalColumn?) == CrewOnboardAdditionalColumn.StartDate)
                {
                    IsStartDateColumnVisible = wrapper.IsSelected;
                }
                else if ((wrapper.AdditionalColumn as CrewOnboardAdditionalColumn?) == CrewOnboardAdditionalColumn.EndDate)
                {
                    IsEndDateColumnVisible = wrapper.IsSelected;
                }
                else if ((wrapper.AdditionalColumn as CrewOnboardAdditionalColumn?) == CrewOnboardAdditionalColumn.Department)
                {
                    IsDepartmentVisible = wrapper.IsSelected;
                }
            }
        }

        /// <summary>
        /// Builds a string-keyed parameter set for the audit log view from the selected pay period
        /// and the single selected crew row. Keys are literal strings, so renaming one, including
        /// "CrweId", changes what the log view receives. PayPeriodListSelectedItem must be
        /// non-null, the same condition CanCrewLog tests.
        /// </summary>
        private void CrewLog()
        {
            Dictionary<string, object> selectedItem = new Dictionary<string, object>();
            selectedItem.Add("PayId", PayPeriodListSelectedItem.PayId);
            selectedItem.Add("PayName", PayPeriodListSelectedItem.PayName);
            // False marks a crew-level log; VesselLog passes true and sends no crew keys.
            selectedItem.Add("IsVessel", false);
            if (IsCrewOnBoardDetailsViewVisible)
            {
                // With no single row selected, the method does nothing and shows no message.
                if (CrewGridListSelectedItemNullCheck())
                {
                    var crew = CrewViewModel.GetCrewGridListSelectedItem();
                    selectedItem.Add("CrweId", crew.CrewId);
                    selectedItem.Add("PpcId", crew.PpcId);
                    selectedItem.Add("CrewFirstName", crew.FirstName);
                    selectedItem.Add("CrewSurName", crew.LastName);
                    selectedItem.Add("CrewMiddleName", crew.MiddleName);
                    selectedItem.Add("RankDescription", crew.RankDescription);
                    selectedItem.Add("Department", crew.DepartmentName);
                    VMService.ModuleNavigationService.GrossPayroll.GrossPayrollAuditLogView(NavigationContext, selectedItem);
                }
            }
            else
            {
                if (EarningDeductionListSelectedItemNullCheck())
                {
                    // Earning/deduction rows use different property names, such as PPCId and
                    // CrewFirstName, which are mapped onto the same keys as grid rows.
                    var crew = GetEarningDeductionListSelectedItem();
                    selectedItem.Add("CrweId", crew.CrewId);
                    selectedItem.Add("PpcId", crew.PPCId);
                    selectedItem.Add("CrewFirstName", crew.CrewFirstName);
                    selectedItem.Add("CrewSurName", crew.CrewLastName);
                    selectedItem.Add("CrewMiddleName", crew.CrewMiddleName);
                    selectedItem.Add("RankDescription", crew.RankDescription);
                    selectedItem.Add("Department", crew.DepartmentName);
                    VMService.ModuleNavigationService.GrossPayroll.GrossPayrollAuditLogView(NavigationContext, selectedItem);
                }
            }
        }

        /// <summary>
        /// True when exactly one row is selected, that row is not excluded and a pay period is
        /// chosen.
        /// </summary>
        private bool CheckCrewSelected()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                return CrewGridListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null;
            }
            else
            {
                return EarningDeductionListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null;
            }
        }

        /// <summary>
        /// Multi-row form of CheckCrewSelected: no selected row may be excluded.
        /// </summary>
        private bool CheckCrewsSelected()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                return CrewGridListSelectedItemsExcludeCheck() && PayPeriodListSelectedItem != null;
            }
            else
            {
                return EarningDeductionListSelectedItemsExcludeCheck() && PayPeriodListSelectedItem != null;
            }
        }

        /// <summary>
        /// Only requires a single selected row and a period; excluded crew still qualify for the
        /// log.
        /// </summary>
        private bool CanCrewLog()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                return CrewGridListSelectedItemNullCheck() && PayPeriodListSelectedItem != null;
            }
            else
            {
                return EarningDeductionListSelectedItemNullCheck() && PayPeriodListSelectedItem != null;
            }
        }

        private bool CrewGridListSelectedItemExcludeCheck()
        {
            return CrewViewModel != null && CrewViewModel.GetCrewGridListSelectedItem() != null && CrewViewModel.GetCrewGridListSelectedItem().IsExcluded == false;
        }

        private bool CrewGridListSelectedItemsExcludeCheck()
        {
            // An empty but non-null selection passes, because Any finds no excluded item.
            return CrewViewModel != null && CrewViewModel.GetCrewGridListSelectedItems() != null && !CrewViewModel.GetCrewGridListSelectedItems().Any(x => x.IsExcluded == true);
        }

        private bool EarningDeductionListSelectedItemExcludeCheck()
        {
            return GetEarningDeductionListSelectedItem() != null && GetEarningDeductionListSelectedItem().IsExcluded == false;
        }

        private bool EarningDeductionListSelectedItemsExcludeCheck()
        {
            // An empty selection fails here, because GetEarningDeductionListSelectedItems returns
            // null instead of an empty list.
            return GetEarningDeductionListSelectedItems() != null && !GetEarningDeductionListSelectedItems().Any(x => x.IsExcluded == true);
        }

        private bool CrewGridListSelectedItemNullCheck()
        {
            return CrewViewModel != null && CrewViewModel.GetCrewGridListSelectedItem() != null;
        }

        private bool EarningDeductionListSelectedItemNullCheck()
        {
            return EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null;
        }

        private CrewTransactionContracViewModel GetEarningDeductionListSelectedItem()
        {
            // Returns SelectedItem only when exactly one row is selected. For example, with two
            // rows selected it returns null, so the single-crew checks and CrewLog treat a
            // multi-selection as no selection.
            return EarningDeductionList != null && EarningDeductionList.SelectedItems != null && EarningDeductionList.SelectedItems.Count == 1 ? EarningDeductionList.SelectedItem : null;
        }

        private List<CrewTransactionContracViewModel> GetEarningDeductionListSelectedItems()
        {
            // Returns a new list copied from the selection, or null when nothing is selected.
            return EarningDeductionList != null && EarningDeductionList.SelectedItems != null && EarningDeductionList.SelectedItems.Any() ? EarningDeductionList.SelectedItems.ToList() : null;
        }

        /// <summary>
        /// Opens the audit log at vessel level. It silently does nothing unless both _tempobj and a
        /// pay period are present.
        /// </summary>
        private void VesselLog()
        {
            if (_tempobj != null && PayPeriodListSelectedItem != null)
            {
                Dictionary<string, object> selectedItem = new Dictionary<string, object>();
                selectedItem.Add("PayId", PayPeriodListSelectedItem.PayId);
                selectedItem.Add("VesselName", _tempobj.VesselName);
                selectedItem.Add("PayName", PayPeriodListSelectedItem.PayName);
                selectedItem.Add("IsVessel", true);
                VMService.ModuleNavigationService.GrossPayroll.GrossPayrollAuditLogView(NavigationContext, selectedItem);
            }
        }

        private bool CanVesselLog()
        {
            // Does not test _tempobj, so VesselLog can still return without navigating while this
            // reports true.
            return PayPeriodListSelectedItem != null;
        }

        #endregion Commands
    }
}
