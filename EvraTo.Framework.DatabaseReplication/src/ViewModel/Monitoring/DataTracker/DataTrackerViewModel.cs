/*
 * Gathers filter criteria for replication change-log tracking and runs the search through a
 * DataTrackerCollectionViewModel, which holds the filter as its SearchRequest. The site and table
 * lookups report selection changes through callbacks that write SiteId and TableId straight onto
 * that filter. Choosing a table also starts an asynchronous load of that table's fields.
 * SearchDetails copies every other criterion from this view model onto the filter and then
 * refreshes the list. Each criterion setter calls RaiseCommandChanges, so the Search button is
 * re-enabled or disabled after every change, and Cleanup tears down the child view models and
 * lists.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication.Lookups;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.DataTracker
{
    /// <summary>
    /// The base constructor receives the screen title twice and the icon resource key, and
    /// Initialise builds the runtime state later.
    /// </summary>
    public class DataTrackerViewModel : BaseNavigationViewModel
    {
        #region Parameters

        /// <summary>
        /// Owns the ChangeLogTrackingFilter (SearchRequest) and the result rows; the lookup
        /// callbacks and SearchDetails both write into that one filter instance.
        /// </summary>
        private DataTrackerCollectionViewModel _dataTrackerList;

        private ReplicationSiteDetailsLookupControlViewModel _siteListLookupControl;

        private TableNameLookupControlViewModel _tableNameLookupControl;

        /// <summary>
        /// Holds the fields of the currently selected table; GetTableFieldList replaces it with an
        /// empty list and then with the loaded list.
        /// </summary>
        private List<FieldDetails> _fieldList;

        private FieldDetails _selectedField;

        private SpecialisedObservableCollection<PackageType> _packageTypeList;

        private SpecialisedObservableCollection<PackageInStatus> _packageInStatusList;

        private SpecialisedObservableCollection<PackageOutStatus> _packageOutStatusList;

        private SpecialisedObservableCollection<DataInStatus> _dataInStatusList;

        private SpecialisedObservableCollection<DataOutStatus> _dataOutStatusList;

        private SpecialisedObservableCollection<ReviewDataIn> _reviewDataInList;

        private string _rowIdentifierValue;

        private int? _packageNo;

        /// <summary>
        /// Derived from PackageType by its setter: true only when PackageType is INCOMING, false
        /// for any other value including null.
        /// </summary>
        private bool _isPackageAndDataTypeIn;

        private PackageType? _packageType;

        private DataInStatus? _dataInStatus;

        private DataOutStatus? _dataOutStatus;

        private PackageInStatus? _packageInStatus;

        private PackageOutStatus? _packageOutStatus;

        private ReviewDataIn? _reviewDataIn;

        private DateTime? _fromDate;

        private DateTime? _toDate;

        public DataTrackerCollectionViewModel DataTrackerList
        {
            get { return _dataTrackerList; }
            set { Set(() => DataTrackerList, ref _dataTrackerList, value); }
        }

        public ReplicationSiteDetailsLookupControlViewModel SiteListLookupControl
        {
            get { return _siteListLookupControl; }
            set { Set(() => SiteListLookupControl, ref _siteListLookupControl, value); }
        }

        public TableNameLookupControlViewModel TableNameLookupControl
        {
            get { return _tableNameLookupControl; }
            set { Set(() => TableNameLookupControl, ref _tableNameLookupControl, value); }
        }

        public List<FieldDetails> FieldList
        {
            get { return _fieldList; }
            set { Set(() => FieldList, ref _fieldList, value); }
        }

        public FieldDetails SelectedField
        {
            get { return _selectedField; }
            set
            {
                // Set returns true only when the value actually changed, so the search command's
                // state is refreshed only on a real change; the setters below follow the same
                // pattern.
                if (Set(() => SelectedField, ref _selectedField, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public SpecialisedObservableCollection<PackageType> PackageTypeList
        {
            get { return _packageTypeList; }
            set { Set(() => PackageTypeList, ref _packageTypeList, value); }
        }

        public SpecialisedObservableCollection<PackageInStatus> PackageInStatusList
        {
            get { return _packageInStatusList; }
            set { Set(() => PackageInStatusList, ref _packageInStatusList, value); }
        }

        public SpecialisedObservableCollection<PackageOutStatus> PackageOutStatusList
        {
            get { return _packageOutStatusList; }
            set { Set(() => PackageOutStatusList, ref _packageOutStatusList, value); }
        }

        public SpecialisedObservableCollection<DataInStatus> DataInStatusList
        {
            get { return _dataInStatusList; }
            set { Set(() => DataInStatusList, ref _dataInStatusList, value); }
        }

        public SpecialisedObservableCollection<DataOutStatus> DataOutStatusList
        {
            get { return _dataOutStatusList; }
            set { Set(() => DataOutStatusList, ref _dataOutStatusList, value); }
        }

        public SpecialisedObservableCollection<ReviewDataIn> ReviewDataInList
        {
            get { return _reviewDataInList; }
            set { Set(() => ReviewDataInList, ref _reviewDataInList, value); }
        }

        public string RowIdentifierValue
        {
            get { return _rowIdentifierValue; }
            set
            {
                if (Set(() => RowIdentifierValue, ref _rowIdentifierValue, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public int? PackageNo
        {
            get { return _packageNo; }
            set
            {
                if (Set(() => PackageNo, ref _packageNo, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsPackageAndDataTypeIn
        {
            get { return _isPackageAndDataTypeIn; }
            set { Set(() => IsPackageAndDataTypeIn, ref _isPackageAndDataTypeIn, value); }
        }

        public PackageType? PackageType
        {
            get { return _packageType; }
            set
            {
                if (Set(() => PackageType, ref _packageType, value))
                {
                    // Recomputed on every PackageType change, so this flag always follows the most
                    // recently chosen package type.
                    IsPackageAndDataTypeIn = PackageType == EvraTo.DataServices.Shared.Enumerations.Replication.PackageType.INCOMING;
                    RaiseCommandChanges();
                }
            }
        }

        public DataInStatus? DataInStatus
        {
            get { return _dataInStatus; }
            set
            {
                if (Set(() => DataInStatus, ref _dataInStatus, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public DataOutStatus? DataOutStatus
        {
            get { return _dataOutStatus; }
            set
            {
                if (Set(() => DataOutStatus, ref _dataOutStatus, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public PackageInStatus? PackageInStatus
        {
            get { return _packageInStatus; }
            set
            {
                if (Set(() => PackageInStatus, ref _packageInStatus, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public PackageOutStatus? PackageOutStatus
        {
            get { return _packageOutStatus; }
            set
            {
                if (Set(() => PackageOutStatus, ref _packageOutStatus, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public ReviewDataIn? ReviewDataIn
        {
            get { return _reviewDataIn; }
            set
            {
                if (Set(() => ReviewDataIn, ref _reviewDataIn, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    // Any change to FromDate discards ToDate, so the end date has to be chosen
                    // after the start date. Setting FromDate and then ToDate keeps both, but
                    // editing FromDate afterwards resets ToDate to null.
                    ToDate = null;
                    RaiseCommandChanges();
                }
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            // Created on first access with CanSearchDetails as its enable predicate;
            // RaiseCommandChanges asks it to re-query that predicate.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchDetails, CanSearchDetails)); }
        }

        private RelayCommand _clearCommand;

        public RelayCommand ClearCommand
        {
            // Has no enable predicate, so Clear is available at all times.
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails)); }
        }

        #endregion Parameters

        #region Constructor

        public DataTrackerViewModel() : base("Data Tracking", "Data Tracking", new ResourceIcon("DataTrackingGeometry"))
        {
            if (IsInDesignMode)
            {
                // Design-time branch only: sample lookups, a field and a filter are built here so
                // the view has something to show without a live navigation context.
                SiteListLookupControl = new ReplicationSiteDetailsLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null);
                SiteListLookupControl.SelectedItem = new BaseScrollItem<SiteDetail> { Entity = new SiteDetail { SiteId = 123, SiteName = "Example Vessel", SiteNo = "GSA00000002" } };
                TableNameLookupControl = new TableNameLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null);
                TableNameLookupControl.SelectedItem = new TableDetailViewModel { Entity = new TableDetail { TableId = 123, TableName = "Vessel" } };
                FieldList = new List<FieldDetails> { new FieldDetails() { DataTypeName = "VarChar", FieldId = 12, FieldName = "DocId", IsActive = true } };
                SelectedField = FieldList.FirstOrDefault();
                InitialiseDropdown();
                this.DataTrackerList.SearchRequest = new ChangeLogTrackingFilter()
                {
                    DataInStatus = EvraTo.DataServices.Shared.Enumerations.Replication.DataInStatus.FAILED,
                    DataOutStatus = EvraTo.DataServices.Shared.Enumerations.Replication.DataOutStatus.FAILED,
                    FromDate = DateTime.Now,
                    PackageInStatus = EvraTo.DataServices.Shared.Enumerations.Replication.PackageInStatus.IN_PROGRESS,
                    PackageOutStatus = EvraTo.DataServices.Shared.Enumerations.Replication.PackageOutStatus.SENDING,
                    PackageType = EvraTo.DataServices.Shared.Enumerations.Replication.PackageType.INCOMING,
                    ReviewDataIn = EvraTo.DataServices.Shared.Enumerations.Replication.ReviewDataIn.FAILED,
                    RoleIdentifierValue = "FR654654654",
                    ToDate = DateTime.Now.AddMonths(1),
                };
                DataTrackerList = new DataTrackerCollectionViewModel();
            }
        }

        #endregion Constructor

        #region Initialise / RaiseCommand
        /// <summary>
        /// Runtime setup. The lookups get callbacks that write into DataTrackerList.SearchRequest,
        /// but the list and its filter are only created a few steps later. Any callback that fires
        /// before then finds no filter and changes only the command state.
        /// </summary>
        protected override void Initialise()
        {
            SiteListLookupControl = new ReplicationSiteDetailsLookupControlViewModel(NavigationContext, SiteListLookupControl_SelectedItemChanged);
            SiteListLookupControl.IsHubRequired = true;
            TableNameLookupControl = new TableNameLookupControlViewModel(NavigationContext, TableNameLookupControl_SelectedItemChanged);
            InitialiseDropdown();
            IsPackageAndDataTypeIn = true;
            // This goes through the setter. The field starts null, so Set reports a change and
            // IsPackageAndDataTypeIn is recomputed to false for OUTGOING.
            PackageType = EvraTo.DataServices.Shared.Enumerations.Replication.PackageType.OUTGOING;
            DataTrackerList = new DataTrackerCollectionViewModel(NavigationContext);
            // The filter starts empty; SiteId and TableId reach it only through the lookup
            // callbacks.
            DataTrackerList.SearchRequest = new ChangeLogTrackingFilter();
            // Defaults to NOT_REVIEWED. ClearDetails does not reset this value or PackageType, so
            // both survive a Clear.
            ReviewDataIn = EvraTo.DataServices.Shared.Enumerations.Replication.ReviewDataIn.NOT_REVIEWED;
        }

        /// <summary>
        /// Re-evaluates the Search button's CanExecute and then hands over to the base
        /// implementation for its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion Initialise / RaiseCommand

        #region Command Methods

        private bool CanSearchDetails()
        {
            // Search is enabled when at least one of these is set: site, table, a non-blank row
            // identifier, data in/out status, package number, from/to date, or package in/out
            // status. For example, with only ToDate set the whole conjunction is false and the
            // method returns true. PackageType, ReviewDataIn and SelectedField do not count on
            // their own. The null guards also cover Cleanup, where the lookups are already null
            // when the command is re-queried.
            return ((TableNameLookupControl == null || TableNameLookupControl.SelectedItem == null || TableNameLookupControl.SelectedItem.Entity == null)
                    && (SiteListLookupControl == null || SiteListLookupControl.SelectedItem == null || SiteListLookupControl.SelectedItem.Entity == null)
                    && (string.IsNullOrWhiteSpace(RowIdentifierValue))
                    && (!DataInStatus.HasValue)
                    && (!DataOutStatus.HasValue)
                    && (!PackageNo.HasValue)
                    && (!FromDate.HasValue)
                    && (!ToDate.HasValue)
                    && (!PackageInStatus.HasValue)
                    && (!PackageOutStatus.HasValue)) ? false : true;
        }

        /// <summary>
        /// Does nothing when the list is missing. Otherwise it empties the current rows, copies the
        /// local criteria onto the filter, and asks the list to refresh with it.
        /// </summary>
        private void SearchDetails()
        {
            if (DataTrackerList != null)
            {
                DataTrackerList.Clear();
                if (DataTrackerList.SearchRequest == null)
                {
                    // A filter created here carries no SiteId or TableId, because those are set
                    // only by the lookup callbacks, not by the copying below.
                    DataTrackerList.SearchRequest = new ChangeLogTrackingFilter();
                }
                // A null FieldId is sent when no field is selected.
                DataTrackerList.SearchRequest.FieldId = SelectedField?.FieldId;
                // The row identifier text is stored in the filter's RoleIdentifierValue property.
                DataTrackerList.SearchRequest.RoleIdentifierValue = RowIdentifierValue;
                DataTrackerList.SearchRequest.PackageNo = PackageNo;
                DataTrackerList.SearchRequest.PackageType = PackageType;
                DataTrackerList.SearchRequest.DataInStatus = DataInStatus;
                DataTrackerList.SearchRequest.DataOutStatus = DataOutStatus;
                DataTrackerList.SearchRequest.PackageInStatus = PackageInStatus;
                DataTrackerList.SearchRequest.PackageOutStatus = PackageOutStatus;
                DataTrackerList.SearchRequest.FromDate = FromDate;
                DataTrackerList.SearchRequest.ToDate = ToDate;
                DataTrackerList.SearchRequest.ReviewDataIn = ReviewDataIn;
                DataTrackerList.Refresh();
            }
        }

        /// <summary>
        /// Resets the lookups, the results and each criterion except PackageType and ReviewDataIn.
        /// Each setter that sees a change raises command changes, so once everything is cleared
        /// CanSearchDetails evaluates to false.
        /// </summary>
        private void ClearDetails()
        {
            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.SelectedItem = null;
            }
            if (TableNameLookupControl != null)
            {
                TableNameLookupControl.SelectedItem = null;
            }
            // The list is cleared only when it exists and has at least one row.
            if (DataTrackerList != null && DataTrackerList.Any())
            {
                DataTrackerList.Clear();
            }
            SelectedField = null;
            RowIdentifierValue = null;
            PackageNo = null;
            DataInStatus = null;
            DataOutStatus = null;
            PackageInStatus = null;
            PackageOutStatus = null;
            // Assigns ToDate first and then FromDate. The FromDate setter nulls ToDate again,
            // which is then no change and raises nothing extra.
            FromDate = ToDate = null;
        }
        #endregion Command Methods

        #region Field Events

        /// <summary>
        /// Called by the site lookup when its selection changes. A cleared selection writes 0
        /// rather than null, so site 123 gives SiteId 123 and no site gives SiteId 0.
        /// </summary>
        private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteDetail> selectedSite)
        {
            if (DataTrackerList != null && DataTrackerList.SearchRequest != null)
            {
                DataTrackerList.SearchRequest.SiteId = (selectedSite != null && selectedSite.Entity != null) ? selectedSite.Entity.SiteId : 0;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Called by the table lookup when its selection changes. Choosing a table stores its id
        /// and starts loading its fields. Clearing the table nulls both TableId and FieldId on the
        /// filter and drops the selected field, so a field from the previous table cannot stay in
        /// the search.
        /// </summary>
        private void TableNameLookupControl_SelectedItemChanged(TableDetailViewModel selectedTable)
        {
            if (DataTrackerList != null && DataTrackerList.SearchRequest != null)
            {
                if (selectedTable != null && selectedTable.Entity != null)
                {
                    DataTrackerList.SearchRequest.TableId = selectedTable.Entity.TableId;
                    // The returned task is not awaited, so the callback goes on to
                    // RaiseCommandChanges before the field list has arrived.
                    GetTableFieldList();
                }
                else
                {
                    DataTrackerList.SearchRequest.TableId = DataTrackerList.SearchRequest.FieldId = null;
                    SelectedField = null;
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the fields of the currently selected table, or does nothing when no table is
        /// selected.
        /// </summary>
        private async System.Threading.Tasks.Task GetTableFieldList()
        {
            if (TableNameLookupControl != null && TableNameLookupControl.SelectedItem != null)
            {
                // Emptying the list first hides the previous table's fields while the new request
                // runs.
                FieldList = new List<FieldDetails>();

                // The current token is released before a new one is created and passed to the
                // service call. When tables are changed quickly, an earlier request that ends
                // cancelled is ignored by the empty catch below.
                base.ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // Pairs with RemoveIsBusy in the finally block, so the busy count is decremented
                // whether the call succeeds, is cancelled or throws. Exceptions other than
                // OperationCanceledException are not caught here.
                AddIsBusy();
                try
                {
                    FieldList = await VMService.DataService.ReplicationCoreAPI.GetFieldListByTableId(TableNameLookupControl.SelectedItem.TableId, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
        }

        #endregion Field Events

        #region Helper Methods
        /// <summary>
        /// Rebuilds every dropdown source from the full set of its enum's values, in Enum.GetValues
        /// order, which is sorted by underlying value.
        /// </summary>
        private void InitialiseDropdown()
        {
            PackageTypeList = new SpecialisedObservableCollection<PackageType>();
            this.PackageTypeList.AddRange(Enum.GetValues(typeof(PackageType)).OfType<PackageType>().ToList());

            PackageInStatusList = new SpecialisedObservableCollection<PackageInStatus>();
            this.PackageInStatusList.AddRange(Enum.GetValues(typeof(PackageInStatus)).OfType<PackageInStatus>().ToList());

            PackageOutStatusList = new SpecialisedObservableCollection<PackageOutStatus>();
            foreach (var item in Enum.GetValues(typeof(PackageOutStatus)).OfType<PackageOutStatus>().ToList())
            {
                // PACKAGE_NOT_CREATED and PACKAGE_FAILED are left out of the package-out status
                // choices; every other value is offered.
                if (item != EvraTo.DataServices.Shared.Enumerations.Replication.PackageOutStatus.PACKAGE_NOT_CREATED && item != EvraTo.DataServices.Shared.Enumerations.Replication.PackageOutStatus.PACKAGE_FAILED)
                {
                    this.PackageOutStatusList.Add(item);
                }
            }

            DataInStatusList = new SpecialisedObservableCollection<DataInStatus>();
            this.DataInStatusList.AddRange(Enum.GetValues(typeof(DataInStatus)).OfType<DataInStatus>().ToList());

            DataOutStatusList = new SpecialisedObservableCollection<DataOutStatus>();
            this.DataOutStatusList.AddRange(Enum.GetValues(typeof(DataOutStatus)).OfType<DataOutStatus>().ToList());

            ReviewDataInList = new SpecialisedObservableCollection<ReviewDataIn>();
            this.ReviewDataInList.AddRange(Enum.GetValues(typeof(ReviewDataIn)).OfType<ReviewDataIn>().ToList());
        }
        #endregion Helper Methods

        #region ICleanup
        /// <summary>
        /// Cleans up the child view models and lists and nulls their backing fields directly, which
        /// raises no property notifications.
        /// </summary>
        public override void Cleanup()
        {
            
            if (_dataTrackerList != null)
            {
                _dataTrackerList.Cleanup();
                _dataTrackerList = null;
            }

            if (_siteListLookupControl != null)
            {
                _siteListLookupControl.Cleanup();
                _siteListLookupControl = null;
            }

            if (_tableNameLookupControl != null)
            {
                _tableNameLookupControl.Cleanup();
                _tableNameLookupControl = null;
            }

            if (_fieldList != null)
            {
                _fieldList.Clear();
                _fieldList = null;
            }

            if (_selectedField != null)
            {
                _selectedField = null;
            }

            if (_packageTypeList != null)
            {
                _packageTypeList.Cleanup();
                _packageTypeList = null;
            }

            if (_packageInStatusList != null)
            {
                _packageInStatusList.Cleanup();
                _packageInStatusList = null;
            }

            if (_packageOutStatusList != null)
            {
                _packageOutStatusList.Cleanup();
                _packageOutStatusList = null;
            }

            if (_dataInStatusList != null)
            {
                _dataInStatusList.Cleanup();
                _dataInStatusList = null;
            }

            if (_dataOutStatusList != null)
            {
                _dataOutStatusList.Cleanup();
                _dataOutStatusList = null;
            }

            if (_reviewDataInList != null)
            {
                _reviewDataInList.Cleanup();
                _reviewDataInList = null;
            }

            // The commands are dropped before the filter properties are reset below.
            _searchCommand = null;
            _clearCommand = null;
            // These go through the setters, so each one that changes raises notifications and
            // calls RaiseCommandChanges. That call's SearchCommand getter builds a new command,
            // because the field was just nulled. Resetting PackageType also sets
            // IsPackageAndDataTypeIn to false.
            PackageType = null;
            DataInStatus = null;
            DataOutStatus = null;
            PackageInStatus = null;
            PackageOutStatus = null;
            ReviewDataIn = null;

            // The base cleanup runs last, after this view model's own state has been released.
            base.Cleanup();
        }
        #endregion ICleanup
    }
}
