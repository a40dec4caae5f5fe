/*
 * Drives a dialog that changes the recovery company of one seafarer recovery line, and with it
 * possibly the entity-vessel auxiliary and the recovery action. Refresh reads a dictionary holding
 * the line, a list-refresh callback and a vessel-aux flag. It builds the company and vessel
 * lookups, seeds them from the line, adds validation rules and then clears the initial-load flag.
 * From then on, picking a company marks the dialog dirty, enables Save and fetches that company's
 * vessel auxiliary. Save validates and asks for confirmation when the action was switched. It then
 * sends one save request, reports the result and, unless the call is cancelled, closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    public class SeafarerRecoveryEditCompanyDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        private string _fcrId;
        private EntSeafarerRecoveriesDetailsResponse _selectedRecovery;
        private string _recoveryAction;
        private CompanyLookupControlViewModel _recoveryCompanyLookup;
        private BaseScrollItem<CompanySearchResponse> _lookupSelectedItem;
        private RelayCommand _saveCommand;
        /// <summary>
        /// Callback taken from the "RefreshAction" entry; it runs only after a save that returns no
        /// error entries, so the caller's list can reload.
        /// </summary>
        private Action _refreshList;
        private AuxiliaryListLookupControlViewModel _entityVesselLookup;
        private bool _isAuxiliaryEntityVesselRequired;
        /// <summary>
        /// Vessel auxiliary short code that is sent on save. It starts from the line's stored code
        /// and afterwards follows the vessel lookup's selection, becoming null when that selection
        /// is cleared.
        /// </summary>
        private string _vesselAuxShortCode;
        /// <summary>
        /// True when Refresh switched a pass-through line to suspense; Save then asks the user to
        /// confirm before saving.
        /// </summary>
        private bool _isActionChanged;
        #endregion Private Members
        #region Public Properties
        public EntSeafarerRecoveriesDetailsResponse SelectedRecovery
        {
            get
            {
                return _selectedRecovery;
            }
            set
            {
                Set(() => SelectedRecovery, ref _selectedRecovery, value);
            }
        }
        public string RecoveryAction
        {
            get
            {
                return _recoveryAction;
            }
            set
            {
                Set(() => RecoveryAction, ref _recoveryAction, value);
            }
        }
        public CompanyLookupControlViewModel RecoveryCompanyLookup
        {
            get
            {
                return _recoveryCompanyLookup;
            }
            set
            {
                Set(() => RecoveryCompanyLookup, ref _recoveryCompanyLookup, value);
            }
        }
        public BaseScrollItem<CompanySearchResponse> LookupSelectedItem
        {
            get
            {
                return _lookupSelectedItem;
            }
            set
            {
                // Set returns true only when the value really changes, so reassigning the same
                // item neither marks the dialog dirty nor refetches the vessel auxiliary.
                if (Set(() => LookupSelectedItem, ref _lookupSelectedItem, value))
                {
                    RaiseCommandChanges();
                    // During Refresh this setter is used to seed the stored company, and the flag
                    // stops that from starting a vessel lookup; afterwards every non-null pick
                    // fetches the vessel auxiliary for the new company.
                    if (!_isInitialLoad && value != null)
                    {
                        GetVesselAux(value.Entity.CompanyId);
                    }
                }
            }
        }
        /// <summary>
        /// Stays true until Refresh receives a dictionary. While it is true, RaiseCommandChanges
        /// does not mark the dialog dirty and company changes do not fetch the vessel auxiliary.
        /// </summary>
        private bool _isInitialLoad = true;
        #endregion Public Properties

        #region Commands
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access; Save can run only while CanSave reports the
                // dialog dirty.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        public AuxiliaryListLookupControlViewModel EntityVesselLookup
        {
            get { return _entityVesselLookup; }
            set
            {
                Set(ref _entityVesselLookup, value);
            }
        }
        public bool IsAuxiliaryEntityVesselRequired
        {
            get { return _isAuxiliaryEntityVesselRequired; }
            set
            {
                Set(() => IsAuxiliaryEntityVesselRequired, ref _isAuxiliaryEntityVesselRequired, value);
            }
        }
        public bool IsActionChanged
        {
            get { return _isActionChanged; }
            set
            {
                Set(() => IsActionChanged, ref _isActionChanged, value);
            }
        }
        #endregion Commands

        #region Constructor
        public SeafarerRecoveryEditCompanyDialogViewModel()
            : base("Change Company and Coy", "Change Company and Coy") { }
        #endregion Constructor
        #region Public Members
        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with the keys "RefreshAction",
        /// "IsVesselAuxAvailable" and "SeafarerRecovery"; for any other parameter only the base
        /// refresh runs.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var condition = parameter as Dictionary<string, object>;

                _refreshList = (Action)(condition.ContainsKey("RefreshAction") ? condition["RefreshAction"] : null);
                bool isVesselAuxAvailable = (bool)(condition.ContainsKey("IsVesselAuxAvailable") ? condition["IsVesselAuxAvailable"] : null);
                // The company rule passes only when the selected item has a non-blank CompanyId; a
                // null result means valid, and a string is the message shown.
                ValidationRules.Add("LookupSelectedItem", () =>
                {
                    return LookupSelectedItem != null && LookupSelectedItem.Entity != null && !string.IsNullOrWhiteSpace(LookupSelectedItem.Entity.CompanyId)
                    ? null : "Recovery Company is mandatory";
                });
                // The vessel rule is registered only when the caller reports vessel aux as
                // available, so without that flag a missing vessel never blocks Save.
                if (isVesselAuxAvailable)
                {
                    ValidationRules.Add("EntityVesselLookup", () =>
                    {
                        return EntityVesselLookup != null && EntityVesselLookup.SelectedItem != null && EntityVesselLookup.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(EntityVesselLookup.SelectedItem.Entity.ShortCode)
                        ? null : "Vessel aux is mandatory";
                    });
                }

                var parameters = new CompanyLookupParameters();
                // Restricts the company search to subcontractor companies; the callback routes
                // each lookup selection into LookupSelectedItem.
                parameters.CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.SUBCONTRACTOR };

                RecoveryCompanyLookup = new CompanyLookupControlViewModel(NavigationContext, parameters, RecoveryCompany_SelectedItemChanged, isAdd: false);

                if (condition.ContainsKey("SeafarerRecovery"))
                {
                    SelectedRecovery = condition["SeafarerRecovery"] as EntSeafarerRecoveriesDetailsResponse;
                    if (SelectedRecovery != null)
                    {
                        RecoveryAction = SelectedRecovery.RecoveryAction;

                        // RecoveryAction holds an enum description, so it is compared with the
                        // description of the pass-through value rather than with the enum itself.
                        if (RecoveryAction == OCRSeafarerRecoveryAction.PASS_THROUGH.GetDescription())
                        {
                            // Pass-through is kept only when the invoice is used in auto consume and its status is 20 or above
                            if (SelectedRecovery.IsUsedInAutoConsume.HasValue && SelectedRecovery.IsUsedInAutoConsume.Value &&
                                SelectedRecovery.InvoiceStatus >= 20)
                            {
                                IsActionChanged = false;
                            }
                            else
                            {
                                RecoveryAction = OCRSeafarerRecoveryAction.SUSPENSE.GetDescription();
                                IsActionChanged = true;
                            }
                        }

                        // The vessel is treated as required only when the line already has a
                        // vessel code and the caller flagged vessel aux as available.
                        IsAuxiliaryEntityVesselRequired = !string.IsNullOrWhiteSpace(SelectedRecovery.EntityVesselShortCode) && isVesselAuxAvailable;
                        _vesselAuxShortCode = SelectedRecovery.EntityVesselShortCode;

                        // The vessel lookup is scoped to the line's InvCoyId and has no
                        // pre-selected item; its selection callback keeps _vesselAuxShortCode
                        // current.
                        EntityVesselLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.EntityVessel, companyId: SelectedRecovery.InvCoyId, actionOnSelectionChange: Auxiliary_SelectedChanged, isAdd: false, isCloudAccount: true);
                        EntityVesselLookup.AllowLookup = true;

                        if (IsAuxiliaryEntityVesselRequired)
                        {
                            // Shows the stored vessel code and description as the current
                            // selection, built locally without a service lookup.
                            EntityVesselLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse()
                            {
                                ShortCode = SelectedRecovery.EntityVesselShortCode,
                                Description = SelectedRecovery.AuxVesselDesc
                            }, Auxiliary.EntityVessel);
                        }

                        // Rebuilds the stored recovery company as a search result, so the lookup
                        // shows the current company; the assignment happens while _isInitialLoad
                        // is still true.
                        var cmpSearchResponse = new CompanySearchResponse();
                        cmpSearchResponse.CompanyId = SelectedRecovery.RecoveryCompanyId;
                        cmpSearchResponse.CompanyName = SelectedRecovery.RecoveryCompany;
                        cmpSearchResponse.AccountingCompanyId = SelectedRecovery.RecoveryCoyId;
                        if (RecoveryCompanyLookup != null && cmpSearchResponse != null)
                        {
                            LookupSelectedItem = new BaseScrollItem<CompanySearchResponse>(cmpSearchResponse);
                        }
                    }
                }

                // Cleared last, so the seeding assignments above neither mark the dialog dirty nor
                // trigger a vessel fetch.
                _isInitialLoad = false;
            }

            base.Refresh(parameter);
        }
        #endregion Public Members
        #region Private Members
        private void RecoveryCompany_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            LookupSelectedItem = selectedItem;
        }
        #region Command Handler
        private bool CanSave()
        {
            // IsDirty is raised only through RaiseCommandChanges after the initial load, so Save
            // stays disabled until the user changes the company or the vessel auxiliary.
            return IsDirty;
        }

        private void Save()
        {
            if (Validate())
            {
                if (IsActionChanged)
                {
                    // The first placeholder is the line's original action and the second is the
                    // switched action; SaveAsync runs only when the dialog returns true.
                    VMService.DialogService.Confirm(string.Format("Since you are changing the Company for {0} line, the action will be changed to {1}. Do you want to proceed?",
                        SelectedRecovery.RecoveryAction,
                        RecoveryAction),
                    obj =>
                    {
                        if (obj.HasValue && obj.Value)
                        {
                            SaveAsync();
                        }
                    });
                }
                else
                {
                    SaveAsync();
                }
            }
        }
        private async void SaveAsync()
        {
            // Every field is copied from the loaded line except the recovery company and coy ids,
            // the vessel auxiliary code and the action, which come from the dialog's current
            // state.
            var saveRequest = new List<SeafarerRecoveriesSaveRequest>() { 
                new SeafarerRecoveriesSaveRequest()
                {
                    SeafarerRecoveryId = SelectedRecovery.SeafarerRecoveryId,
                    Account = SelectedRecovery.Account,
                    Auxiliary = new AuxiliaryDetail()
                    {
                        Aux7Id = SelectedRecovery.Aux7ShortCode,
                        Aux8Id = SelectedRecovery.Aux8ShortCode,
                        Aux9Id = SelectedRecovery.Aux9ShortCode,
                        DepartmentId = SelectedRecovery.DepartmentShortCode,
                        EmployeeId = SelectedRecovery.EmployeeShortCode,
                        EntityVesselId = _vesselAuxShortCode,
                        GroupId = SelectedRecovery.GroupShortCode,
                        ExpenseId = SelectedRecovery.ExpenseShortCode,
                        ProjectId = SelectedRecovery.ProjectShortCode,
                        Hfmc1ShortCode = SelectedRecovery.Hfmc1ShortCode,
                        Hfmc3ShortCode = SelectedRecovery.Hfmc3ShortCode
                    },
                    CrewMovementId = SelectedRecovery.CrewMovementId,
                    IsOBValidated = SelectedRecovery.IsOBValidated,
                    ProcessingStatus = SelectedRecovery.ProcessingStatus,
                    ServiceId = SelectedRecovery.ServiceId,
                    VesselId = SelectedRecovery.VesselId,
                    RecoveryCompanyId = LookupSelectedItem != null && LookupSelectedItem.Entity != null  ? LookupSelectedItem.Entity.CompanyId : null,
                    RecoveryCoyId = LookupSelectedItem != null && LookupSelectedItem.Entity != null ? LookupSelectedItem.Entity.AccountingCompanyId : null,
                    Action = ((OCRSeafarerRecoveryAction)Enum.Parse(typeof(OCRSeafarerRecoveryAction),
                       EnumsHelper.GetEnumItemFromDescription(typeof(OCRSeafarerRecoveryAction), RecoveryAction))).GetKeyValue()
                }};
            // Creates a new token without releasing the current one first.
            var token = CreateCurrentCancelationToken();

            Dictionary<string, string> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSFinanceAPI.SaveOCRSeafarerRecoveryDetails(saveRequest, token);
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                RemoveIsBusy();
            }

            // A "Webworker Id" entry marks a started background copy. It is removed before the
            // error checks, so a result holding only that key counts as success: for example,
            // {"Webworker Id": x} shows both information messages and refreshes the list.
            if(result != null && result.ContainsKey("Webworker Id"))
            {
                result.Remove("Webworker Id");
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, $"Started the process of Copying Invoice document to Suspense/Reverse Suspense Vouchers.");
            }

            if (result == null || result.Count == 0)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Seafarer recovery company changed successfully.");
                _refreshList?.Invoke();
            }
            else if (result != null && result.Count > 0)
            {
                // Only the first remaining entry is reported; a null value there falls back to the
                // generic failure text.
                if (result.FirstOrDefault().Value != null)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, result.FirstOrDefault().Value);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Changing the Seafarer recovery company has failed!");
                }
            }
            // Runs on both success and error results, so the dialog closes either way once a
            // result has arrived.
            CloseAfterSave();
        }
        /// <summary>
        /// Keeps the code that SaveAsync sends in step with the vessel lookup; clearing the lookup
        /// sends a null vessel id.
        /// </summary>
        private void Auxiliary_SelectedChanged(EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {
            if (auxSelected != null)
            {
                _vesselAuxShortCode = auxSelected.Entity.ShortCode;
            }
            else
            {
                _vesselAuxShortCode = null;
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Dirty marking and the Save re-check are skipped while _isInitialLoad is true.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (!_isInitialLoad)
            {
                AddIsDirty();
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Asks the accounts service for the auxiliaries that apply to the line's account in its
        /// InvCoyId, with the newly chosen company as the vessel-aux company; it does nothing
        /// before a line is loaded.
        /// </summary>
        private async void GetVesselAux(string companyId)
        {
            if (SelectedRecovery != null)
            {
                AddIsBusy();
                // Replaces the shared cancellation token before this request's token is created.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                ApplicableAccountAuxiliaries result = null;
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(new Contracts.Custom.Accounts.AuxiliarySearchRequest()
                    {
                        AccountId = SelectedRecovery.Account,
                        AccountingCompanyId = SelectedRecovery.InvCoyId,
                        VesselAuxCompanyId = companyId
                    }, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A missing result, a null Vessel flag or a blank VesselId leaves the required
                // flag and the current vessel selection as they were.
                if (result != null && result.Vessel.HasValue && !string.IsNullOrWhiteSpace(result.VesselId))
                {
                    IsAuxiliaryEntityVesselRequired = result.Vessel.Value;
                    // When the vessel is required, the service's vessel is shown as selected; when
                    // it is not required, the old selection is kept.
                    if (IsAuxiliaryEntityVesselRequired && EntityVesselLookup != null)
                    {
                        EntityVesselLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse()
                        {
                            ShortCode = result.VesselId,
                            Description = result.VesselDescription
                        }, Auxiliary.EntityVessel);
                    }
                }
            }
        }

        /// <summary>
        /// Searches the paged entity-vessel list by short code. A single result is taken as it is;
        /// otherwise the first exact short-code match is used, which may be null.
        /// </summary>
        private async System.Threading.Tasks.Task SelectAuxLookupItem(string shortCode)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Call webservice..

            PagedResponse<List<AuxiliaryResponse>> data = null;

                var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                {
                    IsQuickSearch = false,
                    ShortCode = shortCode
                };

                try
                {
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetEntityVesselAuxListPaged(new Framework.Common.Model.Common.CorePagedRequest<Contracts.Custom.Common.AuxiliarySearchRequestForLookUp>(new PagedRequest(), searchRequest), token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

            if (data != null && data.Result != null)
            {
                var auxSelected = data.Result.Count == 1 ? data.Result.FirstOrDefault() : data.Result.Where(x => x.ShortCode == shortCode).FirstOrDefault()?? null;
                EntityVesselLookup.SelectedItem = new AuxiliaryListLookupWrapper(auxSelected, Auxiliary.EntityVessel);
            }
        }
        #endregion Command Handler
        #endregion Private Members
        #region Cleanup
        public override void Cleanup()
        {
            // Each lookup is cleaned up before its reference is dropped.
            if (RecoveryCompanyLookup != null)
            {
                RecoveryCompanyLookup.Cleanup();
                RecoveryCompanyLookup = null;
            }
            if (LookupSelectedItem != null)
            {
                LookupSelectedItem.Cleanup();
                // This goes through the setter, which after the initial load calls
                // RaiseCommandChanges and so reads SaveCommand; that is why _saveCommand is
                // cleared only further down.
                LookupSelectedItem = null;
            }
            if (SelectedRecovery != null)
            {
                SelectedRecovery = null;
            }
            if (_entityVesselLookup != null)
            {
                _entityVesselLookup.Cleanup();
                // The field is cleared directly, so no change notification is raised for
                // EntityVesselLookup.
                _entityVesselLookup = null;
            }
            _saveCommand = null;

            base.Cleanup();
        }
        #endregion Cleanup
    }
}
