/*
 * Two view models back a database health record screen. The page model keeps a filter view model,
 * a site lookup, a report view choice and Search and Clear commands. The collection model loads
 * pages of records from the replication API with the filter it was given. Changes to the filter or
 * site call RaiseCommandChanges, so the Search command's enabled state is checked again. Search
 * checks CanSearch and the validation rules, resets the collection, passes it the filter's Entity
 * and refreshes it; each page then comes from GetItems. Cleanup on each model unhooks handlers and
 * nulls the state it holds.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Newtonsoft.Json;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.DatabaseHealthRecord
{

    #region DatabaseHealthRecordCollectionViewModel
    /// <summary>
    /// Scrolling list of health record rows whose pages come from GetItems, using the plain filter
    /// set through SetFilters rather than the filter view model.
    /// </summary>
    public class DatabaseHealthRecordCollectionViewModel : BaseScrollCollection<DatabaseHealthRecordDetailViewModel>
    {

        #region Fields

        /// <summary>
        /// Sent as RequestEntity on every page request; if it is still null when a page is fetched,
        /// GetItems puts an empty filter in its place.
        /// </summary>
        private DatabaseHealthRecordFilter _databaseHealthRecordSearchFilter;

        #endregion

        #region Properties

        public DatabaseHealthRecordFilter DatabaseHealthRecordSearchFilter
        {
            get { return _databaseHealthRecordSearchFilter; }
            set { Set(() => DatabaseHealthRecordSearchFilter, ref _databaseHealthRecordSearchFilter, value); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Design-time samples are added first, then AutoPage is switched on; Cleanup switches it
        /// off again.
        /// </summary>
        public DatabaseHealthRecordCollectionViewModel(INavigationContext context) : base(context, false)
        {
            InitialiseSampleData();

            AutoPage = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method to set the Filters
        /// </summary>
        /// <param name="databaseHealthRecordSearchFilter"></param>
        public void SetFilters(DatabaseHealthRecordFilter databaseHealthRecordSearchFilter)
        {
            // Only stores the filter; the page model calls Refresh after this, so the next
            // GetItems call uses the new criteria.
            DatabaseHealthRecordSearchFilter = databaseHealthRecordSearchFilter;
        }
        /// <summary>
        /// Method to get DatabaseHealthRecordDetailViewModel list
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List< DatabaseHealthRecordDetailViewModel >>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Both return paths below call RemoveIsBusy, so busy marks stay paired for an empty
            // result as well as a full one.
            AddIsBusy();

            // An empty filter is sent instead of null, so the server always receives a
            // RequestEntity.
            if (DatabaseHealthRecordSearchFilter == null)
            {
                DatabaseHealthRecordSearchFilter = new DatabaseHealthRecordFilter();
            }

            PagedResponse<List<DatabaseHealthRecordDetail>> databaseHealthRecordList = null;

            try
            {
                //Added this extra coversion because, First coversion will always covert object with Core (shared) classes(objects)
                //It it a single source of classes as a result request convert with with PagedRequest generic class
                //After tht we just actual write RequestEntity with actual object (i.e. DatabaseHealthRecordSearchFilter)
                //But, In actual server(Web API) it will always expect CorePagedRequest<DatabaseHealthRecordFilter> so we just want to convert it to that format
                CorePagedRequest<DatabaseHealthRecordFilter> pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<DatabaseHealthRecordFilter>>(JsonConvert.SerializeObject(request));
                // The JSON round trip above copies only members whose names match, so the filter
                // is set directly on the converted request afterwards.
                pagedRequest.RequestEntity = DatabaseHealthRecordSearchFilter;

                // If the token cancels the call, the catch below swallows the exception and the
                // response stays null, so the page ends as an EmptyResult.
                databaseHealthRecordList = await VMService.DataService.ReplicationCoreAPI.GetDatabaseHealthRecordList(pagedRequest, token);
            }
            catch (OperationCanceledException)//Handle with request cancelled
            {

            }

            // A null response, a null Result list and an empty list all take the EmptyResult path
            // below.
            if (databaseHealthRecordList != null && databaseHealthRecordList.Result != null && databaseHealthRecordList.Result.Any())
            {
                // Each record returned for the page is wrapped in its own detail view model that
                // shares this collection's navigation context.
                List<DatabaseHealthRecordDetailViewModel> data = databaseHealthRecordList.Result.Select(x => new DatabaseHealthRecordDetailViewModel(x, NavigationContext, false)).ToList();

                RemoveIsBusy();

                // The server's total pages, total records, page size and page number are passed to
                // the scroll result unchanged.
                return new ScrollResult<List<DatabaseHealthRecordDetailViewModel>>(data, databaseHealthRecordList.TotalPages, databaseHealthRecordList.TotalRecords, databaseHealthRecordList.PageSize, databaseHealthRecordList.PageNumber);
            }

            RemoveIsBusy();

            return ScrollResult<List<DatabaseHealthRecordDetailViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Method to initialize the sample data
        /// </summary>
        private void InitialiseSampleData()
        {
            // Sample rows are added only in the designer; at run time Items starts empty and fills
            // from GetItems.
            if (IsInDesignMode)
            {
                // Design sample one fills NotProcessedRecordsLogInCount, so the designer shows the
                // inbound count column with a value.
                Items.Add(new DatabaseHealthRecordDetailViewModel
                {
                    DataBaseHealthRecordId = 1,
                    VesselId = "99569059",
                    VesselName = "ALYARMOUK",
                    VesselShortName = "MANIT",
                    LogDate = DateTime.Today,
                    ShipsureFileName = @"c:\mssql\data\VSShipSure\ShipsureDatabase",
                    ShipsureFileSizeInMB = 32024,
                    ShipsureLogFileName = @"c:\mssql\data\VSShipSure\ShipsureLogs1",
                    ShipsureLogFileSizeInMB = 160,
                    ShipsureFreeDiscSizeInMB = 22505,
                    ReplicationFileName = @"c:\mssql\data\Replicator\ReplicatorDatabase",
                    ReplicationFileSizeInMB = 2136,
                    ReplicationLogFileName = @"c:\mssql\data\Replicator\ReplicatorLogs1",
                    ReplicationLogFileSizeInMB = 160,
                    ReplicationFreeDiscSizeInMB = 22505,
                    LastPurchaseOrderDate = DateTime.Today.Date.AddDays(-31),
                    LastChangeOutPackage = 506,
                    LastChangeInPackage = 507,
                    LogTableRecordCount=500,
                    ArchiveLogTableRecordCount=27500,
                    PPMWorkOrderCount=10,
                    PurchaseOrderCount=15,
                    IsPPM="Yes",
                    OfficeOverDueJobCount=123,
                    OnBoardOverdueJobCount=122,
                    ServerName= "PC-321\\SQLEXPRESS201",
                    ProductVersion = "Microsoft SQL Server 2008 R2 (SP1) - 10.50.2500.0 (X64) Jun 17 2011 00:54:03 Express Edition with Advanced Services (64-bit) on Windows NT 6.2 <X64> (Build 9200:)",
                    WindowsVersion = "Host Name: PC-64, OS Name: Microsoft Windows 10 Pro, OS Version: 10.0.17134 N/A Build 17134,  Windows Directory: C:\\Windows",
                    NotProcessedRecordsLogInCount=10
                });

                // Design sample two fills NotProcessedRecordsLogOutCount instead, so between them
                // both count columns show data.
                Items.Add(new DatabaseHealthRecordDetailViewModel
                {
                    DataBaseHealthRecordId = 1,
                    VesselId = "GLAS00000010",
                    VesselName = "SALARIUM",
                    VesselShortName = "NANTI",
                    LogDate = DateTime.Today,
                    ShipsureFileName = @"c:\mssql\data\VSShipSure\ShipsureDatabase",
                    ShipsureFileSizeInMB = 32024,
                    ShipsureLogFileName = @"c:\mssql\data\VSShipSure\ShipsureLogs1",
                    ShipsureLogFileSizeInMB = 160,
                    ShipsureFreeDiscSizeInMB = 22505,
                    ReplicationFileName = @"c:\mssql\data\Replicator\ReplicatorDatabase",
                    ReplicationFileSizeInMB = 2136,
                    ReplicationLogFileName = @"c:\mssql\data\Replicator\ReplicatorLogs1",
                    ReplicationFreeDiscSizeInMB = 160,
                    ReplicationLogFileSizeInMB = 22505,
                    LastPurchaseOrderDate = DateTime.Today.Date.AddDays(-21),
                    LastChangeOutPackage = 508,
                    LastChangeInPackage = 509,
                    LogTableRecordCount=460,
                    ArchiveLogTableRecordCount=55500,
                    PPMWorkOrderCount=21,
                    PurchaseOrderCount=51,
                    IsPPM="No",
                    OfficeOverDueJobCount=502,
                    OnBoardOverdueJobCount=202,
                    ServerName= "PC-64\\SQL2008EXPRESS",
                    ProductVersion= "Microsoft SQL Server 2014 (SP2) (KB3171021) - 12.0.5000.0 (Intel X86) Jun 17 2016 19:21:56 Express Edition on Windows NT 6.3 <X86> (Build 9600: )",
                    WindowsVersion= "Host Name: srv-host29.example, OS Name:  Microsoft Windows Server 2012 R2 Standard, OS Version: 6.3.9600 N/A Build 9600,  Windows Directory: C:\\Windows",
                    NotProcessedRecordsLogOutCount=5
                });

            }
        }

        /// <summary>
        /// Drops the stored filter and switches off the AutoPage set in the constructor before base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (DatabaseHealthRecordSearchFilter != null)
            {
                DatabaseHealthRecordSearchFilter = null;
            }

            AutoPage = false;
            base.Cleanup();
        }

        #endregion

    }
    #endregion

    #region DatabaseHealthRecordViewModel
    /// <summary>
    /// Page model that owns the search criteria, the site lookup and the result collection, and
    /// connects them through Search and Clear.
    /// </summary>
    public class DBHealthRecordViewModel : BaseNavigationViewModel
    {

        #region Fields

        /// <summary>
        /// A new instance is made in Initialise, in Clear and in
        /// SiteLookupControl_SelectedItemChanged, and each of those attaches
        /// DatabaseHealthRecordSearchFilterPropertyChanged to it.
        /// </summary>
        private DatabaseHealthRecordFilterViewModel _databaseHealthRecordSearchFilter;
        private DatabaseHealthRecordCollectionViewModel _databaseHealthRecordList;
        private ReplicationSiteDetailsLookupControlViewModel _siteLookupControl;
        private List<DatabaseHealthRecordViewType> _reportViewList;
        /// <summary>
        /// Null means no report view is chosen; the setter then clears the filter's ReportViewId.
        /// </summary>
        private DatabaseHealthRecordViewType? _selectedReportView;

        /// <summary>
        /// Mirrors the text typed into the site lookup; it is read only by the validation rule from
        /// AddValidationRules.
        /// </summary>
        private string _siteListSearchText;

        /// <summary>
        /// Created lazily by the SearchCommand and ClearCommand getters; RaiseCommandChanges checks
        /// the field so that it does not create the command.
        /// </summary>
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Day, month name and year are joined with spaces, and the hour, minute and second follow
        /// with no padding or separator; for example 14:05:09 gives the suffix "1459". The month
        /// name comes from the current culture.
        /// </summary>
        public string ExportFileName => "Database Health Record " + DateTime.Now.Date.Day + " " + DateTime.Now.ToString("MMMM") + " " + DateTime.Now.Date.Year + " " + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second;

        /// <summary>
        /// Property for DatabaseHealthRecordSearchFilter
        /// </summary>
        public DatabaseHealthRecordFilterViewModel DatabaseHealthRecordSearchFilter
        {
            get { return _databaseHealthRecordSearchFilter; }
            set { Set(() => DatabaseHealthRecordSearchFilter, ref _databaseHealthRecordSearchFilter, value); }
        }
        /// <summary>
        /// Property for DatabaseHealthRecordList
        /// </summary>
        public DatabaseHealthRecordCollectionViewModel DatabaseHealthRecordList
        {
            get { return _databaseHealthRecordList; }
            set { Set(() => DatabaseHealthRecordList, ref _databaseHealthRecordList, value); }
        }

        /// <summary>
        /// Property for SiteLookupControl
        /// </summary> 
        public ReplicationSiteDetailsLookupControlViewModel SiteLookupControl
        {
            get { return _siteLookupControl; }
            set { Set(() => SiteLookupControl, ref _siteLookupControl, value); }
        }

        /// <summary>
        /// Property for ReportViewList
        /// </summary> 
        public List<DatabaseHealthRecordViewType> ReportViewList
        {
            get { return _reportViewList; }
            set { Set(() => ReportViewList, ref _reportViewList, value); }
        }
        /// <summary>
        /// Property for SelectedReportView
        /// </summary> 
        public DatabaseHealthRecordViewType? SelectedReportView
        {
            get { return _selectedReportView; }
            set
            {
                // Set returns true only when the value changes, so ReportViewId is rewritten only
                // then. The key that EnumsHelper gives for the enum value is parsed as an int; if
                // no filter exists yet, the choice is not copied.
                if (Set(() => SelectedReportView, ref _selectedReportView, value))
                {
                    if (DatabaseHealthRecordSearchFilter != null)
                    {
                        DatabaseHealthRecordSearchFilter.ReportViewId = SelectedReportView.HasValue ? int.Parse(EnumsHelper.GetKeyValue(SelectedReportView.Value)) : null;
                    }
                }
            }
        }

        /// <summary>
        /// Property for SiteListSearchText
        /// </summary>    
        public string SiteListSearchText
        {
            get { return _siteListSearchText; }
            set { Set(() => SiteListSearchText, ref _siteListSearchText, value); }
        }

        #region Actions
        /// <summary>
        /// Command to Search DatabaseHealthRecord
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
        /// <summary>
        /// Command to Clear DatabaseHealthRecord
        /// </summary>
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Only validation rules are set up here; the filter, lookup, report view list and
        /// collection are built in Initialise.
        /// </summary>
        public DBHealthRecordViewModel() : base("Database Health Record", "Database Health Record", new ResourceIcon("ProcurementGeometry"))
        {
            AddValidationRules();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method to raise command change
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Only the search command has an enabled check, so it is the only command refreshed
            // here.
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The filter is created only if missing, so its handler is attached once here. The lookup
        /// and collection are new on every call.
        /// </summary>
        protected override void Initialise()
        {
            //Initialize value(s) for Filters
            if (DatabaseHealthRecordSearchFilter == null)
            {
                DatabaseHealthRecordSearchFilter = new DatabaseHealthRecordFilterViewModel(NavigationContext, false);
                DatabaseHealthRecordSearchFilter.PropertyChanged += DatabaseHealthRecordSearchFilterPropertyChanged;
            }

            // Setting IsLatestReport makes CanSearch true, so Search is enabled before the user
            // sets any other criteria.
            DatabaseHealthRecordSearchFilter.IsLatestReport = true;

            SiteLookupControl = new ReplicationSiteDetailsLookupControlViewModel(NavigationContext, SiteLookupControl_SelectedItemChanged);
            SiteLookupControl.OnCurrentSearchTextChanged += SiteCurrentSearchTextChanged;

            // The choices offered for SelectedReportView; the setter turns the chosen one into the
            // filter's ReportViewId.
            ReportViewList = new List<DatabaseHealthRecordViewType>()
            {
                DatabaseHealthRecordViewType.None,
                DatabaseHealthRecordViewType.Shore,
                DatabaseHealthRecordViewType.Vessel
            };


            DatabaseHealthRecordList = new DatabaseHealthRecordCollectionViewModel(NavigationContext);
        }

        /// <summary>
        /// Method to Refresh the View
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // A null parameter does nothing. Otherwise the parameter must be a Dictionary<string,
            // object> whose SiteId holds a boxed int; VesselName and VesselId become null if they
            // are not strings.
            if (parameter != null)
            {
                // Clear runs first, so no criteria from an earlier search remain before the site
                // is applied.
                Clear();

                Dictionary<string, object> parametersToRefresh = parameter as Dictionary<string, object>;

                int? siteId = (int)parametersToRefresh["SiteId"];
                string vesselName = parametersToRefresh["VesselName"] as string;
                string vesselId = parametersToRefresh["VesselId"] as string;

                if (SiteLookupControl != null)
                {
                    // The lookup gets an item built from the passed values, with the vessel name
                    // as SiteName and the vessel id as SiteNo, instead of one chosen from its own
                    // search.
                    SiteLookupControl.SelectedItem = new BaseScrollItem<SiteDetail>() { Entity = new SiteDetail() { SiteId = siteId.Value, SiteName = vesselName, SiteNo = vesselId } };
                }

                Search();
            }
        }

        /// <summary>
        /// For Rule - pattern matching
        /// </summary>
        private void AddValidationRules()
        {
            // The rule is keyed on SiteListSearchText and fails when text is typed but no site is
            // selected; Search runs it through Validate.
            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => SiteListSearchText), () =>
                        {
                            if (SiteLookupControl.SelectedItem == null && !string.IsNullOrEmpty(SiteListSearchText))
                            {
                                return "Select valid site or clear input";
                            }

                            return null;
                        });
        }

        /// <summary>
        /// Method to select site from lookup
        /// </summary>
        /// <param name="selectedItem"></param>
        private void SiteLookupControl_SelectedItemChanged(BaseScrollItem<SiteDetail> selectedItem)
        {
            // Creates the filter the same way Initialise does, in case a selection comes before a
            // filter exists.
            if (DatabaseHealthRecordSearchFilter == null)
            {
                DatabaseHealthRecordSearchFilter = new DatabaseHealthRecordFilterViewModel(NavigationContext, false);
                DatabaseHealthRecordSearchFilter.PropertyChanged += DatabaseHealthRecordSearchFilterPropertyChanged;
            }
            // Clearing the selection, or an item without an entity, sets SiteId back to null and
            // removes the site criterion.
            DatabaseHealthRecordSearchFilter.SiteId = selectedItem == null || selectedItem.Entity == null ? null : selectedItem.Entity.SiteId;

            // SiteId is one of the values CanSearch reads, so the Search command must be checked
            // again. Clearing the text below keeps the validation rule from failing on text typed
            // before the pick.
            RaiseCommandChanges();

            //Clear text for site list control after selecting item from lookup
            SiteListSearchText = null;
        }

        /// <summary>
        /// Method to get selected site from lookup
        /// </summary>
        /// <param name="searchText"></param>
        private void SiteCurrentSearchTextChanged(string searchText)
        {
            // The lookup's own CurrentTextSearch is copied rather than the searchText argument.
            if (SiteLookupControl != null)
            {
                SiteListSearchText = SiteLookupControl.CurrentTextSearch;
            }
        }


        /// <summary>
        /// Method to clear the to date
        /// when the from date is cleared
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgument"></param>
        private void DatabaseHealthRecordSearchFilterPropertyChanged(object sender, PropertyChangedEventArgs eventArgument)
        {
            // Any filter property change, not only FromDate, ends in RaiseCommandChanges, because
            // CanSearch reads the dates, SiteId, ReportViewId and IsLatestReport.
            if (eventArgument.PropertyName == (GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => DatabaseHealthRecordSearchFilter.FromDate))
                && DatabaseHealthRecordSearchFilter.FromDate == null && DatabaseHealthRecordSearchFilter.ToDate != null
                )
            {
                DatabaseHealthRecordSearchFilter.ToDate = null;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to Search DatabaseHealthRecordDetailViewModel
        /// </summary>
        private void Search()
        {
            if (CanSearch() && Validate())
            {
                if (DatabaseHealthRecordList != null)
                {
                    // An existing collection is reset and reused rather than replaced.
                    DatabaseHealthRecordList.Reset();
                }
                else
                {
                    DatabaseHealthRecordList = new DatabaseHealthRecordCollectionViewModel(NavigationContext);
                }

                // The filter must be set before Refresh, so that the first GetItems call of the
                // new search uses it.
                DatabaseHealthRecordList.SetFilters(DatabaseHealthRecordSearchFilter.Entity);
                DatabaseHealthRecordList.Refresh();
            }
        }

        /// <summary>
        /// Method to Clear DatabaseHealthRecordSearchFilter
        /// </summary>
        private void Clear()
        {
            // The selection, search text and loaded items of the lookup are all cleared.
            if (SiteLookupControl != null)
            {
                SiteLookupControl.SelectedItem = null;
                SiteLookupControl.SearchText = string.Empty;
                SiteLookupControl.Clear();
            }

            // A new filter replaces the old one rather than resetting its fields, and gets its own
            // change handler.
            DatabaseHealthRecordSearchFilter = new DatabaseHealthRecordFilterViewModel(NavigationContext, false);
            DatabaseHealthRecordSearchFilter.PropertyChanged += DatabaseHealthRecordSearchFilterPropertyChanged;

            // Clear sets IsLatestReport again, so Search stays enabled after a clear.
            DatabaseHealthRecordSearchFilter.IsLatestReport = true;

            // Runs after the new filter exists, so a change to null also clears ReportViewId on
            // that filter.
            SelectedReportView = null;

            if (DatabaseHealthRecordList != null)
            {
                // The collection is emptied but not refreshed; results come back only on the next
                // Search.
                DatabaseHealthRecordList.Reset();
            }

            // Resets the typed site text, so the validation rule passes again.
            SiteListSearchText = null;
        }

        /// <summary>
        /// Check whether search valid or not
        /// </summary>
        /// <returns></returns>
        private bool CanSearch()
        {
            // Any one criterion is enough. For example, a filter with IsLatestReport false and no
            // report view, site or dates gives false, and setting only FromDate gives true.
            if (DatabaseHealthRecordSearchFilter != null && DatabaseHealthRecordSearchFilter.Entity != null)
                return DatabaseHealthRecordSearchFilter.Entity.IsLatestReport || DatabaseHealthRecordSearchFilter.Entity.ReportViewId.HasValue || DatabaseHealthRecordSearchFilter.Entity.SiteId.HasValue || DatabaseHealthRecordSearchFilter.Entity.ToDate.HasValue || DatabaseHealthRecordSearchFilter.Entity.FromDate.HasValue;

            // With no filter or no Entity there is nothing to search with, so the command stays
            // disabled.
            return false;
        }

        /// <summary>
        /// Clean up all resources
        /// </summary>
        public override void Cleanup()
        {
            // The text handler is unhooked before the lookup is cleaned up and released.
            if (SiteLookupControl != null)
            {
                SiteLookupControl.OnCurrentSearchTextChanged -= SiteCurrentSearchTextChanged;

                SiteLookupControl.Cleanup();
                SiteLookupControl = null;
            }

            if (ReportViewList != null)
            {
                ReportViewList.Clear();
                ReportViewList = null;
            }

            if (DatabaseHealthRecordSearchFilter != null)
            {
                DatabaseHealthRecordSearchFilter.Cleanup();
                DatabaseHealthRecordSearchFilter = null;
            }

            // The items are cleared before the collection's own Cleanup, which drops its filter
            // and stops AutoPage.
            if (DatabaseHealthRecordList != null)
            {
                DatabaseHealthRecordList.Clear();
                DatabaseHealthRecordList.Cleanup();
                DatabaseHealthRecordList = null;
            }

            // Nulling the command fields means a later getter call would build new commands, and
            // RaiseCommandChanges then skips the search command.
            _searchCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }
        #endregion
    }
    #endregion

}
