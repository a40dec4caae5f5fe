using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Resource.Enums;
using EvraTo.Framework.Resource.Constants;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Contracts.Custom.GrossPayroll;
using Telerik.Windows.Controls;
using System.Windows.Forms;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using System.IO;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.Helper;
using EvraTo.Framework.Resource.Converters;
using System.Diagnostics;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    /// <summary>
    /// Collection view model for Crew Transaction
    /// </summary>
    public class CrewTransactionCollectionViewModel : BaseScrollCollection<CrewTransactionContracViewModel>
    {
        #region Properties

        /// <summary>
        ///  Backing field crew list
        /// </summary>
        private List<CrewTransactionContracViewModel> _crewListForDisplay;

        /// <summary>
        /// Back field for local crew View Model list
        /// </summary>
        private List<CrewTransactionContracViewModel> _localCrewList;

        /// <summary>
        /// Field Name client name
        /// </summary>
        private string _clientName;

        /// <summary>
        ///  Backing field of the collection of grid data.
        /// </summary>
        private List<List<DeductionGenericColumn>> _dataList;
        /// <summary>
        /// Gets or sets the is vessel onboard
        /// </summary>
        /// <value>
        /// The is vessel onboard
        /// </value>
        private bool _isVesselOnboard { get; set; }

        /// <summary>
        /// Gets or sets the vessel currency
        /// </summary>
        /// <value>
        /// The vessel currency
        /// </value>
        private string _vesselCurrency { get; set; }

        /// <summary>
        /// BackingField
        /// </summary>
        private List<PayrollColumnHeader> _columns;

        /// <summary>
        /// Gets or sets the pay start date.
        /// </summary>
        /// <value>
        /// The pay start date.
        /// </value>
        private DateTime? _payStartDate { get; set; }

        /// <summary>
        /// Backing field of IsForOpenPayroll
        /// </summary>
        private bool _isForOpenPayroll;

        /// <summary>
        /// Backing field of Culture to Restore
        /// </summary>
        private System.Globalization.CultureInfo _cultureToRestore;

        /// <summary>
        /// Backing field for Include Exclude Filter
        /// </summary>
        private PayrollIncludeExludeFilter _includeExcludeTypeFilter;
        /// <summary>
        /// Gets or sets the Include Exclude Filter.
        /// </summary>
        /// <value>
        /// The Include Exclude Filter.
        /// </value>
        public PayrollIncludeExludeFilter IncludeExcludeTypeFilter
        {
            get { return _includeExcludeTypeFilter; }
            set { Set(() => this.IncludeExcludeTypeFilter, ref _includeExcludeTypeFilter, value); }
        }

        /// <summary>
        /// Field Name is column loaded
        /// set a flag value that determines the availability of the column
        /// </summary>
        private bool _isColumnLoaded;

        /// <summary>
        /// Gets or sets the is column loaded.
        /// </summary>
        /// <value>
        /// The is column loaded.
        /// </value>
        public bool IsColumnLoaded
        {
            get
            {
                return _isColumnLoaded;
            }
            set { Set(() => this.IsColumnLoaded, ref _isColumnLoaded, value); }
        }

        /// <summary>
        /// Backing field of Dynamic Column List
        /// </summary>
        private SpecialisedObservableCollection<DeductionGenericColumn> _dynamicColumnList;

        /// <summary>
        /// Gets or sets the dynamic column list.
        /// Bind the dynamic columns to the grid view control
        /// </summary>
        /// <value>
        /// The dynamic column list.
        /// </value>
        public SpecialisedObservableCollection<DeductionGenericColumn> DynamicColumnList
        {
            get
            {
                return _dynamicColumnList;
            }
            set
            {
                Set(() => this.DynamicColumnList, ref _dynamicColumnList, value);
            }
        }

        /// <summary>
        /// Field Name request object
        /// </summary>
        private PayrollSummaryRequest _requestObject;

        /// <summary>
        /// Gets or sets the request object.
        /// </summary>
        /// <value>
        /// The request object.
        /// </value>
        public PayrollSummaryRequest RequestObject
        {
            get { return _requestObject; }
            set { Set(() => this.RequestObject, ref _requestObject, value); }
        }

        /// <summary>
        /// Field Name vessel name
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// Gets or sets the name of the vessel.
        /// </summary>
        /// <value>
        /// The name of the vessel.
        /// </value>
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set { Set(() => this.VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// Field Name period date
        /// </summary>
        private string _periodDate;

        /// <summary>
        /// Gets or sets the period date.
        /// </summary>
        /// <value>
        /// The period date.
        /// </value>
        public string PeriodDate
        {
            get { return _periodDate; }
            set { Set(() => this.PeriodDate, ref _periodDate, value); }
        }

        /// <summary>
        /// Field Name grid view
        /// </summary>
        private IControlInstanceProvider _gridView;

        /// <summary>
        /// Gets or sets the grid view.
        /// </summary>
        /// <value>
        /// The grid view.
        /// </value>
        public IControlInstanceProvider GridView
        {
            get { return _gridView; }
            set { Set(() => this.GridView, ref _gridView, value); }
        }

        /// <summary>
        /// Field Name list item count
        /// </summary>
        private int _listItemCount;

        /// <summary>
        /// Gets or sets the count of items on the display based on include exclude entries
        /// </summary>
        /// <value>
        /// The items display count.
        /// </value>
        public int ListItemCount
        {
            get
            {
                return _listItemCount;
            }
            set { Set(() => this.ListItemCount, ref _listItemCount, value); }
        }

        /// <summary>
        /// Field Name pay period start date
        /// </summary>
        private DateTime? _payPeriodStartDate;

        /// <summary>
        /// Gets or sets the pay period start date.
        /// </summary>
        /// <value>
        /// The pay period start date.
        /// </value>
        public DateTime? PayPeriodStartDate
        {
            get { return _payPeriodStartDate; }
            set { Set(() => this.PayPeriodStartDate, ref _payPeriodStartDate, value); }
        }

        /// <summary>
        /// Field Name pay period end date
        /// </summary>
        private DateTime? _payPeriodEndDate;

        /// <summary>
        /// Gets or sets the pay period end date.
        /// </summary>
        /// <value>
        /// The pay period end date.
        /// </value>
        public DateTime? PayPeriodEndDate
        {
            get { return _payPeriodEndDate; }
            set { Set(() => this.PayPeriodEndDate, ref _payPeriodEndDate, value); }
        }

        /// <summary>
        /// Backing field of Total records
        /// </summary>
        private int _totalRecords;
        /// <summary>
        /// Gets or sets the Total records.
        /// </summary>
        /// <value>
        /// The Total records.
        /// </value>
        public int TotalRecords
        {
            get { return _totalRecords; }
            set { Set(() => this.TotalRecords, ref _totalRecords, value); }
        }

        /// <summary>
        /// Backing field for NavigateToCrewContractCommand
        /// </summary>
        private RelayCommand<CrewTransactionContracViewModel> _navigateToCrewContractCommand;

        /// <summary>
        /// Gets the NavigateToCrewContractCommand.
        /// </summary>
        /// <value>
        /// The NavigateToCrewContractCommand.
        /// </value>
        public RelayCommand<CrewTransactionContracViewModel> NavigateToCrewContractCommand
        {
            get
            {
                return _navigateToCrewContractCommand ?? (_navigateToCrewContractCommand = new RelayCommand<CrewTransactionContracViewModel>(NavigateToCrewContract));
            }
        }

        /// <summary>
        /// Backing field for Export to excel command
        /// </summary>
        private RelayCommand _exportToExcelCommand;

        /// <summary>
        /// Gets the Export to excel command.
        /// </summary>
        /// <value>
        ///Export to excel command.
        /// </value>
        public RelayCommand ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel));
            }
        }

        /// <summary>
        /// Backing field for Export transaction summary command
        /// </summary>
        private RelayCommand _exportTransactionSummaryCommand;

        /// <summary>
        /// Gets the export transaction summary command.
        /// </summary>
        /// <value>
        ///Export transaction summary command.
        /// </value>
        public RelayCommand ExportTransactionSummaryCommand
        {
            get
            {
                return _exportTransactionSummaryCommand ?? (_exportTransactionSummaryCommand = new RelayCommand(ExportTransactionSummaryToExcel, CanExportTransactionSummaryToExcel));
            }
        }


        #endregion //Properties


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewTransactionCollectionViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext"></param>
        public CrewTransactionCollectionViewModel(INavigationContext navigationContext)
            : base(false)
        {
            OnInitialise();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewTransactionCollectionViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="entity"></param>
        public CrewTransactionCollectionViewModel(INavigationContext navigationContext, CrewTransactionContracViewModel entity)
            : base(false)
        {
            OnInitialise();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewTransactionCollectionViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="request">The request.</param>
        public CrewTransactionCollectionViewModel(INavigationContext navigationContext, PayrollSummaryRequest request, bool isForOpenPayroll, string vesselCurrency, bool isVesselOnboard, string clietName)
            : base(navigationContext, false)
        {
            AutoPage = true;
            RequestObject = request;
            _isForOpenPayroll = isForOpenPayroll;
            _vesselCurrency = vesselCurrency;
            _payStartDate = request?.FromDate;
            _isVesselOnboard = isVesselOnboard;
            _clientName = clietName;
            OnInitialise();
        }


        #endregion //Constructor

        #region Methods

        /// <summary>
        /// This method is triggered when Collection items are added or removed.
        /// </summary>
        /// <param name="action">added or removed action</param>
        /// <param name="item">Added/Removed item</param>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<CrewTransactionContracViewModel> items)
        {
            base.OnCollectionRangeChanged(action, items);

            //Calculate Footer Total based on each column
            CalculateFooterTotals();
        }

        /// <summary>
        /// Refreshes the grid view, the local crew list and the collection.
        /// </summary>
        public override void Refresh()
        {
            //Refresh the Grid View Control
            GridView = ControlInstanceProvider.GetNewProvider(() => this.RaisePropertyChanged(() => this.GridView));

            //Refresh the Local Crew List
            if (_localCrewList == null)
            {
                // This empties the list in place, so data from earlier pages is dropped before the
                // base refresh reloads from the first page.
                _localCrewList = new List<CrewTransactionContracViewModel>();
            }
            else
            {
                _localCrewList.Clear();
            }

            //Refresh the Collection as well
            base.Refresh();
        }

        /// <summary>
        /// Loads the requested page of crew transactions.
        /// </summary>
        protected override async Task<ScrollResult<List<CrewTransactionContracViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            //Initialize the Include Exclude Filter
            if (IncludeExcludeTypeFilter == null)
            {
                // The filter is normally created in OnInitialise. It is created again here only if
                // cleanup has cleared it, so the handler is never attached twice.
                IncludeExcludeTypeFilter = new PayrollIncludeExludeFilter();
                IncludeExcludeTypeFilter.FilterChanged += OnSelectedFilterChanged;
            }

            //Reset the Include Exclude Filter
            IncludeExcludeTypeFilter.ResetFilter();

            // To Store Data response from Server
            PagedResponse<List<CrewEarningDeductionSummaryResponse>> response = null;

            AddIsBusy();

            try
            {
                //Pull Crew Summary only if a request is available
                if (RequestObject != null)
                {

                    if (_isForOpenPayroll)
                    {
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOpenPayrollCrewEarningDeductionSummaryPaged(new CorePagedRequest<PayrollSummaryRequest>(request, RequestObject), token);
                    }
                    else
                    {
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAwaitingForReviewListPaged(new CorePagedRequest<PayrollSummaryRequest>(request, RequestObject), token);
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            //Test Response
            response = response ?? new PagedResponse<List<CrewEarningDeductionSummaryResponse>>();
            // This guarantees a non-null result list, so the loop below runs on an empty list when
            // nothing came back.
            response.Result = response.Result ?? new List<CrewEarningDeductionSummaryResponse>();

            //Set the Total Record count
            TotalRecords = response.TotalRecords;

            //Wrap each response to Crew Transaction Wrapper
            List<CrewTransactionContracViewModel> wrapperList = new List<CrewTransactionContracViewModel>();

            //Convert Response to CrewTransactionWrapper
            response.Result.ForEach(entity =>
            {
                var item = new CrewTransactionContracViewModel(entity, NavigationContext);

                // Pay id, client id and pay start date are copied to each row from the request,
                // since the rows are built without them.
                if (RequestObject != null)
                {
                    item.PayId = RequestObject.PayId;
                    item.ClientId = RequestObject.ClientId;
                    item.PayPeriodStartDate = RequestObject.FromDate;
                }

                wrapperList.Add(item);
            });


            //Add the wrapper item list to the local crew list for processing
            if (_localCrewList == null)
            {
                _localCrewList = new List<CrewTransactionContracViewModel>();
            }

            // The local list grows across pages and is only emptied by Refresh, so the joiner and
            // leaver pass below runs again over rows from earlier pages.
            _localCrewList.AddRange(wrapperList);

            //populate Joiner and Leaver Flag
            foreach (CrewTransactionContracViewModel item in _localCrewList)
            {
                //Set Joiner and Leaver
                var isJoiner = PayPeriodStartDate != null && PayPeriodEndDate != null
                && item.StartDate != null
                && PayPeriodStartDate <= item.StartDate
                && PayPeriodEndDate >= item.StartDate;

                // Joiner and leaver are tested separately against the same inclusive period, so a
                // crew who starts and ends inside it gets both. For a period of 1 to 31 March, a
                // start of 5 March and an end of 20 March gives "J & L".
                var isLeaver = item.EndDate != null
                && PayPeriodStartDate != null
                && PayPeriodEndDate != null
                && PayPeriodStartDate <= item.EndDate
                && PayPeriodEndDate >= item.EndDate;

                item.JoinerLeaver = isJoiner
                ? (isLeaver ? "J & L" : "J") : (isLeaver ? "L" : string.Empty);

                item.JoinerLeaverDescription = isJoiner
                ? (isLeaver ? "Joiner & Leaver" : "Joiner") : (isLeaver ? "Leaver" : string.Empty);

                //If crew is an extra crew
                if (item.IsExtraCrew)
                {
                    item.JoinerLeaver = "Ex";
                    item.JoinerLeaverDescription = "Extra Crew";
                }
            }

            //Generate Columns if not loaded yet
            if (DynamicColumnList == null || !DynamicColumnList.Any())
            {
                // Columns are fetched once and reused for later pages. They must exist before the
                // per-crew columns are built below, because each crew copies the column list.
                await GenerateColumns();
            }

            // Every page re-derives columns, balances and flags for all crew loaded so far, not
            // only the new page, so already shown rows are rebuilt from the same entity data each
            // time a page arrives.
            _localCrewList.ToList().ForEach(x =>
            {
                //Populate Crew Amount based on Crew dynamic Column
                x.Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(
                   DynamicColumnList.Select(z => new DeductionGenericColumn(NavigationContext)
                   {
                       HeaderId = z.HeaderId,
                       Identifier = x.CrewId,
                       HeaderGroupName = z.HeaderGroupName,
                       HeaderGroupText = (!string.IsNullOrWhiteSpace(z.HeaderGroupText) ? z.HeaderGroupText.ToUpper() : null),
                       Header = z.Header,
                       ContentTemplate = z.ContentTemplate,
                       FooterStyle = z.FooterStyle,
                       Amount = GetAmount(z, x) ?? 0.00m,
                       Comments = (x.Entity.CrewTransactionDetails != null && x.Entity.CrewTransactionDetails.Any(y => z.HeaderId == y.HeaderId && !string.IsNullOrWhiteSpace(y.Comments))) ? x.Entity.CrewTransactionDetails.FirstOrDefault(y => z.HeaderId == y.HeaderId && !string.IsNullOrWhiteSpace(y.Comments)).Comments : null,
                       PpcId = x.PPCId,
                       PayPeriodId = x.PayId
                   })
                   .ToList());

                //Set Default Balance
                x.EstContractualEarnings = x.EstContractualEarnings.GetValueOrDefault();

                //Set Balance
                x.Balance = x.EstContractualEarnings.GetValueOrDefault()
                    + ((x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Earnings", StringComparison.OrdinalIgnoreCase)) != null) ? Math.Abs(x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Earnings", StringComparison.OrdinalIgnoreCase)).Amount.GetValueOrDefault()) : 0.00m)
                    + ((x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Expenses", StringComparison.OrdinalIgnoreCase)) != null) ? Math.Abs(x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Expenses", StringComparison.OrdinalIgnoreCase)).Amount.GetValueOrDefault()) : 0.00m)
                    - ((x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Deduction", StringComparison.OrdinalIgnoreCase)) != null) ? Math.Abs(x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Deduction", StringComparison.OrdinalIgnoreCase)).Amount.GetValueOrDefault()) : 0.00m);

                //Set Final Balance
                x.FinalBalance = x.RolloverBalance.GetValueOrDefault() + x.Balance.GetValueOrDefault()
                    + (x.IsLeaver.GetValueOrDefault() ? x.AccumulatedAmount : 0.00m);

            });

            _localCrewList.ToList().ForEach(x =>
            {
                //set Over Due tag
                if (RequestObject != null)
                {
                    x.SetOverDue(RequestObject.FromDate, RequestObject.ToDate);
                }

                //Set Leaver Icon
                x.SetShowLeaverIcon();

                //Mark the start of the change
                x.SetStartMarkDirty();
            });


            //Reset Crew List on Filter Change
            OnSelectedFilterChanged(PayrollIncludeExcludeType.ActiveInPayroll);

            RaiseCommandChanged();

            //Send BACK TO CALL METHOD
            return new ScrollResult<List<CrewTransactionContracViewModel>>(_crewListForDisplay,
               response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
        }

        /// <summary>
        /// Calculates the footer totals.
        /// </summary>
        private void CalculateFooterTotals()
        {
            if (DynamicColumnList != null)
            {
                foreach (DeductionGenericColumn column in DynamicColumnList)
                {
                    decimal footerTotal = 0.00m;
                    // Every group total column has the header "TOTAL". Those totals are therefore
                    // matched by header id, while other columns are matched by their display
                    // header. Two columns with the same display header would add into each other's
                    // footers.
                    if (column.Header.ToUpper() != "TOTAL")
                    {
                        Items.ToList().ForEach(x => footerTotal += (x.Columns.Any(y => y.Header == column.Header) ? x.Columns.Where(y => y.Header == column.Header).FirstOrDefault().Amount.GetValueOrDefault() : 0.00m));
                    }
                    else
                    {
                        Items.ToList().ForEach(x => footerTotal += (x.Columns.Any(y => y.HeaderId == column.HeaderId) ? x.Columns.Where(y => y.HeaderId == column.HeaderId).FirstOrDefault().Amount.GetValueOrDefault() : 0.00m));
                    }

                    // Footers are built from the rows now in the grid, so they change with the
                    // filter and with each page added.
                    column.FooterValue = Convert.ToString(new CurrencyFormatConverter().Convert(footerTotal, null, AmountKind.AmountStandard, null));
                }
            }
        }

        /// <summary>
        /// This method will be use to initialize the object.
        /// </summary>
        private void OnInitialise()
        {
            GridView = ControlInstanceProvider.GetNewProvider(() => this.RaisePropertyChanged(() => this.GridView));

            IncludeExcludeTypeFilter = new PayrollIncludeExludeFilter();
            IncludeExcludeTypeFilter.FilterChanged += OnSelectedFilterChanged;
        }

        /// <summary>
        /// Called when [selected include exclude filter notification changed].
        /// </summary>
        /// <param name="filterType">Type of the filter.</param>
        private void OnSelectedFilterChanged(PayrollIncludeExcludeType filterType)
        {
            //Clear the Collection
            Clear();

            //Pull Copy of Local List
            if (_localCrewList != null)
            {
                int srNo = 1;

                //Check for the Include Filter
                if (filterType == PayrollIncludeExcludeType.ActiveInPayroll)
                {
                    // Serial numbers are renumbered from 1 within each filter, so one crew can
                    // show different numbers under different filters.
                    _crewListForDisplay = _localCrewList.Where(x => !x.IsExcluded).ToList() ?? new List<CrewTransactionContracViewModel>();
                    _crewListForDisplay.ForEach(item => item.SerialNumber = srNo++);
                }
                else if (filterType == PayrollIncludeExcludeType.CrewOnboard)
                {
                    // This filter lists every loaded crew, included and excluded alike.
                    _crewListForDisplay = _localCrewList.ToList() ?? new List<CrewTransactionContracViewModel>();
                    _crewListForDisplay.ForEach(item => item.SerialNumber = srNo++);
                }
                else if (filterType == PayrollIncludeExcludeType.Excluded)
                {
                    _crewListForDisplay = _localCrewList.Where(x => x.IsExcluded).ToList() ?? new List<CrewTransactionContracViewModel>();
                    _crewListForDisplay.ForEach(item => item.SerialNumber = srNo++);
                }

                // Rows are added to the grid only after the columns are reported as loaded, so
                // until that flag is set the display list is built but not shown.
                if (IsColumnLoaded)
                {
                    AddRange(_crewListForDisplay);
                }

                CalculateFooterTotals();

                //Set the Selected Item on Filter Change
                SelectedItem = Items.FirstOrDefault();

                // Command changes on page load
                RaiseCommandChanged();
            }

            // The count is of all loaded crew, not of the filtered rows.
            ListItemCount = _localCrewList != null ? _localCrewList.Count : 0;
        }

        /// <summary>
        /// Gets the Amount applicable for the given column and Item.
        /// </summary>
        /// <param name="header">The Header item.</param>
        /// <param name="item">The crew transaction wrapper.</param>
        private decimal? GetAmount(DeductionGenericColumn header, CrewTransactionContracViewModel item)
        {
            // Returns null whenever the headers are not loaded, so with no headers every cell
            // shows zero.
            if (header != null && !string.IsNullOrWhiteSpace(header.HeaderId)
                && item != null && item.Entity != null
                && item.Entity.CrewTransactionDetails != null && _columns != null)
            {
                if (header.HeaderId == "Total Earnings")
                {
                    // Each group total sums only the details whose header belongs to that group in
                    // the fetched headers, skipping the total header itself. Details with other
                    // header ids are ignored, and a missing amount counts as zero.
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Earnings" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount.GetValueOrDefault());
                }
                else if (header.HeaderId == "Total Expenses")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Expenses" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount.GetValueOrDefault());
                }
                else if (header.HeaderId == "Total Deduction")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Deductions" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount.GetValueOrDefault());
                }
                else if (header.HeaderId == "Total Balance")
                {
                    // Deductions are added here, not subtracted, so this figure adds the stored
                    // deduction amounts with their own sign. It differs from Balance, which
                    // subtracts their absolute value.
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Earnings" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount.GetValueOrDefault()) +
                        item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Expenses" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount.GetValueOrDefault()) +
                        item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Deductions" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount.GetValueOrDefault());
                }
                else if (item.Entity.CrewTransactionDetails.Any(y => y.HeaderId == header.HeaderId))
                {
                    return item.Entity.CrewTransactionDetails.Where(y => y.HeaderId == header.HeaderId).Sum(z => z.Amount);
                }
            }
            return null;
        }

        /// <summary>
        /// Handles Edit Crew Contract Dialog on NavigateToCrewContract Command
        /// </summary>
        private void NavigateToCrewContract(CrewTransactionContracViewModel selectedCrew)
        {
            if (selectedCrew != null && RequestObject != null)
            {
                Dictionary<string, object> param = new Dictionary<string, object>
                {
                    {"VesselId", RequestObject.VesselId},
                    {"PayRollPeriodDate", PeriodDate},
                    {"VesselName", VesselName},
                    {"PayRollPeriodStartDate", _payStartDate},
                    {"CrewDetail", selectedCrew.Entity}
                };

                VMService
                    .ModuleNavigationService
                    .GrossPayroll
                    .NavigateToEarningsAndContributionsDialogView(NavigationContext, param);
            }
        }

        /// <summary>
        /// Generates grid view header/footer columns.
        /// </summary>
        private async Task GenerateColumns()
        {
            //Re-Initialize Dynamic Columns
            DynamicColumnList = new SpecialisedObservableCollection<DeductionGenericColumn>();

            //Get the Current CancellationToken
            CancellationToken token = GetCurrentCancellationToken();

            AddIsBusy();

            //Pull Crew Column Header Lists
            try
            {
                PayrollColumnHeaderRequest payrollColumnHeaderRequest = null;

                // Without a request, no headers are fetched. A previous header list is then kept
                // and used again.
                if (RequestObject != null)
                {
                    payrollColumnHeaderRequest = new PayrollColumnHeaderRequest();
                    payrollColumnHeaderRequest.VesselId = RequestObject.VesselId;
                    payrollColumnHeaderRequest.PayId = RequestObject.PayId;
                    payrollColumnHeaderRequest.IsOpenPayRollStatus = _isForOpenPayroll;
                    payrollColumnHeaderRequest.PayDate = _payStartDate;
                    payrollColumnHeaderRequest.IsVesselOnboard = _isVesselOnboard;

                    _columns = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollColumnHeaders(payrollColumnHeaderRequest, token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_columns != null && _columns.Any(x => x.GroupName == "Earnings"))
            {
                //Load Earnings Columns Dynamically
                foreach (var column in _columns.Where(x => x.GroupName == "Earnings"))
                {
                    DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = column.HeaderId,
                        HeaderGroupName = "ADDITIONAL EARNINGS".ToUpper() + " (" + _vesselCurrency + ")",
                        HeaderGroupText = "ADDITIONAL EARNINGS".ToUpper() + " (" + _vesselCurrency + ")",
                        Header = column.HeaderName.ToUpper(),
                        ContentTemplate = "AmountCellTemplate",
                        HeaderStyle = "DynamicColumnHeaderStyle",
                        FooterStyle = "GridViewDataColumnFooterStyle",
                        CellStyle = "GridViewCellZeroPaddingStylePayRoll",
                        MaxWidth = 117,
                        MinWidth = 90,
                        SortMemberPath = SharedFunctions.GetPropertyName(() => new DeductionGenericColumn(NavigationContext).Amount),
                        FilterMemberPath = SharedFunctions.GetPropertyName(() => new DeductionGenericColumn(NavigationContext).Amount),
                        IsSortable = true,
                        IsFilterable = true
                    });
                }

                //Add Total Column
                DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
                {
                    HeaderId = "Total Earnings",
                    HeaderGroupName = "ADDITIONAL EARNINGS".ToUpper() + " (" + _vesselCurrency + ")",
                    HeaderGroupText = "ADDITIONAL EARNINGS".ToUpper() + " (" + _vesselCurrency + ")",
                    Header = "Total".ToUpper(),
                    ContentTemplate = "AmountCellTemplate",
                    GroupHeaderStyle = "AmountGroupHeaderStyle",
                    HeaderStyle = "DynamicColumnHeaderStyle",
                    FooterStyle = "GridViewDataColumnFooterStyle",
                    CellStyle = "GridViewCellReadOnlyCustomStyle",
                    MaxWidth = 117,
                    MinWidth = 90,
                    SortMemberPath = SharedFunctions.GetPropertyName(() => new DeductionGenericColumn(NavigationContext).Amount),
                    FilterMemberPath = SharedFunctions.GetPropertyName(() => new DeductionGenericColumn(NavigationContext).Amount),
                    IsSortable = true,
                    IsFilterable = true
                });
            }

            if (_columns != null && _columns.Any(x => x.GroupName == "Deductions"))
            {
                //Load Deductions Columns Dynamically
                foreach (var column in _columns.Where(x => x.GroupName == "Deductions"))
                {
                    DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = column.HeaderId,
                        HeaderGroupName = (!string.IsNullOrWhiteSpace(column.GroupName) ? column.GroupName.ToUpper() + " (" + _vesselCurrency + ")" : null),
                        HeaderGroupText = (!string.IsNullOrWhiteSpace(column.GroupName) ? column.GroupName.ToUpper() + " (" + _vesselCurrency + ")" : null),
                        Header = column.HeaderName.ToUpper(),
                        ContentTemplate = "AmountCellTemplate",
                        GroupHeaderStyle = "AmountGroupHeaderStyle",
                        HeaderStyle = "DynamicColumnHeaderStyle",
                        FooterStyle = "GridViewDataColumnFooterStyle",
                        CellStyle = "GridViewCellZeroPaddingStylePayRoll",
                        MaxWidth = 117,
                        MinWidth = 90,
                        SortMemberPath = SharedFunctions.GetPropertyName(() => new DeductionGenericColumn(NavigationContext).Amount),
                        FilterMemberPath = SharedFunctions.GetPropertyName(() => new DeductionGenericColumn(NavigationContext).Amount),
                        IsSortable = true,
                        IsFilterable = true
                    });
                }

                //Add Total Column
                DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
                {
                    HeaderId = "Total Deduction",
                    HeaderGroupName = ("Deductions".ToUpper() + " (" + _vesselCurrency + ")"),
                    HeaderGroupText = ("Deductions".ToUpper() + " (" + _vesselCurrency + ")"),
                    Header = "Total".ToUpper(),
                    ContentTemplate = "AmountCellTemplate",
                    GroupHeaderStyle = "AmountGroupHeaderStyle",
                    HeaderStyle = "DynamicColumnHeaderStyle",
                    FooterStyle = "GridViewDataColumnFooterStyle",
                    CellStyle = "GridViewCellReadOnlyCustomStyle",
                    MaxWidth = 117,
                    MinWidth = 90,
                    SortMemberPath = SharedFunctions.GetPropertyName(() => new DeductionGenericColumn(NavigationContext).Amount),
                    FilterMemberPath = SharedFunctions.GetPropertyName(() => new DeductionGenericColumn(NavigationContext).Amount),
                    IsSortable = true,
                    IsFilterable = true
                });
            }

            if (_columns != null && _columns.Any(x => x.GroupName == "Expenses"))
            {
                //Load Expenses Columns Dynamically
                foreach (var column in _columns.Where(x => x.GroupName == "Expenses"))
                {
                    DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = column.HeaderId,
                        HeaderGroupName = (!string.IsNullOrWhiteSpace(column.GroupName) ? column.GroupName.ToUpper() + " (" + _vesselCurrency + ")" : null),
                        HeaderGroupText = (!string.IsNullOrWhiteSpace(column.GroupName) ? column.GroupName.ToUpper() + " (" + _vesselCurrency + ")" : null),
                        Header = column.HeaderName.ToUpper(),
                        ContentTemplate = "AmountCellTemplate",
                        GroupHeaderStyle = "AmountGroupHeaderStyle",
                        HeaderStyle = "DynamicColumnHeaderStyle",
                        FooterStyle = "GridViewDataColumnFooterStyle",
                        CellStyle = "GridViewCellZeroPaddingStylePayRoll",
                        MaxWidth = 117,
                        MinWidth = 90,
                        SortMemberPath = SharedFunctions.GetPropertyName(() => new DeductionGenericColumn(NavigationContext).Amount),
                        FilterMemberPath = SharedFunctions.GetPropertyName(() => new DeductionGenericColumn(NavigationContext).Amount),
                        IsSortable = true,
                        IsFilterable = true
                    });
                }

                //Add Total Column
                DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
                {
                    HeaderId = "Total Expenses",
                    HeaderGroupName = ("Expenses".ToUpper() + " (" + _vesselCurrency + ")"),
                    HeaderGroupText = ("Expenses".ToUpper() + " (" + _vesselCurrency + ")"),
                    Header = "Total".ToUpper(),
                    ContentTemplate = "AmountCellTemplate",
                    GroupHeaderStyle = "AmountGroupHeaderStyle",
                    HeaderStyle = "DynamicColumnHeaderStyle",
                    FooterStyle = "GridViewDataColumnFooterStyle",
                    CellStyle = "GridViewCellReadOnlyCustomStyle",
                    MaxWidth = 117,
                    MinWidth = 90,
                    SortMemberPath = SharedFunctions.GetPropertyName(() => new DeductionGenericColumn(NavigationContext).Amount),
                    FilterMemberPath = SharedFunctions.GetPropertyName(() => new DeductionGenericColumn(NavigationContext).Amount),
                    IsSortable = true,
                    IsFilterable = true
                });
            }
        }

        /// <summary>Get sum of amount value in given index of the list.</summary>
        /// <param name="columnIndex">To get the column total value index of the list need to pass.</param>
        /// <returns>return string value of total value.</returns>
        private string GetSumFooterValue(int columnIndex)
        {
            return Convert.ToString(_dataList.Sum(x => x[columnIndex].Amount));
        }

        /// <summary>
        /// Raises Command changed event
        /// </summary>
        public void RaiseCommandChanged()
        {
            if (ExportToExcelCommand != null)
            {
                ExportToExcelCommand.RaiseCanExecuteChanged();
            }

            if (ExportTransactionSummaryCommand != null)
            {
                ExportTransactionSummaryCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Determines whether the items can be exported to excel
        /// </summary>
        private bool CanExportToExcel()
        {
            return Items != null && Items.Any();
        }

        /// <summary>
        /// Export the Collection Wrapper To Exce.
        /// </summary>
        private void ExportToExcel()
        {
            //Pull GridView Instance
            VGridView gridInstance = GridView != null ? GridView.CastInstanceAs<VGridView>() : null;

            if (gridInstance != null && _requestObject != null)
            {
                //Set Grid and MVVM language to current file language
                SetCulture();

                IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

                string fileName = _clientName
                    + "_" + (_requestObject.TransactionMonth?.ToString("MMMyy"))
                    + "_" + DateTime.Now.ToString("dd MMM yyyy_hhmmss");

                SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    FileName = fileName,
                    Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First())
                };

                GridViewExportToExcelRequest request = new GridViewExportToExcelRequest
                {
                    VGrid = gridInstance,
                    ClientName = _clientName,
                    TransactionDate = _requestObject.TransactionMonth,
                    StatusId = _requestObject.StatusId
                };

                try
                {
                    //Trigger Save File Dialog Window
                    if (saveFileDialog.ShowDialog() != DialogResult.Cancel)
                    {
                        using (Stream output = saveFileDialog.OpenFile())
                        {
                            var workbook = GridViewExportToExcelHelper.CreateWorkbook(request);
                            formatProvider.Export(workbook, output);
                        }
                    }
                    else
                    {
                        // The name is cleared on cancel so that the success alert and the file opening
                        // below are skipped.
                        saveFileDialog.FileName = string.Empty;
                    }
                }
                finally
                {
                    //Restore Grid and MVVM language
                    RestoreCulture();
                }

                if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully.");
                    // This opens the saved file with the application the system associates with
                    // the extension.
                    Process.Start(saveFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Confirms to Export transaction summary
        /// </summary>
        private bool CanExportTransactionSummaryToExcel()
        {
            // The guard requires the pay id, the transaction month and the client, which the
            // summary request and its alerts below use.
            return _requestObject != null && _requestObject.PayId != null && _requestObject.TransactionMonth != null && _clientName != null;
        }

        /// <summary>
        /// Exports the transaction summary to excel.
        /// </summary>
        private async void ExportTransactionSummaryToExcel()
        {
            string requestId = null;

            //Initiate the transaction summary export request
            try
            {
                AddIsBusy();

                PayrollTransactionSummaryExportRequest payrollTransactionSummaryExportRequest = new PayrollTransactionSummaryExportRequest()
                {
                    PayId = _requestObject.PayId,
                    ClientName = _clientName,
                    PayPeriodName = _requestObject.TransactionMonth.Value.ToString("MMM yy")
                };

                requestId = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollTransactionExcelByPayPeriodBatch(payrollTransactionSummaryExportRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // Need not to handel
            }
            finally
            {
                RemoveIsBusy();
            }

            // A missing request id, from a cancel or an empty reply, is reported as a failure.
            if (!string.IsNullOrWhiteSpace(requestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("A request for exporting transaction summary for the client '{0}' having transaction period '{1}' has been initiated successfully.",
                       _clientName, _requestObject.TransactionMonth.Value.ToString("MMM yy")));
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Failed to initiate transaction summary export request for the client '{0}' having transaction period '{1}'.",
                      _clientName, _requestObject.TransactionMonth.Value.ToString("MMM yy")));
            }
        }

        /// <summary>
        /// Sets the time format to Culture of the UI Page
        /// </summary>
        private void SetCulture()
        {
            //Pull Grid Instance
            VGridView activeGridView = GridView != null ? GridView.CastInstanceAs<VGridView>() : null;

            //Check for Grid View
            if (activeGridView != null && activeGridView.IsLocalizationLanguageRespected)
            {
                System.Globalization.CultureInfo uiCulture = null;

                uiCulture = activeGridView.Language.GetSpecificCulture();

                // The thread culture is changed and saved only when it differs from the grid
                // language, so a later restore with nothing saved does nothing.
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, uiCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = uiCulture;
                }
            }
        }

        /// <summary>
        /// Restore Culture to Current Thread
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                // The saved culture is cleared after restoring so a second restore does not revert
                // a later change.
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        #region IDisposable Support

        /// <summary>
        /// Clean resources held by the view model.</summary>
        public override void Cleanup()
        {
            //Clean local lists
            CleanupLocalLists();

            //Clear Raise commands
            _navigateToCrewContractCommand = null;
            _exportToExcelCommand = null;
            _exportTransactionSummaryCommand = null;

            //Perform Default clean up
            base.Cleanup();
        }

        /// <summary>
        /// Clean resources held by the view model apart from the parent local list.
        /// </summary>
        public void CleanupLocalLists()
        {
            // The data list is only read by GetSumFooterValue, which would fail on the null after
            // cleanup.
            _dataList = null;
            _exportToExcelCommand = null;
            _exportTransactionSummaryCommand = null;

            //Reset the Dynamic Column List
            if (_dynamicColumnList != null)
            {
                // Column cleanup runs before the clear, while the collection still holds the
                // items.
                _dynamicColumnList.Cleanup();
                _dynamicColumnList.Clear();
                _dynamicColumnList = null;
            }

            //perform clean up on search object
            _requestObject = null;
            _navigateToCrewContractCommand = null;

            //Clean up Filtering
            if (IncludeExcludeTypeFilter != null)
            {
                // The handler is detached before the filter is dropped so the filter no longer
                // calls into this view model.
                IncludeExcludeTypeFilter.FilterChanged -= OnSelectedFilterChanged;
                IncludeExcludeTypeFilter = null;
            }

            //Clear Grid View Instance
            if (GridView != null)
            {
                GridView.Cleanup();
                GridView = null;
            }

            //Clean local lists
            if (_localCrewList != null)
            {
                // Each crew row is cleaned from a copy of the list before it is cleared. A row in
                // both lists is cleaned twice.
                _localCrewList.ToList().ForEach(x => x.Cleanup());
                _localCrewList.Clear();
                _localCrewList = null;
            }

            //Clean local lists
            if (_crewListForDisplay != null)
            {
                _crewListForDisplay.ToList().ForEach(x => x.Cleanup());
                _crewListForDisplay.Clear();
                _crewListForDisplay = null;
            }

            //Clear Culture to Restore
            if (_cultureToRestore != null)
            {
                _cultureToRestore = null;
            }

            //Clear Wrapper Base(Parent) of Crew Transaction Collection
            Clear();
        }

        #endregion //IDisposable Support

        #endregion //Methods
    }
}
