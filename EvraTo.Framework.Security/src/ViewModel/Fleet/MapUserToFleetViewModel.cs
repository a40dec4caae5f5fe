/*
 * Backs a screen that assigns users to one fleet using two lists, users available for the fleet
 * and users already mapped to it, with selected users moved between them by the map and unmap
 * commands. RefreshAsync must run first with a dictionary parameter: it loads the office filter
 * list, records the fleet and department ids, starts loading the mapped list and wires the two
 * collections' events to each other and to this view model. When the mapped list finishes loading,
 * a search for available users can run; each refresh of the available list drops users already
 * mapped. Save sends the full mapped list for the fleet and closes the screen on success.
 */
using EvraTo.Framework.Common.Extensions;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselSharedService;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Collections;
using EvraTo.Framework.Common.Model.VLink;

namespace EvraTo.Framework.Security.ViewModel.Fleet
{
    public class MapUserToFleetViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Taken from the optional "DepartmentId" entry of the refresh parameter; after a
        /// successful save, matching one of three department keys also creates observer groups.
        /// </summary>
        private string _departmentId;
        /// <summary>
        /// Taken from the "SelectedId" entry of the refresh parameter; while blank, neither list is
        /// loaded, and it is sent as the fleet id on save.
        /// </summary>
        private string _selectedFleetId;
        private AvailableUserCollectionViewModel _availabeUser;
        private string _fleetName;
        private MappedUserCollectionViewModel _mappedUser;
        private List<LookupViewModel> _officeList;
        private LookupViewModel _selectedOffice;
        private string _loginId;
        private string _firstName;
        private string _lastName;
        private RelayCommand _saveCommand;
        private RelayCommand<IEnumerable> _mapUserCommand;
        private RelayCommand<IEnumerable> _unmapUserCommand;
        private RelayCommand _searchUserCommand;
        private RelayCommand _clearCommand;
        #endregion


        #region Public Properties

        public AvailableUserCollectionViewModel AvailabeUser
        {
            get { return _availabeUser; }
            set { Set(() => AvailabeUser, ref _availabeUser, value); }
        }

        public string FleetName
        {
            get
            {
                return _fleetName;
            }
            set
            {
                Set(() => FleetName, ref _fleetName, value);
            }
        }

        public MappedUserCollectionViewModel MappedUser
        {
            get { return _mappedUser; }
            set { Set(() => MappedUser, ref _mappedUser, value); }
        }

        public List<LookupViewModel> OfficeList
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

        public LookupViewModel SelectedOffice
        {
            get
            {
                return _selectedOffice;
            }
            set
            {
                if (Set(() => SelectedOffice, ref _selectedOffice, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string LoginId
        {
            get
            {
                return _loginId;
            }
            set
            {
                if (Set(() => LoginId, ref _loginId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                if (Set(() => FirstName, ref _firstName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                if (Set(() => LastName, ref _lastName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand<IEnumerable> MapUserCommand
        {
            get
            {
                return _mapUserCommand ?? (_mapUserCommand = new RelayCommand<IEnumerable>(MapUserToFleet, CanMapUserToFleet));
            }
        }
        public RelayCommand<IEnumerable> UnmapUserCommand
        {
            get
            {
                return _unmapUserCommand ?? (_unmapUserCommand = new RelayCommand<IEnumerable>(UnmapUserFromFleet, CanUnmapUserFromFleet));
            }
        }

        public RelayCommand SearchUserCommand
        {
            get
            {
                return _searchUserCommand ?? (_searchUserCommand = new RelayCommand(GetAvailableClientUserList, CanSearchUser));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails));
            }
        }

        #endregion

        #region Constructor

        public MapUserToFleetViewModel()
            : base("Map User", "Map User", null)
        {
            if (IsInDesignMode)
            {
                Initialise();
                // Picks the first office only when the design-time list has entries; otherwise the
                // selection stays null.
                SelectedOffice = OfficeList != null && OfficeList.Any() ? OfficeList.FirstOrDefault() : null;
                var dummyParameter = new Dictionary<string, object>
                {
                    { "SelectedId", "GLASS0001" },
                    { "SelectedFleetName", "Fleet Name" },
                };
                // Sample fleet values let the designer run the same refresh path as a real
                // navigation.
                Refresh(dummyParameter);
                GetAvailableClientUserList();
            }
        }

        #endregion

        #region Fill Dropdown methods

        private async Task FillDropdownsAsync()
        {
            List<Lookup> result = null;
            // Replaces the current cancellation token before the office request so the call gets a
            // fresh token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                //get office list
                result = await VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(new List<CompanyTypeEnum>() { CompanyTypeEnum.Group_Company, CompanyTypeEnum.Management_Office }, cancelToken);
            }
            catch (OperationCanceledException) { }
            // A cancelled request leaves result null, so nothing is added but the busy count is
            // still released below.
            if (result != null)
            {
                // Appends to the existing list instead of replacing it, so the offices are added
                // after whatever OfficeList already holds.
                OfficeList.AddRange(result.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
            RemoveIsBusy();
        }
        #endregion

        #region Public Methods

        #region Map/Unmap user to/from fleet

        private bool CanMapUserToFleet(IEnumerable selectedRoles)
        {
            // Enabled only when the available list exists, is not loading, and has at least one
            // selected ScrollableUserDetailsViewModel; selections of other types do not count.
            return AvailabeUser != null && !AvailabeUser.IsBusy && AvailabeUser.SelectedItems != null && AvailabeUser.SelectedItems.OfType<ScrollableUserDetailsViewModel>().Any();
        }

        private void MapUserToFleet(IEnumerable selectedUsers)
        {
            if (MappedUser != null)
            {
                // The command parameter is passed straight to the mapped collection, and the view
                // model is marked dirty so the change counts as pending.
                MappedUser.MapItems(selectedUsers);
                AddIsDirty();
            }
        }


        private bool CanUnmapUserFromFleet(IEnumerable selectedRoles)
        {
            // Mirror of the map check, applied to the mapped list: it must exist, not be loading,
            // and have at least one selected user item.
            return MappedUser != null && !MappedUser.IsBusy && MappedUser.SelectedItems != null && MappedUser.SelectedItems.OfType<ScrollableUserDetailsViewModel>().Any();
        }

        private void UnmapUserFromFleet(IEnumerable selectedUser)
        {
            if (AvailabeUser != null)
            {
                // Unmapping hands the selection to the available collection, the reverse direction
                // of MapUserToFleet.
                AvailabeUser.MapItems(selectedUser);
                AddIsDirty();
            }
        }
        #endregion

        #region Save
        private bool CanSave()
        {
            // Save depends on the dirty flags of the two collections, so it turns on once either
            // list has changed after loading.
            return MappedUser != null && AvailabeUser != null && (MappedUser.IsDirty || AvailabeUser.IsDirty);
        }

        private async void Save()
        {
            var result = await SaveMapUserToOfficeFleet();
            if (result)
            {
                // Dirty state is cleared before closing, and only when the service reports
                // success; on failure the screen stays open with its changes.
                ClearIsDirty();
                CloseAfterSave();
            }
        }

        private async Task<bool> SaveMapUserToOfficeFleet()
        {
            var result = false;
            var requestList = new List<string>();
            // Sends every identifier now in the mapped list, not only the users added or removed,
            // so the request describes the fleet's whole membership.
            requestList.AddRange(MappedUser.Select(x => x.Entity.Identifier));

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // If the call is cancelled, result stays false and the error alert below is shown.
                result = await VMService.DataService.VesselServiceCoreAPI.MapUsersToFleet(new MapUsersToFleetRequest { FleetId = _selectedFleetId , UserIds = requestList }, token).WithCatchCancellation();
            }
            catch (OperationCanceledException) { }
            RemoveIsBusy();

            if (result)
            {
                // Observer groups are created only when the department id equals the key of
                // CrewingManager, OperationsManager or IT; a null department id matches none of
                // them.
                if (_departmentId == EnumsHelper.GetKeyValue(Department.CrewingManager) || _departmentId == EnumsHelper.GetKeyValue(Department.OperationsManager) || _departmentId == EnumsHelper.GetKeyValue(Department.IT) )
                {
                    // Started without awaiting, so the success alert and the return to Save do not
                    // wait for it.
                    CreateObserverGroupByVessels();
                }

                VMService.DialogService.AlertOnUI(MessageType.Information, "User mapped successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Could not map User.");
            }
            return result;
        }

        private async Task CreateObserverGroupByVessels()
        {
            var updatedFleets = new List<string>();
            // A blank fleet id leaves the list empty, and then no service call is made.
            if (!string.IsNullOrWhiteSpace(_selectedFleetId))
            {
                updatedFleets.Add(_selectedFleetId);
            }
            try
            {
                if (updatedFleets != null && updatedFleets.Any())
                {
                    // Uses the token already current on the view model rather than creating a new
                    // one.
                    VMService.DataService.VLinkServiceAPI.CreateObserverGroupByVessels(new CreateObserverGroupByVesselsRequest { fleetIds = updatedFleets }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
        }
        #endregion

        #region Search and Clear

        private bool CanSearchUser()
        {
            // True when any of the three name fields has non-blank text or an office is chosen;
            // for example, a LoginId of "  " with the other fields null and no office gives false.
            return !(string.IsNullOrWhiteSpace(LoginId) && string.IsNullOrWhiteSpace(FirstName) && string.IsNullOrWhiteSpace(LastName))
                || SelectedOffice != null;
        }

        private void GetAvailableClientUserList()
        {

            // This busy count is released by OnLoadAvailableUser once the refresh completes, or
            // straight away below when no search can run.
            AddIsBusy();

            if (!string.IsNullOrWhiteSpace(_selectedFleetId) && AvailabeUser != null)
            {
                // An unselected office is passed as an empty identifier; the fleet id is included
                // so results can be limited to that fleet.
                AvailabeUser.SetFilters(LoginId, FirstName, LastName, SelectedOffice != null ? SelectedOffice.Identifier : "", _selectedFleetId);
                AvailabeUser.Refresh();
            }
            else
            {
                RemoveIsBusy();
            }
        }

        private void GetMappedUserList()
        {

            if (!string.IsNullOrWhiteSpace(_selectedFleetId) && MappedUser != null)
            {
                // The mapped collection needs the fleet id before refreshing; its completion is
                // handled in OnLoadMappedUser.
                MappedUser.SetFleetId(_selectedFleetId);
                MappedUser.Refresh();
            }
        }

        #endregion


        private void OnLoadMappedUser()
        {
            // Releases the busy count that RefreshAsync added before calling GetMappedUserList.
            RemoveIsBusy();
            RaiseCommandChanges();
        }


        /// <summary>
        /// Runs after each available-user refresh so that a user never appears in both lists at
        /// once.
        /// </summary>
        private void OnLoadAvailableUser()
        {
            if (MappedUser != null && MappedUser.Any())
            {
                foreach (var user in MappedUser)
                {
                    // Matches on Entity.Identifier; for example, with A mapped and A, B returned
                    // as available, A is removed and only B stays.
                    if (AvailabeUser != null && AvailabeUser.Any(x => x.Entity.Identifier == user.Entity.Identifier))
                    {
                        AvailabeUser.Remove(AvailabeUser.Select(x => x).Where(x => x.Entity.Identifier == user.Entity.Identifier).FirstOrDefault());
                    }
                }
            }

            RemoveIsBusy();
            RaiseCommandChanges();
        }

        private void MapUserToFleetViewModel_Closed(object sender, EventArgs e)
        {
            // Clears dirty state on this view model and on both collections, so no pending changes
            // remain once the screen has closed.
            ClearIsDirty();
            if (AvailabeUser != null)
            {
                AvailabeUser.ClearIsDirty();
            }
            if (MappedUser != null)
            {
                MappedUser.ClearIsDirty();
            }
        }

        private void ClearDetails()
        {
            // Each setter raises command changes when its value changes, so the search command is
            // re-evaluated as the filters empty.
            LoginId = null;
            FirstName = null;
            LastName = null;
            SelectedOffice = null;

            if (AvailabeUser != null && AvailabeUser.Any())
            {
                // Item and collection dirty flags are cleared before the list is emptied; the
                // mapped list is not touched.
                AvailabeUser.ToList().ForEach(x => x.ClearIsDirty());
                AvailabeUser.ClearIsDirty();
                AvailabeUser.Clear();
            }
        }

        #region Base Overrides

        public override void RaiseCommandChanges()
        {
            // Only commands already created through their getters are notified; reading the
            // getters directly would create commands the view never bound.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (_mapUserCommand != null)
            {
                MapUserCommand.RaiseCanExecuteChanged();
            }
            if (_unmapUserCommand != null)
            {
                UnmapUserCommand.RaiseCanExecuteChanged();
            }
            if (_searchUserCommand != null)
            {
                SearchUserCommand.RaiseCanExecuteChanged();
            }
            if (_clearCommand != null)
            {
                ClearCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            // Creates empty collections that RefreshAsync and the design-time constructor later
            // fill and wire together.
            OfficeList = new List<LookupViewModel>();
            MappedUser = new MappedUserCollectionViewModel(NavigationContext);
            AvailabeUser = new AvailableUserCollectionViewModel(NavigationContext);
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter leaves the view model unloaded, with no data and no event wiring.
            if (parameter != null)
            {
                await FillDropdownsAsync();
                var dummyParameter = parameter as Dictionary<string, object>;
                // The parameter must be a Dictionary<string, object> holding "SelectedId" and
                // "SelectedFleetName"; a missing key or another parameter type throws here or on
                // the next line.
                _selectedFleetId = dummyParameter["SelectedId"].ToString();
                _departmentId = dummyParameter.ContainsKey("DepartmentId") && dummyParameter["DepartmentId"] != null ? dummyParameter["DepartmentId"].ToString() : null;
                FleetName = dummyParameter["SelectedFleetName"].ToString();
                // Held until OnLoadMappedUser signals that the mapped list has loaded.
                AddIsBusy();
                GetMappedUserList();
                if (AvailabeUser != null && MappedUser != null)
                {
                    // Each collection's transfer action is wired to the other's
                    // UnMapselectedItems, so moving items out of one list removes them from the
                    // other's selection.
                    AvailabeUser.TransferItemsAction += MappedUser.UnMapselectedItems;
                    MappedUser.TransferItemsAction += AvailabeUser.UnMapselectedItems;

                    MappedUser.OnSelectedItemsChanged += RaiseCommandChanges;
                    AvailabeUser.OnSelectedItemsChanged += RaiseCommandChanges;
                    // These completion handlers release the busy counts added for each load and
                    // refresh command states.
                    MappedUser.OnRefreshComplete += OnLoadMappedUser;
                    AvailabeUser.OnRefreshComplete += OnLoadAvailableUser;
                }
                Closed += MapUserToFleetViewModel_Closed;
            }
            

        }

        public override bool CanClose()
        {
            // Closing is refused while any load or save holds the busy count.
            return !IsBusy;
        }

        public override void Cleanup()
        {
            if (AvailabeUser != null)
            {
                // Handlers are detached before each collection's own Cleanup so no event keeps
                // this view model referenced.
                AvailabeUser.TransferItemsAction -= MappedUser.UnMapselectedItems;
                AvailabeUser.OnSelectedItemsChanged -= RaiseCommandChanges;
                AvailabeUser.OnRefreshComplete -= OnLoadAvailableUser;
                AvailabeUser.Cleanup();
            }
            if (MappedUser != null)
            {
                MappedUser.TransferItemsAction -= AvailabeUser.UnMapselectedItems;
                MappedUser.OnSelectedItemsChanged -= RaiseCommandChanges;
                MappedUser.OnRefreshComplete -= OnLoadMappedUser;
                MappedUser.Cleanup();
            }
            if (OfficeList != null)
            {
                // The list is copied with ToList before each office is cleaned up, then emptied
                // and dropped.
                OfficeList.ToList().ForEach(x => x.Cleanup());
                OfficeList.Clear();
                OfficeList = null;
            }
            if (SelectedOffice != null)
            {
                SelectedOffice.Cleanup();
                SelectedOffice = null;
            }
            MappedUser = null;
            AvailabeUser = null;
            _saveCommand = null;
            _mappedUser = null;
            _mapUserCommand = null;
            _unmapUserCommand = null;
            _searchUserCommand = null;
            _clearCommand = null;
            // Detached last, after the collections and commands have been released, just before
            // the base cleanup.
            Closed -= MapUserToFleetViewModel_Closed;
            base.Cleanup();
        }
        #endregion

        #endregion
    }
}
