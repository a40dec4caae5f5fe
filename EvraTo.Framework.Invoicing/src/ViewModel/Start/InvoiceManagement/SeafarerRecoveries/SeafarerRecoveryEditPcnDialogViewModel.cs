/*
 * Runs a dialog that changes the seafarer (crew id and PCN) on one recovery record and sends it
 * back for reprocessing. Refresh reads a parameter dictionary, adds a rule that makes the PCN
 * mandatory, builds the crew lookup and preselects the recovery's current CrewId/CrewPCN. After
 * loading, each lookup change marks the dialog dirty, which enables Save. Save validates and asks
 * for confirmation, then SaveAsync copies the recovery's accounting fields into one request tagged
 * with the ChangePCN action and Reprocess status, reports the outcome, runs the caller's refresh
 * callback on success and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    public class SeafarerRecoveryEditPcnDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Callback taken from the "RefreshAction" entry of the parameter dictionary and called
        /// only after a save the service reports as successful; stays null when the entry is
        /// absent.
        /// </summary>
        private Action _refreshList;
        private CrewSeafarerLookupControlViewModel _crewSeafarerLookup;
        private EntSeafarerRecoveriesDetailsResponse _selectedRecovery;
        private bool _isActionNotSuspense;

        #endregion

        #region Properties

        #region Shipard

        public CrewSeafarerLookupControlViewModel CrewSeafarerLookup
        {
            get { return _crewSeafarerLookup; }
            set { Set<CrewSeafarerLookupControlViewModel>(() => this.CrewSeafarerLookup, ref _crewSeafarerLookup, value); }
        }
        public EntSeafarerRecoveriesDetailsResponse SelectedRecovery
        {
            get { return _selectedRecovery; }
            set { Set(() => SelectedRecovery, ref _selectedRecovery, value); }
        }
        /// <summary>
        /// True when the recovery's current action text differs from the ChangePCN description, so
        /// a recovery already marked ChangePCN gives false.
        /// </summary>
        public bool IsActionNotSuspense
        {
            get { return _isActionNotSuspense; }
            set { Set(() => IsActionNotSuspense, ref _isActionNotSuspense, value); }
        }


        #endregion

        #region Commands

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            // Created on first access; CanSave ties it to IsDirty, and RaiseCommandChanges
            // requeries it once loading is over.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        #endregion

        #region Constructors

        public SeafarerRecoveryEditPcnDialogViewModel()
            : base("Edit PCN", "Edit PCN")
        {

        }

        #endregion

        #region Methods

        #region Base Methods

        /// <summary>
        /// While true, RaiseCommandChanges neither marks the dialog dirty nor requeries Save, so
        /// preselecting the existing seafarer does not count as an edit; Refresh clears it even
        /// when the parameter is not a dictionary.
        /// </summary>
        bool _isInitialLoad = true;
        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var parm = parameter as Dictionary<string, object>;

                // Direct cast, so an entry that is not an Action throws InvalidCastException.
                _refreshList = parm.ContainsKey("RefreshAction") ? (Action)parm["RefreshAction"] : null;

                // The rule returns the error text when the lookup, its selection, the entity or a
                // non-blank PCN is missing, and null (valid) only when all are present.
                ValidationRules.Add("CrewSeafarerLookup", () => { return !(CrewSeafarerLookup != null && CrewSeafarerLookup.SelectedItem != null && CrewSeafarerLookup.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(CrewSeafarerLookup.SelectedItem.Entity.PersonalCompanyNumber)) ? "PCN is mandatory" : null; });


                CrewSeafarerLookup = new CrewSeafarerLookupControlViewModel(this.NavigationContext, Pcn_SelectedItemChanged, false);

                if (parm.ContainsKey("SeafarerRecovery"))
                {
                    SelectedRecovery = parm["SeafarerRecovery"] as EntSeafarerRecoveriesDetailsResponse;
                    if (SelectedRecovery != null)
                    {
                        string CrewId = SelectedRecovery.CrewId;
                        string CrewPCN = SelectedRecovery.CrewPCN;

                        if (CrewSeafarerLookup != null)
                        {
                            // Preselects when either value exists; with only a PCN known, the item
                            // carries a blank CrewId.
                            if (!string.IsNullOrWhiteSpace(CrewId) || !string.IsNullOrWhiteSpace(CrewPCN))
                                CrewSeafarerLookup.SelectedItem = new Common.ViewModel.BaseScrollItem<CrewSearchResultViewModel>(new CrewSearchResultViewModel(new CrewSearchResult() { CrewId = CrewId, PersonalCompanyNumber = CrewPCN }, this.NavigationContext, false));
                        }

                        // To Set Recovery action
                        IsActionNotSuspense = SelectedRecovery.RecoveryAction != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<OCRSeafarerRecoveryAction>(OCRSeafarerRecoveryAction.ChangePCN);
                    }                    
                }
            }
            this._isInitialLoad = false;

            base.Refresh(parameter);
        }

        /// <summary>
        /// Once loading is done, every call marks the dialog dirty, so any lookup change enables
        /// Save, even picking the original seafarer again.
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
        /// Called by the lookup when its selection changes; it stores the selection and then marks
        /// the dialog dirty through RaiseCommandChanges.
        /// </summary>
        private void Pcn_SelectedItemChanged(BaseScrollItem<CrewSearchResultViewModel> selectedItem)
        {
            CrewSeafarerLookup.SelectedItem = selectedItem;
            RaiseCommandChanges();
        }

        #endregion

        #region Command Methods
        /// <summary>
        /// Nothing is sent when Validate() fails; in the confirm callback only an explicit true
        /// starts SaveAsync, and null or false leaves the dialog open.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                VMService.DialogService.Confirm("Are you sure you want to change the Pcn?", obj =>
                {
                    if (obj.HasValue && obj.Value)
                    {
                        SaveAsync();
                    }
                });
            }
        }

        private bool CanSave()
        {
            return IsDirty;
        }

        /// <summary>
        /// async void, so the confirm callback does not wait for the save to finish.
        /// </summary>
        private async void SaveAsync()
        {
            List<SeafarerRecoveriesSaveRequest> saveRequest = new List<SeafarerRecoveriesSaveRequest>()
            {
                new SeafarerRecoveriesSaveRequest()
                {
                    // These fields are copied unchanged from the loaded recovery, and the
                    // auxiliary ids take its short codes; only the crew fields, action and
                    // processing status carry new values.
                    SeafarerRecoveryId = SelectedRecovery.SeafarerRecoveryId,
                    Account = SelectedRecovery.Account,
                    VesselId = SelectedRecovery.VesselId,
                    RecoveryCompanyId = SelectedRecovery.RecoveryCompanyId,
                    RecoveryCoyId = SelectedRecovery.RecoveryCoyId,
                    Auxiliary = new DataServices.Shared.Contracts.Accounts.AuxiliaryDetail()
                    {
                        Aux7Id = SelectedRecovery.Aux7ShortCode,
                        Aux8Id = SelectedRecovery.Aux8ShortCode,
                        Aux9Id = SelectedRecovery.Aux9ShortCode,
                        DepartmentId = SelectedRecovery.DepartmentShortCode,
                        EmployeeId = SelectedRecovery.EmployeeShortCode,
                        EntityVesselId = SelectedRecovery.EntityVesselShortCode,
                        GroupId = SelectedRecovery.GroupShortCode,
                        ExpenseId = SelectedRecovery.ExpenseShortCode,
                        ProjectId = SelectedRecovery.ProjectShortCode,
                        Hfmc1ShortCode = SelectedRecovery.Hfmc1ShortCode,
                        Hfmc3ShortCode = SelectedRecovery.Hfmc3ShortCode
                    },
                    CrewMovementId = null,
                    IsOBValidated = null,
                    ProcessingStatus = (int?)OCRSeafarerRecoveriesProcessingState.Reprocess,
                    ServiceId = null,
                    Action = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<OCRSeafarerRecoveryAction>(OCRSeafarerRecoveryAction.ChangePCN),
                    CrewId = CrewSeafarerLookup != null && CrewSeafarerLookup.SelectedItem != null && CrewSeafarerLookup.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(CrewSeafarerLookup.SelectedItem.Entity.CrewId) ? CrewSeafarerLookup.SelectedItem.Entity.CrewId : null,
                    CrewPcn = CrewSeafarerLookup != null && CrewSeafarerLookup.SelectedItem != null && CrewSeafarerLookup.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(CrewSeafarerLookup.SelectedItem.Entity.PersonalCompanyNumber) ? CrewSeafarerLookup.SelectedItem.Entity.PersonalCompanyNumber : null
                }
            };

            // A cancelled call returns without a message and leaves the dialog open.
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            // Stays null unless the call returns, and a null result is handled the same as an
            // empty one.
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

            // An empty or null dictionary means success: for example {} gives the info message and
            // runs the refresh callback. A non-empty result shows its first value as a warning, or
            // a generic failure text when that value is null.
            if (result == null || result.Count == 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Pcn changed successfully.");
                if (_refreshList != null)
                {
                    _refreshList();
                }                
            }
            else if (result != null && result.Count > 0)
            {
                if (result.FirstOrDefault().Value != null)
                    VMService.DialogService.AlertOnUI(MessageType.Warning, result.FirstOrDefault().Value);
                else
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Changing the Pcn has failed!");
            }
         
            // Runs after both success and the warning, so a failed change closes the dialog too;
            // only cancellation returns before this.
            CloseAfterSave();
        }
        #endregion

        #endregion

        /// <summary>
        /// Cleans up the lookup and drops the recovery, the caller's callback and the command;
        /// SaveCommand would be created again if it were accessed after this.
        /// </summary>
        public override void Cleanup()
        {

            if (_crewSeafarerLookup != null)
            {
                _crewSeafarerLookup.Cleanup();
                _crewSeafarerLookup = null;
            }
            if (_selectedRecovery != null)
            {
                _selectedRecovery = null;
            }
            if (_refreshList != null)
            {
                _refreshList = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
