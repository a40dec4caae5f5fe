/*
 * Holds the state behind a three-level grid of office rows, fleet rows and vessel rows, plus a
 * footer of per-metric totals and the commands the view binds to. Choosing an office row marks it
 * expanded, clears the fleet choice, then calls ChangeIsExpanded and FetchChilds for it; choosing
 * a fleet row does the same through ChangeFleetIsExpanded and FetchChilds. The footer figures are
 * plain notifying properties grouped per metric as a RAG value, a Red count and a Trend. Each
 * command is built on first read and cached, handing its object parameter to a navigation,
 * expand/collapse or child-fetch handler.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Extensions;
using System.Windows;
using Telerik.Windows.Controls.Map;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;
namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public partial class OfficeSummaryDetailsViewModel : BaseTileViewModel
    {
        #region Variables

        /// <summary>
        /// Top-level rows of the grid. They are replaced as a whole through OfficeDetailsList
        /// rather than edited field by field here.
        /// </summary>
        private SpecialisedObservableCollection<OfficeMatrixFleet> _officeDetailsList;
        /// <summary>
        /// Backing field for SelectedItem. Writing it directly would skip the expand, fleet-reset
        /// and fetch steps that the property setter runs.
        /// </summary>
        private OfficeMatrixFleet _selectedItem;
        /// <summary>
        /// Second-level rows typed as fleet details, held as a plain List. Changes inside the list
        /// raise no notification, so bindings refresh only when a new list is assigned.
        /// </summary>
        private List<FleetLevelDetails> _officeChildItems;
        /// <summary>
        /// Backing field for SelectedFleet. Assign through the property so ChangeFleetIsExpanded
        /// and FetchChilds run.
        /// </summary>
        private FleetLevelDetails _selectedFleet;
        /// <summary>
        /// Third-level rows typed as vessel details. Like OfficeChildItems, this is a List, so only
        /// a reassignment notifies the view.
        /// </summary>
        private List<VesselLevelDetails> _fleetChildItems;
        private VesselLevelDetails _selectedVessel;
        /// <summary>
        /// Footer totals start here and come in groups per metric. The RAG field is an int for
        /// serious incidents, PSC detentions, OMV rejections and overdue inspections, and a
        /// decimal? for every other metric. As a result, only the nullable ones can hold "no
        /// value", and the int ones read as 0 until set.
        /// </summary>
        private int _totalSeriousIncidentsRag;
        private bool _showDetails;
        /// <summary>
        /// Kept as a string, so any date formatting happens before the value is assigned.
        /// </summary>
        private string _lastRefreshedDate;
        private Action _toggleDetails;
        /// <summary>
        /// Red counts are int? and Trend values are decimal?, so either can be null independently
        /// of its RAG partner.
        /// </summary>
        private int? _totalSeriousIncidentsRed;
        private decimal? _totalSeriousIncidentsTrend;
        private int _totalPscDetentionsRag;
        private int? _totalPscdetentionsRed;
        private decimal? _totalPSCDetentionsTrend;
        private decimal? _totalPSCDeficienciesRAG;
        private int? _totalPscdeficienciesRed;
        private decimal? _totalPSCDeficienciesTrend;
        private decimal? _totalLTIFRAG;
        private int? _totalLtifred;
        private decimal? _totalLTIFTrend;
        private decimal? _totalOffHireRag;
        private int? _totalOffhireRed;
        private decimal? _totalOffHireDaysTrend;
        private decimal? _totalRightShipRAG;
        private int? _totalRightShipRed;
        private decimal? _totalRightShipTrend;
        private decimal? _totalOmvFindingsRAG;
        private int? _totalOmvfindingsRed;
        private decimal? _totalOmvFindingsTrend;
        private int _totalOmvRejectionsRag;
        private int? _totalOmvrejectionsRed;
        private decimal? _totalOmvRejectionsTrend;
        private decimal? _totalOpexRAG;
        private int? _totalOpexRed;
        private decimal? _totalOpexTrend;
        private int _totalOverdueInspectionsRag;
        private int? _totalOverdueTechnicalInspectionsRed;
        private decimal? _totalOverdueTechnicalInspectionTrend;
        private decimal? _totalCrewOverdueRAG;
        private int? _totalCrewOverdueReliefsRed;
        private decimal? _totalCrewOverdueTrend;
        /// <summary>
        /// From medical illness down to the retention pair, the metrics have only a RAG value and a
        /// Trend, with no Red count.
        /// </summary>
        private decimal? _totalMedicalIllnessRAG;
        private decimal? _totalMedicalIllnessTrend;
        private decimal? _totalEmissionsRag;
        private decimal? _totalEmissionsTrend;
        private decimal? _totalCriticalPmsRAG;
        private decimal? _totalCriticalPmsTrend;
        private decimal? _totalFuelEfficiencyRAG;
        private decimal? _totalFuelEfficiencyTrend;
        private decimal? _totalRention;
        private decimal? _totalRentionTrend;
        /// <summary>
        /// Backing field for the footer cell tooltip view model, exposed through
        /// OfficeSummaryFooterCellToolTip.
        /// </summary>
        private OfficeSummaryFooterCellToolTipViewModel _OfficeSummaryFooterCellToolTip;

        #endregion

        #region prop

        /// <summary>
        /// Assigning a new collection notifies bindings. Adding or removing rows inside the
        /// existing collection is left to the collection type's own change events.
        /// </summary>
        public SpecialisedObservableCollection<OfficeMatrixFleet> OfficeDetailsList
        {
            get { return _officeDetailsList; }
            set
            {
                // MVVM Light's Set stores the value and raises PropertyChanged only when it
                // differs from the current one. Its bool result is ignored here.
                Set(() => OfficeDetailsList, ref _officeDetailsList, value);
            }
        }

        /// <summary>
        /// Selecting an office row drives the rest of the grid. The order is: mark the row
        /// expanded, drop the fleet choice, run ChangeIsExpanded, fetch the row's children, and
        /// notify.
        /// </summary>
        public OfficeMatrixFleet SelectedItem
        {
            get { return _selectedItem; }
            // The steps after Set run on every assignment, even when the same row is assigned
            // again or Set found no change.
            set
            {
                Set(() => SelectedItem, ref _selectedItem, value);
                // Null is allowed and means no office row is chosen. The IsExpanded write is
                // skipped, but the later calls still receive null.
                if (SelectedItem != null)
                {
                    SelectedItem.IsExpanded = true;
                }
                // Assigning null runs the SelectedFleet setter, which calls
                // ChangeFleetIsExpanded(null) and FetchChilds(null). This happens before the new
                // office's children are fetched, so a fleet chosen under the previous office does
                // not stay selected.
                SelectedFleet = null;
                // Receives the already-expanded row, or null when the selection was cleared.
                ChangeIsExpanded(SelectedItem);
                // Same FetchChilds name that FetchChildrenCommand invokes, here given the typed
                // office row directly.
                FetchChilds(SelectedItem);
                // Raised unconditionally, so the view is told even when the same row is
                // reselected. After a real change, listeners get this notification twice: once
                // from Set and once here.
                RaisePropertyChanged(() => this.SelectedItem);
            }
        }

        /// <summary>
        /// Fleet rows for the grid's second level. Assign a new list to refresh the view.
        /// </summary>
        public List<FleetLevelDetails> OfficeChildItems
        {
            get { return _officeChildItems; }
            set
            {
                Set(() => OfficeChildItems, ref _officeChildItems, value);
            }
        }

        /// <summary>
        /// Selecting a fleet row follows the office pattern: mark it expanded, run
        /// ChangeFleetIsExpanded, then fetch its children.
        /// </summary>
        public FleetLevelDetails SelectedFleet
        {
            get { return _selectedFleet; }

            // Unlike SelectedItem, this setter has no trailing RaisePropertyChanged. Reassigning
            // the same fleet reruns the calls below but sends no notification.
            set
            {
                Set(() => SelectedFleet, ref _selectedFleet, value);
                // Null reaches this setter whenever SelectedItem changes, so the IsExpanded write
                // must stay guarded.
                if (SelectedFleet != null)
                {
                    SelectedFleet.IsExpanded = true;
                }
                // Receives null when the fleet selection is being cleared, including the clear
                // triggered from SelectedItem.
                ChangeFleetIsExpanded(SelectedFleet);
                // For a null selection this still calls FetchChilds with null.
                FetchChilds(SelectedFleet);
            }
        }

        /// <summary>
        /// Vessel rows for the grid's third level, replaced as a whole to refresh bindings.
        /// </summary>
        public List<VesselLevelDetails> FleetChildItems
        {
            get { return _fleetChildItems; }
            set
            {
                Set(() => FleetChildItems, ref _fleetChildItems, value);
            }
        }

        /// <summary>
        /// Vessel selection only stores and notifies. Choosing a vessel changes no expansion state
        /// and fetches nothing.
        /// </summary>
        public VesselLevelDetails SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        /// <summary>
        /// An int, unlike most RAG totals, so it cannot be null and starts at 0.
        /// </summary>
        public int TotalSeriousIncidentsRag
        {
            get { return _totalSeriousIncidentsRag; }

            set
            {
                Set(() => TotalSeriousIncidentsRag, ref _totalSeriousIncidentsRag, value);
            }
        }

        /// <summary>
        /// Flag a view can bind to for showing or hiding the detail area. Its setter only notifies.
        /// </summary>
        public bool ShowDetails
        {
            get { return _showDetails; }
            set
            {
                Set(() => ShowDetails, ref _showDetails, value);
            }
        }

        /// <summary>
        /// Text shown as the last refresh time. It is stored as given, with no parsing.
        /// </summary>
        public string LastRefreshedDate
        {
            get { return _lastRefreshedDate; }
            set
            {
                Set(() => LastRefreshedDate, ref _lastRefreshedDate, value);
            }
        }

        /// <summary>
        /// Null here is distinct from 0 and is passed to bindings as is.
        /// </summary>
        public int? TotalSeriousIncidentsRed
        {
            get { return _totalSeriousIncidentsRed; }

            set
            {
                Set(() => TotalSeriousIncidentsRed, ref _totalSeriousIncidentsRed, value);
            }
        }

        /// <summary>
        /// Nullable decimal, so a missing trend and a zero trend stay distinguishable.
        /// </summary>
        public decimal? TotalSeriousIncidentsTrend
        {
            get { return _totalSeriousIncidentsTrend; }

            set
            {
                Set(() => TotalSeriousIncidentsTrend, ref _totalSeriousIncidentsTrend, value);
            }
        }

        /// <summary>
        /// Second int-typed RAG total. The PSC detention group mixes int, int? and decimal? across
        /// its three properties.
        /// </summary>
        public int TotalPscDetentionsRag
        {
            get { return _totalPscDetentionsRag; }

            set
            {
                Set(() => TotalPscDetentionsRag, ref _totalPscDetentionsRag, value);
            }
        }

        /// <summary>
        /// Nullable Red count for PSC detentions. The name's casing differs from its Trend partner,
        /// so bindings must use this exact spelling.
        /// </summary>
        public int? TotalPscdetentionsRed
        {
            get { return _totalPscdetentionsRed; }

            set
            {
                Set(() => TotalPscdetentionsRed, ref _totalPscdetentionsRed, value);
            }
        }

        public decimal? TotalPSCDetentionsTrend
        {
            get { return _totalPSCDetentionsTrend; }
            set
            {
                Set(() => TotalPSCDetentionsTrend, ref _totalPSCDetentionsTrend, value);
            }
        }

        /// <summary>
        /// Here the RAG value is decimal?, unlike the int used for PSC detentions.
        /// </summary>
        public decimal? TotalPSCDeficienciesRAG
        {
            get { return _totalPSCDeficienciesRAG; }

            set
            {
                Set(() => TotalPSCDeficienciesRAG, ref _totalPSCDeficienciesRAG, value);
            }
        }

        public int? TotalPscdeficienciesRed
        {
            get { return _totalPscdeficienciesRed; }

            set
            {
                Set(() => TotalPscdeficienciesRed, ref _totalPscdeficienciesRed, value);
            }
        }

        public decimal? TotalPSCDeficienciesTrend
        {
            get { return _totalPSCDeficienciesTrend; }
            set
            {
                Set(() => TotalPSCDeficienciesTrend, ref _totalPSCDeficienciesTrend, value);
            }
        }

        /// <summary>
        /// Lost-time injury group: RAG and Trend are decimal?, and the Red count is int? under the
        /// name TotalLtifred.
        /// </summary>
        public decimal? TotalLTIFRAG
        {
            get { return _totalLTIFRAG; }

            set
            {
                Set(() => TotalLTIFRAG, ref _totalLTIFRAG, value);
            }
        }

        public int? TotalLtifred
        {
            get { return _totalLtifred; }

            set
            {
                Set(() => TotalLtifred, ref _totalLtifred, value);
            }
        }

        public decimal? TotalLTIFTrend
        {
            get { return _totalLTIFTrend; }
            set
            {
                Set(() => TotalLTIFTrend, ref _totalLTIFTrend, value);
            }
        }

        /// <summary>
        /// Off-hire group. The Trend property is named TotalOffHireDaysTrend rather than following
        /// the RAG name.
        /// </summary>
        public decimal? TotalOffHireRag
        {
            get { return _totalOffHireRag; }

            set
            {
                Set(() => TotalOffHireRag, ref _totalOffHireRag, value);
            }
        }

        public int? TotalOffhireRed
        {
            get { return _totalOffhireRed; }

            set
            {
                Set(() => TotalOffhireRed, ref _totalOffhireRed, value);
            }
        }

        public decimal? TotalOffHireDaysTrend
        {
            get { return _totalOffHireDaysTrend; }
            set
            {
                Set(() => TotalOffHireDaysTrend, ref _totalOffHireDaysTrend, value);
            }
        }

        /// <summary>
        /// RightShip group, all three nullable.
        /// </summary>
        public decimal? TotalRightShipRAG
        {
            get { return _totalRightShipRAG; }

            set
            {
                Set(() => TotalRightShipRAG, ref _totalRightShipRAG, value);
            }
        }

        public int? TotalRightShipRed
        {
            get { return _totalRightShipRed; }

            set
            {
                Set(() => TotalRightShipRed, ref _totalRightShipRed, value);
            }
        }

        public decimal? TotalRightShipTrend
        {
            get { return _totalRightShipTrend; }
            set
            {
                Set(() => TotalRightShipTrend, ref _totalRightShipTrend, value);
            }
        }

        /// <summary>
        /// OMV findings group, with a decimal? RAG value.
        /// </summary>
        public decimal? TotalOmvFindingsRAG
        {
            get { return _totalOmvFindingsRAG; }

            set
            {
                Set(() => TotalOmvFindingsRAG, ref _totalOmvFindingsRAG, value);
            }
        }

        public int? TotalOmvfindingsRed
        {
            get { return _totalOmvfindingsRed; }

            set
            {
                Set(() => TotalOmvfindingsRed, ref _totalOmvfindingsRed, value);
            }
        }

        public decimal? TotalOmvFindingsTrend
        {
            get { return _totalOmvFindingsTrend; }
            set
            {
                Set(() => TotalOmvFindingsTrend, ref _totalOmvFindingsTrend, value);
            }
        }

        /// <summary>
        /// OMV rejections uses an int RAG value, unlike the findings group above, so it defaults to
        /// 0 instead of null.
        /// </summary>
        public int TotalOmvRejectionsRag
        {
            get { return _totalOmvRejectionsRag; }

            set
            {
                Set(() => TotalOmvRejectionsRag, ref _totalOmvRejectionsRag, value);
            }
        }

        public int? TotalOmvrejectionsRed
        {
            get { return _totalOmvrejectionsRed; }

            set
            {
                Set(() => TotalOmvrejectionsRed, ref _totalOmvrejectionsRed, value);
            }
        }

        public decimal? TotalOmvRejectionsTrend
        {
            get { return _totalOmvRejectionsTrend; }
            set
            {
                Set(() => TotalOmvRejectionsTrend, ref _totalOmvRejectionsTrend, value);
            }
        }

        /// <summary>
        /// Opex group, all three nullable.
        /// </summary>
        public decimal? TotalOpexRAG
        {
            get { return _totalOpexRAG; }

            set
            {
                Set(() => TotalOpexRAG, ref _totalOpexRAG, value);
            }
        }

        public int? TotalOpexRed
        {
            get { return _totalOpexRed; }

            set
            {
                Set(() => TotalOpexRed, ref _totalOpexRed, value);
            }
        }

        public decimal? TotalOpexTrend
        {
            get { return _totalOpexTrend; }
            set
            {
                Set(() => TotalOpexTrend, ref _totalOpexTrend, value);
            }
        }

        /// <summary>
        /// Int RAG value. Its Red and Trend partners carry "Technical" in their names while this
        /// one does not.
        /// </summary>
        public int TotalOverdueInspectionsRag
        {
            get { return _totalOverdueInspectionsRag; }

            set
            {
                Set(() => TotalOverdueInspectionsRag, ref _totalOverdueInspectionsRag, value);
            }
        }

        public int? TotalOverdueTechnicalInspectionsRed
        {
            get { return _totalOverdueTechnicalInspectionsRed; }

            set
            {
                Set(() => TotalOverdueTechnicalInspectionsRed, ref _totalOverdueTechnicalInspectionsRed, value);
            }
        }

        public decimal? TotalOverdueTechnicalInspectionTrend
        {
            get { return _totalOverdueTechnicalInspectionTrend; }
            set
            {
                Set(() => TotalOverdueTechnicalInspectionTrend, ref _totalOverdueTechnicalInspectionTrend, value);
            }
        }

        /// <summary>
        /// Crew overdue group. The Red count is named for reliefs while RAG and Trend are not.
        /// </summary>
        public decimal? TotalCrewOverdueRAG
        {
            get { return _totalCrewOverdueRAG; }

            set
            {
                Set(() => TotalCrewOverdueRAG, ref _totalCrewOverdueRAG, value);
            }
        }

        public int? TotalCrewOverdueReliefsRed
        {
            get { return _totalCrewOverdueReliefsRed; }

            set
            {
                Set(() => TotalCrewOverdueReliefsRed, ref _totalCrewOverdueReliefsRed, value);
            }
        }

        public decimal? TotalCrewOverdueTrend
        {
            get { return _totalCrewOverdueTrend; }
            set
            {
                Set(() => TotalCrewOverdueTrend, ref _totalCrewOverdueTrend, value);
            }
        }

        /// <summary>
        /// Medical illness has RAG and Trend but no Red count.
        /// </summary>
        public decimal? TotalMedicalIllnessRAG
        {
            get { return _totalMedicalIllnessRAG; }

            set
            {
                Set(() => TotalMedicalIllnessRAG, ref _totalMedicalIllnessRAG, value);
            }
        }

        public decimal? TotalMedicalIllnessTrend
        {
            get { return _totalMedicalIllnessTrend; }
            set
            {
                Set(() => TotalMedicalIllnessTrend, ref _totalMedicalIllnessTrend, value);
            }
        }

        /// <summary>
        /// Emissions pair: RAG and Trend only.
        /// </summary>
        public decimal? TotalEmissionsRag
        {
            get { return _totalEmissionsRag; }

            set
            {
                Set(() => TotalEmissionsRag, ref _totalEmissionsRag, value);
            }
        }

        public decimal? TotalEmissionsTrend
        {
            get { return _totalEmissionsTrend; }
            set
            {
                Set(() => TotalEmissionsTrend, ref _totalEmissionsTrend, value);
            }
        }

        /// <summary>
        /// Critical PMS pair: RAG and Trend only.
        /// </summary>
        public decimal? TotalCriticalPmsRAG
        {
            get { return _totalCriticalPmsRAG; }

            set
            {
                Set(() => TotalCriticalPmsRAG, ref _totalCriticalPmsRAG, value);
            }
        }

        public decimal? TotalCriticalPmsTrend
        {
            get { return _totalCriticalPmsTrend; }
            set
            {
                Set(() => TotalCriticalPmsTrend, ref _totalCriticalPmsTrend, value);
            }
        }

        /// <summary>
        /// Fuel efficiency pair: RAG and Trend only.
        /// </summary>
        public decimal? TotalFuelEfficiencyRAG
        {
            get { return _totalFuelEfficiencyRAG; }

            set
            {
                Set(() => TotalFuelEfficiencyRAG, ref _totalFuelEfficiencyRAG, value);
            }
        }

        public decimal? TotalFuelEfficiencyTrend
        {
            get { return _totalFuelEfficiencyTrend; }
            set
            {
                Set(() => TotalFuelEfficiencyTrend, ref _totalFuelEfficiencyTrend, value);
            }
        }

        /// <summary>
        /// Expression-bodied, but it behaves the same as the longer properties: Set stores and
        /// notifies on change. Bindings must use the names exactly as spelled.
        /// </summary>
        public decimal? TotalRention { get => _totalRention; set => Set(() => TotalRention, ref _totalRention, value); }
        public decimal? TotalRentionTrend { get => _totalRentionTrend; set => Set(() => TotalRentionTrend, ref _totalRentionTrend, value); }

        /// <summary>
        /// Tooltip view model for footer cells. Replacing the instance notifies the view; changes
        /// inside it are its own concern.
        /// </summary>
        public OfficeSummaryFooterCellToolTipViewModel OfficeSummaryFooterCellToolTip
        {
            get
            { return _OfficeSummaryFooterCellToolTip; }

            set
            {
                // The explicit type argument only names the type that other Set calls infer; the
                // behaviour is the same.
                Set<OfficeSummaryFooterCellToolTipViewModel>(() => OfficeSummaryFooterCellToolTip, ref _OfficeSummaryFooterCellToolTip, value);
            }
        }

        #endregion  prop

        #region Commands

        /// <summary>
        /// Commands from here on share one pattern: a private field that stays null until the
        /// public getter first runs.
        /// </summary>
        private RelayCommand<object> _navigateCarbonDioxideEmmissionCommand;

        public RelayCommand<object> NavigateCarbonDioxideEmmissionCommand
        {
            get
            {
                // On first read, ?? creates the command and stores it, so every later read returns
                // the same instance. Built without a canExecute delegate, an MVVM Light
                // RelayCommand reports itself as always executable.
                return _navigateCarbonDioxideEmmissionCommand
                  ?? (_navigateCarbonDioxideEmmissionCommand = new RelayCommand<object>(NavigateCarbonDioxideEmmission));
            }
        }

        private RelayCommand<object> _expandCollapseCommand;

        /// <summary>
        /// Routes the view's parameter, as object, to ExpandAndCollapse. Any cast to a row type
        /// happens in that handler.
        /// </summary>
        public RelayCommand<object> ExpandCollapseCommand
        {
            get
            {
                return _expandCollapseCommand
                  ?? (_expandCollapseCommand = new RelayCommand<object>(ExpandAndCollapse));
            }
        }

        private RelayCommand<object> _expandCollapseFleetLevelCommand;

        /// <summary>
        /// Fleet-level counterpart of ExpandCollapseCommand, routed to ExpandAndCollapseFleetLevel.
        /// </summary>
        public RelayCommand<object> ExpandCollapseFleetLevelCommand
        {
            get
            {
                return _expandCollapseFleetLevelCommand
                  ?? (_expandCollapseFleetLevelCommand = new RelayCommand<object>(ExpandAndCollapseFleetLevel));
            }
        }

        private RelayCommand<object> _navigateOpexCommand;

        /// <summary>
        /// The public name says Opex, but the handler is NavigateProcurementAndBudget. Search by
        /// handler name when tracing this command.
        /// </summary>
        public RelayCommand<object> NavigateOpexCommand
        {
            get
            {
                return _navigateOpexCommand
                  ?? (_navigateOpexCommand = new RelayCommand<object>(NavigateProcurementAndBudget));
            }
        }

        private RelayCommand<object> _navigateSeriousIncidentCommand;

        /// <summary>
        /// Each Navigate command forwards its binding parameter unchanged to the handler of the
        /// matching name.
        /// </summary>
        public RelayCommand<object> NavigateSeriousIncidentCommand
        {
            get
            {
                return _navigateSeriousIncidentCommand
                  ?? (_navigateSeriousIncidentCommand = new RelayCommand<object>(NavigateSeriousIncident));
            }
        }

        private RelayCommand<object> _navigateRightShipCommand;

        public RelayCommand<object> NavigateRightShipCommand
        {
            get
            {
                return _navigateRightShipCommand
                  ?? (_navigateRightShipCommand = new RelayCommand<object>(NavigateRightShip));
            }
        }

        private RelayCommand<object> _navigateCriticalPMSCommand;

        public RelayCommand<object> NavigateCriticalPMSCommand
        {
            get
            {
                return _navigateCriticalPMSCommand
                  ?? (_navigateCriticalPMSCommand = new RelayCommand<object>(NavigateCriticalPMS));
            }
        }

        private RelayCommand<object> _navigateOffhireDaysCommand;

        public RelayCommand<object> NavigateOffhireDaysCommand
        {
            get
            {
                return _navigateOffhireDaysCommand
                  ?? (_navigateOffhireDaysCommand = new RelayCommand<object>(NavigateOffhireDays));
            }
        }

        private RelayCommand<object> _navigateOilMajorVettingCommand;

        /// <summary>
        /// Findings and rejections for the same metric use separate commands: this one and
        /// NavigateOilMajorVettingRejectionCommand.
        /// </summary>
        public RelayCommand<object> NavigateOilMajorVettingCommand
        {
            get
            {
                return _navigateOilMajorVettingCommand
                  ?? (_navigateOilMajorVettingCommand = new RelayCommand<object>(NavigateOilMajorVetting));
            }
        }

        private RelayCommand<object> _navigatePortStateControlDefiencesCommand;

        public RelayCommand<object> NavigatePortStateControlDefiencesCommand
        {
            get
            {
                return _navigatePortStateControlDefiencesCommand
                  ?? (_navigatePortStateControlDefiencesCommand = new RelayCommand<object>(NavigatePortStateControlDefiences));
            }
        }

        private RelayCommand<object> _navigateLostTimeInjuryCommand;

        public RelayCommand<object> NavigateLostTimeInjuryCommand
        {
            get
            {
                return _navigateLostTimeInjuryCommand
                  ?? (_navigateLostTimeInjuryCommand = new RelayCommand<object>(NavigateLostTimeInjury));
            }
        }

        private RelayCommand<object> _navigateOverdueInspectionsCommand;

        public RelayCommand<object> NavigateOverdueInspectionsCommand
        {
            get
            {
                return _navigateOverdueInspectionsCommand
                  ?? (_navigateOverdueInspectionsCommand = new RelayCommand<object>(NavigateOverdueInspections));
            }
        }

        private RelayCommand<object> _navigateFuelEfficiencyCommand;

        public RelayCommand<object> NavigateFuelEfficiencyCommand
        {
            get
            {
                return _navigateFuelEfficiencyCommand
                  ?? (_navigateFuelEfficiencyCommand = new RelayCommand<object>(NavigateFuelEfficiency));
            }
        }

        private RelayCommand<object> _navigateOverdueReliefCommand;

        public RelayCommand<object> NavigateOverdueReliefCommand
        {
            get
            {
                return _navigateOverdueReliefCommand
                  ?? (_navigateOverdueReliefCommand = new RelayCommand<object>(NavigateOverdueRelief));
            }
        }

        private RelayCommand<object> _navigatePSCDetentionsCommand;

        /// <summary>
        /// Plural command name mapped to the singular handler NavigatePSCDetention.
        /// </summary>
        public RelayCommand<object> NavigatePSCDetentionsCommand
        {
            get
            {
                return _navigatePSCDetentionsCommand
                  ?? (_navigatePSCDetentionsCommand = new RelayCommand<object>(NavigatePSCDetention));
            }
        }

        private RelayCommand<object> _navigateOilMajorVettingRejectionCommand;

        public RelayCommand<object> NavigateOilMajorVettingRejectionCommand
        {
            get
            {
                return _navigateOilMajorVettingRejectionCommand
                  ?? (_navigateOilMajorVettingRejectionCommand = new RelayCommand<object>(NavigateOilMajorVettingRejection));
            }
        }

        /// <summary>
        /// Non-generic RelayCommand field, so a handler attached to it takes no parameter. This
        /// class exposes no property for it.
        /// </summary>
        private RelayCommand _toggleDetailsCommand;

        private RelayCommand<object> _FetchChildrenCommand;

        /// <summary>
        /// Lets the view request children directly. It calls the same FetchChilds that the
        /// selection setters use, but with an untyped object parameter.
        /// </summary>
        public RelayCommand<object> FetchChildrenCommand
        {
            get
            {
                return _FetchChildrenCommand
                  ?? (_FetchChildrenCommand = new RelayCommand<object>(FetchChilds));
            }
        }

        /// <summary>
        /// Non-generic RelayCommand field with no public property in this class, so any handler
        /// attached to it takes no parameter.
        /// </summary>
        private RelayCommand _navigateToUrlLinkCommand;

        #endregion Commands
    }
}
