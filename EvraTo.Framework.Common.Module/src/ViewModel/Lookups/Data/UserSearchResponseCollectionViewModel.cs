/*
 * Searches users by name and department, page by page, and presents each match as a
 * UserSearchResponseViewModel. The name text and a department come from the constructor and can be
 * changed through the public properties, and SelectedDepartmentLookup adds a second department.
 * GetItems turns these into a UserSearchRequest for the shared API's paged user search. A
 * selection change raises OnSelectedItemChange and then OnSelectedApproverChange.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Model.SharedAPI;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;

    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseScrollCollection{EvraTo.Framework.Common.Module.ViewModelBase.UserSearchResponseViewModel}" />
    public class UserSearchResponseCollectionViewModel : BaseScrollCollection<UserSearchResponseViewModel>
    {
        #region Actions
        public Action OnSelectedItemChange;
        public Action OnSelectedApproverChange;
        #endregion

        #region Private Properties
        private string _searchText;
        private Lookup _selectedDepartment;
        /// <summary>
        /// When set, sent as a second department id next to SelectedDepartment.
        /// </summary>
        private Lookup _selectedDepartmentLookup;
        private bool _isAlreadySelected = false;

        #endregion

        #region Public Properties
        public string SearchText { get => _searchText; set => _searchText = value; }
        public Lookup SelectedDepartment { get => _selectedDepartment; set => _selectedDepartment = value; }
        public Lookup SelectedDepartmentLookup { get => _selectedDepartmentLookup; set => _selectedDepartmentLookup = value; }
        public bool IsAlreadySelected { get => _isAlreadySelected; }
        #endregion

        #region Constructor
        /// <summary>
        /// In design mode the constructor calls Refresh at once; otherwise it starts no load
        /// itself.
        /// </summary>
        public UserSearchResponseCollectionViewModel(string searchText, Lookup selectedDepartment) : base(false)
        {
            SearchText = searchText;
            _selectedDepartment = selectedDepartment;
            if (IsInDesignMode)
            {
                Refresh();
            }
        }
        #endregion

        #region Public Method

        protected override async Task<ScrollResult<List<UserSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            UserSearchRequest userSearchRequest = new UserSearchRequest();
            // A null or empty search text is sent as an empty user name.
            userSearchRequest.UserName = !string.IsNullOrEmpty(SearchText) ? SearchText : "";
            userSearchRequest.DepartmentIds = new List<string>();
            // The request carries zero, one or two department ids, the selected department first;
            // if both lookups hold the same department, its id is sent twice.
            if (_selectedDepartment != null)
            {
                userSearchRequest.DepartmentIds.Add(_selectedDepartment.Identifier);
            }
            if (_selectedDepartmentLookup != null)
            {
                userSearchRequest.DepartmentIds.Add(_selectedDepartmentLookup.Identifier);
            }

            // There is no catch here, so a cancellation or a service failure propagates to the
            // caller of GetItems.
            var data = await VMService.DataService.SSSharedAPI.SearchUsersPaged(new SearchUsersPagedRequest()
            {
                UserSearchRequest = userSearchRequest,
                PageRequest = request
            }, token);

            // A null response, a null Result or an empty Result gives the empty result; otherwise
            // the server's paging is passed through.
            if (data != null && data.Result != null && data.Result.Any())
            {
                var result = data.Result.Select(x => new UserSearchResponseViewModel(x, NavigationContext, false)).ToList();

                return new ScrollResult<List<UserSearchResponseViewModel>>(result,
                                                                            data.TotalPages,
                                                                            data.TotalRecords,
                                                                            data.PageSize,
                                                                            data.PageNumber);
            }
            else
            {
                return ScrollResult<List<UserSearchResponseViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// Both callbacks run on every selection change, the item callback first, each only if set.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
            if (OnSelectedApproverChange != null)
            {
                OnSelectedApproverChange();
            }
        }
        #endregion
    }
}
