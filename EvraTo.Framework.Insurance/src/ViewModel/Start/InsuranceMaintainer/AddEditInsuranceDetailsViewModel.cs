/*
 * Runs the add, edit and renew screen for a vessel's insurance details. RefreshAsync reads a
 * parameter dictionary to pick the mode. Renew loads an existing record and removes its ids so it
 * saves as a new one. Edit loads by id and locks the vessel. Otherwise a blank record is created.
 * The main details and their HM and PI club sub-details all report property changes here, and each
 * change re-checks whether Save is enabled. Saving validates all three, sends the entity through
 * the maintainer service, and on success clears dirty flags, closes the screen and broadcasts
 * messages so preview screens reload.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer
{
    public class AddEditInsuranceDetailsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Replaced on every load or new record, and the change handlers are attached to the new
        /// instance and its two sub-details each time.
        /// </summary>
        private PurchasingVesselInsuranceViewModel _insuranceDetails;
        /// <summary>
        /// Set only when the parameters contain "IsCopy", so without that key it keeps the value
        /// from an earlier refresh; LoadInsuranceDetails reads it to decide whether to remove the
        /// record's ids.
        /// </summary>
        private bool _isCopy;
        private bool _isVesselReadOnly;
        private RelayCommand _saveCommand;

        #region Properties

        public PurchasingVesselInsuranceViewModel InsuranceDetails
        {
            get => _insuranceDetails;
            set => Set(() => InsuranceDetails, ref _insuranceDetails, value);
        }

        public bool IsVesselReadOnly
        {
            get => _isVesselReadOnly;
            set => Set(() => IsVesselReadOnly, ref _isVesselReadOnly, value);
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Created on first access; CanSave controls whether the bound control is enabled.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(Save, CanSave);
                return _saveCommand;
            }
        }

        #endregion Commands

        #region Constructor
        public AddEditInsuranceDetailsViewModel() : base("Add", "Add", null)
        {
        }
        #endregion Constructor

        /// <summary>
        /// A null parameter does nothing. Otherwise the dictionary may hold "DetailsId" (string)
        /// and "IsCopy", "IsHMSelected" and "IsPISelected" (bool); missing keys keep their
        /// defaults.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                string pviId = string.Empty;
                bool isHMSelected = false;
                bool isPISelected = false;
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                // Reset on every refresh so renew and new records start with an editable vessel;
                // only the edit path locks it.
                IsVesselReadOnly = false;
                if (parameters.ContainsKey("DetailsId"))
                {
                    pviId = (string)parameters["DetailsId"];
                }
                if (parameters.ContainsKey("IsCopy"))
                {
                    _isCopy = (bool)parameters["IsCopy"];
                }
                if (parameters.ContainsKey("IsHMSelected"))
                {
                    isHMSelected = (bool)parameters["IsHMSelected"];
                }
                if (parameters.ContainsKey("IsPISelected"))
                {
                    isPISelected = (bool)parameters["IsPISelected"];
                }

                // Copy is checked before the id, so DetailsId "X" with IsCopy true opens as Renew
                // with the HM and PI choices passed on; edit passes false for both because those
                // flags are only read when _isCopy is set.
                if (_isCopy)
                {
                    Title = "Renew";
                    await LoadInsuranceDetails(pviId, isHMSelected, isPISelected);
                }
                else if (!string.IsNullOrEmpty(pviId))
                {
                    IsVesselReadOnly = true;
                    Title = "Edit";
                    await LoadInsuranceDetails(pviId, false, false);
                }
                else
                {
                    // A new record needs no service call; it is wired up in the same way as a
                    // loaded one.
                    InsuranceDetails = InsuranceDetails = new PurchasingVesselInsuranceViewModel(NavigationContext, false);
                    InsuranceDetails.PropertyChanged += InsuranceDetails_PropertyChanged;
                    InsuranceDetails.HmDetail.PropertyChanged += InsuranceDetails_PropertyChanged;
                    InsuranceDetails.PiClubDetail.PropertyChanged += InsuranceDetails_PropertyChanged;
                    InsuranceDetails.SetStartMarkDirty();
                    InsuranceDetails.PiClubDetail.SetStartMarkDirty();
                    InsuranceDetails.HmDetail.SetStartMarkDirty();
                }
            }
        }

        /// <summary>
        /// Fetches the record by id and builds InsuranceDetails from it, first removing ids when
        /// renewing so the save creates new rows.
        /// </summary>
        private async Task LoadInsuranceDetails(string pviId, bool isHMSelected, bool isPISelected)
        {
            PurchasingVesselInsurance details = null;
            // The previous token is released and a new one created for this fetch.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                details = await VMService.DataService.MaintainerService.GetInsuranceMaintainerDetails(pviId, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A cancelled fetch leaves details null, so the current InsuranceDetails stays in
            // place and the Save state is not refreshed.
            if (details != null)
            {
                // With the record id cleared the save treats it as new, and the source vessel
                // stays available in CopiedFromVesselId.
                if (_isCopy)
                {
                    details.IsCopy = true;
                    details.CopiedFromVesselId = details.VesId;
                    details.PviId = null; // Reset the Insurance Id
                    // Handle HM
                    if (details.PURCHInsuranceHullMachineries != null && details.PURCHInsuranceHullMachineries.Any())
                    {
                        // When HM is chosen, only the first HM row has its ids cleared so it is
                        // saved as a new row; otherwise every HM row is removed from the renewal.
                        if (isHMSelected)
                        {
                            details.PURCHInsuranceHullMachineries.First().PviId = null;
                            details.PURCHInsuranceHullMachineries.First().PhmId = null;
                        }
                        else
                        {
                            details.PURCHInsuranceHullMachineries.Clear();
                        }
                    }

                    // Handle PI
                    if (details.PURCHInsurancePiclubs != null && details.PURCHInsurancePiclubs.Any())
                    {
                        // The PI club rows follow the same rule as HM: the first row is kept
                        // without ids, or all rows are dropped.
                        if (isPISelected)
                        {
                            details.PURCHInsurancePiclubs.First().PviId = null;
                            details.PURCHInsurancePiclubs.First().PaiId = null;
                        }
                        else
                        {
                            details.PURCHInsurancePiclubs.Clear();
                        }
                    }
                }

                // The main details and both sub-details get the same handler, so an edit in any of
                // them re-evaluates Save.
                InsuranceDetails = new PurchasingVesselInsuranceViewModel(details, NavigationContext, false);
                InsuranceDetails.PropertyChanged += InsuranceDetails_PropertyChanged;
                InsuranceDetails.HmDetail.PropertyChanged += InsuranceDetails_PropertyChanged;
                InsuranceDetails.PiClubDetail.PropertyChanged += InsuranceDetails_PropertyChanged;
                InsuranceDetails.SetStartMarkDirty();
                InsuranceDetails.PiClubDetail.SetStartMarkDirty();
                InsuranceDetails.HmDetail.SetStartMarkDirty();
                // A renewed record is not yet edited, so marking it dirty lets CanSave return true
                // straight away.
                if (_isCopy)
                {
                    // Make Screen Dirty so save button is activated
                    InsuranceDetails.AddIsDirty();
                }
                // InsuranceDetails was replaced, so the command's enabled state is re-queried.
                RaiseCommandChanges();
            }
        }

        private void InsuranceDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Each pair of validations is stored before being combined, so both checks in a pair
        /// always run; HM and PI validation runs only when the main checks pass.
        /// </summary>
        private void Save()
        {
            if (CanSave())
            {
                bool isValid = InsuranceDetails.Validate();
                bool hmPiLeadValidation = InsuranceDetails.ValidateHmPILeads();
                if (isValid && hmPiLeadValidation)
                {
                    bool hmValid = InsuranceDetails.HmDetail.Validate();
                    bool piValid = InsuranceDetails.PiClubDetail.Validate();
                    if (hmValid && piValid)
                    {
                        // The save is started without being awaited, so Save returns while the
                        // busy state is shown.
                        Task task = ExecuteSave();
                    }
                }
            }
        }

        private async Task ExecuteSave()
        {
            AddIsBusy();
            // HM and PI lists are replaced with a single entry only when a lead company is set;
            // otherwise the entity's existing lists are sent as they are.
            var details = InsuranceDetails.Entity;
            if (!string.IsNullOrEmpty(InsuranceDetails.HmDetail.CmpIdHmlead))
            {
                details.PURCHInsuranceHullMachineries = new List<EvraTo.Contracts.DtoClasses.PurchasingVesselInsuranceTypes.PURCHInsuranceHullMachinery>();
                details.PURCHInsuranceHullMachineries.Add(InsuranceDetails.HmDetail.Entity);
            }
            if (!string.IsNullOrEmpty(InsuranceDetails.PiClubDetail.CmpIdPilead))
            {
                details.PURCHInsurancePiclubs = new List<EvraTo.Contracts.DtoClasses.PurchasingVesselInsuranceTypes.PURCHInsurancePiclub>();
                details.PURCHInsurancePiclubs.Add(InsuranceDetails.PiClubDetail.Entity);
            }

            // A cancelled save leaves the response null, which falls through to the failure alert.
            DataServices.Shared.Contracts.UpdateResponse<PurchasingVesselInsurance> response = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                response = await VMService.DataService.MaintainerService.SaveInsuranceMaintainerDetails(details, true, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Success requires a response with at least one affected record; null or zero is
            // reported as a failure.
            if (response?.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Insurance Details saved successfully.");
                // Update the Dirty Flags
                InsuranceDetails.ClearIsDirty();
                InsuranceDetails.HmDetail.ClearIsDirty();
                InsuranceDetails.PiClubDetail.ClearIsDirty();
                NavigationContext.ClearIsDirty();
                ClearIsDirty();
                CloseAfterSave();
                // Two messages are sent: one under the token "RefreshInititalScreen", and an
                // entity change message with the change type and the context id.
                if (response.Result != null)
                {
                    Messenger.Default.Send(new InsuranceMaintainerPreviewViewModel(
                                                    new InsuranceMaintainerPreview()
                                                    {
                                                        VesId = response.Result.VesId,
                                                        PviId = response.Result.PviId
                                                    }, NavigationContext), "RefreshInititalScreen");
                    // A blank PviId on InsuranceDetails is reported as AddCompleted and any other
                    // value as UpdateCompleted; with no context the id sent is an empty string.
                    Messenger.Default.Send(new EntityChangedMessage<InsuranceMaintainerPreviewViewModel>(new InsuranceMaintainerPreviewViewModel(
                                                    new InsuranceMaintainerPreview()
                                                    {
                                                        VesId = response.Result.VesId,
                                                        PviId = response.Result.PviId
                                                    }, NavigationContext),
                                                    string.IsNullOrWhiteSpace(InsuranceDetails.PviId) ? ChangeTypes.AddCompleted : ChangeTypes.UpdateCompleted, NavigationContext != null ? NavigationContext.ID : string.Empty));                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Insurance Details save failed.");
            }
        }

        /// <summary>
        /// Closing is blocked while this screen or any details model is busy, and also until
        /// InsuranceDetails and both sub-details exist.
        /// </summary>
        public override bool CanClose()
        {
            return base.CanClose() && !IsBusy &&
                   InsuranceDetails != null && !InsuranceDetails.IsBusy &&
                   InsuranceDetails.HmDetail != null && InsuranceDetails.PiClubDetail != null &&
                   !InsuranceDetails.HmDetail.IsBusy && !InsuranceDetails.PiClubDetail.IsBusy;
        }

        /// <summary>
        /// True when a context and details exist and any one of the details, HM, PI club or context
        /// is dirty; for example, editing only an HM field enables Save.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && InsuranceDetails != null &&
                (InsuranceDetails.IsDirty || (InsuranceDetails.HmDetail != null && InsuranceDetails.HmDetail.IsDirty) ||
                (InsuranceDetails.PiClubDetail != null && InsuranceDetails.PiClubDetail.IsDirty) ||
                NavigationContext.IsDirty);
        }

        /// <summary>
        /// Reading SaveCommand creates the command if it is missing, so _saveCommand is never null
        /// when it is raised.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Only the top-level PropertyChanged handler is detached here before the details are
        /// cleaned up and released.
        /// </summary>
        public override void Cleanup()
        {
            if (_insuranceDetails != null)
            {
                _insuranceDetails.PropertyChanged -= InsuranceDetails_PropertyChanged;
                _insuranceDetails.Cleanup();
                _insuranceDetails = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
