using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// Lookup for User Search
    /// </summary>
    public class UserLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<UserSearchResponse>>
    {
        #region Readonly Properties
        /// <summary>
        /// The search text binding
        /// </summary>
        private string _searchText;
        /// <summary>
        /// Only a getter is shown, and nothing in this class assigns the field, so the fallback in
        /// GetItems is reached only when something else sets it.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
        }

        /// <summary>
        /// Entered user department(s)
        /// Based on this user lookup result will be bind
        /// </summary>
        private readonly List<UserDepartmentViewModel> _departmentList;

        /// <summary>
        /// Selected department
        /// Any Modification wont be observed after initial stage
        /// </summary>
        private readonly UserDepartmentViewModel _selectedDepartment;

        /// <summary>
        /// List of Roles to get the results 
        /// </summary>
        private List<UserSecurityRole> _userRoles;

        #endregion

        /// <summary>
        /// Check indicator whether department filter and selection is allowed
        /// Ideal state is when user department is selected when available for user
        /// </summary>
        private bool _canSelectDepartment;
        /// <summary>
        /// Set by the constructor: true only when no department was passed in, so a preset
        /// department cannot be changed from this lookup. A creator may set it afterwards.
        /// </summary>
        public bool CanSelectDepartment
        {
            get { return _canSelectDepartment; }
            set { _canSelectDepartment = value; }
        }

        /// <summary>
        /// When enabled department lookup result such as MMI, VMI, SSC can be selected, else 
        /// it's all Department memebers are selected
        /// </summary>
        private List<Lookup> _departmentLookup;
        public List<Lookup> DepartmentLookup
        {
            get { return _departmentLookup; }
        }

        /// <summary>
        /// Specified lookup user department
        /// </summary>
        private Lookup _selectedDepartmentLookup;
        public Lookup SelectedDepartmentLookup
        {
            get { return _selectedDepartmentLookup; }
        }

        private bool _isDepartmentLookupVisible;
        public bool IsDepartmentLookupVisible
        {
            get { return _isDepartmentLookupVisible; }
        }

        #region Constructors

        public UserLookupControlViewModel(
              INavigationContext context
            , List<UserDepartmentViewModel> departmentList
        ) : this(
              context
            , departmentList
            , null
            , null
        )
        {
        }

        /// <summary>
        /// A null department list becomes an empty list, so GetItems and Lookup never see null
        /// here.
        /// </summary>
        public UserLookupControlViewModel(
              INavigationContext context
            , List<UserDepartmentViewModel> userDepartments = null
            , UserDepartmentViewModel defaultDepartment = null
            , Action<BaseScrollItem<UserSearchResponse>> selectedItemChanged = null
        ) : base(
              context
            , selectedItemChanged
            , false
        )
        {
            AllowLookup = true;

            _departmentList = userDepartments ?? new List<UserDepartmentViewModel>();
            _selectedDepartment = defaultDepartment;
            CanSelectDepartment = defaultDepartment == null;
        }

        public UserLookupControlViewModel(
              INavigationContext context
            , List<UserDepartmentViewModel> departmentList
            , UserDepartmentViewModel selectedDepartment
            , Action<BaseScrollItem<UserSearchResponse>> selectionAction
            , bool enableFirstResultDefaultSelection = false
            , bool dataLoadOnDemand = false
        ) : base(
                  context
                , selectionAction
                , enableFirstResultDefaultSelection
        )
        {
            AllowLookup = true;

            _departmentList = departmentList ?? new List<UserDepartmentViewModel>();
            _selectedDepartment = selectedDepartment;
            CanSelectDepartment = selectedDepartment == null;
            DataLoadOnDemand = dataLoadOnDemand;
        }

        /// <summary>
        /// Whether the users are loaded only when the lookup is used rather than up front.
        /// </summary>
        public bool DataLoadOnDemand { get; }

        /// <summary>
        /// Unlike the other constructors, an empty department list is replaced with a new list, so
        /// the caller's list is never modified.
        /// </summary>
        public UserLookupControlViewModel(
              INavigationContext context
            , UserDepartmentViewModel selectedDepartment
            , List<UserDepartmentViewModel> departmentList
            , List<UserSecurityRole> userRoles
            , Action<BaseScrollItem<UserSearchResponse>> selectionAction
        ) : base(
                   context
                 , selectionAction
                 , false
        )
        {
            AllowLookup = true;
            _departmentList = departmentList != null && departmentList.Any() ? departmentList : new List<UserDepartmentViewModel>();
            // When no department list is given but a department is, that department becomes the
            // only entry. The dialog then still has one department to show.
            if (selectedDepartment != null && !_departmentList.Any())
            {
                _departmentList.Add(selectedDepartment);
            }
            _selectedDepartment = selectedDepartment;
            CanSelectDepartment = selectedDepartment == null;

            // An empty role list is stored as null, so the request sends no role filter instead of
            // an empty one.
            _userRoles = userRoles != null && userRoles.Any() ? userRoles : null;
        }

        #endregion

        /// <summary>
        /// Override base method to provide a result from the Service bind to BaseScrollItem model
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<BaseScrollItem<UserSearchResponse>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            var userSearchRequest = new UserSearchRequest()
            {
                UserName = !string.IsNullOrWhiteSpace(searchText) ? searchText : !string.IsNullOrWhiteSpace(SearchText) ? SearchText : ""
            };

            // Two separate filters exist. The visible lookup sends identifiers via DepartmentIds,
            // otherwise Departments entities go in DepartmentList. Only one of them is set per
            // request.
            if (IsDepartmentLookupVisible)
            {
                // No lookup choice means search across every department in the lookup list. This
                // throws if the list is null while the flag is true.
                userSearchRequest.DepartmentIds = _selectedDepartmentLookup == null ? new List<string>(_departmentLookup.Select(x => x.Identifier)) : new List<string>() { _selectedDepartmentLookup.Identifier };
            }
            else
            {
                // With no fixed department, all departments from the constructor list are sent; an
                // empty list sends an empty filter.
                userSearchRequest.DepartmentList = _selectedDepartment == null ? new List<Departments>(_departmentList.Select(x => x.Entity)) : new List<Departments>() { _selectedDepartment.Entity };
            }

            //Based on role build list against it can get a better response.
            userSearchRequest.RoleList = _userRoles != null && _userRoles.Any() ? _userRoles : null;

            var data = await VMService.DataService.SSSharedAPI
                .SearchUsersPaged(
                    new SearchUsersPagedRequest()
                    {
                        UserSearchRequest = userSearchRequest, 
                        PageRequest = request
                    }, 
                    token
                );
            // Null data, null result and zero rows all return the same empty result, so callers
            // never have to check for null.
            if ((data != null && data.Result != null) && data.Result.Any())
            {
                var result = data.Result.Select(x => new BaseScrollItem<UserSearchResponse>(x)).ToList();
                return new ScrollResult<List<BaseScrollItem<UserSearchResponse>>>(result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<UserSearchResponse>>>.EmptyResult();
        }

        /// <summary>
        /// Method is used to open up a lookup dialog. This method could be invoked via a Lookup Command in XAML
        /// </summary>
        protected override void Lookup()
        {
            if (CanLookup())
            {
                // The dialog gets the same department list, fixed department, roles and current
                // text, so its results match the inline search.
                var vm = new UserLookupViewModel(
                    NavigationContext, 
                    _departmentList, 
                    _selectedDepartment, 
                    CurrentTextSearch, 
                    _userRoles);

                // The handler stays attached to the dialog view model; this class does not keep a
                // reference to the dialog to detach it later.
                vm.OnSelectedUserChange += SelectedItemChanged;
                vm.SetDepartmentLookupProperties(DepartmentLookup, IsDepartmentLookupVisible);
                VMService.DialogService.ShowInContext("Common", "UserLookupView", vm, NavigationContext);
            }
        }

        /// <summary>
        /// Method is used for providing initial value for the lookup by its known identifier
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task UpdateSelectionFromId(string id)
        {
            // No cancellation token is passed, so this call cannot be cancelled. A null user
            // leaves the current selection unchanged.
            var user = await VMService.DataService.SSSharedAPI.GetUserSearchResponseById(id, default(CancellationToken));
            if (user != null)
            {
                SelectedItem = new BaseScrollItem<UserSearchResponse>(user, NavigationContext);
            }
        }

        /// <summary>
        /// Method to bind selected item 
        /// </summary>
        /// <param name="selectedUser"></param>
        private void SelectedItemChanged(UserSearchResponse selectedUser)
        {
            if (selectedUser != null)
            {
                SelectedItem = new BaseScrollItem<UserSearchResponse>(selectedUser);
            }
        }

        /// <summary>
        /// Clears the department list, which may be the caller's own list when the first two
        /// constructors were used.
        /// </summary>
        public override void Cleanup()
        {
            if (_departmentList != null)
            {
                _departmentList.Clear();
            }

            if (_selectedDepartment != null)
            {
                _selectedDepartment.Cleanup();
            }

            if (_departmentLookup != null)
            {
                _departmentLookup.Clear();
                _departmentLookup = null;
            }

            if (_selectedDepartmentLookup != null)
            {
                _selectedDepartmentLookup = null;
            }

            if (_userRoles != null)
            {
                _userRoles.Clear();
                _userRoles = null;
            }
            base.Cleanup();
        }
    }
}
