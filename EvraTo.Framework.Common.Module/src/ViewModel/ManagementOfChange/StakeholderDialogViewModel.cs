/*
 * Backs a dialog for picking one or more users, optionally narrowed by department, and passes the
 * picks back to the opening view through the default messenger. Refresh reads the navigation
 * parameter, loads the active department list once and caches it, then builds the user collection
 * from the search text and selected department and subscribes to its events. Search and Save are
 * relay commands; whether they can run depends on the user collection existing, on the search text
 * and on the selection mode. On save, a single pick or the newly checked users are sent under
 * tokens prefixed with the parent id, and the dialog closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation;
using System.Linq;
using System;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange
{

    public partial class StakeholderDialogViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        public Action<List<UserSearchResponseCollectionViewModel>> OnSelectedUserChange;
        /// <summary>
        /// Prefix for the messenger tokens, so only the opener with the matching id receives the
        /// reply; for example "P1" gives "P1AddUserDetails".
        /// </summary>
        private string _parentId;
        private bool _isMultiSelection;
        /// <summary>
        /// Cache of the fetched department list. It stays null until a fetch completes, and later
        /// refreshes reuse it instead of calling the service again.
        /// </summary>
        private List<Lookup> _onboardDepartments;
        /// <summary>
        /// Ids of users already linked in the opener, copied from the parameter; OnRefreshComplete
        /// uses them to pre-check and flag matching rows.
        /// </summary>
        public List<string>? selectedIds;
        private CommonViewNavigationParameter _parameter;
        private string _searchText;
        private List<Lookup>? _departmentList;
        private List<Lookup> _departments;
        private List<Lookup> _departmentsLookup;
        private Lookup _selectedDepartment;
        private UserSearchResponseCollectionViewModel _userList;
        private bool _canSelectDepartment;
        private List<Lookup>? _departmentLookup;
        private Lookup? _selectedDepartmentLookup;
        private bool _isDepartmentLookupVisible;

        public bool IsMultiSelection { get => _isMultiSelection; set => Set(() => IsMultiSelection, ref _isMultiSelection, value); }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Set returns true only on a real change, so the collection and the command are
                // updated only then. UserList is still null before Refresh first builds it.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    if (UserList != null)
                    {
                        UserList.SearchText = value;
                    }
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public List<Lookup> DepartmentList { get => _departmentList; set => Set(() => DepartmentList, ref _departmentList, value); }

        public List<Lookup> Departments
        {
            get => _departments;
            set => Set(() => Departments, ref _departments, value);
        }

        public List<Lookup> DepartmentsLookup
        {
            get => _departmentsLookup;
            set => Set(() => DepartmentsLookup, ref _departmentsLookup, value);
        }

        public Lookup SelectedDepartment
        {
            get
            {
                return _selectedDepartment;
            }
            set
            {
                // Both this setter and the SelectedDepartmentLookup setter pass the selection to
                // the user collection through OnSelectedDepartmentChanged.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    OnSelectedDepartmentChanged();
                }
            }
        }

        public UserSearchResponseCollectionViewModel UserList
        {
            get => _userList;
            set => Set(() => UserList, ref _userList, value);
        }

        public bool CanSelectDepartment { get => _canSelectDepartment; set => Set(() => CanSelectDepartment, ref _canSelectDepartment, value); }

        public List<Lookup>? DepartmentLookup
        {
            get => _departmentLookup;
            set => Set(() => DepartmentLookup, ref _departmentLookup, value);
        }

        public Lookup? SelectedDepartmentLookup
        {
            get
            {
                return _selectedDepartmentLookup;
            }
            set
            {
                if (Set(() => SelectedDepartmentLookup, ref _selectedDepartmentLookup, value))
                {
                    OnSelectedDepartmentChanged();
                }
            }
        }

        public bool IsDepartmentLookupVisible { get => _isDepartmentLookupVisible; set => Set(() => IsDepartmentLookupVisible, ref _isDepartmentLookupVisible, value); }

        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;


        /// <summary>
        /// Gets the SearchCommand.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            get
            {
                // Created lazily on first access and reused afterwards; CanSearch decides whether
                // the button is enabled.
                return _searchCommand
                    ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search, CanSearch));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;

        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Save, CanSave));
            }
        }

        protected override async void Refresh(object parameter)
        {
            // The order matters: departments are loaded before the collection is built, and
            // SearchText is assigned before the new collection is created with that text.
            Departments = new();
            _parameter = parameter as CommonViewNavigationParameter;
            // With no parameter the dialog allows multiple selection; otherwise it is the inverse
            // of IsSingleSelect, so IsSingleSelect true gives false.
            IsMultiSelection = _parameter == null ? true : !(_parameter.IsSingleSelect);
            if (_parameter != null)
            {
                _parentId = _parameter.ParentId;
                // The as cast yields null when the list is not a List<Lookup>.
                // GetOnboardDepartmentDetail overwrites this value unless its fetch is canceled.
                DepartmentsLookup = _parameter.DepartmentList as List<Lookup>;
                await GetOnboardDepartmentDetail();
                selectedIds = _parameter.SelectedIds;
                SearchText = _parameter.SearchText;
                UserList = new UserSearchResponseCollectionViewModel(SearchText, SelectedDepartment);

                UserList.OnSelectedItemChange += OnSelectedItemChanged;

                UserList.OnRefreshComplete += OnRefreshComplete;
                // Department choice is enabled only when the parameter's SelectedDepartment is a
                // UserDepartmentViewModel.
                CanSelectDepartment = _parameter.SelectedDepartment is UserDepartmentViewModel;
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Compares each enum member's name with value and returns the first match. With no match
        /// it returns default(T), the zero value; for example, "Unknown" on an enum without that
        /// name gives 0.
        /// </summary>
        public static T ParseEnum<T>(string value)
        {
            foreach (var item in Enum.GetValues(typeof(T)))
                if (item.ToString() == value) return (T)item;
            return default;
        }

        private async System.Threading.Tasks.Task GetOnboardDepartmentDetail()
        {
            if (_onboardDepartments != null)
            {

                DepartmentsLookup = _onboardDepartments;
                Departments = _onboardDepartments.Any() ? _onboardDepartments : new();
            }
            else
            {
                // Swaps in a fresh cancellation token from the base class. If the call is
                // canceled, the exception is swallowed and _onboardDepartments stays null, so the
                // next Refresh fetches again.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                try
                {
                    _onboardDepartments = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter { IsActive = true, ExcludeDeleted = true }, false, token);

                    DepartmentsLookup = _onboardDepartments;
                    // Departments always receives a list, a new empty one when the result is null
                    // or empty. DepartmentsLookup takes the raw result, which may be null.
                    Departments = _onboardDepartments != null && _onboardDepartments.Any() ? _onboardDepartments : new();
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// Pushes both department selections to the collection and clears its single selected item,
        /// so a pick made under the previous filter cannot be saved.
        /// </summary>
        private void OnSelectedDepartmentChanged()
        {
            UserList.SelectedDepartment = SelectedDepartment;
            UserList.SelectedDepartmentLookup = SelectedDepartmentLookup;
            UserList.SelectedItem = null;
        }

        /// <summary>
        /// A search needs the user list, built once Refresh has the navigation parameter, and some
        /// text to search for; the command is queried again whenever SearchText changes.
        /// </summary>
        private bool CanSearch()
        {
            return UserList != null && !string.IsNullOrWhiteSpace(SearchText);
        }

        /// <summary>
        /// Copies the text again, because the setter updates the collection only on a change. It
        /// then reloads the collection, and OnRefreshComplete marks linked users once the load is
        /// done.
        /// </summary>
        private void Search()
        {

            UserList.SearchText = SearchText;
            UserList.Refresh();
            RaisePropertyChanged();
        }

        /// <summary>
        /// Single-select mode needs a SelectedItem, and multi-select mode needs at least one
        /// checked row. Without a collection, saving is never allowed.
        /// </summary>
        protected bool CanSave()
        {
            if (UserList is not null)
            {
                if (!IsMultiSelection)
                {
                    return !IsMultiSelection && UserList.SelectedItem is not null;
                }
                return IsMultiSelection && UserList.Any(x => x.IsSelected);
            }
            else
                return false;
        }

        /// <summary>
        /// Checks CanSave again, because Save can be called directly. Close runs at the end whether
        /// or not anything was sent.
        /// </summary>
        protected void Save()
        {
            if (CanSave())
            {
                if (!IsMultiSelection)
                {

                    if (UserList != null && UserList.SelectedItem != null)
                    {
                        var SelectedList = UserList.SelectedItem;
                        // Sends the selected row object itself, not its Entity, under the
                        // parent-id token ending in AddVesselResponsibilityUserDetail.
                        Messenger.Default.Send(SelectedList, _parentId + "AddVesselResponsibilityUserDetail");
                        CloseAfterSave();
                    }
                }
                else
                {
                    // Already linked rows are left out. With A linked and checked and B checked,
                    // only B's Entity is sent; if only linked rows are checked, an empty list is
                    // sent.
                    Messenger.Default.Send(UserList.Where(x => x.IsSelected && !x.IsAlreadyLinked).Select(x => x.Entity).ToList(), _parentId + "AddUserDetails");
                    CloseAfterSave();

                }

            }
            RaisePropertyChanged();
            Close();

        }

        /// <summary>
        /// Re-evaluates SaveCommand's availability, then lets the base class refresh its remaining
        /// commands.
        /// </summary>
        private void RaisePropertyChanged()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs only when at least one loaded user matches selectedIds. Then every row's IsSelected
        /// and IsAlreadyLinked are set to whether its id is in that list. With ids ["u1"] and rows
        /// u1 and u2, u1 becomes true/true and u2 false/false, which clears any other checks.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (selectedIds != null && UserList.Any(x => selectedIds.Any(y => x.UserId == y)))
            {
                UserList.ToList().ForEach(x => x.IsAlreadyLinked = x.IsSelected = selectedIds.Any(y => x.UserId == y));
            }
        }

        /// <summary>
        /// Detaches the selection handler, cleans up the collection and drops it, so CanSearch and
        /// CanSave return false afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (UserList != null)
            {
                UserList.OnSelectedItemChange -= OnSelectedItemChanged;
                UserList.Cleanup();
                UserList = null;
            }
            base.Cleanup();
        }
    }
}
