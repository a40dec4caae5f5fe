/*
 * Drives a work-order summary tab. The constructor copies the work order's IDs into fields, then
 * starts Refresh. Refresh loads round-job components first. It then fetches description,
 * parameters, vessel header, linked requisitions, certificates, attachments, vessel configuration,
 * work planning, permits and stop-work details in parallel, and the linked JSA last, before
 * rebuilding ranks and spare parts for non-round orders. Every loader reads the
 * constructor-captured ID fields and writes its own bindable property. Spare-part and
 * requisition-link edits are saved through Save or SaveAndRefreshLinkedRequisition, which reload
 * afterwards. Toggle commands show one detail section at a time, and Messenger tokens built from
 * ID bring updated descriptions and chosen requisitions back.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.PMSJobs;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PMSJobs;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Documents;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using System.Windows.Controls;
using TextAlignment = System.Windows.TextAlignment;
using LinkedModuleDetailRequest = EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest;
using EvraTo.DataServices.Shared.Contracts;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.NonCBMJobs
{
    /// <summary>
    /// Busy counting, dirty tracking, the shared cancellation token, ID and NavigationContext all
    /// come from BaseViewModel. ID is also the prefix of both Messenger tokens this class
    /// registers.
    /// </summary>
    public class NonCBMSummarySubTabViewModel : BaseViewModel
    {
        /// <summary>
        /// Owner callback invoked only after a requisition link or unlink is saved through
        /// SaveAndRefreshLinkedRequisition; Refresh and Save do not call it.
        /// </summary>
        private Action _externalRefreshCall;
        /// <summary>
        /// The ID fields below are copied once from the work order in the constructor and read by
        /// the loaders. When no work order is passed they stay null, and the loaders that check for
        /// blank IDs skip their service calls.
        /// </summary>
        private string _workOrderId;
        private string _jobId;
        private string _scheduleTaskId;
        private string _vesselId;
        private string _componentId;
        /// <summary>
        /// Gates the stop-work lookup in GetCOWJobPreviousStopWorkDetails; blank or a closing
        /// status means no lookup.
        /// </summary>
        private string _workPlanningStatusId;
        /// <summary>
        /// Last round-job parameters returned by the service. They are kept between refreshes and
        /// rebuilt into ColumnList each time GetJobParameters finishes.
        /// </summary>
        private List<RoundsJobParameter> _parameters;
        /// <summary>
        /// Created on the first header load and reused afterwards; its VesselDetail supplies
        /// VesselCurrency.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetails;
        /// <summary>
        /// Read from WorkOrderDetail in the constructor. When blank, no work planning, permit, JSA
        /// or stop-work data is requested and the control-of-work section stays hidden.
        /// </summary>
        private string _workPlanningId;
        /// <summary>
        /// Starts false. It changes only when a vessel configuration response arrives; a skipped or
        /// cancelled call keeps the previous value.
        /// </summary>
        private bool _hasWorkPlanningAccess;
        private WorkOrderHeaderDetailViewModel _headerDetails;
        private ReportWorkOrderViewModel _workOrderDetail;
        private string _vesselJobDescription;
        private SpecialisedObservableCollection<WorkOrderRankViewModel> _rankDetails;
        private float? _totalManHours;
        private WorkOrderSpareCollectionViewModel _partList;
        private string _officeJobDescription;
        private bool _isPlannedWorkOrder;
        private bool _isRoundWorkOrder;
        private SpecialisedObservableCollection<RoundsScheduleTaskViewModel> _roundsScheduleTask;
        private SpecialisedObservableCollection<ParameterGenericColumn> _columnList;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        private bool _isMakerVisible;
        private bool _isModelVisible;
        private bool _isPositionColumnVisible;
        /// <summary>
        /// Backing fields for the section flags. The Toggle methods write them directly and raise
        /// the matching property change for each.
        /// </summary>
        private bool _showRequiredSpares;
        private bool _showVesselGuildelines;
        private bool _showRankAndHours;
        private bool _isRangeWO;
        private string _vesselCurrency;
        private bool _showLinkedOrders;
        private bool _showGuidanceAttachments;
        private bool _showWorkOrderHistoryAttachments;
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _linkedRequisition;
        /// <summary>
        /// Holds the last value computed by the HasLinkedRequisition getter.
        /// </summary>
        private bool _hasLinkedRequisition;
        private int _totalLinkedCount;
        private SpecialisedObservableCollection<MappedCertificatesWithScheduleTaskResponseViewModel> _mapppedCertificatesList;
        private string _rankAndCertificateLabel;
        /// <summary>
        /// Attachments from earlier work-done reports of this work order, rebuilt on every refresh
        /// by GetWorkOrderAttachments.
        /// </summary>
        private SpecialisedObservableCollection<ReportWorkOrderDocumentDetailViewModel> _workOrderHistoryAttachments;
        /// <summary>
        /// Manual-category attachments keyed by job; created once and retargeted by
        /// RefreshManualAttachments.
        /// </summary>
        private DocumentDetailCollectionViewModel _guidanceAttachments;
        private WorkPlanningDetailResponseViewModel _workPlanningDetail;
        private LinkedWorkPlanningJsaResponseViewModel _linkedJsaDetails;
        private SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> _linkedPermits;
        private string _cowRiskFactor;
        private KPI _jsaLinkStatusKPI;
        private bool _showControlOfWorkDetails;
        private bool _showPreviouslyStoppedWorkDetails;
        private COWJobStopWorkDetailRes _previousStopWorkDetails;
        private bool _showServiceRequisitionRequired;
        private RelayCommand _updateOfficeDescriptionCommand;
        private RelayCommand _updateVesselDescriptionCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _additionalColumnCheckUnchecked;
        private RelayCommand _viewJobDescriptionCommand;
        private RelayCommand _viewHseAssessmentCommand;
        private RelayCommand _toggleOfficeJobDescriptionCommand;
        private RelayCommand _toggleRequiredSparesCommand;
        private RelayCommand _toggleVesselGuidelinesCommand;
        private RelayCommand _toggleGuidanceAttachmentsCommand;
        private RelayCommand _toggleWorkOrderHistoryCommand;
        private RelayCommand _toggleRankAndHoursCommand;
        private RelayCommand _toggleLinkedOrdersCommand;
        private RelayCommand _linkRequisitionCommand;
        private RelayCommand _unlinkRequisitionCommand;
        private RelayCommand _viewWorkPlanningJobDetailsCommand;
        private RelayCommand _navigateViewLinksCommand;

        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        /// <summary>
        /// The work order passed to the constructor. It supplies descriptions, ranks, HSE data and
        /// names; UpdateOfficeDescription also writes its JobDescription.
        /// </summary>
        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }

        /// <summary>
        /// Vessel-side description text, fetched by job ID for non-round orders only.
        /// </summary>
        public string VesselJobDescription
        {
            get { return _vesselJobDescription; }
            set { Set(() => VesselJobDescription, ref _vesselJobDescription, value); }
        }

        public SpecialisedObservableCollection<WorkOrderRankViewModel> RankDetails
        {
            get { return _rankDetails; }
            set { Set(() => RankDetails, ref _rankDetails, value); }
        }

        /// <summary>
        /// Sum of ManHours over RankDetails, e.g. 5 + 3 = 8 for two ranks. It is recomputed only
        /// when the work order carries ranks; otherwise the previous value stays.
        /// </summary>
        public float? TotalManHours
        {
            get { return _totalManHours; }
            set { Set(() => TotalManHours, ref _totalManHours, value); }
        }

        /// <summary>
        /// Recreated on every refresh of a non-round order and left null for round orders. Its
        /// dirty or new rows drive CanSave and CanCancel.
        /// </summary>
        public WorkOrderSpareCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        /// <summary>
        /// Guideline text plus the job description as HTML, rebuilt after each refresh by
        /// GetOfficeJobDescription.
        /// </summary>
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        /// <summary>
        /// True when the work order has a schedule task ID. It is passed as IsWorkOrder when
        /// navigating to the work planning links view.
        /// </summary>
        public bool IsPlannedWorkOrder
        {
            get { return _isPlannedWorkOrder; }
            set { Set(() => IsPlannedWorkOrder, ref _isPlannedWorkOrder, value); }
        }

        /// <summary>
        /// Fixed in the constructor from the indication type. Round orders load parameters and
        /// components instead of the vessel job description, ranks and spare parts.
        /// </summary>
        public bool IsRoundWorkOrder => _isRoundWorkOrder;

        /// <summary>
        /// Components of a round job. For round orders each refresh replaces it and it is never
        /// null afterwards; each item receives the current ColumnList.
        /// </summary>
        public SpecialisedObservableCollection<RoundsScheduleTaskViewModel> RoundsScheduleTask
        {
            get { return _roundsScheduleTask; }
            set { Set(() => RoundsScheduleTask, ref _roundsScheduleTask, value); }
        }

        /// <summary>
        /// Grid columns built from the round-job parameters. The previous instance is disposed
        /// before it is replaced.
        /// </summary>
        public SpecialisedObservableCollection<ParameterGenericColumn> ColumnList
        {
            get { return _columnList; }
            set { Set(() => ColumnList, ref _columnList, value); }
        }

        /// <summary>
        /// Column chooser for round orders only, with the options Position, Maker and Model; it
        /// stays null for other orders.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get { return _additionalColumns; }
            set { Set(() => AdditionalColumns, ref _additionalColumns, value); }
        }

        /// <summary>
        /// IsMakerVisible, IsModelVisible and IsPositionColumnVisible mirror the checked state of
        /// the matching AdditionalColumns option.
        /// </summary>
        public bool IsMakerVisible
        {
            get { return _isMakerVisible; }
            set { Set(() => IsMakerVisible, ref _isMakerVisible, value); }
        }

        public bool IsModelVisible
        {
            get { return _isModelVisible; }
            set { Set(() => IsModelVisible, ref _isModelVisible, value); }
        }

        public bool IsPositionColumnVisible
        {
            get { return _isPositionColumnVisible; }
            set { Set(() => IsPositionColumnVisible, ref _isPositionColumnVisible, value); }
        }

        /// <summary>
        /// Not touched by any Toggle method; starts visible.
        /// </summary>
        private bool _showScheduleTaskDetails = true;

        public bool ShowScheduleTaskDetails
        {
            get { return _showScheduleTaskDetails; }
            set { Set(() => ShowScheduleTaskDetails, ref _showScheduleTaskDetails, value); }
        }

        /// <summary>
        /// The office job description is the section shown first; every other section flag starts
        /// false.
        /// </summary>
        private bool _showOfficeJobDescription = true;

        public bool ShowOfficeJobDescription
        {
            get { return _showOfficeJobDescription; }
        }

        /// <summary>
        /// ShowOfficeJobDescription, ShowRequiredSpares, ShowVesselGuildelines and ShowRankAndHours
        /// are get-only. Only the Toggle methods change them, through their backing fields.
        /// </summary>
        public bool ShowRequiredSpares
        {
            get { return _showRequiredSpares; }
        }

        public bool ShowVesselGuildelines
        {
            get { return _showVesselGuildelines; }
        }

        public bool ShowRankAndHours
        {
            get { return _showRankAndHours; }
        }

        /// <summary>
        /// True for calendar-range or running-hours-range work orders.
        /// </summary>
        public bool IsRangeWO
        {
            get { return _isRangeWO; }
            set { Set(() => IsRangeWO, ref _isRangeWO, value); }
        }

        /// <summary>
        /// Taken from the vessel header detail after each refresh; it stays unchanged if no vessel
        /// detail comes back.
        /// </summary>
        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set { Set(() => VesselCurrency, ref _vesselCurrency, value); }
        }

        /// <summary>
        /// This setter changes only this flag. The Toggle methods write _showLinkedOrders directly
        /// and clear the other sections themselves.
        /// </summary>
        public bool ShowLinkedOrders
        {
            get { return _showLinkedOrders; }
            set { Set(() => ShowLinkedOrders, ref _showLinkedOrders, value); }
        }

        public bool ShowGuidanceAttachments
        {
            get { return _showGuidanceAttachments; }
            set { Set(() => ShowGuidanceAttachments, ref _showGuidanceAttachments, value); }
        }

        public bool ShowWorkOrderHistoryAttachments
        {
            get { return _showWorkOrderHistoryAttachments; }
            set { Set(() => ShowWorkOrderHistoryAttachments, ref _showWorkOrderHistoryAttachments, value); }
        }

        /// <summary>
        /// Disposed and recreated by every GetLinkedRequisitions call. Entries flagged IsDeleted
        /// stay in it until the next reload.
        /// </summary>
        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> LinkedRequisition
        {
            get { return _linkedRequisition; }
            set { Set(() => LinkedRequisition, ref _linkedRequisition, value); }
        }

        /// <summary>
        /// True when at least one entry is not flagged deleted. False when the collection is null,
        /// empty or fully flagged. It has no setter, so GetLinkedRequisitions raises its change by
        /// hand.
        /// </summary>
        public bool HasLinkedRequisition => LinkedRequisition != null && (_hasLinkedRequisition = LinkedRequisition.Any(x => !x.IsDeleted));

        /// <summary>
        /// Count of entries not flagged deleted, set after each load; 0 when the collection is
        /// null.
        /// </summary>
        public int TotalLinkedCount
        {
            get { return _totalLinkedCount; }
            set { Set(() => TotalLinkedCount, ref _totalLinkedCount, value); }
        }

        /// <summary>
        /// One row per schedule task and certificate pair, built by SetMappedCertificatesList.
        /// </summary>
        public SpecialisedObservableCollection<MappedCertificatesWithScheduleTaskResponseViewModel> MappedCertificatesList
        {
            get { return _mapppedCertificatesList; }
            set { Set(() => MappedCertificatesList, ref _mapppedCertificatesList, value); }
        }

        /// <summary>
        /// Set once in the constructor. It reads "Job Ranks / Certifications" when certification
        /// and training are required, else "Job Ranks", and is left unset without a work order.
        /// </summary>
        public string RankAndCertificateLabel
        {
            get { return _rankAndCertificateLabel; }
            set { Set(() => RankAndCertificateLabel, ref _rankAndCertificateLabel, value); }
        }

        public SpecialisedObservableCollection<ReportWorkOrderDocumentDetailViewModel> WorkOrderHistoryAttachments
        {
            get { return _workOrderHistoryAttachments; }
            set { Set(() => WorkOrderHistoryAttachments, ref _workOrderHistoryAttachments, value); }
        }

        public DocumentDetailCollectionViewModel GuidanceAttachments
        {
            get { return _guidanceAttachments; }
            set { Set(() => GuidanceAttachments, ref _guidanceAttachments, value); }
        }

        /// <summary>
        /// Replaced only when the work planning service returns a detail. It feeds CowRiskFactor,
        /// the JSA status KPI and the two work planning navigations.
        /// </summary>
        public WorkPlanningDetailResponseViewModel WorkPlanningDetail
        {
            get { return _workPlanningDetail; }
            set { Set(() => WorkPlanningDetail, ref _workPlanningDetail, value); }
        }

        /// <summary>
        /// Only the first linked JSA returned is kept.
        /// </summary>
        public LinkedWorkPlanningJsaResponseViewModel LinkedJsaDetails
        {
            get { return _linkedJsaDetails; }
            set { Set(() => LinkedJsaDetails, ref _linkedJsaDetails, value); }
        }

        public SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> LinkedPermits
        {
            get { return _linkedPermits; }
            set { Set(() => LinkedPermits, ref _linkedPermits, value); }
        }

        /// <summary>
        /// Risk factor name with " Risk" appended, e.g. "Medium" becomes "Medium Risk". Left
        /// unchanged when there is no work planning detail or no risk factor name.
        /// </summary>
        public string CowRiskFactor
        {
            get { return _cowRiskFactor; }
            set { Set(() => CowRiskFactor, ref _cowRiskFactor, value); }
        }

        /// <summary>
        /// Set only when a JSA link is returned; see GetLinkedJsaDetail for the three outcomes.
        /// </summary>
        public KPI JsaLinkStatusKPI
        {
            get { return _jsaLinkStatusKPI; }
            set { Set(() => JsaLinkStatusKPI, ref _jsaLinkStatusKPI, value); }
        }

        /// <summary>
        /// Set after each refresh by SetControlOfWorkVisibility.
        /// </summary>
        public bool ShowControlOfWorkDetails
        {
            get { return _showControlOfWorkDetails; }
            set { Set(() => ShowControlOfWorkDetails, ref _showControlOfWorkDetails, value); }
        }

        public bool ShowPreviouslyStoppedWorkDetails
        {
            get { return _showPreviouslyStoppedWorkDetails; }
            set { Set(() => ShowPreviouslyStoppedWorkDetails, ref _showPreviouslyStoppedWorkDetails, value); }
        }

        /// <summary>
        /// Cleared at the start of each stop-work lookup and filled only when the lookup runs and
        /// returns.
        /// </summary>
        public COWJobStopWorkDetailRes PreviousStopWorkDetails
        {
            get { return _previousStopWorkDetails; }
            set { Set(() => PreviousStopWorkDetails, ref _previousStopWorkDetails, value); }
        }

        /// <summary>
        /// Computed first in the constructor from the mapped count. It is recomputed from the
        /// loaded entries after each linked-requisition load.
        /// </summary>
        public bool ShowServiceRequisitionRequired
        {
            get { return _showServiceRequisitionRequired; }
            set { Set(() => ShowServiceRequisitionRequired, ref _showServiceRequisitionRequired, value); }
        }

        /// <summary>
        /// Command properties create their RelayCommand on first access. Cleanup nulls the fields,
        /// and RaiseCommandChanges skips any command not yet created.
        /// </summary>
        public RelayCommand UpdateOfficeDescriptionCommand
        {
            get { return _updateOfficeDescriptionCommand ??= new RelayCommand(UpdateOfficeDescription); }
        }

        public RelayCommand UpdateVesselDescriptionCommand
        {
            get { return _updateVesselDescriptionCommand ??= new RelayCommand(UpdateVesselDescription); }
        }

        /// <summary>
        /// Enabled by CanSave; SaveNonCBMSummary validates the spare rows before anything is
        /// written.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ??= new RelayCommand(SaveNonCBMSummary, CanSave); }
        }

        /// <summary>
        /// Shares its enable rule with Save; running it discards edits by reloading.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ??= new RelayCommand(Cancel, CanCancel); }
        }

        /// <summary>
        /// Bound to the column checkboxes; recomputes the selected count and the three column
        /// visibility flags.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get { return _additionalColumnCheckUnchecked ??= new RelayCommand(SetSelectedColumnsNumber); }
        }

        public RelayCommand ViewJobDescriptionCommand
        {
            get { return _viewJobDescriptionCommand ??= new RelayCommand(ViewJobDescription); }
        }

        public RelayCommand ViewHseAssessmentCommand
        {
            get { return _viewHseAssessmentCommand ??= new RelayCommand(ViewHseAssessment); }
        }

        public RelayCommand ToggleOfficeJobDescriptionCommand
        {
            get { return _toggleOfficeJobDescriptionCommand ??= new RelayCommand(ToggleOfficeJobDescription); }
        }

        public RelayCommand ToggleRequiredSparesCommand
        {
            get { return _toggleRequiredSparesCommand ??= new RelayCommand(ToggleRequiredSpares); }
        }

        public RelayCommand ToggleVesselGuidelinesCommand
        {
            get { return _toggleVesselGuidelinesCommand ??= new RelayCommand(ToggleVesselGuidelines); }
        }

        public RelayCommand ToggleGuidanceAttachmentsCommand
        {
            get { return _toggleGuidanceAttachmentsCommand ??= new RelayCommand(ToggleGuidanceAttachments); }
        }

        public RelayCommand ToggleWorkOrderHistoryCommand
        {
            get { return _toggleWorkOrderHistoryCommand ??= new RelayCommand(ToggleWorkOrderHistory); }
        }

        public RelayCommand ToggleRankAndHoursCommand
        {
            get { return _toggleRankAndHoursCommand ??= new RelayCommand(ToggleRankAndHours); }
        }

        public RelayCommand ToggleLinkedOrdersCommand
        {
            get { return _toggleLinkedOrdersCommand ??= new RelayCommand(ToggleLinkedOrders); }
        }

        /// <summary>
        /// Enabled whenever a work order ID exists, whether or not anything is linked yet.
        /// </summary>
        public RelayCommand LinkRequisitionCommand
        {
            get { return _linkRequisitionCommand ??= new RelayCommand(LinkRequisition, CanLinkRequisition); }
        }

        /// <summary>
        /// Enabled only when an entry is selected that is not already flagged deleted.
        /// </summary>
        public RelayCommand UnlinkRequisitionCommand
        {
            get { return _unlinkRequisitionCommand ??= new RelayCommand(UnlinkRequisition, CanUnlinkRequisition); }
        }

        public RelayCommand ViewWorkPlanningJobDetailsCommand
        {
            get { return _viewWorkPlanningJobDetailsCommand ??= new RelayCommand(ViewWorkPlanningJobDetails); }
        }

        public RelayCommand NavigateViewLinksCommand
        {
            get { return _navigateViewLinksCommand ??= new RelayCommand(NavigateViewLinks); }
        }

        /// <summary>
        /// IDs and flags are read from workOrderDetail before WorkOrderDetail itself is set. With a
        /// null work order they stay null or false, so the order counts as non-round and unplanned
        /// and RankAndCertificateLabel stays unset.
        /// </summary>
        public NonCBMSummarySubTabViewModel(INavigationContext context, ReportWorkOrderViewModel workOrderDetail, WorkOrderHeaderDetailViewModel headerDetail, Action externalRefreshCall) : base(context)
        {
            if (workOrderDetail != null)
            {
                _workOrderId = workOrderDetail.PwoId;
                _jobId = workOrderDetail.PjbId;
                _scheduleTaskId = workOrderDetail.PstId;
                _vesselId = workOrderDetail.VesId;
                _componentId = workOrderDetail.PtrId;
                _workPlanningStatusId = workOrderDetail.WorkPlanningStatusId;
                // IsRoundWorkOrder has no setter, so the field is assigned and the change raised
                // by hand.
                _isRoundWorkOrder = workOrderDetail.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);
                RaisePropertyChanged(() => IsRoundWorkOrder);
                // Holds only until linked requisitions load. It is true when a service requisition
                // is required and the mapped count is missing or not positive. Example: required
                // with count 0 gives true; required with count 2 gives false.
                ShowServiceRequisitionRequired = workOrderDetail.ServiceRequisitionRequired.HasValue && workOrderDetail.ServiceRequisitionRequired.Value && (!workOrderDetail.ServiceRequisitionMappedCount.HasValue || workOrderDetail.ServiceRequisitionMappedCount.Value <= 0);
                IsRangeWO = workOrderDetail.IsCalendarRangeWorkOrder || workOrderDetail.IsRunningHrsRangeWorkOrder;

                if (workOrderDetail.CertificationAndTrainingRequired.HasValue && workOrderDetail.CertificationAndTrainingRequired.Value)
                {
                    RankAndCertificateLabel = "Job Ranks / Certifications";
                }
                else
                {
                    RankAndCertificateLabel = "Job Ranks";
                }
            }

            // Round orders get a Position, Maker and Model column chooser.
            if (_isRoundWorkOrder)
            {
                var additionalColumnOptions = new List<Lookup>
                {
                    new() { Description = "Position", Identifier = "Position" },
                    new() { Description = "Maker", Identifier = "Maker" },
                    new() { Description = "Model", Identifier = "Model" }
                };

                AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(additionalColumnOptions.Select(x => new MultiSelectDropdownItemViewModel<Lookup>
                { Entity = x }).ToList());

                // Position is in the list just built, so FirstOrDefault finds it. After
                // SetSelectedColumnsNumber the count is 1 and only IsPositionColumnVisible is
                // true.
                AdditionalColumns.FirstOrDefault(x => x.Entity.Identifier == "Position").IsSelected = true;

                SetSelectedColumnsNumber();
            }

            // _workPlanningId is read from WorkOrderDetail, so it is taken only after this
            // assignment.
            WorkOrderDetail = workOrderDetail;
            HeaderDetails = headerDetail;
            _workPlanningId = WorkOrderDetail?.WorkPlanningId;
            IsPlannedWorkOrder = !string.IsNullOrWhiteSpace(_scheduleTaskId);
#pragma warning disable CS4014
            // Refresh runs synchronously until its first service call yields, then the constructor
            // continues. The Messenger registrations and the callback are set after that point.
            Refresh();
#pragma warning restore CS4014

            // Any string message sent on the token ID reloads the vessel job description; the
            // payload itself is ignored.
            Messenger.Default.Register<string>(this, ID, GetUpdatedVesselJobDescription);
            // Lists of chosen orders sent on ID plus "LinkRequisition" are merged into
            // LinkedRequisition and saved at once.
            Messenger.Default.Register<List<VesselOrderSearchResponseViewModel>>(this, ID + "LinkRequisition", AddRequisitionsToLink);
            _externalRefreshCall = externalRefreshCall;
        }

        /// <summary>
        /// Parameterless constructor for the designer. It fills a sample work order, ranks, header
        /// and an empty part list only when IsInDesignMode is true.
        /// </summary>
        public NonCBMSummarySubTabViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                WorkOrderDetail = new ReportWorkOrderViewModel(new ReportWorkOrder
                {
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true,
                    ResponsibilityRank = "1st Officer",
                    ResponsibleDepartment = "Deck/Navigation",
                    WorkOrderRanks = new List<WorkOrderRank>
                            {
                                new() { ManHours = 5, RankShortCode = "1st Engg", RankDescription = "1st Engineer" },
                                new() { ManHours = 3, RankShortCode = "1st Off", RankDescription = "1st Officer" }
                            }
                }, Framework.Common.Services.Default.NavigationContext.DesignContext());
                RankDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(Framework.Common.Services.Default.NavigationContext.DesignContext(), WorkOrderDetail.Entity.WorkOrderRanks.Select(x => new WorkOrderRankViewModel(x, Framework.Common.Services.Default.NavigationContext.DesignContext())));
                // Sample total: 5 + 3 = 8 man-hours.
                TotalManHours = RankDetails.Sum(x => x.ManHours);
                HeaderDetails = new WorkOrderHeaderDetailViewModel(new WorkOrderHeaderDetail
                {
                    ComponentName = "Main Engine",
                    MakerName = "Wu Xi Hailian Marine Fittings Co., Ltd.",
                    JobName = "ME Performance Check",
                    Model = "Model",
                    Designer = "Designer",
                    AlternateNumber = "B100A6",
                    AlternateType = "BGN/UIN"
                }, Framework.Common.Services.Default.NavigationContext.DesignContext());
                PartList = new WorkOrderSpareCollectionViewModel();
                IsPlannedWorkOrder = true;
            }
        }

        /// <summary>
        /// Reload sequence used by the constructor, Cancel and Save. It clears the dirty flag,
        /// releases the current cancellation token and creates a new one shared by every loader,
        /// then loads in three stages under one busy count.
        /// </summary>
        public async Task Refresh()
        {
            ClearIsDirty();
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Runs before the parallel stage. GetJobParameters, in that stage, applies the new
                // columns to every item already in RoundsScheduleTask, so components created
                // afterwards would not receive them.
                await GetComponentDetailForRoundJob(cancelToken);

                // These loaders read the constructor-captured IDs and each writes its own
                // properties, so they run concurrently. Each catches cancellation itself.
                await Task.WhenAll(GetVesselJobDescription(cancelToken),
                                   GetJobParameters(cancelToken),
                                   GetVesselHeaderDetail(cancelToken),
                                   GetLinkedRequisitions(cancelToken),
                                   GetMappedCertificatesList(cancelToken),
                                   GetWorkOrderAttachments(cancelToken),
                                   GetVesselConfigurationDetails(cancelToken),
                                   GetWorkPlanningDetailAsync(cancelToken),
                                   GetLinkedPermitDetail(cancelToken),
                                   GetCOWJobPreviousStopWorkDetails(cancelToken));

                // Awaited after the parallel stage because the JSA status KPI reads
                // WorkPlanningDetail, which is loaded there.
                await GetLinkedJsaDetail(cancelToken);
            }
            finally
            {
                // The loaders catch only cancellation. Any other exception leaves Refresh here,
                // after the busy count is released, and the steps below do not run.
                RemoveIsBusy();
            }

            // Depends on _hasWorkPlanningAccess and PreviousStopWorkDetails, both set during the
            // parallel stage.
            SetControlOfWorkVisibility();
            RefreshManualAttachments();
            if (WorkOrderDetail != null)
            {
                OfficeJobDescription = GetOfficeJobDescription();
            }

            // Ranks and spare parts apply to non-round orders only; round orders leave RankDetails
            // and PartList as they were.
            if (!IsRoundWorkOrder)
            {
                if (WorkOrderDetail != null
                    && WorkOrderDetail.Entity != null
                    && WorkOrderDetail.Entity.WorkOrderRanks != null
                    && WorkOrderDetail.Entity.WorkOrderRanks.Any())
                {
                    // Rebuilt from the work order's rank list each time, so rank edits are not
                    // kept across refreshes.
                    RankDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(NavigationContext, WorkOrderDetail.Entity.WorkOrderRanks.Select(x => new WorkOrderRankViewModel(x, NavigationContext)));

                    if (RankDetails != null && RankDetails.Any())
                    {
                        TotalManHours = RankDetails.Sum(x => x.ManHours);
                    }
                }
                else
                {
                    // An empty collection rather than null keeps rank bindings working when the
                    // order has no ranks.
                    RankDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(NavigationContext);
                }

                // A new part list is built on every refresh, dropping unsaved spare edits. Both
                // value changes and collection changes in it re-evaluate the Save, Cancel, Link
                // and Unlink commands.
                PartList = new WorkOrderSpareCollectionViewModel(NavigationContext, _vesselId,
                    _scheduleTaskId, _componentId, _workOrderId)
                { OnValueChanged = RaiseCommandChanges };
                PartList.Refresh();
                PartList.CollectionChanged += (sender, e) =>
                {
                    RaiseCommandChanges();
                };
            }
        }

        /// <summary>
        /// Example: with access granted and a work planning ID present, control-of-work details
        /// show. Without access neither section shows, whatever data was loaded.
        /// </summary>
        private void SetControlOfWorkVisibility()
        {
            ShowControlOfWorkDetails = _hasWorkPlanningAccess && !string.IsNullOrWhiteSpace(_workPlanningId);
            ShowPreviouslyStoppedWorkDetails = _hasWorkPlanningAccess && PreviousStopWorkDetails != null;
        }

        /// <summary>
        /// Clears the previous record first. It fetches one only when the work planning status is
        /// set and is not StopWork, Cancelled, Completed or Closed. Example: a blank status or
        /// Closed leaves it null.
        /// </summary>
        private async Task GetCOWJobPreviousStopWorkDetails(CancellationToken token)
        {
            PreviousStopWorkDetails = null;
            var request = new COWJobStopWorkDetailReq()
            {
                PpwId = _workPlanningId,
                VesselId = _vesselId,
                SourceId = _workOrderId,
                SourceTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder)
            };

            AddIsBusy();
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(_workPlanningStatusId) && _workPlanningStatusId != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork)
                                                                                         && _workPlanningStatusId != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningStatus.Cancelled)
                                                                                         && _workPlanningStatusId != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)
                                                                                         && _workPlanningStatusId != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed))
                {
                    PreviousStopWorkDetails = await VMService.DataService.VesselPMSService.GetCOWJobPreviousStopWorkDetails(request, token);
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
        /// The guidance collection is created once. On each refresh it is pointed at the current
        /// vessel and the job ID, not the work order ID, so its manuals follow the job.
        /// </summary>
        private void RefreshManualAttachments()
        {
            if (GuidanceAttachments == null)
            {
                GuidanceAttachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    DocumentSubModule = SubModule.PlannedMaintenanceSystem,
                    Category = DocumentCategory.Manuals,
                    EtxId = "GLAS00000084"
                });
            }

            if (GuidanceAttachments != null && GuidanceAttachments.Parameters != null)
            {
                GuidanceAttachments.Parameters.VesselId = _vesselId;
                GuidanceAttachments.Parameters.SourceId = _jobId;
            }

            // Reloads after the parameters are set so the lookup uses the current vessel and job.
            GuidanceAttachments.Refresh();
        }

        /// <summary>
        /// Persists pending link changes, then reloads the list from the server, replacing local
        /// entries and their flags, then calls the owner's callback. The three steps are awaited in
        /// order.
        /// </summary>
        private async Task SaveAndRefreshLinkedRequisition(CancellationToken token)
        {
            await SaveLinkRequisitionAsync(GetVesselModuleAssociationRequest(), token);
            await GetLinkedRequisitions(token);
            ExternalRefreshCall();
        }

        private void ExternalRefreshCall()
        {
            _externalRefreshCall?.Invoke();
        }

        /// <summary>
        /// The collection is disposed and recreated rather than cleared, so bindings see a new
        /// instance and the selection handler is attached again. Both queries then append to it in
        /// turn.
        /// </summary>
        private async Task GetLinkedRequisitions(CancellationToken token)
        {
            CleanupLinkedRequisition();

            InitilizeLinkedRequisition();
            // First query: purchase orders that point at the work order.
            await GetLinkedRequisition(GetRequisitionWorkOrderParameter(), token);
            // Second query: service requisitions the work order points at.
            await GetLinkedRequisition(GetWorkOrderServiceRequisitionParameter(), token);
            // HasLinkedRequisition is computed, so its change is raised by hand once both queries
            // have appended.
            RaisePropertyChanged(() => HasLinkedRequisition);
            SetShowServiceRequisitionRequired();
            SetLinkedRequisitionCount();
        }

        /// <summary>
        /// True when the work order requires a service requisition and no loaded entry has order
        /// type ServiceReq. IsDeleted is not checked here, so a flagged ServiceReq entry still
        /// counts as linked.
        /// </summary>
        private void SetShowServiceRequisitionRequired()
        {
            ShowServiceRequisitionRequired = WorkOrderDetail.ServiceRequisitionRequired.HasValue && WorkOrderDetail.ServiceRequisitionRequired.Value && (LinkedRequisition == null || !LinkedRequisition.Any(x => x.OrderType == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.ServiceReq));
        }

        /// <summary>
        /// Work order as source and purchase as related record, with IsSource false, for
        /// ServiceRequisitionMapping. This matches the direction used for ServiceReq entries when
        /// saving.
        /// </summary>
        private LinkedModuleDetailRequest GetWorkOrderServiceRequisitionParameter()
        {
            return new LinkedModuleDetailRequest()
            {
                VesselId = _vesselId,
                SourceId = _workOrderId,
                IsSource = false,
                AssociationTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationType.ServiceRequisitionMapping),
                SourceName = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrder),
                RelatedToName = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Purchase),
            };
        }

        /// <summary>
        /// Purchase as source and work order as related record, with IsSource true, for
        /// MarineToWorkOrderMapping.
        /// </summary>
        private LinkedModuleDetailRequest GetRequisitionWorkOrderParameter()
        {
            return new LinkedModuleDetailRequest()
            {
                VesselId = _vesselId,
                RelatedId = _workOrderId,
                IsSource = true,
                AssociationTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationType.MarineToWorkOrderMapping),
                RelatedToName = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrder),
                SourceName = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Purchase),
            };
        }

        /// <summary>
        /// Creates the collection only when none exists. OnSelectedItemChanged re-evaluates the
        /// link and unlink commands whenever the selection moves.
        /// </summary>
        private void InitilizeLinkedRequisition()
        {
            LinkedRequisition ??= new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>
            { OnSelectedItemChanged = OnLinkedRequisitionSelectedItemChanged };
        }

        /// <summary>
        /// Disposes and drops the current collection so the next InitilizeLinkedRequisition builds
        /// a fresh one.
        /// </summary>
        private void CleanupLinkedRequisition()
        {
            if (LinkedRequisition != null)
            {
                LinkedRequisition.Cleanup();
                LinkedRequisition = null;
            }
        }

        /// <summary>
        /// Appends results to LinkedRequisition, which InitilizeLinkedRequisition must have created
        /// first. A null request, a cancelled call or an empty result adds nothing, and each added
        /// row is stamped with the current vessel ID.
        /// </summary>
        private async Task GetLinkedRequisition(LinkedModuleDetailRequest request, CancellationToken token)
        {
            if (request != null)
            {
                List<LinkedOrderRequisitionDetail> linkedOrderRequisitionDetails = null;
                AddIsBusy();
                try
                {
                    linkedOrderRequisitionDetails = await VMService.DataService.InspectionManagerAPI.GetLinkedOrders(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (linkedOrderRequisitionDetails != null && linkedOrderRequisitionDetails.Any())
                    LinkedRequisition.AddRange(linkedOrderRequisitionDetails.Select(x => new LinkedOrderRequisitionDetailViewModel(x, NavigationContext) { VesselId = _vesselId }).ToList());
            }
        }

        /// <summary>
        /// Example: four entries with one flagged deleted give 3.
        /// </summary>
        private void SetLinkedRequisitionCount()
        {
            TotalLinkedCount = LinkedRequisition?.Where(x => x.IsDeleted == false).Count() ?? 0;
        }

        /// <summary>
        /// Only a returned configuration updates _hasWorkPlanningAccess. A blank vessel ID or a
        /// cancelled call leaves the flag as it was.
        /// </summary>
        private async Task GetVesselConfigurationDetails(CancellationToken cancellationToken)
        {
            AddIsBusy();
            EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(_vesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                _hasWorkPlanningAccess = response?.HasAccessToWorkPlanningMenu ?? false;
            }
        }

        /// <summary>
        /// Needs both vessel and work planning IDs. A returned detail replaces WorkPlanningDetail;
        /// otherwise the earlier detail stays.
        /// </summary>
        private async Task GetWorkPlanningDetailAsync(CancellationToken token)
        {
            WorkPlanningDetailResponse detail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    detail = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDetail(_vesselId, _workPlanningId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (detail != null)
            {
                WorkPlanningDetail = new WorkPlanningDetailResponseViewModel(detail, NavigationContext, fromComponent: false);
            }

            // Reads the backing field, which may still hold the detail from an earlier refresh
            // when none came back this time.
            if (_workPlanningDetail != null && !string.IsNullOrWhiteSpace(_workPlanningDetail.RiskFactorName))
            {
                CowRiskFactor = _workPlanningDetail.RiskFactorName + " Risk";
            }
        }

        /// <summary>
        /// Needs both vessel and work planning IDs. With no permits returned, LinkedPermits keeps
        /// its current value.
        /// </summary>
        private async Task GetLinkedPermitDetail(CancellationToken cancelToken)
        {
            List<LinkedWorkPlanningEPermitResponse> response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningEPermit(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (response != null && response.Any())
            {
                var counter = 0;
                // Each permit gets its own shared-size scope, PermitDetail1, PermitDetail2 and so
                // on, numbered in response order.
                LinkedPermits = new SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel>(NavigationContext, response.Select(x => new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext) { WorkPlanningSharedSizeScope = $"PermitDetail{++counter}" }));
            }
        }

        /// <summary>
        /// Needs both vessel and work planning IDs, and only the first JSA returned is shown.
        /// Nothing changes when no JSA link comes back.
        /// </summary>
        private async Task GetLinkedJsaDetail(CancellationToken cancelToken)
        {
            List<LinkedWorkPlanningJsaResponse> linkedJsaDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    linkedJsaDetail = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningJsa(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (linkedJsaDetail != null && linkedJsaDetail.Any())
            {
                LinkedJsaDetails = new LinkedWorkPlanningJsaResponseViewModel(linkedJsaDetail.FirstOrDefault(), NavigationContext)
                { VesselId = _vesselId };
                // With a JSA mapped on the work planning, status New or Finalized gives Success
                // and any other status Error. With no work planning detail or no JSA mapped, the
                // result is Warning. Example: mapped and Finalized gives Success.
                JsaLinkStatusKPI = WorkPlanningDetail != null && WorkPlanningDetail.IsJsaMapped
                    ? LinkedJsaDetails.StatusId != EnumsHelper.GetKeyValue(JSAStatus.New) && LinkedJsaDetails.StatusId != EnumsHelper.GetKeyValue(JSAStatus.Finalized) ? KPI.Error : KPI.Success
                    : KPI.Warning;
            }
        }

        private void NavigateViewLinks()
        {
            // Opens the links view for the current work planning, passing IsPlannedWorkOrder as
            // IsWorkOrder and the work planning's SourceId.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningLinksNavigationView(NavigationContext, new PMSNavigationParameter
            {
                VesselId = _vesselId,
                WorkPlanningId = _workPlanningId,
                IsWorkOrder = IsPlannedWorkOrder,
                SourceId = WorkPlanningDetail.SourceId
            });
        }

        /// <summary>
        /// Opens the control-of-work dialog in view mode only when the work planning has a job
        /// number. Work order, schedule task, job and component IDs are added when a work order is
        /// loaded.
        /// </summary>
        private void ViewWorkPlanningJobDetails()
        {
            if (WorkPlanningDetail != null && !string.IsNullOrWhiteSpace(WorkPlanningDetail.JobNumber))
            {
                var parameters = new PMSNavigationParameter
                {
                    VesselId = WorkPlanningDetail.VesselId,
                    ParentId = ID,
                    IsInViewMode = true,
                    WorkPlanningId = WorkPlanningDetail.PpwId,
                    SourceTypeId = WorkPlanningDetail.SourceTypeId,
                    StatusId = WorkPlanningDetail.StatusId
                };

                if (WorkOrderDetail != null)
                {
                    parameters.SourceId = WorkOrderDetail.PwoId;
                    parameters.ScheduleTaskId = WorkOrderDetail.PstId;
                    parameters.JobId = WorkOrderDetail.PjbId;
                    parameters.JobName = WorkOrderDetail.JobName;
                    parameters.ComponentId = WorkOrderDetail.PtrId;
                }
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// The selection decides whether unlinking is allowed, so the command states are
        /// re-evaluated.
        /// </summary>
        private void OnLinkedRequisitionSelectedItemChanged(LinkedOrderRequisitionDetailViewModel model)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Round work orders have no vessel job description. For other orders a blank job ID skips
        /// the call, and a cancelled call leaves the previous text.
        /// </summary>
        private async Task GetVesselJobDescription(CancellationToken cancelToken)
        {
            if (_isRoundWorkOrder)
            {
                return;
            }

            try
            {
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    VesselJobDescription = await VMService.DataService.VesselServiceCoreAPI.GetVesselJobDescription(_jobId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Converts the office description to HTML on WorkOrderDetail itself before opening the
        /// editor, so the work order object keeps the converted text.
        /// </summary>
        private void UpdateOfficeDescription()
        {
            if (!string.IsNullOrWhiteSpace(WorkOrderDetail.JobDescription))
            {
                WorkOrderDetail.JobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(WorkOrderDetail.JobDescription);
            }
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(NavigationContext, ID, _jobId, WorkOrderDetail.JobDescription);
        }

        /// <summary>
        /// Opens the same editor for the vessel text with isVesselJobDescription set. Both editors
        /// receive ID, the token on which GetUpdatedVesselJobDescription listens.
        /// </summary>
        private void UpdateVesselDescription()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(NavigationContext, ID, _jobId, VesselJobDescription, isVesselJobDescription: true);
        }

        /// <summary>
        /// Builds guideline text, a line break, then the job description. A description already
        /// starting with "&lt;!DOCTYPE html" is appended unchanged; any other non-blank one is
        /// converted first. Example: guideline "Check oil" with a blank description gives "Check
        /// oil&lt;br/&gt;".
        /// </summary>
        private string GetOfficeJobDescription()
        {
            var jobDescription = WorkOrderDetail.JobGuidelineText + "<br/>";

            if (!string.IsNullOrWhiteSpace(WorkOrderDetail.JobDescription) && !WorkOrderDetail.JobDescription.StartsWith("<!DOCTYPE html"))
            {
                jobDescription += SharedFunctions.GetJobDescriptionInHtmlFormat(WorkOrderDetail.JobDescription);
            }
            else
            {
                jobDescription += WorkOrderDetail.JobDescription;
            }

            return jobDescription;
        }

        /// <summary>
        /// Handles the string message. The fetch starts without being awaited and with a default
        /// token, so this view model's cancellation token does not cancel it.
        /// </summary>
        private void GetUpdatedVesselJobDescription(string obj)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
#pragma warning disable CS4014
            GetVesselJobDescription(default(CancellationToken));
#pragma warning restore CS4014
            RemoveIsBusy();
        }

        /// <summary>
        /// Save and Cancel share this rule: the view model is dirty, or any spare row is edited or
        /// new.
        /// </summary>
        private bool CanSave() => IsDirty || (PartList != null && PartList.Any(x => x.IsDirty || x.IsNewRecord));

        private bool CanCancel() => IsDirty || (PartList != null && PartList.Any(x => x.IsDirty || x.IsNewRecord));

        /// <summary>
        /// Discards edits by reloading everything; Refresh rebuilds PartList and clears the dirty
        /// flag.
        /// </summary>
        private void Cancel()
        {
#pragma warning disable CS4014
            Refresh();
#pragma warning restore CS4014
        }

        /// <summary>
        /// Checks every spare row before saving. A blank quantity and a non-positive quantity each
        /// set the message, and when both occur the second replaces the first. A reorder row with a
        /// blank or non-positive order quantity appends its message on a new line. Otherwise, a
        /// reorder row without remarks replaces the whole message. Example: a row with quantity 0,
        /// marked for reorder with order quantity 0, gives the greater-than-zero message plus the
        /// order-quantity message.
        /// </summary>
        private void SaveNonCBMSummary()
        {
            var canSave = true;
            var alertMessage = string.Empty;
            if (PartList != null)
            {
                if (PartList.Any(x => !x.QuantityRequired.HasValue))
                {
                    canSave = false;
                    alertMessage = "Quantity required cannot be blank.";
                }
                if (PartList.Any(x => x.QuantityRequired.HasValue && x.QuantityRequired <= 0))
                {
                    canSave = false;
                    alertMessage = "Quantity Required should be greater than zero.";
                }
                if (PartList.Any(x => x.IsMarkedForReorder && (!x.ReorderQuantity.HasValue || x.ReorderQuantity <= 0)))
                {
                    if (!string.IsNullOrWhiteSpace(alertMessage))
                    {
                        alertMessage += "\n";
                    }
                    canSave = false;
                    alertMessage += "Order quantity cannot be blank and should be greater than zero.";
                }
                else if (PartList.Any(x => x.IsMarkedForReorder && string.IsNullOrWhiteSpace(x.Remarks)))
                {
                    canSave = false;
                    alertMessage = "Remark cannot be blank";
                }
            }

            // Save runs without being awaited; a failed check shows one error alert instead.
            if (canSave)
            {
#pragma warning disable CS4014
                Save();
#pragma warning restore CS4014
            }
            else
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, alertMessage);
            }
        }

        /// <summary>
        /// Collects only pending link changes: entries without an association ID that are not
        /// flagged deleted, meaning new links, and entries with one that are flagged deleted,
        /// meaning removals. Example: a saved kept entry, a new entry and a saved deleted entry
        /// yield two details. Returns null when nothing is pending.
        /// </summary>
        private VesselModuleAssociationRequest GetVesselModuleAssociationRequest()
        {
            if (LinkedRequisition != null && LinkedRequisition.Any())
            {
                // && binds tighter than ||, so each entry is either new-and-kept or
                // saved-and-deleted.
                var orders = LinkedRequisition.Where(x => string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted || !string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted);
                if (orders != null && orders.Any())
                {
                    var request = new VesselModuleAssociationRequest
                    {
                        ModuleAssociations = new List<VesModuleAssociationDetail>()
                    };

                    foreach (var order in orders)
                    {
                        // Service requisitions are stored with the work order as source and the
                        // purchase as related record. Every other order type uses the reverse,
                        // matching the two load queries.
                        var isPurchaseableSerialReq = order.OrderType == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.ServiceReq;

                        request.ModuleAssociations.Add(new VesModuleAssociationDetail()
                        {
                            VmaId = order.VmaId,
                            CoyId = order.CoyId,
                            VesId = _vesselId,
                            OrderNo = order.OrderNumber,
                            RelatedId = isPurchaseableSerialReq ? order.OrderId : _workOrderId,
                            SourceId = isPurchaseableSerialReq ? _workOrderId : order.OrderId,
                            SourceName = isPurchaseableSerialReq ? EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrder) : EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Purchase),
                            RelatedTo = isPurchaseableSerialReq ? EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Purchase) : EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrder),
                            AssociationTypeId = isPurchaseableSerialReq ? EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationType.ServiceRequisitionMapping) : EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationType.MarineToWorkOrderMapping),
                            IsDeleted = order.IsDeleted
                        });
                    }

                    return request;
                }
            }

            return null;
        }

        /// <summary>
        /// Writes link changes only when some are pending, then spare parts, then reloads. Refresh
        /// recreates LinkedRequisition and PartList, so it has to come last or the edits would be
        /// lost before saving.
        /// </summary>
        private async Task Save()
        {
            // Same pending-change test as GetVesselModuleAssociationRequest.
            if ((LinkedRequisition != null && LinkedRequisition.Any(x => string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted || !string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted)))
                await SaveLinkRequisitionAsync(GetVesselModuleAssociationRequest(), GetCurrentCancellationToken());

            await SaveSpareParts();

            await Refresh();
        }

        /// <summary>
        /// A true result notifies listeners on RefreshPurchaseBasketCountToken; a false result
        /// sends nothing.
        /// </summary>
        private async Task SaveSpareParts()
        {
            bool result = await PartList.SaveRequiredSparesDetail();
            if (result)
            {
                Messenger.Default.Send(true, "RefreshPurchaseBasketCountToken");
            }
        }

        /// <summary>
        /// Commands cache their enabled state, so every change to spares or to the requisition
        /// selection is pushed through here. Commands never accessed are still null and are
        /// skipped.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }

            _linkRequisitionCommand?.RaiseCanExecuteChanged();
            _unlinkRequisitionCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Round orders only. A blank job or vessel ID, or a cancelled call, leaves _parameters
        /// from the previous refresh, and those are turned into columns again.
        /// </summary>
        private async Task GetJobParameters(CancellationToken token)
        {
            if (!IsRoundWorkOrder)
            {
                return;
            }

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    GetRoundJobParameterRequest request = new GetRoundJobParameterRequest()
                    {
                        VesselId = _vesselId,
                        JobId = _jobId
                    };
                    _parameters = await VMService.DataService.VesselServiceCoreAPI.GetRoundJobParameter(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_parameters != null && _parameters.Any())
            {
                SetColumnList(_parameters);
            }
        }

        /// <summary>
        /// Builds one read-only grid column per parameter in the returned order, 200 to 250 wide,
        /// under one shared PARAMETER DETAILS header group. An empty or null list changes nothing.
        /// </summary>
        private void SetColumnList(List<RoundsJobParameter> parameters)
        {
            if (parameters != null && parameters.Any())
            {
                SpecialisedObservableCollection<ParameterGenericColumn> columnList = new SpecialisedObservableCollection<ParameterGenericColumn>(NavigationContext);
                parameters.ForEach(parameter =>
                {
                    ParameterGenericColumn column = new ParameterGenericColumn(NavigationContext)
                    {
                        Identifier = parameter.RwhId,
                        RjpId = parameter.RjpId,
                        SequenceNumber = parameter.SequenceNumber,
                        Header = parameter.ParameterName,
                        DataTypeId = parameter.MlaIdDataType,
                        IsReadOnly = true,
                        HeaderGroupName = "ParameterDetails",
                        HeaderGroupText = "PARAMETER DETAILS",
                        HeaderGroupTemplate = "ParametersGroupHeaderTemplate",
                        JobId = parameter.PjbId,
                        ComponentId = parameter.PtrId,
                        DataMemberBinding = parameter.ParameterValue,
                        MinWidth = 200,
                        MaxWidth = 250
                    };

                    // Parameters marked read-only also get the read-only cell style, on top of
                    // IsReadOnly set for every column.
                    if (parameter.IsReadOnly)
                    {
                        column.CellStyle = "GridViewCellReadOnlyStyle";
                    }

                    // Any typed parameter uses the generic cell template. Char aligns left and
                    // Numeric aligns right; other types keep the default alignment.
                    if (!string.IsNullOrWhiteSpace(parameter.MlaIdDataType))
                    {
                        column.ContentTemplate = "GenericParameterCellTemplate";

                        if (parameter.MlaIdDataType == EnumsHelper.GetKeyValue(RoundJobParameterType.Char))
                        {
                            column.TextAlignment = TextAlignment.Left;
                        }
                        else if (parameter.MlaIdDataType == EnumsHelper.GetKeyValue(RoundJobParameterType.Numeric))
                        {
                            column.TextAlignment = TextAlignment.Right;
                        }
                    }

                    columnList.Add(column);
                });

                // The old column list is disposed before being replaced.
                if (ColumnList != null)
                {
                    ColumnList.Cleanup();
                    ColumnList = null;
                }
                ColumnList = columnList;
                // Each schedule task receives its own List copy of the new columns.
                if (RoundsScheduleTask != null && RoundsScheduleTask.Any() && ColumnList != null)
                {
                    RoundsScheduleTask.ToList().ForEach(scheduleTask =>
                    {
                        scheduleTask.SetColumns(ColumnList.ToList());
                    });
                }
            }
        }

        /// <summary>
        /// Round orders only. RoundsScheduleTask is always replaced, with an empty collection when
        /// the call is skipped, cancelled or returns nothing.
        /// </summary>
        private async Task GetComponentDetailForRoundJob(CancellationToken cancelToken)
        {
            if (!IsRoundWorkOrder)
            {
                return;
            }

            List<RoundsScheduleTask> response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    RoundsScheduleTaskRequest request = new RoundsScheduleTaskRequest()
                    {
                        JobId = _jobId,
                        VesselId = _vesselId
                    };
                    response = await VMService.DataService.VesselServiceCoreAPI.GetComponentDetailForRoundJob(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (response != null && response.Any())
            {
                RoundsScheduleTask = new SpecialisedObservableCollection<RoundsScheduleTaskViewModel>(NavigationContext,
                    response.Select(x => new RoundsScheduleTaskViewModel(x, NavigationContext)));
            }
            else
            {
                RoundsScheduleTask = new SpecialisedObservableCollection<RoundsScheduleTaskViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Recounts the checked options and maps each identifier to its visibility flag. Example:
        /// Maker and Position checked give a count of 2, IsMakerVisible and IsPositionColumnVisible
        /// true, and IsModelVisible false.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();

                foreach (var item in AdditionalColumns.ToList())
                {
                    switch (item.Entity.Identifier)
                    {
                        case "Maker":
                            IsMakerVisible = item.IsSelected;
                            break;

                        case "Model":
                            IsModelVisible = item.IsSelected;
                            break;

                        case "Position":
                            IsPositionColumnVisible = item.IsSelected;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Passes the raw job description and guideline text with the job ID to the description
        /// viewer.
        /// </summary>
        private void ViewJobDescription()
        {
            var parameters = new PMSNavigationParameter
            {
                JobDescription = WorkOrderDetail.JobDescription,
                JobGuidelineText = WorkOrderDetail.JobGuidelineText,
                JobId = _jobId
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewJobDescription(NavigationContext, parameters);
        }

        /// <summary>
        /// Returns at once without a work order. Orders that can use risk assessment open the
        /// linked HSE assessment, with the work order as risk source and the job guideline as
        /// safety-precaution source. Other orders open the planned-maintenance HSE view with
        /// ParentId set to ID.
        /// </summary>
        private void ViewHseAssessment()
        {
            if (WorkOrderDetail == null)
            {
                return;
            }

            if (WorkOrderDetail.PmsWorkOrdersCanUseRiskAssessment)
            {
                var extraParams = new PMSNavigationParameter
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    SourceId = WorkOrderDetail.PwoId,
                    SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrder),
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.JobGuideline),
                    IsInViewMode = !string.IsNullOrWhiteSpace(WorkOrderDetail.WorkPlanningId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.WorkPlanningStatusId) && WorkOrderDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed) && WorkOrderDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkCompleted_NotApproved) && WorkOrderDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.New) && WorkOrderDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Rejected)
                };
                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, extraParams);
            }
            else
            {
                var extraParams = new PMSNavigationParameter
                {
                    ScheduleTaskId = WorkOrderDetail.PstId,
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    WorkOrderId = WorkOrderDetail.PwoId,
                    ParentId = ID,
                    IsInViewMode = !string.IsNullOrWhiteSpace(WorkOrderDetail.WorkPlanningId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.WorkPlanningStatusId) && WorkOrderDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed) && WorkOrderDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkCompleted_NotApproved) && WorkOrderDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.New) && WorkOrderDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Rejected)
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHSEAssessment(NavigationContext, extraParams);
            }
        }

        /// <summary>
        /// Each Toggle method sets its own section flag true and the other six false, raising a
        /// change for each, so exactly one of the seven sections is flagged afterwards.
        /// </summary>
        private void ToggleOfficeJobDescription()
        {
            _showRankAndHours = false;
            RaisePropertyChanged(() => ShowRankAndHours);

            _showOfficeJobDescription = true;
            RaisePropertyChanged(() => ShowOfficeJobDescription);

            _showRequiredSpares = false;
            RaisePropertyChanged(() => ShowRequiredSpares);

            _showVesselGuildelines = false;
            RaisePropertyChanged(() => ShowVesselGuildelines);

            _showLinkedOrders = false;
            RaisePropertyChanged(() => ShowLinkedOrders);

            _showGuidanceAttachments = false;
            RaisePropertyChanged(() => ShowGuidanceAttachments);

            _showWorkOrderHistoryAttachments = false;
            RaisePropertyChanged(() => ShowWorkOrderHistoryAttachments);
        }

        /// <summary>
        /// Leaves only the required spares section flagged.
        /// </summary>
        private void ToggleRequiredSpares()
        {
            _showRankAndHours = false;
            RaisePropertyChanged(() => ShowRankAndHours);

            _showOfficeJobDescription = false;
            RaisePropertyChanged(() => ShowOfficeJobDescription);

            _showRequiredSpares = true;
            RaisePropertyChanged(() => ShowRequiredSpares);

            _showVesselGuildelines = false;
            RaisePropertyChanged(() => ShowVesselGuildelines);

            _showLinkedOrders = false;
            RaisePropertyChanged(() => ShowLinkedOrders);

            _showGuidanceAttachments = false;
            RaisePropertyChanged(() => ShowGuidanceAttachments);

            _showWorkOrderHistoryAttachments = false;
            RaisePropertyChanged(() => ShowWorkOrderHistoryAttachments);
        }

        /// <summary>
        /// Leaves only the vessel guidelines section flagged.
        /// </summary>
        private void ToggleVesselGuidelines()
        {
            _showRankAndHours = false;
            RaisePropertyChanged(() => ShowRankAndHours);

            _showOfficeJobDescription = false;
            RaisePropertyChanged(() => ShowOfficeJobDescription);

            _showRequiredSpares = false;
            RaisePropertyChanged(() => ShowRequiredSpares);

            _showVesselGuildelines = true;
            RaisePropertyChanged(() => ShowVesselGuildelines);

            _showLinkedOrders = false;
            RaisePropertyChanged(() => ShowLinkedOrders);

            _showGuidanceAttachments = false;
            RaisePropertyChanged(() => ShowGuidanceAttachments);

            _showWorkOrderHistoryAttachments = false;
            RaisePropertyChanged(() => ShowWorkOrderHistoryAttachments);
        }

        /// <summary>
        /// Leaves only the work order history attachments section flagged.
        /// </summary>
        private void ToggleWorkOrderHistory()
        {
            _showRankAndHours = false;
            RaisePropertyChanged(() => ShowRankAndHours);

            _showOfficeJobDescription = false;
            RaisePropertyChanged(() => ShowOfficeJobDescription);

            _showRequiredSpares = false;
            RaisePropertyChanged(() => ShowRequiredSpares);

            _showVesselGuildelines = false;
            RaisePropertyChanged(() => ShowVesselGuildelines);

            _showLinkedOrders = false;
            RaisePropertyChanged(() => ShowLinkedOrders);

            _showGuidanceAttachments = false;
            RaisePropertyChanged(() => ShowGuidanceAttachments);

            _showWorkOrderHistoryAttachments = true;
            RaisePropertyChanged(() => ShowWorkOrderHistoryAttachments);
        }

        /// <summary>
        /// Leaves only the guidance attachments section flagged.
        /// </summary>
        private void ToggleGuidanceAttachments()
        {
            _showRankAndHours = false;
            RaisePropertyChanged(() => ShowRankAndHours);

            _showOfficeJobDescription = false;
            RaisePropertyChanged(() => ShowOfficeJobDescription);

            _showRequiredSpares = false;
            RaisePropertyChanged(() => ShowRequiredSpares);

            _showVesselGuildelines = false;
            RaisePropertyChanged(() => ShowVesselGuildelines);

            _showLinkedOrders = false;
            RaisePropertyChanged(() => ShowLinkedOrders);

            _showGuidanceAttachments = true;
            RaisePropertyChanged(() => ShowGuidanceAttachments);

            _showWorkOrderHistoryAttachments = false;
            RaisePropertyChanged(() => ShowWorkOrderHistoryAttachments);
        }

        /// <summary>
        /// Leaves only the rank and hours section flagged.
        /// </summary>
        private void ToggleRankAndHours()
        {
            _showRankAndHours = true;
            RaisePropertyChanged(() => ShowRankAndHours);

            _showOfficeJobDescription = false;
            RaisePropertyChanged(() => ShowOfficeJobDescription);

            _showRequiredSpares = false;
            RaisePropertyChanged(() => ShowRequiredSpares);

            _showVesselGuildelines = false;
            RaisePropertyChanged(() => ShowVesselGuildelines);

            _showLinkedOrders = false;
            RaisePropertyChanged(() => ShowLinkedOrders);

            _showGuidanceAttachments = false;
            RaisePropertyChanged(() => ShowGuidanceAttachments);

            _showWorkOrderHistoryAttachments = false;
            RaisePropertyChanged(() => ShowWorkOrderHistoryAttachments);
        }

        /// <summary>
        /// Sets its own flag first instead of in the usual field order; the final state is the same
        /// as with the other toggles.
        /// </summary>
        private void ToggleLinkedOrders()
        {
            _showLinkedOrders = true;
            RaisePropertyChanged(() => ShowLinkedOrders);

            _showRankAndHours = false;
            RaisePropertyChanged(() => ShowRankAndHours);

            _showOfficeJobDescription = false;
            RaisePropertyChanged(() => ShowOfficeJobDescription);

            _showRequiredSpares = false;
            RaisePropertyChanged(() => ShowRequiredSpares);

            _showVesselGuildelines = false;
            RaisePropertyChanged(() => ShowVesselGuildelines);

            _showGuidanceAttachments = false;
            RaisePropertyChanged(() => ShowGuidanceAttachments);

            _showWorkOrderHistoryAttachments = false;
            RaisePropertyChanged(() => ShowWorkOrderHistoryAttachments);
        }

        /// <summary>
        /// Retargets the reused header view model to the current vessel and reloads it. Unlike the
        /// other loaders it takes no cancellation token and does not catch cancellation, and
        /// VesselCurrency changes only when vessel detail comes back.
        /// </summary>
        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            if (_vesselHeaderDetails == null)
            {
                _vesselHeaderDetails = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            _vesselHeaderDetails.VesselId = _vesselId;
            AddIsBusy();
            try
            {
                await _vesselHeaderDetails.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_vesselHeaderDetails != null && _vesselHeaderDetails.VesselDetail != null)
            {
                VesselCurrency = _vesselHeaderDetails.VesselDetail.VesselCurrency;
            }
        }

        private bool CanLinkRequisition()
        {
            return !string.IsNullOrWhiteSpace(_workOrderId);
        }

        /// <summary>
        /// Opens the requisition picker. AddRequisitionsToLink handles order lists sent on ID plus
        /// "LinkRequisition".
        /// </summary>
        private void LinkRequisition()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }

        private bool CanUnlinkRequisition()
        {
            return !string.IsNullOrWhiteSpace(_workOrderId) && LinkedRequisition != null && LinkedRequisition.SelectedItem != null && !LinkedRequisition.SelectedItem.IsDeleted;
        }

        /// <summary>
        /// Flags the selection as deleted, then saves and reloads at once. A saved entry has an
        /// association ID, so it is sent as a removal together with any other pending link changes.
        /// </summary>
        private void UnlinkRequisition()
        {
            if (LinkedRequisition != null && LinkedRequisition.SelectedItem != null)
            {
                LinkedRequisition.SelectedItem.IsDeleted = true;
#pragma warning disable CS4014
                SaveAndRefreshLinkedRequisition(GetCurrentCancellationToken());
#pragma warning restore CS4014
            }
        }

        /// <summary>
        /// Passes the IDs of entries not flagged deleted, or null when there are none, plus a
        /// template association with the work order as source. Both IsFinalSave and IsSingleSelect
        /// are false.
        /// </summary>
        private Dictionary<string, object> GetRequisitionParameters()
        {
            VesModuleAssociationDetail vesModuleAssociation = new VesModuleAssociationDetail()
            {
                SourceId = _workOrderId,
                VesId = _vesselId
            };

            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", _vesselId },
                { "VesselName", WorkOrderDetail.VesselName },
                { "LinkedRequisition", LinkedRequisition == null || !LinkedRequisition.Any(x => !x.IsDeleted) ? null : LinkedRequisition.Where(x => !x.IsDeleted).Select(order => order.OrderId).ToList() },
                { "IsFinalSave", false },
                { "IsSingleSelect", false },
                { "VesModuleAssociation", vesModuleAssociation }
            };

            return parameters;
        }

        /// <summary>
        /// Adds only orders whose ID is not already in LinkedRequisition, entries flagged deleted
        /// included. Example: existing O1 with incoming O1 and O2 adds only O2. It then saves and
        /// reloads even when nothing new was added, and every added order needs a PurchaseOrderType
        /// value.
        /// </summary>
        private void AddRequisitionsToLink(List<VesselOrderSearchResponseViewModel> linkedOrders)
        {
            if (linkedOrders != null && linkedOrders.Any())
            {
                // Same test as the filter below; it only avoids calling AddRange with nothing.
                if (linkedOrders.Any(newItem => !LinkedRequisition.Any(oldItem => oldItem.OrderId.Equals(newItem.OrdId))))
                {
                    LinkedRequisition.AddRange(linkedOrders.Where(newItem => !LinkedRequisition.Any(oldItem => oldItem.OrderId.Equals(newItem.OrdId))).Select(x => new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail()
                    {
                        OrderId = x.OrdId,
                        OrderNumber = x.OrderNumber,
                        OrderDate = x.OrderDate,
                        RequestedDate = x.RequestedDate,
                        PurchaseOrderPriority = x.PurchaseOrderPriority,
                        Status = x.PurchaseOrderStatus,
                        OrderType = x.PurchaseOrderType.Value,
                        OrderTitle = x.PurchaseOrderTypeDescription,
                        CoyId = x.CoyId
                    }, NavigationContext) { VesselId = _vesselId }));
                }
#pragma warning disable CS4014
                SaveAndRefreshLinkedRequisition(GetCurrentCancellationToken());
#pragma warning restore CS4014
            }
        }

        /// <summary>
        /// Skips the service call for a null or empty request. The information alert is shown
        /// whenever any response object comes back.
        /// </summary>
        private async Task SaveLinkRequisitionAsync(VesselModuleAssociationRequest linkRequest, CancellationToken token)
        {
            UpdateResponse<bool> response = null;

            AddIsBusy();
            try
            {
                if (linkRequest != null && linkRequest.ModuleAssociations != null && linkRequest.ModuleAssociations.Any())
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, "Linked Orders mapped/unmapped successfully.");
            }
        }

        /// <summary>
        /// Requires job and vessel IDs; the schedule task ID is sent as it is, possibly blank. The
        /// list is replaced on every refresh, left empty when nothing comes back and otherwise
        /// filled by SetMappedCertificatesList.
        /// </summary>
        private async Task GetMappedCertificatesList(CancellationToken token)
        {
            if (MappedCertificatesList == null)
            {
                MappedCertificatesList = new SpecialisedObservableCollection<MappedCertificatesWithScheduleTaskResponseViewModel>(NavigationContext);
            }

            AddIsBusy();

            var request = new MappedCertificatesWithScheduleTaskRequest()
            {
                JobId = _jobId,
                VesselId = _vesselId,
                ScheduleTaskId = _scheduleTaskId
            };

            List<MappedCertificatesWithScheduleTaskResponse> result = null;

            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.JobId) && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    result = await VMService.DataService.SSMarinePMSJobAPI.GetMappedCertificatesWithScheduleTaskList(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                MappedCertificatesList = new SpecialisedObservableCollection<MappedCertificatesWithScheduleTaskResponseViewModel>(NavigationContext);
                SetMappedCertificatesList(result);
            }
            else
            {
                MappedCertificatesList = new SpecialisedObservableCollection<MappedCertificatesWithScheduleTaskResponseViewModel>();
            }
        }

        /// <summary>
        /// Loads history documents for the work order, passing IsVesselView. Each is wrapped as a
        /// document view model tied to its history record, PwhId, in the work-done category; with
        /// no work order ID or no documents the collection is empty.
        /// </summary>
        private async Task GetWorkOrderAttachments(CancellationToken cancelToken)
        {
            List<WorkOrderHistoryDocument> items = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    var request = new GetDocumentsByPwoIdRequest()
                    {
                        WorkOrderId = _workOrderId,
                        IsVesselView = IsVesselView,
                    };

                    items = await VMService.DataService.VesselServiceCoreAPI.GetDocumentsByPwoId(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (items != null && items.Any())
            {
                WorkOrderHistoryAttachments = new SpecialisedObservableCollection<ReportWorkOrderDocumentDetailViewModel>();
                foreach (var x in items)
                {
                    DocumentDetail doc = new DocumentDetail
                    {
                        DatId = x.DatId,
                        VesId = x.VesId,
                        DctId = x.DctId,
                        SsmId = x.SsmId,
                        SourceId = x.SourceId,
                        Title = x.Title,
                        Description = x.FileDescription,
                        Originator = x.Originator,
                        RequiredToSync = x.TransferToOffice,
                        EttId = x.EttId,
                    };
                    // A missing creation date falls back to the current local time.
                    doc.CreatedOn = x.CreatedDate.HasValue ? x.CreatedDate.GetValueOrDefault() : DateTime.Now;
                    doc.ThbId = x.ThbId;
                    doc.CategoryName = x.CategoryName;
                    doc.CloudFileName = x.CloudFileName;
                    doc.CanRequestDocument = x.CanRequestDocument;
                    doc.CloudDocumentStatus = x.CloudDocumentStatus;
                    doc.DocumentType = x.DocumentType;
                    doc.WebAddress = x.WebAddress;

                    ReportWorkOrderDocumentDetailViewModel docModel = new ReportWorkOrderDocumentDetailViewModel(doc, NavigationContext, new AttachmentParameters { SourceId = x.PwhId, DocumentSubModule = SubModule.ReportedWorkIsDone, Category = DocumentCategory.WorkCompleteds }, ID)
                    {
                        WorkDoneDate = x.WorkDoneDate
                    };
                    // The display file name is taken from the stored file path.
                    docModel.SetFileName(x.FilePath);
                    WorkOrderHistoryAttachments.Add(docModel);
                }
            }
            else
            {
                WorkOrderHistoryAttachments = new SpecialisedObservableCollection<ReportWorkOrderDocumentDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Groups rows by schedule task, then by certificate ID, giving one row per pair.
        /// Component, description, vessel and group come from the pair's first row, and the
        /// RequiredByDesc values are joined with ", ". Example: rows (T1, D1, A), (T1, D1, B) and
        /// (T2, D1, C) give two rows for D1, one with "A, B" and one with "C".
        /// </summary>
        private void SetMappedCertificatesList(List<MappedCertificatesWithScheduleTaskResponse> mappedCertificates)
        {
            var allScheduleTask = mappedCertificates.Select(y => y.ScheduleTaskId).Distinct();
            foreach (var item in allScheduleTask)
            {
                var filteredData = new List<MappedCertificatesWithScheduleTaskResponse>();
                filteredData = mappedCertificates.Where(x => x.ScheduleTaskId == item).Select(x => x).ToList();
                var allCertIds = filteredData.Select(y => y.DocId).Distinct();
                foreach (var cert in allCertIds)
                {
                    var certsData = new List<MappedCertificatesWithScheduleTaskResponse>();
                    certsData = mappedCertificates.Where(x => x.ScheduleTaskId == item && x.DocId == cert).Select(x => x).ToList();
                    if (certsData.Any())
                    {
                        MappedCertificatesWithScheduleTaskResponseViewModel mappedCertificateScheduleTask = new MappedCertificatesWithScheduleTaskResponseViewModel(new MappedCertificatesWithScheduleTaskResponse()
                        {
                            ComponentName = certsData.Select(x => x.ComponentName).FirstOrDefault(),
                            DocId = cert,
                            DocDesc = certsData.Select(x => x.DocDesc).FirstOrDefault(),
                            VesselId = certsData.Select(x => x.VesselId).FirstOrDefault(),
                            Group = certsData.Select(x => x.Group).FirstOrDefault()
                        }, NavigationContext
                        )
                        {
                            CertificatesRequiredByDesc = string.Join(", ", certsData.Select(x => x.RequiredByDesc).ToList())
                        };
                        // Rows are appended to the list, which the caller replaces before each
                        // call.
                        MappedCertificatesList.Add(mappedCertificateScheduleTask);
                    }
                }
            }
        }

        /// <summary>
        /// Unregisters the description message and disposes the child view models and collections
        /// it holds. It then drops every command reference, so a later property access would build
        /// a new command, and calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, ID, GetUpdatedVesselJobDescription);

            if (WorkOrderDetail != null)
            {
                WorkOrderDetail.Cleanup();
                WorkOrderDetail = null;
            }

            if (HeaderDetails != null)
            {
                HeaderDetails.Cleanup();
                HeaderDetails = null;
            }

            if (RankDetails != null)
            {
                RankDetails.Cleanup();
                RankDetails = null;
            }

            if (PartList != null)
            {
                PartList.Cleanup();
                PartList = null;
            }

            if (MappedCertificatesList != null)
            {
                MappedCertificatesList.Cleanup();
                MappedCertificatesList = null;
            }
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }

            if (_updateOfficeDescriptionCommand != null)
            {
                _updateOfficeDescriptionCommand = null;
            }

            if (_updateVesselDescriptionCommand != null)
            {
                _updateVesselDescriptionCommand = null;
            }

            if (_parameters != null)
            {
                _parameters.Clear();
                _parameters = null;
            }

            if (RoundsScheduleTask != null)
            {
                RoundsScheduleTask.Cleanup();
                RoundsScheduleTask = null;
            }

            if (ColumnList != null)
            {
                ColumnList.Cleanup();
                ColumnList = null;
            }

            if (AdditionalColumns != null)
            {
                AdditionalColumns.Cleanup();
                AdditionalColumns = null;
            }

            if (LinkedRequisition != null)
            {
                LinkedRequisition.Cleanup();
                LinkedRequisition = null;
            }

            if (WorkOrderHistoryAttachments != null)
            {
                WorkOrderHistoryAttachments = null;
            }

            if (GuidanceAttachments != null)
            {
                GuidanceAttachments.Cleanup();
                GuidanceAttachments = null;
            }

            if (_workPlanningDetail != null)
            {
                _workPlanningDetail.Cleanup();
                _workPlanningDetail = null;
            }

            if (_linkedJsaDetails != null)
            {
                _linkedJsaDetails.Cleanup();
                _linkedJsaDetails = null;
            }

            if (_linkedPermits != null)
            {
                _linkedPermits.Cleanup();
                _linkedPermits = null;
            }

            // Commands are only dropped, not disposed; RelayCommand holds no resources of its own
            // here.
            _viewWorkPlanningJobDetailsCommand = null;
            _navigateViewLinksCommand = null;
            _additionalColumnCheckUnchecked = null;
            _viewJobDescriptionCommand = null;
            _viewHseAssessmentCommand = null;
            _toggleOfficeJobDescriptionCommand = null;
            _toggleRequiredSparesCommand = null;
            _toggleVesselGuidelinesCommand = null;
            _toggleRankAndHoursCommand = null;
            _toggleGuidanceAttachmentsCommand = null;
            _toggleWorkOrderHistoryCommand = null;
            _toggleLinkedOrdersCommand = null;
            _linkRequisitionCommand = null;
            _unlinkRequisitionCommand = null;

            // Dropping the owner callback means a save still running afterwards notifies no one.
            if (_externalRefreshCall != null)
            {
                _externalRefreshCall = null;
            }

            CleanupLinkedRequisition();

            base.Cleanup();
        }
    }
}
