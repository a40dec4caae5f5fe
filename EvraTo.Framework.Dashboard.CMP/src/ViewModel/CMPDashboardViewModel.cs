/*
 * Backs a crew dashboard screen. The user picks a technical office, then optionally fleets and
 * clients, and Search sends these as a request to a result collection that loads crew rows.
 * Refresh loads the office and fleet pairs first, then the current user, whose site becomes the
 * default office; that choice fills the fleet list from cached pairs and requests the office's
 * clients. The result collection reports back through its OnRefreshComplete callback, where this
 * view model computes the summary counts and overdue percentages, keeps a copy of every row and
 * reapplies the status filter. Status and overdue filters rebuild the visible rows from that copy,
 * and Export writes the rows currently in the collection to an .xlsx workbook chosen through a
 * save dialog.
 */
#region System Reference

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

#endregion System Reference
#region Core System Reference

using System.Linq;

using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;

#endregion Core System Reference
#region Third Party Reference

using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

#endregion Third Party Reference
#region EvraTo Reference

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Contracts.Custom.CMPDashboard;
using EvraTo.DataServices.Shared.Enumerations.Crew;

using static EvraTo.Framework.Dashboard.CMP.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using StatusFilter = EvraTo.Framework.Dashboard.CMP.ViewModel.Data.Enumerations.ServiceStatusFilter;

#endregion EvraTo Reference

namespace EvraTo.Framework.Dashboard.CMP.ViewModel
{
    /// <summary>
    /// CMPDashboardViewModel class
    /// </summary>
    public class CMPDashboardViewModel : DetailViewModel
    {
        /// <summary>
        /// Every office and fleet pair from the last office load. The office dropdown is built from
        /// its distinct offices, and the fleet dropdown is filtered from it in memory, so choosing
        /// an office needs no server call for fleets. It stays null until a load returns at least
        /// one row.
        /// </summary>
        private SpecialisedObservableCollection<CMPTechnicalOfficeFleetDetail> _technicalOfficeFleetDetails = null;
        /// <summary>
        /// Sorted copy of ClientList, used only while the client dropdown is reordered on close.
        /// </summary>
        private SpecialisedObservableCollection<CMPClientDetailViewModel> _localClientList;
        /// <summary>
        /// Sorted copy of TechnicalFleetList, used only while the fleet dropdown is reordered on
        /// close.
        /// </summary>
        private SpecialisedObservableCollection<CMPTechnicalOfficeFleetDetailViewModel> _localTechnicalFleetList;

        /// <summary>
        /// Copy of every row the last search returned, taken in OnDashboardRefreshComplete. It is
        /// null after ClearFilter, RefreshDashboard or an empty result, and while it is null
        /// OnSelectedStatusChanged does nothing.
        /// </summary>
        private List<CMPCrewDetailViewModel> _localCMPDashBoardResult;
        /// <summary>
        /// Set to true by the first Search and not set back to false anywhere in this class;
        /// OnSelectedStatusChanged checks it before filtering.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Current user read in GetCurrentUser; only its SiteId and UserCompany are used, to build
        /// the default office.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.User _user;
        /// <summary>
        /// Client rows for the selected office, filled by GetClientList. Each row carries a
        /// FleetId, which GetClientByFleetd filters on before keeping one row per ClientId.
        /// </summary>
        private SpecialisedObservableCollection<CMPClientDetail> _clientFleetDetails = null;

        /// <summary>
        /// Distinct offices for the office dropdown. GetTechnicalOffice clears and refills this
        /// same list instance rather than assigning a new one.
        /// </summary>
        private List<CMPTechnicalOfficeFleetDetail> _technicalOfficeList;

        /// <summary>
        /// Gets or sets the technical office list.
        /// </summary>
        /// <value>The technical office list.</value>
        public List<CMPTechnicalOfficeFleetDetail> TechnicalOfficeList
        {
            get
            {
                return _technicalOfficeList;
            }
            set
            {
                // Set stores the value and raises PropertyChanged only when it differs from the
                // current one, returning whether it changed.
                Set(() => TechnicalOfficeList, ref _technicalOfficeList, value);
            }
        }

        /// <summary>
        /// The selected office. GetCurrentUser may set it to an object built from the user's site,
        /// which is not one of the items in TechnicalOfficeList.
        /// </summary>
        private CMPTechnicalOfficeFleetDetail _selectedTechnicalOffices;
        public CMPTechnicalOfficeFleetDetail SelectedTechnicalOffices
        {
            get { return _selectedTechnicalOffices; }
            set
            {
                // The result of Set is not checked, so the code below runs even when the same
                // office is set again, and the fleets and clients are reloaded.
                Set(() => SelectedTechnicalOffices, ref _selectedTechnicalOffices, value);
                // Choosing an office reloads its fleets and requests its clients; the client load
                // runs on without being awaited, so ClientList fills in later. A null office or
                // one with a blank id empties both dropdowns and their selections.
                if (SelectedTechnicalOffices != null && !string.IsNullOrWhiteSpace(SelectedTechnicalOffices.CompanyId))
                {
                    // Runs synchronously: it clears the fleet selection and refills
                    // TechnicalFleetList from the cached pairs before the client request starts.
                    GetTechnicalFleet(SelectedTechnicalOffices.CompanyId);
                    // ClientList is rebuilt only when this request returns rows; otherwise it
                    // stays as it was.
                    Task task = GetClientList(SelectedTechnicalOffices.CompanyId);

                }
                else
                {
                    ResetTechnicalFleetAndClientDropdown();
                }
            }
        }

        /// <summary>
        /// Fleet items for the selected office. Each wraps one office and fleet pair and carries
        /// the IsSelected flag that SetSelectedTechnicalFleet reads.
        /// </summary>
        private SpecialisedObservableCollection<CMPTechnicalOfficeFleetDetailViewModel> _technicalFleetList;
        public SpecialisedObservableCollection<CMPTechnicalOfficeFleetDetailViewModel> TechnicalFleetList
        {
            get { return _technicalFleetList; }
            set
            {
                Set(() => TechnicalFleetList, ref _technicalFleetList, value);
            }
        }

        private List<string> _selectedTechnicalFleets;

        /// <summary>
        /// Fleet ids copied from the checked items by SetSelectedTechnicalFleet and sent in the
        /// search request. GetTechnicalFleet and ResetTechnicalFleetAndClientDropdown clear this
        /// list in place.
        /// </summary>
        public List<string> SelectedTechnicalFleets { get { return _selectedTechnicalFleets; } set { Set(() => SelectedTechnicalFleets, ref _selectedTechnicalFleets, value); } }

        /// <summary>
        /// Highlighted position in the fleet dropdown; it is set back to 0 whenever the list is
        /// rebuilt or reordered.
        /// </summary>
        private int _technicalFleetSelectedIndex;
        public int TechnicalFleetSelectedIndex
        {
            get { return _technicalFleetSelectedIndex; }
            set { Set(() => TechnicalFleetSelectedIndex, ref _technicalFleetSelectedIndex, value); }
        }

        /// <summary>
        /// Open state of the fleet dropdown. Only the change from open to closed reorders the list.
        /// </summary>
        private bool _isTechnicalFleetMultiSelectDropDown;
        public bool IsTechnicalFleetMultiSelectDropDown
        {
            get
            {
                return _isTechnicalFleetMultiSelectDropDown;
            }
            set
            {
                // Set returns true only on a real change, so setting false while already closed
                // does not reorder again.
                if (Set(() => IsTechnicalFleetMultiSelectDropDown, ref _isTechnicalFleetMultiSelectDropDown, value))
                {
                    // When a multi-select dropdown closes, the list is rebuilt with selected items
                    // first and then by description, and the highlight goes back to the top.
                    if (!IsTechnicalFleetMultiSelectDropDown)
                    {
                        if (TechnicalFleetList != null && TechnicalFleetList.Any())
                        {
                            // Ordered into a separate copy before Clear, because clearing the
                            // bound list would otherwise empty the source being sorted.
                            _localTechnicalFleetList = new SpecialisedObservableCollection<CMPTechnicalOfficeFleetDetailViewModel>(TechnicalFleetList.OrderByDescending(x => x.IsSelected).ThenBy(x => x.FleetDescription).ToList());
                            // Clear and AddRange put the same item objects back in the new order,
                            // so their IsSelected flags carry through the reorder.
                            TechnicalFleetList.Clear();
                            if (_localTechnicalFleetList != null && _localTechnicalFleetList.Any())
                            {
                                TechnicalFleetList.AddRange(_localTechnicalFleetList);
                                // The count comes from SelectedTechnicalFleets, which holds what
                                // the last selection command saw, not from the IsSelected flags at
                                // this moment.
                                TechnicalFleetList.SelectedItemCount = SelectedTechnicalFleets != null && SelectedTechnicalFleets.Any() ? SelectedTechnicalFleets.Count : 0;
                                TechnicalFleetSelectedIndex = 0;
                            }
                        }
                    }
                }
            }
        }

        #region Client

        /// <summary>
        /// Client items for the selected office. They are rebuilt by GetClientByFleetd each time
        /// the office or the fleet selection changes.
        /// </summary>
        private SpecialisedObservableCollection<CMPClientDetailViewModel> _clientList;
        /// <summary>
        /// Gets or sets the client list.
        /// </summary>
        /// <value>The client list.</value>
        public SpecialisedObservableCollection<CMPClientDetailViewModel> ClientList
        {
            get
            {
                return _clientList;
            }
            set { Set(() => ClientList, ref _clientList, value); }
        }

        /// <summary>
        /// Highlighted position in the client dropdown, set back to 0 on every rebuild or reorder.
        /// </summary>
        private int _clientSelectedIndex;
        public int ClientSelectedIndex
        {
            get { return _clientSelectedIndex; }
            set { Set(() => ClientSelectedIndex, ref _clientSelectedIndex, value); }
        }

        private List<string> _selectedClients;
        /// <summary>
        /// Client ids copied from the checked items by SetSelectedClients and sent in the search
        /// request; an empty list is sent as null.
        /// </summary>
        public List<string> SelectedClients { get { return _selectedClients; } set { Set(() => SelectedClients, ref _selectedClients, value); } }

        private bool _isClientMultiSelectDropDown;
        public bool IsClientMultiSelectDropDown
        {
            get
            {
                return _isClientMultiSelectDropDown;
            }
            set
            {
                // Same reorder as for the fleet dropdown: selected clients first, then by name,
                // once the dropdown closes.
                if (Set(() => IsClientMultiSelectDropDown, ref _isClientMultiSelectDropDown, value))
                {
                    if (!IsClientMultiSelectDropDown)
                    {
                        if (ClientList != null && ClientList.Any())
                        {
                            // OrderByDescending on the flag puts checked items first, and ThenBy
                            // sorts each group by name. For example, checked D and B with
                            // unchecked C and A give B, D, A, C.
                            _localClientList = new SpecialisedObservableCollection<CMPClientDetailViewModel>(ClientList.OrderByDescending(x => x.IsSelected).ThenBy(x => x.ClientName).ToList());
                            ClientList.Clear();
                            if (_localClientList != null && _localClientList.Any())
                            {
                                ClientList.AddRange(_localClientList);
                                // As with fleets, the count is read from SelectedClients, not from
                                // the current check marks.
                                ClientList.SelectedItemCount = SelectedClients != null && SelectedClients.Any() ? SelectedClients.Count : 0;
                                ClientSelectedIndex = 0;
                            }
                        }
                    }
                }
            }
        }

        #endregion Client

        #region Result

        /// <summary>
        /// Result collection bound to the crew grid. Search gives it a DashboardRequest and calls
        /// its Refresh; the status and overdue filters clear it and refill it from the row copy.
        /// </summary>
        private CMPDashboardResultCollectionViewModel _cmpDashBoardResult;
        public CMPDashboardResultCollectionViewModel CMPDashBoardResult
        {
            get
            {
                return _cmpDashBoardResult;
            }
            set
            {
                Set(() => CMPDashBoardResult, ref _cmpDashBoardResult, value);
            }
        }

        /// <summary>
        /// Counts and percentages written only by OnDashboardRefreshComplete and ResetSummaryCount.
        /// </summary>
        private CMPDashboardSummaryViewModel _cmpDashboardSummary;
        public CMPDashboardSummaryViewModel CMPDashboardSummary
        {
            get
            {
                return _cmpDashboardSummary;
            }
            set
            {
                Set(() => CMPDashboardSummary, ref _cmpDashboardSummary, value);
            }
        }

        /// <summary>
        /// The office name comes from the selected office; for the default office this is the
        /// user's company name. The timestamp is two-digit year, then month, day, 24-hour hour,
        /// minute and second with no separators, so names differ from one second to the next.
        /// </summary>
        public string ExportFileName
        {
            get
            {
                // Throws if no office is selected; export is reachable only after a search, and
                // Search requires an office.
                return "CrewList_" + SelectedTechnicalOffices.CompanyName + "_" + DateTime.Now.ToString("yyMMddHHmmss");
            }
        }

        /// <summary>
        /// Status choices built from the ServiceStatusFilter enum by GetServiceStatusList. Each
        /// Identifier holds the key value that OnSelectedStatusChanged compares against.
        /// </summary>
        private List<Lookup> _serviceStatusFilter;

        public List<Lookup> ServiceStatusFilter
        {
            get { return _serviceStatusFilter; }
            set { Set(() => ServiceStatusFilter, ref _serviceStatusFilter, value); }
        }

        /// <summary>
        /// Key value of the chosen status filter, compared against the StatusFilter enum keys.
        /// </summary>
        private string _selectedStatus;
        public string SelectedStatus
        {
            get
            {
                return _selectedStatus;
            }
            set
            {
                // As in the office setter, the filter below runs even when the value did not
                // change, so choosing the same status again refilters the rows.
                Set(() => SelectedStatus, ref _selectedStatus, value);
                // While an overdue filter is being applied, setting SelectedStatus to Onboard must
                // not start a second plain Onboard filter that would replace the overdue rows.
                if (!_isOverdueFilterSelected)
                {
                    this.OnSelectedStatusChanged(this.SelectedStatus);
                }
            }
        }

        #endregion Result

        #region Command

        /// <summary>
        /// Gets the search command.
        /// </summary>
        /// <value>The search command.</value>
        public RelayCommand SearchCommand
        {
            // Each command is created on first read and then reused, so bindings see one instance
            // until Cleanup sets the field to null; a later read would create a new one.
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }
        private RelayCommand _searchCommand;

        /// <summary>
        /// Gets the refresh command.
        /// </summary>
        /// <value>The refresh command.</value>
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshDashboard));
            }
        }
        private RelayCommand _refreshCommand;

        /// <summary>
        /// Gets the client selection command.
        /// </summary>
        /// <value>The client selection command.</value>
        public RelayCommand ClientSelectionCommand
        {
            get
            {
                return _clientSelectionCommand ?? (_clientSelectionCommand = new RelayCommand(SetSelectedClients));
            }
        }
        private RelayCommand _clientSelectionCommand;

        public RelayCommand ExportCommand
        {
            get
            {
                // CanExportExcel enables export only while the result collection holds rows. The
                // button state follows only when RaiseCommandChanges is called after the rows
                // change.
                return _exportCommand ?? (_exportCommand = new RelayCommand(this.ExportExcel, CanExportExcel));
            }
        }
        private RelayCommand _exportCommand;

        /// <summary>
        /// Gets the technical fleet selection command.
        /// </summary>
        /// <value>The technical fleet selection command.</value>
        public RelayCommand TechnicalFleetSelectionCommand
        {
            get
            {
                return _technicalFleetSelectionCommand ?? (_technicalFleetSelectionCommand = new RelayCommand(SetSelectedTechnicalFleet));
            }
        }

        private RelayCommand _technicalFleetSelectionCommand;

        public RelayCommand ClearCommand
        {
            get
            {
                // ClearFilter removes the office choice, the dropdown selections, the results and
                // the counts.
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearFilter));
            }
        }
        private RelayCommand _clearCommand;

        public RelayCommand<OverDueContract> OverdueContractCommand
        {
            get
            {
                // The command parameter chooses the overdue band, and that band's on-board rows
                // are shown.
                return _overdueContractCommand ?? (_overdueContractCommand = new RelayCommand<OverDueContract>(OverDueFilterList));
            }
        }
        private RelayCommand<OverDueContract> _overdueContractCommand;

        public RelayCommand<VGridView> ClearLocalFiltersCommand
        {
            get
            {
                // The grid is passed as the command parameter, so its column filters can be
                // cleared along with the status filter.
                return _clearLocalFiltersCommand ?? (_clearLocalFiltersCommand = new RelayCommand<VGridView>(ClearLocalFilter));
            }
        }
        private RelayCommand<VGridView> _clearLocalFiltersCommand;

        #endregion Command

        #region Constructor

        /// <summary>
        /// True only while OnSelectedStatusChanged is applying an overdue band and sets
        /// SelectedStatus to Onboard.
        /// </summary>
        private bool _isOverdueFilterSelected = false;
        /// <summary>
        ///  Initializes a new instance of the <see cref="CMPDashboardViewModel"/> class.
        /// </summary>
        public CMPDashboardViewModel()
            : base(NavigationContext.DesignContext())
        {
            // The parameterless constructor builds no collections and attaches no callback, so
            // every list property and CMPDashBoardResult stays null.
            if (IsInDesignMode)
            {
                return;
            }
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="CMPDashboardViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public CMPDashboardViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
            this.CMPDashBoardResult = new CMPDashboardResultCollectionViewModel(this.NavigationContext);
            // ClientList and TechnicalFleetList are created once here. Later loads clear and
            // refill these same instances rather than replacing them, so bindings keep one
            // collection each.
            this.ClientList = new SpecialisedObservableCollection<CMPClientDetailViewModel>(this.NavigationContext);
            this.TechnicalOfficeList = new List<CMPTechnicalOfficeFleetDetail>();
            this.TechnicalFleetList = new SpecialisedObservableCollection<CMPTechnicalOfficeFleetDetailViewModel>(this.NavigationContext);
            this.SelectedTechnicalFleets = new List<string>();
            this.SelectedClients = new List<string>();
            this.CMPDashboardSummary = new CMPDashboardSummaryViewModel();
            // Hands OnDashboardRefreshComplete to the result collection as its OnRefreshComplete
            // callback. The summary, the row copy and the status filter are all updated from that
            // method.
            this.CMPDashBoardResult.OnRefreshComplete = OnDashboardRefreshComplete;
        }

        #endregion Constructor

        /// <summary>
        /// Offices must be loaded before the current user is read, because GetCurrentUser sets the
        /// default office and so fills the fleet dropdown from the loaded office data.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // Refresh is async void, so callers such as RefreshDashboard get control back at the
            // first await, before offices and user are loaded.
            await this.GetTechnicalOfficesAndFleetDetails();
            // Selecting the user's office here starts the client request without awaiting it, so
            // Refresh can finish before ClientList is filled.
            await this.GetCurrentUser();
            // Sets SelectedStatus to the first status. Before any search this changes no rows;
            // after a search that left rows, it reapplies the default filter to them.
            this.GetServiceStatusList();
            // The base refresh runs only after the office, user and status steps have finished.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Called by the result collection through OnRefreshComplete. It recomputes every summary
        /// figure from the rows now in the collection and reapplies the chosen status filter to
        /// them.
        /// </summary>
        private void OnDashboardRefreshComplete()
        {
            // Export is enabled or disabled according to whether rows arrived.
            this.RaiseCommandChanges();
            if (this.CMPDashboardSummary != null)
            {
                // Counts are zeroed first so that an empty result leaves no numbers from the
                // previous search.
                this.ResetSummaryCount();
                if (this.CMPDashBoardResult != null && this.CMPDashBoardResult.Any())
                {
                    // Snapshot of every loaded row. The status and overdue filters rebuild the
                    // visible list from this copy, because they clear the collection before
                    // refilling it.
                    _localCMPDashBoardResult = this.CMPDashBoardResult.ItemsUnFiltered.ToList();
                    // Rows with a blank vessel id are skipped and repeated ids count once. For
                    // example, rows for vessels A, A and B plus one with no vessel give 2.
                    this.CMPDashboardSummary.VesselCount = this.CMPDashBoardResult.Where(x => !string.IsNullOrWhiteSpace(x.VesselId)).Select(x => x.VesselId).Distinct().Count();
                    // The overdue counts below use the same on-board predicate (accepted service,
                    // status Onboard or WaitingForVessel); keep them in step or the percentages
                    // stop matching this denominator.
                    this.CMPDashboardSummary.CrewOnBoardCount = this.CMPDashBoardResult.Where(x => x.ServiceActiveStatusId.ToString() == EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Accepted) && (x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.Onboard) || x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.WaitingForVessel))).Select(x => x.CrewId).Count();
                    // On shore is an accepted service whose status is neither Onboard nor
                    // WaitingForVessel, so on board plus on shore equals the number of accepted
                    // rows. Counting the selected CrewId values counts rows, so a crew member with
                    // two rows counts twice.
                    this.CMPDashboardSummary.CrewOnShoreCount = this.CMPDashBoardResult.Where(x => x.ServiceActiveStatusId.ToString() == EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Accepted) && (x.StatusId != EnumsHelper.GetKeyValue(CrewStatus.Onboard) && x.StatusId != EnumsHelper.GetKeyValue(CrewStatus.WaitingForVessel))).Select(x => x.CrewId).Count();
                    // Planned and unplanned use different tests (the office flag versus a blank
                    // PlannedServiceId), so the two counts need not add up to the row count.
                    this.CMPDashboardSummary.CrewPlannedCount = this.CMPDashBoardResult.Where(x => x.IsPlannedVesselOfTechnicalOffice).Select(x => x.CrewId).Count();
                    this.CMPDashboardSummary.CrewUnplannedCount = this.CMPDashBoardResult.Where(x => string.IsNullOrWhiteSpace(x.PlannedServiceId)).Select(x => x.CrewId).Count();
                    // Guards the percentage divisions below: with no crew on board the overdue
                    // counts and percentages stay at the zero set by ResetSummaryCount.
                    if (this.CMPDashboardSummary.CrewOnBoardCount > 0)
                    {
                        // DaysLeft buckets: -1 to -15 is one-day overdue, -16 to -30 is warning,
                        // below -30 is critical. Zero and positive values count in none of them.
                        this.CMPDashboardSummary.ContractOneDayOverdueCount = this.CMPDashBoardResult.Where(x => x.ServiceActiveStatusId.ToString() == EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Accepted) && (x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.Onboard) || x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.WaitingForVessel)) && (x.DaysLeft <= -1 && x.DaysLeft >= -15)).Select(x => x.CrewId).Count();
                        // Worked bands: DaysLeft -15 is one-day overdue, -16 and -30 are warning,
                        // -31 is critical.
                        this.CMPDashboardSummary.ContractWarningOverdueCount = this.CMPDashBoardResult.Where(x => x.ServiceActiveStatusId.ToString() == EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Accepted) && (x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.Onboard) || x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.WaitingForVessel)) && (x.DaysLeft < -15 && x.DaysLeft >= -30)).Select(x => x.CrewId).Count();
                        this.CMPDashboardSummary.ContractCriticalOverdueCount = this.CMPDashBoardResult.Where(x => x.ServiceActiveStatusId.ToString() == EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Accepted) && (x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.Onboard) || x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.WaitingForVessel)) && (x.DaysLeft < -30)).Select(x => x.CrewId).Count();
                        // Decimal division, then rounded to two places; for example 3 overdue out
                        // of 7 on board gives 3 / 7 * 100 = 42.857..., shown as 42.86.
                        this.CMPDashboardSummary.OneDayOverduePercentage = Math.Round(Convert.ToDecimal(this.CMPDashboardSummary.ContractOneDayOverdueCount) / this.CMPDashboardSummary.CrewOnBoardCount * 100, 2);
                        // Each percentage is rounded on its own, so the three can differ by a
                        // hundredth from the rounded share of all overdue crew.
                        this.CMPDashboardSummary.WarningOverduePercentage = Math.Round(Convert.ToDecimal(this.CMPDashboardSummary.ContractWarningOverdueCount) / this.CMPDashboardSummary.CrewOnBoardCount * 100, 2);
                        this.CMPDashboardSummary.CriticalOverduePercentage = Math.Round(Convert.ToDecimal(this.CMPDashboardSummary.ContractCriticalOverdueCount) / this.CMPDashboardSummary.CrewOnBoardCount * 100, 2);
                    }
                    // Re-applies the chosen status filter to the fresh rows.
                    this.OnSelectedStatusChanged(this.SelectedStatus);
                }
                else
                {
                    // With no rows the copy is dropped, so a later status change cannot bring back
                    // rows from an earlier search.
                    _localCMPDashBoardResult = null;
                }
            }
        }
        /// <summary>
        /// Sets every count and percentage to zero. OnDashboardRefreshComplete calls it before each
        /// recount, and RefreshDashboard and ClearFilter call it as well.
        /// </summary>
        private void ResetSummaryCount()
        {
            if (this.CMPDashboardSummary != null)
            {
                this.CMPDashboardSummary.VesselCount = 0;
                this.CMPDashboardSummary.CrewOnBoardCount = 0;
                this.CMPDashboardSummary.CrewOnShoreCount = 0;
                this.CMPDashboardSummary.CrewPlannedCount = 0;
                this.CMPDashboardSummary.CrewUnplannedCount = 0;
                this.CMPDashboardSummary.ContractOneDayOverdueCount = 0;
                this.CMPDashboardSummary.ContractWarningOverdueCount = 0;
                this.CMPDashboardSummary.ContractCriticalOverdueCount = 0;
                this.CMPDashboardSummary.OneDayOverduePercentage = decimal.Zero;
                this.CMPDashboardSummary.WarningOverduePercentage = decimal.Zero;
                this.CMPDashboardSummary.CriticalOverduePercentage = decimal.Zero;
            }
        }

        /// <summary>
        /// Loads office and fleet pairs and rebuilds the office list. It is public, and Refresh
        /// awaits it before the user is read.
        /// </summary>
        public async Task GetTechnicalOfficesAndFleetDetails()
        {
            // Any earlier request is released before a new token is made; a cancelled request
            // leaves result null and the office list as it was.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            List<CMPTechnicalOfficeFleetDetail> result = null;
            // The busy mark is on the result collection, and finally removes it on every exit;
            // exceptions other than cancellation still leave the method.
            this.CMPDashBoardResult.AddIsBusy();
            try
            {
                result = await this.VMService.DataService.CrewingDataserviceAPI.GetTechinalOfficeAndFleetDetail(false, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore cancellation
            }
            finally
            {
                this.CMPDashBoardResult.RemoveIsBusy();
            }

            // An empty list is treated like a cancellation: neither the cache nor the office list
            // is touched.
            if (result != null && result.Any())
            {
                _technicalOfficeFleetDetails = new SpecialisedObservableCollection<CMPTechnicalOfficeFleetDetail>(result);
                // The cache is replaced before the office list is rebuilt, so any fleet lookup
                // after this point uses the new pairs.
                this.GetTechnicalOffice(_technicalOfficeFleetDetails);
            }
        }

        /// <summary>
        /// Rebuilds the office dropdown from the cached pairs: it clears the list and adds one row
        /// per CompanyId, ordered by CompanyName.
        /// </summary>
        private void GetTechnicalOffice(SpecialisedObservableCollection<CMPTechnicalOfficeFleetDetail> technicalOfficeFleetDetails)
        {
            if (_technicalOfficeFleetDetails != null && this.TechnicalOfficeList != null)
            {
                this.TechnicalOfficeList.Clear();
                // Rows are office and fleet pairs, so grouping by CompanyId keeps one row for each
                // office, sorted by name.
                var tempTechnicalOfficeList = _technicalOfficeFleetDetails.GroupBy(x => x.CompanyId).Select(g => g.First()).OrderBy(x => x.CompanyName).ToList();
                this.TechnicalOfficeList.AddRange(tempTechnicalOfficeList);

            }
        }
        /// <summary>
        /// Rebuilds the fleet dropdown for one office from the cached pairs without a server call.
        /// Before the first office load the cache is null, and the fleet list and selection stay as
        /// they were.
        /// </summary>
        private void GetTechnicalFleet(string companyId)
        {
            if (_technicalOfficeFleetDetails != null && this.TechnicalFleetList != null)
            {
                // The id list and the count are cleared before the items, so no fleet of the
                // previous office is left in the next search request.
                SelectedTechnicalFleets.Clear();
                this.TechnicalFleetList.SelectedItemCount = 0;
                this.TechnicalFleetList.Clear();
                this.TechnicalFleetSelectedIndex = 0;
                // companyId.Contains does a substring test on the id string, not an exact match.
                // Rows with no fleet are skipped and each fleet appears once.
                var tempTechnicalFleetList = _technicalOfficeFleetDetails.Where(x => companyId.Contains(x.CompanyId) && !string.IsNullOrWhiteSpace(x.FleetId)).GroupBy(x => x.FleetId).Select(g => g.First()).OrderBy(x => x.FleetDescription).ToList();
                // Each remaining pair is wrapped in a new item view model, so no earlier check
                // mark carries over.
                this.TechnicalFleetList.AddRange(tempTechnicalFleetList.Select(x => new CMPTechnicalOfficeFleetDetailViewModel(x, this.NavigationContext)));
            }
        }

        /// <summary>
        /// Requests the clients of one office; the single id is wrapped in a list for the service
        /// call.
        /// </summary>
        private async Task GetClientList(string companyIds)
        {
            List<EvraTo.Contracts.Custom.CMPDashboard.CMPClientDetail> clientFleetResult = null;

            // Uses the result collection's busy mark, the same one as the office load, and
            // releases it in finally.
            this.CMPDashBoardResult.AddIsBusy();
            try
            {
                // Runs under the token set up by the last office load, so releasing that token
                // also cancels this request.
                clientFleetResult = await this.VMService.DataService.CrewingDataserviceAPI.GetClientDetailByCompanyId(new List<string>() { companyIds }, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                //Ignore cancellation
            }
            finally
            {
                this.CMPDashBoardResult.RemoveIsBusy();
            }

            if (clientFleetResult != null && clientFleetResult.Any())
            {
                // The cache is replaced only on a non-empty result, so an office with no clients
                // leaves the previous cache in place.
                _clientFleetDetails = new SpecialisedObservableCollection<CMPClientDetail>(clientFleetResult);
                // Null fleet filter, so every client of the office is listed.
                this.GetClientByFleetd(null);
            }
        }

        /// <summary>
        /// Runs from the fleet selection command. It copies the checked fleet ids, updates the
        /// count and narrows the client list to those fleets.
        /// </summary>
        private void SetSelectedTechnicalFleet()
        {
            if (this.TechnicalFleetList != null)
            {
                this.TechnicalFleetList.SelectedItemCount = 0;
                // Ids are read from the items' IsSelected flags at the time the command runs.
                SelectedTechnicalFleets = this.TechnicalFleetList.Where(x => x.IsSelected).Select(x => x.FleetId).ToList();
                // SelectedItemCount is set to zero first, then to the real count, so a change is
                // raised even when the count stays the same.
                this.TechnicalFleetList.SelectedItemCount = this.TechnicalFleetList.Where(x => x.IsSelected).Count();
                // Changing the fleet selection rebuilds the client list and drops every client
                // selection made before.
                GetClientByFleetd(SelectedTechnicalFleets);
                this.RaisePropertyChanged("SetSelectedTechnicalFleet");
            }
        }

        /// <summary>
        /// Same steps as for fleets, but the client choice changes nothing else in the dropdowns.
        /// </summary>
        private void SetSelectedClients()
        {
            if (this.ClientList != null)
            {
                this.ClientList.SelectedItemCount = 0;
                SelectedClients = this.ClientList.Where(x => x.IsSelected).Select(x => x.ClientId).ToList();
                this.ClientList.SelectedItemCount = this.ClientList.Where(x => x.IsSelected).Count();
                this.RaisePropertyChanged("SetSelectedClients");
            }
        }

        /// <summary>
        /// Rebuilds ClientList from the cached client rows. For example, rows (C1, F1), (C1, F2)
        /// and (C2, F2) give only C1 when F1 is selected, and C1 and C2 when no fleet is selected.
        /// Nothing happens while the cache is null.
        /// </summary>
        private void GetClientByFleetd(List<string> fleetId)
        {
            if (_clientFleetDetails != null && this.ClientList != null)
            {
                // Every earlier client choice is dropped, both the id list and the check marks on
                // the old items.
                SelectedClients.Clear();
                this.ClientList.ToList().ForEach(x => x.IsSelected = false);
                this.ClientList.SelectedItemCount = 0;
                this.ClientList.Clear();
                this.ClientSelectedIndex = 0;
                List<CMPClientDetail> tempTechnicalFleetList = new List<CMPClientDetail>();
                // With fleets selected, only clients linked to those fleets are shown; with none,
                // all clients of the office. Either way each client appears once, sorted by name.
                if (fleetId != null && fleetId.Any())
                    tempTechnicalFleetList = _clientFleetDetails.Where(x => fleetId.Contains(x.FleetId)).GroupBy(x => x.ClientId).Select(g => g.First()).OrderBy(x => x.ClientName).ToList();
                else
                    tempTechnicalFleetList = _clientFleetDetails.GroupBy(x => x.ClientId).Select(g => g.First()).OrderBy(x => x.ClientName).ToList();
                // Each kept client row becomes a new item view model, added in name order.
                this.ClientList.AddRange(tempTechnicalFleetList.Select(x => new CMPClientDetailViewModel(x, this.NavigationContext, false)).ToList());

            }
        }

        /// <summary>
        /// Builds the request from the current office, fleet and client choices and starts the
        /// load; it stops with a warning when no office is chosen.
        /// </summary>
        private void Search()
        {
            if (this.SelectedTechnicalOffices == null)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select office.");
                return;
            }
            // Until the first search, OnSelectedStatusChanged does nothing, so the default status
            // set during Refresh leaves the list alone.
            _isInitialLoad = true;
            if (this.CMPDashBoardResult != null)
            {
                // A new request object for each search, so no filter from an earlier search
                // carries over.
                this.CMPDashBoardResult.DashboardRequest = new CMPDashboardRequest();
                this.CMPDashBoardResult.DashboardRequest.TechnicalOfficeIds = this.SelectedTechnicalOffices == null ? null : new List<string>() { this.SelectedTechnicalOffices.CompanyId };
                // An empty selection is sent as null rather than as an empty list.
                this.CMPDashBoardResult.DashboardRequest.TechnicalFleetIds = this.SelectedTechnicalFleets != null && this.SelectedTechnicalFleets.Any() ? this.SelectedTechnicalFleets : null;
                this.CMPDashBoardResult.DashboardRequest.ClientIds = this.SelectedClients != null && this.SelectedClients.Any() ? this.SelectedClients : null;
                // Only starts the load; rows, counts and the reapplied status filter come later
                // through OnDashboardRefreshComplete.
                this.CMPDashBoardResult.Refresh();
            }
        }

        /// <summary>
        /// Runs from the refresh command. It empties the grid and counts, then runs the full
        /// Refresh sequence again.
        /// </summary>
        private void RefreshDashboard()
        {
            // Clears the results, then reloads offices, user and status list. The user's office is
            // selected again, which resets the fleet and client selections.
            this.ResetSummaryCount();
            if (this.CMPDashBoardResult != null && this.CMPDashBoardResult.Any())
            {
                // Rows and their copy are dropped together, and Export is disabled. When the grid
                // is already empty, only the counts are reset.
                this.CMPDashBoardResult.Clear();
                this._localCMPDashBoardResult = null;
                this.RaiseCommandChanges();
            }
            // Refresh is async void, so this method returns before offices and user have been
            // reloaded.
            this.Refresh(null);
        }

        /// <summary>
        /// Unchecks the items, zeroes the counts and empties both dropdowns and both id lists;
        /// nothing is requested from the server.
        /// </summary>
        private void ResetTechnicalFleetAndClientDropdown()
        {
            if (this.TechnicalFleetList != null)
            {
                this.TechnicalFleetList.ToList().ForEach(x => x.IsSelected = false);
                this.TechnicalFleetList.SelectedItemCount = 0;
                this.TechnicalFleetList.Clear();
            }

            if (SelectedTechnicalFleets != null)
            {
                SelectedTechnicalFleets.Clear();
            }

            if (this.ClientList != null)
            {
                this.ClientList.ToList().ForEach(x => x.IsSelected = false);
                this.ClientList.SelectedItemCount = 0;
                this.ClientList.Clear();
            }

            if (SelectedClients != null)
            {
                SelectedClients.Clear();
            }
        }

        #region Export Functionality
        /// <summary>
        /// Asks the export command to re-query CanExportExcel, so the button follows whether the
        /// result collection has rows.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (this.ExportCommand != null)
            {
                this.ExportCommand.RaiseCanExecuteChanged();
            }

        }

        private bool CanExportExcel()
        {
            return this.CMPDashBoardResult != null && this.CMPDashBoardResult.Any();
        }

        /// <summary>
        /// Exports whatever rows are in the collection now, so the file holds what the status or
        /// overdue filter left there.
        /// </summary>
        private void ExportExcel()
        {
            this.Export(this.CMPDashBoardResult);
        }

        /// <summary>
        /// Asks for a path, writes the workbook to it, then reports success and opens the file. A
        /// cancelled dialog or an IOException ends the method without a message to the user.
        /// </summary>
        private void Export(CMPDashboardResultCollectionViewModel dashboardResultList)
        {
            // The provider's first supported extension also fills the dialog filter.
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            string customFilePath = string.Empty;
            // string.Format writes the null argument as empty text, so the filter begins with a
            // space before the description, followed by the provider's extension.
            FileDialogParameters parameters = new FileDialogParameters(false) { FileName = this.ExportFileName, Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First()) };
            // The dialog callback is expected to run before this returns; the path stays empty
            // when the dialog is cancelled.
            this.VMService.DialogService.SaveFileDialog(parameters, (res, param) =>
            {
                if (res.HasValue && res.Value)
                {
                    customFilePath = param.FileName;
                }
            });

            // Writing is skipped when the dialog gave no path.
            if (!string.IsNullOrWhiteSpace(customFilePath))
            {
                try
                {
                    // File.Create truncates an existing file, so none of its old bytes remain.
                    using (FileStream output = File.Create(customFilePath))
                    {
                        Workbook workbook = this.CreateWorkbook(dashboardResultList);
                        // The workbook is built inside the using block, so a failure while
                        // building also closes the stream; only IOException is caught below.
                        formatProvider.Export(workbook, output);
                    }
                }
                catch (IOException ex)
                {
                    // The logger is resolved from the service locator only when writing fails; the
                    // method then returns without telling the user or opening a file.
                    ILoggerService loggingClient = ServiceLocator.Current.GetInstance<ILoggerService>();
                    loggingClient.Error("The process cannot access the file because it is being used by another process.", ex.Message, ex, false);
                    return;
                }
            }
            else
            {
                customFilePath = string.Empty;
            }

            // Reached with a path only after a successful write, because a caught IOException
            // returns early.
            if (customFilePath != null && !string.IsNullOrEmpty(customFilePath))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                // Opens the saved file with the program the shell links to .xlsx.
                Process.Start(customFilePath);
            }
        }

        /// <summary>
        /// Builds a one-sheet workbook: header row 0 with 19 columns and fixed widths, then one row
        /// per result item from row 1 on.
        /// </summary>
        private Workbook CreateWorkbook(CMPDashboardResultCollectionViewModel dashboardResultList)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Each header is written at the pre-incremented index, so after the last header
            // startCol is 18.
            int startCol = 0;
            // A null list gives a workbook with one empty sheet.
            if (dashboardResultList != null)
            {
                // Header order must match the cell order in AddDataRows, which writes by a running
                // column index rather than by header name.
                worksheet.Cells[0, startCol].SetValue("SUPPLY");
                // Widths are given in points and converted; for example, 70 points become 70 /
                // 0.75 = 93.33.
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(70d), false));
                worksheet.Cells[0, ++startCol].SetValue("PCN");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(100d), false));
                worksheet.Cells[0, ++startCol].SetValue("CREW NAME");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(130d), false));
                worksheet.Cells[0, ++startCol].SetValue("RANK");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(115d), false));
                worksheet.Cells[0, ++startCol].SetValue("NAT");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(60d), false));
                worksheet.Cells[0, ++startCol].SetValue("STATUS");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(90d), false));
                worksheet.Cells[0, ++startCol].SetValue("FLEET");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(100d), false));
                worksheet.Cells[0, ++startCol].SetValue("VESSEL");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(80d), false));
                worksheet.Cells[0, ++startCol].SetValue("START DATE");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(100d), false));
                worksheet.Cells[0, ++startCol].SetValue("END DATE");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(100d), false));
                worksheet.Cells[0, ++startCol].SetValue("DAYS");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(75d), false));
                worksheet.Cells[0, ++startCol].SetValue("AVAILABILITY");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(100d), false));
                worksheet.Cells[0, ++startCol].SetValue("PLANNED VESSEL");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(120d), false));
                worksheet.Cells[0, ++startCol].SetValue("PLAN TO JOIN");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(120d), false));
                worksheet.Cells[0, ++startCol].SetValue("PLANNED STATUS");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(110d), false));
                worksheet.Cells[0, ++startCol].SetValue("CLIENT NAME");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(90d), false));
                worksheet.Cells[0, ++startCol].SetValue("MOBILISATION OFFICE");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(115d), false));
                worksheet.Cells[0, ++startCol].SetValue("MOBILISATION CELL");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(100d), false));
                worksheet.Cells[0, ++startCol].SetValue("PLANNING CELL");
                worksheet.Columns[startCol].SetWidth(new ColumnWidth(PointToPixelConverter(80d), false));
                // startCol is now the index of the last header column, so every column from 0 up
                // to this one is formatted.
                this.SetFormatForColumn(worksheet, startCol);
                // Keeps the header row in view while scrolling.
                worksheet.ViewState.FreezePanes(1, 0);
                // Row 0 holds the headers, so data rows start at index 1.
                int startRowIndex = 1;
                this.AddDataRows(workbook, worksheet, startRowIndex, 0, dashboardResultList);
            }
            return workbook;
        }

        /// <summary>
        /// Formats columns 0 to columns inclusive; with 18 passed this covers all 19 header
        /// columns.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, int columns)
        {
            for (int index = 0; index <= columns; index++)
            {
                worksheet.Rows[0].SetIsBold(true);
                // "@" is text format, so dates and day counts are stored as text exactly as
                // written.
                worksheet.Columns[index].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[index].SetIsWrapped(true);
                // The 8-point font size is passed as 8 / 0.75 = 10.67 after conversion.
                worksheet.Columns[index].SetFontSize(PointToPixelConverter(8d));
                worksheet.Columns[index].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Columns[index].SetIsLocked(true);
            }
        }
        /// <summary>
        /// Writes one row per item in the collection's current order. Each row walks the same 19
        /// columns as the header, in the same order.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, CMPDashboardResultCollectionViewModel items)
        {
            if (items != null)
            {
                CellStyle gridStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
                gridStyle = SpreadsheetHelper.SetGridDataRowStyle(gridStyle);

                // Data rows begin at startRowIndex, but the height is set on row index, so the
                // heights are one row off from the data rows they belong with.
                for (int index = 0; index < items.Count; index++)
                {
                    // The column index starts again at 0 for every row.
                    int i = 0;
                    // The height is 20 points, passed as 26.67 after conversion.
                    worksheet.Rows[index].SetHeight(new RowHeight(PointToPixelConverter(20d), true));
                    CMPCrewDetailViewModel item = items[index];
                    // The sheet row for this item: item 0 goes to row 1, under the header.
                    int rowIndex = startRowIndex + index;

                    // A row with no Entity is left blank, but its row index is still used.
                    if (item.Entity != null)
                    {
                        // The first column, headed SUPPLY, holds EmployementIcon as text.
                        worksheet.Cells[rowIndex, i].SetValue(item.EmployementIcon != null ? item.EmployementIcon.ToString() : string.Empty);
                        worksheet.Cells[rowIndex, ++i].SetValue(item.PersonalCompanyNumber != null ? item.Entity.PersonalCompanyNumber.ToString() : string.Empty);
                        // Written as "Last, First" when the last name is present.
                        worksheet.Cells[rowIndex, ++i].SetValue((item.Entity.CrewLastName != null) ? item.Entity.CrewLastName.ToString() + ", " + item.Entity.CrewFirstName : string.Empty);
                        // Each text column writes an empty string for a null value, so no cell in
                        // the row is left unset.
                        worksheet.Cells[rowIndex, ++i].SetValue((item.Entity.RankShortCode != null) ? item.Entity.RankShortCode.ToString() : string.Empty);
                        worksheet.Cells[rowIndex, ++i].SetValue((item.Entity.NationalityId != null) ? item.Entity.NationalityId.ToString() : string.Empty);
                        worksheet.Cells[rowIndex, ++i].SetValue((item.Entity.StatusShortCode != null) ? item.Entity.StatusShortCode.ToString() : string.Empty);
                        worksheet.Cells[rowIndex, ++i].SetValue((item.Entity.FleetDescription != null) ? item.Entity.FleetDescription.ToString() : string.Empty);
                        worksheet.Cells[rowIndex, ++i].SetValue((item.Entity.VesselName != null) ? item.Entity.VesselName.ToString() : string.Empty);
                        // Dates drop the time of day and use the application date format; each
                        // date cell is then centred after its value is written.
                        worksheet.Cells[rowIndex, ++i].SetValue(item.Entity.ServiceStartDate.HasValue ? item.Entity.ServiceStartDate.Value.Date.ToString(Constants.ApplicationDateFormat) : string.Empty);
                        worksheet.Cells[rowIndex, i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                        worksheet.Cells[rowIndex, ++i].SetValue(item.Entity.ServiceEndDate.HasValue ? item.Entity.ServiceEndDate.Value.Date.ToString(Constants.ApplicationDateFormat) : string.Empty);
                        worksheet.Cells[rowIndex, i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                        // DaysLeft is written as text and right-aligned. Negative values are the
                        // overdue days counted in the summary bands.
                        worksheet.Cells[rowIndex, ++i].SetValue(item.Entity.DaysLeft.ToString());
                        worksheet.Cells[rowIndex, i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                        worksheet.Cells[rowIndex, ++i].SetValue(item.Entity.AvailableFromDate.HasValue ? item.Entity.AvailableFromDate.Value.Date.ToString(Constants.ApplicationDateFormat) : string.Empty);
                        worksheet.Cells[rowIndex, i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                        worksheet.Cells[rowIndex, ++i].SetValue((item.Entity.PlannedVessel != null) ? item.Entity.PlannedVessel.ToString() : string.Empty);
                        worksheet.Cells[rowIndex, ++i].SetValue(item.Entity.PlannedStartDate.HasValue ? item.Entity.PlannedStartDate.Value.Date.ToString(Constants.ApplicationDateFormat) : string.Empty);
                        worksheet.Cells[rowIndex, i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                        // Planning status, with "-" and the search type added when a search type
                        // is present.
                        var value = item.PlanningSearchTypeDescription != null ? item.PlanningStatusDescription + "-" + item.PlanningSearchTypeDescription : item.PlanningStatusDescription;
                        // For example, status "Open" with search type "Urgent" gives
                        // "Open-Urgent".
                        worksheet.Cells[rowIndex, ++i].SetValue(value);
                        worksheet.Cells[rowIndex, ++i].SetValue((item.Entity.ClientName != null) ? item.Entity.ClientName.ToString() : string.Empty);
                        worksheet.Cells[rowIndex, ++i].SetValue((item.Entity.MobilisationOffice != null) ? item.Entity.MobilisationOffice.ToString() : string.Empty);
                        worksheet.Cells[rowIndex, ++i].SetValue((item.Entity.MobilisationCell != null) ? item.Entity.MobilisationCell.ToString() : string.Empty);
                        worksheet.Cells[rowIndex, ++i].SetValue((item.Entity.PlanningCell != null) ? item.Entity.PlanningCell.ToString() : string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// One point is 0.75 pixel units here; for example 75 points give 100.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        #endregion Export Functionality

        /// <summary>
        /// Builds the status list from every ServiceStatusFilter enum value, in the order
        /// EnumsHelper returns them, and selects the first one.
        /// </summary>
        private void GetServiceStatusList()
        {
            List<Lookup> filterList = EnumsHelper.GetValues<ServiceStatusFilter>().Select(status => new Lookup()
            {
                Identifier = EnumsHelper.GetKeyValue(status),
                Description = EnumsHelper.GetDescription(status)
            }).ToList();
            // The list is replaced, not refilled, so a binding sees a new list object on each
            // Refresh.
            this.ServiceStatusFilter = filterList;
            // The first enum value becomes the default status filter.
            this.SelectedStatus = this.ServiceStatusFilter.FirstOrDefault().Identifier;
        }

        /// <summary>
        /// Runs from the clear command. It resets the office choice, then drops the results and the
        /// row copy and disables Export.
        /// </summary>
        private void ClearFilter()
        {
            // Setting the office to null runs the setter's reset, which empties both dropdowns and
            // their selections.
            this.SelectedTechnicalOffices = null;
            this.ResetSummaryCount();
            // Results and the row copy go together, so a later status change cannot show old rows.
            this.CMPDashBoardResult.Clear();
            this._localCMPDashBoardResult = null;
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// selectedStatus is a status key value. overDueFilterSelected is given only by
        /// OverDueFilterList, and only the Onboard branch reads it.
        /// </summary>
        private void OnSelectedStatusChanged(string selectedStatus, OverDueContract? overDueFilterSelected = null)
        {
            // Filtering runs only after a search has returned rows; otherwise changing the status
            // does nothing.
            if (CMPDashBoardResult != null && _localCMPDashBoardResult != null && _isInitialLoad)
            {
                // Every branch starts from an empty collection and adds from the full copy, so
                // filters never stack and each choice applies to all loaded rows.
                this.CMPDashBoardResult.Clear();

                // On board means an accepted service with status Onboard or WaitingForVessel, the
                // same test as CrewOnBoardCount.
                if (selectedStatus == EnumsHelper.GetKeyValue(StatusFilter.Onboard))
                {
                    if (overDueFilterSelected != null)
                    {
                        // The flag stops the SelectedStatus setter from refiltering while it is
                        // moved to Onboard, and it is cleared once the overdue rows have been
                        // added.
                        _isOverdueFilterSelected = true;
                        // With the flag set, the setter only stores Onboard and raises its change,
                        // so the dropdown shows Onboard while the overdue rows are added.
                        SelectedStatus = selectedStatus;
                        switch (overDueFilterSelected)
                        {
                            // These ranges must stay the same as the summary counts in
                            // OnDashboardRefreshComplete, so that the number the user clicks
                            // matches the rows shown.
                            case OverDueContract.OverDueBetween1And15:
                                this.CMPDashBoardResult.AddRange(_localCMPDashBoardResult
                                    .Where(x => x.ServiceActiveStatusId.ToString() == EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Accepted) && (x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.Onboard) || x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.WaitingForVessel)) && (x.DaysLeft <= -1 && x.DaysLeft >= -15)).ToList());
                                break;
                            case OverDueContract.OverDueBetween16And30:
                                this.CMPDashBoardResult.AddRange(_localCMPDashBoardResult
                                    .Where(x => x.ServiceActiveStatusId.ToString() == EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Accepted) && (x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.Onboard) || x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.WaitingForVessel)) && (x.DaysLeft < -15 && x.DaysLeft >= -30)).ToList());
                                break;
                            case OverDueContract.OverDueGreaterThan30:
                                this.CMPDashBoardResult.AddRange(_localCMPDashBoardResult
                                    .Where(x => x.ServiceActiveStatusId.ToString() == EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Accepted) && (x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.Onboard) || x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.WaitingForVessel)) && (x.DaysLeft < -30)).ToList());
                                break;
                        }
                        _isOverdueFilterSelected = false;
                    }
                    else
                    {
                        // Plain Onboard shows every on-board row regardless of DaysLeft, matching
                        // CrewOnBoardCount.
                        this.CMPDashBoardResult.AddRange(_localCMPDashBoardResult.Where(x => x.ServiceActiveStatusId.ToString() == EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Accepted) && (x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.Onboard) || x.StatusId == EnumsHelper.GetKeyValue(CrewStatus.WaitingForVessel))).ToList());
                    }
                }
                else if (selectedStatus == EnumsHelper.GetKeyValue(StatusFilter.Onshore))
                {
                    // Uses the same test as CrewOnShoreCount.
                    this.CMPDashBoardResult.AddRange(_localCMPDashBoardResult.Where(x => x.ServiceActiveStatusId.ToString() == EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Accepted) && (x.StatusId != EnumsHelper.GetKeyValue(CrewStatus.Onboard) && x.StatusId != EnumsHelper.GetKeyValue(CrewStatus.WaitingForVessel))).ToList());
                }
                else if (selectedStatus == EnumsHelper.GetKeyValue(StatusFilter.Planned))
                {
                    // Uses the office flag, matching CrewPlannedCount.
                    this.CMPDashBoardResult.AddRange(_localCMPDashBoardResult.Where(x => x.IsPlannedVesselOfTechnicalOffice == true).ToList());
                }
                else if (selectedStatus == EnumsHelper.GetKeyValue(StatusFilter.All))
                {
                    // A status value that matches no branch leaves the list empty, because it was
                    // cleared above.
                    this.CMPDashBoardResult.AddRange(_localCMPDashBoardResult);
                }
                else if (selectedStatus == EnumsHelper.GetKeyValue(StatusFilter.Unplanned))
                {
                    // A blank PlannedServiceId, matching CrewUnplannedCount.
                    this.CMPDashBoardResult.AddRange(_localCMPDashBoardResult.Where(x => string.IsNullOrWhiteSpace(x.PlannedServiceId)).ToList());
                }
            }
        }

        /// <summary>
        /// Reads the logged-in user and, when the site and company are present, makes the user's
        /// site the selected office.
        /// </summary>
        private async Task GetCurrentUser()
        {

            // Uses this view model's own busy mark, not the result collection's.
            this.AddIsBusy();
            try
            {
                this._user = await this.VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
                //Ignore cancellation
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The user's site becomes the selected office only when both the site id and the
            // company name are present; this also loads the fleets and clients for that site.
            if (_user != null && !string.IsNullOrWhiteSpace(_user.SiteId) && !string.IsNullOrWhiteSpace(_user.UserCompany))
            {
                // A new object rather than an item of TechnicalOfficeList. The setter still loads
                // fleets by CompanyId from the cached pairs and requests that office's clients.
                this.SelectedTechnicalOffices = new CMPTechnicalOfficeFleetDetail() { CompanyId = _user.SiteId, CompanyName = _user.UserCompany };
            }
        }

        /// <summary>
        /// Runs from the overdue command. Every band is shown as the Onboard status narrowed to
        /// that band's DaysLeft range.
        /// </summary>
        private void OverDueFilterList(OverDueContract overDueFilterSelected)
        {
            this.OnSelectedStatusChanged(EnumsHelper.GetKeyValue(StatusFilter.Onboard), overDueFilterSelected);
        }

        private void ClearLocalFilter(VGridView crewListDataGrid)
        {
            // Skipped while the status list has not been built, for example before the first
            // Refresh.
            if (ServiceStatusFilter != null && ServiceStatusFilter.Any())
            {
                // Sets the status back to the first (default) filter and then clears each column's
                // own grid filter.
                this.SelectedStatus = this.ServiceStatusFilter.FirstOrDefault().Identifier;
            }

            // Only the status is reset when no grid or no filter collection is passed.
            if (crewListDataGrid != null && crewListDataGrid.FilterDescriptors != null)
            {
                // Notifications are held while the columns clear, so the grid refilters once
                // instead of once per column.
                crewListDataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var itm in crewListDataGrid.Columns)
                {
                    if (itm != null)
                    {
                        itm.ClearFilters();
                    }
                }
                // Resumed once every column has been cleared, so the grid applies the change in
                // one pass.
                crewListDataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Drops every list, selection, command and cached result so the view model keeps no
        /// references once its view is closed; the child result and summary view models get their
        /// own Cleanup first.
        /// </summary>
        public override void Cleanup()
        {
            // Fields are cleared directly rather than through the setters, so no change
            // notifications or setter follow-ups, such as the dropdown reset, run during cleanup.
            if (_technicalOfficeList != null)
            {
                _technicalOfficeList.Clear();
                _technicalOfficeList = null;
            }

            if (_technicalFleetList != null)
            {
                this._technicalFleetList.Clear();
                _technicalFleetList = null;
            }

            if (_clientList != null)
            {
                this._clientList.Clear();
                _clientList = null;
            }

            if (_selectedClients != null)
            {
                _selectedClients.Clear();
                _selectedClients = null;
            }

            if (_selectedTechnicalOffices != null)
            {
                _selectedTechnicalOffices = null;
            }

            if (_selectedTechnicalFleets != null)
            {
                _selectedTechnicalFleets.Clear();
                _selectedTechnicalFleets = null;
            }

            // Each child view model runs its own Cleanup before the reference is dropped.
            if (_cmpDashBoardResult != null)
            {
                this._cmpDashBoardResult.Cleanup();
                _cmpDashBoardResult = null;
            }

            if (_cmpDashboardSummary != null)
            {
                this._cmpDashboardSummary.Cleanup();
                _cmpDashboardSummary = null;
            }
            if (_serviceStatusFilter != null)
            {
                _serviceStatusFilter.Clear();
                _serviceStatusFilter = null;
            }

            // Cached server rows and the sorting copies are dropped by reference only, without
            // Clear.
            _technicalOfficeFleetDetails = null;
            _localClientList = null;
            _localTechnicalFleetList = null;

            // Setting the command fields to null means a later read of a command property would
            // create a new command.
            _searchCommand = null;
            _refreshCommand = null;
            _clientSelectionCommand = null;
            _technicalFleetSelectionCommand = null;
            _exportCommand = null;
            _clearCommand = null;
            _localCMPDashBoardResult = null;
            _user = null;

            _overdueContractCommand = null;
            _clearLocalFiltersCommand = null;
            _clientFleetDetails = null;
            // The base cleanup runs last, after every field of this class has been released.
            base.Cleanup();
        }
    }
}
