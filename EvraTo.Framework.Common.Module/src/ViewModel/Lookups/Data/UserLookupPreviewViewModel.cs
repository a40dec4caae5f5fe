/*
 * Runs a paged user search for a lookup preview. The base scroll collection calls GetItems with a
 * page request and a token. GetItems builds a UserSearchRequest from the search text, the
 * department filters and the role list, then sends it to SearchUsersPaged. Matches are wrapped in
 * BaseScrollItem and returned with the paging numbers from the response. A call with no data
 * returns EmptyResult. Selection changes are forwarded to the OnSelectedItemChange callback.
 * Cleanup clears the callback, the selected department, the roles and the department lookup.
 */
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
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public partial class UserLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<UserSearchResponse>>
    {
        /// <summary>
        /// This is invoked on every selection change and set to null in Cleanup.
        /// </summary>
        public Action OnSelectedItemChange;

        // =====  Private  =====
        private string                          _searchText;
        /// <summary>
        /// When set, this takes priority over _departmentList in FetchDepartmentList.
        /// </summary>
        private UserDepartmentViewModel         _selectedDepartment;
        /// <summary>
        /// An empty list is sent to the search as null.
        /// </summary>
        private List<UserSecurityRole>          _userRoles;
        /// <summary>
        /// When set, its Identifier is the only entry in DepartmentIds. When null, DepartmentIds is
        /// an empty list.
        /// </summary>
        private Lookup                          _selectedDepartmentLookup;
        private List<UserDepartmentViewModel>   _departmentList;


        // =====  Public  =====
        public string                           SearchText                  { get { return _searchText; } set { _searchText = value; } }
        public UserDepartmentViewModel          SelectedDepartment          { get { return _selectedDepartment; } set { _selectedDepartment = value; } }
        public Lookup                           SelectedDepartmentLookup    { get { return _selectedDepartmentLookup; } set { _selectedDepartmentLookup = value; } }
        public List<UserDepartmentViewModel>    DepartmentList              { get { return _departmentList; } set { _departmentList = value; } }

        // **********************************
        // ***           CTOR             ***
        // **********************************
        /// <summary>
        /// An empty list whose filters are set before the first search.
        /// </summary>
        public UserLookupPreviewViewModel() : base(false)
        {
        }

        /// <summary>
        /// Refresh runs here only in design mode, so at runtime this constructor loads nothing.
        /// </summary>
        public UserLookupPreviewViewModel(string searchText, UserDepartmentViewModel selectedDepartment, List<UserSecurityRole> userRoles) : base(false)
        {
            _searchText = searchText;
            _selectedDepartment = selectedDepartment;
            _userRoles = userRoles;

            if(IsInDesignMode)
                Refresh();
        }

        /// <summary>
        /// This builds the request fresh on every page, so the current SearchText and filters apply
        /// to each page fetched.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<UserSearchResponse>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            UserSearchRequest userSearchRequest = GetUserSearchRequest();

            // An empty role list becomes null here, the same as no roles.
            userSearchRequest.RoleList = _userRoles != null && _userRoles.Any() ? _userRoles : null;

            PagedResponse<List<UserSearchResponse>> data = await VMService.DataService.SSSharedAPI.SearchUsersPaged(new SearchUsersPagedRequest() 
            {
                UserSearchRequest = userSearchRequest,
                PageRequest       = request
            }, token);

            // A null response, a null Result and an empty Result all give EmptyResult, so zero
            // matches carry no paging values.
            if (data != null && data.Result != null && data.Result.Any())
            {
                List<BaseScrollItem<UserSearchResponse>> result = data.Result.Select(x => new BaseScrollItem<UserSearchResponse>(x)).ToList();
                return new ScrollResult<List<BaseScrollItem<UserSearchResponse>>>(result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<UserSearchResponse>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            OnSelectedItemChange?.Invoke();
        }

        /// <summary>
        /// A null or empty SearchText is sent as an empty UserName, never as null.
        /// </summary>
        private UserSearchRequest GetUserSearchRequest()
        {
            UserSearchRequest userSearchRequest = new UserSearchRequest()
            {
                UserName = !string.IsNullOrEmpty(SearchText) ? SearchText : "",
                DepartmentList = FetchDepartmentList()
            };

            // Make department list if selected department lookup not null
            userSearchRequest.DepartmentIds = _selectedDepartmentLookup != null ? new List<string>() { _selectedDepartmentLookup.Identifier } : new List<string>();
            return userSearchRequest;
        }

        /// <summary>
        /// A selected department wins. For example, with _selectedDepartment null and three items
        /// in _departmentList, the three entities are sent. With a selected department, only its
        /// entity is sent. With neither, an empty list is sent.
        /// </summary>
        private List<Departments> FetchDepartmentList()
        {
            List<Departments> departments;

            if (_selectedDepartment == null)
            {
                // No department selected: use the department list, if any
                if (_departmentList == null || !_departmentList.Any())
                    departments = new List<Departments>();
                else
                    departments = _departmentList.Select(department => department.Entity).ToList();
            }
            else
            {
                departments = new List<Departments>() { _selectedDepartment.Entity };
            }

            return departments;
        }

        /// <summary>
        /// Clear empties the same list instance passed to the constructor, so the caller's list is
        /// emptied too. SearchText and DepartmentList are left as they are.
        /// </summary>
        public override void Cleanup()
        {
            OnSelectedItemChange = null;

            if (SelectedDepartment != null)
            {
                SelectedDepartment.Cleanup();
                _selectedDepartment = null;
            }

            if (_userRoles != null)
            {
                _userRoles.Clear();
                _userRoles = null;
            }

            _selectedDepartmentLookup = null;
        }
    }
}
