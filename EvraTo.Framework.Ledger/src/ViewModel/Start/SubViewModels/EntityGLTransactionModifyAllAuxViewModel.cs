/*
 * Backs an edit screen that changes the auxiliary codes attached to one general-ledger
 * transaction. RefreshAsync reads the account, transaction and company identifiers from a
 * navigation dictionary and builds a fresh update request. It then loads the transaction's saved
 * auxiliaries and the account's applicable auxiliaries in parallel. The saved values seed a set of
 * lookup view models, and selection changes reported by those lookups flow back through AuxChanged
 * into the shared request and mark the view dirty. SaveCommand is enabled only while dirty; after
 * a confirmation it sends the request and closes the view on success.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
  public  class EntityGLTransactionModifyAllAuxViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Identifiers copied from the navigation parameters in RefreshAsync. _gltId selects the
        /// transaction whose saved auxiliaries are loaded, and _accountCode with _coyId picks the
        /// account's applicable auxiliaries. _coyId also scopes every lookup and the request.
        /// </summary>
        private string _accountCode;
        private string _gltId;
        private string _coyId;
        /// <summary>
        /// True only while GetSavedAuxiliaryDescriptions seeds the saved selections. AuxChanged
        /// callbacks during that window update the request without marking the view dirty.
        /// </summary>
        bool _isInitialLoad;
        private string _accountDesc;
        /// <summary>
        /// Saved auxiliary codes and names for the transaction; null until the first load returns
        /// data.
        /// </summary>
        private AuxiliaryDetail _savedAuxiliaryDetails;
        private ApplicableAccountAuxiliaries _requiredAuxiliaries;
        private AuxiliaryListLookupControlViewModel _entityVesselLookup, _departmentLookup, _employeeLookup, _projectLookup, _groupLookup, _expenseLookup, _aux7Lookup, _aux8Lookup, _aux9Lookup, _hfmc1Lookup, _hfmc3Lookup;
        private RelayCommand _saveCommand;
        /// <summary>
        /// The single request object that AuxChanged edits and ExecuteSave sends. RefreshAsync
        /// replaces it on each call, so edits made before a refresh are discarded.
        /// </summary>
        private EntityGLTransactionAuxRequest _auxRequest;
        #endregion
        #region Properties
        public string AccountDesc
        { get { return _accountDesc; } set { Set(() => AccountDesc, ref _accountDesc, value); } }
        public ApplicableAccountAuxiliaries RequiredAuxiliaries
        { get { return _requiredAuxiliaries; } set { Set(() => RequiredAuxiliaries, ref _requiredAuxiliaries, value); } }

        /// <summary>
        /// The lookups are replaced by GetSavedAuxiliaryDescriptions on each load, and the setters
        /// raise change notification so the view binds to the new instances.
        /// </summary>
        public AuxiliaryListLookupControlViewModel EntityVesselLookup
        { get { return _entityVesselLookup; } set { Set(() => EntityVesselLookup, ref _entityVesselLookup, value); } }
        public AuxiliaryListLookupControlViewModel DepartmentLookup
        { get { return _departmentLookup; } set { Set(() => DepartmentLookup, ref _departmentLookup, value); } }
        public AuxiliaryListLookupControlViewModel EmployeeLookup
        { get { return _employeeLookup; } set { Set(() => EmployeeLookup, ref _employeeLookup, value); } }
        public AuxiliaryListLookupControlViewModel ProjectLookup
        { get { return _projectLookup; } set { Set(() => ProjectLookup, ref _projectLookup, value); } }
        public AuxiliaryListLookupControlViewModel GroupLookup
        { get { return _groupLookup; } set { Set(() => GroupLookup, ref _groupLookup, value); } }
        public AuxiliaryListLookupControlViewModel ExpenseLookup
        { get { return _expenseLookup; } set { Set(() => ExpenseLookup, ref _expenseLookup, value); } }
        public AuxiliaryListLookupControlViewModel Aux7Lookup
        { get { return _aux7Lookup; } set { Set(() => Aux7Lookup, ref _aux7Lookup, value); } }
        public AuxiliaryListLookupControlViewModel Aux8Lookup
        { get { return _aux8Lookup; } set { Set(() => Aux8Lookup, ref _aux8Lookup, value); } }
        public AuxiliaryListLookupControlViewModel Aux9Lookup
        { get { return _aux9Lookup; } set { Set(() => Aux9Lookup, ref _aux9Lookup, value); } }
        public AuxiliaryListLookupControlViewModel Hfmc1Lookup
        { get { return _hfmc1Lookup; } set { Set(() => Hfmc1Lookup, ref _hfmc1Lookup, value); } }
        public AuxiliaryListLookupControlViewModel Hfmc3Lookup
        { get { return _hfmc3Lookup; } set { Set(() => Hfmc3Lookup, ref _hfmc3Lookup, value); } }
        #endregion
        #region Commands

        /// <summary>
        /// This command saves the aux for the transaction
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read and cached. Cleanup nulls the field, so a later read
                // builds a new command. CanSave is re-queried when AuxChanged calls
                // RaiseCanExecuteChanged.
                return _saveCommand = _saveCommand ?? new RelayCommand(Save, CanSave);
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Takes no data; all working state is set up by RefreshAsync.
        /// </summary>
        public EntityGLTransactionModifyAllAuxViewModel() : base("Edit Auxiliary", "Edit Auxiliary", null) { }
        #endregion

        #region Initializers

        public override async Task RefreshAsync(object parameter)
        {
            // Expects a dictionary of strings. A missing key leaves the matching field at its
            // previous value rather than clearing it.
            var parameters = parameter as Dictionary<string, string>;
            if (parameters.ContainsKey("accountId"))
            {
                _accountCode = parameters["accountId"].ToString();
            }
            if (parameters.ContainsKey(AccountDescription))
            {
                AccountDesc = parameters[AccountDescription].ToString();
            }

            if (parameters.ContainsKey(transactionId))
            {
                _gltId = parameters[transactionId].ToString();
            }
            if (parameters.ContainsKey("coyId"))
            {
                _coyId = parameters["coyId"].ToString();
            }
            // The request is built before the loads start so AuxChanged has an object to write
            // into while saved selections are applied. Only the company and transaction
            // identifiers are set here; the auxiliary codes are filled only through AuxChanged.
            _auxRequest = new EntityGLTransactionAuxRequest();
            _auxRequest.coyId = _coyId;
            _auxRequest.gltId = _gltId;
            // The token from any previous call is released, and a new one is created and shared by
            // both loads, so one cancellation covers both.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // Both service calls run concurrently, each managing its own busy marker, and the
            // refresh completes once both have finished.
            await Task.WhenAll(GetSavedAuxiliaryDescriptions(cancelToken), GetRequiredAuxiliaries(cancelToken));
        }
        public async Task GetSavedAuxiliaryDescriptions(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // A cancelled call is swallowed and leaves _savedAuxiliaryDetails at its earlier
                // value. Other exceptions propagate after RemoveIsBusy has run in the finally
                // block.
                _savedAuxiliaryDetails = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuxiliaryDetailByGltId(_gltId, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Lookups are rebuilt only when details arrived. With null details the lookup
            // properties keep their previous instances, or stay null on a first load.
            if (_savedAuxiliaryDetails != null)
            {
                // Set before the first lookup is created, so any callback raised while seeding is
                // not counted as a user edit.
                _isInitialLoad = true;
                // Each lookup gets the company id and AuxChanged as its change callback. A saved
                // value is applied only when its id is non-blank, so an empty or whitespace id
                // leaves that lookup without a selection. The selected wrapper is built from the
                // saved short code and name, not fetched again.
                EntityVesselLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null,  Auxiliary.Vessel , _coyId, AuxChanged, true, false);
                EntityVesselLookup.AllowLookup = true;
                if (!string.IsNullOrWhiteSpace(_savedAuxiliaryDetails.EntityVesselId))
                {
                  EntityVesselLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse { ShortCode = _savedAuxiliaryDetails.EntityVesselId, Description = _savedAuxiliaryDetails.EntityVesselName },  Auxiliary.Vessel );
                }
                DepartmentLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Department, _coyId, AuxChanged, true, false);
                DepartmentLookup.AllowLookup = true;
                if (!string.IsNullOrWhiteSpace(_savedAuxiliaryDetails.DepartmentId))
                {
                    DepartmentLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse { ShortCode = _savedAuxiliaryDetails.DepartmentId, Description = _savedAuxiliaryDetails.DepartmentName },  Auxiliary.Department );
                }
                EmployeeLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null,  Auxiliary.Employee , _coyId, AuxChanged, true, false);
                EmployeeLookup.AllowLookup = true;
                if (!string.IsNullOrWhiteSpace(_savedAuxiliaryDetails.EmployeeId))
                {
                    EmployeeLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse { ShortCode = _savedAuxiliaryDetails.EmployeeId, Description = _savedAuxiliaryDetails.EmployeeName },  Auxiliary.Employee );
                }
                ProjectLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null,  Auxiliary.Project , _coyId, AuxChanged, true, false);
                ProjectLookup.AllowLookup = true;
                if (!string.IsNullOrWhiteSpace(_savedAuxiliaryDetails.ProjectId))
                {
                    ProjectLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse { ShortCode = _savedAuxiliaryDetails.ProjectId, Description = _savedAuxiliaryDetails.ProjectName },  Auxiliary.Project );
                }
                GroupLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null,  Auxiliary.Group , _coyId, AuxChanged, true, false);
                GroupLookup.AllowLookup = true;
                if (!string.IsNullOrWhiteSpace(_savedAuxiliaryDetails.GroupId))
                {
                    GroupLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse { ShortCode = _savedAuxiliaryDetails.GroupId, Description = _savedAuxiliaryDetails.GroupName },  Auxiliary.Group );
                }
                ExpenseLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null,  Auxiliary.Expense , _coyId, AuxChanged, true, false);
                ExpenseLookup.AllowLookup = true;
                if (!string.IsNullOrWhiteSpace(_savedAuxiliaryDetails.ExpenseId))
                {
                    ExpenseLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse { ShortCode = _savedAuxiliaryDetails.ExpenseId, Description = _savedAuxiliaryDetails.ExpenseName },  Auxiliary.Expense );
                }
                Aux7Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null,  Auxiliary.Aux7 , _coyId, AuxChanged, true, false);
                Aux7Lookup.AllowLookup = true;
                if (!string.IsNullOrWhiteSpace(_savedAuxiliaryDetails.Aux7Id))
                {
                    Aux7Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse { ShortCode = _savedAuxiliaryDetails.Aux7Id, Description = _savedAuxiliaryDetails.Aux7Name },  Auxiliary.Aux7 );
                }
                Aux8Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null,  Auxiliary.Aux8 , _coyId, AuxChanged, true, false);
                Aux8Lookup.AllowLookup = true;
                if (!string.IsNullOrWhiteSpace(_savedAuxiliaryDetails.Aux8Id))
                {
                    Aux8Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse { ShortCode = _savedAuxiliaryDetails.Aux8Id, Description = _savedAuxiliaryDetails.Aux8Name },  Auxiliary.Aux8 );
                }
                Aux9Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null,  Auxiliary.Aux9 , _coyId, AuxChanged, true, false);
                Aux9Lookup.AllowLookup = true;
                if (!string.IsNullOrWhiteSpace(_savedAuxiliaryDetails.Aux9Id))
                {
                    // Aux9, HFMC1 and HFMC3 also copy the short code into Identifier; the other
                    // lookups set only ShortCode and Description.
                    Aux9Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse { ShortCode = _savedAuxiliaryDetails.Aux9Id,Identifier= _savedAuxiliaryDetails.Aux9Id, Description = _savedAuxiliaryDetails.Aux9Name },  Auxiliary.Aux9 );
                }
                Hfmc1Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null,  Auxiliary.HFMC1 , _coyId, AuxChanged, true, false);
                Hfmc1Lookup.AllowLookup = true;
                if (!string.IsNullOrWhiteSpace(_savedAuxiliaryDetails.Hfmc1ShortCode))
                {
                    Hfmc1Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse { ShortCode = _savedAuxiliaryDetails.Hfmc1ShortCode, Identifier=_savedAuxiliaryDetails.Hfmc1ShortCode, Description = _savedAuxiliaryDetails.Hfmc1Name },  Auxiliary.HFMC1 );
                }
                Hfmc3Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null,  Auxiliary.HFMC3 , _coyId, AuxChanged, true, false);
                Hfmc3Lookup.AllowLookup = true;
                if (!string.IsNullOrWhiteSpace(_savedAuxiliaryDetails.Hfmc3ShortCode))
                {
                    Hfmc3Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse { ShortCode = _savedAuxiliaryDetails.Hfmc3ShortCode, Identifier= _savedAuxiliaryDetails.Hfmc3ShortCode, Description = _savedAuxiliaryDetails.Hfmc3Name },  Auxiliary.HFMC3 );
                }
                // Cleared after all eleven lookups are seeded, so selection changes from here on
                // mark the view dirty.
                _isInitialLoad = false;
            }

        }
        /// <summary>
        /// This function gets the required auxiliaries for the account
        /// </summary>
        public async Task GetRequiredAuxiliaries(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {

                // The result replaces RequiredAuxiliaries; on cancellation the property keeps its
                // previous value.
                RequiredAuxiliaries = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(new Contracts.Custom.Accounts.AuxiliarySearchRequest { AccountId = _accountCode, AccountingCompanyId = _coyId }, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region General Methods

        /// <summary>
        /// Copies a lookup selection into the matching request field. A non-null selection is
        /// routed by the wrapper's own AuxType and stores its ShortCode. A null selection is routed
        /// by auxType and sets the field to null. Example: choosing a Group entry with short code
        /// G1 sets gltAuxVessel to G1, and clearing that lookup sets gltAuxVessel back to null.
        /// </summary>
        public void AuxChanged(Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {
            if (auxSelected != null)
            {
                // The mapping does not follow the lookup order. Department, Employee and Project
                // go to gltAuxGen1 to gltAuxGen3, Group to gltAuxVessel, Expense to gltSeasonal,
                // Aux7 to gltNationality, Aux8 to gltRank, Aux9 to auoShortCode and Vessel to
                // gltVessel. Both switches must be changed together when a type is added or moved.
                switch (auxSelected.AuxType)
                {
                    case  Auxiliary.Department :
                        _auxRequest.gltAuxGen1 = auxSelected.Entity.ShortCode;
                        break;
                    case  Auxiliary.Employee :
                        _auxRequest.gltAuxGen2 = auxSelected.Entity.ShortCode;
                        break;
                    case  Auxiliary.Project :
                        _auxRequest.gltAuxGen3 = auxSelected.Entity.ShortCode;
                        break;
                    case  Auxiliary.Group :
                        _auxRequest.gltAuxVessel = auxSelected.Entity.ShortCode;
                        break;
                    case  Auxiliary.Expense :
                        _auxRequest.gltSeasonal = auxSelected.Entity.ShortCode;
                        break;
                    case  Auxiliary.Aux7 :
                        _auxRequest.gltNationality = auxSelected.Entity.ShortCode;
                        break;
                    case  Auxiliary.Aux8 :
                        _auxRequest.gltRank = auxSelected.Entity.ShortCode;
                        break;
                    case  Auxiliary.Aux9 :
                        _auxRequest.auoShortCode = auxSelected.Entity.ShortCode;
                        break;
                    case  Auxiliary.Vessel :
                        _auxRequest.gltVessel = auxSelected.Entity.ShortCode;
                        break;
                    case  Auxiliary.HFMC1 :
                        _auxRequest.gltHfmc1 = auxSelected.Entity.ShortCode;
                        break;
                    case  Auxiliary.HFMC3 :
                        _auxRequest.gltHfmc3 = auxSelected.Entity.ShortCode;
                        break;
                }
            }
            else
            {
                // Clearing is routed by the callback's auxType because there is no wrapper to read
                // a type from.
                switch (auxType)
                {
                    case  Auxiliary.Department :
                        _auxRequest.gltAuxGen1 = null;
                        break;
                    case  Auxiliary.Employee :
                        _auxRequest.gltAuxGen2 = null;
                        break;
                    case  Auxiliary.Project :
                        _auxRequest.gltAuxGen3 = null;
                        break;
                    case  Auxiliary.Group :
                        _auxRequest.gltAuxVessel = null;
                        break;
                    case  Auxiliary.Expense :
                        _auxRequest.gltSeasonal = null;
                        break;
                    case  Auxiliary.Aux7 :
                        _auxRequest.gltNationality = null;
                        break;
                    case  Auxiliary.Aux8 :
                        _auxRequest.gltRank = null;
                        break;
                    case  Auxiliary.Aux9 :
                        _auxRequest.auoShortCode = null;
                        break;
                    case  Auxiliary.Vessel :
                        _auxRequest.gltVessel = null;
                        break;
                    case  Auxiliary.HFMC1 :
                        _auxRequest.gltHfmc1 = null;
                        break;
                    case  Auxiliary.HFMC3 :
                        _auxRequest.gltHfmc3 = null;
                        break;
                }
            }
            // Outside the initial seeding, a change marks the view dirty and re-evaluates
            // SaveCommand so its enabled state follows.
            if (!_isInitialLoad)
            {
                AddIsDirty();
                _saveCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Commands methods

        /// <summary>
        /// Saving is allowed only while the base view model reports unsaved changes; ClearIsDirty
        /// after a successful save disables it again.
        /// </summary>
        private bool CanSave() => base.IsDirty;

        /// <summary>
        /// Returns as soon as the confirmation is shown. The save itself runs inside the dialog
        /// callback, and only when the answer equals true; any other answer leaves everything
        /// unchanged.
        /// </summary>
        private async void Save()
        {
            VMService.DialogService.Confirm("Are you sure you want to save these auxiliaries for the transaction?", async (choice) =>
            {
                if (choice == true)
                {
                    await ExecuteSave();
                }
            });
        }

        private async Task ExecuteSave()
        {
            // Releases the current token before creating one for this call, following the same
            // pattern as RefreshAsync.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Stays null when the call is cancelled. In that case no message is shown, and the
            // view stays open and dirty.
            Common.Model.Finance.UpdateResponse result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.AccountLedgerOMNI.UpdateEntityGLTransactionAuxiliary(_auxRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                // On success the message is shown, the dirty flag is cleared and the view is
                // closed, in that order.
                if (result.isSuccess)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Auxiliaries updated successfully.");
                    ClearIsDirty();
                    CloseAfterSave();
                }
                else
                {
                    // Error text returned by the service takes precedence; a null or blank error
                    // falls back to a generic failure message.
                    if (!string.IsNullOrWhiteSpace(result.error))
                    {
                        VMService.DialogService.Alert(result.error);

                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Auxiliaries update failed for the transaction!");
                    }
                }
            }
        }
        #endregion
        #region Disposing
        /// <summary>
        /// Calls CleanupItems on the lookups it checks and drops those references. It then drops
        /// the loaded data, the request and the cached command before base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_entityVesselLookup != null)
            {
                _entityVesselLookup.CleanupItems();
                _entityVesselLookup = null;

            }
            if (_departmentLookup != null)
            {
                _departmentLookup.CleanupItems();
                _departmentLookup = null;

            }
            if (_employeeLookup != null)
            {
                _employeeLookup.CleanupItems();
                _employeeLookup = null;

            }
            if (_projectLookup != null)
            {
                _projectLookup.CleanupItems();
                _projectLookup = null;

            }
            if (_expenseLookup != null)
            {
                _expenseLookup.CleanupItems();
                _expenseLookup = null;

            }
            if (_aux7Lookup != null)
            {
                _aux7Lookup.CleanupItems();
                _aux7Lookup = null;

            }
            if (_aux8Lookup != null)
            {
                _aux8Lookup.CleanupItems();
                _aux8Lookup = null;

            }
            if (_aux9Lookup != null)
            {
                _aux9Lookup.CleanupItems();
                _aux9Lookup = null;

            }
            if (_hfmc1Lookup != null)
            {
                _hfmc1Lookup.CleanupItems();
                _hfmc1Lookup = null;

            }
            if (_hfmc3Lookup != null)
            {
                _hfmc3Lookup.CleanupItems();
                _hfmc3Lookup = null;

            }
            // These fields are cleared directly rather than through their properties, so no change
            // notifications are raised here.
            _savedAuxiliaryDetails = null;
            _requiredAuxiliaries = null;
            _auxRequest = null;
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
