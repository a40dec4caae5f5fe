/*
 * Drives a paged grid of crew payroll summary rows for one vessel and pay period, with
 * include/exclude filtering, optional columns, Excel export and two follow-up lookups. A search
 * message carrying CrewPayrollParameters stores the request and stage flags, then Refresh discards
 * all earlier rows and filter state and restarts paging. Each fetched page is wrapped, tagged as
 * joiner, leaver or extra crew, and appended to a list of every row fetched since the last
 * Refresh. That list is then filtered into the display list that the page result returns.
 * Seniority reasons and a count of pending overtime timesheets are then loaded from other services
 * using the display list, and the export commands re-query whether they can run.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.CrewAttendance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.Entity;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.Helper;
using EvraTo.Framework.Resource.Controls;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// Rows are PayrollCrewSummaryResponseViewModel wrappers. An instance built with the main
    /// constructor stays registered with the messenger until Cleanup unregisters it.
    /// </summary>
    public class CrewOnBoardDetailsViewModel : BaseScrollCollection<PayrollCrewSummaryResponseViewModel>
    {
        #region Variables

        /// <summary>
        /// Vessel of the last search, passed on to crew contract navigation; null until
        /// SearchDetails runs.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Filtered subset of _localCrewList chosen by the include/exclude filter, rebuilt on each
        /// filter change and returned from GetItems as the page result. For the CrewOnboard filter
        /// it is the same list object as _localCrewList.
        /// </summary>
        private List<PayrollCrewSummaryResponseViewModel> _crewListForDisplay;
        /// <summary>
        /// Every row fetched since the last Refresh. Each GetItems call appends its page, and
        /// CleanupLocalLists drops the list so rows from an earlier search never mix with new ones.
        /// </summary>
        private List<PayrollCrewSummaryResponseViewModel> _localCrewList;
        /// <summary>
        /// PpcId of the row that was selected when a search arrived, so the same crew can be
        /// reselected after the reload.
        /// </summary>
        private string _selectedPPCId = null;
        /// <summary>
        /// Thread culture saved by SetCulture and put back by RestoreCulture; non-null only while a
        /// switched culture is in effect.
        /// </summary>
        private CultureInfo _cultureToRestore;
        private string _payId;
        /// <summary>
        /// Pay period label made from the search FromDate in "MMM yy" form, sent as the period name
        /// with the transaction summary export.
        /// </summary>
        private string _transactionMonth;
        /// <summary>
        /// Gate for the seniority lookup in GetPayrollCALNEVIOCrewSeniorityDetails.
        /// </summary>
        private bool _isSeniorityRateEnabled;
        /// <summary>
        /// Payroll status id from the last search; the seniority lookup runs only for
        /// CrewPayment_updated or Completed.
        /// </summary>
        private string _payrollStatus;
        /// <summary>
        /// Pay period start from the last search, passed to crew contract navigation;
        /// default(DateTime) before any search.
        /// </summary>
        private DateTime _fromDate;
        #endregion

        #region Public

        #region Properties
        private PayrollSummaryRequest _request;
        /// <summary>
        /// Filter sent to the paged API. While this is null or has a blank PayId, GetItems calls
        /// nothing and returns an empty page.
        /// </summary>
        public PayrollSummaryRequest Request
        {
            get { return _request; }
            set
            {
                Set(() => this.Request, ref _request, value);
            }
        }


        private PayrollIncludeExludeFilter _includeExcludeTypeFilter;
        /// <summary>
        /// Include/exclude selector whose FilterChanged event re-filters the fetched rows through
        /// OnSelectedFilterChanged. It is rebuilt on every Refresh because CleanupLocalLists sets
        /// it to null.
        /// </summary>
        public PayrollIncludeExludeFilter IncludeExcludeTypeFilter
        {
            get { return _includeExcludeTypeFilter; }
            set
            {
                Set(() => this.IncludeExcludeTypeFilter, ref _includeExcludeTypeFilter, value);
            }
        }
        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => this.VesselName, ref _vesselName, value);
            }
        }

        private string _periodDate;
        public string PeriodDate
        {
            get { return _periodDate; }
            set
            {
                Set(() => this.PeriodDate, ref _periodDate, value);
            }
        }

        private string _vesselCurrency;
        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set
            {
                Set(() => this.VesselCurrency, ref _vesselCurrency, value);
            }
        }

        private bool _isStartDateColumnVisible;

        /// <summary>
        /// Set only by SetSelectedColumnsNumber when the StartDate optional column is toggled; the
        /// EndDate, Department and RankCategory flags follow the same rule.
        /// </summary>
        public bool IsStartDateColumnVisible
        {
            get { return _isStartDateColumnVisible; }
            set { Set(() => IsStartDateColumnVisible, ref _isStartDateColumnVisible, value); }
        }

        private bool _isEndDateColumnVisible;

        public bool IsEndDateColumnVisible
        {
            get { return _isEndDateColumnVisible; }
            set { Set(() => IsEndDateColumnVisible, ref _isEndDateColumnVisible, value); }
        }

        private bool _isDepartmentVisible;

        public bool IsDepartmentVisible
        {
            get { return _isDepartmentVisible; }
            set { Set(() => IsDepartmentVisible, ref _isDepartmentVisible, value); }
        }

        private bool? _isPrepayrollStage;

        /// <summary>
        /// After a search this is true for Pre_Payroll status and false for any other, never null.
        /// </summary>
        public bool? IsPrepayrollStage
        {
            get { return _isPrepayrollStage; }
            set { Set(() => IsPrepayrollStage, ref _isPrepayrollStage, value); }
        }

        private bool _isPartialPayrollStage;

        /// <summary>
        /// True only when the searched status is CrewPayment_updated and at least one row fetched
        /// so far, on any page, has payment status Partial_Paid.
        /// </summary>
        public bool IsPartialPayrollStage
        {
            get { return _isPartialPayrollStage; }
            set { Set(() => IsPartialPayrollStage, ref _isPartialPayrollStage, value); }
        }

        private CrewPayrollParameters _payrollParameter;

        public CrewPayrollParameters PayrollParameter
        {
            get { return _payrollParameter; }
            set
            {
                Set(() => this.PayrollParameter, ref _payrollParameter, value);
            }
        }


        private SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> _additionalColumnsWrapper;

        /// <summary>
        /// One wrapper per CrewOnboardAdditionalColumn value, all unselected at construction; stays
        /// null with the design-time constructor.
        /// </summary>
        public SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set
            {
                Set(() => this.AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        private bool _isRankCategoryVisible;

        public bool IsRankCategoryVisible
        {
            get { return _isRankCategoryVisible; }
            set
            {
                Set(() => this.IsRankCategoryVisible, ref _isRankCategoryVisible, value);
            }
        }


        private bool _isVisibleCrewDetails;
        /// <summary>
        /// Used to make other controls visible or not. If found true, visibility of other control will be false and vice versa.
        /// </summary>
        public bool IsVisibleCrewDetails
        {

            get { return _isVisibleCrewDetails; }
            set
            {
                Set(() => this.IsVisibleCrewDetails, ref _isVisibleCrewDetails, value);
            }
        }

        private bool _isVisibleOB;
        /// <summary>
        /// True if PayrollStatus is empty or "Pending", otherwise false
        /// </summary>
        public bool IsVisibleOB
        {
            get { return _isVisibleOB; }
            set
            {
                Set(() => this.IsVisibleOB, ref _isVisibleOB, value);
            }
        }


        private List<MenuItem> _contextMenuActions;

        public List<MenuItem> ContextMenuActions
        {
            get { return _contextMenuActions; }
            set
            {
                Set(() => this.ContextMenuActions, ref _contextMenuActions, value);
            }
        }

        private bool _isMissingCrewNoteVisible;

        public bool IsMissingCrewNoteVisible
        {
            get { return _isMissingCrewNoteVisible; }
            set
            {
                Set(() => this.IsMissingCrewNoteVisible, ref _isMissingCrewNoteVisible, value);
            }
        }

        private bool _isPendingSyncOTHoursNoteVisible;

        public bool IsPendingSyncOTHoursNoteVisible
        {
            get { return _isPendingSyncOTHoursNoteVisible; }
            set
            {
                Set(() => this.IsPendingSyncOTHoursNoteVisible, ref _isPendingSyncOTHoursNoteVisible, value);
            }
        }

        private int _mismatchedCrewCount;

        public int MismatchedCrewCount
        {
            get { return _mismatchedCrewCount; }
            set
            {
                Set(() => this.MismatchedCrewCount, ref _mismatchedCrewCount, value);
            }
        }

        private IControlInstanceProvider _gridView;

        /// <summary>
        /// Provider for the grid instance, replaced on every Refresh. Export and culture switching
        /// cast it to VGridView and do nothing when that cast gives null.
        /// </summary>
        public IControlInstanceProvider GridView
        {
            get { return _gridView; }
            set
            {
                Set(() => this.GridView, ref _gridView, value);
            }
        }

        private string _clientName;

        public string ClientName
        {
            get { return _clientName; }
            set
            {
                Set(() => this.ClientName, ref _clientName, value);
            }
        }

        private int _pendingSyncOTHoursFromTACrewCount;

        /// <summary>
        /// Number of crew, timesheet detail and timesheet matches found by
        /// GetPendingToSyncOTHoursCount; drives IsPendingSyncOTHoursNoteVisible.
        /// </summary>
        public int PendingSyncOTHoursFromTACrewCount
        {
            get { return _pendingSyncOTHoursFromTACrewCount; }
            set
            {
                Set(() => this.PendingSyncOTHoursFromTACrewCount, ref _pendingSyncOTHoursFromTACrewCount, value);
            }
        }

        private bool _isImportOTHoursTA;

        public bool IsImportOTHoursTA
        {
            get { return _isImportOTHoursTA; }
            set
            {
                Set(() => this.IsImportOTHoursTA, ref _isImportOTHoursTA, value);
            }
        }

        private DateTime? _payrollPeriodStartDate;

        /// <summary>
        /// Period bounds used in GetItems to tag joiners and leavers. When either bound is null the
        /// lifted date comparisons are false, so no row is tagged J or L.
        /// </summary>
        public DateTime? PayrollPeriodStartDate
        {
            get { return _payrollPeriodStartDate; }
            set
            {
                Set(() => this.PayrollPeriodStartDate, ref _payrollPeriodStartDate, value);
            }
        }

        private DateTime? _payrollPeriodEndDate;

        public DateTime? PayrollPeriodEndDate
        {
            get { return _payrollPeriodEndDate; }
            set
            {
                Set(() => this.PayrollPeriodEndDate, ref _payrollPeriodEndDate, value);
            }
        }

        private bool _isVesselOnboard;

        public bool IsVesselOnboard
        {
            get { return _isVesselOnboard; }
            set
            {
                Set(() => this.IsVesselOnboard, ref _isVesselOnboard, value);
            }
        }

        private int _totalRecordsCount;
        /// <summary>
        /// Total record count reported by the most recently fetched page.
        /// </summary>
        public int TotalRecordsCount
        {
            get { return _totalRecordsCount; }
            set { Set(() => this.TotalRecordsCount, ref _totalRecordsCount, value); }
        }

        private bool _isDataLoaded;
        /// <summary>
        /// OnSelectedFilterChanged adds the filtered rows to Items only when this is true. GetItems
        /// sets it false first, so on that path the rows reach Items through the returned page
        /// instead.
        /// </summary>
        public bool IsDataLoaded
        {
            get { return _isDataLoaded; }
            set { Set(() => this.IsDataLoaded, ref _isDataLoaded, value); }
        }

        #endregion

        #region Commands

        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                // Built on first read; Cleanup sets the field to null so a later read builds a
                // fresh command.
                return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber));
            }
        }

        private RelayCommand<PayrollCrewSummaryResponseViewModel> _navigateToCrewContractCommand;

        public RelayCommand<PayrollCrewSummaryResponseViewModel> NavigateToCrewContractCommand
        {
            get
            {
                // CleanupLocalLists sets this field to null on each Refresh, so the next read
                // creates a new command instance.
                return _navigateToCrewContractCommand ?? (_navigateToCrewContractCommand = new RelayCommand<PayrollCrewSummaryResponseViewModel>((SelectedCrew) => NavigateToCrewContract(SelectedCrew)));
            }
        }


        private RelayCommand _viewCrewSummaryCommand;

        public RelayCommand ViewCrewSummaryCommand
        {
            get { return _viewCrewSummaryCommand; }
            set
            {
                Set(() => this.ViewCrewSummaryCommand, ref _viewCrewSummaryCommand, value);
            }
        }

        private RelayCommand _navigateToSyncMismatchCrewCommand;

        public RelayCommand NavigateToSyncMismatchCrewCommand
        {
            get { return _navigateToSyncMismatchCrewCommand; }
            set
            {
                Set(() => this.NavigateToSyncMismatchCrewCommand, ref _navigateToSyncMismatchCrewCommand, value);
            }
        }

        private RelayCommand _syncTAOtHoursCommand;

        public RelayCommand SyncTAOtHoursCommand
        {
            get { return _syncTAOtHoursCommand; }
            set
            {
                Set(() => this.SyncTAOtHoursCommand, ref _syncTAOtHoursCommand, value);
            }
        }

        private RelayCommand _exportToExcelCommand;
        public RelayCommand ExportToExcelCommand
        {
            get
            {
                // CanExportToExcel is re-queried through RaiseCommandChanged whenever rows load or
                // the filter changes.
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(this.ExportToExcel, this.CanExportToExcel));
            }
        }

        private RelayCommand _exportTransactionSummaryCommand;
        public RelayCommand ExportTransactionSummaryCommand
        {
            get
            {
                // Enabled once a search has supplied the pay id and period label and ClientName
                // has been set. Only null counts as missing; empty strings pass.
                return _exportTransactionSummaryCommand ?? (_exportTransactionSummaryCommand = new RelayCommand(this.ExportTransactionSummaryToExcel, this.CanExportTransactionSummaryToExcel));
            }
        }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Registers for search messages sent with the token "SearchCrewDetails". Cleanup must
        /// unregister with the same token and handler, or the messenger keeps delivering to this
        /// instance.
        /// </summary>
        public CrewOnBoardDetailsViewModel(INavigationContext context, string vesselCurrency)
            : base(context,false)
        {
            AutoPage = true;
            this.VesselCurrency = vesselCurrency;
            Messenger.Default.Register<CrewPayrollParameters>(this, "SearchCrewDetails", SearchDetails);

            // One unselected wrapper per enum value, so every optional column starts hidden and
            // SelectedItemCount starts at zero.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper>(EnumsHelper
                                    .GetValues<CrewOnboardAdditionalColumn>()
                                    .Select(x => new GrossPayrollAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).ToList());

        }
        /// <summary>
        /// Design-time constructor: no messenger registration and no optional column list, so
        /// searches never reach this instance.
        /// </summary>
        public CrewOnBoardDetailsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Updates the selected column count and the column visibility when an additional column is checked or unchecked
        /// </summary>
        /// <param name="item">item of type GrossPayrollAdditionalColumnsWrapper</param>
        private void SetSelectedColumnsNumber(object item)
        {
            GrossPayrollAdditionalColumnsWrapper getItem = null;
            if (item != null)
            {
                getItem = item as GrossPayrollAdditionalColumnsWrapper;
            }

            // A null or non-wrapper argument changes nothing, not even the count. The selected
            // count is recomputed from scratch, so three checked items give 3 however often they
            // were toggled. Columns other than RankCategory, StartDate, EndDate and Department
            // only update the count.
            if (AdditionalColumnsWrapper != null && getItem != null)
            {
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();

                //Checking for selected column  RankCategory of enum type and perform action
                if (getItem.AdditionalColumn is CrewOnboardAdditionalColumn
                    && ((CrewOnboardAdditionalColumn)getItem.AdditionalColumn == CrewOnboardAdditionalColumn.RankCategory))
                {
                    IsRankCategoryVisible = getItem.IsSelected;
                }
                else if (getItem.AdditionalColumn is CrewOnboardAdditionalColumn
                    && ((CrewOnboardAdditionalColumn)getItem.AdditionalColumn == CrewOnboardAdditionalColumn.StartDate))
                {
                    IsStartDateColumnVisible = getItem.IsSelected;
                }
                else if (getItem.AdditionalColumn is CrewOnboardAdditionalColumn
                    && ((CrewOnboardAdditionalColumn)getItem.AdditionalColumn == CrewOnboardAdditionalColumn.EndDate))
                {
                    IsEndDateColumnVisible = getItem.IsSelected;
                }
                else if (getItem.AdditionalColumn is CrewOnboardAdditionalColumn
                    && ((CrewOnboardAdditionalColumn)getItem.AdditionalColumn == CrewOnboardAdditionalColumn.Department))
                {
                    IsDepartmentVisible = getItem.IsSelected;
                }
            }
        }

        /// <summary>
        /// Opens the earnings and contributions dialog for one crew row; a null row does nothing.
        /// Vessel id and period start come from the last SearchDetails, so before any search they
        /// are null and default(DateTime).
        /// </summary>
        private void NavigateToCrewContract(PayrollCrewSummaryResponseViewModel SelectedCrew)
        {
            if (SelectedCrew != null)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("VesselId", this._vesselId);
                parameters.Add("PayRollPeriodDate", this.PeriodDate);
                parameters.Add("VesselName", this.VesselName);
                // CrewDetail carries the row's underlying Entity, not the wrapper itself.
                parameters.Add("CrewDetail", SelectedCrew.Entity);
                parameters.Add("PayRollPeriodStartDate", this._fromDate);
                VMService.ModuleNavigationService.GrossPayroll.NavigateToEarningsAndContributionsDialogView(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// This event raised on click of Search button on filter tab and get all Crew details based on parameter sent
        /// </summary>
        /// <param name="parameters"></param>
        private void SearchDetails(CrewPayrollParameters parameters)
        {
            // Captured before Refresh tears down the rows, so OnSelectedFilterChanged can reselect
            // the same PpcId after the reload.
            _selectedPPCId = SelectedItem != null ? SelectedItem.PpcId : null;
            PayrollParameter = parameters;
            // A blank or Pending status shows the OB panel and hides crew details; any other
            // status does the reverse.
            IsVisibleOB = string.IsNullOrWhiteSpace(parameters.PayrollStatus) || parameters.PayrollStatus == EnumsHelper.GetKeyValue(PayrollStatus.Pending);
            IsVisibleCrewDetails = !IsVisibleOB;
            // GetItems sends this request. The status goes in as StatusId and also decides
            // IsPartialPayrollStage.
            Request = new PayrollSummaryRequest()
            {
                PayId = parameters.PayId,
                VesselId = parameters.VesselId,
                FromDate = parameters.FromDate,
                ToDate = parameters.ToDate,
                ClientId = parameters.ClientId,
                StatusId = parameters.PayrollStatus
            };
            _payId = parameters.PayId;
            _vesselId = parameters.VesselId;
            _fromDate = parameters.FromDate;
            // Formatted with the current thread culture as a month abbreviation, a space and a
            // two-digit year.
            _transactionMonth = parameters.FromDate.ToString("MMM yy");
            _payrollStatus = parameters.PayrollStatus;
            _isSeniorityRateEnabled = parameters.IsSeniorityRateEnabled;
            IsImportOTHoursTA = parameters.IsImportOTHoursTA;
            IsPrepayrollStage = parameters.PayrollStatus == EnumsHelper.GetKeyValue(PayrollStatus.Pre_Payroll) ? true : false;
            IsVesselOnboard = parameters.IsVesselOnboard;
            // Comes last so every field above is set before paging restarts.
            Refresh();
        }

        /// <summary>
        /// The order matters. CleanupLocalLists runs first because GetItems appends to
        /// _localCrewList, and stale rows would otherwise mix with the new search. ResetFilters
        /// must come after it, because cleanup sets the filter to null and ResetFilters then builds
        /// and subscribes a new one.
        /// </summary>
        public override void Refresh()
        {
            this.CleanupLocalLists();
            // The provider's callback raises GridView's change notification so bindings pick up
            // the new instance.
            GridView = ControlInstanceProvider
                                            .GetNewProvider(() => RaisePropertyChanged(() => GridView));

            ResetFilters();

            base.Refresh();
        }

        /// <summary>
        /// Creates and subscribes the filter only when none exists, so the handler is attached
        /// once, then calls ResetFilter on it.
        /// </summary>
        private void ResetFilters()
        {
            if (IncludeExcludeTypeFilter == null)
            {
                this.IncludeExcludeTypeFilter = new PayrollIncludeExludeFilter();
                this.IncludeExcludeTypeFilter.FilterChanged += OnSelectedFilterChanged;
            }

            this.IncludeExcludeTypeFilter.ResetFilter();
        }

        /// <summary>
        /// Fetches one page and returns the filtered list of every row fetched since the last
        /// Refresh, not only this page, together with the API's paging numbers. The page size is
        /// forced to 100 whatever the caller asked. A cancelled call is caught, and the empty
        /// response then stands in for the page.
        /// </summary>
        protected async override Task<ScrollResult<List<PayrollCrewSummaryResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<PayrollCrewSummaryResponse>> response = new PagedResponse<List<PayrollCrewSummaryResponse>>();

            AddIsBusy();
            try
            {
                if (Request != null && !string.IsNullOrWhiteSpace(Request.PayId))
                {
                    request.PageSize = 100;
                    response = await this.VMService.DataService
                                        .GrossPayrollServiceCoreAPI
                                        .GetCrewPayrollSummaryListPaged(new CorePagedRequest<PayrollSummaryRequest>(request, Request), token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Guarantees a non-null response and Result, so the wrapping below runs over an empty
            // list instead of failing.
            response = response ?? new PagedResponse<List<PayrollCrewSummaryResponse>>();
            response.Result = response.Result ?? new List<PayrollCrewSummaryResponse>();


            List<PayrollCrewSummaryResponseViewModel> wrapperList = new List<PayrollCrewSummaryResponseViewModel>();
            response.Result.ForEach(entity =>
            {
                // Each entity is wrapped and given the client, period start and currency of the
                // current request. Then the wrapper's own Set methods compute overdue, status, VCA
                // status and the leaver icon, with SetOverDue using the request's FromDate and
                // ToDate.
                var _crewItem = new PayrollCrewSummaryResponseViewModel(entity, this.NavigationContext);
                if (Request != null)
                {
                    _crewItem.ClientId = Request.ClientId;
                    _crewItem.PayPeriodStartDate = Request.FromDate;
                    _crewItem.VesselCurrency = VesselCurrency;
                }
                _crewItem.SetOverDue(Request.FromDate, Request.ToDate);
                _crewItem.SetStatus();
                _crewItem.SetCrewVCAStatus();
                _crewItem.SetShowLeaverIcon();
                // A row is a joiner when its start date lies inside the period bounds and a leaver
                // when its end date does. For bounds from the 1st to the 31st of a month, a start
                // on the 10th and an end on the 20th give "J & L". A start before the 1st and an
                // end on the 20th give "L". Neither inside gives an empty tag.
                var rankFrom = PayrollPeriodStartDate <= _crewItem.StartDate && PayrollPeriodEndDate >= _crewItem.StartDate;
                var rankEnd = _crewItem.EndDate != null && PayrollPeriodStartDate <= _crewItem.EndDate && PayrollPeriodEndDate >= _crewItem.EndDate;
                _crewItem.JoinerLeaver = rankFrom ? (rankEnd ? "J & L" : "J") : (rankEnd ? "L" : string.Empty);
                _crewItem.JoinerLeaverDescription = rankFrom ? (rankEnd ? "Joiner & Leaver" : "Joiner") : (rankEnd ? "Leaver" : string.Empty);
                // The extra crew tag replaces any joiner or leaver tag.
                if (_crewItem.IsExtraCrew)
                {
                    _crewItem.JoinerLeaver = "Ex";
                    _crewItem.JoinerLeaverDescription = "Extra Crew";
                }
                wrapperList.Add(_crewItem);
            });


            // Created on the first page after a Refresh; later pages append to it.
            if (_localCrewList == null)
            {
                _localCrewList = new List<PayrollCrewSummaryResponseViewModel>();
            }
            _localCrewList.AddRange(wrapperList);                              //Storing entire list retrived from API for check/uncheck filters in other methods

               // Computed over all pages fetched so far, so a Partial_Paid row on any loaded page
               // sets the flag.
               bool isPartialPayrollStage = false;
               isPartialPayrollStage = Request.StatusId == EnumsHelper.GetKeyValue(PayrollStatus.CrewPayment_updated)
                && _localCrewList != null
                && _localCrewList.Any(x => x.PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.Partial_Paid));
                IsPartialPayrollStage = isPartialPayrollStage;

            // Keeps OnSelectedFilterChanged from adding to Items itself; the filtered list reaches
            // Items through the ScrollResult returned below.
            IsDataLoaded = false;
            // Each page re-applies ActiveInPayroll, so rows with IsExcluded set are left out of
            // the returned list.
            OnSelectedFilterChanged(PayrollIncludeExcludeType.ActiveInPayroll);     //Custom Method to filter data based on filter type in wrapperItem


            // These run after the filter has rebuilt the display list. Items is filled from the
            // ScrollResult only after this method returns, so both methods read the display list.
            GetPayrollCALNEVIOCrewSeniorityDetails();
            GetPendingToSyncOTHoursCount();
            RaiseCommandChanged();

            TotalRecordsCount = response.TotalRecords;
            // The item list returned is the whole filtered set, while the page count, total and
            // page number are the API's figures for this page.
            return new ScrollResult<List<PayrollCrewSummaryResponseViewModel>>(_crewListForDisplay,
                                                 response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);

        }

        /// <summary>
        /// This method filters data based on report type chosen from filter panel in the CrewOnboardDetails module.
        /// </summary>
        /// <param name="filterType"></param>
        private void OnSelectedFilterChanged(PayrollIncludeExcludeType filterType)
        {
            this.Reset();
            if (_localCrewList != null)
            {
                // ActiveInPayroll keeps rows that are not excluded, and Excluded keeps only
                // excluded rows. CrewOnboard keeps every row by reusing the same list object. A
                // value not listed leaves the previous display list in place.
                switch (filterType)
                {
                    case PayrollIncludeExcludeType.ActiveInPayroll:
                        _crewListForDisplay = _localCrewList.Where(x => x.IsExcluded == false).ToList() ??
                                                      new List<PayrollCrewSummaryResponseViewModel>();
                        break;

                    case PayrollIncludeExcludeType.CrewOnboard:
                        _crewListForDisplay = _localCrewList ??
                                                      new List<PayrollCrewSummaryResponseViewModel>();
                        break;

                    case PayrollIncludeExcludeType.Excluded:
                        _crewListForDisplay = _localCrewList.Where(x => x.IsExcluded == true).ToList() ??
                                                      new List<PayrollCrewSummaryResponseViewModel>();
                        break;
                }
                if (_crewListForDisplay != null && _crewListForDisplay.Any())
                {
                    int srNo = 1;                                               //Serial numbers on grid should be added based on the filtered data. 
                    // Rows are renumbered from 1 in display order, so if only the second and fifth
                    // fetched rows pass the filter they show as 1 and 2. The rows are shared
                    // objects, so the same numbers appear on them in _localCrewList.
                    _crewListForDisplay.ForEach(item => item.SerialNumber = srNo++);
                }
            }

            if (IsDataLoaded)
            {
                // AddRange receives the whole filtered list, not only rows new since the last
                // call.
                this.AddRange(_crewListForDisplay);
            }

            // Prefers the row with the PpcId captured at search time and falls back to the first
            // row; with no rows SelectedItem becomes null.
            SelectedItem = !string.IsNullOrWhiteSpace(_selectedPPCId) ?
                            Items.FirstOrDefault(x => x.PpcId == _selectedPPCId) :
                            Items.FirstOrDefault();
            RaiseCommandChanged();
        }

        private void GetPayrollCALNEVIOCrewSeniorityDetails()
        {
            // Seniority reasons are fetched only when seniority rates are enabled and the period
            // is CrewPayment_updated or Completed. The busy flag added here is removed in
            // CalnevioCrewDetails_CollectionRangeChanged on the first Add batch, not in this method.
            if (_isSeniorityRateEnabled && PayrollParameter != null && !string.IsNullOrWhiteSpace(_payrollStatus)
                && (string.Equals(_payrollStatus, EnumsHelper.GetKeyValue(PayrollStatus.CrewPayment_updated))
                    || string.Equals(_payrollStatus, EnumsHelper.GetKeyValue(PayrollStatus.Completed)))
                && _crewListForDisplay != null && _crewListForDisplay.Any())
            {
                AddIsBusy();
                PayrollCrewCALNEVIODetailsCollectionViewModel payrollCALNEVIODetails = new PayrollCrewCALNEVIODetailsCollectionViewModel(
                                                                                                null,
                                                                                                _payId,
                                                                                                NavigationContext);
                payrollCALNEVIODetails.PayPeriodStartDate = PayrollParameter.FromDate;
                // The handler is attached before Refresh so the Add batches from this load reach
                // it.
                payrollCALNEVIODetails.CollectionRangeChanged += CalnevioCrewDetails_CollectionRangeChanged;
                payrollCALNEVIODetails.DisplayDynamicColumns(false);
                payrollCALNEVIODetails.Refresh();
            }
        }

        /// <summary>
        /// Counts pending overtime timesheets from time and attendance for the displayed crew. It
        /// runs only when OT import is on, a search has run and at least one displayed row has a
        /// SetId. Because it is async void and called without await, GetItems returns before this
        /// finishes.
        /// </summary>
        private async void GetPendingToSyncOTHoursCount()
        {
            if (IsImportOTHoursTA && PayrollParameter != null && _crewListForDisplay != null && _crewListForDisplay.Any(crew => !string.IsNullOrWhiteSpace(crew.SetId)))
            {
                try
                {
                    AddIsBusy();
                    List<AttendanceSessionTimesheetResponse> timesheetResponse = new List<AttendanceSessionTimesheetResponse>();
                    List<AttendanceSessionTimesheetDetailResponse> timesheetDetailResponse = new List<AttendanceSessionTimesheetDetailResponse>();
                    EvraTo.Framework.Common.Model.CrewAttendance.AttendanceSessionTimesheetRequest timesheetRequest = new EvraTo.Framework.Common.Model.CrewAttendance.AttendanceSessionTimesheetRequest();
                    // .Date drops the time of day from both period bounds.
                    timesheetRequest.FromDate = PayrollParameter.FromDate.Date;
                    timesheetRequest.ToDate = PayrollParameter.ToDate.Date;
                    // Asks only for timesheets that are not yet synced to payroll.
                    timesheetRequest.FetchSyncedToPayroll = false;
                    // ConfigureAwait(false) means the rest of the method, including the property
                    // sets, may continue on a thread-pool thread.
                    timesheetResponse = await VMService.DataService.CrewAttendanceAPI.GetAttendanceSessionTimesheets(timesheetRequest, GetCurrentCancellationToken()).ConfigureAwait(false);
                    timesheetResponse = timesheetResponse ?? new List<AttendanceSessionTimesheetResponse>();

                    // The detail call is made only when some timesheet has an AstsId; otherwise
                    // the detail list stays empty and the count below is zero.
                    if (timesheetResponse != null && timesheetResponse.Any(response => !string.IsNullOrWhiteSpace(response.AstsId)))
                    {
                        EvraTo.Framework.Common.Model.CrewAttendance.AttendanceSessionTimesheetDetailRequest timesheetDetailRequest = new EvraTo.Framework.Common.Model.CrewAttendance.AttendanceSessionTimesheetDetailRequest();
                        timesheetDetailRequest.AstsIds = timesheetResponse.Where(response => !string.IsNullOrWhiteSpace(response.AstsId)).Select(response => response.AstsId).ToList();
                        timesheetDetailRequest.SetIds = _crewListForDisplay.Where(crew => !string.IsNullOrWhiteSpace(crew.SetId)).Select(crew => crew.SetId).ToList();
                        var response = await VMService.DataService.CrewAttendanceAPI.GetAttendanceSessionTimesheetDetails(timesheetDetailRequest, GetCurrentCancellationToken()).ConfigureAwait(false);
                        timesheetDetailResponse = response ?? new List<AttendanceSessionTimesheetDetailResponse>();
                    }

                    // Counts matching pairs, not distinct crew. Each displayed row is joined to
                    // detail rows with the same SetId, and each of those to timesheets with the
                    // same AstsId. For example, one crew with SetId S1 and two details for S1 that
                    // point to two different timesheets counts as 2.
                    PendingSyncOTHoursFromTACrewCount = _crewListForDisplay.SelectMany(ppc => timesheetDetailResponse.Where(tsd => ppc != null && tsd != null && string.Equals(ppc.SetId, tsd.SetId)), (ppc, tsd) => new { ppc, tsd })
                          .SelectMany(a => timesheetResponse.Where(asts => a.tsd != null && asts != null && string.Equals(a.tsd.AstsId, asts.AstsId)), (a, asts) => new PayrollOTHoursTA() { PpcId = a.ppc != null ? a.ppc.PpcId : null })
                          .ToList().Count();
                }
                catch (Exception)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Evaluated even when the lookup was skipped; with OT import off the note is always
            // hidden.
            IsPendingSyncOTHoursNoteVisible = IsImportOTHoursTA && PendingSyncOTHoursFromTACrewCount > 0;
        }

        /// <summary>
        /// Event to set seniority applicable reason in the crew list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CalnevioCrewDetails_CollectionRangeChanged(object sender, NotifyCollectionRangeChangedEventArgs<PayrollCrewCALNEVIODetailsViewModel> e)
        {
            // Only Add batches are handled. Each batch overwrites SeniorityApplicableReason on
            // matching PpcId rows, and rows with no CALNEVIO match keep their old value.
            if (sender != null && sender is PayrollCrewCALNEVIODetailsCollectionViewModel && e != null && Equals(e.Action, NotifyCollectionChangedAction.Add))
            {
                // The type was checked just above, so this cast cannot give null.
                var payrollCALNEVIODetails = sender as PayrollCrewCALNEVIODetailsCollectionViewModel;
                if (Items != null && Items.Any())
                {
                    foreach (var crew in Items)
                    {
                        // Matches on exact, case-sensitive PpcId, and the first CALNEVIO row wins
                        // if several share one.
                        var calnevio = payrollCALNEVIODetails.FirstOrDefault(x => string.Equals(x.PpcId, crew.PpcId));
                        if (calnevio != null)
                        {
                            crew.SeniorityApplicableReason = calnevio.SeniorityApplicableReason;
                        }
                    }
                }
                // This balances the AddIsBusy in GetPayrollCALNEVIOCrewSeniorityDetails, and it runs
                // once per Add batch raised by that collection.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns the selected row only when exactly one row is selected; no selection or several
        /// selections give null.
        /// </summary>
        public PayrollCrewSummaryResponseViewModel GetCrewGridListSelectedItem()
        {
            return (Items != null && SelectedItems != null && SelectedItems.Count == 1) ? SelectedItem : null;
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing is selected.
        /// </summary>
        public List<PayrollCrewSummaryResponseViewModel> GetCrewGridListSelectedItems()
        {
            return (Items != null && SelectedItems != null && SelectedItems.Any()) ? SelectedItems.ToList() : null;
        }

        /// <summary>
        /// Makes both export buttons re-evaluate CanExecute; called after rows load and after each
        /// filter change. The getters create the commands on demand, so reading them here also
        /// creates them.
        /// </summary>
        public void RaiseCommandChanged()
        {
            if (ExportToExcelCommand != null)
            {
                this.ExportToExcelCommand.RaiseCanExecuteChanged();
            }
            if (ExportTransactionSummaryCommand != null)
            {
                this.ExportTransactionSummaryCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanExportToExcel()
        {
            return Items != null && Items.Any();
        }

        /// <summary>
        /// Exports the grid as shown to an .xlsx file chosen by the user, then reports success and
        /// opens the file. Both the grid instance and a search are required; without either,
        /// nothing happens.
        /// </summary>
        private void ExportToExcel()
        {
            VGridView vGridView = GridView?.CastInstanceAs<VGridView>();
            if (vGridView != null && PayrollParameter != null)
            {
                // Switches the thread culture to the grid's language before the workbook is built
                // so formatted values follow it. The finally block restores the culture even if
                // the dialog or export throws.
                this.SetCulture();
                IWorkbookFormatProvider provider = new XlsxFormatProvider();
                // The name joins, with underscores, the client name, the period month as "MMMyy",
                // and the current time as day, month abbreviation, year and a 12-hour hhmmss
                // stamp.
                string fileName = _clientName + "_" + PayrollParameter.FromDate.ToString("MMMyy") + "_" + DateTime.Now.ToString("dd MMM yyyy_hhmmss");
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog()
                {
                    FileName = fileName,
                    Filter = String.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First())
                };

                GridViewExportToExcelRequest gridViewExportToExcelRequest = new GridViewExportToExcelRequest()
                {
                    VGrid = vGridView,
                    ClientName = _clientName,
                    TransactionDate = PayrollParameter.FromDate,
                    StatusId = PayrollParameter.PayrollStatus
                };

                try
                {
                    System.Windows.Forms.DialogResult dialogResult = dialog.ShowDialog();
                    // Any result other than Cancel counts as confirmation, and the chosen file is
                    // opened for writing.
                    if (dialogResult != System.Windows.Forms.DialogResult.Cancel)
                    {
                        using (Stream output = dialog.OpenFile())
                        {
                            // The workbook is built from the grid itself plus the client name,
                            // period start and status.
                            Workbook workbook = GridViewExportToExcelHelper.CreateWorkbook(gridViewExportToExcelRequest);

                            provider.Export(workbook, output);
                        }
                    }
                    else
                    {
                        // Clearing the name is what suppresses the success alert and the file
                        // launch below.
                        dialog.FileName = string.Empty;
                    }
                }
                finally
                {
                    this.RestoreCulture();
                }

                if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Data exported succesfully.");
                    // Opens the saved file with the program associated with its extension.
                    System.Diagnostics.Process.Start(dialog.FileName);
                }

            }
        }

        private bool CanExportTransactionSummaryToExcel()
        {
            return _payId != null && _transactionMonth != null && _clientName != null;
        }

        /// <summary>
        /// Asks the payroll service to build the transaction summary workbook as a batch job; only
        /// a request id comes back, not the file. A non-blank id shows an info alert. Anything
        /// else, including a cancelled call, shows a warning.
        /// </summary>
        private async void ExportTransactionSummaryToExcel()
        {
            string requestId = null;
            try
            {
                AddIsBusy();

                var exportRequest = new PayrollTransactionSummaryExportRequest
                {
                    PayId = _payId,
                    ClientName = _clientName,
                    PayPeriodName = _transactionMonth
                };

                requestId = await this.VMService.DataService.GrossPayrollServiceCoreAPI.
                            GeneratePayrollTransactionExcelByPayPeriodBatch(exportRequest, GetCurrentCancellationToken());

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(requestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, $"A request for exporting transaction summary for the client '{_clientName}' having transaction period '{_transactionMonth}' has been initiated successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, $"Failed to initiate transaction summary export request for the client '{_clientName}' having transaction period '{_transactionMonth}'.");
            }
        }

        /// <summary>
        /// Switches only when the grid respects its localization language and that culture's name
        /// differs, ignoring case, from the current one. Otherwise _cultureToRestore stays null and
        /// RestoreCulture does nothing.
        /// </summary>
        private void SetCulture()
        {
            VGridView vGridView = GridView?.CastInstanceAs<VGridView>();
            if (vGridView != null && vGridView.IsLocalizationLanguageRespected)
            {
                CultureInfo cultureToSet = null;
                cultureToSet = vGridView.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, cultureToSet.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this._cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = cultureToSet;
                }
            }
        }

        private void RestoreCulture()
        {
            if (this._cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this._cultureToRestore;
                // Cleared after use so a second call cannot restore a stale culture.
                this._cultureToRestore = null;
            }
        }

        /// <summary>
        /// Releases everything tied to the current search: the filter subscription, the grid
        /// provider, and every wrapper row in both lists, then calls Reset. Refresh calls it before
        /// each reload, and Cleanup calls it on teardown.
        /// </summary>
        public void CleanupLocalLists()
        {
            // nullifying this command to avoid the repetition of the navigation call
            _navigateToCrewContractCommand = null;

            if (this.IncludeExcludeTypeFilter != null)
            {
                // Unsubscribing before dropping the reference stops the old filter from calling
                // OnSelectedFilterChanged; ResetFilters later creates a new one.
                this.IncludeExcludeTypeFilter.FilterChanged -= OnSelectedFilterChanged;
                this.IncludeExcludeTypeFilter = null;
            }

            if (GridView != null)
            {
                GridView.Cleanup();
                GridView = null;
            }

            if (this._localCrewList != null)
            {
                this._localCrewList.ForEach(x => x.Cleanup());
                this._localCrewList.Clear();
                this._localCrewList = null;
            }

            if (this._crewListForDisplay != null)
            {
                this._crewListForDisplay.ForEach(x => x.Cleanup());
                this._crewListForDisplay.Clear();
                this._crewListForDisplay = null;
            }

            if (this._cultureToRestore != null)
            {
                this._cultureToRestore = null;
            }

            this.Reset();
        }
        /// <summary>
        /// Final teardown. It unregisters the search message with the same token and handler used
        /// in the constructor, then releases the current search. The lazily built commands are
        /// dropped so they would be recreated on next use, and the optional column list is cleared
        /// before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<CrewPayrollParameters>(this, "SearchCrewDetails", SearchDetails);

            CleanupLocalLists();
            _navigateToCrewContractCommand = null;
            _exportToExcelCommand = null;
            _exportTransactionSummaryCommand = null;
            _syncTAOtHoursCommand = null;
            _additionalColumnCheckUncheckedCommand = null;

            if (GridView != null)
            {
                GridView.Cleanup();
                GridView = null;
            }
            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Clear();
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
