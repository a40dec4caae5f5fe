/*
 * Crew login screen for the work-and-rest module, where a crew member is picked for a vessel and
 * proves identity by entering their date of birth. RefreshAsync sets up the vessel source: in
 * vessel view it loads the current vessel's header and crew together, otherwise it builds a vessel
 * lookup whose selection handler loads that vessel's crew. LoginCommand is enabled only when a
 * crew member, a date and a vessel are all present, so the setters and the crew fetch call
 * RaiseCommandChanges to re-evaluate it. A successful login opens the crew view for the chosen
 * member and vessel and then closes this screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel
{
    public class WorkAndRestLoginViewModel : BaseNavigationViewModel
    {
        #region "Private | Protected Variables"

        /// <summary>
        /// Only built in design mode or outside vessel view, so it can be null in vessel view.
        /// </summary>
        private VesselLookupControlViewModel _vesselLookupControl;

        private List<VesselCrewMember> _vesselCrewList;
        private VesselCrewMember _selectedVesselCrew;

        /// <summary>
        /// The date the user types; login compares only its date part against the selected crew
        /// member's stored birth date.
        /// </summary>
        private DateTime? _crewDateOfBirth;

        /// <summary>
        /// Set to true after a failed date check; CrewLogin never sets it back to false.
        /// </summary>
        private bool _isLoginFailed;
        private string _vesselName;

        /// <summary>
        /// Vessel that a successful login passes on; it is set by the header fetch in vessel view
        /// or by a lookup selection, and it is required by CanCrewLogin.
        /// </summary>
        private ManagementVesselDetail _selectedVessel;

        private RelayCommand _loginCommand;
        private RelayCommand _cancelCommand;

        #endregion

        #region "Binding Commands & Variables"

        public VesselLookupControlViewModel VesselLookupControl
        {
            get => _vesselLookupControl;
            set => Set(() => VesselLookupControl, ref _vesselLookupControl, value);
        }

        public List<VesselCrewMember> VesselCrewList
        {
            get => _vesselCrewList;
            set => Set(() => VesselCrewList, ref _vesselCrewList, value);
        }

        public VesselCrewMember SelectedVesselCrew
        {
            get => _selectedVesselCrew;
            set
            {
                Set(() => SelectedVesselCrew, ref _selectedVesselCrew, value);
                // The selection is one of the three inputs checked by CanCrewLogin, so each change
                // re-queries the login command.
                RaiseCommandChanges();
            }
        }

        public DateTime? CrewDateOfBirth
        {
            get => _crewDateOfBirth;
            set
            {
                Set(() => CrewDateOfBirth, ref _crewDateOfBirth, value);
                RaiseCommandChanges();
            }
        }

        public bool IsLoginFailed
        {
            get => _isLoginFailed;
            set
            {
                Set(() => IsLoginFailed, ref _isLoginFailed, value);
            }
        }

        public string VesselName
        {
            get => _vesselName;
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        #endregion

        #region .ctor

        public WorkAndRestLoginViewModel()
            : base("Login", "Login", null)
        {
            // Sample vessel, crew and date exist only so the designer has something to render; at
            // run time the constructor sets nothing.
            if (IsInDesignMode)
            {
                VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, commonVesselNavigation: false);
                VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail()
                {
                    VesselName = "SAMPLE VESSEL",
                    VesselId = "DEMO00000001"
                }));
                VesselCrewList = new List<VesselCrewMember>() 
                { 
                    new VesselCrewMember()
                    {
                        CrewId = "DEMO00000101",
                        FirstName = "JOHN",
                        MiddleName = "SAMPLE"
                    },
                    new VesselCrewMember()
                    {
                        CrewId = "DEMO00000102",
                        FirstName = "JANE",
                        MiddleName = "EXAMPLE"
                    },
                    new VesselCrewMember()
                    {
                        CrewId = "DEMO00000103",
                        FirstName = "ALEX",
                        MiddleName = "TEST"
                    },
                    new VesselCrewMember()
                    {
                        CrewId = "DEMO00000104",
                        FirstName = "SAM",
                        MiddleName = "DEMO"
                    },
                    new VesselCrewMember()
                    {
                        CrewId = "DEMO00000105",
                        FirstName = "CHRIS",
                        MiddleName = "PLACEHOLDER"
                    }
                };
                SelectedVesselCrew = VesselCrewList[0];
                CrewDateOfBirth = DateTime.Now.AddYears(35);
            }
        }

        #endregion

        #region Commands 

        /// <summary>
        /// MvvmLight RelayCommand with a can-execute predicate: CanCrewLogin decides whether the
        /// bound control is enabled.
        /// </summary>
        public RelayCommand LoginCommand => _loginCommand ?? (
                                     _loginCommand = new RelayCommand(CrewLogin, CanCrewLogin));

        public RelayCommand CancelCommand => _cancelCommand ?? (
                                    _cancelCommand = new RelayCommand(Cancel));

        #endregion

        #region Methods

        #region Initialiation Methods

        protected override void Initialise()
        {

        }

        #endregion

        #region Refresh Methods

        /// <summary>
        /// In vessel view the header and the crew list are fetched at the same time and both must
        /// finish before the refresh completes; ConfigureAwait(true) resumes on the calling
        /// context, so the property setters run there.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            Title = "Login";
            if (IsVesselView)
            {
                // With no current vessel or a blank id nothing is loaded, so _selectedVessel stays
                // null and login stays disabled.
                if (VMService.ModuleService.VesselDetails != null
                    && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    await Task.WhenAll(GetVesselHeaderDetail(VMService.ModuleService.VesselDetails.VesselId, cancelToken),
                    GetVesselCrewMembers(VMService.ModuleService.VesselDetails.VesselId, cancelToken))
                    .ConfigureAwait(true);
                }
            }
            else
            {
                // Outside vessel view the user picks a vessel; each pick is handled by
                // VesselLookup_SelectedItemChanged.
                VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, commonVesselNavigation: false);
            }
        }

        public override void RaiseCommandChanges()
        {
            LoginCommand?.RaiseCanExecuteChanged();
        }

        #endregion

        #region Vessel Data Methods

        /// <summary>
        /// Busy tracking is wrapped in try/finally so that RemoveIsBusy runs even when the call is
        /// cancelled. A cancelled call leaves vesselDetail null, so neither the name nor the vessel
        /// is set.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId, CancellationToken token)
        {
            VesselPreview vesselDetail = null;
            AddIsBusy();

            try
            {
                vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(
                    vesselId, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselDetail != null)
            {
                VesselName = vesselDetail.Name;
                _selectedVessel = new ManagementVesselDetail()
                {
                    VesselId = vesselId,
                    VesselName = vesselDetail.Name
                };
            }
        }

        /// <summary>
        /// Example: crew selected and date entered, but the header fetch returned nothing, so
        /// _selectedVessel is null and the command stays disabled.
        /// </summary>
        private bool CanCrewLogin()
        {
            return SelectedVesselCrew != null && CrewDateOfBirth.HasValue && _selectedVessel != null;
        }

        private void CrewLogin()
        {
            // Only the date parts are compared, so an entered 12 May 1990 00:00 matches a stored
            // 12 May 1990 08:30. A crew member with no stored birth date can never log in.
            if (SelectedVesselCrew.DateOfBirth.HasValue
                && CrewDateOfBirth.Value.Date == SelectedVesselCrew.DateOfBirth.Value.Date)
            {
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewView(NavigationContext,
                            SelectedVesselCrew,
                            _selectedVessel);
                // The crew view is opened before this screen closes itself.
                CloseAfterSave();
            }
            else
            {
                IsLoginFailed = true;
            }
        }

        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // A cleared selection or a vessel without an id sets _selectedVessel to null, which
            // disables login; the old crew list is left as it was.
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.VesselId))
            {
                // The previous token is released before a new one is made, so a crew load still
                // running for the last vessel is not left to overwrite the list.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                _selectedVessel = new ManagementVesselDetail()
                {
                    VesselId = selectedItem.Entity.VesselId,
                    VesselName = selectedItem.Entity.VesselName
                };

                // The old vessel's crew is cleared at once, so a member of the previous vessel
                // can't be paired with the new one while its crew loads.
                SelectedVesselCrew = null;
                VesselCrewList = null;

                // The load is started without being awaited, so the handler returns at once and
                // the list appears when the fetch completes.
                var t1 = GetVesselCrewMembers(selectedItem.Entity.VesselId, cancelToken);
            }
            else
            {
                _selectedVessel = null;
            }
        }

        /// <summary>
        /// Loads the crew for one vessel, and is shared by the vessel-view refresh and the lookup
        /// selection handler.
        /// </summary>
        private async Task GetVesselCrewMembers(string vesselId, CancellationToken token)
        {
            List<VesselCrewMember> crewMembers = null;
            AddIsBusy();

            try
            {
                crewMembers = await VMService.DataService.VesselServiceCoreAPI.GetVesselCrewMembers(
                    vesselId, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null (cancelled) or empty result leaves VesselCrewList unchanged, so after a
            // lookup selection it stays null.
            if (crewMembers != null && crewMembers.Any())
            {
                VesselCrewList = crewMembers;
            }
            // Runs on every path, including cancellation, because _selectedVessel or the selection
            // may have changed since the command was last checked.
            RaiseCommandChanges();
        }

        #endregion

        private void Cancel()
        {
            Close();
        }

        /// <summary>
        /// Drops all state and cached commands, and also cleans up the child lookup, before calling
        /// the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_vesselLookupControl != null)
            {
                _vesselLookupControl.Cleanup();
                _vesselLookupControl = null;
            }

            if (_vesselCrewList != null)
            {
                // The list is emptied before it is dropped, so any holder of the same list
                // instance sees it empty.
                _vesselCrewList.Clear();
                _vesselCrewList = null;
            }

            if (_selectedVesselCrew != null)
            {
                _selectedVesselCrew = null;
            }

            _loginCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
