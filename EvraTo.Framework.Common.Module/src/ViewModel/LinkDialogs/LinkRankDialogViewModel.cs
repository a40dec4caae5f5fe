/*
 * Shows a dialog for picking crew ranks to link: the user filters by search text, department and
 * rank category, searches, ticks ranks, and Select hands them to a callback. Initialise builds the
 * ranks list once. Each refresh takes the parent id, single-select flag, callback and already
 * linked ids from the navigation parameter and pushes those ids into the list. It then loads the
 * department and category lookups concurrently under a new cancellation token. Changing any
 * criterion or ticking a rank re-evaluates Search and Select. Search copies the criteria into the
 * list's filter and reloads it, and Select closes the dialog after passing on the ticked ranks.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public class LinkRankDialogViewModel : BaseNavigationViewModel
    {
        #region Private members

        private string _parentId;
        private List<string> _selectedRankIds;

        #endregion

        #region Constructor
        /// <summary>
        /// Builds the ranks list before the first refresh, so the linked ids and the search reach it;
        /// a rank ticked or unticked in it re-evaluates Select.
        /// </summary>
        protected override void Initialise()
        {
            RanksList = new LinkRankScrollCollectionViewModel(NavigationContext, RaiseCommandChanges);
        }
        #endregion

        #region Public member

        /// <summary>
        /// Set from the navigation parameter on each refresh; while it is null, OnSelected does
        /// nothing and the dialog stays open.
        /// </summary>
        public Action<IEnumerable<SearchCrewRankResponse>> SelectedRankToLink;
        #endregion

        #region Proeprties

        private string _searchText;
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Set returns true only when the value changed, so Search is re-evaluated only
                // then; the department and category setters work the same way.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Separate from the list's own RankFilter, which is the one Search sets; Cleanup drops it.
        /// </summary>
        private SearchCrewRankRequest _rankFilter;
        public SearchCrewRankRequest RankFilter
        {
            get
            {
                return _rankFilter;
            }
            set
            {
                Set(() => RankFilter, ref _rankFilter, value);
            }
        }

        private LinkRankScrollCollectionViewModel _ranksList;
        public LinkRankScrollCollectionViewModel RanksList
        {
            get
            {
                return _ranksList;
            }
            set
            {
                Set(() => RanksList, ref _ranksList, value);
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
        private List<Lookup> _categoryList;
        public List<Lookup> CategoryList
        {
            get
            {
                return _categoryList;
            }
            set
            {
                Set(() => CategoryList, ref _categoryList, value);
            }
        }
        private string _selectedDepartmentId;
        public string SelectedDepartmentId
        {
            get
            {
                return _selectedDepartmentId;
            }
            set
            {
                if (Set(() => SelectedDepartmentId, ref _selectedDepartmentId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _selectedRankCategoryId;
        public string SelectedRankCategoryId
        {
            get
            {
                return _selectedRankCategoryId;
            }
            set
            {
                if (Set(() => SelectedRankCategoryId, ref _selectedRankCategoryId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private bool _isSingleSelect;
        public bool IsSingleSelect
        {
            get
            {
                return _isSingleSelect;
            }
            set
            {
                Set(() => IsSingleSelect, ref _isSingleSelect, value);
            }
        }
        #endregion

        #region Public Methods
        #endregion

        #region Asynchronous methods
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type skips the whole refresh, leaving criteria, lookups and
            // callback as they were.
            var navigationParameter = parameter as CommonViewNavigationParameter;
            if (navigationParameter != null)
            {
                _parentId = navigationParameter.ParentId;
                IsSingleSelect = navigationParameter.IsSingleSelect;
                SelectedRankToLink = navigationParameter.SelectedRankToLink;
                _selectedRankIds = navigationParameter.SelectedIds;
                // A null or empty id list leaves earlier LinkedRanks unchanged.
                if (_selectedRankIds != null && _selectedRankIds.Any() && RanksList != null)
                {
                    RanksList.LinkedRanks = _selectedRankIds;
                }

                ReleaseCurrentCancelationToken();
                // Both lookups run concurrently on this one token; each swallows its own
                // cancellation, so WhenAll completes once both have finished or been cancelled.
                var token = CreateCurrentCancelationToken();
                await Task.WhenAll(GetDepartmentList(token), GetCategories(token));
            }
        }
        #endregion

        #region Relay Commands
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(
                                            Search, CanSearch));
            }
        }
        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                // Has no CanExecute check, so Clear stays enabled even when every criterion is
                // already empty.
                return _clearCommand ?? (_clearCommand = new RelayCommand(
                                            Clear));
            }
        }
        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(
                                            OnSelected, CanSelect));
            }
        }
        /// <summary>
        /// Reads the fields with ?. instead of the properties, so commands the view has not bound
        /// yet are not created here.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _searchCommand?.RaiseCanExecuteChanged();
            _selectCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        #endregion

        #region Command Method
        public async Task GetDepartmentList(System.Threading.CancellationToken token)
        {
            EvraTo.DataServices.Shared.Contracts.Purchasing.DepartmentFilter deptFilter = new EvraTo.DataServices.Shared.Contracts.Purchasing.DepartmentFilter() { IsValidSupern = false };
            try
            {
                // On cancellation the previous DepartmentList stays in place; other exceptions
                // propagate through WhenAll to RefreshAsync.
                DepartmentList = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, false, token);
            }
            catch (OperationCanceledException)
            {

            }
        }
        public async Task GetCategories(System.Threading.CancellationToken token)
        {
            try
            {
                // Cancellation keeps the previous CategoryList, as for departments.
                CategoryList = await VMService.DataService.CrewingDataserviceAPI.GetRankCategory(token);
            }
            catch (OperationCanceledException)
            {

            }
        }
        /// <summary>
        /// Each setter raises command changes, so after all three are cleared Search becomes
        /// disabled; the ranks list keeps its last filter and results until the next Search.
        /// </summary>
        private void Clear()
        {
            SearchText = null;
            SelectedDepartmentId = null;
            SelectedRankCategoryId = null;
        }
        private void Search()
        {
            // Unset criteria pass through as they are; for example, text "eng" with no department
            // or category gives a request with DepartmentId and CategoryId null.
            var request = new SearchCrewRankRequest() { RankSearchText = SearchText, DepartmentId = SelectedDepartmentId, CategoryId = SelectedRankCategoryId };
            RanksList.RankFilter = request;
            // The list reloads with the new filter, then both commands are re-evaluated against
            // the reloaded items.
            RanksList.Refresh();
            RaiseCommandChanges();
        }
        private bool CanSearch()
        {
            // True if any one criterion has non-whitespace text; for example, SearchText "  " with
            // no department or category leaves Search disabled.
            if (!string.IsNullOrWhiteSpace(SearchText) || !string.IsNullOrWhiteSpace(SelectedDepartmentId) || !string.IsNullOrWhiteSpace(SelectedRankCategoryId))
                return true;
            return false;
        }
        private bool CanSelect()
        {
            // Enabled while at least one rank in the list is ticked; a null list, as after
            // Cleanup, gives false.
            if (RanksList != null && RanksList.Any(x => x.IsSelected))
                return true;
            return false;
        }
        private void OnSelected()
        {
            if (SelectedRankToLink != null)
            {
                // The Where/Select query is deferred, so the ticked ranks are read when the
                // callback enumerates it, not at this call.
                SelectedRankToLink(RanksList.Where(x => x.IsSelected).Select(x => x.Entity));
                CloseAfterSave();
            }

        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Drops the callback first, cleans the ranks list before releasing it, and empties the
        /// lookup lists before nulling them; the command getters recreate their commands if
        /// accessed afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedRankToLink != null)
            {
                SelectedRankToLink = null;
            }

            _selectedRankIds = null;

            if (_rankFilter != null)
            {
                _rankFilter = null;
            }
            if (_ranksList != null)
            {
                _ranksList.Cleanup();
                _ranksList = null;
            }
            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }
            if (_categoryList != null)
            {
                _categoryList.Clear();
                _categoryList = null;
            }
            _searchCommand = null;
            _clearCommand = null;
            _selectCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
