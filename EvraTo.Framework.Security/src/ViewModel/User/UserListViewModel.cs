using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Data;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServices;

namespace EvraTo.Framework.Security.ViewModel.User
{
    public class UserListViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The _selected sit identifier
        /// </summary>
        private string _selectedSitIdentifier;
        private List<Lookup> _profileList;
        private Lookup _selectedUserProfile;

        private MenuItem _reports;
        public List<Lookup> ProfileList
        {
            get { return _profileList; }
            set { Set(() => ProfileList, ref _profileList, value); }
        }
        public Lookup SelectedUserProfile
        {
            get { return _selectedUserProfile; }
            set
            {
                // The profile change handler runs only when the value actually changes, but
                // command state is re-evaluated on every assignment.
                if (Set(() => SelectedUserProfile, ref _selectedUserProfile, value))
                {
                    OnSelectedUserProfileChanged();
                }
                // Raised unconditionally so the search button tracks a cleared profile as well.
                RaiseCommandChanges();
            }
        }
        public MenuItem Reports
        {
            // Built lazily on first access and then reused for the life of the view model.
            get { return _reports ?? (_reports = GetReports()); }
        }
        /// <summary>
        /// The _deleted flag list
        /// </summary>
        private List<LookupViewModel> _deletedFlagList;
        /// <summary>
        /// The _selected deleted flag
        /// </summary>
        private LookupViewModel _selectedDeletedFlag;
        /// <summary>
        /// Gets or sets the deleted flag list.
        /// </summary>
        /// <value>
        /// The deleted flag list.
        /// </value>
        public List<LookupViewModel> DeletedFlagList
        {
            get { return _deletedFlagList; }
            set { Set(() => DeletedFlagList, ref _deletedFlagList, value); }
        }
        /// <summary>
        /// Gets or sets the selected deleted flag.
        /// </summary>
        /// <value>
        /// The selected deleted flag.
        /// </value>
        public LookupViewModel SelectedDeletedFlag
        {
            get { return _selectedDeletedFlag; }
            set
            {
                // A null selection snaps back to "No" whenever the list has entries, so the
                // deleted filter can never be left empty from the view. It can only be cleared
                // once DeletedFlagList is null, which Cleanup arranges by nulling the list before
                // this property.
                if (value == null && DeletedFlagList != null && DeletedFlagList.Any())
                {
                    value = DeletedFlagList.Where(x => x.Identifier == "No").FirstOrDefault();
                }
                Set(() => SelectedDeletedFlag, ref _selectedDeletedFlag, value);
            }
        }
        /// <summary>
        /// The _office list
        /// </summary>
        private List<LookupViewModel> _officeList;
        /// <summary>
        /// The _selected office
        /// </summary>
        private LookupViewModel _selectedOffice;
        /// <summary>
        /// Gets or sets the office list.
        /// </summary>
        /// <value>
        /// The office list.
        /// </value>
        public List<LookupViewModel> OfficeList
        {
            get { return _officeList; }
            set { Set(() => OfficeList, ref _officeList, value); }
        }
        /// <summary>
        /// Gets or sets the selected office.
        /// </summary>
        /// <value>
        /// The selected office.
        /// </value>
        public LookupViewModel SelectedOffice
        {
            get { return _selectedOffice; }
            set
            {
                if (Set(() => SelectedOffice, ref _selectedOffice, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// The _login identifier
        /// </summary>
        private string _loginId;
        /// <summary>
        /// Gets or sets the login identifier.
        /// </summary>
        /// <value>
        /// The login identifier.
        /// </value>
        public string LoginId
        {
            get { return _loginId; }
            set
            {
                if (Set(() => LoginId, ref _loginId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// The _first name
        /// </summary>
        private string _firstName;
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (Set(() => FirstName, ref _firstName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// The _last name
        /// </summary>
        private string _lastName;
        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>
        /// The last name.
        /// </value>
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (Set(() => LastName, ref _lastName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// The _department list
        /// </summary>
        private List<Lookup> _departmentList;
        /// <summary>
        /// The _selected department
        /// </summary>
        private Lookup _selectedDepartment;
        /// <summary>
        /// Gets or sets the department list.
        /// </summary>
        /// <value>
        /// The department list.
        /// </value>
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }
        /// <summary>
        /// Gets or sets the selected department.
        /// </summary>
        /// <value>
        /// The selected department.
        /// </value>
        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// The _user list
        /// </summary>
        private UserCollectionViewModel _userList;
        /// <summary>
        /// Gets or sets the user list.
        /// </summary>
        /// <value>
        /// The user list.
        /// </value>
        public UserCollectionViewModel UserList
        {
            get { return _userList; }
            set { Set(() => UserList, ref _userList, value); }
        }

        /// <summary>
        /// The _site list lookup control
        /// </summary>
        private SiteDetailLookupControlViewModel _siteListLookupControl;
        /// <summary>
        /// Gets or sets the site list lookup control.
        /// </summary>
        /// <value>
        /// The site list lookup control.
        /// </value>
        public SiteDetailLookupControlViewModel SiteListLookupControl
        {
            get { return _siteListLookupControl; }
            set { Set(() => SiteListLookupControl, ref _siteListLookupControl, value); }
        }
        /// <summary>
        /// The _owner lookup control
        /// </summary>
        private CompanyLookupControlViewModel _ownerLookupControl;
        /// <summary>
        /// Gets or sets the Owner list lookup control.
        /// </summary>
        /// <value>
        /// The Owner list lookup control.
        /// </value>
        public CompanyLookupControlViewModel OwnerLookupControl
        {
            get { return _ownerLookupControl; }
            set { Set(() => OwnerLookupControl, ref _ownerLookupControl, value); }
        }
        /// <summary>
        /// The _other actions
        /// </summary>
        private MenuItem _otherActions;
        /// <summary>
        /// Gets the other actions.
        /// </summary>
        /// <value>
        /// The other actions.
        /// </value>
        public MenuItem OtherActions
        {
            get { return _otherActions ?? (_otherActions = GetOtherActions()); }
        }
        /// <summary>
        /// The _print user permissions report command
        /// </summary>
        private RelayCommand _printUserPermissionsReportCommand;
        private RelayCommand _searchUserCommand;
        private RelayCommand _clearCommand;
        /// <summary>
        /// The _navigate access role command
        /// </summary>
        private RelayCommand _navigateAccessRoleCommand;

        /// <summary>
        /// The _navigate manage fleet command
        /// </summary>
        private RelayCommand _navigateManageFleetCommand;

        /// <summary>
        /// Gets the print user permissions report command.
        /// </summary>
        /// <value>
        /// The print user permissions report command.
        /// </value>
        public RelayCommand PrintUserPermissionsReportCommand
        {
            // Created lazily and reused; Cleanup drops the stored instance so a later access
            // builds a new one.
            get { return _printUserPermissionsReportCommand ?? (_printUserPermissionsReportCommand = new RelayCommand(PrintUserPermissionsReport)); }
        }

        public RelayCommand SearchUserCommand
        {
            // The can-execute check is re-queried through RaiseCommandChanges whenever a search
            // criterion changes.
            get { return _searchUserCommand ?? (_searchUserCommand = new RelayCommand(SearchUser, CanSearchUser)); }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails)); }
        }
        /// <summary>
        /// Gets the navigate access role command.
        /// </summary>
        /// <value>
        /// The navigate access role command.
        /// </value>
        public RelayCommand NavigateAccessRoleCommand
        {
            get { return _navigateAccessRoleCommand ?? (_navigateAccessRoleCommand = new RelayCommand(NavigateAccessRole, CanNavigateAccessRole)); }
        }
        /// <summary>
        /// Gets the navigate manage fleet command.
        /// </summary>
        /// <value>
        /// The navigate manage fleet command.
        /// </value>
        public RelayCommand NavigateManageFleetCommand
        {
            get { return _navigateManageFleetCommand ?? (_navigateManageFleetCommand = new RelayCommand(NavigateManageFleet, CanNavigateManageFleet)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserListViewModel"/> class.
        /// </summary>
        public UserListViewModel() :
            base("Manage User", "Manage User", new ResourceIcon("ManageUserRoles"))
        {
            // Sample values are used only in the designer, where Initialise and the data services
            // are not relied on.
            if (IsInDesignMode)
            {
                SelectedOffice = new LookupViewModel(new Lookup { Identifier = "123", Description = "Abc" }, NavigationContext);
                SelectedDepartment = new Lookup { Identifier = "123", Description = "Abc" };
                UserList = new UserCollectionViewModel(NavigationContext, IsVesselView);
                UserList.Refresh();
            }
        }

        private MenuItem GetReports()
        {
            List<MenuItem> systems = new List<MenuItem>
            {
                new MenuItem("Print", "Print User Permissions", "PrintGeometry", PrintUserPermissionsReportCommand)
                {
                    DisplaySize = DisplaySize.Double
                }
            };

            MenuItem systemsViewModel = new MenuItem();

            systemsViewModel.Items.AddRange(systems);

            return systemsViewModel;
        }

        #region Report Commands
        /// <summary>
        /// Prints the user permissions report.
        /// </summary>
        private void PrintUserPermissionsReport()
        {
            VMService.ModuleNavigationService.Security.NavigateUserPermissionsReportNavigationView(NavigationContext);
        }
        #endregion
        /// <summary>
        /// Handles the site list lookup selected item changed.
        /// </summary>
        /// <param name="selectedSite">The selected site.</param>
        private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteInfoViewModel> selectedSite)
        {
            // The site identifier becomes null when the lookup has no selection or the selection
            // has no entity, so CanSearchUser treats it as unset.
            _selectedSitIdentifier = SiteListLookupControl != null && selectedSite != null && selectedSite.Entity != null ? selectedSite.Entity.SITID : null;
            RaiseCommandChanges();
        }
        /// <summary>
        /// Sets the office list.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task SetOfficeListAsync(CancellationToken token)
        {
            List<Lookup> result = null;
            // Every AddIsBusy is matched by a RemoveIsBusy in the finally block, so the busy state
            // is released even when the load is cancelled or throws.
            AddIsBusy();
            try
            {
                // Only offices of owner and manager companies are offered.
                result = await VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(new List<CompanyTypeEnum>() { CompanyTypeEnum.OWNER, CompanyTypeEnum.MANAGER }, token);
            }
            catch (System.OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                // Replaces the current list with the loaded offices. When the load is cancelled the
                // result stays null and the list is left untouched.
                OfficeList = result.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
            }
        }
        /// <summary>
        /// Sets the profile list.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task SetProfileListAsync(CancellationToken token)
        {
            // Cleared before loading, so a cancelled load leaves ProfileList null instead of
            // holding the previous profiles.
            ProfileList = null;
            AddIsBusy();
            try
            {
                ProfileList = await VMService.DataService.SSSharedAPI.GetAllUserProfileList(token);
            }
            catch (System.OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }
        private async Task SetDepartmentListAsync(CancellationToken token)
        {
            // Only active, non-deleted departments are offered for filtering.
            DepartmentFilter filter = new DepartmentFilter
            {
                IsActive = true,
                ExcludeDeleted = true
            };

            AddIsBusy();
            try
            {
                // When the load is cancelled the previous DepartmentList is kept.
                DepartmentList = await VMService.DataService.SSSharedAPI.GetDepartmentList(filter, false, token);
            }
            catch (System.OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Determines whether this instance [can search user].
        /// </summary>
        /// <returns></returns>
        private bool CanSearchUser()
        {
            // In vessel view searching is always allowed. Otherwise at least one criterion must be
            // set, and text that is only whitespace does not count as set.
            var canSearchUser = (IsVesselView || !string.IsNullOrWhiteSpace(LoginId)
                  || !string.IsNullOrWhiteSpace(FirstName)
                  || !string.IsNullOrWhiteSpace(LastName)
                  || SelectedOffice != null
                  || SelectedDepartment != null
                  || !string.IsNullOrWhiteSpace(_selectedSitIdentifier)
                  || SelectedUserProfile != null);
            // An owner company chosen in the owner lookup is enough on its own to enable the
            // search.
            return canSearchUser || (OwnerLookupControl != null && OwnerLookupControl.SelectedItem != null);
        }
        /// <summary>
        /// Searches the user.
        /// </summary>
        private void SearchUser()
        {
            // Maps the deleted choice to a tri-state filter: "All" gives null (no filter), "Yes"
            // gives true, "No" gives false, and any other identifier gives null.
            bool? deleted =
                  SelectedDeletedFlag != null && SelectedDeletedFlag.Identifier == "All" ? null :
                  SelectedDeletedFlag.Identifier == "Yes" ? true :
                  SelectedDeletedFlag.Identifier == "No" ? false : null;

            if (UserList != null)
            {
                // The collection is reset before the new filters are applied and then refreshed,
                // so results from the previous search are not mixed with the new ones.
                UserList.Reset();
                // Text criteria are trimmed only when they hold non-whitespace text, so null or
                // whitespace-only values pass through unchanged. An unset office or department
                // goes as an empty string, while an unset profile or owner goes as null.
                UserList.SetFilters(
                !string.IsNullOrWhiteSpace(LoginId) ? LoginId.Trim() : LoginId,
                !string.IsNullOrWhiteSpace(FirstName) ? FirstName.Trim() : FirstName,
                !string.IsNullOrWhiteSpace(LastName) ? LastName.Trim() : LastName,
                SelectedOffice != null ? SelectedOffice.Identifier : string.Empty,
                SelectedDepartment != null ? SelectedDepartment.Identifier : string.Empty,
                deleted, _selectedSitIdentifier,
                SelectedUserProfile != null ? SelectedUserProfile.Identifier : null,
                OwnerLookupControl != null && OwnerLookupControl.SelectedItem != null && OwnerLookupControl.SelectedItem.Entity != null ? OwnerLookupControl.SelectedItem.Entity.CompanyId : null);
                UserList.Refresh();
            }
        }
        /// <summary>
        /// Clears the details.
        /// </summary>
        private void ClearDetails()
        {
            // Each setter raises command changes, so the search button updates as criteria are
            // cleared. The deleted flag is left at its current choice.
            LoginId = null;
            FirstName = null;
            LastName = null;
            SelectedOffice = null;
            SelectedDepartment = null;
            // Resets the collection's filter state and then releases the loaded rows, so the grid
            // is emptied after clearing.
            UserList.Reset();
            UserList.CleanupItems();

            // The lookups are cleared through their own Clear so their selection callbacks run and
            // the stored site identifier and owner state are reset.
            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.Clear();
            }
            if (OwnerLookupControl != null)
            {
                OwnerLookupControl.Clear();
            }

            SelectedUserProfile = null;
        }
        /// <summary>
        /// Called when [selected user profile changed].
        /// </summary>
        private void OnSelectedUserProfileChanged()
        {
        }
        /// <summary>
        /// Gets the other actions.
        /// </summary>
        /// <returns></returns>
        private MenuItem GetOtherActions()
        {
            List<MenuItem> otherActions = new List<MenuItem>();

            // The menu is built once on first access of OtherActions, so the permission checks run
            // only at that point. Each action appears only when its security key grants
            // permission.
            if (VMService.ModuleService.GetSecurityKey("Security", "B242115A-A7BA-4349-BFAE-E3FCFB6FF6A2").Permission)
            {
                otherActions.Add(new MenuItem("Manage Fleet", "Manage Fleet", "ManageFleetGeometry", NavigateManageFleetCommand) { DisplaySize = DisplaySize.Double });
            }



            if (VMService.ModuleService.GetSecurityKey("Security", "339EF41E-525E-4813-B402-3839B7D6BB8C").Permission)
            {
                otherActions.Add(new MenuItem("Access Role", "Access Role", "AccessRolesGeometry", NavigateAccessRoleCommand) { DisplaySize = DisplaySize.Double });
            }


            MenuItem otherActionsViewModel = new MenuItem();

            otherActionsViewModel.Items.AddRange(otherActions);

            return otherActionsViewModel;
        }

        /// <summary>
        /// Determines whether this instance [can navigate manage fleet].
        /// </summary>
        /// <returns></returns>
        private bool CanNavigateManageFleet()
        {
            return true;
        }

        /// <summary>
        /// Navigates the manage fleet.
        /// </summary>
        private void NavigateManageFleet()
        {
            VMService.ModuleNavigationService.Security.SecurityNavigateFleetList(NavigationContext);
        }

        /// <summary>
        /// Determines whether this instance [can navigate access role].
        /// </summary>
        /// <returns></returns>
        private bool CanNavigateAccessRole()
        {
            return true;
        }

        /// <summary>
        /// Navigates the access role.
        /// </summary>
        private void NavigateAccessRole()
        {
            VMService.ModuleNavigationService.Security.SecurityNavigateRoleList(NavigationContext);
        }
        private async Task GetPermissions(CancellationToken token)
        {
            AddIsBusy();
            List<EvraTo.DataServices.Shared.Contracts.Common.ControlPermission> permissions = null;
            try
            {
                // Reads the control permissions registered under "OnboardCrewing" to decide
                // whether users' temporary PINs may be reset from the list.
                permissions = await ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI.GetControlPermissionsByName("OnboardCrewing", token);
            }
            catch (System.OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (UserList != null && permissions != null)
            {
                // The control identifier is compared as an upper-case string. The flag is true
                // only when a matching entry also grants Permission.
                UserList.ResetTempPinPermission = permissions.Any(x => x.ControlId.ToString().ToUpper() == "D41AEC8E-7AC2-4999-B462-DF7B421F800B" && x.Permission);
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The search command's can-execute is refreshed before the base class raises its own
            // command changes.
            if (SearchUserCommand != null)
            {
                SearchUserCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Initialise internal properties
        /// </summary>
        protected override void Initialise()
        {
            // OfficeList starts empty until SetOfficeListAsync assigns the loaded offices.
            OfficeList = new List<LookupViewModel>();
            UserList = new UserCollectionViewModel(NavigationContext, IsVesselView);
            // The identifiers "All", "Yes" and "No" are the values SearchUser and the
            // SelectedDeletedFlag setter match against.
            DeletedFlagList = new List<LookupViewModel>
            {
                new LookupViewModel(new Lookup { Identifier = "All", Description = "All" }, NavigationContext),
                new LookupViewModel(new Lookup { Identifier = "Yes", Description = "Yes" }, NavigationContext),
                new LookupViewModel(new Lookup { Identifier = "No", Description = "No" }, NavigationContext)
            };
            // The site lookup reports selection changes through this callback, which keeps the
            // stored site identifier and the search command state in step.
            SiteListLookupControl = new SiteDetailLookupControlViewModel(NavigationContext, SiteListLookupControl_SelectedItemChanged);
            // The deleted filter starts at "No".
            SelectedDeletedFlag = DeletedFlagList.Where(x => x.Identifier == "No").FirstOrDefault();
            // The owner lookup is not limited to one company type.
            var parameters = new CompanyLookupParameters { CompanyType = CompanyTypeEnum.ALL, CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.ALL } };
            // The owner lookup reports changes through OnClientSelectionChanged, so picking or
            // clearing an owner re-evaluates whether searching is allowed.
            OwnerLookupControl = new CompanyLookupControlViewModel(NavigationContext, parameters, OnClientSelectionChanged , false);
        }

        /// <summary>
        /// Called when [client selection changed].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnClientSelectionChanged(BaseScrollItem<CompanySearchResponse> obj)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Override when the model implements the refresh control
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param> 
        public override async Task RefreshAsync(object parameter)
        {
            //Cancel any current Cancellation tokens
            ReleaseCurrentCancelationToken();
            //Generate a new cancellation token
            CancellationToken token = CreateCurrentCancelationToken();

            //Call the asynchronous loading of the source data
            await Task.WhenAll(SetOfficeListAsync(token), SetDepartmentListAsync(token), SetProfileListAsync(token),GetPermissions(token));
        }

        ///<inheritdoc/>
        public override void Cleanup()
        {
            if (OfficeList != null)
            {
                // Each office item is cleaned up before the list is dropped, because the items are
                // view models created for this screen.
                OfficeList.ForEach(x => x.Cleanup());
                OfficeList.Clear();
                OfficeList = null;
            }
            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }
            if (DeletedFlagList != null)
            {
                DeletedFlagList.ForEach(x => x.Cleanup());
                DeletedFlagList.Clear();
                // Nulling the list first lets the SelectedDeletedFlag setter below accept null
                // instead of substituting "No".
                DeletedFlagList = null;
            }
            if (UserList != null)
            {
                // The user collection is cleaned up before the reference is released.
                UserList.Cleanup();
                UserList = null;
            }
            if (SelectedOffice != null)
            {
                SelectedOffice.Cleanup();
                SelectedOffice = null;
            }
            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.Cleanup();
                SiteListLookupControl = null;
            }
            if (SelectedDepartment != null)
            {
                SelectedDepartment = null;
            }
            if (SelectedDeletedFlag != null)
            {
                SelectedDeletedFlag.Cleanup();
                SelectedDeletedFlag = null;
            }
            if (OwnerLookupControl != null)
            {
                OwnerLookupControl.Cleanup();
                OwnerLookupControl = null;
            }
            if (ProfileList != null)
            {
                ProfileList.Clear();
                ProfileList = null;
            }
            // Cached commands are dropped so the view model holds no command instances after
            // cleanup.
            _searchUserCommand = null;
            _clearCommand = null;
            _printUserPermissionsReportCommand = null;
            // The base cleanup runs last, after this class has released its own lists, lookups and
            // commands.
            base.Cleanup();
        }

    }
}
