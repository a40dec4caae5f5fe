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
using EvraTo.Framework.Common.Model.Data.DataRequestModel.Vessel;
using EvraTo.Framework.Common.Model.DataModel;
using EvraTo.Framework.Common.Services.ServiceProxy.InspectionDataServiceProxy;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.View.InspectionManger;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.View.Windows;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Detail;
using EvraTo.Framework.Inspection.ViewModel.Print;
using EvraTo.Framework.Inspection.View.Detail;
using EvraTo.Framework.Inspection.ViewModel.Import;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Inspection.Infrastructure.Services;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Inspection.View;
using EvraTo.Framework.Inspection.Infrastructure.Service;
using EvraTo.Framework.Common.Model.Data.DataRequestModel.DaughterCraft;
using EvraTo.Framework.Common.Services.ServiceProxy;
using EvraTo.Framework.Inspection.ViewModel.DaughterCraft;
using EvraTo.Framework.Inspection.View.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.View.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.SMS;
using EvraTo.Framework.Common.Helper;
using EvraTo.Framework.Common.Module.Infrastructure.Event;
using EvraTo.Framework.Inspection.Infrastructure;
using EvraTo.Framework.Inspection.Service.MarineCOCService;
using EvraTo.Framework.Common.Module.ViewModel.COC;
using EvraTo.Framework.Common.Module.ViewModel.MarineCOC;
using EvraTo.DataServices.Shared.Infrastructure;
using System.ServiceModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.DataServices.Shared.Dto.GetJobStatus;
using EvraTo.Framework.Common.AsyncCall;
using EvraTo.Framework.Common.Messaging.Messages;
using EvraTo.DataServices.Shared.Messages.Response;
using EvraTo.Framework.Common.Controls.Error;
using EvraTo.Contracts.Session;
using EvraTo.DataServices.Shared.Dto.Common;
using DevExpress.Dashboard.Printing;
using EvraTo.Framework.Common.Module.ViewModel.Common;
using EvraTo.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.V2.COC;
using EvraTo.Framework.Common.Model.Data.DataRequestModel.Common;
using EvraTo.Framework.Inspection.ViewModel.Import.V2.FindingsImport;
using EvraTo.Framework.Inspection.View.Import.V2.FindingsImport;
using EvraTo.Framework.Inspection.ViewModel.Import.V2.DocumentsImport;
using EvraTo.Framework.Inspection.View.Import.V2.DocumentsImport;
using EvraTo.Contracts.Structures.Inspection;
using EvraTo.Framework.Common.Module.ViewModel.System.Permission;
using EvraTo.Framework.Common.Module.ViewModel.Account;
using System.Windows.Input;
using EvraTo.Framework.Common.Service;

#endregion


namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    /// <summary>
    /// ViewModel for Inspection Overview
    /// </summary>
    public partial class DashboardViewModel: BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// The backing field for DaughterCraftInspections. It is declared here rather than next to
        /// its property.
        /// </summary>
        private DaughterCraftInspectionFindingDetailsCollection _daughterCraftInspections;
        private SpecialisedObservableCollection<DaughterCraftFilterViewModel> _daughterCraftInspectionFilters;

        #endregion

        #region Properties

        /// <summary>
        /// The finding summary currently selected in the findings list.
        /// </summary>
        private InspectionFindingSummary _selectedFindingsDetail;
        /// <summary>
        /// Gets or sets the SelectedFindingsDetail
        /// </summary>
        public InspectionFindingSummary SelectedFindingsDetail
        {
            get { return _selectedFindingsDetail; }
            set { Set(() => SelectedFindingsDetail, ref _selectedFindingsDetail, value); }
        }
        
        /// <summary>
        /// The action rows shown for the current selection. Replacing the whole collection raises a
        /// change notification.
        /// </summary>
        private SpecialisedObservableCollection<FindingActionSummary> _actionsDetail;
        /// <summary>
        /// Gets or sets the ActionsDetail
        /// </summary>
        public SpecialisedObservableCollection<FindingActionSummary> ActionsDetail
        {
            get { return _actionsDetail; }
            set { Set(() => ActionsDetail, ref _actionsDetail, value); }
        }

        private FindingActionSummary _selectedActionsDetail;
        /// <summary>
        /// Gets or sets the SelectedActionsDetail
        /// </summary>
        public FindingActionSummary SelectedActionsDetail
        {
            get { return _selectedActionsDetail; }
            set { Set(() => SelectedActionsDetail, ref _selectedActionsDetail, value); }
        }

        private string _header;
        /// <summary>
        /// Gets or sets the Overview Header
        /// </summary>
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        /// <summary>
        /// Holds a count, the total inspections, even though it sits next to the text headers.
        /// </summary>
        private int _headerDetail;
        /// <summary>
        /// Gets or sets the Overview Total Inspections Detail
        /// </summary>
        public int HeaderDetail
        {
            get { return _headerDetail; }
            set { Set(() => HeaderDetail, ref _headerDetail, value); }
        }

        private string _headerText;
        /// <summary>
        /// Gets or sets the Overview Header
        /// </summary>
        public string HeaderText
        {
            get { return _headerText; }
            set { Set(() => HeaderText, ref _headerText, value); }
        }

        /// <summary>
        /// Read-only. Bindings hold this same collection instance, so chart data must be changed
        /// inside it rather than by replacing it.
        /// </summary>
        public ObservableCollection<LineChartViewModel> LineData
        {
            get
            {
                return _lineData;
            }
        }

        /// <summary>
        /// Read-only for the same reason as LineData. Bindings stay on this one instance.
        /// </summary>
        public ObservableCollection<LineChartViewModel> SystemFindingsLineData
        {
            get
            {
                return _systemFindingsLineData;
            }
        }

        private DateTime? _fromDate;
        /// <summary>
        /// Set returns true only when the value actually changes. Only then is the new date pushed
        /// to the side view, which avoids redundant writes to it.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    // DashboardSideView is null until the constructor creates it, so this guard
                    // covers any earlier assignment.
                    if (DashboardSideView != null)
                        DashboardSideView.FromDate = value;
                }
            }
        }

        private DateTime? _toDate;
        /// <summary>
        /// Mirrors FromDate. A changed value is forwarded to the side view once that view exists.
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (DashboardSideView != null)
                        DashboardSideView.ToDate = value;
                }
            }
        }

        /// <summary>
        /// The next position of the selected vessel. It is shown only while
        /// IsVesselNextPositionVisible is true.
        /// </summary>
        private VesselPostionViewModel _vesselNextPosition;
        public VesselPostionViewModel VesselNextPosition
        {
            get => _vesselNextPosition;
            set { Set(() => VesselNextPosition, ref _vesselNextPosition, value); }
        }

        /// <summary>
        /// The height of the sub grid. It is bound so the view can resize the detail area.
        /// </summary>
        private double _subGridHeight;
        public double SubGridHeight
        {
            get => _subGridHeight;
            set { Set(() => SubGridHeight, ref _subGridHeight, value); }
        }


        private bool _isVesselNextPositionVisible;
        public bool IsVesselNextPositionVisible
        {
            get
            {
                return _isVesselNextPositionVisible;
            }
            set { Set(() => IsVesselNextPositionVisible, ref _isVesselNextPositionVisible, value); }
        }
        
        /// <summary>
        /// The flags from here down record which count is highlighted: due, total, overdue,
        /// outstanding, overdue with findings, finding totals and the two action counts.
        /// </summary>
        private bool _isDueSelected;
        public bool IsDueSelected
            {
                get
                {
                    return _isDueSelected;
                }
                set { Set(() => IsDueSelected, ref _isDueSelected, value); }
            }

        private bool _isTotalSelected;
        public bool IsTotalSelected
        {
            get
            {
                return _isTotalSelected;
            }
            set { Set(() => IsTotalSelected, ref _isTotalSelected, value); }
        }

        private bool _isOverDueSelected;
        public bool IsOverDueSelected
        {
            get
            {
                return _isOverDueSelected;
            }
            set { Set(() => IsOverDueSelected, ref _isOverDueSelected, value); }
        }

        private bool _isOutStandingSelected;
        public bool IsOutStandingSelected
        {
            get
            {
                return _isOutStandingSelected;
            }
            set { Set(() => IsOutStandingSelected, ref _isOutStandingSelected, value); }
        }

        private bool _isOverDueWithFindingSelected;
        public bool IsOverDueWithFindingSelected
        {
            get
            {
                return _isOverDueWithFindingSelected;
            }
            set { Set(() => IsOverDueWithFindingSelected, ref _isOverDueWithFindingSelected, value); }
        }

        private bool _isTotalFindingSelected;
        public bool IsTotalFindingSelected
        {
            get
            {
                return _isTotalFindingSelected;
            }
            set { Set(() => IsTotalFindingSelected, ref _isTotalFindingSelected, value); }
        }

        private bool _isOutstandingFindingSelected;
        public bool IsOutstandingFindingSelected
        {
            get
            {
                return _isOutstandingFindingSelected;
            }
            set { Set(() => IsOutstandingFindingSelected, ref _isOutstandingFindingSelected, value); }
        }

        private bool _isOverDueFindingSelected;
        public bool IsOverDueFindingSelected
        {
            get
            {
                return _isOverDueFindingSelected;
            }
            set { Set(() => IsOverDueFindingSelected, ref _isOverDueFindingSelected, value); }
        }

        private bool _istotalActionSelected;
        public bool IstotalActionSelected
        {
            get
            {
                return _istotalActionSelected;
            }
            set { Set(() => IstotalActionSelected, ref _istotalActionSelected, value); }
        }
        private bool _isNewActionSelected;
        public bool IsNewActionSelected
        {
            get
            {
                return _isNewActionSelected;
            }
            set { Set(() => IsNewActionSelected, ref _isNewActionSelected, value); }
        }

        /// <summary>
        /// Unlike the two permissions below, this one raises no change notification. A binding
        /// reads it only when it is first evaluated.
        /// </summary>
        public bool AnalysisPermission { get; set; }

        private bool _analysisSIREPermission;
        public bool AnalysisSIREPermission
        {
            get
            {
                return _analysisSIREPermission;
            }
            set { Set(() => AnalysisSIREPermission, ref _analysisSIREPermission, value); }
        }

        private bool _analysisPSCRiskPermission;
        public bool AnalysisPSCRiskPermission
        {
            get
            {
                return _analysisPSCRiskPermission;
            }
            set { Set(() => AnalysisPSCRiskPermission, ref _analysisPSCRiskPermission, value); }
        }

        /// <summary>
        /// True while the small-craft section is chosen instead of the vessel summary.
        /// </summary>
        private bool _isDaughterSectionSelected;
        public bool IsDaughterSectionSelected
        {
            get
            {
                return _isDaughterSectionSelected;
            }
            set { Set(() => IsDaughterSectionSelected, ref _isDaughterSectionSelected, value); }
        }

        /// <summary>
        /// Holds the small-craft inspection list shown when the small-craft section is selected.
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
        /// The filter entries for the small-craft list. A filter is applied through
        /// FilterDaughterCraftInspectionCommand.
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

        /// <summary>
        /// True while the certificates section is chosen.
        /// </summary>
        private bool _isCOCSelected;
        public bool IsCOCSelected
        {
            get
            {
                return _isCOCSelected;
            }
            set { Set(() => IsCOCSelected, ref _isCOCSelected, value); }
        }

        /// <summary>
        /// The certificate rows shown when IsCOCSelected is true.
        /// </summary>
        private DashboardCOCDetailsCollection _cOCDetails;
        public DashboardCOCDetailsCollection COCDetails
        {
            get
            {
                return _cOCDetails;
            }
            set { Set(() => COCDetails, ref _cOCDetails, value); }
        }

        /// <summary>
        /// The header text for the next-due-date column. It is held as a property so the column
        /// title can change with the data shown.
        /// </summary>
        private string _nextDueDateColumnHeader;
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
        /// Every command below is created the first time it is read and reused after that. All
        /// bindings therefore share one instance and its can-execute delegate.
        /// </summary>
        private RelayCommand<string> _navigateInspectionDetailCommand;
        /// <summary>
        /// Gets the NavigateInspectionDetailCommand
        /// </summary>
        public RelayCommand<string> NavigateInspectionDetailCommand
        {
            get
            {
                return _navigateInspectionDetailCommand
                    ?? (_navigateInspectionDetailCommand = new RelayCommand<string>(
                    (param) => NavigateInspectionDetail(param)));
            }
        }

        private RelayCommand<DaughterCraftInspectionFindingDetailsResponseViewModel> _navigateDaughterInspectionDetailCommand;
        /// <summary>
        /// Gets the NavigateDaughterInspectionDetailCommand
        /// </summary>
        public RelayCommand<DaughterCraftInspectionFindingDetailsResponseViewModel> NavigateDaughterInspectionDetailCommand
        {
            get
            {
                return _navigateDaughterInspectionDetailCommand
                    ?? (_navigateDaughterInspectionDetailCommand = new RelayCommand<DaughterCraftInspectionFindingDetailsResponseViewModel>(
                    (param) => NavigateDaughterInspectionDetail(param)));
            }
        }

        private RelayCommand<DaughterCraftInspectionFindingDetailsResponseViewModel> _navigateToFindingCommand;
        /// <summary>
        /// Gets the NavigateToFindingCommand
        /// </summary>
        public RelayCommand<DaughterCraftInspectionFindingDetailsResponseViewModel> NavigateToFindingCommand
        {
            get
            {
                return _navigateToFindingCommand
                    ?? (_navigateToFindingCommand = new RelayCommand<DaughterCraftInspectionFindingDetailsResponseViewModel>(
                    (param) => NavigateToSelectedFinding(param)));
            }
        }

        /// <summary>
        /// Filters the overview by the due-in-days option passed from the view.
        /// </summary>
        private RelayCommand<InspectionOverviewFilterResponse> _dueInDaysCommand;
        /// <summary>
        /// Gets the DueInDaysCommand.
        /// </summary>
        public RelayCommand<InspectionOverviewFilterResponse> DueInDaysCommand
        {
            get
            {
                return _dueInDaysCommand
                    ?? (_dueInDaysCommand = new RelayCommand<InspectionOverviewFilterResponse>(
                    (param) => FilterListWithDueDays(param)));
            }
        }

        /// <summary>
        /// Enabled only while CanImportInspection returns true.
        /// </summary>
        private RelayCommand _importInspectionCommand;
        public RelayCommand ImportInspectionCommand 
        {
            get 
            {
                return _importInspectionCommand 
                    ??( _importInspectionCommand = new RelayCommand(() => ImportInspection(),() => CanImportInspection())); 
            } 
        }

        private RelayCommand _addInspectionCommand;

        /// <summary>
        /// Enabled only while CanAddInspection returns true.
        /// </summary>
        public RelayCommand AddInspectionCommand
        {
            get
            {
                return _addInspectionCommand
                    ?? (_addInspectionCommand = new RelayCommand(() => ExecuteAddInspectionCommand(), () => CanAddInspection()));
            }
        }

        private RelayCommand _refreshCommand;
        /// <summary>
        /// Gets the RefreshCommand
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                // Has no can-execute check, so a refresh can be started while an earlier one is
                // still running.
                return _refreshCommand
                    ?? (_refreshCommand = new RelayCommand(() => RefreshInsp()));
            }
        }

        private RelayCommand _importDocumentInspectionCommand;
        public RelayCommand ImportDocumentInspectionCommand
        {
            get
            {
                // Document import has its own can-execute check, separate from inspection import.
                return _importDocumentInspectionCommand ??
                    (_importDocumentInspectionCommand = new RelayCommand(() => ImportDocumentInspection(), () => CanImportDocInspection()));
            }
        }

        private RelayCommand<InspectionManagerDashboardResponseViewModel> _vesselDetailsCommand;
        /// <summary>
        /// Gets the VesselDetailsCommand
        /// </summary>
        public RelayCommand<InspectionManagerDashboardResponseViewModel> VesselDetailsCommand
        {
            get
            {
                return _vesselDetailsCommand
                    ?? (_vesselDetailsCommand = new RelayCommand<InspectionManagerDashboardResponseViewModel>(
                    (param) => NavigateVesselDetails(param)));
            }
        }

        private RelayCommand<InspectionManagerDashboardResponseViewModel> _navigatePositionListCommand;
        public RelayCommand<InspectionManagerDashboardResponseViewModel> NavigatePositionListCommand
        {
            get
            {
                return _navigatePositionListCommand
                    ?? (_navigatePositionListCommand = new RelayCommand<InspectionManagerDashboardResponseViewModel> (
                    (param) => NavigatePositionList(param)));
                
            }
        }

        private RelayCommand _analysisPSCReportCommand;
        public RelayCommand AnalysisPSCReportCommand
        {
            get
            {
                return _analysisPSCReportCommand
                    ?? (_analysisPSCReportCommand = new RelayCommand(() => AnalysisPSCReportAction()));
            }
        }


        private RelayCommand _fleetVisitationSummaryForCargoVesselCommand;
        public RelayCommand FleetVisitationSummaryForCargoVesselCommand
        {
            get
            {
                return _fleetVisitationSummaryForCargoVesselCommand
                    ?? (_fleetVisitationSummaryForCargoVesselCommand = new RelayCommand(() => FleetVisitationSummaryForCargoVesselAction()));
            }
        }

        private RelayCommand _PSCAnalyserCommand;
        public RelayCommand PSCAnalyserCommand
        {
            get
            {
                return _PSCAnalyserCommand
                    ?? (_PSCAnalyserCommand = new RelayCommand(() => PSCAnalyserAction()));
            }
        }

        private RelayCommand _analysisSireReportCommand;
        public RelayCommand AnalysisSireReportCommand
        {
            get
            {
                return _analysisSireReportCommand
                    ?? (_analysisSireReportCommand = new RelayCommand(() => AnalysisSireReportAction()));
            }
        }

        private RelayCommand _analysisRiskReportCommand;
        public RelayCommand AnalysisRiskReportCommand
        {
            get
            {
                return _analysisRiskReportCommand
                    ?? (_analysisRiskReportCommand = new RelayCommand(() => AnalysisRiskReportAction()));
            }
        }

        private RelayCommand _analysisSireRiskReportCommand;
        public RelayCommand AnalysisSireRiskReportCommand
        {
            get
            {
                return _analysisSireRiskReportCommand
                    ?? (_analysisSireRiskReportCommand = new RelayCommand(() => AnalysisSireRiskReportAction()));
            }
        }

        private RelayCommand _viewPlanningCommand;
        public RelayCommand ViewPlanningCommand
        {
            get
            {
                // Enabled only while CanViewPlanning returns true.
                return _viewPlanningCommand
                    ?? (_viewPlanningCommand = new RelayCommand(() => ViewPlanning(), () => CanViewPlanning()));
            }
        }

        private RelayCommand _viewOutstandingFindingCommand;
        public RelayCommand ViewOutstandingFindingCommand
        {
            get
            {
                return _viewOutstandingFindingCommand
                    ?? (_viewOutstandingFindingCommand = new RelayCommand(() => ViewOutstandingFinding()));
            }
        }

        /// <summary>
        /// Each Select command takes the vessel row whose count was clicked, and loads the matching
        /// list for that vessel.
        /// </summary>
        private RelayCommand<VesselInspectionSummariesViewModel> _selectTotalInspectionsCommand;
        /// <summary>
        /// Gets the SelectTotalInspectionsCommand
        /// </summary>
        public RelayCommand<VesselInspectionSummariesViewModel> SelectTotalInspectionsCommand
        {
            get
            {
                return _selectTotalInspectionsCommand
                    ?? (_selectTotalInspectionsCommand = new RelayCommand<VesselInspectionSummariesViewModel>(
                    (param) => SelectTotalInspections(param)));
            }
        }

        private RelayCommand<VesselInspectionSummariesViewModel> _selectDueInspectionsCommand;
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

        private RelayCommand<VesselInspectionSummariesViewModel> _selectOverDueInspectionsCommand;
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

        private RelayCommand<VesselInspectionSummariesViewModel> _selectOutstandingInspectionsCommand;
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

        private RelayCommand<VesselInspectionSummariesViewModel> _selectOverDueWithFindingsInspectionsCommand;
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

        private RelayCommand<VesselInspectionSummariesViewModel> _selectTotalFindingsCommand;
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

        private RelayCommand<VesselInspectionSummariesViewModel> _selectOutstandingFindingsCommand;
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

        private RelayCommand<VesselInspectionSummariesViewModel> _selectOverdueFindingsCommand;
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

        private RelayCommand<VesselInspectionSummariesViewModel> _selectTotalActionsCommand;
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

        private RelayCommand<VesselInspectionSummariesViewModel> _selectNewActionsCommand;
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
        /// Opens the inspections for the dashboard row passed as the parameter.
        /// </summary>
        private RelayCommand<InspectionManagerDashboardResponseViewModel> _navigateInspectionsCommand;
        /// <summary>
        /// Gets the NavigateInspectionsCommand
        /// </summary>
        public RelayCommand<InspectionManagerDashboardResponseViewModel> NavigateInspectionsCommand
        {
            get
            {
                return _navigateInspectionsCommand
                    ?? (_navigateInspectionsCommand = new RelayCommand<InspectionManagerDashboardResponseViewModel>(
                    (param) => NavigateInspections(param)));
            }
        }

        /// <summary>
        /// These four navigation commands take no parameter. Only the due-inspections command has a
        /// can-execute check.
        /// </summary>
        private RelayCommand _navigateInspectionCommand;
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

        private RelayCommand _navigateInspectionDueCommand;
        /// <summary>
        /// Gets the NavigateInspectionDueCommand
        /// </summary>
        public RelayCommand NavigateInspectionDueCommand
        {
            get
            {
                // Disabled while CanNavigateInspectionDue returns false.
                return _navigateInspectionDueCommand
                    ?? (_navigateInspectionDueCommand = new RelayCommand(
                    () => NavigateInspectionDue(), () => CanNavigateInspectionDue()));
            }
        }

        private RelayCommand _navigateInspectionFindingsCommand;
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

        private RelayCommand _navigateInspectionActionsCommand;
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
        /// Takes the clicked small-craft filter entry as its parameter.
        /// </summary>
        private RelayCommand<DaughterCraftFilterViewModel> _filterDaughterCraftInspectionCommand;
        /// <summary>
        /// Gets the FilterDaughterCraftInspectionCommand
        /// </summary>
        public RelayCommand<DaughterCraftFilterViewModel> FilterDaughterCraftInspectionCommand
        {
            get
            {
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
            // Only string messages sent with the "PrintInspectionReport" token reach
            // PrintOverviewReport. Other string messages on the default messenger are ignored
            // here.
            Messenger.Default.Register<string>(this, "PrintInspectionReport", PrintOverviewReport);
            // The default period runs from six months ago to today. AddMonths clamps to the last
            // valid day, so the 31st of August minus six months gives the 28th or 29th of
            // February, not an invalid day.
            _fromDate = DateTime.Today.AddMonths(-6);
            // Both dates are written to the backing fields rather than the properties. This skips
            // change notification and the side-view sync in the setters, because DashboardSideView
            // does not exist yet.
            _toDate = DateTime.Today;
            // Runs after the two dates are set, so the period filter starts from the six-month
            // default rather than from null dates.
            SetupPeriodFilter();
            // The inspection, findings and actions panels start collapsed, so nothing shows until
            // a count is selected.
            _isInspectionVisible = Visibility.Collapsed;
            _isFindingsVisible = Visibility.Collapsed;
            _isActionsVisible = Visibility.Collapsed;
            
            BuildMenuOptions();

            // The side filter gets a callback that reruns FilterVessels, so any vessel or filter
            // change in the side list reloads the dashboard. It is created after BuildMenuOptions
            // and before anything reads DashboardSideView.
            DashboardSideView = new SideListFilter(NavigationContext,() => { this.FilterVessels(); });
            
            // Vessels may be null on a new SideListFilter, so the flag is set only when the list
            // exists.
            if (DashboardSideView.Vessels != null)
            {
                // The property takes an int, so the enum value is cast.
                DashboardSideView.Vessels.IsVesselWithoutCoyRequired = (int)VesselWithoutCoyRequiredEnum.Yes;
            }

            // Because the date fields were set directly, the side view is given the starting
            // period by hand. Without these two lines it would start with no date range.
            DashboardSideView.FromDate = _fromDate;
            DashboardSideView.ToDate = _toDate;

            // The three analysis permissions are worked out once, here. In vessel view they are
            // always false, whatever the user's rights. AnalysisPermission is a plain
            // auto-property, so a later change to it raises no notification.
            AnalysisPermission = CanViewAnalysisReports() && !IsVesselView;
            AnalysisSIREPermission = CanViewAnalysisSIREReport() && !IsVesselView;
            AnalysisPSCRiskPermission = CanViewAnalysisPSCRiskReport() && !IsVesselView;

            // Loads the first data set with the dates and side filter prepared above. The returned
            // task is not awaited, so the constructor finishes before loading does.
            FilterVessels();

            // The handler is attached last, so none of the assignments made earlier in the
            // constructor reach it.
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

        /// <summary>
        /// Starts a reload of the dashboard detail with the current cancellation token. The task is
        /// assigned to a discard and never awaited, so the command returns at once.
        /// </summary>
        private void RefreshInsp()
        {
            var _ = GetInspectionManagerDashboardDetail(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Reloads the vessel list after navigating back, then re-applies whichever count the user
        /// had selected on the same vessel.
        /// </summary>
        async Task RefreshOnNavigated()
        {
            // Holds the selection from before the reload. If no vessel is selected it stays empty
            // and nothing is restored.
            Dictionary<string, object> persistedSelections = new Dictionary<string, object>();
            // SelectedVessel is captured before FilterVessels, because the reload may replace or
            // clear it.
            if (SelectedVessel != null) persistedSelections.Add("SelectedVessel", SelectedVessel);
            // Awaited so the restore below runs only after the vessel list has been rebuilt.
            await FilterVessels();
            if (persistedSelections.Any())
            {
                // Returns null when the stored value is not a VesselInspectionSummariesViewModel,
                // and then nothing is restored.
                VesselInspectionSummariesViewModel vessel = persistedSelections.Where(x => x.Key == "SelectedVessel").Select(x => x.Value).FirstOrDefault() as VesselInspectionSummariesViewModel;
                if (vessel != null)
                {
                    // Every flag that is true on the captured vessel is re-applied, in this order:
                    // inspections, then findings, then actions. Each block first calls
                    // SetSelected(vessel, null) and then reloads that list.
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
                    // The new-actions flag is not checked here, so a new-actions selection is not
                    // restored by this method.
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
