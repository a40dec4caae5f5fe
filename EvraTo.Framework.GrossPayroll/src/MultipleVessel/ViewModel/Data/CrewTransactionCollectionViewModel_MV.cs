/*
 * Holds the crew rows of a multi-vessel gross payroll grid. RefreshAsync fetches crew earning and
 * deduction summaries, builds one amount cell per dynamic column for each crew member, works out
 * balances and keeps the full result in _localCrewList. The collection itself only shows a
 * filtered subset of that list, rebuilt by OnSelectedFilterChanged or
 * OnSelectedFilterValidationChanged whenever the include/exclude filter raises an event; footer
 * totals and the export command state are then recomputed. Dynamic columns are requested from the
 * server once by GenerateColumns and reused on later loads, so GetAmount and the balance
 * arithmetic depend on the literal HeaderId values created there. ExportToExcel writes the visible
 * grid to an xlsx file with Telerik spreadsheet processing, switching the thread culture to the
 * grid language while it runs.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Converters;
using EvraTo.Framework.Resource.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    /// <summary>
    /// The items in this collection are the same CrewTransactionContracViewModel instances held in
    /// _localCrewList, so changing a visible row also changes the cached row, and the reverse.
    /// </summary>
    public class CrewTransactionCollectionViewModel_MV : SpecialisedObservableCollection<CrewTransactionContracViewModel>
    {
    #region Fields

        /// <summary>
        /// Invoked at the end of every RefreshAsync, including runs where nothing was loaded or the
        /// request was cancelled.
        /// </summary>
        Action _onRefreshCompleted;
        /// <summary>
        /// Full crew list from the last load. The visible collection is rebuilt from it on every
        /// filter change, so rows that are hidden by the filter are kept here and not lost.
        /// </summary>
        List<CrewTransactionContracViewModel> _localCrewList;
        /// <summary>
        /// Used as the prefix of the export file name and written into the "Client Name" cell of
        /// the exported sheet.
        /// </summary>
        string _clientName;
        bool _hasCrewListAccess;
        PayrollIncludeExludeFilter _includeExcludeTypeFilter;
        /// <summary>
        /// Set to true after the first load that returns rows. No code here sets it back to false.
        /// </summary>
        bool _isColumnLoaded;
        /// <summary>
        /// Read only by GetSumFooterValue. CleanupLocalLists sets it to null.
        /// </summary>
        List<List<DeductionGenericColumn>> _dataList;
        /// <summary>
        /// Raw column headers from the server, grouped by GroupName. GetAmount returns null for
        /// every cell until this list is loaded.
        /// </summary>
        List<PayrollColumnHeader> _columns;
        /// <summary>
        /// Column definitions for the grid. Each crew row gets its own copy of these with its own
        /// amounts.
        /// </summary>
        SpecialisedObservableCollection<DeductionGenericColumn> _dynamicColumnList;
        /// <summary>
        /// PpcIds on this request decides how RefreshAsync merges results: when it is null the
        /// whole list is replaced, otherwise only the matching crew are updated.
        /// </summary>
        PayrollSummaryRequest_MV _requestObject;
        string _vesselName;
        string _periodDate;
        /// <summary>
        /// Chooses which service call RefreshAsync uses, and is sent as IsOpenPayRollStatus when
        /// the column headers are requested.
        /// </summary>
        bool _isForOpenPayroll;
        /// <summary>
        /// Lets this view model reach the grid control so it can be exported. The provider raises a
        /// GridView change notification whenever its instance changes.
        /// </summary>
        IControlInstanceProvider _gridView;
        /// <summary>
        /// Holds the thread culture that SetCulture replaced, so RestoreCulture can put it back. It
        /// is null when no switch happened.
        /// </summary>
        CultureInfo _cultureToRestore;
        /// <summary>
        /// Row count shown to the view. It is updated by OnSelectedFilterChanged.
        /// </summary>
        int _listItemCount;
        RelayCommand<CrewTransactionContracViewModel> _navigateToCrewContractCommand;
        RelayCommand _exportToExcelCommand;
        /// <summary>
        /// Sent as IsVesselOnboard when GenerateColumns requests the column headers.
        /// </summary>
        public bool _isVesselOnboard { get; set; }
        /// <summary>
        /// Appended in brackets to every group caption built by GenerateColumns. For example, "USD"
        /// gives "DEDUCTIONS (USD)".
        /// </summary>
        public string _vesselCurrency { get; set; }
        /// <summary>
        /// Copied from the request's FromDate once, at construction. If RequestObject is replaced
        /// later, this value does not follow it.
        /// </summary>
        public DateTime? _payStartDate { get; set; }
        #endregion
        #region Properties

        /// <summary>
        /// Copied onto each crew row only when a filter rebuilds the visible list. A change here
        /// reaches rows already on screen only after the next filter change or refresh.
        /// </summary>
        public bool HasCrewListAccess
        {
            get
            {
                return _hasCrewListAccess;
            }
            set
            {
                Set(() => HasCrewListAccess, ref _hasCrewListAccess, value);
            }
        }



        /// <summary>
        /// The filter whose FilterChanged and FilterValidationChanged events drive what the
        /// collection shows. It is replaced and resubscribed if CleanupLocalLists has set it to
        /// null.
        /// </summary>
        public PayrollIncludeExludeFilter IncludeExcludeTypeFilter
        {
            get
            {
                return _includeExcludeTypeFilter;
            }
            set
            {
                Set(() => IncludeExcludeTypeFilter, ref _includeExcludeTypeFilter, value);
            }
        }

        public bool IsColumnLoaded
        {
            get
            {
                return _isColumnLoaded;
            }
            set
            {
                Set(() => IsColumnLoaded, ref _isColumnLoaded, value);
            }
        }

        /// <summary>
        /// Replaced with a new empty collection at the start of GenerateColumns. RefreshAsync
        /// regenerates the columns only while this is null or empty.
        /// </summary>
        public SpecialisedObservableCollection<DeductionGenericColumn> DynamicColumnList
        {
            get
            {
                return _dynamicColumnList;
            }
            set
            {
                Set(() => DynamicColumnList, ref _dynamicColumnList, value);
            }
        }

        /// <summary>
        /// Holds the vessels, pay period, status and optional PpcIds that every load, column
        /// request, navigation and export reads.
        /// </summary>
        public PayrollSummaryRequest_MV RequestObject
        {
            get
            {
                return _requestObject;
            }
            set
            {
                Set(() => RequestObject, ref _requestObject, value);
            }
        }

        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public string PeriodDate
        {
            get
            {
                return _periodDate;
            }
            set
            {
                Set(() => PeriodDate, ref _periodDate, value);
            }
        }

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

        /// <summary>
        /// Set from ItemsCount after OnSelectedFilterChanged repopulates the list.
        /// </summary>
        public int ListItemCount
        {
            get
            {
                return _listItemCount;
            }
            set
            {
                Set(() => ListItemCount, ref _listItemCount, value);
            }
        }
        /// <summary>
        /// Created lazily on first access and then reused. Cleanup drops it, so the next access
        /// creates a fresh command.
        /// </summary>
        public RelayCommand<CrewTransactionContracViewModel> NavigateToCrewContractCommand
        {
            get
            {
                return _navigateToCrewContractCommand ?? (_navigateToCrewContractCommand = new RelayCommand<CrewTransactionContracViewModel>(NavigateToCrewContract));
            }
        }

        /// <summary>
        /// CanExportToExcel decides whether this command is enabled. RaiCommandChanged asks the
        /// view to check it again.
        /// </summary>
        public RelayCommand ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel));
            }
        }
        #endregion

        #region Constructor/s

        /// <summary>
        /// These overloads set up only the grid provider and the filter. No request is stored, so
        /// RefreshAsync loads nothing until RequestObject is assigned.
        /// </summary>
        public CrewTransactionCollectionViewModel_MV(INavigationContext navigationContext)
        {
            OnInitialise();
        }

        public CrewTransactionCollectionViewModel_MV(INavigationContext navigationContext, CrewTransactionContracViewModel entity)
        {
            OnInitialise();
        }

        /// <summary>
        /// OnInitialise runs last. The request and flags are already in place before the filter is
        /// created, although nothing is loaded until Refresh is called.
        /// </summary>
        public CrewTransactionCollectionViewModel_MV(INavigationContext navigationContext, PayrollSummaryRequest_MV request, bool isForOpenPayroll, string vesselCurrency, bool isVesselOnboard, Action onRefreshCompleted, string clietName) : base(navigationContext)
        {
            RequestObject = request;
            _isForOpenPayroll = isForOpenPayroll;
            _vesselCurrency = vesselCurrency;
            // Takes the request's start date, or null when no request is given. GenerateColumns
            // and navigation use it as the pay start date.
            _payStartDate = request?.FromDate;
            _isVesselOnboard = isVesselOnboard;
            _onRefreshCompleted = onRefreshCompleted;
            _clientName = clietName;
            OnInitialise();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Loads crew summaries for RequestObject and rebuilds the cached rows, their per-column
        /// amounts and their balances, then shows the Active in Payroll view. Cancellation is
        /// swallowed, which leaves the responses null, so a cancelled load only resets the filter
        /// and the visible list. Any other service exception passes through after the busy state
        /// has been released.
        /// </summary>
        private async Task RefreshAsync(CancellationToken token)
        {
            // The filter is null only after CleanupLocalLists. In that case it is recreated and
            // its events are hooked up again before use.
            if (IncludeExcludeTypeFilter == null)
            {
                IncludeExcludeTypeFilter = new PayrollIncludeExludeFilter();
                IncludeExcludeTypeFilter.FilterChanged += OnSelectedFilterChanged;
                IncludeExcludeTypeFilter.FilterValidationChanged += OnSelectedFilterValidationChanged;
            }
            // Reset Filters to default
            IncludeExcludeTypeFilter.ResetFilter();

            List<CrewEarningDeductionSummaryResponse> crewEarningDeductionSummaryResponses = null;

            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is released
            // even if the service call throws.
            AddIsBusy();
            try
            {
                if (RequestObject != null)
                {
                    // Open payroll and awaiting-review loads call different endpoints with the
                    // same request. Both return the same response type.
                    if (_isForOpenPayroll)
                    {
                        crewEarningDeductionSummaryResponses = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOpenPayrollCrewEarningDeductionSummary_MV(RequestObject, token);
                    }
                    else
                    {
                        crewEarningDeductionSummaryResponses = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAwaitingForReviewList_MV(RequestObject, token);
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty response skips all row work. The cached list from the previous load
            // is kept and shown again by the filter call below.
            if (crewEarningDeductionSummaryResponses != null && crewEarningDeductionSummaryResponses.Any())
            {
                // Stamps the request's pay period id onto every response, so each row carries it
                // into its cells as PayPeriodId.
                crewEarningDeductionSummaryResponses.ForEach(x => x.PayId = RequestObject.PayId);
                if (_localCrewList == null)
                {
                    _localCrewList = new List<CrewTransactionContracViewModel>();
                }
                // With PpcIds set, this is a partial update. Only crew already cached with a
                // matching PPCId get their amounts, flags and details refreshed. Responses for
                // unknown PPCIds are ignored, and no rows are added or removed.
                if (RequestObject != null && RequestObject.PpcIds != null)
                {
                    foreach (CrewEarningDeductionSummaryResponse item in crewEarningDeductionSummaryResponses)
                    {
                        if (_localCrewList.Any(x => x.PPCId == item.PPCId))
                        {
                            var selectedCrew = _localCrewList.FirstOrDefault(x => x.PPCId == item.PPCId);
                            selectedCrew.RolloverBalance = item.RolloverBalance;
                            selectedCrew.AccumulatedAmount = item.AccumulatedAmount;
                            selectedCrew.ObDays = item.ObDays;
                            selectedCrew.OTHours = item.OTHours;
                            selectedCrew.IsExcluded = item.IsExcluded;
                            selectedCrew.IsLeaver = item.IsLeaver;
                            selectedCrew.SetShowLeaverIcon();
                            selectedCrew.Entity.CrewTransactionDetails = item.CrewTransactionDetails;
                            // ClearIsDirty runs after the new values are written, so a row that
                            // was just refreshed does not count as edited.
                            selectedCrew.ClearIsDirty();
                        }
                    }
                }
                else
                {
                    // A full load replaces every cached row with a new view model. Previously
                    // cached instances are dropped from the list without Cleanup being called on
                    // them.
                    _localCrewList.Clear();

                    _localCrewList.AddRange(crewEarningDeductionSummaryResponses.Select(x => new CrewTransactionContracViewModel(x, NavigationContext)
                    {
                        ClientId = RequestObject?.ClientId,
                        PayPeriodStartDate = RequestObject?.FromDate
                    }));
                }

                // Columns are fetched only on the first load, or after a failed or cancelled
                // column fetch has left DynamicColumnList empty. Later loads reuse the same column
                // set.
                if (RequestObject != null && RequestObject.VesselIds != null && (DynamicColumnList == null || !DynamicColumnList.Any()))
                {
                    await GenerateColumns();
                }

                var totalHeadersId = new List<string>() { "Total Balance".ToUpper(), "Total".ToUpper(), "Total Expenses".ToUpper(), "Total".ToUpper() };
                _localCrewList.ToList().ForEach(x =>
                {
                    // Each crew gets its own copy of every dynamic column, with Amount from
                    // GetAmount and Identifier set to the crew id. Comments takes the first detail
                    // with the same HeaderId that has a comment that is not blank.
                    x.Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(DynamicColumnList.Select(z => new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = z.HeaderId,
                        Identifier = x.CrewId,
                        HeaderGroupName = z.HeaderGroupName,
                        HeaderGroupText = !string.IsNullOrWhiteSpace(z.HeaderGroupText) ? z.HeaderGroupText.ToUpper() : null,
                        Header = z.Header,
                        ContentTemplate = z.ContentTemplate,
                        FooterStyle = z.FooterStyle,
                        Amount = GetAmount(z, x),
                        PpcId = x.PPCId,
                        PayPeriodId = x.PayId,
                        Comments = x.Entity.CrewTransactionDetails != null && x.Entity.CrewTransactionDetails.Any(y => z.HeaderId == y.HeaderId && !string.IsNullOrWhiteSpace(y.Comments)) ? x.Entity.CrewTransactionDetails.FirstOrDefault(y => z.HeaderId == y.HeaderId && !string.IsNullOrWhiteSpace(y.Comments)).Comments : null,
                    }).ToList());


                    // Replaces a null estimate with 0, so later calculations and bindings see a
                    // number.
                    x.EstContractualEarnings = x.EstContractualEarnings.GetValueOrDefault();
                    // Balance is the estimate plus the absolute Total Earnings and Total Expenses,
                    // minus the absolute Total Deduction, each found case-insensitively. Using
                    // absolute values means the sign stored for a total does not matter. Example:
                    // estimate 1000, earnings 200, expenses 50, deductions -300 gives 1000 + 200 +
                    // 50 - 300 = 950. A missing total column counts as 0.
                    x.Balance = x.EstContractualEarnings.GetValueOrDefault() +
                                (x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Earnings", System.StringComparison.OrdinalIgnoreCase)) != null ? Math.Abs(x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Earnings", System.StringComparison.OrdinalIgnoreCase)).Amount.GetValueOrDefault()) : 0) +
                                (x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Expenses", System.StringComparison.OrdinalIgnoreCase)) != null ? Math.Abs(x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Expenses", System.StringComparison.OrdinalIgnoreCase)).Amount.GetValueOrDefault()) : 0) -
                                (x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Deduction", System.StringComparison.OrdinalIgnoreCase)) != null ? Math.Abs(x.Columns.FirstOrDefault(y => y.HeaderId.Equals("Total Deduction", System.StringComparison.OrdinalIgnoreCase)).Amount.GetValueOrDefault()) : 0);
                    // Accumulated pay is added only for leavers. Example: rollover 100, balance
                    // 950, leaver with 400 accumulated gives 1450. A row that is not a leaver
                    // would give 1050.
                    x.FinalBalance = (x.RolloverBalance.GetValueOrDefault() + x.Balance.GetValueOrDefault() + (x.IsLeaver.GetValueOrDefault() ? x.AccumulatedAmount : 0));
                });

                _localCrewList.ToList().ForEach(x =>
                {
                    // Runs after the balances are computed, once every row has its final values.
                    x.SetOverDue(RequestObject.FromDate, RequestObject.ToDate);
                    x.SetShowLeaverIcon();
                    x.SetStartMarkDirty();
                });

                // Footers are computed here from whatever is visible at this point, and computed
                // again when the filter call below rebuilds the list.
                CalculateFooterTotals();
                IsColumnLoaded = true;
            }
            // Always switches to the Active in Payroll view, even when nothing was loaded, so the
            // visible list matches the current cache.
            OnSelectedFilterChanged(PayrollIncludeExcludeType.ActiveInPayroll);
            if (_onRefreshCompleted != null)
            {
                _onRefreshCompleted.Invoke();
            }
            // Asks the view to check again whether export is possible now that the visible rows
            // have changed.
            RaiCommandChanged();
        }

        /// <summary>
        /// Sums each dynamic column over the rows currently visible, not the whole cache, and
        /// stores the sum formatted to 2 decimals as FooterValue. Null amounts count as 0. Example:
        /// two visible rows with 10.5 and null give a footer for 10.5.
        /// </summary>
        private void CalculateFooterTotals()
        {
            if (DynamicColumnList != null)
            {
                foreach (var column in DynamicColumnList)
                {
                    decimal footerTotal = 0;

                    // The three group totals all have the header "TOTAL", so they are matched by
                    // HeaderId to keep them apart. Every other column is matched by header text,
                    // and each row adds the first of its columns that has that text.
                    if (column.Header.ToUpper() != "TOTAL")
                    {
                        Items.ToList().ForEach(x =>
                        {
                            footerTotal += x.Columns.Any(y => y.Header == column.Header) ? x.Columns.FirstOrDefault(y => y.Header == column.Header).Amount.GetValueOrDefault() : 0;
                        });
                    }
                    else
                    {
                        Items.ToList().ForEach(x =>
                        {
                            footerTotal += x.Columns.Any(y => y.HeaderId == column.HeaderId) ? x.Columns.FirstOrDefault(y => y.HeaderId == column.HeaderId).Amount.GetValueOrDefault() : 0;
                        });
                    }

                    column.FooterValue = Convert.ToString(new CurrencyFormatConverter().Convert(footerTotal, null, 2, null));
                }

            }
        }

        /// <summary>
        /// Full reload. PpcIds is cleared first so RefreshAsync replaces the whole cache. The
        /// returned task is not awaited, so this method returns before data arrives; the refresh
        /// callback signals when it is done.
        /// </summary>
        public void Refresh()
        {
            if (RequestObject != null)
            {
                RequestObject.PpcIds = null;
            }
            RefreshAsync(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Partial reload limited to the given PPC ids. It does nothing when there is no request.
        /// As with Refresh, the task is not awaited.
        /// </summary>
        public void Refresh(List<string> ppcIds)
        {
            if (RequestObject != null)
            {
                RequestObject.PpcIds = ppcIds;
                RefreshAsync(GetCurrentCancellationToken());
            }
        }

        void OnInitialise()
        {
            // The callback raises a GridView change notification, so bindings follow whenever the
            // provider swaps the control instance.
            GridView = ControlInstanceProvider.GetNewProvider(() => RaisePropertyChanged(() => GridView));
            IncludeExcludeTypeFilter = new PayrollIncludeExludeFilter();
            IncludeExcludeTypeFilter.FilterChanged += OnSelectedFilterChanged;
            IncludeExcludeTypeFilter.FilterValidationChanged += OnSelectedFilterValidationChanged;
        }

        /// <summary>
        /// Rebuilds the visible list from the cache for the chosen filter type. The collection is
        /// cleared before the null check, so without a cache or a filter the view ends up empty and
        /// the footers are not recalculated. Serial numbers restart at 1 in cache order for each
        /// view.
        /// </summary>
        void OnSelectedFilterChanged(PayrollIncludeExcludeType filterType)
        {
            Clear();
            if (_localCrewList != null && IncludeExcludeTypeFilter != null)
            {
                // Active in Payroll shows crew that are not excluded. The sub-filter flags are
                // checked in the order All, AwaitingValidation, Validated, and the first true flag
                // wins. If none is set, nothing is added.
                if (filterType == PayrollIncludeExcludeType.ActiveInPayroll)
                {
                    if (_localCrewList.Any(x => !x.IsExcluded))
                    {
                        var srNo = 1;
                        if (IncludeExcludeTypeFilter.All)
                        {
                            _localCrewList.Where(x => !x.IsExcluded).ToList().ForEach(item =>
                            {
                                item.SerialNumber = srNo++;
                                item.HasCrewListAccess = HasCrewListAccess;
                            });
                            AddRange(_localCrewList.Where(x => !x.IsExcluded));
                        }
                        else if (IncludeExcludeTypeFilter.AwaitingValidation)
                        {
                            _localCrewList.Where(x => !x.IsExcluded && !x.IsApproved).ToList().ForEach(item =>
                            {
                                item.SerialNumber = srNo++;
                                item.HasCrewListAccess = HasCrewListAccess;
                            });
                            AddRange(_localCrewList.Where(x => !x.IsExcluded && !x.IsApproved));
                        }
                        else if (IncludeExcludeTypeFilter.Validated)
                        {
                            _localCrewList.Where(x => !x.IsExcluded && x.IsApproved).ToList().ForEach(item =>
                            {
                                item.SerialNumber = srNo++;
                                item.HasCrewListAccess = HasCrewListAccess;
                            });
                            AddRange(_localCrewList.Where(x => !x.IsExcluded && x.IsApproved));
                        }

                    }
                }
                else if (filterType == PayrollIncludeExcludeType.CrewOnboard)
                {
                    if (_localCrewList.Any())
                    {
                        var srNo = 1;
                        _localCrewList.ForEach(item =>
                        {
                            item.SerialNumber = srNo++;
                            item.HasCrewListAccess = HasCrewListAccess;
                        });
                        AddRange(_localCrewList);
                    }
                }
                else if (filterType == PayrollIncludeExcludeType.Excluded)
                {
                    if (_localCrewList.Any(x => x.IsExcluded))
                    {
                        var srNo = 1;
                        if (IncludeExcludeTypeFilter.All)
                        {
                            _localCrewList.Where(x => x.IsExcluded).ToList().ForEach(item =>
                            {
                                item.SerialNumber = srNo++;
                                item.HasCrewListAccess = HasCrewListAccess;
                            });
                            AddRange(_localCrewList.Where(x => x.IsExcluded));
                        }
                        else if (IncludeExcludeTypeFilter.AwaitingValidation)
                        {
                            _localCrewList.Where(x => x.IsExcluded && !x.IsApproved).ToList().ForEach(item =>
                            {
                                item.SerialNumber = srNo++;
                                item.HasCrewListAccess = HasCrewListAccess;
                            });
                            AddRange(_localCrewList.Where(x => x.IsExcluded && !x.IsApproved));
                        }
                        else if (IncludeExcludeTypeFilter.Validated)
                        {
                            _localCrewList.Where(x => x.IsExcluded && x.IsApproved).ToList().ForEach(item =>
                            {
                                item.SerialNumber = srNo++;
                                item.HasCrewListAccess = HasCrewListAccess;
                            });
                            AddRange(_localCrewList.Where(x => x.IsExcluded && x.IsApproved));
                        }

                    }
                }
                CalculateFooterTotals();
                // Selects the first visible row, or null when the view is empty.
                SelectedItem = this.FirstOrDefault();
                ListItemCount = ItemsCount;

                RaiCommandChanged();
            }
        }
        /// <summary>
        /// Same selection rules as OnSelectedFilterChanged, but the validation choice comes as an
        /// argument instead of the filter's flags. Only Active in Payroll and Excluded are handled;
        /// any other filter type leaves the view empty after Clear. This path does not check the
        /// filter for null and leaves ListItemCount unchanged.
        /// </summary>
        void OnSelectedFilterValidationChanged(PayrollIncludeExcludeType filterType, PayrollValidationType validationFilterType)
        {
            Clear();
            if (_localCrewList != null)
            {
                switch (filterType)
                {
                    case PayrollIncludeExcludeType.ActiveInPayroll:
                        if (_localCrewList.Any(x => !x.IsExcluded))
                        {
                            var srNo = 1;
                            switch (validationFilterType)
                            {
                                case PayrollValidationType.All:
                                    _localCrewList.Where(x => !x.IsExcluded).ToList().ForEach(item =>
                                    {
                                        item.SerialNumber = srNo++;
                                        item.HasCrewListAccess = HasCrewListAccess;
                                    });
                                    AddRange(_localCrewList.Where(x => !x.IsExcluded));
                                    break;
                                case PayrollValidationType.AwaitingValidation:
                                    _localCrewList.Where(x => !x.IsExcluded && !x.IsApproved).ToList().ForEach(item =>
                                    {
                                        item.SerialNumber = srNo++;
                                        item.HasCrewListAccess = HasCrewListAccess;
                                    });
                                    AddRange(_localCrewList.Where(x => !x.IsExcluded && !x.IsApproved));
                                    break;
                                case PayrollValidationType.Validated:
                                    _localCrewList.Where(x => !x.IsExcluded && x.IsApproved).ToList().ForEach(item =>
                                    {
                                        item.SerialNumber = srNo++;
                                        item.HasCrewListAccess = HasCrewListAccess;
                                    });
                                    AddRange(_localCrewList.Where(x => !x.IsExcluded && x.IsApproved));
                                    break;
                            }
                        }
                        break;
                    case PayrollIncludeExcludeType.Excluded:
                        if (_localCrewList.Any(x => x.IsExcluded))
                        {
                            var srNo = 1;
                            switch (validationFilterType)
                            {
                                case PayrollValidationType.All:
                                    _localCrewList.Where(x => x.IsExcluded).ToList().ForEach(item =>
                                    {
                                        item.SerialNumber = srNo++;
                                        item.HasCrewListAccess = HasCrewListAccess;
                                    });
                                    AddRange(_localCrewList.Where(x => x.IsExcluded));
                                    break;
                                case PayrollValidationType.AwaitingValidation:
                                    _localCrewList.Where(x => x.IsExcluded && !x.IsApproved).ToList().ForEach(item =>
                                    {
                                        item.SerialNumber = srNo++;
                                        item.HasCrewListAccess = HasCrewListAccess;
                                    });
                                    AddRange(_localCrewList.Where(x => x.IsExcluded && !x.IsApproved));
                                    break;
                                case PayrollValidationType.Validated:
                                    _localCrewList.Where(x => x.IsExcluded && x.IsApproved).ToList().ForEach(item =>
                                    {
                                        item.SerialNumber = srNo++;
                                        item.HasCrewListAccess = HasCrewListAccess;
                                    });
                                    AddRange(_localCrewList.Where(x => x.IsExcluded && x.IsApproved));
                                    break;
                            }
                        }
                        break;
                }

                CalculateFooterTotals();
                SelectedItem = this.FirstOrDefault();
                RaiCommandChanged();
            }
        }

        /// <summary>
        /// Works out the amount for one crew cell. The three group totals sum the crew's details
        /// whose HeaderId belongs to a server column of that group. Total Balance adds the three
        /// group sums as stored. Example: earning details 200 and 50, an expense of 30 and a
        /// deduction of -100 give a balance of 180. Any other column sums the details with its own
        /// HeaderId.
        /// </summary>
        decimal? GetAmount(DeductionGenericColumn header, CrewTransactionContracViewModel item)
        {
            // Returns null, which the grid treats as an empty cell, whenever the header, the crew
            // entity, its details or the server columns are missing.
            if (header != null && !string.IsNullOrWhiteSpace(header.HeaderId) && item != null && item.Entity != null && item.Entity.CrewTransactionDetails != null && _columns != null)
            {
                if (header.HeaderId == "Total Earnings")
                {
                    // The server column whose HeaderId equals the total's own id is left out of
                    // the group list, so a total is never counted inside itself. A group with no
                    // matching details sums to 0, not null.
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Earnings" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount);
                }
                else if (header.HeaderId == "Total Expenses")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Expenses" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount);
                }
                else if (header.HeaderId == "Total Deduction")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Deductions" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount);
                }
                else if (header.HeaderId == "Total Balance")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Earnings" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount)
                         + item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Expenses" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount)
                         + item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Deductions" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount);
                }
                else
                {
                    // A column with no detail for this crew returns null rather than 0. This keeps
                    // "no entry" apart from a real zero amount.
                    return item.Entity.CrewTransactionDetails.Any(y => y.HeaderId == header.HeaderId) ? item.Entity.CrewTransactionDetails.Where(y => y.HeaderId == header.HeaderId).Sum(z => z.Amount) : null;
                }
            }
            return null;
        }

        /// <summary>
        /// Applies exactly the same rules as GetAmount, but reads the transaction details of an
        /// ExtraCrewTransactionSummaryResponseViewModelWrapper.
        /// </summary>
        decimal? GetExtraCrewAmount(DeductionGenericColumn header, ExtraCrewTransactionSummaryResponseViewModelWrapper item)
        {
            if (header != null && !string.IsNullOrWhiteSpace(header.HeaderId) && item != null && item.Entity != null && item.Entity.CrewTransactionDetails != null && _columns != null)
            {
                if (header.HeaderId == "Total Earnings")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Earnings" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount);
                }
                else if (header.HeaderId == "Total Expenses")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Expenses" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount);
                }
                else if (header.HeaderId == "Total Deduction")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Deductions" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount);
                }
                else if (header.HeaderId == "Total Balance")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Earnings" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount)
                         + item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Expenses" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount)
                         + item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Deductions" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount);
                }
                else
                {
                    return item.Entity.CrewTransactionDetails.Any(y => y.HeaderId == header.HeaderId) ? item.Entity.CrewTransactionDetails.Where(y => y.HeaderId == header.HeaderId).Sum(z => z.Amount) : null;
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the earnings and contributions dialog for one crew member. It does nothing without
        /// a crew, a request or vessel ids. Only the first vessel id is passed. The string keys are
        /// how the dialog finds each value, so renaming one changes what it receives.
        /// </summary>
        void NavigateToCrewContract(CrewTransactionContracViewModel selectedCrew)
        {
            if (selectedCrew != null && RequestObject != null && RequestObject.VesselIds != null)
            {
                var nextPageParam = new Dictionary<string, object>()
                {
                    {"VesselId",  RequestObject.VesselIds.FirstOrDefault()},
                    {"PayRollPeriodDate",  PeriodDate},
                    {"VesselName",  VesselName },
                    {"PayRollPeriodStartDate",  _payStartDate }
                };
                nextPageParam.Add("CrewDetail", selectedCrew.Entity);
                VMService.ModuleNavigationService.GrossPayroll.NavigateToEarningsAndContributionsDialogView(NavigationContext, nextPageParam);
            }
        }
        /// <summary>
        /// Requests the column headers for the first vessel and builds the grid columns. The order
        /// is Earnings, then Deductions, then Expenses, and each group that has columns is followed
        /// by its own TOTAL column. Groups that are absent produce neither columns nor a total.
        /// </summary>
        async Task GenerateColumns()
        {
            // Resetting to an empty collection before the call means a cancelled or failed fetch
            // leaves the list empty, so the next RefreshAsync tries again. A cancelled fetch keeps
            // the previous _columns value.
            DynamicColumnList = new SpecialisedObservableCollection<DeductionGenericColumn>();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                _columns = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollColumnHeaders(new PayrollColumnHeaderRequest
                {
                    VesselId = RequestObject.VesselIds.FirstOrDefault(),
                    PayId = RequestObject.PayId,
                    IsOpenPayRollStatus = _isForOpenPayroll,
                    PayDate = _payStartDate,
                    IsVesselOnboard = _isVesselOnboard
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Group names are matched exactly, by case. The "Total Earnings", "Total Deduction"
            // and "Total Expenses" HeaderIds created below are the keys GetAmount and the balance
            // formula look up, so they must stay the same in all three places.
            if (_columns != null && _columns.Any(x => x.GroupName == "Earnings"))
            {
                foreach (var column in _columns.Where(x => x.GroupName == "Earnings"))
                {
                    // Earnings columns always use the caption "ADDITIONAL EARNINGS" with the
                    // currency, whatever the server group name is. For example, "EUR" gives
                    // "ADDITIONAL EARNINGS (EUR)".
                    DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = column.HeaderId,
                        HeaderGroupName = "ADDITIONAL EARNINGS".ToUpper()+ " ("+_vesselCurrency+")",
                        HeaderGroupText = "ADDITIONAL EARNINGS".ToUpper() + " (" + _vesselCurrency + ")",
                        Header = column.HeaderName.ToUpper(),
                        ContentTemplate = "AmountCellTemplate",
                        HeaderStyle = "DynamicColumnHeaderStyle",
                        FooterStyle = "GridViewDataColumnFooterStyle",
                        CellStyle = "GridViewCellZeroPaddingStylePayRoll",
                        MaxWidth = 100,
                        MinWidth = 90
                    });
                }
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
                    MaxWidth = 100,
                    MinWidth = 90
                });
            }
            if (_columns != null && _columns.Any(x => x.GroupName == "Deductions"))
            {
                foreach (var column in _columns.Where(x => x.GroupName == "Deductions"))
                {
                    // Deduction columns build their caption from the server GroupName, so it reads
                    // "DEDUCTIONS (currency)" for the group matched above.
                    DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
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
                        MaxWidth = 100,
                        MinWidth = 90
                    });
                }
                DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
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
                    MaxWidth = 100,
                    MinWidth = 90
                });
            }
            if (_columns != null && _columns.Any(x => x.GroupName == "Expenses"))
            {
                foreach (var column in _columns.Where(x => x.GroupName == "Expenses"))
                {
                    DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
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
                        MaxWidth = 100,
                        MinWidth = 90
                    });
                }
                DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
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
                    MaxWidth = 100,
                    MinWidth = 90,
                });
            }
        }

        /// <summary>
        /// Sums the Amount at the given column position across every row of _dataList and returns
        /// it as a plain unformatted string.
        /// </summary>
        string GetSumFooterValue(int columnIndex)
        {
            return Convert.ToString(_dataList.Sum(x => x[columnIndex].Amount));
        }


        /// <summary>
        /// Called after every change to the visible rows, so the export button follows
        /// CanExportToExcel.
        /// </summary>
        public void RaiCommandChanged()
        {
            if (ExportToExcelCommand != null)
                ExportToExcelCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Export depends on the visible, filtered rows. An empty filter result disables export
        /// even when the cache holds crew.
        /// </summary>
        bool CanExportToExcel()
        {
            return Items != null && Items.Any();
        }
        /// <summary>
        /// Exports only when the grid is a VGridView and a request exists. The culture is switched
        /// before the file name is built, so the month abbreviation from "MMMyy" follows the grid's
        /// language. RestoreCulture runs in finally, even if the export throws.
        /// </summary>
        void ExportToExcel()
        {
            var grid = GridView != null ? GridView.CastInstanceAs<VGridView>() : null;
            if (grid != null && _requestObject != null)
            {
                SetCulture();
                var provider = new XlsxFormatProvider();
                // The time parts are not zero-padded. For example, 14:05:09 makes "{0}{1}{2}" into
                // "1459".
                string workbookName = _clientName + "_" + _requestObject.TransactionMonth.Value.ToString("MMMyy") + "_{0}{1}{2}";
                // export workbook with RadSpreadsheetProcessing
                var saveFileDialog = new System.Windows.Forms.SaveFileDialog()
                {
                    FileName = string.Format(workbookName, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                    Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First())
                };
                try
                {
                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    {
                        // Clearing the name on cancel is what stops the success alert and the file
                        // launch below.
                        saveFileDialog.FileName = string.Empty;
                    }
                    else
                    {
                        // The workbook is built only after a file has been chosen, inside the
                        // stream scope, so cancelling does no spreadsheet work.
                        using (var stream = saveFileDialog.OpenFile())
                        {
                            var workbook = CreateWorkbook(grid);
                            provider.Export(workbook, stream);
                        }
                    }
                }
                finally
                {
                    RestoreCulture();
                }
                if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Data exported succesfully");
                    // Opens the saved file with whatever program the system associates with it.
                    Process.Start(saveFileDialog.FileName);
                }
            }
        }
        /// <summary>
        /// Switches the current thread culture to the grid's language only when the grid respects
        /// localization and the names differ, and remembers the old culture. Both switching and
        /// restoring happen on the same thread within ExportToExcel.
        /// </summary>
        void SetCulture()
        {
            var grid = GridView != null ? GridView.CastInstanceAs<VGridView>() : null;
            if (grid != null && grid.IsLocalizationLanguageRespected)
            {
                CultureInfo ci = null;
                {
                    ci = grid.Language.GetSpecificCulture();
                }
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, ci.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = ci;
                }
            }
        }

        /// <summary>
        /// Does nothing when no switch was recorded. The field is cleared afterwards, so a second
        /// call has no effect.
        /// </summary>
        void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }
        /// <summary>
        /// Lays out the sheet: client, pay period and status in rows 1 to 3, columns 0 and 1, then
        /// a blank row 4, headers from row 5, data, and one footer row. Only visible bound columns
        /// are exported, in display order.
        /// </summary>
        private Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Turning off undo history avoids recording every cell write while the sheet is built.
            workbook.History.IsEnabled = false;

            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().Where(c => c.IsVisible).OrderBy(c => c.DisplayIndex).ToList();

            // The ERR column can have a TextBlock or a string header. The CT column is matched
            // only when its header is a TextBlock.
            var errorColumn = columns.FirstOrDefault(x => (x.Header is TextBlock) ? (x.Header as TextBlock).Text == "ERR" : (x.Header is string) ? x.Header.ToString() == "ERR" : false);
            if (errorColumn != null)
                columns.Remove(errorColumn);

            var crewTypeColumn = columns.FirstOrDefault(x => (x.Header is TextBlock) ? (x.Header as TextBlock).Text == "CT" : false);
            if (crewTypeColumn != null)
                columns.Remove(crewTypeColumn);

            // Widths and formats are set for the remaining columns first. Column 0 is then
            // overridden for the label column, and AddGroupHeaderRow may change group widths
            // again, so this order decides the final widths.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, 0, columns);

            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            worksheet.Cells[1, 0].SetValue("Client Name");
            // 30 points becomes 40 pixels through PointToPixelConverter.
            worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(30), false));
            worksheet.Cells[1, 1].SetValue(_clientName);
            worksheet.Cells[2, 0].SetValue("Pay Period");
            worksheet.Cells[2, 1].SetValue(_requestObject.TransactionMonth.Value.ToString("MMM yy"));
            worksheet.Cells[3, 0].SetValue("Status");
            // Turns StatusId into a PayrollStatus item name through EnumsHelper, parses it into
            // the enum, and writes that value's description.
            worksheet.Cells[3, 1].SetValue(EnumsHelper.GetDescription((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), _requestObject.StatusId))));

            int currentRowIndex = 5;

            // Without column headers, the data starts right at row 5 and no group row is written.
            if (grid.ShowColumnHeaders)
            {
                AddGroupHeaderRow(workbook, worksheet, ref currentRowIndex, 0, GetGroupHeaderDetails(grid, columns));
                AddHeaderRow(workbook, worksheet, ref currentRowIndex, 0, columns);
            }

            AddDataRows(workbook, worksheet, ref currentRowIndex, 0, grid.Items, columns);
            SetFooterRows(workbook, worksheet, ref currentRowIndex, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Converts points to pixels at 96 DPI, where one pixel is 0.75 points. For example, 30
        /// becomes 40.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return point / .75;
        }
        /// <summary>
        /// Writes one header cell per exported column and moves the row index past the header row.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int headerColumnStartIndex, IList<GridViewBoundColumnBase> columns)
        {
            // 30.75 points is 41 pixels.
            worksheet.Rows[startRowIndex].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(30.75), true));

            CellStyle headerStyle;
            // The header style is shared with AddGroupHeaderRow, so it is looked up when it
            // already exists and added only once per workbook.
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                headerStyle = workbook.Styles.Add("GridHeaderRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
            }
            else
            {
                headerStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }

            headerStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                // Header text comes from a TextBlock header, then from the first TextBlock found
                // inside a FrameworkElement header, and otherwise from the header's ToString.
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else if (columns[i].Header is FrameworkElement && (columns[i].Header as FrameworkElement).FindChildByType<TextBlock>() != null)
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue((columns[i].Header as FrameworkElement).FindChildByType<TextBlock>().Text);
                }
                else
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue((columns[i].Header).ToString());
                }
                worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetStyleName("GridHeaderRowStyle");
            }

            startRowIndex++;
        }

        /// <summary>
        /// Writes one merged caption cell per column group above the header row. When there are no
        /// groups, the row index does not move, so the header row takes row 5. Entries are placed
        /// left to right in the order the dictionary yields them, which must match the order
        /// GetGroupHeaderDetails added them in.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(30.75), true));

                Telerik.Windows.Documents.Spreadsheet.Model.CellIndex PointA;
                Telerik.Windows.Documents.Spreadsheet.Model.CellIndex PointB;
                CellStyle headerStyle;
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    headerStyle = workbook.Styles.Add("GridHeaderRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
                }
                else
                {
                    headerStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }
                headerStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerStyle);
                foreach (KeyValuePair<string, Tuple<string, int>> item in groups)
                {
                    // An entry with an empty caption stands for ungrouped columns and gets no merge.
                    if (string.IsNullOrEmpty(item.Value.Item1))
                    {
                        startColumnIndex += item.Value.Item2;
                        continue;
                    }
                    // Gives the first two columns of each group fixed widths of 100 and 80,
                    // replacing any earlier width for them.
                    worksheet.Columns[startColumnIndex].SetWidth(new ColumnWidth(100, true));
                    worksheet.Columns[startColumnIndex + 1].SetWidth(new ColumnWidth(80, true));
                    PointA = new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(startRowIndex, startColumnIndex);
                    // The assignment inside the constructor moves startColumnIndex to the group's
                    // last column, and startColumnIndex++ below moves it to the next group.
                    // Example: three ungrouped columns, then a group spanning 4, merges columns 3
                    // to 6 and leaves the index at 7.
                    PointB = new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(startRowIndex, startColumnIndex = startColumnIndex + (item.Value.Item2 - 1));
                    worksheet.Cells[PointA, PointB].SetValue(item.Value.Item1);
                    worksheet.Cells[PointA, PointB].SetStyleName("GridHeaderRowStyle");
                    // 11 points is about 14.67 pixels.
                    worksheet.Cells[PointA, PointB].SetFontSize(SpreadsheetHelper.PointToPixelConverter(11));
                    worksheet.Cells[PointA, PointB].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);
                    worksheet.Cells[PointA, PointB].Merge();
                    startColumnIndex++;
                }
                startRowIndex++;
            }
        }

        /// <summary>
        /// Writes one sheet row per grid item, starting at startRowIndex. The ref index is not
        /// advanced here, so SetFooterRows places the footer at startRowIndex plus the item count,
        /// directly under the data.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Added without a lookup, so this relies on running once per new workbook.
            CellStyle dataRowStyle = workbook.Styles.Add("GridDataRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
            dataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(dataRowStyle);
            for (int rowIndex = 0; rowIndex < items.Count; rowIndex++)
            {
                worksheet.Rows[startRowIndex + rowIndex].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(20), true));

                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    var dataValue = columns[columnIndex].GetValueForItem(items[rowIndex]);
                    int row = startRowIndex + rowIndex;
                    int column = startColumnIndex + columnIndex;
                    // Date-like strings are checked before numeric strings, so text such as "05
                    // Mar 2024" becomes a real date cell rather than text. Decimals and numeric
                    // strings are rounded to 2 places and formatted "#,##0.00". Anything else is
                    // written as text.
                    if (dataValue != null && !(dataValue is BaseViewModel))
                    {
                        DateTime dateValue;
                        decimal amountValue;
                        if (dataValue is string && DateTime.TryParseExact((string)dataValue, "dd MMM yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue))
                        {
                            DateTime date = dateValue;
                            worksheet.Cells[row, column].SetFormat(new CellValueFormat("dd MMM yyyy"));
                            worksheet.Cells[row, column].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);
                            worksheet.Cells[row, column].SetValue(date);
                        }
                        else if (dataValue is decimal)
                        {
                            double amount = 0;
                            amount = Math.Round(Convert.ToDouble(dataValue.ToString()), 2);
                            worksheet.Cells[row, column].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[row, column].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Right);
                            worksheet.Cells[row, column].SetValue(amount);
                        }
                        else if (dataValue is string && decimal.TryParse((string)dataValue, out amountValue))
                        {
                            double amount = 0;
                            amount = Math.Round(Convert.ToDouble(amountValue.ToString()), 2);
                            worksheet.Cells[row, column].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[row, column].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Right);
                            worksheet.Cells[row, column].SetValue(amount);
                        }
                        else
                        {
                            worksheet.Cells[row, column].SetValue(dataValue.ToString());
                        }
                    }
                    else if (dataValue != null && dataValue is DeductionGenericColumn)
                    {
                        double amount = 0;
                        amount = Math.Round(Convert.ToDouble((dataValue as DeductionGenericColumn).Amount.GetValueOrDefault()), 2);
                        worksheet.Cells[row, column].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[row, column].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Right);
                        worksheet.Cells[row, column].SetValue(amount);
                    }
                    worksheet.Cells[row, column].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Writes one footer row directly below the data rows. Every exported column's cell gets
        /// the footer style, whether or not it has a value.
        /// </summary>
        private void SetFooterRows(Workbook workbook, Worksheet worksheet, ref int startRowIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle dataRowStyle = workbook.Styles.Add("GridNumericFooterStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
            dataRowStyle = SpreadsheetHelper.SetFooterStyle(dataRowStyle);

            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                worksheet.Cells[startRowIndex + items.Count, columnIndex].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
                worksheet.Cells[startRowIndex + items.Count, columnIndex].SetStyleName("GridNumericFooterStyle");
                worksheet.Cells[startRowIndex + items.Count, columnIndex].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Right);
                if (columns[columnIndex] != null && columns[columnIndex].Footer != null)
                {
                    // A numeric string footer becomes a number rounded to 2 places. Any other
                    // string is written as text.
                    if (columns[columnIndex].Footer is string)
                    {
                        decimal footerValue;
                        if (columns[columnIndex].Footer is string && decimal.TryParse((string)columns[columnIndex].Footer, out footerValue))
                        {
                            double amount = 0;
                            amount = Math.Round(Convert.ToDouble(footerValue.ToString()), 2);
                            worksheet.Cells[startRowIndex + items.Count, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[startRowIndex + items.Count, columnIndex].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Right);
                            worksheet.Cells[startRowIndex + items.Count, columnIndex].SetValue(amount);
                        }
                        else
                        {
                            worksheet.Cells[startRowIndex + items.Count, columnIndex].SetValue((columns[columnIndex].Footer).ToString());
                        }

                    }
                    else if ((columns[columnIndex].Footer as System.Windows.Controls.ContentControl).Content as TextBlock != null)
                    {
                        double amount = 0;
                        amount = Math.Round(Convert.ToDouble(((columns[columnIndex].Footer as System.Windows.Controls.ContentControl).Content as TextBlock).Text.ToString()), 2);
                        worksheet.Cells[startRowIndex + items.Count, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[startRowIndex + items.Count, columnIndex].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Right);
                        worksheet.Cells[startRowIndex + items.Count, columnIndex].SetValue(amount);
                    }
                }
            }
        }

        /// <summary>
        /// Maps each column group name that is used to its display header, falling back to the
        /// group name, and to how many exported columns it spans. Columns without a group before a
        /// group get an entry with an empty caption, so the groups stay over their own columns.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(RadGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> headerGroups = new Dictionary<string, Tuple<string, int>>();
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                // Maps each grid column group's Name to its Header, so a caption can be found for
                // each group key below.
                var headerGroupColumns = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);
                // GroupBy keeps the order in which groups first appear among the exported columns.
                // Ungrouped columns are dropped here, and the gap entries put them back.
                var groups = columns.GroupBy(obj => obj.ColumnGroupName).Where((obj) => !string.IsNullOrEmpty(obj.Key));

                if (groups != null && groups.Any())
                {
                    int nextColumnIndex = 0;
                    foreach (var item in groups)
                    {
                        if (item != null)
                        {
                            // Ungrouped columns before this group get an entry with an empty caption.
                            int firstColumnIndex = columns.IndexOf(item.First());
                            if (firstColumnIndex > nextColumnIndex)
                            {
                                // A new Guid keeps each gap entry's key unique. Example: columns
                                // A, B and C are ungrouped and D and E are in group G. G's first
                                // index is 3, so a gap of 3 is added first. Ungrouped columns
                                // after the last group get no entry.
                                headerGroups.Add(Guid.NewGuid().ToString(), new Tuple<string, int>(string.Empty, firstColumnIndex - nextColumnIndex));
                            }

                            // The span is the group's column count, measured from its first
                            // column. This assumes the columns of a group sit side by side.
                            nextColumnIndex = firstColumnIndex + item.Count();
                            // Uses the group's Header text when the grid defines one that is not
                            // null, and otherwise falls back to the group name on the next line.
                            var header = headerGroupColumns.Any(x => x.Key == item.Key) && headerGroupColumns.Where(x => x.Key == item.Key).FirstOrDefault().Value != null ? headerGroupColumns.Where(x => x.Key == item.Key).FirstOrDefault().Value.ToString() : "";
                            header = string.IsNullOrWhiteSpace(header) ? item.Key : header;
                            headerGroups.Add(!string.IsNullOrEmpty(item.Key) ? header : string.Empty, new Tuple<string, int>(!string.IsNullOrEmpty(item.Key) ? header : string.Empty, item.Count()));
                        }
                    }
                }
            }
            Dictionary<string, Tuple<string, int>> groupheaders = headerGroups;
            return groupheaders;
        }
        /// <summary>
        /// Releases the lists, filter subscriptions and grid provider, then drops both commands
        /// before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupLocalLists();
            _navigateToCrewContractCommand = null;
            _exportToExcelCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// After this call the view model has no request, columns, filter or cache. A later
        /// RefreshAsync recreates the filter, but loads nothing until RequestObject is set again.
        /// </summary>
        public void CleanupLocalLists()
        {
            _dataList = null;
            // Cleared through the field, so no DynamicColumnList change notification is raised.
            if (_dynamicColumnList != null)
            {
                _dynamicColumnList.Cleanup();
                _dynamicColumnList.Clear();
                _dynamicColumnList = null;
            }
            _requestObject = null;
            _navigateToCrewContractCommand = null;
            // Unsubscribes both handlers before dropping the filter, so events from it no longer
            // reach this view model.
            if (IncludeExcludeTypeFilter != null)
            {
                IncludeExcludeTypeFilter.FilterChanged -= OnSelectedFilterChanged;
                IncludeExcludeTypeFilter.FilterValidationChanged -= OnSelectedFilterValidationChanged;
                IncludeExcludeTypeFilter = null;
            }

            if (GridView != null)
            {
                GridView.Cleanup();
                GridView = null;
            }

            if (_localCrewList != null)
            {
                // Each cached crew row is cleaned up before the cache is released. Visible rows
                // are the same instances, and Clear below removes them from the collection.
                _localCrewList.ToList().ForEach(x => x.Cleanup());
                _localCrewList.Clear();
                _localCrewList = null;
            }
            if (_onRefreshCompleted != null)
            {
                _onRefreshCompleted = null;
            }
            if (_cultureToRestore != null)
            {
                _cultureToRestore = null;
            }

            this.Clear();
        }
        #endregion

    }
}
