/*
 * Drives a report search screen. Initialise builds the Yes/No/All lookups and an empty report
 * list, then loads report types and a group tree at the same time under one cancellation token,
 * flattening the tree into a single observable list. The user narrows the search by keyword,
 * report type, selected groups and three tri-state flags. SearchReport turns these into nullable
 * booleans and a list of group ids, passes them to the report list and refreshes it. The search
 * command is enabled only while a keyword, a selected group or a report type is present, so each
 * change that affects that test calls RaiseCommandChanges.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Framework.Common;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels
{
    public class ReportMaintainerStartViewModel : BaseNavigationViewModel

    {
        #region Filters

        private string _keyword;
        private List<Lookup> _reportTypeList;
        private Lookup _selectedReportType;

        private SpecialisedObservableCollection<ReportGroupLightViewModel> _groupList;
        private List<Lookup> _commonYesNoAllList;
        private Lookup _selectedActiveFlag;
        private Lookup _selectedReportFileNotFoundFlag;
        private Lookup _selectedParameterNoMappedFlag;
        private ReportMaintainerListCollectionViewModel _reportList;
        /// <summary>
        /// Cached count of selected groups, recomputed only by SelectGroup and ClearDetails.
        /// CanSearchReport reads this value instead of counting GroupList, so a selection change
        /// that bypasses SelectGroupCommand does not alter command state until one of those runs.
        /// </summary>
        private int _selectedGroupCount;
        public string Keyword
        {
            get => _keyword;
            // The keyword feeds CanSearchReport, so the search command is re-evaluated on every
            // change.
            set
            {
                Set(() => Keyword, ref _keyword, value);
                RaiseCommandChanges();
            }
        }
        public List<Lookup> ReportTypeList
        {
            get => _reportTypeList;
            set
            {
                Set(() => ReportTypeList, ref _reportTypeList, value);
            }
        }
        public Lookup SelectedReportType
        {
            get
            {
                return _selectedReportType;
            }
            set
            {
                Set(() => SelectedReportType, ref _selectedReportType, value);

                RaiseCommandChanges();
            }
        }
        public SpecialisedObservableCollection<ReportGroupLightViewModel> GroupList
        {
            get => _groupList;
            set
            {
                Set(() => GroupList, ref _groupList, value);
            }
        }
        public List<Lookup> CommonYesNoAllList
        {
            get => _commonYesNoAllList;
            set
            {
                Set(() => CommonYesNoAllList, ref _commonYesNoAllList, value);
            }
        }

        /// <summary>
        /// These flag setters do not re-evaluate commands, because CanSearchReport does not look at
        /// the flags.
        /// </summary>
        public Lookup SelectedActiveFlag
        {
            get => _selectedActiveFlag;
            set => Set(() => SelectedActiveFlag, ref _selectedActiveFlag, value);
        }
        public Lookup SelectedReportFileNotFoundFlag
        {
            get => _selectedReportFileNotFoundFlag;
            set => Set(() => SelectedReportFileNotFoundFlag, ref _selectedReportFileNotFoundFlag, value);
        }
        public Lookup SelectedParameterNoMappedFlag
        {
            get => _selectedParameterNoMappedFlag;
            set => Set(() => SelectedParameterNoMappedFlag, ref _selectedParameterNoMappedFlag, value);
        }

        #endregion

        #region Body
        public ReportMaintainerListCollectionViewModel ReportList
        {
            get => _reportList;
            set => Set(() => ReportList, ref _reportList, value);
        }

        #endregion


        #region Command

        private RelayCommand _searchReportCommand;
        public RelayCommand SearchReportCommand
        {
            // Commands are created lazily on first access. RaiseCommandChanges reads these
            // getters, so calling it also creates any command not yet built.
            get => _searchReportCommand ?? (_searchReportCommand = new RelayCommand(SearchReport, CanSearchReport));
        }
        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get => _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails));
        }
        private RelayCommand<ReportGroupLightViewModel> _selectGroupCommand;
        public RelayCommand<ReportGroupLightViewModel> SelectGroupCommand
        {
            get => _selectGroupCommand ?? (_selectGroupCommand = new RelayCommand<ReportGroupLightViewModel>(SelectGroup));
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The base receives the title, caption and icon. All data loading happens later, in
        /// Initialise.
        /// </summary>
        public ReportMaintainerStartViewModel() : base("Report Maintainer", "Report Maintainer", new ResourceIcon("ReportMaintainerGeometry"))
        {

            if (IsInDesignMode)
            {
            }
        }


        #endregion
        /// <summary>
        /// A cancelled fetch leaves the folder list empty, and other exceptions propagate. The tree
        /// is flattened with GetLinks: roots A and D, where A has child B and B has child C, give
        /// A, B, C, D.
        /// </summary>
        private async Task GetAvailableGroups(CancellationToken cancelToken)
        {
            var folders = new List<ReportGroupLightViewModel>();

            try
            {
                var items = await VMService.DataService.ReportMaintainerService.GetReportGroupList(cancelToken);

                if (items != null && items.Any())
                {
                    folders.AddRange(items.Select(x => new ReportGroupLightViewModel(x, NavigationContext)));

                }
            }
            catch (OperationCanceledException)
            {
            }

            List<ReportGroupLightViewModel> asGroupList = null;
            if (folders != null)
            {
                IEnumerable<ReportGroupLightViewModel> listItems = GetLinks(folders);
                asGroupList = listItems.ToList();
            }


            // When nothing was loaded, a new empty collection is assigned, so GroupList is not
            // left null after loading.
            if (asGroupList != null && asGroupList.Any())
            {
                GroupList = new SpecialisedObservableCollection<ReportGroupLightViewModel>(asGroupList.ToList());
            }
            else
            {
                GroupList = new SpecialisedObservableCollection<ReportGroupLightViewModel>();
            }
        }

        /// <summary>
        /// Recursive iterator that yields each node before its descendants, depth first, walking
        /// the whole tree held in Children.
        /// </summary>
        public IEnumerable<ReportGroupLightViewModel> GetLinks(IEnumerable<ReportGroupLightViewModel> masterList)
        {
            foreach (var node in masterList)
            {
                yield return node;

                foreach (var children in GetLinks(node.Children))
                    yield return children;
            }
        }

        /// <summary>
        /// The argument is only checked for null. Selection is recounted across the whole flattened
        /// list, so a selected parent and a selected child count as two.
        /// </summary>
        private void SelectGroup(ReportGroupLightViewModel selectedGroup)
        {
            if (selectedGroup != null && GroupList != null && GroupList.Any())
            {
                _selectedGroupCount = GroupList.Where(x => x.IsSelected).Count();

                // Keeps the collection's own count in step with the cached field that
                // CanSearchReport reads.
                GroupList.SelectedItemCount = _selectedGroupCount;

                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// On cancellation ReportTypeList keeps its previous value.
        /// </summary>
        private async Task GetReportTypeList(CancellationToken cancelToken)
        {
            try
            {
                ReportTypeList = await VMService.DataService.ReportMaintainerService.GetReportTypeList(cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
        }
        private void SearchReport()
        {
            bool? IsActive = null;
            bool? IsReportFileNotFound = null;
            bool? IsParameterNotMapped = null;

            // "All" becomes null, meaning no filter on that flag. "Yes" becomes true and any other
            // description becomes false. These flags are only assigned at the end of Initialise,
            // so a search before the lookups finish finds them null, which counts as "All".
            IsActive = SelectedActiveFlag == null || SelectedActiveFlag.Description == "All" ? null : (SelectedActiveFlag.Description == "Yes" ? true : false);
            IsReportFileNotFound = SelectedReportFileNotFoundFlag == null || SelectedReportFileNotFoundFlag.Description == "All" ? null : (SelectedReportFileNotFoundFlag.Description == "Yes" ? true : false);
            IsParameterNotMapped = SelectedParameterNoMappedFlag == null || SelectedParameterNoMappedFlag.Description == "All" ? null : (SelectedParameterNoMappedFlag.Description == "Yes" ? true : false);
            // With no report type chosen, the id passed on is null.
            var reportTypeId = SelectedReportType?.Identifier;
            List<string> selectedGroups = null;
            // selectedGroups stays null when no groups were loaded, and becomes an empty list when
            // groups exist but none is selected.
            if (GroupList != null && GroupList.Any())
            {
                selectedGroups = GroupList.Where(y => y.IsSelected).Select(x => x.RpgId).ToList();

            }

            // The request must be set before Refresh so that the refresh runs with the new
            // filters.
            ReportList.SetReportRequest(Keyword, IsReportFileNotFound, IsParameterNotMapped, IsActive, reportTypeId, selectedGroups);
            ReportList.Refresh();
        }
        private bool CanSearchReport()
        {
            // Example: an empty keyword, no checked group and no report type give false. Checking
            // one group through SelectGroupCommand sets the count to 1 and enables the command.
            return (!string.IsNullOrWhiteSpace(this.Keyword) || _selectedGroupCount > 0 || SelectedReportType != null);
        }
        private void ClearDetails()
        {
            this.Keyword = null;
            if (SelectedReportType != null)
            {
                this.SelectedReportType = null;
            }
            // Raised unconditionally because Set raises nothing when the value is already null,
            // and this still forces bound controls to update.
            RaisePropertyChanged(() => SelectedReportType);

            // Each flag returns to the entry whose Identifier is "All", which SearchReport treats
            // as no filter.
            this.SelectedActiveFlag = CommonYesNoAllList.FirstOrDefault(x => x.Identifier == "All");
            this.SelectedReportFileNotFoundFlag = CommonYesNoAllList.FirstOrDefault(x => x.Identifier == "All");
            this.SelectedParameterNoMappedFlag = CommonYesNoAllList.FirstOrDefault(x => x.Identifier == "All");
            if (ReportList != null)
            {
                ReportList.Reset();
            }
            if (GroupList != null && GroupList.Any())
            {
                // ForEach runs over a copied list. After this loop both counts recompute to 0,
                // which disables search unless a keyword or report type remains, and here both
                // were just cleared.
                GroupList.ToList().ForEach(x => x.IsSelected = false);
                GroupList.SelectedItemCount = GroupList.Where(x => x.IsSelected).Count();
                _selectedGroupCount = GroupList.Where(x => x.IsSelected).Count();

            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Re-evaluates both commands before the base re-evaluates its own, and is called after any
        /// input that CanSearchReport depends on.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SearchReportCommand != null)
            {
                SearchReportCommand.RaiseCanExecuteChanged();
            }
            if (SelectGroupCommand != null)
            {
                SelectGroupCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The method is async void, so callers cannot await it. The busy indicator is added before
        /// the fetches and removed once both tasks finish.
        /// </summary>
        protected override async void Initialise()
        {
            this.ReportList = new ReportMaintainerListCollectionViewModel(NavigationContext);
            this.CommonYesNoAllList = new List<Lookup>();
            this.CommonYesNoAllList.Add(new Lookup() { Identifier = "All", Description = "All" });
            this.CommonYesNoAllList.Add(new Lookup() { Identifier = "Yes", Description = "Yes" });
            this.CommonYesNoAllList.Add(new Lookup() { Identifier = "No", Description = "No" });

            AddIsBusy();

            // Releases the previous token before creating a new one, so that both fetches below
            // share one token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // Both fetches run at the same time. Each one swallows only cancellation, so a
            // cancelled load still reaches RemoveIsBusy.
            await Task.WhenAll(new Task[] { GetReportTypeList(cancelToken), GetAvailableGroups(cancelToken) });

            RemoveIsBusy();

            // The default flags are assigned only after loading completes.
            this.SelectedActiveFlag = CommonYesNoAllList.FirstOrDefault(x => x.Identifier == "All");
            this.SelectedReportFileNotFoundFlag = CommonYesNoAllList.FirstOrDefault(x => x.Identifier == "All");
            this.SelectedParameterNoMappedFlag = CommonYesNoAllList.FirstOrDefault(x => x.Identifier == "All");
        }
        /// <summary>
        /// Child collections are cleaned up before being nulled. Command fields are nulled so that
        /// any later access builds new commands, and the group count is reset to 0 before the base
        /// cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            #region Member Variables Clean up
            if (ReportList != null)
            {
                ReportList.Cleanup();
                ReportList = null;
            }
            if (GroupList != null)
            {
                GroupList.Cleanup();
                GroupList = null;
            }
            if (ReportTypeList != null)
            {
                ReportTypeList.Clear();
                ReportTypeList = null;
            }


            if (CommonYesNoAllList != null)
            {
                CommonYesNoAllList.Clear();
                CommonYesNoAllList = null;
            }
            if (SelectedActiveFlag != null)
            {
                SelectedActiveFlag = null;
            }
            if (SelectedReportFileNotFoundFlag != null)
            {
                SelectedReportFileNotFoundFlag = null;
            }
            if (SelectedParameterNoMappedFlag != null)
            {
                SelectedParameterNoMappedFlag = null;
            }
            if (_searchReportCommand != null)
            {
                _searchReportCommand = null;
            }
            if (_clearCommand != null)
            {
                _clearCommand = null;
            }
            if (_selectGroupCommand != null)
            {
                _selectGroupCommand = null;
            }
            if (SelectedReportType != null)
            {
                SelectedReportType = null;
            }
            _selectedGroupCount = 0;
            #endregion
            base.Cleanup();
        }
    }
}
