/*
 * A rank lookup screen that loads its department and rank category dropdowns, filters a rank
 * preview list by search text, department and category, and hands the chosen rank back through a
 * callback before closing. RefreshAsync starts both dropdown loads under one new cancellation
 * token and reads the initial search text and the callback from its parameter dictionary.
 * Initialise must run before searching, because it builds the filter request and the preview list
 * that Search writes into. Changes to any search input re-evaluate both commands, and Cleanup
 * unhooks the list and drops every reference.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class RankLookupViewModel : BaseNavigationViewModel
    {
        #region Private Properties

        private string _searchText;
        /// <summary>
        /// Created in Initialise and passed to the preview list's constructor; Cleanup sets it to
        /// null.
        /// </summary>
        private SearchCrewRankRequest _rankFilter;
        private RankLookupPreviewViewModel _ranksList;
        private List<Lookup> _departmentList;
        private List<Lookup> _categoryList;
        private string _selectedDepartmentId;
        private string _selectedRankCategoryId;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        #endregion
        #region Public Properties

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Set returns true only when the value actually changed, so both commands are
                // re-evaluated only on real edits; the search text is one of the three inputs
                // CanSearch checks.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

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

        public RankLookupPreviewViewModel RanksList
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

        public RelayCommand SearchCommand
        {
            get
            {
                // Created on first access; until then RaiseCommandChanges has no SearchCommand to
                // notify.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        #endregion
        #region Public Method

        /// <summary>
        /// Assigned from the "Action" entry of the RefreshAsync parameter and invoked by OnSelected
        /// with the list's selected item; Cleanup clears it.
        /// </summary>
        public Action<BaseScrollItem<SearchCrewRankResponse>> OnSelectedRankChange;

        #endregion
        #region Constructor

        public RankLookupViewModel() : base("Rank Lookup", "Rank Lookup")
        {
            ShowTransparentBackground = true;

            // Sample values shown only by a designer; at run time the constructor sets only the
            // transparent background.
            if (IsInDesignMode)
            {
                //Designer Data
                SearchText = "c";
                DepartmentList = new List<Lookup>();
                DepartmentList.Add(new Lookup { Identifier = "1", Description = "Crew" });
                SelectedDepartmentId = "1";
                CategoryList = new List<Lookup>();
                CategoryList.Add(new Lookup { Identifier = "1", Description = "Officers" });
                SelectedRankCategoryId = "1";

                RanksList = new RankLookupPreviewViewModel(RankFilter);
                RanksList.RankFilter = new SearchCrewRankRequest();
                RanksList.RankFilter.RankSearchText = "c";
                RanksList = new RankLookupPreviewViewModel(RankFilter);
                RanksList.Refresh();
            }
        }

        #endregion
        #region Public Method
        public async Task GetAllDropDownData()
        {
            try
            {
                ReleaseCurrentCancelationToken();
                // Each call replaces the current token, and both loads below share the new one.
                var token = CreateCurrentCancelationToken();

                var deptList = GetDepartmentList(token);
                var categories = GetCategories(token);

                // Both requests run at the same time, and this task completes when both have
                // finished; a cancellation ends the load silently and leaves the lists as they
                // were.
                await Task.WhenAll(deptList, categories);
            }
            catch (OperationCanceledException ex)
            {
            }
        }

        public async Task GetDepartmentList(System.Threading.CancellationToken token)
        {
            var deptFilter = new EvraTo.DataServices.Shared.Contracts.Purchasing.DepartmentFilter();
            deptFilter.IsValidSupern = false;
            try
            {
                // On cancellation DepartmentList keeps its previous value, which after Initialise
                // is an empty list.
                DepartmentList = await this.VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, false, token);
            }
            catch (OperationCanceledException ex)
            {
            }
        }

        public async Task GetCategories(System.Threading.CancellationToken token)
        {
            try
            {
                CategoryList = await this.VMService.DataService.CrewingDataserviceAPI.GetRankCategory(token);
            }
            catch (OperationCanceledException ex)
            {
            }
        }

        #endregion
        #region Private Method

        #region Search

        /// <summary>
        /// Copies the three inputs into the preview list's filter, then reloads it; the final call
        /// re-evaluates SelectCommand against whatever the list now has selected.
        /// </summary>
        private void Search()
        {
            RanksList.RankFilter.RankSearchText = SearchText;
            RanksList.RankFilter.DepartmentId = SelectedDepartmentId;
            RanksList.RankFilter.CategoryId = SelectedRankCategoryId;
            RanksList.Refresh();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Enabled when at least one input is non-blank; e.g. text "  ", no department and category
        /// "3" allows a search, while all three blank or null blocks it.
        /// </summary>
        private bool CanSearch()
        {
            var searchAllowed = true;
            if (string.IsNullOrWhiteSpace(SearchText) &&
                string.IsNullOrWhiteSpace(SelectedDepartmentId) &&
                string.IsNullOrWhiteSpace(SelectedRankCategoryId))
            {
                searchAllowed = false;
            }
            return searchAllowed;
        }

        #endregion

        #region Submit Command

        /// <summary>
        /// A selection counts only when the list's selected item also carries a non-null Entity.
        /// </summary>
        private bool CanSelect()
        {
            var canSave = false;

            if (RanksList != null &&
                RanksList.SelectedItem != null &&
                RanksList.SelectedItem.Entity != null)
                canSave = true;

            return canSave;
        }

        /// <summary>
        /// CanSelect is re-checked because Execute can be called without consulting CanExecute; the
        /// view closes whether or not a rank was delivered.
        /// </summary>
        private void OnSelected()
        {
            if (CanSelect())
            {
                var selectedItem = RanksList.SelectedItem;

                if (selectedItem != null)
                {
                    this.OnSelectedRankChange(selectedItem);
                }
            }
            RaiseCommandChanges();
            Close();
        }

        #endregion
        #region Command Changes

        /// <summary>
        /// Both commands are refreshed before the base refresh runs.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            SelectCommand?.RaiseCanExecuteChanged();
            SearchCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region Newly initialise

        /// <summary>
        /// The inherited OnSelectedItemChanged handler is subscribed to the list's selection events
        /// here, and Cleanup removes the same subscription; the empty dropdown lists stay in place
        /// until GetAllDropDownData replaces them.
        /// </summary>
        protected override void Initialise()
        {
            RankFilter = new SearchCrewRankRequest();
            RanksList = new RankLookupPreviewViewModel(RankFilter);
            RanksList.OnSelectedItemChange += OnSelectedItemChanged;
            CategoryList = new List<Lookup>();
            DepartmentList = new List<Lookup>();
            base.Initialise();
        }

        public override Task RefreshAsync(object parameter)
        {
            // The dropdown load is started but not awaited; the returned task is the base refresh,
            // so the dropdowns may still be loading when the caller's await completes.
            var result = GetAllDropDownData();
            if (parameter != null)
            {
                // A non-null parameter must be a Dictionary<string, object> holding both
                // "SearchText" and "Action"; otherwise the lookups below throw.
                var param = parameter as Dictionary<string, object>;

                // Going through the setter re-evaluates both commands for the new text.
                SearchText = (string)param["SearchText"];
                this.OnSelectedRankChange =
                        (Action<BaseScrollItem<SearchCrewRankResponse>>)param["Action"];
            }

            return base.RefreshAsync(parameter);
        }

        public override void Cleanup()
        {
            if (_rankFilter != null)
            {
                _rankFilter = null;
            }

            if (_ranksList != null)
            {
                // The handler is removed before the list is cleaned up and released, so the list
                // keeps no reference back to this view model.
                _ranksList.OnSelectedItemChange -= OnSelectedItemChanged;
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

            this.OnSelectedRankChange = null;
            // Nulling the commands means a later access to either getter builds a new command.
            _searchCommand = null;
            _selectCommand = null;

            base.Cleanup();
        }

        #endregion

        #endregion
    }
}
