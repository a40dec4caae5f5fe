/*
 * A dialog view model that moves a daughter craft from its current location to a mother vessel or
 * a workshop. RefreshAsync reads the vessel id and a save callback from a VesselListParameter,
 * loads the header and the craft details at the same time, and then rebuilds the lookup for the
 * current assignment type. IsVesselSelected, IsWorkshopSelected and SelectedMovementReason keep
 * each other in step, and each switch clears the chosen vessel and replaces the lookup. Save
 * validates and then sends one request that closes the current movement record (inactive, with
 * EndDate) and opens the new assignment (active, from StartDate). When the result is not blank,
 * the dialog closes and the callback runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DaughterCraft.CraftMovement
{
    public class UpdateCraftMovementDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Set only from the refresh parameter, and used by both the header load and the craft
        /// details load.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Written only by the two flag setters. RefreshAsync reads it to rebuild the lookup after
        /// the loads.
        /// </summary>
        private string _assignmentTypeId;

        /// <summary>
        /// Optional callback from the refresh parameter, run after a successful save.
        /// </summary>
        private Action OnSaveRefresh;

        #endregion Private Members

        #region Public Properties

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private DaughterCraftDetailsResponse _daughterCraftDetails;

        public DaughterCraftDetailsResponse DaughterCraftDetails
        {
            get { return _daughterCraftDetails; }
            set { Set(() => DaughterCraftDetails, ref _daughterCraftDetails, value); }
        }

        private DateTime? _startDate;

        public DateTime? StartDate
        {
            get { return _startDate; }
            set { Set(ref _startDate, value); }
        }

        private DateTime? _endDate;

        public DateTime? EndDate
        {
            get { return _endDate; }
            set { Set(ref _endDate, value); }
        }

        #region Reason

        private List<Lookup> _movementReasons;

        public List<Lookup> MovementReasons
        {
            get { return _movementReasons; }
            set { Set(() => MovementReasons, ref _movementReasons, value); }
        }

        private string _selectedMovementReason;

        public string SelectedMovementReason
        {
            get { return _selectedMovementReason; }
            set
            {
                // Choosing a reason turns on the matching flag. If that flag is already true, its
                // Set reports no change, so the lookup and the chosen vessel are kept.
                if (Set(() => SelectedMovementReason, ref _selectedMovementReason, value))
                {
                    if (SelectedMovementReason == DaughterMovementReason.AssignMotherVessel.GetKeyValue())
                    {
                        IsVesselSelected = true;
                    }
                    else if (SelectedMovementReason == DaughterMovementReason.AssignWorkshop.GetKeyValue())
                    {
                        IsWorkshopSelected = true;
                    }
                }
            }
        }

        #endregion Reason

        // Remarks

        private string _remarks;

        public string Remarks
        {
            get { return _remarks; }
            set { Set(() => Remarks, ref _remarks, value); }
        }

        // Is Vessel selected

        private bool _isVesselSelected;

        public bool IsVesselSelected
        {
            get { return _isVesselSelected; }
            set
            {
                if (Set(() => IsVesselSelected, ref _isVesselSelected, value))
                {
                    // Setting the flag to false does nothing here. Only the flag being set to true
                    // resets the lookup and clears the other flag.
                    if (_isVesselSelected)
                    {
                        // The workshop setter does nothing when given false, so this doesn't call
                        // back into this setter.
                        IsWorkshopSelected = false;
                        LookupLabel = "Vessel";

                        // The old selection belongs to the other assignment type. Clearing it
                        // makes Validate require a new pick.
                        SelectedVessel = null;
                        _assignmentTypeId = DaughterAssignmentType.Mother.GetKeyValue();

                        InitialiseVesselLookup(_assignmentTypeId);

                        // The backing field is written instead of the property so the reason
                        // setter isn't entered again. The notification is raised by hand.
                        this._selectedMovementReason = DaughterMovementReason.AssignMotherVessel.GetKeyValue();
                        RaisePropertyChanged(() => SelectedMovementReason);
                    }
                }
            }
        }

        // Is Workshop selected

        private bool _isWorkshopSelected;

        public bool IsWorkshopSelected
        {
            get { return _isWorkshopSelected; }
            set
            {
                if (Set(() => IsWorkshopSelected, ref _isWorkshopSelected, value))
                {
                    // Mirrors IsVesselSelected for workshops. Setting this flag clears
                    // IsVesselSelected.
                    if (_isWorkshopSelected)
                    {
                        // This lands in the vessel setter's no-op false branch, so there is no
                        // recursion.
                        IsVesselSelected = false;
                        LookupLabel = "Workshop";

                        SelectedVessel = null;
                        _assignmentTypeId = DaughterAssignmentType.Workshop.GetKeyValue();

                        InitialiseVesselLookup(_assignmentTypeId);

                        this._selectedMovementReason = DaughterMovementReason.AssignWorkshop.GetKeyValue();
                        RaisePropertyChanged(() => SelectedMovementReason);
                    }
                }
            }
        }

        // Vessel Lookup

        private VesselLookupForCraftControlViewModel _vesselLookupControl;

        public VesselLookupForCraftControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
        }

        // Selected Vessel

        private VesselLookupForCraftResponseViewModel _selectedVessel;

        public VesselLookupForCraftResponseViewModel SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        // Lookup Label

        private string _lookupLabel;

        public string LookupLabel
        {
            get { return _lookupLabel; }
            set { Set(() => LookupLabel, ref _lookupLabel, value); }
        }

        #endregion Public Properties

        #region Commands

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access. Cleanup nulls it, so a later access would build
                // a new command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save));
            }
        }

        #endregion Commands

        #region Navigation

        /// <summary>
        /// Validation rules are registered before any value is set. IsVesselSelected = true then
        /// runs the vessel branch, because the field starts false: label "Vessel", Mother type id,
        /// a new lookup and the AssignMotherVessel reason.
        /// </summary>
        public UpdateCraftMovementDialogViewModel() : base("Update Daughter Craft Movement", "Update Daughter Craft Movement", null)
        {
            CreateValidation();

            // Default Start and End to current date
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;

            IsVesselSelected = true; // Default
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter does nothing. A parameter of another type skips the id and callback
            // but still runs the loads with whatever _vesselId already holds.
            if (parameter != null)
            {
                if (parameter is VesselListParameter param)
                {
                    _vesselId = param.VesselId;
                    OnSaveRefresh = param.OnSaveRefresh;
                }

                InitialiseMovementReasons();

                ReleaseCurrentCancelationToken();
                // Only the craft details call takes this token. The lookup is rebuilt after both
                // loads finish, with the type id the flags last set.
                var token = GetCurrentCancellationToken();

                // Concurrent calls
                await Task.WhenAll(
                    GetVesselHeaderDetail(),
                    GetDaughterCraftDetails(token)
                    );

                // Init lookup after grabbing type id
                InitialiseVesselLookup(_assignmentTypeId);
            }
        }

        #endregion Navigation

        #region Internal Functions

        public override bool Validate()
        {
            var validation = true;

            // vessel lookup
            if (SelectedVessel == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("You must select a {0}.", LookupLabel));
                validation = false;
            }

            // base.Validate() is evaluated first, so the property rule messages are produced even
            // when the missing-selection alert is also shown.
            return base.Validate() && validation;
        }

        #endregion Internal Functions

        #region Private Functions

        // Validation

        private void CreateValidation()
        {
            AddPropertyValidation(() => EndDate,
                () =>
                {
                    // A null StartDate on the craft details makes the lifted comparison false, so
                    // that rule passes. Example: current location started 1 Mar and EndDate is 28
                    // Feb, which fails.
                    if (EndDate == null)
                    {
                        return "End Date cannot be blank.";
                    }
                    else if (EndDate < DaughterCraftDetails.StartDate)
                    {
                        return "End Date must be greater than or equal to current location Start Date.";
                    }

                    return string.Empty;
                });

            AddPropertyValidation(() => StartDate,
                () =>
                {
                    // The new start must be on or after the current end. Example: EndDate 10 Mar
                    // with StartDate 9 Mar fails, and equal dates pass.
                    if (StartDate == null)
                    {
                        return "Start Date cannot be blank.";
                    }
                    else if (EndDate > StartDate)
                    {
                        return "New Location Start Date must be greater than or equal to current location End Date.";
                    }

                    return string.Empty;
                });

            AddPropertyValidation(() => SelectedMovementReason,
                () =>
                {
                    return string.IsNullOrWhiteSpace(SelectedMovementReason) ? "Reason for movement must be selected." : null;
                });

            AddPropertyValidation(() => Remarks,
                () =>
                {
                    return string.IsNullOrWhiteSpace(Remarks) ? "Remarks cannot be blank." : null;
                });
        }

        /// <summary>
        /// Passed to the lookup control as its selection callback. A null item clears the chosen
        /// vessel.
        /// </summary>
        private void SelectedVesselChanged(BaseScrollItem<VesselLookupForCraftResponseViewModel> selectedItem)
        {
            if (selectedItem != null)
            {
                SelectedVessel = selectedItem.Entity;
            }
            else // clear selections
            {
                SelectedVessel = null;
            }
        }

        private void InitialiseVesselLookup(string assignmentTypeId)
        {
            VesselLookupControl = new VesselLookupForCraftControlViewModel(NavigationContext, SelectedVesselChanged, assignmentTypeId)
            {
                AllowSearch = true,
                IsFilteringEnabled = true,
            };
        }

        private void InitialiseMovementReasons()
        {
            // The Identifier values are the same key values that the SelectedMovementReason setter
            // compares against to switch the flags.
            MovementReasons = new List<Lookup>
            {
                new Lookup { Identifier = DaughterMovementReason.AssignWorkshop.GetKeyValue(), Description = DaughterMovementReason.AssignWorkshop.GetDescription() },
                new Lookup { Identifier = DaughterMovementReason.AssignMotherVessel.GetKeyValue(), Description = DaughterMovementReason.AssignMotherVessel.GetDescription() }
            };
        }

        #endregion Private Functions

        #region Data Function

        private async Task GetVesselHeaderDetail()
        {
            // Created once and reused on later refreshes. Only its vessel id is updated before
            // reloading.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            // RemoveIsBusy sits in finally, so the busy state is released even when the load
            // throws.
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetDaughterCraftDetails(CancellationToken token)
        {
            // reset in case used multiple times
            DaughterCraftDetails = new DaughterCraftDetailsResponse();

            AddIsBusy();

            try
            {
                DaughterCraftDetails = await VMService.DataService.SSMarineDaughterCraftAPI.GetDaughterCraftDetails(_vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion Data Function

        private void Save()
        {
            if (Validate())
            {
                // The save task isn't awaited, so Save returns as soon as the request starts.
                var task = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<string> response = null;

            // The token is taken without being released first, so the save uses the same token as
            // the last refresh.
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSMarineDaughterCraftAPI.UpdateMovementDetails(GetSaveRequest(), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // After cancellation the response stays null, so the dialog stays open and no
                // message is shown.
                RemoveIsBusy();
            }

            // Success
            if (response != null && !string.IsNullOrWhiteSpace(response.Result))
            {
                // The dialog closes before the success alert, and the caller's refresh callback
                // runs last.
                CloseAfterSave();
                VMService.DialogService.AlertOnUI(MessageType.Success, "Daughter Craft Movement updated successfully.");
                OnSaveRefresh?.Invoke();
            }
        }

        private MovementDetailsRequest GetSaveRequest()
        {
            string assignmentTypeId = null;

            // Setting either flag clears the other, so at most one branch applies. If neither flag
            // is set, the assignment type is sent as null.
            if (IsVesselSelected)
            {
                assignmentTypeId = DaughterAssignmentType.Mother.GetKeyValue();
            }
            else if (IsWorkshopSelected)
            {
                assignmentTypeId = DaughterAssignmentType.Workshop.GetKeyValue();
            }

            // UnassignedCraftRequest opens the new active assignment from StartDate.
            // UpdateMovementDetailsRequest closes the current record, identified by DcmId, with
            // EndDate, the reason and the remarks. Null dates become DateTime.MinValue, but the
            // validation rules reject them first.
            var request = new MovementDetailsRequest
            {
                UnassignedCraftRequest = new MapUnassignedCraftRequest
                {
                    AssignedToVesId = SelectedVessel != null ? SelectedVessel.VesselId : null, // Optional
                    CraftVesId = DaughterCraftDetails.CraftId,
                    IsActive = true,
                    StartDate = StartDate.GetValueOrDefault(),
                    VlkIdAssignemntType = assignmentTypeId
                },
                UpdateMovementDetailsRequest = new UpdateMovementDetailsRequest
                {
                    AssignedToId = DaughterCraftDetails.AssignedToId,
                    CraftId = DaughterCraftDetails.CraftId,
                    DcmId = DaughterCraftDetails.DcmId,
                    EndDate = EndDate.GetValueOrDefault(),
                    IsActive = false,
                    Remarks = Remarks,
                    VlkIdReason = SelectedMovementReason
                }
            };

            return request;
        }

        #region Cleanup

        public override void Cleanup()
        {
            // Children that have their own Cleanup are cleaned before being dropped, and
            // base.Cleanup runs last once every field is released.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_movementReasons != null)
            {
                _movementReasons.Clear();
                _movementReasons = null;
            }

            if (_daughterCraftDetails != null)
            {
                _daughterCraftDetails = null;
            }

            if (_vesselLookupControl != null)
            {
                _vesselLookupControl.Cleanup();
                _vesselLookupControl = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup
    }
}
