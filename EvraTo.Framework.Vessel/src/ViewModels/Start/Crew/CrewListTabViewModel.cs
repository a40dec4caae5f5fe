/*
 * Drives a crew list tab for one vessel: it loads the vessel header and its crew, and offers
 * add/edit, sign-on/off and a crew-history search. RefreshAsync picks the vessel in one of two
 * ways. In vessel view it builds the vessel from the module's current vessel details and loads
 * straight away; otherwise a side filter lets the user choose, and GetCrewList receives the
 * choice. GetData then loads the header before the office crew list and re-evaluates the commands.
 * OfficeList is shared: the office load and the history search each clear it and refill it.
 * Commands are created lazily and their can-execute checks read SelectedVessel, SelectedCrew and
 * the search fields, so those setters call RaiseCommandChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Vessel.ViewModels.Start.VesselListing;
using EvraTo.Framework.Common.Model.Crew;
using GalaCommand = GalaSoft.MvvmLight.Command;
using CrewServiceDetailResponse = EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Crew
{
    public class CrewListTabViewModel : BaseNavigationViewModel
    {
        #region :: Properties ::

        /// <summary>
        /// Backing field for the cached actions menu, built on the first read of OtherActions and
        /// released in Cleanup.
        /// </summary>
        private MenuItem _otherActions;

        public MenuItem OtherActions
        {
            get
            {
                // Built once, so every later read returns the same MenuItem, bound to the same
                // command instances.
                return _otherActions ?? (_otherActions = GetOtherActions());
            }
        }

        private VesselListingSideViewModel _sideListFilter;

        public VesselListingSideViewModel SideListFilter
        {
            get
            {
                return _sideListFilter;
            }
            set
            {
                Set(() => SideListFilter, ref _sideListFilter, value);
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Grid rows shared by GetDataFromOffice and SearchCrewHistoryDetails; whichever finishes
        /// last decides what is shown.
        /// </summary>
        private SpecialisedObservableCollection<CrewServiceDetailResponseViewModel> _officeList;

        public SpecialisedObservableCollection<CrewServiceDetailResponseViewModel> OfficeList
        {
            get
            {
                return _officeList;
            }
            set
            {
                Set(() => OfficeList, ref _officeList, value);
            }
        }

        private CrewServiceDetailResponseViewModel _selectedCrew;

        public CrewServiceDetailResponseViewModel SelectedCrew
        {
            get
            {
                return _selectedCrew;
            }
            set
            {
                // Set returns true only when the value actually changed; EditCommand depends on a
                // selected crew, so commands are re-evaluated only then.
                if (Set(() => SelectedCrew, ref _selectedCrew, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private List<Lookup> _departmentList;

        public List<Lookup> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        private UserMenuItem _selectedVessel;

        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        private string _searchLastName;
        public string SearchLastName
        {
            get
            {
                return _searchLastName;
            }
            set
            {
                // A change to either name can flip CanSearchCrewHistory, so the search command is
                // re-evaluated.
                if (Set(() => SearchLastName, ref _searchLastName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _searchFirstName;
        public string SearchFirstName
        {
            get
            {
                return _searchFirstName;
            }
            set
            {
                if (Set(() => SearchFirstName, ref _searchFirstName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _searchPcnNumber;
        public string SearchPcnNumber
        {
            get
            {
                return _searchPcnNumber;
            }
            set
            {
                Set(() => SearchPcnNumber, ref _searchPcnNumber, value);
            }
        }


        private Lookup _selectedDepartment;
        public Lookup SelectedDepartment
        {
            get
            {
                return _selectedDepartment;
            }
            set
            {
                Set(() => SelectedDepartment, ref _selectedDepartment, value);
            }
        }
        #endregion

        #region :: Commands ::

        private GalaCommand.RelayCommand _addCrewCommand;
        public GalaCommand.RelayCommand AddCrewCommand
        {
            get
            {
                // Lazily created; enabled only once a vessel is selected.
                return _addCrewCommand ?? (_addCrewCommand = new GalaCommand.RelayCommand(AddCrew, CanAddCrew));
            }
        }

        private GalaCommand.RelayCommand _editCommand;
        public GalaCommand.RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new GalaCommand.RelayCommand(EditCrew, CanEditCrew));
            }
        }

        private GalaCommand.RelayCommand _signOnCommand;
        public GalaCommand.RelayCommand SignOnCommand
        {
            get
            {
                return _signOnCommand ?? (_signOnCommand = new GalaCommand.RelayCommand(SignOnCrew, CanSignOnCrew));
            }
        }

        private GalaCommand.RelayCommand _signOffCommand;


        public GalaCommand.RelayCommand SignOffCommand
        {
            get
            {
                return _signOffCommand ?? (_signOffCommand = new GalaCommand.RelayCommand(SignOffCrew, CanSignOffCrew));
            }

        }

        private GalaCommand.RelayCommand _deactiveCrewCommand;

        public GalaCommand.RelayCommand DeactiveCrewCommand
        {
            get
            {
                // Created without a can-execute delegate, so the command is always enabled.
                return _deactiveCrewCommand ?? (_deactiveCrewCommand = new GalaCommand.RelayCommand(DeactiveCrew));
            }
        }

        private GalaCommand.RelayCommand _searchCommand;

        public GalaCommand.RelayCommand SearchCommand
        {
            get
            {
                // Enabled by any non-blank search text or a chosen department; see
                // CanSearchCrewHistory.
                return _searchCommand ?? (_searchCommand = new GalaCommand.RelayCommand(SearchCrewHistory, CanSearchCrewHistory));
            }
        }

        #endregion

        #region :: Constructor ::

        /// <summary>
        /// Passes the tab title, header text and the crew icon resource to the navigation base.
        /// </summary>
        public CrewListTabViewModel() : base("Crew List", "Crew List", new ResourceIcon("CrewGeometry"))
        {
            if (IsInDesignMode)
            {

            }
        }

        #endregion

        #region :: Functions ::

        private void DeactiveCrew()
        {

        }


        private bool CanSignOffCrew()
        {
            return SelectedVessel != null;
        }

        private void SignOffCrew()
        {
            // The can-execute check covers only a null vessel, so a vessel with a blank Identifier
            // is filtered out here before navigating.
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewSignOff(NavigationContext, SelectedVessel.Identifier);
            }
        }

        private bool CanSignOnCrew()
        {
            return SelectedVessel != null;
        }

        private void SignOnCrew()
        {
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewSignOn(NavigationContext, SelectedVessel.Identifier);
            }
        }

        private bool CanAddCrew()
        {
            return SelectedVessel != null;
        }

        private void AddCrew()
        {
            // Shares the add/edit view with EditCrew: adding passes no entity and false, editing
            // passes the selected crew's entity and true.
            VMService.ModuleNavigationService.Vessel.NavigatToAddEditCrewView(NavigationContext, SelectedVessel.Identifier, null, false);
        }

        private bool CanEditCrew()
        {
            // Editing also needs a loaded list and a selected row; SelectedCrew's setter and each
            // row's callback keep this state current.
            return SelectedVessel != null && OfficeList != null && SelectedCrew != null;
        }

        private void EditCrew()
        {
            VMService.ModuleNavigationService.Vessel.NavigatToAddEditCrewView(NavigationContext, SelectedVessel.Identifier, SelectedCrew.Entity, true);
        }

        /// <summary>
        /// Each entry is bound to its command, so its enabled state follows that command's
        /// can-execute.
        /// </summary>
        private MenuItem GetOtherActions()
        {
            MenuItem _temp = new MenuItem();

            _temp.Items.Add(new MenuItem("Sign On", "Sign On", "SignOn", SignOnCommand, null) { DisplaySize = DisplaySize.Auto });
            _temp.Items.Add(new MenuItem("Sign Off", "Sign Off", "SignOff", SignOffCommand, null) { DisplaySize = DisplaySize.Auto });
            _temp.Items.Add(new MenuItem("De-Activate", "De-Activate", "DeactivateRiskAssessmentGeometry", DeactiveCrewCommand, null) { DisplaySize = DisplaySize.Auto });

            return _temp;
        }

        private void GetCrewList(FilterItemTree<UserMenuItem> selectedVessel)
        {
            // Only items of type Vessel trigger a load; any other item type leaves SelectedVessel
            // and the list unchanged.
            if (selectedVessel != null && selectedVessel.Entity != null && selectedVessel.Entity.UserMenuItemType == DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel)
            {
                SelectedVessel = selectedVessel.Entity;
                // The task is kept but not awaited, so the callback returns before loading
                // finishes.
                var _temp = GetData();
            }
        }

        private async Task GetData()
        {
            // Header first: its detail can fill the vessel's DisplayText before the crew list
            // loads.
            await GetVesselHeaderDetail(SelectedVessel);
            await GetDataFromOffice(SelectedVessel.Identifier);
            // The load changes what the can-execute checks read, so commands are refreshed at the
            // end.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The parameter shadows the SelectedVessel property; all reads here use the passed value.
        /// </summary>
        private async Task GetVesselHeaderDetail(UserMenuItem SelectedVessel)
        {
            if (SelectedVessel != null)
            {
                // The header view model is created once and reused; later vessels only change its
                // VesselId.
                if (VesselHeaderDetail == null)
                {
                    VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
                }

                VesselHeaderDetail.VesselId = SelectedVessel.Identifier;

                AddIsBusy();
                await VesselHeaderDetail.RefreshDetail();
                RemoveIsBusy();
            }

            // Vessels built in RefreshAsync carry only an id and a type, so the name comes from
            // the freshly loaded header detail.
            if (SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                SelectedVessel.DisplayText = VesselHeaderDetail.VesselDetail.Name;
            }
        }

        /// <summary>
        /// A blank vesselId skips the service call but still clears OfficeList, leaving the grid
        /// empty.
        /// </summary>
        private async Task GetDataFromOffice(string vesselId)
        {
            List<CrewServiceDetailResponse> _officeData = null;

            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                var _parameter = new CrewServiceDetailRequest()
                {
                    VesId = vesselId
                };

                AddIsBusy();
                try
                {
                    // On cancellation the exception is swallowed and _officeData stays null, so
                    // the list ends up cleared and empty.
                    _officeData = await VMService.DataService.VesselServiceCoreAPI.GetCrewFromOffice(_parameter, CreateCurrentCancelationToken());
                }
                catch (System.OperationCanceledException)
                {
                    
                }
                finally
                {
                    RemoveIsBusy();    
                }
            }

            // Needs OfficeList to exist, which Initialise ensures; it is null after Cleanup.
            OfficeList.Clear();

            if (_officeData != null && _officeData.Any())
            {
                // Office rows get RaiseCommandChanges as a callback, so changes inside a row can
                // re-enable the commands.
                OfficeList.AddRange(_officeData.Select(x => new CrewServiceDetailResponseViewModel(x, NavigationContext, RaiseCommandChanges)));
            }
        }

        /// <summary>
        /// Loads the departments offered to the crew search, showing the busy state while the call
        /// runs.
        /// </summary>
        private async Task GetDepartmentList()
        {
            var _departmentData = new List<Lookup>();

            AddIsBusy();
            try
            {
                // Asks only for departments marked as used in marine.
                _departmentData = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter { IsUsedInMarine = true }, false, CreateCurrentCancelationToken());
            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }


            // DepartmentList is replaced only by a non-empty result, so a cancelled or empty load
            // keeps the previous list.
            if (_departmentData != null && _departmentData.Any())
            {
                DepartmentList = _departmentData;
            }

        }

        private bool CanSearchCrewHistory()
        {
            // Example: last, first and PCN all blank with no department gives false; a PCN of
            // "123" alone, or just a department, gives true.
            return !(string.IsNullOrWhiteSpace(SearchLastName) && string.IsNullOrWhiteSpace(SearchFirstName) && string.IsNullOrWhiteSpace(SearchPcnNumber)) || SelectedDepartment != null;
        }

        private void SearchCrewHistory()
        {
            // Running needs both names even though enabling needs less: with only a PCN filled the
            // command is enabled, but clicking it starts no search.
            if (!string.IsNullOrWhiteSpace(SearchLastName) && !string.IsNullOrWhiteSpace(SearchFirstName))
            {
                ReleaseCurrentCancelationToken();
                // Runs without awaiting; the token comes fresh from the call just before.
                var _temp = SearchCrewHistoryDetails(GetCurrentCancellationToken());
            }
        }

        private async Task SearchCrewHistoryDetails(CancellationToken token)
        {
            var result = new List<CrewServiceDetailResponse>();

            CrewServiceDetailRequest _request = null;
            // With no vessel or a blank id no request is built, and the list is left as it was.
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                _request = new CrewServiceDetailRequest()
                {
                    FirstName = SearchFirstName,
                    LastName = SearchLastName,
                    VesId = SelectedVessel.Identifier,
                    PcnNumber = string.IsNullOrWhiteSpace(SearchPcnNumber) ? string.Empty : SearchPcnNumber.Trim(),
                    DepId = SelectedDepartment != null ? SelectedDepartment.Identifier : null
                };

            if (_request != null)
            {
                AddIsBusy();
                try
                {
                    // If cancelled, result keeps the empty list from the start, so the grid is
                    // cleared and stays empty.
                    result = await VMService.DataService.VesselServiceCoreAPI.GetCrewMemberFromHistory(_request, token);
                }
                catch (System.OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (OfficeList != null)
                {
                    OfficeList.Clear();
                }

                if (result != null && result.Any())
                {
                    // Unlike office rows, history rows get no RaiseCommandChanges callback.
                    OfficeList.AddRange(result.Select(x => new CrewServiceDetailResponseViewModel(x, NavigationContext)).ToList());
                }
            }
        }

        /// <summary>
        /// Creates the shared list before any load can clear or fill it.
        /// </summary>
        protected override void Initialise()
        {
            OfficeList = new SpecialisedObservableCollection<CrewServiceDetailResponseViewModel>();
        }

        /// <summary>
        /// Re-evaluates every command that has a can-execute check; reading each property also
        /// creates any command not yet built. DeactiveCrewCommand has no check, so it is left out.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddCrewCommand != null)
            {
                AddCrewCommand.RaiseCanExecuteChanged();
            }

            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }

            if (SignOnCommand != null)
            {
                SignOnCommand.RaiseCanExecuteChanged();
            }

            if (SignOffCommand != null)
            {
                SignOffCommand.RaiseCanExecuteChanged();
            }

            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region :: Override Functions ::

        /// <summary>
        /// Vessel view loads the module's current vessel at once; otherwise nothing loads until the
        /// side filter reports a vessel.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    var _vesselId = VMService.ModuleService.VesselDetails.VesselId;

                    // A minimal vessel with only id and type; GetVesselHeaderDetail later fills
                    // its DisplayText.
                    SelectedVessel = new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                    };

                    var refreshParameter = parameter as Dictionary<string, object>;
               
                    // The side filter reports selections through GetCrewList; here it starts
                    // collapsed, since the vessel is already fixed.
                    SideListFilter = new VesselListingSideViewModel(NavigationContext, IsVesselView, _vesselId, GetCrewList, false);
                    SideListFilter.IsVesselsOpen = false;
          
                    // Not awaited, so the crew data loads alongside the departments below.
                    var _temp = GetData();
                }
            }
            else
            {
                SideListFilter = new VesselListingSideViewModel(NavigationContext, IsVesselView, string.Empty, GetCrewList, false);
                // Opened so the user can choose a vessel, which triggers GetCrewList.
                SideListFilter.IsVesselsOpen = true;
            }

            // Departments are loaded in both modes, after the side filter exists.
            await GetDepartmentList();

            if (SideListFilter != null)
            {
                // Set only after the department load has finished.
                SideListFilter.IsSideListControl = false;
            }
        }

        /// <summary>
        /// Cleans up the child view models that support it and drops every reference; the commands
        /// are nulled, so reading them again would create new ones. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_otherActions != null)
            {
                _otherActions.Cleanup();
                _otherActions = null;
            }

            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_officeList != null)
            {
                _officeList.Cleanup();
                _officeList = null;
            }

            if (_selectedCrew != null)
            {
                _selectedCrew.Cleanup();
                _selectedCrew = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            if (_selectedDepartment != null)
            {
                _selectedDepartment = null;
            }

            

            _addCrewCommand = null;
            _editCommand = null;
            _signOnCommand = null;
            _signOffCommand = null;
            _deactiveCrewCommand = null;
            _searchCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
