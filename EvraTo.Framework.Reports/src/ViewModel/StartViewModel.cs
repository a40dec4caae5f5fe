/*
 * Drives the reports start page. Refresh loads the user's favourites and role-based report groups
 * into Folders, favourites first, and selects the first folder. Selecting a folder clears any
 * search, fetches favourites again when the folder is the favourites group, and raises Items.
 * Items lists the selected folder's direct child groups and reports. While a search is active, it
 * instead lists every report beneath that folder whose label contains all the search words. Both
 * loads call ReleaseCurrentCancelationToken before creating their own token, and each fetch is
 * wrapped in AddIsBusy and RemoveIsBusy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase.Reports;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Reports.ViewModel
{
    public class StartViewModel : BaseNavigationViewModel
    {
        #region Fields
       
        /// <summary>
        /// Matches runs of anything other than ASCII letters and digits. Replacing them with commas
        /// splits search text into words: "monthly sales-east" becomes "monthly,sales,east".
        /// </summary>
        private const string searchRegex = @"[^0-9a-zA-Z]+";
        /// <summary>
        /// Holds the Description of the favourites group from the last Refresh. That group is later
        /// found among Folders by this description.
        /// </summary>
        private string _myReportName;

        #endregion

        #region Properties

        private SpecialisedObservableCollection<Common.Module.ViewModelBase.ReportGroupLightViewModel> _folders;
        public SpecialisedObservableCollection<Common.Module.ViewModelBase.ReportGroupLightViewModel> Folders
        {
            get { return _folders; }
            set { Set(() => Folders, ref _folders, value); }
        }

        private Common.Module.ViewModelBase.ReportGroupLightViewModel _selectedFolder;
        public Common.Module.ViewModelBase.ReportGroupLightViewModel SelectedFolder
        {
            get
            {
                return _selectedFolder;
            }
            set
            {
                // Set returns false when the value is equal, so OnSelectedFolderChanged runs only
                // on a real change.
                if (Set(() => SelectedFolder, ref _selectedFolder, value))
                {
                    OnSelectedFolderChanged();
                }
            }
        }

        private bool _isTreeSearch;
        public bool IsTreeSearch
        {
            get { return _isTreeSearch;}
            set
            {
                Set(() => IsTreeSearch, ref _isTreeSearch, value);
            }
        }

        private string _treeSearchText;
        public string TreeSearchText
        {
            get { return _treeSearchText; }
            set
            {
                if (Set(() => TreeSearchText, ref _treeSearchText, value))
                {
                    // Search counts as active only if the text keeps a letter or digit once
                    // separators are stripped. For example, "--" reduces to an empty string, so
                    // IsTreeSearch becomes false.
                    IsTreeSearch = !string.IsNullOrEmpty(value) &&
                                   !string.IsNullOrEmpty(Regex.Replace(TreeSearchText.ToLower(), searchRegex, ""));
                    // Both properties are computed from the text and IsTreeSearch rather than
                    // stored, so they must be raised here for the view to re-read them.
                    RaisePropertyChanged(() => TreeSearchList);
                    RaisePropertyChanged(() => Items);
                }
            }
        }

        public IEnumerable<string> TreeSearchList
        {
            get
            {
                // Returns null when no search is active. Empty words are dropped: " abc " becomes
                // ",abc,", which splits into "", "abc", "", and only "abc" is kept.
                if (!string.IsNullOrEmpty(TreeSearchText) &&
                    !string.IsNullOrWhiteSpace(TreeSearchText) && IsTreeSearch == true)
                    return Regex.Replace(TreeSearchText.ToLower(), searchRegex, ",").Split(',').ToList().Where(x => !string.IsNullOrEmpty(x));
                else
                    return null; 
            }
        }

        public IEnumerable<IReportNode> Items
        {
            get
            {
                if (SelectedFolder != null)
                {
                    // While searching, Items covers the selected folder's whole subtree but
                    // returns reports only. Otherwise it returns just the folder's direct children
                    // and reports.
                    if (IsTreeSearch == true)
                    {
                        List<IReportNode> reports = new List<IReportNode>();
                        // Replaces every run of characters other than letters and numbers with "," and splits the string into words.
                        var searchText = Regex.Replace(TreeSearchText.ToLower(), searchRegex, ",").Split(',').ToList();
                        // Unlike TreeSearchList, this keeps empty words. Every label contains an
                        // empty string, so an empty word never excludes a report.
                        GetSearchReportNodes(SelectedFolder, searchText, reports);

                        return reports;
                    }
                    else
                        return GetAllNodes(SelectedFolder);
                }
                else
                    return null;
            }
        }

        private IReportNode _selectedItem;
        public IReportNode SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                Set(() => SelectedItem, ref _selectedItem, value);
            }
        }

        private MenuItem _refreshMenu;
        public MenuItem RefreshMenu
        {
            // The menu is built on first access and cached afterwards.
            get { return _refreshMenu ?? (_refreshMenu = CreateRefreshMenu()); }
        }

        #endregion

        #region Commands

        private GalaSoft.MvvmLight.Command.RelayCommand _doubleClickCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand DoubleClickCommand
        {
            get { return _doubleClickCommand ?? (_doubleClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand(DoubleClick)); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _refreshCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand RefreshCommand
        {
            get { return _refreshCommand ?? (_refreshCommand = new GalaSoft.MvvmLight.Command.RelayCommand(RefreshReports)); }
        }

        #endregion

        #region Ctor

        public StartViewModel()
            : base(
                    "Reports",
                    "Reporting",
                    new ResourceIcon("ReportGeometry")
                )
        {

        }

        #endregion
        /// <summary>
        /// This method is passed as a callback to every group and report view model, so they can
        /// trigger a full reload.
        /// </summary>
        private void RefreshReports()
        {
            Refresh(null);
        }

        #region Methods
        /// <summary>
        /// Old folders are cleaned up and an empty collection is assigned before fetching, so stale
        /// groups are not shown during the load. Cancellation ends the load quietly, and the
        /// finally block removes busy state on every path.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
           

            // Clearing SelectedFolder inside CleanupFolders can itself run
            // OnSelectedFolderChanged, while the old Folders still exists.
            CleanupFolders();

            Folders = new SpecialisedObservableCollection<Common.Module.ViewModelBase.ReportGroupLightViewModel>();
            try
            {
                var items = await VMService.DataService.ReportMaintainerService.GetReportsByUserRole(token);

                var favourites = await VMService.DataService.ReportMaintainerService.GetMyFavouriteReportList(token);
                
                Common.Module.ViewModelBase.ReportGroupLightViewModel myReports = null;
                // A favourites folder exists only when favourites came back. Its Description is
                // remembered so that OnSelectedFolderChanged and GetMyReports can recognise it.
                if (favourites != null)
                {
                    myReports = new Common.Module.ViewModelBase.ReportGroupLightViewModel(favourites
                        , NavigationContext
                        , null
                        ,true
                        , RefreshReports
                    )
                    {
                        Icon = new ResourceIcon("MyReportsGeometry")
                    };

                    _myReportName = myReports.Description;
                    Folders.Add(myReports);
                }

                if (items != null && items.Any())
                {
                    // Role groups are added expanded, after the favourites folder.
                    Folders.AddRange(items.Select(x => new Common.Module.ViewModelBase.ReportGroupLightViewModel(x
                        , NavigationContext , null, false
                        , RefreshReports
                        )
                    { IsExpanded = true, Icon = new ResourceIcon("OtherReportsGeometry") }));
                }

                if (Folders != null)
                {
                    // The first folder is the favourites folder when favourites were loaded.
                    // Assigning it through SelectedFolder triggers OnSelectedFolderChanged.
                    var first = Folders.FirstOrDefault();
                    if (first != null)
                    {
                        first.IsSelected = true;
                        first.IsExpanded = true;
                        SelectedFolder = first;
                    }
                }
            }
            catch (System.OperationCanceledException)
            {
                
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Clears the search so Items gives the plain listing for the new folder. If SelectedFolder
        /// is null and no folder has the favourites description, both sides of the comparison are
        /// null, so favourites are fetched as well.
        /// </summary>
        private async void OnSelectedFolderChanged()
        {
            IsTreeSearch = false;
            TreeSearchText = string.Empty;

            if (SelectedFolder == Folders.Where(x => x.Description == _myReportName).FirstOrDefault())
            {
               await GetMyReports();
            }

            RaisePropertyChanged(()=>Items);
        }

        private void GetSearchReportNodes(Common.Module.ViewModelBase.ReportGroupLightViewModel vm, List<string> searchTexts, List<IReportNode> reports)
        {
            if (vm.Reports != null)
            {
                reports.AddRange(vm.Reports.Where(x => CheckWeatherContainsText(x.Label, searchTexts) == true));
            }
            if (vm.Children != null)
            {
                foreach (var child in vm.Children)
                {
                    GetSearchReportNodes(child, searchTexts, reports);
                }
            }
        }

        /// <summary>
        /// Returns true only if every word occurs in the lower-cased label, and returns true for an
        /// empty list. Example: for "Monthly Sales", the words sales and month give true, while
        /// sales and east give false.
        /// </summary>
        private bool CheckWeatherContainsText(string label, List<string> searchTexts)
        {
            bool result = true;

            foreach (var txt in searchTexts)
            {
                result = result && label.ToLower().Contains(txt);
            }

            return result;
        }

        /// <summary>
        /// Fetches the favourites list on the same shared token mechanism as Refresh. Busy state is
        /// removed before the result is applied.
        /// </summary>
        private async Task GetMyReports()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            ReportGroupLight favourites = null;
            try
            {
                favourites = await VMService.DataService.ReportMaintainerService.GetMyFavouriteReportList(token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (favourites != null && favourites.Reports != null)
            {
                // Replaces the Reports of the folder whose Description matches the fetched list,
                // sorted by ReportName. Each report gets that folder's ReportPath and a flag that
                // is true when the folder is the favourites group.
                Folders.Where(a => a.Description == favourites.Description).FirstOrDefault().Reports =
                    new SpecialisedObservableCollection<ReportViewModel>(favourites.Reports.OrderBy(x => x.ReportName)
                        .Select(x => new ReportViewModel(x, NavigationContext
                            , Folders.Where(a => a.Description == favourites.Description).FirstOrDefault().ReportPath
                            , Folders.Where(a => a.Description == favourites.Description).FirstOrDefault().Description == _myReportName,
                            RefreshReports
                            )));

            }
        }

        /// <summary>
        /// Lazily yields this folder's child groups first, then its reports, without descending
        /// into the children.
        /// </summary>
        private IEnumerable<IReportNode> GetAllNodes(Common.Module.ViewModelBase.ReportGroupLightViewModel vm)
        {
            if (vm.Children != null)
            {
                foreach (var i in vm.Children)
                {
                    yield return i;
                }
            }

            if (vm.Reports != null)
            {

                foreach (var r in vm.Reports)
                {
                    yield return r;
                }
            }
        }

        /// <summary>
        /// Forwards to the selected node's own DoubleClick, and does nothing when no node is
        /// selected.
        /// </summary>
        void DoubleClick()
        {
            if (SelectedItem != null)
            {
                SelectedItem.DoubleClick();
            }
        }

        /// <summary>
        /// Returns a container menu whose only entry is Refresh, bound to RefreshCommand and shown
        /// at every display size.
        /// </summary>
        private MenuItem CreateRefreshMenu()
        {
            MenuItem menu = new MenuItem();

            menu.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry",
                RefreshCommand, null) { DisplaySize = DisplaySize.All });

            return menu;

        }

        /// <summary>
        /// Clears the selection first, then cleans the items and the collection, and finally leaves
        /// Folders null.
        /// </summary>
        private void CleanupFolders()
        {
            SelectedFolder = null;
            if (Folders != null)
            {
                Folders.CleanupItems();
                Folders.Cleanup();
                Folders = null;
            }

        }

        /// <summary>
        /// Drops the cached refresh command and the folders before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _refreshCommand = null;
            CleanupFolders();
            base.Cleanup();
        }

        #endregion
    }
}
