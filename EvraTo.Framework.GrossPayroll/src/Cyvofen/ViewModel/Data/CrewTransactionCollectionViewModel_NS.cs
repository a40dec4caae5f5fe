/*
 * Loads paged crew payroll rows for one pay period, shows them in a grid with one amount column
 * per pay header, and lets the user filter, total, navigate and export them. Refresh drops all
 * previous state. It then fetches the period's column headers into Earnings, Deductions and
 * Expenses columns, resets the include/exclude filter and lets the base scroll collection page in
 * rows. Each page is appended to a local list, every row's columns and balances are rebuilt from
 * the column templates, and the active-in-payroll filter decides which rows reach Items. Footer
 * totals are recomputed whenever Items changes, and export switches the thread culture to the
 * grid's language while it runs.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Enumerations;
using EvraTo.Framework.Resource.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.Helper;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data
{
    public class CrewTransactionCollectionViewModel_NS : BaseScrollCollection<CrewTransactionContracViewModel>
    {
        #region Private members

        /// <summary>
        /// Rows that pass the current include/exclude filter, numbered from 1. GetItems returns
        /// this list and it is what gets added to Items.
        /// </summary>
        private List<CrewTransactionContracViewModel> _crewListForDisplay;

        /// <summary>
        /// Every row fetched since the last Refresh, across all pages. Filters are applied to this
        /// list, so changing the filter does not reload from the server.
        /// </summary>
        private List<CrewTransactionContracViewModel> _localCrewList;

        private readonly string _clientName;

        private readonly string _periodDate;

        private readonly string _vesselName;

        private readonly string _vesselCurrency;

        /// <summary>
        /// Raw column headers returned for the pay id. GetAmount uses their GroupName to decide
        /// which detail lines feed each total column.
        /// </summary>
        private List<PayrollColumnHeader> _columns;

        /// <summary>
        /// Culture that was in effect before SetCulture switched it; null means there is nothing to
        /// restore.
        /// </summary>
        private CultureInfo _cultureToRestore;

        /// <summary>
        /// Callback run when ShowSummary changes, before the list reloads.
        /// </summary>
        private Action _onSummaryViewToggled;

        #endregion Private members

        #region Public properties

        private bool _hasCrewListAccess;

        /// <summary>
        /// Copied onto each displayed row when the filter is applied, so a change reaches the rows
        /// only at the next filtering.
        /// </summary>
        public bool HasCrewListAccess
        {
            get { return _hasCrewListAccess; }
            set { Set(() => HasCrewListAccess, ref _hasCrewListAccess, value); }
        }

        private PayrollIncludeExludeFilter _includeExcludeTypeFilter;

        public PayrollIncludeExludeFilter IncludeExcludeTypeFilter
        {
            get { return _includeExcludeTypeFilter; }
            set { Set(() => IncludeExcludeTypeFilter, ref _includeExcludeTypeFilter, value); }
        }

        private bool _isColumnLoaded;

        public bool IsColumnLoaded
        {
            get { return _isColumnLoaded; }
            set { Set(() => IsColumnLoaded, ref _isColumnLoaded, value); }
        }

        /// <summary>
        /// Template columns built by GenerateColumns. Each row receives its own clone of every
        /// column, carrying that row's amount.
        /// </summary>
        private SpecialisedObservableCollection<DeductionGenericColumn> _dynamicColumnList;

        public SpecialisedObservableCollection<DeductionGenericColumn> DynamicColumnList
        {
            get { return _dynamicColumnList; }
            set
            {
                Set(() => DynamicColumnList, ref _dynamicColumnList, value);
            }
        }

        private PayrollSummaryRequest_NS _requestObject;

        /// <summary>
        /// Query sent with every page request. When it is null, GetItems returns an empty page and
        /// GenerateColumns loads no headers.
        /// </summary>
        public PayrollSummaryRequest_NS RequestObject
        {
            get { return _requestObject; }
            set { Set(() => RequestObject, ref _requestObject, value); }
        }

        private IControlInstanceProvider _gridView;

        /// <summary>
        /// Wrapper around the grid control. ExportToExcel and SetCulture only act when it resolves
        /// to a VGridView instance.
        /// </summary>
        public IControlInstanceProvider GridView
        {
            get
            {
                return _gridView;
            }
            set
            {
                Set(() => GridView, ref _gridView, value);

            }
        }

        private bool _showSummary;

        public bool ShowSummary
        {
            get { return _showSummary; }
            set
            {
                // Only an actual change of value runs the callback and a full Refresh, which
                // switches between the payroll list and crew summary service calls.
                if (Set(() => ShowSummary, ref _showSummary, value))
                {
                    _onSummaryViewToggled?.Invoke();
                    Refresh();
                }
            }
        }

        private int _displayRecordsCount;
        /// <summary>
        /// Number of rows passing the current filter, as opposed to TotalRecordsCount, which is the
        /// total reported by the server.
        /// </summary>
        public int DisplayRecordsCount
        {
            get { return _displayRecordsCount; }
            set { Set(() => DisplayRecordsCount, ref _displayRecordsCount, value); }
        }

        private int _totalRecordsCount;
        public int TotalRecordsCount
        {
            get { return _totalRecordsCount; }
            set { Set(() => TotalRecordsCount, ref _totalRecordsCount, value); }
        }

        private RelayCommand<CrewTransactionContracViewModel> _navigateToCrewContractCommand;

        public RelayCommand<CrewTransactionContracViewModel> NavigateToCrewContractCommand
        {
            get
            {
                // Created lazily. CleanupLocalLists nulls the field, so the next access builds a
                // fresh command.
                return _navigateToCrewContractCommand ?? (_navigateToCrewContractCommand =
                                                             new RelayCommand<CrewTransactionContracViewModel>(NavigateToCrewContract));
            }
        }

        private RelayCommand _exportToExcelCommand;

        public RelayCommand ExportToExcelCommand
        {
            get
            {
                // Enabled only while Items holds rows. RaiseCommandChanges re-queries this after
                // each filtering.
                return _exportToExcelCommand ?? (_exportToExcelCommand =
                                                    new RelayCommand(ExportToExcel, CanExportToExcel));
            }
        }

        #endregion Public properties

        /// <summary>
        /// Client name, period text, vessel name and currency are kept for the export file name,
        /// the navigation parameters and the column group captions.
        /// </summary>
        public CrewTransactionCollectionViewModel_NS(INavigationContext navigationContext, string clientName,
                                                             string payrollPeriod,
                                                             string vesselName, string vesselCurrency, Action onSummaryViewToggled) : base(navigationContext, false)
        {
            AutoPage = true;
            _clientName = clientName;
            _periodDate = payrollPeriod;
            _vesselCurrency = vesselCurrency;
            _vesselName = vesselName;
            _onSummaryViewToggled = onSummaryViewToggled;
        }

        #region Override methods

        /// <summary>
        /// Any range change to Items re-sums the footers, so the totals cover the rows currently
        /// shown rather than the whole local list.
        /// </summary>
        protected override void OnCollectionRangeChanged(System.Collections.Specialized.NotifyCollectionChangedAction action, List<CrewTransactionContracViewModel> items)
        {
            base.OnCollectionRangeChanged(action, items);
            CalculateFooterTotals();
        }

        /// <summary>
        /// Order matters here. The old lists, filter and grid are released first. The columns are
        /// awaited before base.Refresh so that rows built in GetItems can clone them and GetAmount
        /// can read _columns.
        /// </summary>
        public async override void Refresh()
        {
            CleanupLocalLists();

            // A fresh provider replaces the one disposed above. It is given a callback that raises
            // the GridView change notification.
            GridView = ControlInstanceProvider.GetNewProvider(() => RaisePropertyChanged(() => GridView));

            await GenerateColumns();
            ResetFilters();

            base.Refresh();
        }

        /// <summary>
        /// Each page is appended to _localCrewList. Then every row accumulated so far, not only the
        /// new page, gets its columns and balances rebuilt, and the ActiveInPayroll filter is
        /// reapplied. The list returned is the whole filtered list.
        /// </summary>
        protected override async Task<ScrollResult<List<CrewTransactionContracViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<CrewEarningDeductionSummaryResponse>> response = new PagedResponse<List<CrewEarningDeductionSummaryResponse>>();

            AddIsBusy();
            try
            {
                if (RequestObject != null)
                {
                    // Page size is forced to 500 whatever the caller asked for.
                    request.PageSize = 500;

                    // The summary view and the detailed payroll list come from different endpoints
                    // but share the response shape.
                    if (!ShowSummary)
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPermanentEmploymentPayrollListPaged(new CorePagedRequest<PayrollSummaryRequest_NS>(request, RequestObject), token);
                    else
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPermanentEmploymentCrewSummaryListPaged(new CorePagedRequest<PayrollSummaryRequest_NS>(request, RequestObject), token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A cancelled or skipped call leaves an empty response, so the code below still runs
            // and yields an empty page.
            response = response ?? new PagedResponse<List<CrewEarningDeductionSummaryResponse>>();
            response.Result = response.Result ?? new List<CrewEarningDeductionSummaryResponse>();

            List<CrewTransactionContracViewModel> wrapperList = new List<CrewTransactionContracViewModel>();
            response.Result.ForEach(entity =>
            {
                // Each row is stamped with the request's pay id, client id and period start date.
                CrewTransactionContracViewModel crewTransactionViewModel = new CrewTransactionContracViewModel(entity, NavigationContext);
                if (RequestObject != null)
                {
                    crewTransactionViewModel.PayId = RequestObject.PayId;
                    crewTransactionViewModel.ClientId = RequestObject.ClientId;
                    crewTransactionViewModel.PayPeriodStartDate = RequestObject.FromDate;
                }

                wrapperList.Add(crewTransactionViewModel);
            });

            // The list is null after each Refresh, so the first page after a Refresh starts a new
            // list.
            _localCrewList ??= [];
            _localCrewList.AddRange(wrapperList);

            // ToList iterates over a copy of the accumulated list. Rows from earlier pages are
            // rebuilt here as well.
            _localCrewList.ToList().ForEach(x =>
            {
                // With no template columns, a row keeps its previous Columns. Otherwise each
                // template is cloned with the row's CrewId as Identifier and its amount from
                // GetAmount, defaulting to 0.00 when nothing matches. PpcId and the first
                // non-blank comment for that header are carried only in the payroll view; the
                // summary view leaves them null.
                if (DynamicColumnList != null && DynamicColumnList.Any())
                {
                    //clone the generic columns
                    //and then add missing columns from entity.CrewTransactionDetails to it.
                    //then assign it to ex.Columns.

                    x.Columns = new(DynamicColumnList.Select(z => new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = z.HeaderId,
                        Identifier = x.CrewId,
                        HeaderGroupName = z.HeaderGroupName,
                        HeaderGroupText = !string.IsNullOrWhiteSpace(z.HeaderGroupText) ? z.HeaderGroupText.ToUpper() : null,
                        Header = z.Header,
                        ContentTemplate = z.ContentTemplate,
                        FooterStyle = z.FooterStyle,

                        Amount = (GetAmount(z, x)) ?? 0.00M,
                        PayPeriodId = x.PayId,
                        PpcId = !ShowSummary ? x.PPCId : null,
                        Comments = !ShowSummary ? (x.Entity.CrewTransactionDetails != null && x.Entity.CrewTransactionDetails.Any(y => z.HeaderId == y.HeaderId && !string.IsNullOrWhiteSpace(y.Comments)) ? x.Entity.CrewTransactionDetails.FirstOrDefault(y => z.HeaderId == y.HeaderId && !string.IsNullOrWhiteSpace(y.Comments)).Comments : null) : null

                    }).ToList());
                }

                // Missing contractual earnings are stored as 0 on the row itself, not only in the
                // sum below.
                x.EstContractualEarnings = x.EstContractualEarnings.GetValueOrDefault();
                // The totals are read as absolute values from the row's total columns, so a
                // deduction total of -300 and one of 300 both subtract 300. Example: contractual
                // 1000, Total Earnings 200, Total Expenses 50 and Total Deduction -300 give a
                // Balance of 1000 + 200 + 50 - 300 = 950. A missing total column counts as 0.
                var totalEarnings = x.EstContractualEarnings.GetValueOrDefault() + (x.Columns == null || x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Earnings", StringComparison.OrdinalIgnoreCase)) == null ? decimal.Zero : Math.Abs(x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Earnings", StringComparison.OrdinalIgnoreCase)).Amount.GetValueOrDefault()));
                var totalEarningAndExp = totalEarnings + (x.Columns == null || x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Expenses", StringComparison.OrdinalIgnoreCase)) == null ? decimal.Zero : Math.Abs(x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Expenses", StringComparison.OrdinalIgnoreCase)).Amount.GetValueOrDefault()));
                var totalDeduction = (x.Columns == null || x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Deduction", StringComparison.OrdinalIgnoreCase)) == null ? decimal.Zero : Math.Abs(x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Deduction", StringComparison.OrdinalIgnoreCase)).Amount.GetValueOrDefault()));

                x.Balance = totalEarningAndExp - totalDeduction;
                // Adds the rollover balance and, only for leavers, the accumulated amount. With
                // rollover 100, Balance 950 and a leaver with 40 accumulated, FinalBalance is
                // 1090.
                x.FinalBalance = x.RolloverBalance.GetValueOrDefault() + (x.Balance.GetValueOrDefault()) + (x.IsLeaver.GetValueOrDefault() ? x.AccumulatedAmount : 0);
            });

            // Overdue state, the leaver icon and the start of dirty tracking are set only in the
            // payroll view, using the request's date range.
            if (!ShowSummary)
            {
                _localCrewList.ToList().ForEach(x =>
                {
                    x.SetOverDue(RequestObject.FromDate, RequestObject.ToDate);
                    x.SetShowLeaverIcon();
                    x.SetStartMarkDirty();
                });
            }

            // Each new page resets the view to the active-in-payroll subset and refills Items from
            // it.
            OnSelectedFilterChanged(PayrollIncludeExcludeType.ActiveInPayroll);

            // Server total, while DisplayRecordsCount counts only the filtered rows.
            TotalRecordsCount = response.TotalRecords;

            return new ScrollResult<List<CrewTransactionContracViewModel>>(_crewListForDisplay, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
        }


        #endregion Override serivce methods

        #region Private methods
        /// <summary>
        /// Sums each template column across the rows in Items and writes the formatted total to its
        /// footer. Ordinary columns are matched by Header text. The three total columns all share
        /// the header TOTAL, so they are matched by HeaderId instead; matching by header would make
        /// every total footer take a row's first TOTAL cell. A row without a matching column adds
        /// 0.
        /// </summary>
        private void CalculateFooterTotals()
        {
            if (DynamicColumnList != null)
            {
                foreach (var column in DynamicColumnList)
                {
                    decimal footerTotal = 0M;
                    if (column.Header.ToUpper() != "TOTAL")
                    {
                        Items.ToList().ForEach(x =>
                        {
                            footerTotal +=
                                x.Columns.Any(
                                    y => y.Header == column.Header)
                                    ? x.Columns.Where(
                                          y => y.Header == column.Header)
                                      .FirstOrDefault().Amount.GetValueOrDefault()
                                    : 0;
                        });
                    }
                    else
                    {
                        Items.ToList().ForEach(x =>
                        {
                            footerTotal +=
                                x.Columns.Any(
                                    y => y.HeaderId == column.HeaderId)
                                    ? x.Columns.Where(
                                          y => y.HeaderId == column.HeaderId)
                                      .FirstOrDefault().Amount.GetValueOrDefault()
                                    : 0;
                        });
                    }
                    // The converter is passed 2 as its parameter, and its result is stored as
                    // text.
                    column.FooterValue = Convert.ToString(new CurrencyFormatConverter().Convert(footerTotal, null, 2, null));
                }
            }
        }

        /// <summary>
        /// The filter is created and subscribed at most once per Refresh, because CleanupLocalLists
        /// unsubscribes and drops it. ResetFilter then returns it to its default selection.
        /// </summary>
        private void ResetFilters()
        {
            if (IncludeExcludeTypeFilter == null)
            {
                IncludeExcludeTypeFilter = new PayrollIncludeExludeFilter();
                IncludeExcludeTypeFilter.FilterChanged += OnSelectedFilterChanged;
            }
            IncludeExcludeTypeFilter.ResetFilter();
        }

        /// <summary>
        /// Rebuilds the displayed subset from all fetched rows. ActiveInPayroll keeps rows that are
        /// not excluded, Excluded keeps excluded ones, and serial numbers restart at 1 in list
        /// order. Any other filter value leaves the previous display list in place. Items is
        /// cleared first and refilled only when IsColumnLoaded is true; when it is false the grid
        /// stays empty while DisplayRecordsCount still reports the size of the subset.
        /// </summary>
        private void OnSelectedFilterChanged(PayrollIncludeExcludeType filterType)
        {
            Clear();

            if (_localCrewList != null)
            {
                var srNo = 1;
                switch (filterType)
                {
                    case PayrollIncludeExcludeType.ActiveInPayroll:
                        _crewListForDisplay = _localCrewList.Where(x => !x.IsExcluded)?.ToList() ?? [];
                        _crewListForDisplay.ForEach(item =>
                        {
                            item.SerialNumber = srNo++;
                            item.HasCrewListAccess = HasCrewListAccess;
                        });
                        break;
                    case PayrollIncludeExcludeType.Excluded:
                        _crewListForDisplay = _localCrewList.Where(x => x.IsExcluded)?.ToList() ?? [];
                        _crewListForDisplay.ForEach(item =>
                        {
                            item.SerialNumber = srNo++;
                            item.HasCrewListAccess = HasCrewListAccess;
                        });
                        break;
                }


                if (IsColumnLoaded)
                {
                    AddRange(_crewListForDisplay);
                }

                // The first shown row becomes selected, or null when nothing is shown.
                SelectedItem = Items.FirstOrDefault();

                // Re-evaluates whether export is enabled now that Items has changed.
                RaiseCommandChanges();
            }

            // Counts the subset even when Items was not filled, and gives 0 before any rows exist.
            DisplayRecordsCount = _crewListForDisplay != null ? _crewListForDisplay.Count() : 0;
        }

        /// <summary>
        /// Works out one cell's amount for a row from its detail lines. Total Earnings, Total
        /// Expenses and Total Deduction sum the details whose HeaderId belongs to a header of that
        /// group in _columns, leaving out the total's own id. Total Balance adds the signed sums of
        /// all three groups. Any other header sums the details with the same HeaderId. It returns
        /// null when inputs or _columns are missing, and callers turn that null into 0.
        /// </summary>
        private decimal? GetAmount(DeductionGenericColumn header, CrewTransactionContracViewModel item)
        {
            if (header != null && !string.IsNullOrWhiteSpace(header.HeaderId) && item != null && item.Entity != null && item.Entity.CrewTransactionDetails != null && _columns != null)
            {
                if (header.HeaderId == "Total Earnings")
                {
                    // Example: Earnings details of 100 and 50 and a Deductions detail of -30 give
                    // Total Earnings 150, Total Deduction -30 and Total Balance 120.
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Earnings" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount ?? default);
                }
                if (header.HeaderId == "Total Expenses")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Expenses" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount ?? default);
                }
                if (header.HeaderId == "Total Deduction")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Deductions" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount ?? default);
                }
                if (header.HeaderId == "Total Balance")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Earnings" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount ?? default) +
                        item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Expenses" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount ?? default) +
                        item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Deductions" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount ?? default);
                }
                // Several detail lines with the same HeaderId are added together, and null amounts
                // are skipped. If all their amounts are null the sum is 0; if no line matches, the
                // result is null.
                return item.Entity.CrewTransactionDetails.Any(y => y.HeaderId == header.HeaderId) ? item.Entity.CrewTransactionDetails.Where(y => y.HeaderId == header.HeaderId).Sum(z => z.Amount) : default;
            }
            return default;
        }

        /// <summary>
        /// Opens the earnings and contributions dialog for the chosen row, passing the request's
        /// first vessel id, the period text and start date, the vessel name and the row's entity.
        /// Nothing happens without a selection, a request or its vessel id list. An empty vessel id
        /// list passes a null vessel id.
        /// </summary>
        private void NavigateToCrewContract(CrewTransactionContracViewModel selectedCrew)
        {
            if (selectedCrew != null && RequestObject != null && RequestObject.VesselIds != null)
            {

                var param = new Dictionary<string, object>()
                {
                    { "VesselId", RequestObject.VesselIds.FirstOrDefault() },
                    { "PayRollPeriodDate", _periodDate },
                    { "VesselName", _vesselName },
                    { "PayRollPeriodStartDate", RequestObject?.FromDate },
                    {
                        "CrewDetail", selectedCrew.Entity
                    }
                };

                VMService.ModuleNavigationService.GrossPayroll.NavigateToEarningsAndContributionsDialogView(NavigationContext, param);
            }
        }

        /// <summary>
        /// Replaces the template columns. The old ones are cleaned up, an empty list is set and the
        /// headers for the request's pay id are fetched. Then, for Earnings, Deductions and
        /// Expenses in that order, one column is added per header, followed by a total column with
        /// a read-only cell style. A group with no headers gets no total. Without a pay id,
        /// _columns becomes null and the list stays empty; a cancelled fetch keeps the previous
        /// _columns.
        /// </summary>
        private async Task GenerateColumns()
        {
            if (DynamicColumnList != null)
            {
                DynamicColumnList.ToList().ForEach(col => col.Cleanup());
                DynamicColumnList.Cleanup();
                DynamicColumnList = null; //to release RAM
            }

            DynamicColumnList = new SpecialisedObservableCollection<DeductionGenericColumn>();

            AddIsBusy();
            try
            {
                _columns = RequestObject != null && !string.IsNullOrWhiteSpace(RequestObject.PayId)
                                ? await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollColumnHeaders(
                                           new PayrollColumnHeaderRequest
                                           {
                                               PayId = RequestObject.PayId,
                                           },
                                           GetCurrentCancellationToken()) : null;
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            #region Set Columns

            if (DynamicColumnList != null && _columns != null)
            {
                if (_columns.Any(x => x.GroupName == "Earnings"))
                {
                    foreach (var column in _columns.Where(x => x.GroupName == "Earnings"))
                    {
                        // Earnings columns use the fixed caption ADDITIONAL EARNINGS plus the
                        // currency rather than the group name, and they sort and filter on the
                        // cell's Amount property.
                        DynamicColumnList.Add(
                             new DeductionGenericColumn(NavigationContext)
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
                             }
                        );
                    }

                    // This HeaderId must equal the name that GetAmount and the balance calculation
                    // in GetItems look for. Its Header, TOTAL, is shared by all three total
                    // columns.
                    DynamicColumnList.Add(
                        new DeductionGenericColumn(NavigationContext)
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
                        }
                    );
                }

                if (_columns.Any(x => x.GroupName == "Deductions"))
                {
                    foreach (var column in _columns.Where(x => x.GroupName == "Deductions"))
                    {
                        // Deduction and expense captions are the header's group name upper-cased
                        // with the currency appended; for example, currency USD gives DEDUCTIONS
                        // (USD).
                        DynamicColumnList.Add(
                             new DeductionGenericColumn(NavigationContext)
                             {
                                 HeaderId = column.HeaderId,
                                 HeaderGroupName = !string.IsNullOrWhiteSpace(column.GroupName) ? column.GroupName.ToUpper() + " (" + _vesselCurrency + ")" : null,
                                 HeaderGroupText = !string.IsNullOrWhiteSpace(column.GroupName) ? column.GroupName.ToUpper() + " (" + _vesselCurrency + ")" : null,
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
                             }
                        );
                    }

                    // GetItems and GetAmount find this column through the id Total Deduction, and
                    // the balance subtracts its absolute value.
                    DynamicColumnList.Add(
                        new DeductionGenericColumn(NavigationContext)
                        {
                            HeaderId = "Total Deduction",
                            HeaderGroupName = "Deductions".ToUpper() + " (" + _vesselCurrency + ")",
                            HeaderGroupText = "Deductions".ToUpper() + " (" + _vesselCurrency + ")",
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
                        }
                    );
                }

                if (_columns.Any(x => x.GroupName == "Expenses"))
                {
                    foreach (var column in _columns.Where(x => x.GroupName == "Expenses"))
                    {
                        DynamicColumnList.Add(
                             new DeductionGenericColumn(NavigationContext)
                             {
                                 HeaderId = column.HeaderId,
                                 HeaderGroupName = !string.IsNullOrWhiteSpace(column.GroupName) ? column.GroupName.ToUpper() + " (" + _vesselCurrency + ")" : null,
                                 HeaderGroupText = !string.IsNullOrWhiteSpace(column.GroupName) ? column.GroupName.ToUpper() + " (" + _vesselCurrency + ")" : null,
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
                             }
                        );
                    }

                    // Total Expenses follows the same pattern and is added to earnings in the row
                    // balance.
                    DynamicColumnList.Add(
                        new DeductionGenericColumn(NavigationContext)
                        {
                            HeaderId = "Total Expenses",
                            HeaderGroupName = "Expenses".ToUpper() + " (" + _vesselCurrency + ")",
                            HeaderGroupText = "Expenses".ToUpper() + " (" + _vesselCurrency + ")",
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
                        }
                    );
                }
            }
            #endregion Set Columns

        }

        private bool CanExportToExcel()
        {
            return Items != null && Items.Any();
        }

        /// <summary>
        /// Writes the grid to a workbook at a path chosen in a save dialog, then reports success
        /// and opens the file. It needs a VGridView behind GridView and a request whose
        /// TransactionMonth has a value. The thread culture is switched to the grid's language for
        /// the whole export and restored in finally, even when writing fails.
        /// </summary>
        private void ExportToExcel()
        {
            VGridView vGrid = GridView != null ? GridView.CastInstanceAs<VGridView>() : null;

            if (vGrid != null && _requestObject != null)
            {
                SetCulture();
                IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
                // Name is the client, then the transaction month as a month abbreviation and
                // two-digit year, then the current timestamp. It is formatted after SetCulture, so
                // the month abbreviation follows the grid's language.
                var fileName = _clientName + "_" + _requestObject.TransactionMonth.Value.ToString("MMMyy") +
                               "_" + DateTime.Now.ToString("dd MMM yyyy_hhmmss");

                // The format argument is null, so the filter label starts with a space. The
                // extension comes from the provider's first supported extension.
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog
                {
                    FileName = fileName,
                    Filter = string.Format("{0} Excel Files|*{1}", null,
                                           formatProvider.SupportedExtensions.First())
                };

                GridViewExportToExcelRequest exportRequest = new GridViewExportToExcelRequest
                {
                    VGrid = vGrid,
                    ClientName = _clientName,
                    TransactionDate = _requestObject.TransactionMonth,
                    StatusId = _requestObject.StatusId
                };
                try
                {
                    // On cancel, the file name is cleared so that the success message and file
                    // opening below are skipped.
                    if (!(dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel))
                    {
                        using (Stream stream = dialog.OpenFile())
                        {
                            Workbook book = GridViewExportToExcelHelper.CreateWorkbook(exportRequest);
                            formatProvider.Export(book, stream);
                        }
                    }
                    else
                    {
                        dialog.FileName = System.String.Empty;
                    }
                }
                finally
                {
                    RestoreCulture();
                }
                // Runs after the culture has been restored. The saved file is opened through the
                // shell with its default handler.
                if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Data exported succesfully.");
                    System.Diagnostics.Process.Start(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Switches the culture only when the grid respects its localization language and the
        /// grid's culture differs by name. The previous culture is saved so that RestoreCulture
        /// undoes exactly this switch.
        /// </summary>
        private void SetCulture()
        {
            VGridView vGrid = GridView != null ? GridView.CastInstanceAs<VGridView>() : null;
            if (vGrid != null && vGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                culture = vGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Does nothing unless SetCulture changed the culture. It clears the saved value, so a
        /// second call does nothing.
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        #endregion Private methods

        #region Public methods

        /// <summary>
        /// Called after every filtering so that the export command's enabled state follows Items.
        /// </summary>
        public void RaiseCommandChanges()
        {
            ExportToExcelCommand?.RaiseCanExecuteChanged();
        }

        #endregion Public methods

        #region IDispose method
        /// <summary>
        /// Releases everything Refresh rebuilds: the columns, the filter and its handler, the grid
        /// provider, both row lists with each row's Cleanup, and Items. It runs at the start of
        /// every Refresh, so rows from an earlier load never mix with a new one. RequestObject and
        /// the export command are kept.
        /// </summary>
        public void CleanupLocalLists()
        {
            if (_dynamicColumnList != null)
            {
                _dynamicColumnList.Cleanup();
                _dynamicColumnList.Clear();
                _dynamicColumnList = null;
            }

            // Recreated by the property getter on next use.
            _navigateToCrewContractCommand = null;

            if (IncludeExcludeTypeFilter != null)
            {
                // Unsubscribing before the filter is dropped stops it from calling back into this
                // instance.
                IncludeExcludeTypeFilter.FilterChanged -= OnSelectedFilterChanged;
                IncludeExcludeTypeFilter = null;
            }
            if (GridView != null)
            {
                GridView.Cleanup();
                GridView = null;
            }

            if (_localCrewList != null)
            {
                _localCrewList.ToList().ForEach(x => x.Cleanup());
                _localCrewList.Clear();
                _localCrewList = null;
            }

            if (_crewListForDisplay != null)
            {
                _crewListForDisplay.ToList().ForEach(x => x.Cleanup());
                _crewListForDisplay.Clear();
                _crewListForDisplay = null;
            }

            if (_cultureToRestore != null)
            {
                // Dropping the saved culture abandons any pending restore.
                _cultureToRestore = null;
            }

            Clear();
        }

        /// <summary>
        /// Final teardown. On top of the local lists, it drops the request and both commands before
        /// the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupLocalLists();
            _requestObject = null;
            _navigateToCrewContractCommand = null;
            _exportToExcelCommand = null;

            base.Cleanup();
        }

        #endregion IDispose method
    }

}
