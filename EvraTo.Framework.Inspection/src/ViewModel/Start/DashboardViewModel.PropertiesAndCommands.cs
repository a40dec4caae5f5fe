/*
 * Holds the bindable state and the commands of the inspection dashboard view model, along with its
 * constructor and its refresh paths. Properties store into backing fields through Set, which
 * raises change notification. The date range setters also push each changed value into the side
 * filter panel, so the two stay in step. Each command is built on first read, cached in its field,
 * and forwards to a method of the class; some also take a can-execute check. The constructor sets
 * a six-month default range, creates the side filter with FilterVessels as its callback, works out
 * the analysis permissions and starts the vessel load. RefreshOnNavigated reloads the vessels and
 * then replays the tile selections that the previously selected vessel carried.
 */
#region Namespaces

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvraTo.Contracts;
using System.Windows;
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Inspection.View;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using System.ServiceModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Contracts.Session;
using DevExpress.Dashboard.Printing;
using EvraTo.Contracts.Common;
using System.Windows.Input;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Inspection.ViewModel.Start.AddInspections;

#endregion


namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    /// <summary>
    /// ViewModel for Inspection Overview
    /// </summary>
    public partial class DashboardViewModel: BaseNavigationViewModel
    {

        #region Fields
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the Overview Header
        /// </summary>
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }
        /// <summary>
        /// Gets or sets the Overview Total Inspections Detail
        /// </summary>
        public int HeaderDetail
        {
            get { return _headerDetail; }
            set { Set(() => HeaderDetail, ref _headerDetail, value); }
        }
        /// <summary>
        /// Gets or sets the Overview Header
        /// </summary>
        public string HeaderText
        {
            get { return _headerText; }
            set { Set(() => HeaderText, ref _headerText, value); }
        }

        /// <summary>
        /// Getter-only, so the view stays bound to this one collection instance and sees updates
        /// through the ObservableCollection's own add and remove notifications rather than through
        /// a property change.
        /// </summary>
        public ObservableCollection<LineChartViewModel> LineData
        {
            get
            {
                return _lineData;
            }
        }

        /// <summary>
        /// Same getter-only pattern as LineData, holding the separate line series for system
        /// findings.
        /// </summary>
        public ObservableCollection<LineChartViewModel> SystemFindingsLineData
        {
            get
            {
                return _systemFindingsLineData;
            }
        }
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                // Set returns true only when the stored value actually differs, so the side filter
                // is written only on a real change and re-assigning the same date does nothing.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    // The null check covers the time before the constructor creates the side
                    // filter; the constructor writes _fromDate directly and copies it over by hand
                    // instead.
                    if (DashboardSideView != null)
                        DashboardSideView.FromDate = value;
                }
            }
        }
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                // Mirrors FromDate: a changed end date is forwarded to the side filter, so the
                // panel and the dashboard show the same range.
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (DashboardSideView != null)
                        DashboardSideView.ToDate = value;
                }
            }
        }
        public VesselPostionViewModel VesselNextPosition
        {
            get => _vesselNextPosition;
            set { Set(() => VesselNextPosition, ref _vesselNextPosition, value); }
        }
        public double SubGridHeight
        {
            get => _subGridHeight;
            set { Set(() => SubGridHeight, ref _subGridHeight, value); }
        }
        public bool IsVesselNextPositionVisible
        {
            get
            {
                return _isVesselNextPositionVisible;
            }
            set { Set(() => IsVesselNextPositionVisible, ref _isVesselNextPositionVisible, value); }
        }
        /// <summary>
        /// Start of the tile selection flags, one per summary count (due, total, overdue,
        /// outstanding, findings, actions); each raises change notification through Set when it
        /// flips.
        /// </summary>
        public bool IsDueSelected
            {
                get
                {
                    return _isDueSelected;
                }
                set { Set(() => IsDueSelected, ref _isDueSelected, value); }
            }
        public bool IsTotalSelected
        {
            get
            {
                return _isTotalSelected;
            }
            set { Set(() => IsTotalSelected, ref _isTotalSelected, value); }
        }
        public bool IsOverDueSelected
        {
            get
            {
                return _isOverDueSelected;
            }
            set { Set(() => IsOverDueSelected, ref _isOverDueSelected, value); }
        }
        public bool IsOutStandingSelected
        {
            get
            {
                return _isOutStandingSelected;
            }
            set { Set(() => IsOutStandingSelected, ref _isOutStandingSelected, value); }
        }
        public bool IsOverDueWithFindingSelected
        {
            get
            {
                return _isOverDueWithFindingSelected;
            }
            set { Set(() => IsOverDueWithFindingSelected, ref _isOverDueWithFindingSelected, value); }
        }
        public bool IsTotalFindingSelected
        {
            get
            {
                return _isTotalFindingSelected;
            }
            set { Set(() => IsTotalFindingSelected, ref _isTotalFindingSelected, value); }
        }
        public bool IsOutstandingFindingSelected
        {
            get
            {
                return _isOutstandingFindingSelected;
            }
            set { Set(() => IsOutstandingFindingSelected, ref _isOutstandingFindingSelected, value); }
        }
        public bool IsOverDueFindingSelected
        {
            get
            {
                return _isOverDueFindingSelected;
            }
            set { Set(() => IsOverDueFindingSelected, ref _isOverDueFindingSelected, value); }
        }
        public bool IstotalActionSelected
        {
            get
            {
                return _istotalActionSelected;
            }
            set { Set(() => IstotalActionSelected, ref _istotalActionSelected, value); }
        }
        public bool IsNewActionSelected
        {
            get
            {
                return _isNewActionSelected;
            }
            set { Set(() => IsNewActionSelected, ref _isNewActionSelected, value); }
        }

        /// <summary>
        /// Plain auto-property, so unlike the SIRE and PSC risk permissions below it raises no
        /// change notification; in the code here it is assigned in the constructor.
        /// </summary>
        public bool AnalysisPermission { get; set; }
        /// <summary>
        /// Notifying permission flag, set in the constructor from the SIRE rights check combined
        /// with not being in vessel view.
        /// </summary>
        public bool AnalysisSIREPermission
        {
            get
            {
                return _analysisSIREPermission;
            }
            set { Set(() => AnalysisSIREPermission, ref _analysisSIREPermission, value); }
        }
        public bool AnalysisPSCRiskPermission
        {
            get
            {
                return _analysisPSCRiskPermission;
            }
            set { Set(() => AnalysisPSCRiskPermission, ref _analysisPSCRiskPermission, value); }
        }
        public bool IsDaughterSectionSelected
        {
            get
            {
                return _isDaughterSectionSelected;
            }
            set { Set(() => IsDaughterSectionSelected, ref _isDaughterSectionSelected, value); }
        }

        /// <summary>
        /// Data behind the daughter craft section; replacing the whole collection raises a change
        /// so the bound grid picks up the new instance.
        /// </summary>
        public DaughterCraftInspectionFindingDetailsCollection DaughterCraftInspections
        {
            get
            {
                return _daughterCraftInspections;
            }
            set { Set(() => DaughterCraftInspections, ref _daughterCraftInspections, value); }
        }

        /// <summary>
        /// Filter entries for the daughter craft section; FilterDaughterCraftInspectionCommand
        /// receives one of these entries as its parameter.
        /// </summary>
        public SpecialisedObservableCollection<DaughterCraftFilterViewModel> DaughterCraftInspectionFilters
        {
            get
            {
                return _daughterCraftInspectionFilters;
            }
            set
            {
                Set(() => DaughterCraftInspectionFilters, ref _daughterCraftInspectionFilters, value);
            }
        }
        public bool IsCOCSelected
        {
            get
            {
                return _isCOCSelected;
            }
            set { Set(() => IsCOCSelected, ref _isCOCSelected, value); }
        }
        public DashboardCOCDetailsCollection COCDetails
        {
            get
            {
                return _cOCDetails;
            }
            set { Set(() => COCDetails, ref _cOCDetails, value); }
        }
        public string NextDueDateColumnHeader
        {
            get
            {
                return _nextDueDateColumnHeader;
            }
            set { Set(() => NextDueDateColumnHeader, ref _nextDueDateColumnHeader, value); }
        }

        #endregion
        #region Commands
        /// <summary>
        /// Gets the NavigateInspectionDetailCommand
        /// </summary>
        public RelayCommand<string> NavigateInspectionDetailCommand
        {
            get
            {
                // Commands are created on first read and cached through ??, so every binding
                // shares one instance; the lambda passes the string parameter from the view
                // unchanged to NavigateInspectionDetail.
                return _navigateInspectionDetailCommand
                    ?? (_navigateInspectionDetailCommand = new RelayCommand<string>(
                    (param) => NavigateInspectionDetail(param)));
            }
        }
        /// <summary>
        /// Gets the NavigateDaughterInspectionDetailCommand
        /// </summary>
        public RelayCommand<DaughterCraftInspectionFindingDetailsResponseViewModel> NavigateDaughterInspectionDetailCommand
        {
            get
            {
                // Takes the daughter craft row the user acted on and opens its inspection detail.
                return _navigateDaughterInspectionDetailCommand
                    ?? (_navigateDaughterInspectionDetailCommand = new RelayCommand<DaughterCraftInspectionFindingDetailsResponseViewModel>(
                    (param) => NavigateDaughterInspectionDetail(param)));
            }
        }
        /// <summary>
        /// Gets the NavigateToFindingCommand
        /// </summary>
        public RelayCommand<DaughterCraftInspectionFindingDetailsResponseViewModel> NavigateToFindingCommand
        {
            get
            {
                // Same row type as NavigateDaughterInspectionDetailCommand, but it routes to
                // NavigateToSelectedFinding instead of the inspection detail.
                return _navigateToFindingCommand
                    ?? (_navigateToFindingCommand = new RelayCommand<DaughterCraftInspectionFindingDetailsResponseViewModel>(
                    (param) => NavigateToSelectedFinding(param)));
            }
        }
        /// <summary>
        /// Gets the DueInDaysCommand.
        /// </summary>
        public RelayCommand<InspectionOverviewFilterResponse> DueInDaysCommand
        {
            get
            {
                // The parameter is the filter response picked in the view; FilterListWithDueDays
                // applies it to the list.
                return _dueInDaysCommand
                    ?? (_dueInDaysCommand = new RelayCommand<InspectionOverviewFilterResponse>(
                    (param) => FilterListWithDueDays(param)));
            }
        }
        public RelayCommand ImportInspectionCommand 
        {
            get 
            {
                // The second delegate is the can-execute check: while CanImportInspection returns
                // false, the bound control is disabled and ImportInspection is not reached through
                // this command.
                return _importInspectionCommand 
                    ??( _importInspectionCommand = new RelayCommand(() => ImportInspection(),() => CanImportInspection())); 
            } 
        }

        public RelayCommand AddInspectionCommand
        {
            get
            {
                // Gated by CanAddInspection in the same way as the import command.
                return _addInspectionCommand
                    ?? (_addInspectionCommand = new RelayCommand(() => ExecuteAddInspectionCommand(), () => CanAddInspection()));
            }
        }
        /// <summary>
        /// Gets the RefreshCommand
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                // No can-execute check, so a refresh can be requested again before the previous
                // load started by RefreshInsp has finished.
                return _refreshCommand
                    ?? (_refreshCommand = new RelayCommand(() => RefreshInsp()));
            }
        }
        public RelayCommand ImportDocumentInspectionCommand
        {
            get
            {
                // Document import has its own gate, CanImportDocInspection, separate from the
                // plain import gate.
                return _importDocumentInspectionCommand ??
                    (_importDocumentInspectionCommand = new RelayCommand(() => ImportDocumentInspection(), () => CanImportDocInspection()));
            }
        }
        /// <summary>
        /// Gets the VesselDetailsCommand
        /// </summary>
        public RelayCommand<InspectionManagerDashboardResponseViewModel> VesselDetailsCommand
        {
            get
            {
                // Takes the dashboard row for a vessel and opens that vessel's details.
                return _vesselDetailsCommand
                    ?? (_vesselDetailsCommand = new RelayCommand<InspectionManagerDashboardResponseViewModel>(
                    (param) => NavigateVesselDetails(param)));
            }
        }
        public RelayCommand<InspectionManagerDashboardResponseViewModel> NavigatePositionListCommand
        {
            get
            {
                // Same dashboard row type as VesselDetailsCommand, routed to the position list
                // instead.
                return _navigatePositionListCommand
                    ?? (_navigatePositionListCommand = new RelayCommand<InspectionManagerDashboardResponseViewModel> (
                    (param) => NavigatePositionList(param)));
                
            }
        }
        public RelayCommand AnalysisPSCReportCommand
        {
            get
            {
                // This and the following report commands have no can-execute delegate; each just
                // runs its action method.
                return _analysisPSCReportCommand
                    ?? (_analysisPSCReportCommand = new RelayCommand(() => AnalysisPSCReportAction()));
            }
        }
        public RelayCommand FleetVisitationSummaryForCargoVesselCommand
        {
            get
            {
                return _fleetVisitationSummaryForCargoVesselCommand
                    ?? (_fleetVisitationSummaryForCargoVesselCommand = new RelayCommand(() => FleetVisitationSummaryForCargoVesselAction()));
            }
        }
        public RelayCommand PSCAnalyserCommand
        {
            get
            {
                return _PSCAnalyserCommand
                    ?? (_PSCAnalyserCommand = new RelayCommand(() => PSCAnalyserAction()));
            }
        }
        public RelayCommand AnalysisSireReportCommand
        {
            get
            {
                return _analysisSireReportCommand
                    ?? (_analysisSireReportCommand = new RelayCommand(() => AnalysisSireReportAction()));
            }
        }
        public RelayCommand AnalysisRiskReportCommand
        {
            get
            {
                return _analysisRiskReportCommand
                    ?? (_analysisRiskReportCommand = new RelayCommand(() => AnalysisRiskReportAction()));
            }
        }
        public RelayCommand AnalysisSireRiskReportCommand
        {
            get
            {
                return _analysisSireRiskReportCommand
                    ?? (_analysisSireRiskReportCommand = new RelayCommand(() => AnalysisSireRiskReportAction()));
            }
        }
        public RelayCommand ViewPlanningCommand
        {
            get
            {
                // ViewPlanning runs only while CanViewPlanning allows it.
                return _viewPlanningCommand
                    ?? (_viewPlanningCommand = new RelayCommand(() => ViewPlanning(), () => CanViewPlanning()));
            }
        }
        public RelayCommand ViewOutstandingFindingCommand
        {
            get
            {
                return _viewOutstandingFindingCommand
                    ?? (_viewOutstandingFindingCommand = new RelayCommand(() => ViewOutstandingFinding()));
            }
        }
        /// <summary>
        /// Gets the SelectTotalInspectionsCommand
        /// </summary>
        public RelayCommand<VesselInspectionSummariesViewModel> SelectTotalInspectionsCommand
        {
            get
            {
                // The Select commands take the vessel summary row whose tile was clicked;
                // RefreshOnNavigated calls the same Select methods directly to restore a selection
                // after a reload.
                return _selectTotalInspectionsCommand
                    ?? (_selectTotalInspectionsCommand = new RelayCommand<VesselInspectionSummariesViewModel>(
                    (param) => SelectTotalInspections(param)));
            }
        }
        /// <summary>
        /// Gets the SelectDueInspectionsCommand
        /// </summary>
        public RelayCommand<VesselInspectionSummariesViewModel> SelectDueInspectionsCommand
        {
            get
            {
                return _selectDueInspectionsCommand
                    ?? (_selectDueInspectionsCommand = new RelayCommand<VesselInspectionSummariesViewModel>(
                    (param) => SelectDueInspections(param)));
            }
        }
        /// <summary>
        /// Gets the SelectOverDueInspectionsCommand
        /// </summary>
        public RelayCommand<VesselInspectionSummariesViewModel> SelectOverDueInspectionsCommand
        {
            get
            {
                return _selectOverDueInspectionsCommand
                    ?? (_selectOverDueInspectionsCommand = new RelayCommand<VesselInspectionSummariesViewModel>(
                    (param) => SelectOverDueInspections(param)));
            }
        }
        /// <summary>
        /// Gets the SelectOutstandingInspectionsCommand
        /// </summary>
        public RelayCommand<VesselInspectionSummariesViewModel> SelectOutstandingInspectionsCommand
        {
            get
            {
                return _selectOutstandingInspectionsCommand
                    ?? (_selectOutstandingInspectionsCommand = new RelayCommand<VesselInspectionSummariesViewModel>(
                    (param) => SelectOutstandingInspections(param)));
            }
        }
        /// <summary>
        /// Gets the SelectOverDueWithFindingsInspectionsCommand
        /// </summary>
        public RelayCommand<VesselInspectionSummariesViewModel> SelectOverDueWithFindingsInspectionsCommand
        {
            get
            {
                return _selectOverDueWithFindingsInspectionsCommand
                     ?? (_selectOverDueWithFindingsInspectionsCommand = new RelayCommand<VesselInspectionSummariesViewModel>(
                     (param) => SelectOverDueWithFindingsInspections(param)));
            }
        }
        /// <summary>
        /// Gets the SelectTotalFindingsCommand
        /// </summary>
        public RelayCommand<VesselInspectionSummariesViewModel> SelectTotalFindingsCommand
        {
            get
            {
                return _selectTotalFindingsCommand
                    ?? (_selectTotalFindingsCommand = new RelayCommand<VesselInspectionSummariesViewModel>(
                    (param) => SelectTotalFindings(param)));
            }
        }
        /// <summary>
        /// Gets the SelectOutstandingFindingsCommand
        /// </summary>
        public RelayCommand<VesselInspectionSummariesViewModel> SelectOutstandingFindingsCommand
        {
            get
            {
                return _selectOutstandingFindingsCommand
                    ?? (_selectOutstandingFindingsCommand = new RelayCommand<VesselInspectionSummariesViewModel>(
                    (param) => SelectOutstandingFindings(param)));
            }
        }
        /// <summary>
        /// Gets the SelectOverdueFindingsCommand
        /// </summary>
        public RelayCommand<VesselInspectionSummariesViewModel> SelectOverdueFindingsCommand
        {
            get
            {
                return _selectOverdueFindingsCommand
                    ?? (_selectOverdueFindingsCommand = new RelayCommand<VesselInspectionSummariesViewModel>(
                    (param) => SelectOverdueFindings(param)));
            }
        }
        /// <summary>
        /// Gets the SelectTotalActionsCommand
        /// </summary>
        public RelayCommand<VesselInspectionSummariesViewModel> SelectTotalActionsCommand
        {
            get
            {
                return _selectTotalActionsCommand
                    ?? (_selectTotalActionsCommand = new RelayCommand<VesselInspectionSummariesViewModel>(
                    (param) => SelectTotalActions(param)));
            }
        }
        /// <summary>
        /// Gets the SelectNewActionsCommand
        /// </summary>
        public RelayCommand<VesselInspectionSummariesViewModel> SelectNewActionsCommand
        {
            get
            {
                return _selectNewActionsCommand
                    ?? (_selectNewActionsCommand = new RelayCommand<VesselInspectionSummariesViewModel>(
                    (param) => SelectNewActions(param)));
            }
        }
        /// <summary>
        /// Gets the NavigateInspectionsCommand
        /// </summary>
        public RelayCommand<InspectionManagerDashboardResponseViewModel> NavigateInspectionsCommand
        {
            get
            {
                // Takes the dashboard row, unlike the parameterless NavigateInspectionCommand
                // below.
                return _navigateInspectionsCommand
                    ?? (_navigateInspectionsCommand = new RelayCommand<InspectionManagerDashboardResponseViewModel>(
                    (param) => NavigateInspections(param)));
            }
        }
        /// <summary>
        /// Gets the NavigateInspectionCommand
        /// </summary>
        public RelayCommand NavigateInspectionCommand
        {
            get
            {
                return _navigateInspectionCommand
                    ?? (_navigateInspectionCommand = new RelayCommand(
                    () => NavigateInspection()));
            }
        }
        /// <summary>
        /// Gets the NavigateInspectionDueCommand
        /// </summary>
        public RelayCommand NavigateInspectionDueCommand
        {
            get
            {
                // The only parameterless navigate command here with a can-execute gate,
                // CanNavigateInspectionDue.
                return _navigateInspectionDueCommand
                    ?? (_navigateInspectionDueCommand = new RelayCommand(
                    () => NavigateInspectionDue(), () => CanNavigateInspectionDue()));
            }
        }
        /// <summary>
        /// Gets the NavigateInspectionFindingsCommand
        /// </summary>
        public RelayCommand NavigateInspectionFindingsCommand
        {
            get
            {
                return _navigateInspectionFindingsCommand
                    ?? (_navigateInspectionFindingsCommand = new RelayCommand(
                    () => NavigateInspectionFindings()));
            }
        }
        /// <summary>
        /// Gets the NavigateInspectionActionsCommand
        /// </summary>
        public RelayCommand NavigateInspectionActionsCommand
        {
            get
            {
                return _navigateInspectionActionsCommand
                    ?? (_navigateInspectionActionsCommand = new RelayCommand(
                    () => NavigateInspectionActions()));
            }
        }
        /// <summary>
        /// Gets the FilterDaughterCraftInspectionCommand
        /// </summary>
        public RelayCommand<DaughterCraftFilterViewModel> FilterDaughterCraftInspectionCommand
        {
            get
            {
                // Applies the chosen daughter craft filter entry from
                // DaughterCraftInspectionFilters.
                return _filterDaughterCraftInspectionCommand
                    ?? (_filterDaughterCraftInspectionCommand = new RelayCommand<DaughterCraftFilterViewModel>(
                    (param) => FilterDaughterCraftInspection(param)));
            }
        }

        #endregion 

        #region Constructor
        
        /// <summary>
        /// Initialize a new instance of <see cref="DashboardViewModel"/> class.
        /// </summary>
        public DashboardViewModel()
            : base("Inspection Manager", "Inspections", new ResourceIcon("InspectionGeometry"))
        {
            // Listens on the default messenger for string messages sent with the token
            // PrintInspectionReport and routes them to PrintOverviewReport; messages under other
            // tokens do not reach this handler.
            Messenger.Default.Register<string>(this, "PrintInspectionReport", PrintOverviewReport);
            // The default range is the six months up to today, with the time part stripped by
            // DateTime.Today; AddMonths keeps the day of month and clamps it to the last day when
            // the earlier month is shorter. The fields are written directly because the setters
            // would try to forward to a side filter that does not exist yet.
            _fromDate = DateTime.Today.AddMonths(-6);
            _toDate = DateTime.Today;
            SetupPeriodFilter();
            // The inspection, findings and actions panels all start collapsed.
            _isInspectionVisible = Visibility.Collapsed;
            _isFindingsVisible = Visibility.Collapsed;
            _isActionsVisible = Visibility.Collapsed;
            
            BuildMenuOptions();

            // The side filter gets the navigation context and a callback that re-runs
            // FilterVessels; the callback does not observe the Task that FilterVessels returns.
            DashboardSideView = new SideListFilter(NavigationContext,() => { this.FilterVessels(); });
            
            // Vessels on the side filter may be null, hence the guard; when present it receives
            // the int value of VesselWithoutCoyRequiredEnum.Yes.
            if (DashboardSideView.Vessels != null)
            {
                DashboardSideView.Vessels.IsVesselWithoutCoyRequired = (int)VesselWithoutCoyRequiredEnum.Yes;
            }

            // Copied by hand because the backing fields were written directly above, bypassing the
            // setters that normally do this forwarding.
            DashboardSideView.FromDate = _fromDate;
            DashboardSideView.ToDate = _toDate;

            // Each permission needs both its rights check and the dashboard not being in vessel
            // view; for example, a user with the rights but in vessel view gets false.
            AnalysisPermission = CanViewAnalysisReports() && !IsVesselView;
            AnalysisSIREPermission = CanViewAnalysisSIREReport() && !IsVesselView;
            AnalysisPSCRiskPermission = CanViewAnalysisPSCRiskReport() && !IsVesselView;

            // Starts the first vessel load from the constructor; the returned Task is not awaited,
            // so construction finishes before loading completes.
            FilterVessels();

            // Subscribed last, so the permission assignments above, which raise PropertyChanged
            // through Set, do not reach DashboardViewModel_PropertyChanged.
            this.PropertyChanged += DashboardViewModel_PropertyChanged;
        }

        /// <summary>
        /// Handles the Activated event of the NavigationContext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        void NavigationContext_Activated(object sender, EventArgs e)
        {
        }

        private void RefreshInsp()
        {
            // Starts the dashboard detail load under the current cancellation token and drops the
            // returned Task, so the command returns at once and any failure is not observed here.
            var _ = GetInspectionManagerDashboardDetail(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Reloads the vessel summaries after navigation, then re-applies the tile selection that
        /// the previously selected vessel carried, so the detail view matches the tile that was
        /// active before.
        /// </summary>
        async Task RefreshOnNavigated()
        {
            // SelectedVessel is captured before the reload so that the old row object, with its
            // selection flags, is still available afterwards.
            Dictionary<string, object> persistedSelections = new Dictionary<string, object>();
            if (SelectedVessel != null) persistedSelections.Add("SelectedVessel", SelectedVessel);
            await FilterVessels();
            // True only when a vessel was selected before reloading, since that is the only entry
            // ever added to the dictionary.
            if (persistedSelections.Any())
            {
                // The as cast yields null when the stored object is not a
                // VesselInspectionSummariesViewModel, and that case is skipped.
                VesselInspectionSummariesViewModel vessel = persistedSelections.Where(x => x.Key == "SelectedVessel").Select(x => x.Value).FirstOrDefault() as VesselInspectionSummariesViewModel;
                if (vessel != null)
                {
                    // These are independent ifs, not else-if: when several flags are true, each
                    // matching Select call runs in the order below, and each branch first calls
                    // SetSelected(vessel, null) before re-selecting.
                    if (vessel.IsTotalSelected == true)
                    {
                        SetSelected(vessel, null);
                        SelectTotalInspections(vessel);
                    }
                    if (vessel.IsDueSelected == true)
                    {
                        SetSelected(vessel, null);
                        SelectDueInspections(vessel);
                    }
                    if (vessel.IsOverDueSelected == true)
                    {
                        SetSelected(vessel, null);
                        SelectOverDueInspections(vessel);
                    }
                    if (vessel.IsOutStandingSelected == true)
                    {
                        SetSelected(vessel, null);
                        SelectOutstandingInspections(vessel);
                    }
                    if (vessel.IsOverDueWithFindingSelected == true)
                    {
                        SetSelected(vessel, null);
                        SelectOverDueWithFindingsInspections(vessel);
                    }
                    if (vessel.IsTotalFindingSelected == true)
                    {
                        SetSelected(vessel, null);
                        SelectTotalFindings(vessel);
                    }
                    if (vessel.IsOutstandingFindingSelected == true)
                    {
                        SetSelected(vessel, null);
                        SelectOutstandingFindings(vessel);
                    }
                    if (vessel.IsOverDueFindingSelected == true)
                    {
                        SetSelected(vessel, null);
                        SelectOverdueFindings(vessel);
                    }
                    // The actions tile uses the same reset-then-select pattern as the inspection
                    // and findings tiles above.
                    if (vessel.IsTotalActionSelected == true)
                    {
                        SetSelected(vessel, null);
                        SelectTotalActions(vessel);
                    }

                }
            }
        }

        #endregion 
    }
}
