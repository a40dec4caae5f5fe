/*
 * Drives the full rank lookup dialog, where the user narrows crew ranks by search text, a marine
 * department and a rank category, then picks one rank from a scrolling list. RefreshAsync first
 * loads both drop-down lists in parallel, then reads the starting search text and the selection
 * callback from the navigation parameter dictionary. Search copies the three criteria into the
 * scroll collection's filter and refreshes it. OnSelected hands the chosen rank to the callback
 * and closes the view. Changing any criterion re-evaluates both commands, and Cleanup detaches the
 * collection's event and drops all lists and callbacks.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class MarineRankLookupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from the 'Action' entry in RefreshAsync; it receives the selected rank when
        /// SelectCommand runs.
        /// </summary>
        public Action<BaseScrollItem<SearchCrewRankResponse>> OnSelectedRankChange;

        private String _searchText;
        private SearchCrewRankRequest _rankFilter;
        private RankLookupScrollCollection _ranksList;
        private List<Lookup> _departmentList;
        private List<Lookup> _categoryList;
        private string _selectedDepartmentId;
        private string _selectedRankCategoryId;

        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        public String SearchText
        {
            get => _searchText;
            set
            {
                // The commands are re-evaluated only on an actual change, because search
                // availability depends on this text.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public SearchCrewRankRequest RankFilter
        {
            get => _rankFilter;
            set => Set(() => RankFilter, ref _rankFilter, value);
        }

        public RankLookupScrollCollection RanksList
        {
            get => _ranksList;
            set => Set(() => RanksList, ref _ranksList, value);
        }

        public List<Lookup> DepartmentList
        {
            get => _departmentList;
            set => Set(() => DepartmentList, ref _departmentList, value);
        }

        public List<Lookup> CategoryList
        {
            get => _categoryList;
            set => Set(() => CategoryList, ref _categoryList, value);
        }

        public string SelectedDepartmentId
        {
            get => _selectedDepartmentId;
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
            get => _selectedRankCategoryId;
            set
            {
                if (Set(() => SelectedRankCategoryId, ref _selectedRankCategoryId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// The command is created on first access. CanSearch needs at least one of text, department
        /// or category to be non-blank.
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));

        public RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));

        /// <summary>
        /// In design mode this fills sample department, category and search values so the view
        /// shows data in a designer. At runtime the lists come from Initialise and RefreshAsync.
        /// </summary>
        public MarineRankLookupViewModel() : base("Rank Lookup", "Rank Lookup", null)
        {
            ShowTransparentBackground = true;
            if (IsInDesignMode)
            {
                SearchText = "c";
                DepartmentList = new List<Lookup>();
                DepartmentList.Add(new Lookup()
                {
                    Identifier = "1",
                    Description = "Crew"
                });
                SelectedDepartmentId = "1";
                CategoryList = new List<Lookup>();
                CategoryList.Add(new Lookup()
                {
                    Identifier = "1",
                    Description = "Officers"
                });
                SelectedRankCategoryId = "1";

                RanksList = new RankLookupScrollCollection(RankFilter);
                RanksList.RankFilter = new SearchCrewRankRequest();
                RanksList.RankFilter.RankSearchText = "c";
                RanksList.Refresh();
            }
        }

        /// <summary>
        /// The collection gets the same filter instance as RankFilter. OnSelectedItemChange is
        /// hooked here and unhooked in Cleanup.
        /// </summary>
        protected override void Initialise()
        {
            RankFilter = new SearchCrewRankRequest();
            RanksList = new RankLookupScrollCollection(RankFilter);
            RanksList.OnSelectedItemChange += OnSelectedItemChanged;

            CategoryList = new List<Lookup>();

            DepartmentList = new List<Lookup>();

            base.Initialise();
        }

        /// <summary>
        /// Drop-down data is awaited before the parameter is read. The parameter is cast to a
        /// dictionary with 'SearchText' and 'Action' keys; a null parameter leaves the text and
        /// callback unchanged.
        /// </summary>
        public override async Task RefreshAsync(Object parameter)
        {
            await GetAllDropDownData();

            if (parameter != null)
            {
                Dictionary<string, object> items = parameter as Dictionary<string, object>;

                SearchText = (string)items["SearchText"];
                OnSelectedRankChange = (Action<BaseScrollItem<SearchCrewRankResponse>>)items["Action"];
            }

        }

        public override void RaiseCommandChanges()
        {
            // The command getters create their commands on first access, so these checks always
            // find an instance.
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();

            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public async Task GetAllDropDownData()
        {
            AddIsBusy();
            // Both list loads share one token, created after the previous one is released.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // The two requests run concurrently. Busy state is removed even if one of them
                // throws an error other than cancellation.
                await Task.WhenAll(GetDepartmentList(token), GetCategories(token));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public async Task GetDepartmentList(System.Threading.CancellationToken token)
        {
            DepartmentFilter deptFilter = new DepartmentFilter();
            // Only departments flagged as used in marine are requested. A cancelled call leaves
            // the previous list in place.
            deptFilter.IsUsedInMarine = true;
            try
            {
                DepartmentList = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, token);
            }
            catch (System.OperationCanceledException)
            {
            }

        }

        public async Task GetCategories(System.Threading.CancellationToken token)
        {
            try
            {
                // A cancelled call keeps the previous category list.
                CategoryList = await VMService.DataService.CrewingDataserviceAPI.GetRankCategory(token);
            }
            catch (System.OperationCanceledException)
            {
            }

        }

        private void Search()
        {
            // Blank values are copied as well, so clearing a criterion removes it from the next
            // search.
            RanksList.RankFilter.RankSearchText = SearchText;
            RanksList.RankFilter.DepartmentId = SelectedDepartmentId;
            RanksList.RankFilter.CategoryId = SelectedRankCategoryId;
            RanksList.Refresh();
            RaiseCommandChanges();
        }

        private bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(SearchText) || !string.IsNullOrWhiteSpace(SelectedDepartmentId)
                || !string.IsNullOrWhiteSpace(SelectedRankCategoryId);
        }

        private bool CanSelect()
        {
            // Select is enabled only once the list has a selected item whose entity is loaded.
            return RanksList != null && RanksList.SelectedItem != null && RanksList.SelectedItem.Entity != null;
        }

        private void OnSelected()
        {
            if (CanSelect())
            {
                BaseScrollItem<SearchCrewRankResponse> selected = RanksList.SelectedItem;
                if (selected != null)
                {
                    OnSelectedRankChange?.Invoke(selected);
                }
            }
            // The dialog closes even when nothing was selected; in that case the callback is not
            // called.
            RaiseCommandChanges();
            Close();
        }

        public override void Cleanup()
        {

            if (_rankFilter != null)
            {
                _rankFilter = null;
            }
            if (_ranksList != null)
            {
                // Unhooking before cleanup removes the collection's reference back to this view
                // model.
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

            // Clearing the callback releases the caller's delegate. The command fields are reset,
            // so any later access builds new commands.
            OnSelectedRankChange = null;
            _searchCommand = null;
            _selectCommand = null;
            base.Cleanup();
        }
    }
}
