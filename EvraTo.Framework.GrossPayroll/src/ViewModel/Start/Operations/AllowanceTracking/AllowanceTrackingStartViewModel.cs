/*
 * Drives a monthly allowance tracker screen: the user picks a pay month, a client and vessels, and
 * Search loads a list of status summaries plus pending-timesheet counts for that choice. Choosing
 * a summary loads the detail grid of the active tab (Allowance, Earning and Deduction, or Summary)
 * with that summary's status and dates. Edits mark the shared NavigationContext dirty, which
 * blocks switching summary or tab until Save or Cancel clears it. Save sends the edited rows,
 * gated on each crew's payroll status, and then reloads or resets dirty flags. Export writes the
 * grid handed in by the view to an xlsx workbook. RefreshAsync must run once before tab or
 * selection code, because it creates the three detail collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.ShipSure.DAL.SP;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.Resource.Converters;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Controls.Telerik;
using EvraTo.Framework.Resource.DataAccess;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.Contracts.Custom.GrossPayroll;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using WinForms = System.Windows.Forms;


namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.AllowanceTracking
{
    /// <summary>
    /// Holds two copies of the search choice: the inputs still being edited (FromDate,
    /// ClientLookup, Vessels) and the committed ones (SelectedClient, _selectedVessels) that Search
    /// copies across and that the summary, pending and grid queries read.
    /// </summary>
    public class AllowanceTrackingStartViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Sheet column where the merged group header row of an Allowance export begins;
        /// CreateWorkbook passes it to AddGroupHeaderRow.
        /// </summary>
        private const int _allowanceDynamicColumnStartIndex = 13;
        /// <summary>
        /// Snapshot of the vessels ticked at the last Search; the queries read this list, so
        /// ticking vessels afterwards changes nothing until Search runs again.
        /// </summary>
        private SpecialisedObservableCollection<SearchableDropDownItem> _selectedVessels;
        /// <summary>
        /// Sheet column where the merged group header row of an Earning and Deduction export
        /// begins.
        /// </summary>
        private const int _earningsAndDeductionDynamicColumnStartIndex = 12;
        /// <summary>
        /// Thread culture saved by SetCulture before an export switches it; null whenever there is
        /// nothing to put back.
        /// </summary>
        private CultureInfo _cultureToRestore;
        /// <summary>
        /// Grid last passed to ExportToExcel and read by SetCulture; being static, it is one field
        /// shared by every instance of this view model.
        /// </summary>
        private static VGridView _dataGrid;
        /// <summary>
        /// StatusId of the last non-null summary the user selected; RefreshDetailsAsync uses it to
        /// find the summary with the same status in a reloaded list.
        /// </summary>
        private string _previousSelectedSummary = null;
        /// <summary>
        /// User menu entries loaded by CheckCrewListAccess; once it is non-null the menu is not
        /// fetched again.
        /// </summary>
        private List<MenuDetail> _menus;

        #endregion

        #region Properties

        /// <summary>
        /// One view model per status summary returned for the committed search; selecting one
        /// drives the detail grids.
        /// </summary>
        private SpecialisedObservableCollection<CrewAllowanceTrackerSummaryViewModel> _crewSummaries;
        public SpecialisedObservableCollection<CrewAllowanceTrackerSummaryViewModel> CrewSummaries
        {
            get { return _crewSummaries; }
            set { Set(() => CrewSummaries, ref _crewSummaries, value); }
        }

        /// <summary>
        /// Right-click menu items for the grids, built by InitialiseContextMenu with a single View
        /// Logs entry.
        /// </summary>
        private List<MenuItem> _contextMenu;
        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        /// <summary>
        /// The summary whose status and date range feed every detail grid query.
        /// </summary>
        private CrewAllowanceTrackerSummaryViewModel _selectedSummary;
        public CrewAllowanceTrackerSummaryViewModel SelectedSummary
        {
            get { return _selectedSummary; }
            set
            {
                // When the current tab has unsaved edits, a new selection is refused. The backing
                // field is not changed, and OnSelectedSummaryChanging pushes the old value back to
                // the view.
                if (value != null && NavigationContext != null && NavigationContext.IsDirty)
                {
                    OnSelectedSummaryChanging();
                }
                else
                {
                    // Set returns true only when the reference changes, so selecting the same
                    // summary again does not reload the grids.
                    if (Set(() => SelectedSummary, ref _selectedSummary, value))
                    {
                        OnSelectedSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Detail collections for the three tabs; they stay null until the first RefreshAsync
        /// creates them.
        /// </summary>
        private CrewAllowanceTrackingDetailsCollectionViewModel _allowanceTrackingDetails;
        public CrewAllowanceTrackingDetailsCollectionViewModel AllowanceTrackingDetails
        {
            get { return _allowanceTrackingDetails; }
            set { Set(() => AllowanceTrackingDetails, ref _allowanceTrackingDetails, value); }
        }

        private CrewAllowanceTrackingDetailsCollectionViewModel _earningTrackingDetails;
        public CrewAllowanceTrackingDetailsCollectionViewModel EarningTrackingDetails
        {
            get { return _earningTrackingDetails; }
            set { Set(() => EarningTrackingDetails, ref _earningTrackingDetails, value); }
        }

        private CrewAllowanceTrackingDetailsCollectionViewModel _summaryTrackingDetails;
        public CrewAllowanceTrackingDetailsCollectionViewModel SummaryTrackingDetails
        {
            get { return _summaryTrackingDetails; }
            set { Set(() => SummaryTrackingDetails, ref _summaryTrackingDetails, value); }
        }

        /// <summary>
        /// Client picker; its selection callback SelectedClientChanged reloads the vessel list, but
        /// the pick becomes SelectedClient only when Search runs.
        /// </summary>
        private PayrollClientLookupControlViewModel _clientLookup;
        public PayrollClientLookupControlViewModel ClientLookup
        {
            get { return _clientLookup; }
            set { Set(() => ClientLookup, ref _clientLookup, value); }
        }

        /// <summary>
        /// Client committed by the last Search; summary, grid and export code read this one rather
        /// than the lookup's current selection.
        /// </summary>
        private ClientSetUpResponseViewModel _selectedClient;
        public ClientSetUpResponseViewModel SelectedClient
        {
            get { return _selectedClient; }
            set { Set(() => SelectedClient, ref _selectedClient, value); }
        }

        /// <summary>
        /// Pay period start; OnDateChanged keeps it on the first of a month and derives ToDate from
        /// it.
        /// </summary>
        private DateTime? _fromDate = null;
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Validate runs before the new value is stored, so the validation it raises
                // reflects the previous FromDate.
                Validate();
                // OnDateChanged returns a Task that a setter cannot await, so the vessel reload it
                // starts may finish after the setter has returned.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    OnDateChanged();
                }
            }
        }

        /// <summary>
        /// Pay period end; OnDateChanged normally writes the backing field directly, so this setter
        /// is just a plain store.
        /// </summary>
        private DateTime? _toDate = null;
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        /// <summary>
        /// True until the first RefreshAsync, which creates the detail collections only on that
        /// first call.
        /// </summary>
        private bool _isInitialLoad = true;
        private bool _isOpen = true;
        public bool IsOpen
        {
            get { return _isOpen; }
            set { Set(() => IsOpen, ref _isOpen, value); }
        }

        /// <summary>
        /// SetGridVisibility is called with exactly one of these three flags true, and SelectedTab
        /// is derived from them.
        /// </summary>
        private bool _isAllowanceVisible = true;
        public bool IsAllowanceVisible
        {
            get { return _isAllowanceVisible; }
            set { Set(() => IsAllowanceVisible, ref _isAllowanceVisible, value); }
        }

        private bool _isEarningVisible = false;
        public bool IsEarningVisible
        {
            get { return _isEarningVisible; }
            set { Set(() => IsEarningVisible, ref _isEarningVisible, value); }
        }

        private bool _isSummaryVisible = false;
        public bool IsSummaryVisible
        {
            get { return _isSummaryVisible; }
            set { Set(() => IsSummaryVisible, ref _isSummaryVisible, value); }
        }

        /// <summary>
        /// Computed by SetButtonVisiblity from the current tab and the selected summary's status.
        /// </summary>
        private bool _isApproveButtonVisible = false;
        public bool IsApproveButtonVisible
        {
            get { return _isApproveButtonVisible; }
            set { Set(() => IsApproveButtonVisible, ref _isApproveButtonVisible, value); }
        }

        private bool _isCancelButtonVisible = false;
        public bool IsCancelButtonVisible
        {
            get { return _isCancelButtonVisible; }
            set { Set(() => IsCancelButtonVisible, ref _isCancelButtonVisible, value); }
        }

        private bool _isSavebuttonVisible = false;
        public bool IsSaveButtonVisible
        {
            get { return _isSavebuttonVisible; }
            set { Set(() => IsSaveButtonVisible, ref _isSavebuttonVisible, value); }
        }

        /// <summary>
        /// SetStatus sets at most one of these four flags true from the selected summary's
        /// StatusId; a null selection leaves them as they were.
        /// </summary>
        private bool _isDraftSelected = false;
        public bool IsDraftSelected
        {
            get { return _isDraftSelected; }
            set { Set(() => IsDraftSelected, ref _isDraftSelected, value); }
        }

        private bool _isApprovalPendingSelected = false;
        public bool IsApprovalPendingSelected
        {
            get { return _isApprovalPendingSelected; }
            set { Set(() => IsApprovalPendingSelected, ref _isApprovalPendingSelected, value); }
        }

        private bool _isApprovedSelected = false;
        public bool IsApprovedSelected
        {
            get { return _isApprovedSelected; }
            set { Set(() => IsApprovedSelected, ref _isApprovedSelected, value); }
        }

        private bool _isRevisionSelected = false;
        public bool IsRevisionSelected
        {
            get { return _isRevisionSelected; }
            set { Set(() => IsRevisionSelected, ref _isRevisionSelected, value); }
        }

        private string _selectedStatus;
        public string SelectedStatus
        {
            get { return _selectedStatus; }
            set { Set(() => SelectedStatus, ref _selectedStatus, value); }
        }

        /// <summary>
        /// Current detail tab; Save, CanSave, ViewLogs, RefreshGrid and export all branch on it.
        /// </summary>
        private AllowanceTrackerType _selectedTab;
        public AllowanceTrackerType SelectedTab
        {
            get { return _selectedTab; }

            set
            {
                if (Set(() => SelectedTab, ref _selectedTab, value))
                {
                    OnSelectedTabChanged();
                }
            }
        }

        /// <summary>
        /// A tab change drops the select-all state of every grid and re-evaluates commands whose
        /// CanExecute depends on the tab.
        /// </summary>
        private void OnSelectedTabChanged()
        {
            ClearIsAllselected();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Toolbar menu holding the Refresh button created in CreateMenuItems.
        /// </summary>
        private MenuItem _menuItems;
        public MenuItem MenuItems
        {
            get { return _menuItems; }
            set { Set(() => MenuItems, ref _menuItems, value); }
        }

        /// <summary>
        /// Set by CheckCrewListAccess and passed to each detail collection when RefreshAsync
        /// creates them, so later changes do not reach existing collections.
        /// </summary>
        private bool _hasCrewListAccess = false;
        public bool HasCrewListAccess
        {
            get { return _hasCrewListAccess; }
            set { Set(() => HasCrewListAccess, ref _hasCrewListAccess, value); }
        }
        /// <summary>
        /// Vessels of the lookup's client for the current period, built by GetVesselAsync with
        /// every item ticked; SelectedItemCount is kept by SetNumberOfVesselSelected.
        /// </summary>
        private SpecialisedObservableCollection<SearchableDropDownItem> _vessels;
        public SpecialisedObservableCollection<SearchableDropDownItem> Vessels
        {
            get { return _vessels; }
            set { Set(() => Vessels, ref _vessels, value); }
        }

        /// <summary>
        /// Pending timesheet rows from the last GetTimesheetApprovalPendingSummaryAsync; the two
        /// counts below are derived from it.
        /// </summary>
        List<TimesheetApprovalPendingSummary> _pendingSummary = null;
        public List<TimesheetApprovalPendingSummary> PendingSummary
        {
            get { return _pendingSummary; }
            set { Set(() => PendingSummary, ref _pendingSummary, value); }
        }

        private int _vesselPendingCount = 0;
        public int VesselPendingCount
        {
            get { return _vesselPendingCount; }
            set { Set(() => VesselPendingCount, ref _vesselPendingCount, value); }
        }

        private int _crewPendingCount = 0;
        public int CrewPendingCount
        {
            get { return _crewPendingCount; }
            set { Set(() => CrewPendingCount, ref _crewPendingCount, value); }
        }

        /// <summary>
        /// Row count of the current tab's grid after the last RefreshGrid; 0 when the grids were
        /// emptied.
        /// </summary>
        private int _allowanceTrackerRowCount = 0;
        public int AllowanceTrackerRowCount
        {
            get { return _allowanceTrackerRowCount; }
            set { Set(() => AllowanceTrackerRowCount, ref _allowanceTrackerRowCount, value); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Passes the screen title twice and the tab icon to the navigation base class; state is
        /// built later in Initialise.
        /// </summary>
        public AllowanceTrackingStartViewModel()
           : base(
               "Allowance Tracker",
               "Allowance Tracker",
               new ResourceIcon("DocumentTrackinGemometry"))
        {
        }

        #endregion

        #region MVVM Commands

        /// <summary>
        /// Each command is created on first read of its property; RaiseCommandChanges skips the
        /// ones still null.
        /// </summary>
        private RelayCommand _showAllowancesCommand;
        public RelayCommand ShowAllowancesCommand
        {
            get
            {
                return _showAllowancesCommand ?? (_showAllowancesCommand =
                    new RelayCommand(ShowAllowances, CanShowAllowances));
            }
        }

        private RelayCommand _showEarningCommand;
        public RelayCommand ShowEarningCommand
        {
            get
            {
                return _showEarningCommand ?? (_showEarningCommand =
                    new RelayCommand(ShowEarning, CanShowEarning));
            }
        }

        private RelayCommand _showSummaryCommand;
        public RelayCommand ShowSummaryCommand
        {
            get
            {
                return _showSummaryCommand ?? (_showSummaryCommand =
                    new RelayCommand(ShowSummary, CanShowSummary));
            }
        }

        /// <summary>
        /// Cancel has no CanExecute, so it is enabled whenever the view shows it.
        /// </summary>
        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand =
                    new RelayCommand(Cancel));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand =
                    new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _viewLogsCommand;
        public RelayCommand ViewLogsCommand
        {
            get
            {
                return _viewLogsCommand ?? (_viewLogsCommand =
                    new RelayCommand(ViewLogs, CanViewLogs));
            }
        }

        private RelayCommand _requestForRevisionCommand;
        public RelayCommand RequestForRevisionCommand
        {
            get
            {
                return _requestForRevisionCommand ?? (_requestForRevisionCommand =
                    new RelayCommand(RequestForRevision, CanRequestForRevision));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand =
                    new RelayCommand(Search, CanSearch));
            }
        }
        /// <summary>
        /// Recounts the ticked vessels so the Search command and the selected count refresh.
        /// </summary>
        private RelayCommand _vesselSelectionCommand;
        public RelayCommand VesselSelectionCommand
        {
            get
            {
                return _vesselSelectionCommand ?? (_vesselSelectionCommand =
                    new RelayCommand(SetNumberOfVesselSelected));
            }
        }

        /// <summary>
        /// Takes the grid control from the view as its parameter, because the workbook is built
        /// from the grid's columns and items.
        /// </summary>
        private RelayCommand<VGridView> _exportToExcelCommand;
        public RelayCommand<VGridView> ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand ?? (_exportToExcelCommand =
                    new RelayCommand<VGridView>(ExportToExcel, CanExportToExcel));
            }
        }


        #endregion

        #region Bind Properties

        /// <summary>
        /// Snaps FromDate to the first of its month and ToDate to the last day at 23:59:59. For
        /// example, 15-Mar-2024 gives 01-Mar-2024 to 31-Mar-2024 23:59:59.
        /// </summary>
        private async Task OnDateChanged()
        {
            // A cleared date skips both the snapping and the vessel reload; commands are still
            // re-evaluated so Search disables.
            if (_fromDate.HasValue)
            {
                // Setting FromDate again re-enters OnDateChanged through the setter. The value is
                // already the first of the month, so the inner Set returns false and the recursion
                // stops after one level.
                FromDate = new DateTime(_fromDate.Value.Year, _fromDate.Value.Month, 1);
                // The backing field is written directly so no change notification or re-entry
                // happens for ToDate.
                _toDate = new DateTime(_fromDate.Value.Year, _fromDate.Value.Month, DateTime.DaysInMonth(_fromDate.Value.Year, _fromDate.Value.Month), 23, 59, 59);
                // Vessels are reloaded only for a client already picked in the lookup, which may
                // differ from SelectedClient until Search is run.
                if (_selectedClientone != null)
                {
                    // The list is emptied first, so if the request returns nothing or is cancelled
                    // the dropdown shows no vessels for the new month.
                    Vessels.Reset();
                    await GetVesselAsync(_selectedClientone.Entity.ClientIdentifier, GetCurrentCancellationToken());
                    // Recounting after the reload keeps SelectedItemCount equal to the new
                    // all-ticked list.
                    SetNumberOfVesselSelected();
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Client last picked in the lookup, kept so a month change can reload its vessels; the
        /// clear branch of SelectedClientChanged leaves it set.
        /// </summary>
        BaseScrollItem<ClientSetUpResponseViewModel> _selectedClientone = null;
        /// <summary>
        /// Callback from ClientLookup whenever its selection changes; it reloads vessels for the
        /// new client but does not touch SelectedClient.
        /// </summary>
        private async void SelectedClientChanged(BaseScrollItem<ClientSetUpResponseViewModel> selectedClient)
        {
            if (selectedClient != null)
            {
                _selectedClientone = selectedClient;
                Vessels.Reset();
                await GetVesselAsync(selectedClient.Entity.ClientIdentifier, GetCurrentCancellationToken());
                SetNumberOfVesselSelected();
            }
            else
            {
                // With the lookup cleared the dropdown is emptied, and CanSearch then returns
                // false because no vessel is ticked.
                Vessels.Reset();
                SetNumberOfVesselSelected();
            }
        }

        /// <summary>
        /// Without both dates no request is made and the list is left as the caller reset it.
        /// </summary>
        private async Task GetVesselAsync(string clientId, CancellationToken token)
        {
            List<ClientVesselLookupDetail> items = null;
            var filter = new PayrollClientVesselSearchFilter();
            filter.SearchText = "%";
            filter.ClientId = clientId;
            filter.CheckTimesheetApplicable = true;

            if (FromDate.HasValue && ToDate.HasValue)
            {
                AddIsBusy();
                filter.FromDate = FromDate.Value;
                filter.ToDate = ToDate.Value;

                try
                {
                    // Vessels are fetched in pages of 12000 until all are retrieved. A cancelled
                    // request leaves items null, and the vessel list then stays empty after the
                    // Reset above.
                    items = await SharedFunctions.GetTotalItemsByPagedServiceAsync(12000,
                        pageRequest => VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientVessels(filter, pageRequest, token));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // An empty or null result leaves Vessels as it was, which after the caller's Reset
            // means empty.
            if (items != null && items.Any())
            {
                // Every vessel starts selected. Each item calls SetNumberOfVesselSelected when
                // toggled, keeping SelectedItemCount in step.
                var vesselList = new SpecialisedObservableCollection<SearchableDropDownItem>(items.Select(x => new SearchableDropDownItem(SetNumberOfVesselSelected)
                {
                    Description = x.VesselName,
                    Identifier = x.VesselIdentifier,
                    IsSelected = true
                }).ToList());

                RaisePropertyChanged("GetVesselAsync");

                // Vessels is null only before Initialise or after Cleanup; otherwise its contents
                // are replaced in place so bindings keep the same collection instance.
                if (Vessels == null)
                {
                    Vessels = new SpecialisedObservableCollection<SearchableDropDownItem>(vesselList);
                }
                else
                {
                    Vessels.Clear();
                    Vessels.AddRange(vesselList);
                }
                RaisePropertyChanged("GetVesselAsync");
            }
        }

        /// <summary>
        /// Recounts ticked vessels; for example 5 vessels with 2 unticked gives 3, which Search
        /// later compares with the global vessel limit.
        /// </summary>
        private void SetNumberOfVesselSelected()
        {
            if (Vessels != null)
            {
                Vessels.SelectedItemCount = Vessels.Where(x => x.IsSelected).Count();
            }
            RaisePropertyChanged("SetNumberOfVesselSelected");
            // CanSearch depends on at least one ticked vessel, so commands are re-evaluated after
            // every toggle.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the status summaries for the committed client and vessels; it runs together with
        /// the pending-count load in RefreshDetailsAsync.
        /// </summary>
        private async Task GetAllowanceTrackerSummariesAsync(CancellationToken token)
        {
            // A summary query needs a pay period, a client with an identifier and at least one
            // vessel taken by the last search. Otherwise the list is cleared.
            if (FromDate.HasValue && FromDate.HasValue && ToDate.HasValue && ToDate.HasValue && SelectedClient != null
                && !string.IsNullOrWhiteSpace(SelectedClient.ClientIdentifier) && _selectedVessels != null 
                && _selectedVessels.Any())
            {
                // FromDate and ToDate here are the current inputs, not a snapshot, so a month
                // changed after Search is used by the next reload.
                var searchRequest = new CrewAllowanceTrackerSearchRequest
                {
                    CliId = new List<string> { SelectedClient.ClientIdentifier },
                    VesIds = _selectedVessels.Select(x => x.Identifier).ToList(),
                    FromDate = FromDate.Value,
                    ToDate = ToDate.Value
                };

                List<CrewAllowanceTrackerSummary> summaries = null;

                // The busy flag is set on the summary collection itself, so only the summary list
                // shows loading.
                CrewSummaries.AddIsBusy();
                try
                {
                    summaries = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllowanceTrackerSummary(searchRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    CrewSummaries.RemoveIsBusy();
                }

                // A cancelled request leaves the list to the newer request; otherwise the list
                // is replaced, and an empty result clears it.
                if (!token.IsCancellationRequested)
                {
                    CrewSummaries.Reset();
                    if (summaries != null && summaries.Any())
                    {
                        // Each summary is wrapped with the shared NavigationContext, which is how
                        // edits in the detail grids reach the dirty state checked by
                        // SelectedSummary.
                        CrewSummaries.AddRange(summaries.Select(x => CreateSummaryVM(x)));
                    }
                }
            }
            else
            {
                CrewSummaries.Reset();
            }
        }

        /// <summary>
        /// Wraps one service summary in its view model, sharing this screen's NavigationContext.
        /// </summary>
        private CrewAllowanceTrackerSummaryViewModel CreateSummaryVM(CrewAllowanceTrackerSummary summary)
        {
            return new CrewAllowanceTrackerSummaryViewModel(summary, NavigationContext);
        }
        #endregion

        #region Supplementary Methods

        /// <summary>
        /// Builds the grid context menu; View Logs is its single item and follows CanViewLogs for
        /// enablement.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> contextMenuItems = new List<MenuItem>();

            contextMenuItems.Add(new MenuItem
            {
                Label = "View Logs",
                Command = ViewLogsCommand,
                Icon = new ResourceIcon("EngineLogBook"),
                EllipseSize = 15
            });

            return contextMenuItems;
        }

        /// <summary>
        /// Opens the crew log dialog for the selected row of whichever tab is current; with no
        /// selected row nothing happens.
        /// </summary>
        private void ViewLogs()
        {
            var selectedItem = SelectedTab == AllowanceTrackerType.Allowance ? AllowanceTrackingDetails.SelectedItem :
                SelectedTab == AllowanceTrackerType.EarningAndDeduction ? EarningTrackingDetails.SelectedItem :
                SelectedTab == AllowanceTrackerType.Summary ? SummaryTrackingDetails.SelectedItem : null;
            if (selectedItem != null)
            {
                // The period text uses the screen's FromDate and ToDate, not the summary's dates;
                // a missing date leaves its side blank, as in " - 31/03/2024".
                var param = new Dictionary<string, object>
                {
                    { "CrweId", selectedItem.CrewId },
                    { "PTSId", selectedItem.PTS_ID },
                    { "PCDId", selectedItem.PCD_ID },
                    { "TableName", AuditLogTableName.CrewMasterFile},
                    { "CrewFirstName", selectedItem.CrewForename },
                    { "CrewSurName", selectedItem.CrewLastName },
                    { "CrewMiddleName", selectedItem.CrewMiddleNames },
                    { "RankDescription", selectedItem.RankDescription },
                    { "PayRollPeriodDate", (FromDate.HasValue ? FromDate.Value.ToShortDateString() : "") + " - " + (ToDate.HasValue ? ToDate.Value.ToShortDateString() : "") }
                };
                VMService.ModuleNavigationService.GrossPayroll.NavigateToTimesheetCrewLogsDialogView(NavigationContext, param);
            }
        }

        /// <summary>
        /// Enabled only when the current tab's collection exists and has a selected row; a tab
        /// outside the three known values gives false.
        /// </summary>
        private bool CanViewLogs()
        {
            return SelectedTab == AllowanceTrackerType.Allowance ? AllowanceTrackingDetails != null && AllowanceTrackingDetails.SelectedItem != null :
                SelectedTab == AllowanceTrackerType.EarningAndDeduction ? EarningTrackingDetails != null && EarningTrackingDetails.SelectedItem != null :
                SelectedTab == AllowanceTrackerType.Summary ? SummaryTrackingDetails != null && SummaryTrackingDetails.SelectedItem != null :
                false;
        }

        /// <summary>
        /// Runs when a new summary is refused because of unsaved edits; NavigationContext stays
        /// dirty, so the user must Save or Cancel first.
        /// </summary>
        private async void OnSelectedSummaryChanging()
        {
            // The field is nulled, the method yields briefly, and the old value is then raised
            // again. This makes the bound control re-read SelectedSummary and drop the row the
            // user clicked, because raising the same value at once may not refresh the selection.
            CrewAllowanceTrackerSummaryViewModel tempItem = _selectedSummary;
            _selectedSummary = null;
            await Task.Delay(100);
            _selectedSummary = tempItem;
            RaisePropertyChanged(() => SelectedSummary);
        }

        /// <summary>
        /// Order matters: status flags and buttons first, then every tab is marked for reload, the
        /// tab may be switched, and only then the current tab is loaded.
        /// </summary>
        private async void OnSelectedSummary()
        {
            SetStatus();
            SetButtonVisiblity();
            if (SelectedSummary != null)
            {
                // Recorded so a later reload can reselect the summary that has this status.
                _previousSelectedSummary = SelectedSummary.StatusId;
            }

            // Marking all three tabs means each one reloads with the new summary the first time it
            // is shown again.
            if (AllowanceTrackingDetails != null)
                AllowanceTrackingDetails.IsInitialLoad = true;

            if (EarningTrackingDetails != null)
                EarningTrackingDetails.IsInitialLoad = true;

            if (SummaryTrackingDetails != null)
                SummaryTrackingDetails.IsInitialLoad = true;

            // Runs before RefreshGrid so the grid that gets loaded is the tab that ends up
            // selected.
            SelectAllowanceTab();
            await RefreshGrid();
            // Select-all is cleared after the reload so newly loaded rows start unselected.
            ClearIsAllselected();
        }

        /// <summary>
        /// Switches a Draft summary off the Summary tab; any other status or tab is left alone.
        /// </summary>
        private void SelectAllowanceTab()
        {
            // The Summary tab is not kept for a Draft summary, so selecting one switches back to
            // Allowance.
            if (SelectedSummary != null && SelectedSummary.StatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.Draft) && SelectedTab == AllowanceTrackerType.Summary)
            {
                SelectedTab = AllowanceTrackerType.Allowance;
                SetGridVisibility(true, false, false);
            }
        }

        /// <summary>
        /// For example an ApprovalPending summary sets IsApprovalPendingSelected true and the other
        /// three false; a status matching none of the four sets all four false.
        /// </summary>
        private void SetStatus()
        {
            if (SelectedSummary != null)
            {
                IsDraftSelected = SelectedSummary.StatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.Draft);
                IsApprovalPendingSelected = SelectedSummary.StatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.ApprovalPending);
                IsApprovedSelected = SelectedSummary.StatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.ApprovedCompleted);
                IsRevisionSelected = SelectedSummary.StatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.RevisionRequested);
            }
        }

        /// <summary>
        /// Sets the three visibility flags, derives SelectedTab from them (which fires
        /// OnSelectedTabChanged when the tab changes) and then recomputes the buttons for the new
        /// tab.
        /// </summary>
        private void SetGridVisibility(bool isAllowanceVisible, bool isEarningVisible, bool isSummaryVisible)
        {
            IsAllowanceVisible = isAllowanceVisible;
            IsEarningVisible = isEarningVisible;
            IsSummaryVisible = isSummaryVisible;
            SelectedTab = isAllowanceVisible ? AllowanceTrackerType.Allowance : isEarningVisible ? AllowanceTrackerType.EarningAndDeduction : AllowanceTrackerType.Summary;

            // Button visibility depends on IsSummaryVisible and SelectedTab, so it is recomputed
            // after both are set.
            SetButtonVisiblity();
        }

        /// <summary>
        /// Shows the Allowance grid and reloads it only if it is still marked for reload, so an
        /// earlier load for the same summary is kept.
        /// </summary>
        private async void ShowAllowances()
        {
            SetGridVisibility(true, false, false);

            // CanSave branches on SelectedTab, so the Save button must be re-evaluated after the
            // tab switch.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (AllowanceTrackingDetails.IsInitialLoad)
            {
                await RefreshGrid();
            }
        }

        /// <summary>
        /// Same as ShowAllowances for the Earning and Deduction grid.
        /// </summary>
        private async void ShowEarning()
        {
            SetGridVisibility(false, true, false);

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (EarningTrackingDetails.IsInitialLoad)
            {
                await RefreshGrid();
            }
        }

        /// <summary>
        /// Shows the Summary grid and reloads it unconditionally.
        /// </summary>
        private async void ShowSummary()
        {
            SetGridVisibility(false, false, true);

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            await RefreshGrid();
        }

        /// <summary>
        /// Reloads only the grid of the current tab using the selected summary's status and dates,
        /// cancelling any earlier load first. Without a client and summary, all three grids are
        /// emptied.
        /// </summary>
        private async Task RefreshGrid()
        {
            // Needs a committed client with an identifier and a selected summary; the else branch
            // requires the three collections, created by RefreshAsync.
            if (SelectedClient != null && !string.IsNullOrWhiteSpace(SelectedClient.ClientIdentifier) && SelectedSummary != null)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Status and dates come from the selected summary, so the grid matches that
                // summary even if FromDate has changed since; VesIds is null when no vessels were
                // committed.
                var SearchRequest = new CrewAllowanceTrackerSearchRequest()
                {
                    CliId = SelectedClient != null && !(string.IsNullOrWhiteSpace(SelectedClient.ClientIdentifier)) ? new List<string> { SelectedClient.ClientIdentifier } : null,
                    VesIds = _selectedVessels != null && _selectedVessels.Any() ? _selectedVessels.Select(x => x.Identifier).ToList() : null,
                    StatusIds = new List<string> { SelectedSummary.StatusId },
                    FromDate = SelectedSummary.FromDate,
                    ToDate = SelectedSummary.ToDate
                };

                if (_selectedTab == AllowanceTrackerType.Allowance)
                {
                    // Each branch clears the collection before assigning the new request, so rows
                    // from an earlier summary never mix with the new ones.
                    AllowanceTrackingDetails.CleanupProperties();
                    AllowanceTrackingDetails.Reset();
                    AllowanceTrackingDetails.SearchRequest = SearchRequest;
                    await AllowanceTrackingDetails.RefreshItems(token);
                    // IsInitialLoad is cleared after a load so that switching back to this tab
                    // does not reload it. The Summary tab reloads every time regardless.
                    AllowanceTrackingDetails.IsInitialLoad = false;
                    // Updated after each load so the row count shown matches the tab just loaded.
                    AllowanceTrackerRowCount = AllowanceTrackingDetails.Count();
                }

                if (_selectedTab == AllowanceTrackerType.EarningAndDeduction)
                {
                    EarningTrackingDetails.CleanupProperties();
                    EarningTrackingDetails.Reset();
                    EarningTrackingDetails.SearchRequest = SearchRequest;
                    await EarningTrackingDetails.RefreshItems(token);
                    EarningTrackingDetails.IsInitialLoad = false;
                    AllowanceTrackerRowCount = EarningTrackingDetails.Count();
                }

                if (_selectedTab == AllowanceTrackerType.Summary)
                {
                    SummaryTrackingDetails.CleanupProperties();
                    SummaryTrackingDetails.Reset();
                    SummaryTrackingDetails.SearchRequest = SearchRequest;
                    await SummaryTrackingDetails.RefreshItems(token);
                    SummaryTrackingDetails.IsInitialLoad = false;
                    AllowanceTrackerRowCount = SummaryTrackingDetails.Count();
                }
            }
            else
            {
                // With no client or summary, all three grids are emptied and the row count drops
                // to 0.
                AllowanceTrackingDetails.CleanupProperties();
                AllowanceTrackingDetails.Reset();
                EarningTrackingDetails.CleanupProperties();
                EarningTrackingDetails.Reset();
                SummaryTrackingDetails.CleanupProperties();
                SummaryTrackingDetails.Reset();
                AllowanceTrackerRowCount = 0;
            }
        }

        /// <summary>
        /// Validates and saves the edited rows of the current tab. Only the Allowance tab runs
        /// per-row validation. A Summary save marks every row ApprovedCompleted, and this is how
        /// approval happens.
        /// </summary>
        private async void Save()
        {
            // Collects the edited rows of the current tab, validates them and sends them; the
            // NavigationContext dirty state is left for UpdateSummaryCount to clear.
            List<CrewAllowanceTrackingDetails> result = null;
            var isValid = false;
            var token = GetCurrentCancellationToken();

            switch (SelectedTab)
            {
                case AllowanceTrackerType.Allowance:
                    result = AllowanceTrackingDetails.GetItemsForSave();
                    // All stops at the first row whose Validate returns false, so later rows are
                    // not validated in that pass.
                    isValid = AllowanceTrackingDetails.GetItemViewModelForSave().All(x => x.Validate());
                    break;

                case AllowanceTrackerType.EarningAndDeduction:
                    result = EarningTrackingDetails.GetItemsForSave();
                    // Earning and Deduction rows are sent without per-row validation.
                    isValid = true;
                    break;

                case AllowanceTrackerType.Summary:
                    result = SummaryTrackingDetails.GetItemsForSave();
                    // The status is written onto every row before the request, so approval and the
                    // save are one call.
                    result.ForEach(x => x.AllowanceStatusId = EnumsHelper.GetKeyValue(CrewAllowanceStatus.ApprovedCompleted));
                    isValid = true;
                    break;
            }

            if (isValid)
            {
                // The current token is reused rather than a new one, so a later load that cancels
                // the current token can also cancel this save.
                await SaveTrackingAsync(result, token);
            }
            else
            {
                // A failed validation shows the same message as a failed save.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save allowance details.");
            }

            // The dirty flag is cleared by UpdateSummaryCount after a successful save, so edits
            // that fail validation or saving still block changing the summary or the tab.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Removes from each of the three grids every row whose CrewId is in crewIds; null or empty
        /// collections are skipped.
        /// </summary>
        private void RemoveCrew(List<string> crewIds)
        {
            if (AllowanceTrackingDetails != null && AllowanceTrackingDetails.Any())
            {
                AllowanceTrackingDetails.RemoveRange(AllowanceTrackingDetails.Where(x => crewIds.Contains(x.CrewId)).ToList());
            }

            if (EarningTrackingDetails != null && EarningTrackingDetails.Any())
            {
                EarningTrackingDetails.RemoveRange(EarningTrackingDetails.Where(x => crewIds.Contains(x.CrewId)).ToList());
            }

            if (SummaryTrackingDetails != null && SummaryTrackingDetails.Any())
            {
                SummaryTrackingDetails.RemoveRange(SummaryTrackingDetails.Where(x => crewIds.Contains(x.CrewId)).ToList());
            }
        }

        /// <summary>
        /// Runs after a successful save or revision request. Draft summaries and the Summary tab
        /// trigger a full reload that keeps the selected status. Otherwise the grid stays as it is
        /// and only its dirty flags are reset.
        /// </summary>
        private void UpdateSummaryCount()
        {
            var crewIds = new List<string>();

            switch (SelectedTab)
            {
                case AllowanceTrackerType.Allowance:
                    if (SelectedSummary.StatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.Draft))
                    {
                        // The reload runs without being awaited, so this method returns before the
                        // data is refreshed.
                        var task = RefreshDetailsAsync(true);
                    }
                    else
                    {
                        // Non-draft saves keep the rows and clear select-all plus the dirty flags
                        // on each row and its columns, so the grid shows the saved values as
                        // clean.
                        ClearIsAllselected();
                        if (AllowanceTrackingDetails != null && AllowanceTrackingDetails.Any())
                        {
                            AllowanceTrackingDetails.ToList().ForEach(x =>
                            {
                                x.ClearIsDirty();
                                if (x.Columns != null && x.Columns.Any())
                                {
                                    x.Columns.ToList().ForEach(y => y.ClearIsDirty());
                                }
                            });
                        }
                        // Clearing the context's dirty state re-enables summary selection and the
                        // tab commands, which RaiseCommandChanges then refreshes.
                        NavigationContext.ClearIsDirty();
                        RaiseCommandChanges();
                    }


                    break;

                case AllowanceTrackerType.EarningAndDeduction:
                    if (SelectedSummary.StatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.Draft))
                    {
                        var task = RefreshDetailsAsync(true);
                    }
                    else
                    {
                        ClearIsAllselected();
                        if (EarningTrackingDetails != null && EarningTrackingDetails.Any())
                        {
                            EarningTrackingDetails.ToList().ForEach(x =>
                            {
                                x.ClearIsDirty();
                                if (x.Columns != null && x.Columns.Any())
                                {
                                    x.Columns.ToList().ForEach(y => y.ClearIsDirty());
                                }
                            });
                        }
                        NavigationContext.ClearIsDirty();
                        RaiseCommandChanges();
                    }
                    break;

                case AllowanceTrackerType.Summary:
                    var taskRefresh = RefreshDetailsAsync(true);
                    break;
            }
        }

        /// <summary>
        /// Sends the rows for the current tab and, on a non-empty response, shows success and runs
        /// UpdateSummaryCount.
        /// </summary>
        private async Task SaveTrackingAsync(List<CrewAllowanceTrackingDetails> crewdetails, CancellationToken token)
        {
            // A save goes ahead only if every crew row has payroll still Pending, Failed or Trap.
            // A row with no status blocks the whole batch.
            var validStatus = new List<PayrollStatus> { PayrollStatus.Pending, PayrollStatus.Failed, PayrollStatus.Trap };
            // For example rows with Pending and Failed pass; a single row with any other status or
            // none stops the whole batch. An empty list passes All, but CanSave keeps Save
            // disabled when nothing is edited.
            if (crewdetails.All(x => x.CrewPayrollStatus.HasValue && validStatus.Contains(x.CrewPayrollStatus.Value)))
            {
                UpdateResponse<List<CrewAllowanceTrackingDetails>> result = null;
                AddIsBusy();

                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewAllowanceTrackingDetails(crewdetails, SelectedTab, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled request leaves result null and an empty Result list counts as
                // failure, so both show the failure alert.
                if (result != null && result.Result != null && result.Result.Any())
                {
                    // This is a second RemoveIsBusy for a single AddIsBusy, since the finally
                    // block already removed it.
                    RemoveIsBusy();
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Allowance details saved successfully.");

                    UpdateSummaryCount();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save allowance details.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "User cannot edit the data since payroll is already processed for the crew.");
            }
        }

        /// <summary>
        /// Tab switching is disabled without a NavigationContext and while it is dirty, which stops
        /// unsaved edits from being hidden by a tab change.
        /// </summary>
        private bool CanShowAllowances()
        {
            return !(NavigationContext != null) ? false : !NavigationContext.IsDirty;
        }

        private bool CanShowSummary()
        {
            return !(NavigationContext != null) ? false : !NavigationContext.IsDirty;
        }

        private bool CanShowEarning()
        {
            return !(NavigationContext != null) ? false : !NavigationContext.IsDirty;
        }

        /// <summary>
        /// Enabled only when the current tab's collection has at least one row for save; a missing
        /// NavigationContext disables it.
        /// </summary>
        private bool CanSave()
        {
            bool canSave = false;

            if (NavigationContext != null)
            {
                if (SelectedTab == AllowanceTrackerType.Allowance && AllowanceTrackingDetails != null && AllowanceTrackingDetails.GetItemsForSave().Any())
                {
                    canSave = true;
                }

                if (SelectedTab == AllowanceTrackerType.EarningAndDeduction && EarningTrackingDetails != null && EarningTrackingDetails.GetItemsForSave().Any())
                {
                    canSave = true;
                }

                if (SelectedTab == AllowanceTrackerType.Summary && SummaryTrackingDetails != null && SummaryTrackingDetails.GetItemsForSave().Any())
                {
                    canSave = true;
                }
            }
            return canSave;
        }

        /// <summary>
        /// Discards edits by clearing dirty state and re-running the selection handling, which
        /// marks every tab for reload and reloads the current one from the service.
        /// </summary>
        private void Cancel()
        {
            NavigationContext.ClearIsDirty();
            OnSelectedSummary();
        }

        /// <summary>
        /// Collects the edited rows of the current tab and opens the revision dialog, passing
        /// UpdateSummaryCount as the action for the dialog to run.
        /// </summary>
        private void RequestForRevision()
        {
            List<CrewAllowanceTrackingDetailsViewModel> itemsToSave = null;
            switch (SelectedTab)
            {
                case AllowanceTrackerType.Allowance:
                    itemsToSave = AllowanceTrackingDetails.GetItemViewModelForSave();
                    break;

                case AllowanceTrackerType.EarningAndDeduction:
                    itemsToSave = EarningTrackingDetails.GetItemViewModelForSave();
                    break;

                case AllowanceTrackerType.Summary:
                    itemsToSave = SummaryTrackingDetails.GetItemViewModelForSave();
                    break;
            }

            var validStatus = new List<PayrollStatus> { PayrollStatus.Pending, PayrollStatus.Failed, PayrollStatus.Trap };
            // Same payroll status gate as SaveTrackingAsync: every row must be Pending, Failed or
            // Trap.
            if (itemsToSave.All(x => x.CrewPayrollStatus.HasValue && validStatus.Contains(x.CrewPayrollStatus.Value)))
            {
                var param = new Dictionary<string, object>
                {
                    { "List", itemsToSave },
                    { "Action", new Action(()=>UpdateSummaryCount()) }
                };

                VMService.ModuleNavigationService.GrossPayroll.NavigateToAllowanceRequestForRevisionDialogView(NavigationContext, param);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "User cannot edit the data since payroll is already processed for the crew.");
            }
        }

        /// <summary>
        /// Mirrors CanSave on edited rows but does not check NavigationContext.
        /// </summary>
        private bool CanRequestForRevision()
        {
            bool canSave = false;

            if (SelectedTab == AllowanceTrackerType.Allowance && AllowanceTrackingDetails != null && AllowanceTrackingDetails.GetItemViewModelForSave().Any())
            {
                canSave = true;
            }

            if (SelectedTab == AllowanceTrackerType.EarningAndDeduction && EarningTrackingDetails != null && EarningTrackingDetails.GetItemViewModelForSave().Any())
            {
                canSave = true;
            }

            if (SelectedTab == AllowanceTrackerType.Summary && SummaryTrackingDetails != null && SummaryTrackingDetails.GetItemViewModelForSave().Any())
            {
                canSave = true;
            }

            return canSave;
        }

        /// <summary>
        /// Approve shows on the Summary tab for a summary neither Draft nor ApprovedCompleted; Save
        /// shows on the other two tabs unless the summary is ApprovedCompleted. For example an
        /// ApprovalPending summary on the Summary tab shows Approve and hides Save.
        /// </summary>
        private void SetButtonVisiblity()
        {
            IsApproveButtonVisible = IsSummaryVisible && SelectedSummary != null &&
                                        SelectedSummary.StatusId != EnumsHelper.GetKeyValue(CrewAllowanceStatus.Draft) &&
                                        SelectedSummary.StatusId != EnumsHelper.GetKeyValue(CrewAllowanceStatus.ApprovedCompleted);

            IsSaveButtonVisible = !IsSummaryVisible && SelectedSummary != null &&
                                        SelectedSummary.StatusId != EnumsHelper.GetKeyValue(CrewAllowanceStatus.ApprovedCompleted);

            // Cancel is hidden only when a Draft summary is on the Summary tab.
            IsCancelButtonVisible = !(SelectedSummary != null && SelectedSummary.StatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.Draft)) || SelectedTab != AllowanceTrackerType.Summary;
        }

        /// <summary>
        /// Requires all three detail collections, so it can run only after RefreshAsync has created
        /// them.
        /// </summary>
        private void ClearIsAllselected()
        {
            AllowanceTrackingDetails.IsAllSelected = false;
            EarningTrackingDetails.IsAllSelected = false;
            SummaryTrackingDetails.IsAllSelected = false;
        }

        /// <summary>
        /// Builds the toolbar with one image-only Refresh button that reloads summaries and keeps
        /// the selected status.
        /// </summary>
        private void CreateMenuItems()
        {
            MenuItems = new MenuItem();

            MenuItems.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry",
                new RelayCommand(RefreshDetails))
            {
                DisplaySize = DisplaySize.OnlyImage
            });
        }

        /// <summary>
        /// Starts the reload without awaiting it, so the command returns at once.
        /// </summary>
        private void RefreshDetails()
        {
            var task = RefreshDetailsAsync(true);
        }

        /// <summary>
        /// Clears selections and dirty state, then reloads the summaries and pending counts
        /// together on a new token. When selectionMaintain is true, the summary with the previous
        /// status is selected again, or null if that status is gone.
        /// </summary>
        private async Task RefreshDetailsAsync(bool selectionMaintain)
        {
            // Dirty state is cleared before the reload so the SelectedSummary setter below is not
            // refused as an unsaved-edits change.
            ClearIsAllselected();
            NavigationContext.ClearIsDirty();
            RaiseCommandChanges();
            var token = CreateCurrentCancelationToken();

            // Both loads run at the same time on one new token.
            await Task.WhenAll(
                GetAllowanceTrackerSummariesAsync(token),
                GetTimesheetApprovalPendingSummaryAsync(token));

            // If no reloaded summary has the previous status, FirstOrDefault gives null and
            // RefreshGrid then empties the grids; with selectionMaintain false the current
            // selection is left untouched.
            if (selectionMaintain && _previousSelectedSummary != null && CrewSummaries != null && CrewSummaries.Any())
            {
                SelectedSummary = CrewSummaries.Where(x => x.StatusId == _previousSelectedSummary).FirstOrDefault();
            }
        }

        /// <summary>
        /// Looks up once whether the user's menu contains "Crew List" and sets HasCrewListAccess,
        /// which the detail collections receive at creation.
        /// </summary>
        private async Task CheckCrewListAccess()
        {
            var token = GetCurrentCancellationToken();

            if (_menus == null)
            {
                _menus = new List<MenuDetail>();

                AddIsBusy();

                try
                {
                    _menus = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Crew List access is decided once per view model, from the user's menu names. If
                // the menu call is cancelled, _menus ends up null and this line throws.
                if (_menus.Any(x => x.MenuName == "Crew List"))
                {
                    HasCrewListAccess = true;
                }
            }
        }

        /// <summary>
        /// The vessel limit is checked before the client and vessel choice is committed. Counts
        /// equal to the global limit are allowed.
        /// </summary>
        private void Search()
        {

            // For example with a limit of 10, ten ticked vessels pass and eleven show the warning.
            if (VMService.ModuleService.GlobalSettings.PRLAllowanceTrackerVesselCount >= Vessels.SelectedItemCount)
            {
                // Without a lookup selection, an empty client is used, and summary loading then
                // clears the list.
                SelectedClient = ClientLookup != null &&  ClientLookup.SelectedItem != null && ClientLookup.SelectedItem.Entity != null ? ClientLookup.SelectedItem.Entity : new ClientSetUpResponseViewModel();
                if (_selectedVessels != null)
                {
                    // The same snapshot collection is reused and refilled.
                    _selectedVessels.ClearList();
                }
                else
                {
                    _selectedVessels = new SpecialisedObservableCollection<SearchableDropDownItem>();
                }
                // Takes a snapshot of the ticked vessels, so that later changes in the dropdown do
                // not affect grid and pending queries until the next Search.
                foreach (var item in Vessels.Where(x => x.IsSelected)
                    .ToList())
                {
                    _selectedVessels.Add(item);
                }
                // A new search reloads summaries and counts without reselecting a summary.
                var task = RefreshDetailsAsync(false);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Vessel selection exceeds the limit defined in the global parameter i.e. {0}. Please unselect some vessels.",VMService.ModuleService.GlobalSettings.PRLAllowanceTrackerVesselCount));
            }
        }

        /// <summary>
        /// Loads pending timesheet counts; unlike the summary load it runs even without a committed
        /// client, sending null lists for client or vessels.
        /// </summary>
        private async Task GetTimesheetApprovalPendingSummaryAsync(CancellationToken token)
        {
            var searchRequst = new CrewAllowanceTrackerSearchRequest
            {
                CliId = SelectedClient != null && !(string.IsNullOrWhiteSpace(SelectedClient.ClientIdentifier)) ? new List<string> { SelectedClient.ClientIdentifier } : null,
                FromDate = FromDate.HasValue ? FromDate.Value : DateTime.Now,
                ToDate = ToDate.HasValue ? ToDate.Value : DateTime.Now,
                VesIds= _selectedVessels != null && _selectedVessels.Any(x=>x.IsSelected) ? _selectedVessels.Select(x=>x.Identifier).ToList():null,
            };

            AddIsBusy();
            try
            {
                var pendingSummary = await VMService.DataService.GrossPayrollServiceCoreAPI.GetTimesheetApprovalPendingSummary(searchRequst, token);
                PendingSummary = pendingSummary;
                // A null result leaves both counts at their previous values.
                if (PendingSummary != null)
                {
                    // VesselPendingCount counts pending summary rows, one per entry returned, and
                    // CrewPendingCount sums their crew counts.
                    VesselPendingCount = PendingSummary.Count();
                    // For example two pending rows with crew counts 3 and 4 give
                    // VesselPendingCount 2 and CrewPendingCount 7.
                    CrewPendingCount = PendingSummary.Sum(x => x.CrewCount);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Requires a pay month, a client picked in the lookup and at least one ticked vessel; the
        /// vessel limit is checked later by Search itself.
        /// </summary>
        private bool CanSearch()
        {
            // Only FromDate is checked. ToDate is derived from FromDate by OnDateChanged.
            return FromDate.HasValue && FromDate.HasValue
                && ClientLookup != null
                && ClientLookup.SelectedItem != null
                && Vessels != null && Vessels.Any(x => x.IsSelected);
        }

        /// <summary>
        /// The grid argument is ignored; export is enabled when the current tab's collection has
        /// rows.
        /// </summary>
        private bool CanExportToExcel(VGridView grid)
        {
            return SelectedTab == AllowanceTrackerType.Allowance ? AllowanceTrackingDetails != null && AllowanceTrackingDetails.Any() :
                SelectedTab == AllowanceTrackerType.EarningAndDeduction ? EarningTrackingDetails != null && EarningTrackingDetails.Any() :
                SelectedTab == AllowanceTrackerType.Summary ? SummaryTrackingDetails != null && SummaryTrackingDetails.Any() :
                false;
        }

        /// <summary>
        /// Exports the grid passed by the view to an xlsx file the user picks, then opens it. The
        /// thread culture is switched to the grid's language for the export, and RestoreCulture
        /// runs only after the dialog closes, on both the save and the cancel path.
        /// </summary>
        private void ExportToExcel(VGridView grid)
        {
            // Stored before SetCulture, which reads the grid's language from this field.
            _dataGrid = grid;
            SetCulture();

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // The client name is used only when the client has an identifier and a non-blank name;
            // otherwise the file name starts with an underscore.
            string clientName = SelectedClient.ClientIdentifier != null && !string.IsNullOrWhiteSpace(SelectedClient.ClientName) ? SelectedClient.ClientName : string.Empty;
            DateTime payPeriod = FromDate.HasValue ? FromDate.Value : DateTime.Now;
            // The month part uses the culture SetCulture may have just switched to; for example
            // client ClientA, March 2024 and 14:05:09 give "ClientA_Mar24_140509" under an English
            // culture.
            var filename = clientName + "_" + payPeriod.ToString("MMMyy") + "_" + DateTime.Now.ToString("HHmmss");

            using (WinForms.SaveFileDialog saveFileDialog = new WinForms.SaveFileDialog
            {
                FileName = string.Format(filename, DateTime.Now.ToShortDateString(), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First())
            })
            {
                try
                {
                    // Any dialog result other than Cancel is treated as confirmation.
                    if (saveFileDialog.ShowDialog() != WinForms.DialogResult.Cancel)
                    {
                        using (Stream output = saveFileDialog.OpenFile())
                        {
                            // The workbook is built only after the output stream is open, so a
                            // cancelled dialog builds nothing.
                            Workbook workbook = CreateWorkbook(_dataGrid, clientName, payPeriod);
                            formatProvider.Export(workbook, output);
                        }
                    }
                    else
                    {
                        // Clearing the file name here is what stops the success alert and
                        // Process.Start below from running when the user cancels.
                        saveFileDialog.FileName = string.Empty;
                    }
                }
                finally
                {
                    RestoreCulture();
                }

                // Process.Start on the file path opens the exported file with the program the
                // system associates with it.
                if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                    Process.Start(saveFileDialog.FileName);
                }
            };
        }

        /// <summary>
        /// Switches the thread culture to the grid's language only when the grid respects
        /// localization and the two culture names differ, ignoring case.
        /// </summary>
        private void SetCulture()
        {
            if (_dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;

                culture = _dataGrid.Language.GetSpecificCulture();

                // _cultureToRestore is assigned only when the culture actually changes, so
                // RestoreCulture does nothing if the grid language already matches the thread
                // culture.
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // The culture that was current before is kept, so RestoreCulture puts it back.
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Puts back the culture saved by SetCulture and clears the field so a second call does
        /// nothing.
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Builds one worksheet: a three-row information block, optional group and column header
        /// rows, then one row per grid item.
        /// </summary>
        private Workbook CreateWorkbook(VGridView grid, string clientName, DateTime payPeriod)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Undo history is turned off so the many cell writes below are not recorded.
            workbook.History.IsEnabled = false;

            // Only visible bound columns are exported, in the order the user sees them.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>()
                .Where(c => c.IsVisible).OrderBy(c => c.DisplayIndex).ToList();

            // Drops the first visible column by display order, so the sheet starts at the second
            // visible grid column. This throws if the grid has no visible bound columns.
            columns.RemoveAt(0);

            // Widths and formats are applied after the first column is dropped, so sheet column 0
            // matches the first exported grid column.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, 0, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            // Row 0 stays blank; labels go in column 0 and values in column 1.
            worksheet.Cells[1, 0].SetValue("Client Name");
            worksheet.Cells[1, 1].SetValue(clientName);

            worksheet.Cells[2, 0].SetValue("Pay Period");
            // The pay period runs from the first of the month to the last day of the month. For
            // example, 01-Feb-2024 gives 01-Feb-2024 to 29-Feb-2024.
            worksheet.Cells[2, 1].SetValue(payPeriod.ToString("dd-MMM-yyyy") + " to " + new DateTime(payPeriod.Year, payPeriod.Month, DateTime.DaysInMonth(payPeriod.Year, payPeriod.Month)).ToString("dd-MMM-yyyy"));

            worksheet.Cells[3, 0].SetValue("Section");
            // The section label is the enum description of the current tab.
            worksheet.Cells[3, 1].SetValue(EnumsHelper.GetDescription(SelectedTab));

            // Rows 1 to 3 hold the client, pay period and section labels, and row 4 stays blank.
            // Header rows and data start at row 5.
            int rowIndex = 5;

            // Without column headers only the data rows are written, starting at row 5.
            if (grid.ShowColumnHeaders)
            {
                // These indexes are where the grouped dynamic columns begin on the sheet: 13 for
                // Allowance and 12 for Earning and Deduction. Summary falls back to 13, but it
                // never writes a group header row.
                var columnStartIndex = SelectedTab == AllowanceTrackerType.Allowance ? _allowanceDynamicColumnStartIndex :
                SelectedTab == AllowanceTrackerType.EarningAndDeduction ? _earningsAndDeductionDynamicColumnStartIndex : _allowanceDynamicColumnStartIndex;

                // The Summary tab has no group header row.
                if (SelectedTab == AllowanceTrackerType.Allowance || SelectedTab == AllowanceTrackerType.EarningAndDeduction)
                {
                    var groupsHeader = GetGroupHeaderDetails(grid, columns);
                    // rowIndex moves by reference: with groups the group row is 5, headers are 6
                    // and data starts at 7; without groups headers are 5 and data starts at 6.
                    AddGroupHeaderRow(workbook, worksheet, ref rowIndex, columnStartIndex, groupsHeader);
                }

                AddHeaderRow(workbook, worksheet, ref rowIndex, 0, columns);
            }

            // Data columns start at sheet column 0, lining up with the header row.
            AddDataRows(workbook, worksheet, ref rowIndex, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Writes one header cell per exported column and moves startRowIndex down one row.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int headerColumnStartIndex, IList<GridViewBoundColumnBase> columns)
        {
            // Summary headers get a taller row, 35.75 points against 30.75 for the other tabs.
            if (SelectedTab == AllowanceTrackerType.Summary)
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(35.75.PointToPixelConverter(), true));
            else
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(30.75.PointToPixelConverter(), true));

            // The style is looked up before adding because AddGroupHeaderRow may already have
            // created it in this workbook.
            var style = workbook.Styles.Contains("GridHeaderRowStyle") ? workbook.Styles.GetByName("GridHeaderRowStyle") : workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            style = style.SetGridHeaderRowStyle();

            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                // Header text comes from a TextBlock header, else the first TextBlock inside a
                // FrameworkElement header, else the header's ToString.
                if (columns[columnIndex].Header is TextBlock)
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + columnIndex].SetValue((columns[columnIndex].Header as TextBlock).Text);
                }
                else if (columns[columnIndex].Header is FrameworkElement && (columns[columnIndex].Header as FrameworkElement).FindChildByType<TextBlock>() != null)
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + columnIndex].SetValue((columns[columnIndex].Header as FrameworkElement).FindChildByType<TextBlock>().Text);
                }
                else
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + columnIndex].SetValue(columns[columnIndex].Header.ToString());
                }

                worksheet.Cells[startRowIndex, headerColumnStartIndex + columnIndex].SetStyleName("GridHeaderRowStyle");
            }

            startRowIndex++;
        }

        /// <summary>
        /// Writes one merged header cell per column group, left to right, starting at
        /// startColumnIndex. Each group spans Item2 columns. For example, a start of 13 with groups
        /// of 3 and 2 gives cells 13 to 15 and 16 to 17.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            // With no groups nothing is written and startRowIndex stays put, so the column headers
            // take this row.
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(30.75.PointToPixelConverter(), true));

                var style = workbook.Styles.Contains("GridHeaderRowStyle") ? workbook.Styles.GetByName("GridHeaderRowStyle") : workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                style = style.SetGridHeaderRowStyle();

                foreach (var item in groups)
                {
                    // The first two columns of every group are resized, which overrides the widths
                    // SetWidthOfColumns set for those columns.
                    worksheet.Columns[startColumnIndex].SetWidth(new ColumnWidth(100, true));
                    worksheet.Columns[startColumnIndex + 1].SetWidth(new ColumnWidth(80, true));
                    var fromCell = new CellIndex(startRowIndex, startColumnIndex);
                    // The assignment inside the index moves startColumnIndex to the group's last
                    // column, and the increment after the merge moves it to the first column of
                    // the next group.
                    var toCell = new CellIndex(startRowIndex, (startColumnIndex = startColumnIndex + (item.Value.Item2 - 1)));
                    worksheet.Cells[fromCell, toCell].SetValue(item.Value.Item1);
                    worksheet.Cells[fromCell, toCell].SetStyleName("GridHeaderRowStyle");
                    // Group headers are written at 11 points and left-aligned across their merged
                    // range.
                    worksheet.Cells[fromCell, toCell].SetFontSize(11.0.PointToPixelConverter());
                    worksheet.Cells[fromCell, toCell].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                    worksheet.Cells[fromCell, toCell].Merge();
                    startColumnIndex++;

                }

                // Moves down one row so the column headers go below the group row.
                startRowIndex++;
            }
        }

        /// <summary>
        /// Writes one sheet row per grid item and one cell per exported column, choosing a number,
        /// date or text form for each cell value.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Styles.Add is called without a Contains check, so this method can run only once per
            // workbook.
            var dataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            dataRowStyle = dataRowStyle.SetGridDataRowStyle();

            for (int itemIndex = 0; itemIndex < items.Count; itemIndex++)
            {
                // Every data row gets a fixed 20-point height.
                worksheet.Rows[startRowIndex + itemIndex].SetHeight(new RowHeight(20.0.PointToPixelConverter(), true));

                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    // Reads the value the column is bound to for this item, the same value the
                    // grid shows.
                    object cellValue = columns[columnIndex].GetValueForItem(items[itemIndex]);

                    int rowIndex = startRowIndex + itemIndex;
                    int columnIndexToWrite = startColumnIndex + columnIndex;
                    // Date columns get a "dd MMM yyyy" format and centring; the value itself is
                    // written by the branches below.
                    if (GridViewExportHelper.GetIsDateTimeType(columns[columnIndex]))
                    {
                        worksheet.Cells[rowIndex, columnIndexToWrite].SetFormat(new CellValueFormat("dd MMM yyyy"));
                        worksheet.Cells[rowIndex, columnIndexToWrite].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }

                    // BaseViewModel values skip this branch. Only an AllowanceGenericColumn value
                    // is then written, in the branch below; any other view model leaves the cell
                    // empty but still styled.
                    if (cellValue != null && !(cellValue is BaseViewModel))
                    {
                        decimal parsedValue;
                        if (cellValue is decimal)
                        {
                            double decimalresult = 0;
                            // Decimals go through double and are rounded to 2 places, so 1234.567m
                            // is written as 1234.57 and shown as 1,234.57.
                            decimalresult = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                            worksheet.Cells[rowIndex, columnIndexToWrite].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[rowIndex, columnIndexToWrite].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                            worksheet.Cells[rowIndex, columnIndexToWrite].SetValue(decimalresult);
                        }
                        else if (cellValue is string textValue && decimal.TryParse(textValue, out parsedValue))
                        {
                            double decimalresult = 0;
                            decimalresult = Math.Round(Convert.ToDouble(parsedValue.ToString()), 2);
                            worksheet.Cells[rowIndex, columnIndexToWrite].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[rowIndex, columnIndexToWrite].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                            worksheet.Cells[rowIndex, columnIndexToWrite].SetValue(decimalresult);
                        }
                        else
                        {
                            // Any other value is written as text through its ToString.
                            worksheet.Cells[rowIndex, columnIndexToWrite].SetValue(cellValue.ToString());
                        }
                    }
                    else if (cellValue != null && cellValue is AllowanceGenericColumn)
                    {
                        AllowanceGenericColumn item = cellValue as AllowanceGenericColumn;

                        // A column with an Identifier exports AllowanceValue. Otherwise it exports
                        // the dynamic days value, falling back to AllowanceValue, and null becomes
                        // 0.
                        var allowanceValue = !string.IsNullOrWhiteSpace(item.Identifier) ? item.AllowanceValue : item.AllowanceDynamicDaysValue ?? item.AllowanceValue;
                        double decimalresult = 0;
                        // Values are rounded to 2 places, matching the "#,##0.00" format.
                        decimalresult = Math.Round((double)allowanceValue.GetValueOrDefault(), 2);
                        worksheet.Cells[rowIndex, columnIndexToWrite].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex, columnIndexToWrite].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                        worksheet.Cells[rowIndex, columnIndexToWrite].SetValue(decimalresult);
                    }

                    // Every cell gets the data row style, including cells left without a value.
                    worksheet.Cells[rowIndex, columnIndexToWrite].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Maps each non-empty ColumnGroupName among the exported columns to its display header and
        /// its column count. It falls back to the group name when the grid's group header is
        /// missing or blank.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(RadGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> groups = new Dictionary<string, Tuple<string, int>>();

            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                // Maps each column group's Name to its Header object.
                var headers = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);

                // GroupBy keeps the order in which each group first appears in the display-ordered
                // columns. AddGroupHeaderRow relies on that order, and on each group's columns
                // being contiguous, to place the merged cells.
                var queryResult = from d in columns
                                  group d by d.ColumnGroupName into g
                                  where !string.IsNullOrEmpty(g.Key)
                                  select g;

                if (queryResult != null && queryResult.Any())
                {
                    foreach (var item in queryResult)
                    {
                        if (item != null)
                        {
                            // For example columns grouped A, A, A, B, B, with A's header "Fixed"
                            // and B's header blank, give {"Fixed": ("Fixed", 3), "B": ("B", 2)}.
                            var key = headers.Any(x => x.Key == item.Key) && headers.Where(x => x.Key == item.Key).FirstOrDefault().Value != null ? headers.Where(x => x.Key == item.Key).FirstOrDefault().Value.ToString() : "";
                            key = string.IsNullOrWhiteSpace(key) ? item.Key : key;
                            // Dictionary.Add throws if two groups resolve to the same header text.
                            groups.Add(!string.IsNullOrEmpty(item.Key) ? key : string.Empty, new Tuple<String, int>(!string.IsNullOrEmpty(item.Key) ? key : string.Empty, item.Count()));
                        }
                    }
                }
            }

            return groups;
        }

        #endregion



        #region Base Overrides

        /// <summary>
        /// FromDate is set here to the first of the current month, which triggers OnDateChanged. No
        /// client is selected yet at that point, so no vessels load.
        /// </summary>
        protected override void Initialise()
        {
            // Only the collections that do not depend on crew list access are created here; the
            // detail collections wait for RefreshAsync.
            CrewSummaries = new SpecialisedObservableCollection<CrewAllowanceTrackerSummaryViewModel>();
            ClientLookup = new PayrollClientLookupControlViewModel(NavigationContext, SelectedClientChanged, true, false);
            ClientLookup.CanSelectSingleResultByDefault = false;

            Vessels = new SpecialisedObservableCollection<SearchableDropDownItem>();

            ContextMenu = InitialiseContextMenu();
            CreateMenuItems();

            SelectedTab = AllowanceTrackerType.Allowance;
            DateTime currentDate = DateTime.Now;
            // Set before the validation rule below is registered.
            FromDate = new DateTime(currentDate.Year, currentDate.Month, 1);
            RaiseCommandChanges();
            SetButtonVisiblity();

            // Registers the pay period rule that the FromDate setter's Validate call checks.
            AddPropertyValidation(() => FromDate, () =>
            {
                if (!FromDate.HasValue)
                {
                    return "Pay period cannot be blank.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// First refresh checks crew list access and creates the detail collections; later
        /// refreshes do nothing further.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            CancellationToken token = CreateCurrentCancelationToken();

            // The detail collections are created only on the first refresh, after Crew List access
            // is known, because each one takes that flag at construction. Until then, tab and
            // selection code that touches them would throw.
            if (_isInitialLoad)
            {
                await CheckCrewListAccess();
                // Each collection gets its tab type, the after-load callback and the crew list
                // access flag.
                AllowanceTrackingDetails = new CrewAllowanceTrackingDetailsCollectionViewModel(NavigationContext, AllowanceTrackerType.Allowance, RaiseCommandChanges_AfterItemLoaded, HasCrewListAccess);
                EarningTrackingDetails = new CrewAllowanceTrackingDetailsCollectionViewModel(NavigationContext, AllowanceTrackerType.EarningAndDeduction, RaiseCommandChanges_AfterItemLoaded, HasCrewListAccess);
                SummaryTrackingDetails = new CrewAllowanceTrackingDetailsCollectionViewModel(NavigationContext, AllowanceTrackerType.Summary, RaiseCommandChanges_AfterItemLoaded, HasCrewListAccess);
            }
            _isInitialLoad = false;
        }
        /// <summary>
        /// Callback from the detail collections after items load. It marks the columns of the
        /// current tab as loaded and then re-evaluates the commands.
        /// </summary>
        private void RaiseCommandChanges_AfterItemLoaded()
        {
            if (SelectedTab == AllowanceTrackerType.Allowance && AllowanceTrackingDetails != null && AllowanceTrackingDetails.Any())
            {
                // Only the current tab's collection is marked, and only when it has rows; the
                // Summary collection is not marked.
                AllowanceTrackingDetails.IsColumnLoaded = true;
            }
            else if (SelectedTab == AllowanceTrackerType.EarningAndDeduction && EarningTrackingDetails != null && EarningTrackingDetails.Any())
            {
                EarningTrackingDetails.IsColumnLoaded = true;
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Only commands already created are raised. Commands the view has not bound yet are still
        /// null.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_showAllowancesCommand != null)
            {
                _showAllowancesCommand.RaiseCanExecuteChanged();
            }

            if (_showEarningCommand != null)
            {
                _showEarningCommand.RaiseCanExecuteChanged();
            }

            if (_showSummaryCommand != null)
            {
                _showSummaryCommand.RaiseCanExecuteChanged();
            }

            if (_viewLogsCommand != null)
            {
                _viewLogsCommand.RaiseCanExecuteChanged();
            }

            if (_requestForRevisionCommand != null)
            {
                _requestForRevisionCommand.RaiseCanExecuteChanged();
            }

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }

            if (_exportToExcelCommand != null)
            {
                _exportToExcelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Releases child view models and collections, then nulls the fields that hold them.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedClient != null)
            {
                SelectedClient.Cleanup();
                SelectedClient = null;
            }

            if (CrewSummaries != null)
            {
                CrewSummaries.Cleanup();
                CrewSummaries = null;
            }

            if (AllowanceTrackingDetails != null)
            {
                AllowanceTrackingDetails.Cleanup();
                AllowanceTrackingDetails = null;
            }

            if (EarningTrackingDetails != null)
            {
                EarningTrackingDetails.Cleanup();
                EarningTrackingDetails = null;
            }

            if (SummaryTrackingDetails != null)
            {
                SummaryTrackingDetails.Cleanup();
                SummaryTrackingDetails = null;
            }

            if (SelectedSummary != null)
            {
                SelectedSummary.Cleanup();
                SelectedSummary = null;
            }

            if (Vessels != null)
            {
                Vessels.Cleanup();
                Vessels = null;
            }

            if (ClientLookup != null)
            {
                ClientLookup.Cleanup();
                ClientLookup = null;
            }

            if (PendingSummary != null)
            {
                PendingSummary.Clear();
                PendingSummary = null;
            }

            _showAllowancesCommand = null;
            _showEarningCommand = null;
            _showSummaryCommand = null;
            _viewLogsCommand = null;
            _requestForRevisionCommand = null;
            _cancelCommand = null;
            _vesselSelectionCommand = null;
            _exportToExcelCommand = null;

            if (_cultureToRestore != null)
            {
                _cultureToRestore = null;
            }

            if (_dataGrid != null)
            {
                // _dataGrid is static, so this clears it for every instance.
                _dataGrid = null;
            }

            if (_selectedVessels != null)
            {
                _selectedVessels.Cleanup();
                _selectedVessels = null;
            }
        }

        #endregion
    }
}
