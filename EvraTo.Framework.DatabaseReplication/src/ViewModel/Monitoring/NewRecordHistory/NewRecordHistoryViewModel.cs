namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.NewRecordHistory
{
    using System.ComponentModel;
    using System.Linq.Expressions;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.Replication;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.DatabaseReplication.Lookups;
    using EvraTo.Framework.Resource;

    /// <summary>
    ///     This Class contains the details related to New Record History View Model
    /// </summary>
    public class NewRecordHistoryViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        ///     Contains the details about the site
        /// </summary>
        private int? _siteId;

        /// <summary>
        ///     Contains the details about the Table
        /// </summary>
        private int? _tableId;

        /// <summary>
        ///     Contains the details about New Record History list
        /// </summary>
        private NewRecordHistoryCollectionViewModel _newRecordHistoryList;

        /// <summary>
        ///     Contains the details about the New Record History search filters list
        /// </summary>
        private NewRecordHistoryRequestViewModel _newRecordHistorySearchFilter;

        /// <summary>
        ///     Contains the details about the Table name lookup control
        /// </summary>
        private TableNameLookupControlViewModel _tableNameLookupControl;

        /// <summary>
        ///     Contains the details about the site lookup control
        /// </summary>
        private ReplicationSiteDetailsLookupControlViewModel _siteListLookupControl;

        /// <summary>
        ///     New Record History search command
        /// </summary>
        private RelayCommand _searchNewRecordHistoryCommand;

        /// <summary>
        ///     Clear search button command
        /// </summary>
        private RelayCommand _clearCommand;

        #endregion

        #region Properties

        /// <summary>
        ///     This property gets and sets new record history list details
        /// </summary>
        public NewRecordHistoryCollectionViewModel NewRecordHistoryList
        {
            get => _newRecordHistoryList;
            set => Set(() => NewRecordHistoryList, ref _newRecordHistoryList, value);
        }

        /// <summary>
        ///     This property gets and sets new record history search filter details
        /// </summary>
        public NewRecordHistoryRequestViewModel NewRecordHistorySearchFilter
        {
            get => _newRecordHistorySearchFilter;
            set
            {
                // Search availability depends on the filter, so the commands are re-evaluated only
                // when the instance actually changes.
                if (Set(() => NewRecordHistorySearchFilter, ref _newRecordHistorySearchFilter, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        ///     This property gets and sets table name lookup control details
        /// </summary>
        public TableNameLookupControlViewModel TableNameLookupControl
        {
            get => _tableNameLookupControl;
            set
            {
                if (Set(() => TableNameLookupControl, ref _tableNameLookupControl, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        ///     This property gets and sets site lookup control details
        /// </summary>
        public ReplicationSiteDetailsLookupControlViewModel SiteListLookupControl
        {
            get => _siteListLookupControl;
            set
            {
                if (Set(() => SiteListLookupControl, ref _siteListLookupControl, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        ///     This property gets the command for the search button
        /// </summary>
        public RelayCommand SearchNewRecordHistoryCommand => _searchNewRecordHistoryCommand ??
                                                           (_searchNewRecordHistoryCommand = new RelayCommand(
                                                               SearchNewRecordHistory,
                                                               CanSearchNewRecordHistory));

        /// <summary>
        ///     Clear command
        /// </summary>
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails));

        #endregion

        #region Constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        public NewRecordHistoryViewModel()
            : base(
                "New Record History", 
                "New Record History",
                new ResourceIcon("RescheduledWorkOrderGeometry"))
        {
            // Sample data is built only for the designer; at run time the parts are created in
            // Initialise.
            if (IsInDesignMode)
            {
                NewRecordHistorySearchFilter = new NewRecordHistoryRequestViewModel();
                NewRecordHistoryList = new NewRecordHistoryCollectionViewModel(NavigationContext);
                NewRecordHistoryList.SetFilters(NewRecordHistorySearchFilter.Entity);
                NewRecordHistoryList.Refresh();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Raises the commands when a refresh is required within the command CanExecute
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The getter creates the command lazily, so this check is always true; reading it here
            // also makes sure the command exists before it is raised.
            if (SearchNewRecordHistoryCommand != null)
            {
                SearchNewRecordHistoryCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        ///     This Method calls the Initialisation functions
        /// </summary>
        protected override void Initialise()
        {
            // The filter is created before the list and the lookups, and its change handler is
            // attached once it exists.
            NewRecordHistorySearchFilter = new NewRecordHistoryRequestViewModel(NavigationContext, false);
            TableNameLookupControl = new TableNameLookupControlViewModel(NavigationContext, TableNameLookupControl_SelectedItemChanged);
            NewRecordHistoryList = new NewRecordHistoryCollectionViewModel(NavigationContext);
            NewRecordHistorySearchFilter.PropertyChanged += NewRecordHistorySearchFilter_PropertyChanged;
            SiteListLookupControl = new ReplicationSiteDetailsLookupControlViewModel(NavigationContext, SiteListLookupControl_SelectedItemChanged);
            // Set after construction so the site lookup includes the hub among its choices.
            SiteListLookupControl.IsHubRequired = true;
        }

        /// <summary>
        /// This method gets called when the site is changed
        /// </summary>
        /// <param name="selectedSite">Selected Site</param>
        private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteDetail> selectedSite)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        ///     This Method checks if the Search button is enabled or not 
        /// </summary>
        /// <returns></returns>
        private bool CanSearchNewRecordHistory()
        {
            // Search is enabled when at least one criterion is set: a table, a site, either date,
            // or a non-blank unique identifier or primary key value. With every filter empty the
            // command stays disabled.
            return (TableNameLookupControl != null &&
                    TableNameLookupControl.SelectedItem != null &&
                    TableNameLookupControl.SelectedItem.Entity != null)||
                   (SiteListLookupControl != null &&
                    SiteListLookupControl.SelectedItem != null &&
                    SiteListLookupControl.SelectedItem.Entity != null)||
                   (NewRecordHistorySearchFilter != null &&
                    (NewRecordHistorySearchFilter.FromDate != null 
                    || NewRecordHistorySearchFilter.ToDate != null
                    || !string.IsNullOrWhiteSpace(NewRecordHistorySearchFilter.UniqueIdentifierValue)
                    || !string.IsNullOrWhiteSpace(NewRecordHistorySearchFilter.PrimaryKeyValues)));
        }

        /// <summary>
        ///     This Method searches for New Record history list based on filters present
        /// </summary>
        private void SearchNewRecordHistory()
        {
            // Both ids are reset first so that a lookup cleared since the last search does not
            // leave its old id in the filter.
            _tableId = null;
            _siteId = null;
            if (TableNameLookupControl != null && TableNameLookupControl.SelectedItem != null &&
                TableNameLookupControl.SelectedItem.Entity != null)
            {
                _tableId = TableNameLookupControl.SelectedItem.Entity.TableId;
            }

            if (SiteListLookupControl != null && SiteListLookupControl.SelectedItem != null &&
                SiteListLookupControl.SelectedItem.Entity != null)
            {
                _siteId = SiteListLookupControl.SelectedItem.Entity.SiteId;
            }

            // The chosen table and site are copied into the request filter only at search time;
            // choosing from a lookup alone does not change the filter.
            if (NewRecordHistorySearchFilter != null && NewRecordHistorySearchFilter.Entity != null)
            {
                NewRecordHistorySearchFilter.TableId = _tableId;
                NewRecordHistorySearchFilter.SiteId = _siteId;
            }

            // The same filter entity is shared with the list, so later edits to it take effect on
            // the next page load, even without pressing Search.
            NewRecordHistoryList.SetFilters(NewRecordHistorySearchFilter.Entity);
            NewRecordHistoryList.Refresh();
        }

        /// <summary>
        ///     This Method gets called when the Table is changed
        /// </summary>
        /// <param name="selectedTable">Selected Table</param>
        private void TableNameLookupControl_SelectedItemChanged(TableDetailViewModel selectedTable)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        ///     This property change event listener is used to monitor the changes to New Record History  Filter
        /// </summary>
        private void NewRecordHistorySearchFilter_PropertyChanged(object sender, PropertyChangedEventArgs propertyChanged)
        {
            // A To date cannot stand without a From date: clearing From also clears To. For
            // example, a range of 1 to 10 March becomes no range at all once From is cleared.
            if (propertyChanged.PropertyName ==
                GetPropertyName(() => NewRecordHistorySearchFilter.FromDate) &&
                NewRecordHistorySearchFilter.FromDate == null && NewRecordHistorySearchFilter.ToDate != null)
            {
                NewRecordHistorySearchFilter.ToDate = null;
            }

            // Any edit to the filter can change whether Search is enabled, so the commands are
            // re-evaluated on every property change.
            RaiseCommandChanges();
        }

        /// <summary>
        ///     This Method clears filters and New Record History list
        /// </summary>
        private void ClearDetails()
        {
            if (NewRecordHistorySearchFilter != null)
            {
                // Clearing From first sets off the change handler, which also clears To; To is
                // still set to null here on its own.
                NewRecordHistorySearchFilter.FromDate = null;
                NewRecordHistorySearchFilter.ToDate = null;
                NewRecordHistorySearchFilter.TableId = null;
                NewRecordHistorySearchFilter.UniqueIdentifierValue = null;
                NewRecordHistorySearchFilter.PrimaryKeyValues = null;
            }
            if (TableNameLookupControl != null)
            {
                // The selection is cleared before the lookup's own data, and each cleared
                // selection fires its change callback, which re-evaluates the commands.
                TableNameLookupControl.SelectedItem = null;
                TableNameLookupControl.Clear();
            }

            if (NewRecordHistoryList != null)
            {
                // The list is reset rather than refreshed, so no new request goes out and the grid
                // is simply emptied.
                NewRecordHistoryList.Reset();
            }
            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.SelectedItem = null;
                SiteListLookupControl.Clear();
            }
        }

        /// <summary>
        ///     This Method clears impacted proopeties while closing the tab
        /// </summary>
        public override void Cleanup()
        {
            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.Cleanup();
                SiteListLookupControl = null;
            }

            if (NewRecordHistoryList != null)
            {
                NewRecordHistoryList.Cleanup();
                NewRecordHistoryList = null;
            }

            // The backing field is checked so a filter that is already gone is skipped; the
            // handler is removed before the reference is dropped so the filter no longer calls
            // back into this view model.
            if (_newRecordHistorySearchFilter != null)
            {
                NewRecordHistorySearchFilter.PropertyChanged -= NewRecordHistorySearchFilter_PropertyChanged;
                _newRecordHistorySearchFilter = null;
            }

            if (TableNameLookupControl != null)
            {
                TableNameLookupControl.Cleanup();
                TableNameLookupControl = null;
            }

            // The lazy commands are dropped here; reading the command properties again afterwards
            // would create new ones.
            _searchNewRecordHistoryCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
