/*
 * Backs a payroll screen that lists crew rows for one or more vessels in a pay period, filters
 * them by include/exclude and validation state, exports the shown grid to an .xlsx workbook and
 * requests portage generation. A search arrives as a Messenger message; it builds a request and
 * loads rows from the gross payroll service into a master list. The filter handlers then rebuild
 * the bound grid collection from that list. The same request is kept for later partial or full
 * refreshes, for the extra crew fetch and for navigation to the earnings dialog. Selection and
 * validation changes go out through delegates given to the constructor, and Cleanup removes the
 * message registration and the event hooks made during construction and loading.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Unity;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.Framework.Common.Module.Helper.Data;
    using EvraTo.Framework.Common.Module.Helper.Data.Interface;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
    using EvraTo.Framework.GrossPayroll.ViewModel.Data;
    using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
    using EvraTo.Framework.GrossPayroll.ViewModel.Start;

    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using Telerik.Windows.Documents.Spreadsheet.PropertySystem;

    using EvraTo.Framework.Resource.Controls;
    using EvraTo.Framework.Resource.Helpers;
    using System.Windows.Forms;
    using EvraTo.Framework.Resource;
    using System.Data;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;

    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.SharedAPI;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.GrossPayroll.ViewModel.Data;
    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Resource.Common;

    using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

    public class CrewOnBoardDetailsViewModel_MV : BaseViewModel
    {
        #region Delegates
        /// <summary>
        /// Callbacks supplied by the owning screen through the constructor. The first receives each
        /// single-item selection change of CrewGridList and the second each change of its
        /// multi-selection. The third is called with PayrollValidationType.All after every load or
        /// refresh, so the owner can reset its validation filter. Cleanup sets all three to null.
        /// </summary>
        public Action<PayrollCrewSummaryResponseViewModel> _onSelectedCrewChanged;
        public Action _onSelectedCrewsChanged;
        public Action<PayrollValidationType> _onValidationFilterChanged;
        #endregion Delegates

        #region Fields


        private bool _hasCrewListAccess;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Read by the filter handlers, which copy it onto every row they put into the grid. It
        /// only ever turns true, once CheckCrewListAccess finds a menu named "Crew List" among the
        /// user's menus.
        /// </summary>
        public bool HasCrewListAccess
        {
            get { return _hasCrewListAccess; }
            set { Set(() => HasCrewListAccess, ref _hasCrewListAccess, value); }
        }
        /// <summary>
        /// Menus fetched for the current user. It doubles as a once-only flag for
        /// CheckCrewListAccess: while it is non-null the check is skipped.
        /// </summary>
        private List<MenuDetail> _menus;
        /// <summary>
        /// First vessel id of the last search, or null when the search had no vessel ids. It is
        /// only passed on in the navigation payload built by NavigateToCrewContract.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Filter object whose FilterChanged and FilterValidationChanged events rebuild the crew
        /// grid. OnInitialise creates and hooks it, GetCrewPayrollSummaryList recreates and hooks
        /// it again only if it has become null, and Cleanup unhooks it.
        /// </summary>
        private PayrollIncludeExludeFilter _includeExcludeTypeFilter;
        /// <summary>
        /// Gets or sets the IncludeExcludeType filter
        /// </summary>
        public PayrollIncludeExludeFilter IncludeExcludeTypeFilter
        {
            get { return _includeExcludeTypeFilter; }
            set
            {
                Set(() => IncludeExcludeTypeFilter, ref _includeExcludeTypeFilter, value);
            }
        }

        private string _vesselName;
        /// <summary>
        /// Gets or sets the vessel name
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        private string _periodDate;
        /// <summary>
        /// Gets or sets the Period Date
        /// </summary>
        public string PeriodDate
        {
            get { return _periodDate; }
            set { Set(() => PeriodDate, ref _periodDate, value); }
        }

        private string _vesselCurrency;

        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set { Set(() => VesselCurrency, ref _vesselCurrency, value); }
        }

        private bool _isStartDateColumnVisible;
        /// <summary>
        /// Gets or sets whether start date column visible
        /// </summary>
        public bool IsStartDateColumnVisible
        {
            get { return _isStartDateColumnVisible; }
            set { Set(() => IsStartDateColumnVisible, ref _isStartDateColumnVisible, value); }
        }

        /// <summary>
        /// Master list of every row from the last load or refresh. CrewGridList only ever holds a
        /// filtered subset of these same instances, so serial numbers, access flags and refreshed
        /// values written here show up in the grid without copying.
        /// </summary>
        private List<PayrollCrewSummaryResponseViewModel> _localCrewList;
        /// <summary>
        /// PpcId of the row that was selected just before a new search. The filter handlers
        /// reselect the row with this id after rebuilding the grid, so a selection survives a
        /// search and later filter changes as long as that row is still shown.
        /// </summary>
        private string _selectedPPCId;
        /// <summary>
        /// Gets or sets whether end date column visible
        /// </summary>
        private bool _isEndDateColumnVisible;
        public bool IsEndDateColumnVisible
        {
            get { return _isEndDateColumnVisible; }
            set { Set(() => IsEndDateColumnVisible, ref _isEndDateColumnVisible, value); }
        }

        /// <summary>
        /// Gets or sets whether department column visible
        /// </summary>
        private bool _isDepartmentVisible;
        public bool IsDepartmentVisible
        {
            get { return _isDepartmentVisible; }
            set { Set(() => IsDepartmentVisible, ref _isDepartmentVisible, value); }
        }

        /// <summary>
        /// Gets or sets a property IsPrepayrollStage
        /// </summary>
        private bool? _isPrepayrollStage;
        /// <summary>
        /// Null until the first search. SearchDetails then sets it to true exactly when the
        /// searched status equals the PrePayroll key value, and to false otherwise.
        /// </summary>
        public bool? IsPrepayrollStage
        {
            get { return _isPrepayrollStage; }
            set { Set(() => IsPrepayrollStage, ref _isPrepayrollStage, value); }
        }

        private bool _isPartialPayrollStage;
        /// <summary>
        /// True only when the loaded request's status is the PartialPayment key value and at least
        /// one loaded row has the Paid payment status. A load or refresh that returns no rows
        /// leaves the previous value in place.
        /// </summary>
        public bool IsPartialPayrollStage
        {
            get { return _isPartialPayrollStage; }
            set { Set(() => IsPartialPayrollStage, ref _isPartialPayrollStage, value); }
        }


        private CrewPayrollParameters_MV _payrollParameter;
        /// <summary>
        /// Gets or sets the crew payroll parameters
        /// </summary>
        public CrewPayrollParameters_MV PayrollParameter
        {
            get { return _payrollParameter; }
            set { Set(() => PayrollParameter, ref _payrollParameter, value); }
        }

        /// <summary>
        /// Gets or sets property CrewGridList.
        /// </summary>
        private SpecialisedObservableCollection<PayrollCrewSummaryResponseViewModel> _crewGridList;
        public SpecialisedObservableCollection<PayrollCrewSummaryResponseViewModel> CrewGridList
        {
            get { return _crewGridList; }
            set { Set(() => CrewGridList, ref _crewGridList, value); }
        }

        /// <summary>
        /// Gets or sets property AdditionalColumnsWrapper.
        /// </summary>
        private SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> _additionalColumnsWrapper;
        public SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set { Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }

        /// <summary>
        /// Gets or sets a property IsRankCategoryVisible.
        /// </summary>
        private bool _isRankCategoryVisible;
        public bool IsRankCategoryVisible
        {
            get { return _isRankCategoryVisible; }
            set { Set(() => IsRankCategoryVisible, ref _isRankCategoryVisible, value); }
        }

        /// <summary>
        /// Gets or sets a property IsVisibleCrewDetails.
        /// </summary>
        private bool _isVisibleCrewDetails;
        public bool IsVisibleCrewDetails
        {
            get { return _isVisibleCrewDetails; }
            set { Set(() => IsVisibleCrewDetails, ref _isVisibleCrewDetails, value); }
        }

        private bool _isVisibleOB;
        /// <summary>
        /// Set together with IsVisibleCrewDetails in SearchDetails, always to the opposite value,
        /// so exactly one of the two is true after a search.
        /// </summary>
        public bool IsVisibleOB
        {
            get { return _isVisibleOB; }
            set { Set(() => IsVisibleOB, ref _isVisibleOB, value); }
        }

        /// <summary>
        /// Gets or sets the SelectedCrew
        /// </summary>
        private PayrollCrewSummaryResponseViewModel _selectedCrew;
        /// <summary>
        /// Thread culture saved by SetCulture when it switches to the grid's language, then
        /// restored and cleared by RestoreCulture. Null means there is nothing to restore.
        /// </summary>
        private CultureInfo _cultureToRestore;
        /// <summary>
        /// Request built by the last search. RefreshPayrollSummaryList reuses it and writes PpcIds
        /// into it, the ExtraCrew filter takes its PayId, and NavigateToCrewContract reads its
        /// FromDate. Refresh and the extra crew fetch do nothing while it is null, and
        /// NavigateToCrewContract expects it to be set.
        /// </summary>
        private PayrollSummaryRequest_MV _request;
        public PayrollCrewSummaryResponseViewModel SelectedCrew
        {
            get { return _selectedCrew; }
            set { Set(() => SelectedCrew, ref _selectedCrew, value); }
        }

        /// <summary>
        /// Gets or sets the context menu actions
        /// </summary>
        public List<MenuItem> ContextMenuActions
        {
            get { return _contextMenuActions; }
            set { Set(() => ContextMenuActions, ref _contextMenuActions, value); }
        }

        private bool _isMissingCrewNoteVisible;
        public bool IsMissingCrewNoteVisible
        {
            get { return _isMissingCrewNoteVisible; }
            set { Set(() => IsMissingCrewNoteVisible, ref _isMissingCrewNoteVisible, value); }
        }

        /// <summary>
        /// Gets or sets the MismatchedCrewCount
        /// </summary>
        private int _mismatchedCrewCount;
        public int MismatchedCrewCount
        {
            get { return _mismatchedCrewCount; }
            set { Set(() => MismatchedCrewCount, ref _mismatchedCrewCount, value); }
        }

        /// <summary>
        /// Gets or sets the GridView Control Instance Provider 
        /// </summary>
        public IControlInstanceProvider GridView
        {
            get { return _gridView; }
            set { Set(() => GridView, ref _gridView, value); }
        }

        private string _clientName;
        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }


        public bool AdditionalInfo
        {
            get { return _additionalInfo; }
            set { Set(() => AdditionalInfo, ref _additionalInfo, value); }
        }

        private bool _isGrouping;

        public bool IsGrouping
        {
            get { return _isGrouping; }
            set
            {
                // Set returns true only when the value actually changes, so assigning the current
                // value does no regrouping. The grouping work is also skipped when the grid has no
                // rows or no View; the new flag is stored either way.
                if (Set(() => IsGrouping, ref _isGrouping, value))
                {
                    // Crew Grid View
                    if ((CrewGridList != null) && (CrewGridList.View != null) && CrewGridList.Any())
                    {
                        // Earlier grouping and sorting are removed first, so switching on and off
                        // repeatedly never stacks duplicate descriptions on the View.
                        CrewGridList.View.GroupDescriptions.Clear();
                        CrewGridList.View.SortDescriptions.Clear();

                        if (IsGrouping)
                        {
                            CrewGridList.View.GroupDescriptions.Add(new PropertyGroupDescription("GroupByCrewNatBalance"));

                            // Crews with a single row get a null group key, so they all share that
                            // null key instead of a per-crew label.
                            CrewGridList.GroupBy(x => x.CrewId).ToList()
                            .Where(x => x.Count() == 1)
                            .SelectMany(x => x.ToList())
                            .ToList().ForEach(x => x.GroupByCrewNatBalance = null);

                            // Crews with two or more rows under the same CrewId share one label
                            // built from name, Nat, opening and accumulated balance. Each balance
                            // is formatted with two decimals in the current culture, so a
                            // GroupRolloverBalance of 1500.5 shows as Opening Bal: 1500.50. Every
                            // row of such a crew gets identical text, which is what places them in
                            // one group.
                            CrewGridList.GroupBy(x => x.CrewId).ToList()
                            .Where(x => x.Count() > 1)
                            .SelectMany(x => x.ToList())
                            .ToList()
                            .ForEach(x => x.GroupByCrewNatBalance =
                            (x.CrewFullName +
                            "         Nat: " + x.NatId +
                            "         Opening Bal: " + string.Format("{0:0.00}", x.GroupRolloverBalance) +
                            "         Accu Bal: " + string.Format("{0:0.00}", x.GroupAccumulatedAmount)
                            ));

                            // Sorting ascending on the same key keeps each crew's group together,
                            // with groups in label order.
                            CrewGridList.View.SortDescriptions.Add(new SortDescription("GroupByCrewNatBalance", ListSortDirection.Ascending));
                        }
                        else
                        {
                            // Clearing every key means a later regrouping starts again from null
                            // keys on all rows.
                            CrewGridList.ToList().ForEach(x => x.GroupByCrewNatBalance = null);
                        }
                        // Refresh makes the View re-read the keys, because they were written onto
                        // the items after the descriptions were added.
                        CrewGridList.View.Refresh();
                    }

                }
            }
        }

        private bool _isMultiVesselClient;
        private bool _additionalInfo = true;
        public bool IsMultiVesselClient
        {
            get { return _isMultiVesselClient; }
            set { Set(() => IsMultiVesselClient, ref _isMultiVesselClient, value); }
        }

        /// <summary>
        /// Gets or sets a property IsExtraCrewGridVisible.
        /// </summary>
        private bool _isExtraCrewGridVisible;
        public bool IsExtraCrewGridVisible
        {
            get { return _isExtraCrewGridVisible; }
            set { Set(() => IsExtraCrewGridVisible, ref _isExtraCrewGridVisible, value); }
        }

        /// <summary>
        /// Gets or sets property ExtraCrewPayrollSummaryResponseList.
        /// </summary>
        private SpecialisedObservableCollection<PayrollExtraCrewSummaryResponseViewModel> _extraCrewPayrollSummaryResponseList;

        public SpecialisedObservableCollection<PayrollExtraCrewSummaryResponseViewModel> ExtraCrewPayrollSummaryResponseList
        {
            get { return _extraCrewPayrollSummaryResponseList; }
            set { Set(() => ExtraCrewPayrollSummaryResponseList, ref _extraCrewPayrollSummaryResponseList, value); }
        }

        /// <summary>
        /// Gets or sets data required to fetch extra crew summary of pay period.
        /// </summary>
        private ExtraCrewSummaryRequest _fetchExtraCrewSummaryRequest;

        /// <summary>
        /// Gets or sets property ExtraCrewAdditionalColumnsWrapper.
        /// </summary>
        private SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> _extraCrewAdditionalColumnsWrapper;

        public SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> ExtraCrewAdditionalColumnsWrapper
        {
            get { return _extraCrewAdditionalColumnsWrapper; }
            set { Set(() => ExtraCrewAdditionalColumnsWrapper, ref _extraCrewAdditionalColumnsWrapper, value); }
        }

        private int _listItemCount;
        /// <summary>
        /// Gets or sets a count of list items depending on filter applied.
        /// </summary>
        public int ListItemCount
        {
            get { return _listItemCount; }
            set { Set(() => ListItemCount, ref _listItemCount, value); }
        }

        /// <summary>
        /// Gets or sets a property IsExtraCrewRankCategoryVisible.
        /// </summary>
        private bool _isExtraCrewRankCategoryVisible;
        public bool IsExtraCrewRankCategoryVisible
        {
            get { return _isExtraCrewRankCategoryVisible; }
            set { Set(() => IsExtraCrewRankCategoryVisible, ref _isExtraCrewRankCategoryVisible, value); }
        }

        /// <summary>
        /// Gets or sets a property IsExtraCrewDepartmentVisible.
        /// </summary>
        private bool _isExtraCrewDepartmentVisible;
        public bool IsExtraCrewDepartmentVisible
        {
            get { return _isExtraCrewDepartmentVisible; }
            set { Set(() => IsExtraCrewDepartmentVisible, ref _isExtraCrewDepartmentVisible, value); }
        }

        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        /// <summary>
		/// Gets the SetSelectedColumnsNumber Method
		/// </summary>
		public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            // The command parameter is expected to be the toggled wrapper.
            // SetSelectedColumnsNumber ignores null and anything that is not a
            // GrossPayrollAdditionalColumnsWrapper.
            get { return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber)); }
        }

        private RelayCommand<PayrollCrewSummaryResponseViewModel> _navigateToCrewContractCommand;
        /// <summary>
        /// Gets the NavigateToCrewContract Method
        /// </summary>
        public RelayCommand<PayrollCrewSummaryResponseViewModel> NavigateToCrewContractCommand
        {
            get { return _navigateToCrewContractCommand ?? (_navigateToCrewContractCommand = new RelayCommand<PayrollCrewSummaryResponseViewModel>(NavigateToCrewContract)); }
        }


        /// <summary>
        /// Gets the relay command view the crew summary data
        /// </summary>
        private RelayCommand _viewCrewSummaryCommand;
        public RelayCommand ViewCrewSummaryCommand
        {
            get { return _viewCrewSummaryCommand; }
            set { Set(() => ViewCrewSummaryCommand, ref _viewCrewSummaryCommand, value); }
        }

        /// <summary>
        /// Gets the relay command to open the sync crew details 
        /// </summary>

        private RelayCommand _navigateToSyncMismatchCrewCommand;

        public RelayCommand NavigateToSyncMismatchCrewCommand
        {
            get { return _navigateToSyncMismatchCrewCommand; }
            set { Set(() => NavigateToSyncMismatchCrewCommand, ref _navigateToSyncMismatchCrewCommand, value); }
        }


        private RelayCommand _exportToExcelCommand;
        private RelayCommand _exportPortageToExcelCommand;
        private IControlInstanceProvider _gridView;
        private List<MenuItem> _contextMenuActions;

        public RelayCommand ExportToExcelCommand
        {
            get
            {
                // Enabled only while CrewGridList has rows. RaiCommandChanged makes the grid
                // re-query this after each load, refresh and filter rebuild.
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(() => ExportToExcel(), () => CanExportToExcel()));
            }
        }
        public RelayCommand ExportPortageToExcelCommand
        {
            get
            {
                // Enabled only while the current PayrollParameter has a non-blank PayId.
                return _exportPortageToExcelCommand ?? (_exportPortageToExcelCommand = new RelayCommand(() => ExportPortageToExcel(), () => CanExporttPortageToExcel()));
            }
        }


        #endregion Properties

        #region Constructor
        /// <summary>
        /// Registers for the "SearchCrewDetails" message, so each CrewPayrollParameters_MV sent
        /// with that token starts a search; Cleanup unregisters with the same token and handler.
        /// The delegates are stored before the grid collection is hooked to the handlers that call
        /// them.
        /// </summary>
        public CrewOnBoardDetailsViewModel_MV(INavigationContext context, Action<PayrollCrewSummaryResponseViewModel> selectedCrewChanged, Action selectedCrewsChanged, Action<PayrollValidationType> onValidationFilterChanged, string vesselCurrency) : base(context)
        {
            // Initialise
            OnInitialise();
            // Copied onto every row created by later loads and full refreshes.
            this.VesselCurrency = vesselCurrency;
            // Set delegate method
            _onSelectedCrewChanged = selectedCrewChanged;
            _onSelectedCrewsChanged = selectedCrewsChanged;

            _onValidationFilterChanged = onValidationFilterChanged;

            // Messeage Register
            Messenger.Default.Register<CrewPayrollParameters_MV>(this, "SearchCrewDetails", SearchDetails);

            // Initialise collection
            if (CrewGridList == null)
            {
                // Selection events of this first collection are hooked here. Each later load
                // replaces the collection and hooks the new one the same way.
                CrewGridList = new SpecialisedObservableCollection<PayrollCrewSummaryResponseViewModel>();
                CrewGridList.OnSelectedItemChanged += CrewSelectionChanged;
                CrewGridList.OnSelectedItemsChanged += OnCrewGridListSelectedItemsChanged;
            }


            //Initialise Additional Column
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper>(EnumsHelper.GetValues<CrewOnboardAdditionalColumn>().Select(x => new GrossPayrollAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).ToList());

            // Both column lists get one wrapper per enum value, all unselected, so every optional
            // column starts hidden until a wrapper is toggled through
            // AdditionalColumnCheckUncheckedCommand.
            ExtraCrewAdditionalColumnsWrapper = new SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper>(EnumsHelper.GetValues<ExtraCrewAdditionalColumn>().Select(x => new GrossPayrollAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).ToList());

        }
        #endregion Constructor


        #region Design Time Constructor
        /// <summary>
        /// <see cref="BaseViewModel"/>
        /// </summary>
        public CrewOnBoardDetailsViewModel_MV()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Parameterless constructor built on the design context. It runs the same
            // initialisation but registers no message, creates no grid collection or column lists,
            // and stores no callbacks.
            if (IsInDesignMode)
            {

            }
            OnInitialise();
        }
        #endregion Design Time Constructor

        private bool CanExporttPortageToExcel()
        {
            return PayrollParameter != null && !string.IsNullOrWhiteSpace(PayrollParameter.PayId);
        }

        /// <summary>
        /// Method to request the portage excel generation
        /// </summary>
        private async void ExportPortageToExcel()
        {
            // Sends a one-entry batch holding the current PayId to the portage generation service.
            // When run from the command, CanExecute has already required PayrollParameter and a
            // non-blank PayId.
            List<PayrollPeriodRequest> payrollExcelRequest = new List<PayrollPeriodRequest>();
            payrollExcelRequest.Add(new PayrollPeriodRequest() { PayId = PayrollParameter.PayId });
            List<DataServices.Shared.Contracts.Common.Lookup> portageSendResponse = null;

            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                portageSendResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollPortageExcelBatch_MV(payrollExcelRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Success is judged only by the response holding at least one lookup. A cancelled call
            // leaves the response null, so cancellation also ends in the error alert.
            if (portageSendResponse != null && portageSendResponse.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Portage generate process request initialized successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Portage generate process request initialized failed.");
            }
        }
        /// <summary>
        /// Method to Get Menu
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task CheckCrewListAccess(CancellationToken token)
        {
            // _menus is set to an empty list before the await, so the fetch runs at most once per
            // instance, even if this is entered again while the call is in flight. If the call is
            // cancelled, the list stays empty, access stays false and nothing retries.
            if (_menus == null)
            {
                _menus = new List<MenuDetail>();
                AddIsBusy();
                try
                {
                    _menus = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Access is granted by an exact, case-sensitive match on the menu name. Nothing in
                // this class sets it back to false.
                if (_menus.Any(x => x.MenuName == "Crew List"))
                {
                    HasCrewListAccess = true;
                }
            }
        }
        /// <summary>
        /// Execute the initialisation
        /// </summary>
        private void OnInitialise()
        {
            // The provider is created with a callback that raises PropertyChanged for GridView.
            // ExportToExcel and SetCulture later read the grid from it through
            // CastInstanceAs<VGridView>.
            GridView = ControlInstanceProvider.GetNewProvider(() => RaisePropertyChanged(() => GridView));
            IncludeExcludeTypeFilter = new PayrollIncludeExludeFilter();
            IncludeExcludeTypeFilter.FilterChanged += OnSelectedFilterChanged;
            IncludeExcludeTypeFilter.FilterValidationChanged += OnSelectedFilterValidationChanged;
            // The access check is started but not awaited, so construction finishes before the
            // menu call does. Rows put into the grid before it completes carry HasCrewListAccess
            // false until the grid is next rebuilt.
            var task = CheckCrewListAccess(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Method to set selected column's number.
        /// </summary>
        private void SetSelectedColumnsNumber(object item)
        {
            // Recounts the selected wrappers in the column list of whichever grid is showing, then
            // turns the one visibility flag that matches the toggled column on or off. For
            // example, ticking Department while the main grid shows sets IsDepartmentVisible to
            // true and, if two wrappers are now ticked, SelectedItemCount to 2. Toggling an enum
            // value with no flag here only changes the count.
            GrossPayrollAdditionalColumnsWrapper columnsWrapper = null;
            if (item != null)
            {
                columnsWrapper = item as GrossPayrollAdditionalColumnsWrapper;
            }

            // IsExtraCrewGridVisible picks the list. The main grid uses
            // CrewOnboardAdditionalColumn values and the extra crew grid uses
            // ExtraCrewAdditionalColumn values; the type checks keep one enum from being read as
            // the other.
            if (!this.IsExtraCrewGridVisible)
            {
                if ((this.CrewGridList != null) && (this.AdditionalColumnsWrapper != null) && (columnsWrapper != null))
                {
                    // The count is recomputed from all wrappers rather than adjusted by one, so it
                    // stays right however the flags were changed.
                    this.AdditionalColumnsWrapper.SelectedItemCount = this.AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                    if (columnsWrapper.AdditionalColumn is CrewOnboardAdditionalColumn && ((CrewOnboardAdditionalColumn)columnsWrapper.AdditionalColumn) == CrewOnboardAdditionalColumn.RankCategory)
                    {
                        this.IsRankCategoryVisible = columnsWrapper.IsSelected;
                    }
                    else if (columnsWrapper.AdditionalColumn is CrewOnboardAdditionalColumn && ((CrewOnboardAdditionalColumn)columnsWrapper.AdditionalColumn) == CrewOnboardAdditionalColumn.StartDate)
                    {
                        this.IsStartDateColumnVisible = columnsWrapper.IsSelected;
                    }
                    else if (columnsWrapper.AdditionalColumn is CrewOnboardAdditionalColumn && ((CrewOnboardAdditionalColumn)columnsWrapper.AdditionalColumn) == CrewOnboardAdditionalColumn.EndDate)
                    {
                        this.IsEndDateColumnVisible = columnsWrapper.IsSelected;
                    }
                    else if (columnsWrapper.AdditionalColumn is CrewOnboardAdditionalColumn && ((CrewOnboardAdditionalColumn)columnsWrapper.AdditionalColumn) == CrewOnboardAdditionalColumn.Department)
                    {
                        this.IsDepartmentVisible = columnsWrapper.IsSelected;
                    }
                }
            }
            else
            {
                // While the extra crew list has not been fetched, nothing here is updated, even
                // though the wrapper's own IsSelected may already have changed.
                if ((this.ExtraCrewPayrollSummaryResponseList != null) && (this.ExtraCrewAdditionalColumnsWrapper != null) && (columnsWrapper != null))
                {
                    this.ExtraCrewAdditionalColumnsWrapper.SelectedItemCount = this.ExtraCrewAdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                    if (columnsWrapper.AdditionalColumn is ExtraCrewAdditionalColumn && ((ExtraCrewAdditionalColumn)columnsWrapper.AdditionalColumn) == ExtraCrewAdditionalColumn.RankCategory)
                    {
                        this.IsExtraCrewRankCategoryVisible = columnsWrapper.IsSelected;
                    }
                    else if (columnsWrapper.AdditionalColumn is ExtraCrewAdditionalColumn && ((ExtraCrewAdditionalColumn)columnsWrapper.AdditionalColumn) == ExtraCrewAdditionalColumn.Department)
                    {
                        this.IsExtraCrewDepartmentVisible = columnsWrapper.IsSelected;
                    }
                }
            }
        }

        /// <summary>
        /// Method to navigate to contract page
        /// </summary>
        private void NavigateToCrewContract(PayrollCrewSummaryResponseViewModel SelectedCrew)
        {
            // Uses the command parameter, which shadows the SelectedCrew property; a null
            // parameter does nothing. The payload carries the vessel from the last search, the
            // period text, the vessel name, the row's Entity and the period start date from
            // _request.
            if (SelectedCrew != null)
            {
                Dictionary<string, object> payload = new Dictionary<string, object>();
                payload.Add("VesselId", _vesselId);
                payload.Add("PayRollPeriodDate", this.PeriodDate);
                payload.Add("VesselName", this.VesselName);
                payload.Add("CrewDetail", SelectedCrew.Entity);
                payload.Add("PayRollPeriodStartDate",this._request.FromDate);
                VMService.ModuleNavigationService.GrossPayroll.NavigateToEarningsAndContributionsDialogView_MV(NavigationContext, payload);
            }
        }

        /// <summary>
        /// Method to Handle Crew Grid View Selection Changed
        /// </summary>
        private void CrewSelectionChanged(PayrollCrewSummaryResponseViewModel selectedCrew)
        {
            // Forwards the collection's single-selection change to the owner, if a callback was
            // given.
            if (_onSelectedCrewChanged != null)
            {
                _onSelectedCrewChanged(selectedCrew);
            }
        }

        private void OnCrewGridListSelectedItemsChanged()
        {
            _onSelectedCrewsChanged?.Invoke();
        }

        /// <summary>
        /// Search The Crew Details
        /// </summary>
        /// <param name="parameters">As Payroll Parameters</param>
        private void SearchDetails(CrewPayrollParameters_MV parameters)
        {
            // Turning grouping off first clears the group descriptions and keys on the grid that
            // is about to be replaced.
            this.IsGrouping = false;
            // The current selection's PpcId is saved before anything changes, so the filter
            // handlers can reselect that row in the new results.
            _selectedPPCId = CrewGridList != null && CrewGridList.SelectedItem != null ? CrewGridList.SelectedItem.PpcId : null;
            this.PayrollParameter = parameters;
            // The inner assignment sets IsVisibleOB first, and its negation goes to
            // IsVisibleCrewDetails. A blank status or the Closed key value shows OB and hides crew
            // details; any other status does the reverse.
            this.IsVisibleCrewDetails = !(this.IsVisibleOB = string.IsNullOrWhiteSpace(parameters.PayrollStatus) || parameters.PayrollStatus == EnumsHelper.GetKeyValue(PayrollStatus.Closed));
            var request = new PayrollSummaryRequest_MV()
            {
                PayId = parameters.PayId,
                VesselIds = parameters.VesselIds,
                FromDate = parameters.FromDate,
                ToDate = parameters.ToDate,
                StatusId = parameters.PayrollStatus,
                ClientId = parameters.ClientId
            };
            // Only the first vessel id is kept, for navigation, although the request carries all
            // of them.
            this._vesselId = parameters.VesselIds != null ? parameters.VesselIds.FirstOrDefault() : null;
            this.IsPrepayrollStage = parameters.PayrollStatus == EnumsHelper.GetKeyValue(PayrollStatus.PrePayroll);
            this._request = request;
            // The load is not awaited, so SearchDetails returns at once and the grid updates when
            // the service call finishes.
            var task = this.GetCrewPayrollSummaryList(request);
        }

        /// <summary>
        /// Get the Crew Payroll Summary List
        /// </summary>
        /// <param name="request">As PayrollSummaryRequest</param>
        /// <returns>Returns  Task Result</returns>
        private async Task GetCrewPayrollSummaryList(PayrollSummaryRequest_MV request)
        {
            // Initialise filter
            if (IncludeExcludeTypeFilter == null)
            {
                IncludeExcludeTypeFilter = new PayrollIncludeExludeFilter();
                IncludeExcludeTypeFilter.FilterChanged += OnSelectedFilterChanged;
                IncludeExcludeTypeFilter.FilterValidationChanged += OnSelectedFilterValidationChanged;
            }
            // Loads rows for a new search and rebuilds the grid from them. The filter is reset
            // first. The service is only called when the request names at least one vessel;
            // otherwise, and on cancellation, the response stays null and the grid ends up empty.
            IncludeExcludeTypeFilter.ResetFilter();

            List<PayrollCrewSummaryResponse> response = null;

            // The previous token is released and a new one is created for this load; that token is
            // the one passed to the service call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                if (request != null && request.VesselIds != null && request.VesselIds.Any())
                {
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewPayrollSummaryList_MV(request, token);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                // RemoveIsBusy in finally balances AddIsBusy even when the call fails or is
                // cancelled.
                RemoveIsBusy();
            }
            if (CrewGridList != null)
            {
                // The old collection is unhooked before it is cleaned up and dropped, so it cannot
                // raise selection callbacks into this view model afterwards. A brand new
                // collection is then bound in its place.
                CrewGridList.OnSelectedItemChanged -= CrewSelectionChanged;
                CrewGridList.OnSelectedItemsChanged -= OnCrewGridListSelectedItemsChanged;
                CrewGridList.Cleanup();
                CrewGridList = null;
            }
            CrewGridList = new SpecialisedObservableCollection<PayrollCrewSummaryResponseViewModel>();
            CrewGridList.OnSelectedItemChanged += CrewSelectionChanged;
            CrewGridList.OnSelectedItemsChanged += OnCrewGridListSelectedItemsChanged;
            // Create local collection copy
            if (_localCrewList == null)
            {
                _localCrewList = new List<PayrollCrewSummaryResponseViewModel>();
            }
            // The master list is emptied even when the response is null, so a failed or cancelled
            // load shows no rows rather than rows from the previous search.
            _localCrewList.Clear();

            if (response != null && response.Any())
            {
                _localCrewList.AddRange(response.Select(x => new PayrollCrewSummaryResponseViewModel(x, NavigationContext)
                {
                    ClientId = request.ClientId,
                    PayPeriodStartDate = request.FromDate,
                    VesselCurrency = VesselCurrency,
                }));

                // Update overdue status, Status to "On Board" and set the Pending Payment status 
                _localCrewList.ForEach(x =>
             {
                 // Each row's status helpers run with the request's date range, after the row has
                 // received the request's client, period start and the vessel currency.
                 x.SetOverDue(request.FromDate, request.ToDate);
                 x.SetStatus();
                 x.SetShowLeaverIcon();
             });

                // The conditional operator binds more loosely than &&, so the test is "status is
                // PartialPayment and the list is not null"; only then are the rows searched for a
                // Paid payment status.
                IsPartialPayrollStage = request.StatusId == EnumsHelper.GetKeyValue(PayrollStatus.PartialPayment) && _localCrewList != null ? _localCrewList.Any(x => x.PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.Paid)) : false;
            }

            // Select the earnings data based on the current filter
            OnSelectedFilterChanged(PayrollIncludeExcludeType.ActiveInPayroll);

            if (IncludeExcludeTypeFilter != null)
            {
                // The ActiveInPayroll rebuild has already filled the grid; the owner is then told
                // to start from the All validation filter.
                _onValidationFilterChanged(PayrollValidationType.All);
            }

            RaiCommandChanged();
        }


        /// <summary>
        /// Refresh the Crew list in Grid And Raise the Command Changed based on condition .
        /// </summary>
        /// <param name="ppcId">As list of PPC ids</param>
        /// <returns>Returns  Task Result</returns>
        public async Task RefreshPayrollSummaryList(List<string> ppcId = null)
        {
            // Reloads rows for the last search without creating a new grid collection. With
            // PpcIds, only those rows are fetched and their values are copied onto the matching
            // existing instances; without them, the whole master list is reloaded. Nothing happens
            // before the first search.
            if (_request != null)
            {
                if (ppcId != null && ppcId.Any())
                {
                    // PpcIds is written into the shared _request, so a full refresh resets it to
                    // null; otherwise one partial refresh would narrow every later call.
                    _request.PpcIds = ppcId;
                }
                else
                {
                    _request.PpcIds = null;
                }

                List<PayrollCrewSummaryResponse> response = null;

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                try
                {
                    if (_request != null && _request.VesselIds != null && _request.VesselIds.Any())
                    {
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewPayrollSummaryList_MV(_request, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (_localCrewList == null)
                {
                    _localCrewList = new List<PayrollCrewSummaryResponseViewModel>();
                }

                // A full refresh empties the list before the response is checked, so a failed or
                // cancelled full refresh shows no rows. A partial refresh keeps every row it did
                // not get back.
                if (ppcId == null)
                {
                    _localCrewList.Clear();
                }

                if (response != null && response.Any())
                {
                    if (ppcId == null)
                    {
                        _localCrewList.AddRange(response.Select(x => new PayrollCrewSummaryResponseViewModel(x, NavigationContext)
                        {
                            ClientId = _request.ClientId,
                            PayPeriodStartDate = _request.FromDate,
                            VesselCurrency=VesselCurrency,
                        }));
                        // New rows from a full refresh get their leaver icon right away; the loop
                        // below then runs all three status helpers on every row.
                        _localCrewList.ForEach(c=>c.SetShowLeaverIcon());
                    }
                    else
                    {
                        foreach (var item in response)
                        {
                            // Returned rows whose PpcId is not in the master list are ignored, so
                            // a partial refresh can update rows but never add them.
                            if(_localCrewList.Any(x => x.PpcId == item.PpcId))
                            {
                                var selectedCrew = _localCrewList.FirstOrDefault(x => x.PpcId == item.PpcId);

                                // Only balances, amounts, onboard days, overtime hours, exclusion,
                                // leaver and payment status are copied; other fields keep their
                                // earlier values. ClearIsDirty runs last so that these assignments
                                // do not leave the row marked as changed.
                                selectedCrew.RollOverBalance = item.RollOverBalance;
                                selectedCrew.AccumulatedAmount = item.AccumulatedAmount;

                                selectedCrew.OnboardDays = item.OnboardDays;
                                selectedCrew.OvertimeHours = item.OvertimeHours;
                                selectedCrew.IsExcluded = item.IsExcluded;
                                selectedCrew.IsLeaver = item.IsLeaver;
                                selectedCrew.PaymentStatusId = item.PaymentStatusId;

                                selectedCrew.EstContractualEarning = item.EstContractualEarning;
                                selectedCrew.Earnings = item.Earnings;
                                selectedCrew.Deduction = item.Deduction;
                                selectedCrew.Expenses = item.Expenses;
                                selectedCrew.Contribution = item.Contribution;

                                selectedCrew.Balance = item.Balance;
                                selectedCrew.FinalBalance = item.FinalBalance;

                                selectedCrew.SetShowLeaverIcon();
                                // Reset the Dirty Flag

                                selectedCrew.ClearIsDirty();
                            };
                        }
                    }

                    // Update overdue status, Status to "On Board" and set the Pending Payment status 
                    _localCrewList.ToList().ForEach(x =>
                  {
                      // The status helpers run on every row, not only the refreshed ones, with the
                      // date range of the last search.
                      x.SetOverDue(_request.FromDate, _request.ToDate);
                      x.SetStatus();
                      x.SetShowLeaverIcon();
                  });

                    IsPartialPayrollStage = _request.StatusId == EnumsHelper.GetKeyValue(PayrollStatus.PartialPayment) && _localCrewList != null ? _localCrewList.Any(x => x.PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.Paid)) : false;
                }



                // Select the earnings data based on the current filter; a refresh keeps the
                // choice the filter shows rather than going back to active crew.
                OnSelectedFilterChanged(IncludeExcludeTypeFilter?.IsExcluded == true ? PayrollIncludeExcludeType.Excluded
                    : IncludeExcludeTypeFilter?.IsCrewOnBoard == true ? PayrollIncludeExcludeType.CrewOnboard
                    : PayrollIncludeExcludeType.ActiveInPayroll);

                if (IncludeExcludeTypeFilter != null)
                {
                    _onValidationFilterChanged(PayrollValidationType.All);
                }

                RaiCommandChanged();
            }
        }

        /// <summary>
        /// Get the selected include exclude changed
        /// </summary>
        /// <param name="filterType">As PayrollIncludeExcludeType</param>
        private void OnSelectedFilterChanged(PayrollIncludeExcludeType filterType)
        {
            // Rebuilds CrewGridList from the master list for the chosen filter, or switches to the
            // extra crew grid and fetches it. Serial numbers restart at 1 on each rebuild and are
            // written onto the shared row instances. For example, with five rows of which two are
            // excluded, ActiveInPayroll with All gives three rows numbered 1 to 3, while Excluded
            // with All gives the other two numbered 1 and 2.
            if (filterType != PayrollIncludeExcludeType.ExtraCrew)
            {
                if (CrewGridList != null)
                {
                    CrewGridList.Clear();

                    if (_localCrewList != null)
                    {
                        IsExtraCrewGridVisible = false;
                        if (filterType == PayrollIncludeExcludeType.ActiveInPayroll)
                        {
                            // The filter's All, AwaitingValidation and Validated flags are tested
                            // in that order, and the first true one wins; if none is true, the
                            // grid stays empty. AwaitingValidation keeps rows that are not
                            // approved, and Validated keeps only approved ones.
                            int srNo = 1;
                            if (_localCrewList.Any(x => !x.IsExcluded))
                            {
                                if (IncludeExcludeTypeFilter.All)
                                {
                                    _localCrewList.Where(x => !x.IsExcluded).ToList().ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                    CrewGridList.AddRange(_localCrewList.Where(x => !x.IsExcluded));
                                }
                                else if (IncludeExcludeTypeFilter.AwaitingValidation)
                                {
                                    _localCrewList.Where(x => !x.IsExcluded && !x.IsApproved).ToList().ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                    CrewGridList.AddRange(_localCrewList.Where(x => !x.IsExcluded && !x.IsApproved));
                                }
                                else if (IncludeExcludeTypeFilter.Validated)
                                {
                                    _localCrewList.Where(x => !x.IsExcluded && x.IsApproved).ToList().ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                    CrewGridList.AddRange(_localCrewList.Where(x => !x.IsExcluded && x.IsApproved));
                                }
                            }
                        }
                        else if (filterType == PayrollIncludeExcludeType.CrewOnboard)
                        {
                            // CrewOnboard shows every row, excluded or not, with no validation
                            // sub-filter.
                            if (_localCrewList.Any())
                            {
                                int srNo = 1;
                                _localCrewList.ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                CrewGridList.AddRange(_localCrewList);
                            }
                        }
                        else if (filterType == PayrollIncludeExcludeType.Excluded)
                        {
                            // Excluded applies the same validation sub-filter as ActiveInPayroll,
                            // but to excluded rows only.
                            if (_localCrewList.Any(x => x.IsExcluded))
                            {
                                int srNo = 1;

                                if (IncludeExcludeTypeFilter.All)
                                {
                                    _localCrewList.Where(x => x.IsExcluded).ToList().ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                    CrewGridList.AddRange(_localCrewList.Where(x => x.IsExcluded));
                                }
                                else if (IncludeExcludeTypeFilter.AwaitingValidation)
                                {
                                    _localCrewList.Where(x => x.IsExcluded && !x.IsApproved).ToList().ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                    CrewGridList.AddRange(_localCrewList.Where(x => x.IsExcluded && !x.IsApproved));
                                }
                                else if (IncludeExcludeTypeFilter.Validated)
                                {
                                    _localCrewList.Where(x => x.IsExcluded && x.IsApproved).ToList().ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                    CrewGridList.AddRange(_localCrewList.Where(x => x.IsExcluded && x.IsApproved));
                                }
                            }
                        }
                    }
                    // The first row is selected and counted before the saved row is looked up. If
                    // _selectedPPCId is set but no shown row has that id, FirstOrDefault returns
                    // null and the grid ends up with no selection.
                    CrewGridList.SelectedItem = CrewGridList.FirstOrDefault();
                    this.ListItemCount = CrewGridList.ItemsCount;

                    // Set the selected Crew
                    if (!string.IsNullOrWhiteSpace(_selectedPPCId))
                    {
                        CrewGridList.SelectedItem = CrewGridList.FirstOrDefault(x => x.PpcId == _selectedPPCId);
                    }

                    RaiCommandChanged();
                }
            }
            else if (filterType == PayrollIncludeExcludeType.ExtraCrew)
            {
                this.IsExtraCrewGridVisible = true;
                if (this._request != null)
                {
                    // The extra crew request needs only the PayId of the last search. Without a
                    // search, the extra grid is still made visible but nothing is fetched.
                    this._fetchExtraCrewSummaryRequest = new ExtraCrewSummaryRequest()
                    {
                        PayId = this._request.PayId,
                    };
                    this.FetchExtraCrewDetails();
                }
            }
        }

        /// <summary>
        /// Method to fetch data of extra crew from server
        /// </summary>
        private async void FetchExtraCrewDetails()
        {
            // Fetches extra crew rows for the current PayId. The token is obtained after releasing
            // the previous one, and the call's result fills a new collection.
            if (this._fetchExtraCrewSummaryRequest != null)
            {
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.GetCurrentCancellationToken();

                List<PayrollExtraCrewSummaryResponse> extraCrewDetails = new List<PayrollExtraCrewSummaryResponse>();
                // The collection is replaced before the await, so the extra grid is empty while
                // the call runs. ListItemCount becomes 0 if the call returns nothing or is
                // cancelled.
                this.ExtraCrewPayrollSummaryResponseList = new SpecialisedObservableCollection<PayrollExtraCrewSummaryResponseViewModel>();

                this.AddIsBusy();
                try
                {
                    //fetching summary of extra crew
                    extraCrewDetails = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetExtraCrewPayrollSummaryList_MV(this._fetchExtraCrewSummaryRequest, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
                if (extraCrewDetails != null && extraCrewDetails.Any())
                {
                    // Create View Model list from fetched details
                    this.ExtraCrewPayrollSummaryResponseList.AddRange(extraCrewDetails.Select(x => new PayrollExtraCrewSummaryResponseViewModel(x, NavigationContext)));
                    //selecting first record
                    this.ExtraCrewPayrollSummaryResponseList.SelectedItem = this.ExtraCrewPayrollSummaryResponseList.FirstOrDefault();
                    //adding serial number to records
                    int srNo = 1;
                    // Rows are numbered 1 to n in the order the service returned them, after the
                    // first one has been selected.
                    this.ExtraCrewPayrollSummaryResponseList.ToList().ForEach(x =>
                    {
                        x.SerialNumber = srNo;
                        srNo++;
                    });
                }
                this.ListItemCount = this.ExtraCrewPayrollSummaryResponseList.Count;
            }
        }

        /// <summary>
        /// Get the selected include exclude changed
        /// </summary>
        /// <param name="filterType">
        /// As PayrollIncludeExcludeType
        /// filter Type
        /// </param>
        /// <param name="validationFilterType">
        /// As PayrollValidationType 
        /// Validation Filter Type
        /// </param>
        private void OnSelectedFilterValidationChanged(PayrollIncludeExcludeType filterType, PayrollValidationType validationFilterType)
        {
            // Handles the filter's validation change, which carries both the include/exclude type
            // and the validation choice. Only ActiveInPayroll and Excluded are handled; for any
            // other type the grid is cleared and left empty. For the same choices, the row sets
            // match those built in OnSelectedFilterChanged.
            if (CrewGridList != null)
            {
                CrewGridList.Clear();
                switch (filterType)
                {
                    case PayrollIncludeExcludeType.ActiveInPayroll:
                        if (_localCrewList?.Any(x => !x.IsExcluded) == true)
                        {
                            int srNo = 1;
                            switch (validationFilterType)
                            {
                                case PayrollValidationType.All:
                                    _localCrewList.Where(x => !x.IsExcluded).ToList().ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                    CrewGridList.AddRange(_localCrewList.Where(x => !x.IsExcluded));
                                    break;
                                case PayrollValidationType.AwaitingValidation:
                                    _localCrewList.Where(x => !x.IsExcluded && !x.IsApproved).ToList().ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                    CrewGridList.AddRange(_localCrewList.Where(x => !x.IsExcluded && !x.IsApproved));
                                    break;
                                case PayrollValidationType.Validated:
                                    _localCrewList.Where(x => !x.IsExcluded && x.IsApproved).ToList().ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                    CrewGridList.AddRange(_localCrewList.Where(x => !x.IsExcluded && x.IsApproved));
                                    break;
                            }
                        }
                        break;
                    case PayrollIncludeExcludeType.Excluded:
                        if (_localCrewList?.Any(x => x.IsExcluded) == true)
                        {
                            int srNo = 1;
                            switch (validationFilterType)
                            {
                                case PayrollValidationType.All:
                                    _localCrewList.Where(x => x.IsExcluded).ToList().ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                    CrewGridList.AddRange(_localCrewList.Where(x => x.IsExcluded));
                                    break;
                                case PayrollValidationType.AwaitingValidation:
                                    _localCrewList.Where(x => x.IsExcluded && !x.IsApproved).ToList().ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                    CrewGridList.AddRange(_localCrewList.Where(x => x.IsExcluded && !x.IsApproved));
                                    break;
                                case PayrollValidationType.Validated:
                                    _localCrewList.Where(x => x.IsExcluded && x.IsApproved).ToList().ForEach(item => { item.SerialNumber = srNo++; item.HasCrewListAccess = HasCrewListAccess; });
                                    CrewGridList.AddRange(_localCrewList.Where(x => x.IsExcluded && x.IsApproved));
                                    break;
                            }
                        }
                        break;
                }

                // Selection follows the same rule as in OnSelectedFilterChanged: first the first
                // row, then the saved PpcId if set, which gives no selection when that row is not
                // shown.
                CrewGridList.SelectedItem = CrewGridList.FirstOrDefault();

                // Set the selected Crew
                if (!string.IsNullOrWhiteSpace(_selectedPPCId))
                {
                    CrewGridList.SelectedItem = CrewGridList.FirstOrDefault(x => x.PpcId == _selectedPPCId);
                }
                RaiCommandChanged();
            }
        }


        /// <summary>
        /// Get the Crew Grid List Selected Item
        /// </summary>
        /// <returns>As <see cref="PayrollCrewSummaryResponseViewModel"/></returns>
        public PayrollCrewSummaryResponseViewModel GetCrewGridListSelectedItem()
        {
            // Returns the selected row only when exactly one row is selected; with none or several
            // selected, it returns null.
            return CrewGridList != null && CrewGridList.SelectedItems != null && CrewGridList.SelectedItems.Count == 1 ? CrewGridList.SelectedItem : null;
        }

        /// <summary>
        /// Clear The Crew Datasource On Clearing the filter data
        /// </summary>
        public void Clear()
        {
            // Clear Collection
            if (CrewGridList != null)
            {
                // Empties the grids, the selection and the master list but keeps _request, so
                // RefreshPayrollSummaryList can still reload the last search afterwards.
                CrewGridList.Reset();
            }
            if (ExtraCrewPayrollSummaryResponseList != null)
            {
                ExtraCrewPayrollSummaryResponseList.Clear();
            }
            if (SelectedCrew != null)
            {
                SelectedCrew = default(PayrollCrewSummaryResponseViewModel);
            }
            if (_localCrewList != null)
            {
                _localCrewList.Clear();
            }
        }

        /// <summary>
        /// Reading the command properties creates the commands if needed. CanExecute is then
        /// re-evaluated, so the export buttons follow the grid's row count and the current PayId.
        /// </summary>
        public void RaiCommandChanged()
        {
            if (ExportToExcelCommand != null)
            {
                ExportToExcelCommand.RaiseCanExecuteChanged();
            }
            if (ExportPortageToExcelCommand != null)
            {
                ExportPortageToExcelCommand.RaiseCanExecuteChanged();
            }

        }

        /// <summary>
        /// method to show extra crew grid
        /// </summary>
        /// <param name="isExtraSelected"></param>
        public void ShowExtraCrewGrid(bool isExtraSelected)
        {
            // Showing the extra grid takes its count from ExtraCrewPayrollSummaryResponseList, so
            // that list must already exist; it does once FetchExtraCrewDetails has run.
            if (isExtraSelected)
            {
                this.IsExtraCrewGridVisible = true;
                this.ListItemCount = this.ExtraCrewPayrollSummaryResponseList.Count;
            }
            else
            {
                this.IsExtraCrewGridVisible = false;
            }
        }

        private bool CanExportToExcel()
        {
            return CrewGridList != null && CrewGridList.Any();
        }

        private void ExportToExcel()
        {
            // Exports the VGridView held by GridView to an .xlsx file the user picks. SetCulture
            // runs first, so the month in the file name and the number parsing and formatting in
            // the sheet use the grid's language. RestoreCulture in the finally block puts the
            // thread culture back even if the export throws.
            var grid = (GridView != null) ? GridView.CastInstanceAs<VGridView>() : null;
            if (grid != null && PayrollParameter != null)
            {
                SetCulture();

                var provider = new XlsxFormatProvider();

                // The month is formatted in the culture just set. {0}{1}{2} become hour, minute
                // and second without zero padding, so an export at 9:05:07 gives a name ending in
                // _957.
                string fileName = _clientName + "_" + PayrollParameter.FromDate.ToString("MMMyy") + "_{0}{1}{2}";
                SaveFileDialog dlg = new SaveFileDialog()
                {
                    FileName = string.Format(fileName, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                    Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First())
                };

                try
                {
                    // The file is written only when the dialog result is not Cancel. The workbook
                    // is built inside the using block and exported straight into the chosen
                    // stream.
                    if (dlg.ShowDialog() != DialogResult.Cancel)
                    {
                        using (var stream = dlg.OpenFile())
                        {
                            Workbook workbook = CreateWorkbook(grid);
                            provider.Export(workbook, stream);
                        }
                    }
                    else
                    {
                        // Blanking FileName on cancel is what skips the success alert and the
                        // Process.Start call below.
                        dlg.FileName = string.Empty;
                    }
                }
                finally
                {
                    RestoreCulture();
                }

                // After a save, a success alert is shown and the saved path is passed to
                // Process.Start.
                if (dlg != null && !string.IsNullOrEmpty(dlg.FileName))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                    System.Diagnostics.Process.Start(dlg.FileName);
                }
            }
        }

        private void SetCulture()
        {
            var grid = (GridView != null) ? GridView.CastInstanceAs<VGridView>() : null;
            // Switches the thread culture only when the grid respects its localization language
            // and that language's specific culture differs by name, ignoring case, from the
            // current one. Only then is the old culture saved, so otherwise RestoreCulture does
            // nothing.
            if (grid != null && grid.IsLocalizationLanguageRespected)
            {
                CultureInfo currentCulture = null;
                currentCulture = grid.Language.GetSpecificCulture();

                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, currentCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = currentCulture;
                }
            }
        }

        private void RestoreCulture()
        {
            // Clearing the saved culture after restoring it means a second call does nothing.
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        private Workbook CreateWorkbook(VGridView grid)
        {
            // Builds one worksheet. Client name, pay period and status fill rows 1 to 3 of the
            // first two columns. Optional group and column header rows start at row 5, followed by
            // the data rows and one footer row. Columns are the grid's visible bound columns in
            // display order, minus one headed ERR and one headed CT.
            Workbook workbook = new Workbook();
            Worksheet sheet = workbook.Worksheets.Add();
            // Turning off undo history keeps the many cell writes below from being recorded.
            workbook.History.IsEnabled = false;
            //Set headers
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().Where(c => c.IsVisible)
                .OrderBy(c => c.DisplayIndex).ToList();

            // Remove unwanted Columns
            GridViewBoundColumnBase temporaryColumn = columns.FirstOrDefault(x => x.Header is TextBlock ? ((TextBlock)x.Header).Text == "ERR" : x.Header is string ? x.Header.ToString() == "ERR" : false);

            // Only the first column with the header text "ERR" is dropped, whether the header is a
            // TextBlock or a plain string. For "CT", only a TextBlock header is matched.
            if (temporaryColumn != null)
                columns.Remove(temporaryColumn);

            // Remove unwanted Columns
            GridViewBoundColumnBase remveColumn = columns.FirstOrDefault(x => x.Header is TextBlock ? ((TextBlock)x.Header).Text == "CT" : false);

            if (remveColumn != null)
                columns.Remove(remveColumn);

            // Headers
            sheet = SpreadsheetHelper.SetWidthOfColumns(sheet, 0, columns);
            sheet = SpreadsheetHelper.SetFormatForColumn(sheet, columns);

            sheet.Cells[1, 0].SetValue("Client Name");
            // Column 0 is widened after SetWidthOfColumns, so this width replaces whatever the
            // helper gave it; 30 points converts to 40 pixels.
            sheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(30), false));
            sheet.Cells[1, 1].SetValue(_clientName);
            sheet.Cells[2, 0].SetValue("Pay Period");
            sheet.Cells[2, 1].SetValue(PayrollParameter.FromDate.ToString("MMM yy"));
            sheet.Cells[3, 0].SetValue("Status");
            // The status key from PayrollParameter is mapped to its PayrollStatus item name,
            // parsed to the enum and written as that item's description.
            sheet.Cells[3, 1].SetValue(EnumsHelper.GetDescription((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), PayrollParameter.PayrollStatus))));

            //5 is index of row
            int rowIndex = 5;

            // With headers shown and column groups present, the group row takes row 5, the column
            // headers row 6, and data starts at row 7. Without groups, the headers take row 5 and
            // data starts at row 6. Each helper moves rowIndex past the rows it writes through
            // ref.
            if (grid.ShowColumnHeaders)
            {
                this.AddGroupHeaderRow(workbook, sheet, ref rowIndex, 0, GetGroupHeaderDetails(grid, columns));
                AddHeaderRow(workbook, sheet, ref rowIndex, 0, columns);
            }

            // Data
            AddDataRows(workbook, sheet, ref rowIndex, 0, grid.Items, columns);

            //Sum
            SetFooterRows(workbook, sheet, ref rowIndex, grid.Items, columns);

            // AddDataRows leaves rowIndex where the data began, so SetFooterRows adds the item
            // count itself. With data starting at row 7 and ten items, the footer lands on row 17.
            return workbook;
        }

        private static double PointToPixelConverter(double point)
        {
            // Divides by 0.75: 30 points gives 40 pixels, and 20 points gives about 26.67.
            return (point / 0.75);
        }

        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int headerColumnStartIndex, IList<GridViewBoundColumnBase> columns)
        {
            // Row height for Header Row 
            worksheet.Rows[startRowIndex].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(30.75), true));

            CellStyle darkColumnHeaderStyle;
            // The header style may already exist, because AddGroupHeaderRow creates it under the
            // same name, so it is looked up rather than added twice.
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                darkColumnHeaderStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom);
            }
            else
            {
                darkColumnHeaderStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            // Style for Header Row
            darkColumnHeaderStyle = SpreadsheetHelper.SetGridHeaderRowStyle(darkColumnHeaderStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                // Header text comes from a TextBlock header, else from the TextBlock that
                // FindChildByType finds inside a FrameworkElement header, else from
                // Header.ToString(). Every exported column therefore needs a non-null header.
                if (columns[i].Header is TextBlock)
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                else if (columns[i].Header is FrameworkElement && (columns[i].Header as FrameworkElement).FindChildByType<TextBlock>() != null)
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue((columns[i].Header as FrameworkElement).FindChildByType<TextBlock>().Text);
                else
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue(columns[i].Header.ToString());

                worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetStyleName("GridHeaderRowStyle");
            }

            // Moves the caller's row index past the header row.
            startRowIndex++;
        }

        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            // Writes one merged, left-aligned caption for each column group across the columns it
            // spans, starting from startColumnIndex. When there are no groups, nothing is written
            // and the row index does not move, so the column headers take this row instead.
            if (groups != null && groups.Count > 0)
            {
                // Row height for Header Row 
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(30.75), true));

                CellStyle darkColumnHeaderStyle;
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    darkColumnHeaderStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom);
                }
                else
                {
                    darkColumnHeaderStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }

                // Style for Header Row
                darkColumnHeaderStyle = SpreadsheetHelper.SetGridHeaderRowStyle(darkColumnHeaderStyle);
                foreach (var group in groups)
                {
                    // An entry with an empty caption stands for ungrouped columns and gets no merge.
                    if (string.IsNullOrEmpty(group.Value.Item1))
                    {
                        // Skipping the gap's count keeps later captions aligned: a gap of 2 before
                        // a group moves its start from column 0 to column 2.
                        startColumnIndex += group.Value.Item2;
                        continue;
                    }
                    //each column have header with 2 columns
                    worksheet.Columns[startColumnIndex].SetWidth(new ColumnWidth(100, true));
                    // The first two columns of each group get fixed widths of 100 and 80,
                    // replacing the widths set by SetWidthOfColumns.
                    worksheet.Columns[startColumnIndex + 1].SetWidth(new ColumnWidth(80, true));

                    CellIndex topLeft = new CellIndex(startRowIndex, startColumnIndex);
                    // The compound assignment moves startColumnIndex to the group's last column,
                    // and the increment below moves it one past that. Starting at column 0, a
                    // group of 3 spans columns 0 to 2 and the next group starts at 3. Spans are
                    // laid out left to right in group order.
                    CellIndex bottomRight = new CellIndex(startRowIndex, startColumnIndex += group.Value.Item2 - 1);
                    worksheet.Cells[topLeft, bottomRight].SetValue(group.Value.Item1);

                    worksheet.Cells[topLeft, bottomRight].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[topLeft, bottomRight].SetFontSize(SpreadsheetHelper.PointToPixelConverter(11));
                    worksheet.Cells[topLeft, bottomRight].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                    worksheet.Cells[topLeft, bottomRight].Merge();

                    startColumnIndex++;
                }
                startRowIndex++;
            }
        }

        private void AddDataRows(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Writes one row for each grid item from startRowIndex on, without moving
            // startRowIndex. It adds GridDataRowStyle unconditionally, so it expects to run once
            // per workbook.
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);

            for (int itemIndex = 0; itemIndex < items.Count; itemIndex++)
            {
                // Each data row is 20 points high, about 26.67 pixels after conversion.
                worksheet.Rows[startRowIndex + itemIndex].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(20), true));

                for (int i = 0; i < columns.Count; i++)
                {
                    var val = columns[i].GetValueForItem(items[itemIndex]);
                    if (val != null)
                    {
                        if (val is BaseViewModel == false)
                        {
                            // Decimals, and strings that parse as decimals in the current culture,
                            // are written as doubles rounded to two places, with format #,##0.00
                            // and right alignment. For example, 1234.567 is stored as 1234.57 and
                            // shown as 1,234.57. Other values that are not view models are written
                            // as text.
                            if (val is decimal)
                            {
                                double roundOfNumber = 0;
                                roundOfNumber = Math.Round(Convert.ToDouble(val.ToString()), 2);

                                worksheet.Cells[startRowIndex + itemIndex, startColumnIndex + i].SetFormat(new CellValueFormat("#,##0.00"));
                                worksheet.Cells[startRowIndex + itemIndex, startColumnIndex + i].SetHorizontalAlignment(RadHorizontalAlignment.Right);

                                worksheet.Cells[startRowIndex + itemIndex, startColumnIndex + i].SetValue(roundOfNumber);
                            }
                            else if (val is string && decimal.TryParse((string)val, out decimal currency))
                            {
                                decimal currVal = currency;
                                double roundOfNumber = 0;
                                roundOfNumber = Math.Round(Convert.ToDouble(currVal.ToString()), 2);

                                worksheet.Cells[startRowIndex + itemIndex, startColumnIndex + i].SetFormat(new CellValueFormat("#,##0.00"));
                                worksheet.Cells[startRowIndex + itemIndex, startColumnIndex + i].SetHorizontalAlignment(RadHorizontalAlignment.Right);

                                worksheet.Cells[startRowIndex + itemIndex, startColumnIndex + i].SetValue(roundOfNumber);
                            }
                            else
                            {
                                worksheet.Cells[startRowIndex + itemIndex, startColumnIndex + i].SetValue(val.ToString());
                            }
                        }
                        else if (val != null && val is DeductionGenericColumn)
                        {
                            // Only values that are view models reach this branch, and of those
                            // only DeductionGenericColumn is exported: the text of its Amount with
                            // two decimals, or 0.00 when Amount is null. Other view-model values
                            // leave the cell empty but styled.
                            worksheet.Cells[startRowIndex + itemIndex, startColumnIndex + i].SetValue((val as DeductionGenericColumn).Amount.GetValueOrDefault().ToString("N2"));
                        }
                    }
                    worksheet.Cells[startRowIndex + itemIndex, startColumnIndex + i].SetStyleName("GridDataRowStyle");
                }
            }
        }

        private void SetFooterRows(Workbook workbook, Worksheet worksheet, ref int startRowIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Writes a single footer row directly below the data, at startRowIndex plus the item
            // count, styled and right-aligned in every exported column. Like AddDataRows, it adds
            // its style unconditionally.
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridNumericFooterStyle", CellStyleCategory.Custom);
            gridDataRowStyle = SpreadsheetHelper.SetFooterStyle(gridDataRowStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Cells[startRowIndex + items.Count, i].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[startRowIndex + items.Count, i].SetStyleName("GridNumericFooterStyle");
                worksheet.Cells[startRowIndex + items.Count, i].SetHorizontalAlignment(RadHorizontalAlignment.Right);

                if (columns[i] != null && columns[i].Footer != null)
                {
                    if (columns[i].Footer is string)
                    {
                        // String footers in columns 0 to 6 are written as text. From column 7 on,
                        // a string footer is written as a rounded number only if it parses as a
                        // decimal; otherwise the cell is left empty.
                        if (i > 6 && columns[i].Footer is string)
                        {
                            if (decimal.TryParse((string)columns[i].Footer, out decimal currency))
                            {
                                decimal currVal = currency;
                                double roundOfNumber = 0;
                                roundOfNumber = Math.Round(Convert.ToDouble(currVal.ToString()), 2);

                                worksheet.Cells[startRowIndex + items.Count, i].SetFormat(new CellValueFormat("#,##0.00"));
                                worksheet.Cells[startRowIndex + items.Count, i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                                worksheet.Cells[startRowIndex + items.Count, i].SetValue((roundOfNumber));
                            }
                        }
                        else
                        {
                            worksheet.Cells[startRowIndex + items.Count, i].SetValue(columns[i].Footer.ToString());
                        }
                    }
                    else
                    {
                        // A non-string footer is cast to ContentControl with TextBlock content, so
                        // any other footer type fails here. A null content is skipped, and the
                        // text must parse as a double in the current culture.
                        if (((TextBlock)((ContentControl)columns[i].Footer).Content) != null)
                        {
                            double roundOfNumber = 0;
                            roundOfNumber = Math.Round(Convert.ToDouble(((TextBlock)((ContentControl)columns[i].Footer).Content).Text.ToString()), 2);

                            worksheet.Cells[startRowIndex + items.Count, i].SetFormat(new CellValueFormat("#,##0.00"));

                            worksheet.Cells[startRowIndex + items.Count, i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                            worksheet.Cells[startRowIndex + items.Count, i].SetValue(roundOfNumber);
                        }
                    }
                }
            }
        }

        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(RadGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            // Maps the exported columns onto their column groups for the group header row. Each
            // value is a caption and a column count: a group gets its caption, keyed by that
            // caption, and a gap gets an empty caption, keyed by a new GUID. Groups come out in
            // the order of their first column, since GroupBy keeps first-appearance order.
            Dictionary<string, Tuple<string, int>> returnValue = new Dictionary<string, Tuple<string, int>>();

            // Group Heading
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                //get group column headers
                var groupHeaders = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);

                //Create Groups based on column group name
                var headerGroups = columns.GroupBy(obj => obj.ColumnGroupName).Where(obj => !string.IsNullOrEmpty(obj.Key));

                if (headerGroups != null && headerGroups.Any())
                {
                    int nextColumnIndex = 0;
                    foreach (var item in headerGroups)
                    {
                        if (item != null)
                        {
                            // Ungrouped columns before this group get an entry with an empty caption.
                            int firstColumnIndex = columns.IndexOf(item.First());
                            // For example, take columns A, B, C, D, E, with C and D in group g1
                            // and E in g2. g1 starts at index 2 while nextColumnIndex is 0, so a
                            // gap of 2 is added, then g1 with a count of 2, and nextColumnIndex
                            // becomes 4. g2 starts at 4, so there is no gap, then g2 with a count
                            // of 1. Ungrouped columns after the last group get no entry.
                            if (firstColumnIndex > nextColumnIndex)
                            {
                                returnValue.Add(Guid.NewGuid().ToString(), new Tuple<string, int>(string.Empty, firstColumnIndex - nextColumnIndex));
                            }

                            // nextColumnIndex moves one past the group's last column, which holds
                            // when the group's columns are adjacent in the exported order.
                            nextColumnIndex = firstColumnIndex + item.Count();
                            // The caption is the Header of the grid ColumnGroup with the same
                            // Name, or the group name itself when that header is missing or blank.
                            string header = groupHeaders.Any(x => x.Key == item.Key) && groupHeaders.Where(x => x.Key == item.Key).FirstOrDefault().Value != null ? groupHeaders.Where(x => x.Key == item.Key).FirstOrDefault().Value.ToString() : string.Empty;

                            header = string.IsNullOrWhiteSpace(header) ? item.Key : header;

                            // The caption is also the dictionary key, so captions must differ
                            // between groups, as Add throws on a duplicate key.
                            returnValue.Add(!string.IsNullOrEmpty(item.Key) ? header : string.Empty, new Tuple<string, int>(!string.IsNullOrEmpty(item.Key) ? header : string.Empty, item.Count()));
                        }
                    }
                }
            }
            return returnValue;
        }




        #region Clean Up
        /// <summary>
        /// <see cref="BaseViewModel"/>
        /// </summary>
        public override void Cleanup()
        {
            // Message UnRegister
            Messenger.Default.Unregister<CrewPayrollParameters_MV>(this, "SearchCrewDetails", SearchDetails);

            // The message registration is removed with the same token and handler used in the
            // constructor. The grid collection and the filter are unhooked before they are
            // dropped. Row view models are cleaned through the master list, which holds the rows
            // the crew grid showed.
            _onSelectedCrewChanged = null;
            _navigateToCrewContractCommand = null;
            _onSelectedCrewsChanged = null;
            _exportPortageToExcelCommand = null;
            _exportToExcelCommand = null;
            _onValidationFilterChanged = null;


            #region Proprties
            this._fetchExtraCrewSummaryRequest = null;
            // Clean Collection
            if (CrewGridList != null)
            {
                CrewGridList.OnSelectedItemChanged -= CrewSelectionChanged;
                CrewGridList.OnSelectedItemsChanged -= OnCrewGridListSelectedItemsChanged;
                CrewGridList.Cleanup();
                CrewGridList = null;
            }

            // Clean View Model
            if (SelectedCrew != null)
            {
                SelectedCrew.Cleanup();
                SelectedCrew = default(PayrollCrewSummaryResponseViewModel);
            }

            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Clear();
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            if (_extraCrewAdditionalColumnsWrapper != null)
            {
                _extraCrewAdditionalColumnsWrapper.Clear();
                _extraCrewAdditionalColumnsWrapper = null;
            }
            _additionalColumnCheckUncheckedCommand = null;

            if (IncludeExcludeTypeFilter != null)
            {
                IncludeExcludeTypeFilter.FilterChanged -= OnSelectedFilterChanged;
                IncludeExcludeTypeFilter.FilterValidationChanged -= OnSelectedFilterValidationChanged;

                IncludeExcludeTypeFilter = null;
            }

            if (_extraCrewPayrollSummaryResponseList != null)
            {
                _extraCrewPayrollSummaryResponseList.Clear();
                _extraCrewPayrollSummaryResponseList = null;
            }
            #endregion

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

            if (_cultureToRestore != null)
                _cultureToRestore = null;

            if (_menus != null)
                _menus = null;

            if (_request != null)
            {
                _request = null;
            }

            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }
            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
        #endregion Clean Up
    }
}
