/*
 * Drives the summary step of the report-work-done wizard, which shows the work order gathered in
 * SharedData before it is saved. The constructor stores the vessel and the risk-assessment flag,
 * then starts an unawaited transfer-status fetch that runs only in vessel view. Each time the step
 * is selected, OnSelected starts GetSummaryData and picks the parameter list for the task kind.
 * GetSummaryData loads supporting ship work orders and, for condition-based monitoring tasks,
 * triggered jobs and the due-date limit in parallel under one cancellation token, then derives
 * HasHseRisks, HasSupportingSWO and HasRAMapped. GoNext copies the dated triggered jobs and the
 * supporting work-order ids onto SharedData.Entity. Two groups of toggle methods keep one tab and
 * one detail panel selected at a time, and Cleanup releases the loaded collections and the lazily
 * built commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Models.Common;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// The view-model for the <see cref="ReportWorkOrderView"/>'s third step, which displays a summary of the information that will be saved as a result of the wizard.
    /// </summary>
    public class ReviewWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        #region Fields

        /// <summary>
        /// Set by GetVesselAttachmentProfile to the transfer-to-office status. It is null outside
        /// vessel view, after cancellation, and while the fetch is still running.
        /// </summary>
        private int? _status;
        /// <summary>
        /// Spare parts is the detail panel shown by default.
        /// </summary>
        private bool _showSparePartsDetails = true;
        /// <summary>
        /// Fixed at construction. ViewHseAssessment reads it to choose between the linked HSE
        /// assessment screen and the planned-maintenance HSE view.
        /// </summary>
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        /// <summary>
        /// The triggered-jobs tab is the one selected when the step opens.
        /// </summary>
        private bool _isTriggeredJobSelected = true;
        /// <summary>
        /// Read directly, not through SelectedVessel, by NavigateComponentDetail,
        /// GetSupportingWorkOrders and GetVesselSpecificAttributes. Its Identifier is the vessel id
        /// sent with each request.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// In this class the hierarchy, component detail and vessel header are assigned only by the
        /// design-time constructor or by callers through the public setters, and they are released
        /// in Cleanup.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Replaced with a new collection on every GetJobsToTrigger run instead of being edited in
        /// place. It stays null until the first load of a condition-based monitoring task.
        /// </summary>
        private SpecialisedObservableCollection<JobsToTriggerViewModel> _jobsToTrigger;
        /// <summary>
        /// Filled by OnSelected from SharedData.CbmParamtersList when the task kind is vibration
        /// analysis.
        /// </summary>
        private SpecialisedObservableCollection<VibrationMeasurementPoints> _cbmParametersList;
        /// <summary>
        /// Filled by OnSelected from the same shared list when the task kind is SOP, FOP or FOT.
        /// </summary>
        private FuelOilSourceCollectionViewModel _parametersList;
        /// <summary>
        /// Backing fields for the read-only HasHseRisks and HasSupportingSWO. They are written only
        /// at the end of GetSummaryData, which raises their change notifications itself.
        /// </summary>
        private bool _hasHseRisks;
        private bool _hasSupportingSWO;
        /// <summary>
        /// Replaced on every GetSupportingWorkOrders run. GoNext reads its work-order ids, and
        /// HasSupportingSWO is derived from it.
        /// </summary>
        private SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel> _supportingSWO;
        /// <summary>
        /// Stays at DateTime's default until the vessel attribute has been loaded.
        /// </summary>
        private DateTime _maxAllowedTriggeredWorkOrderDueDate;
        /// <summary>
        /// Backing field for IsRASelected. ToggleRiskAssessment sets it, and it is independent of
        /// the five tab flags below.
        /// </summary>
        private bool _isRASelecetd;
        /// <summary>
        /// True when the shared risk assessment lists at least one work activity. It is computed in
        /// GetSummaryData.
        /// </summary>
        private bool _hasRAMapped;
        /// <summary>
        /// These flags, together with _isTriggeredJobSelected, form one group of five tabs. Each
        /// tab toggle method sets its own flag true and the other four false.
        /// </summary>
        private bool _isRemarksAndFindingsSelected;
        private bool _isRWDAttachmentsSelected;
        private bool _isHazardDetailsSelected;
        private bool _isSupportingShipsWorkOrderSelected;

        /// <summary>
        /// These flags, together with _showSparePartsDetails, form a group of eight detail panels.
        /// Each panel toggle method leaves exactly one of the eight true.
        /// </summary>
        private bool _showHseDetails;
        private bool _showSafetyPrecautions;
        private bool _showPermitsDetails;
        private bool _showJsaDetails;
        private bool _showAttachmentsDetails;
        private bool _showRemarskAndFindingsDetails;
        private bool _showEform;

        /// <summary>
        /// Receives the last value computed by the LinkedPermitsCount getter.
        /// </summary>
        private int _linkedPermitsCount;

        /// <summary>
        /// Backs NavigateComponentDetailCommand. It is created on first read and set back to null
        /// by Cleanup.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;

        #endregion 

        #region Properties
        /// <summary>
        /// The MVVM Light Set helper raises PropertyChanged only when the new value differs from
        /// the stored one.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// The collection is swapped as a whole, so views rebind through this property's change
        /// notification rather than through collection events.
        /// </summary>
        public SpecialisedObservableCollection<JobsToTriggerViewModel> JobsToTrigger
        {
            get { return _jobsToTrigger; }
            set { Set(() => JobsToTrigger, ref _jobsToTrigger, value); }
        }

        /// <summary>
        /// Holds a reference to the shared list, not a copy, so edits made through it are also seen
        /// through SharedData.
        /// </summary>
        public SpecialisedObservableCollection<VibrationMeasurementPoints> CbmParametersList
        {
            get { return _cbmParametersList; }
            set { Set(() => CbmParametersList, ref _cbmParametersList, value); }
        }

        public FuelOilSourceCollectionViewModel ParametersList
        {
            get { return _parametersList; }
            set { Set(() => ParametersList, ref _parametersList, value); }
        }

        /// <summary>
        /// True only when the shared data carries a non-blank report form id.
        /// </summary>
        public bool ReportFormAttached => this.SharedData != null && !string.IsNullOrWhiteSpace(this.SharedData.PjlId);

        /// <summary>
        /// These properties have no setter. GetSummaryData writes the fields and raises the
        /// notifications itself, so the values are false until the first summary load ends.
        /// </summary>
        public bool HasHseRisks => _hasHseRisks;
        public bool HasSupportingSWO => _hasSupportingSWO;

        public SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel> SupportingSWO
        {
            get { return _supportingSWO; }
            set { Set(() => SupportingSWO, ref _supportingSWO, value); }
        }

        /// <summary>
        /// Computed as today's date plus the vessel's configured number of days. It keeps its last
        /// value when a later load is cancelled or returns nothing.
        /// </summary>
        public DateTime MaxAllowedTriggeredWorkOrderDueDate => _maxAllowedTriggeredWorkOrderDueDate;

        /// <summary>
        /// ToggleRiskAssessment only ever sets this to true. Nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool IsRASelected
        {
            get
            {
                return _isRASelecetd;
            }
            set
            {
                Set(() => IsRASelected, ref _isRASelecetd, value);
            }
        }
        /// <summary>
        /// Read-only for the view. GetSummaryData recomputes it after each load and raises its
        /// change.
        /// </summary>
        public bool HasRAMapped { get { return _hasRAMapped; } }

        /// <summary>
        /// The triggered-jobs tab is one of five mutually exclusive tabs. The public setter changes
        /// only this flag, while the toggle methods update all five.
        /// </summary>
        public bool IsTriggeredJobSelected
        {
            get
            {
                return _isTriggeredJobSelected;
            }
            set
            {
                Set(() => IsTriggeredJobSelected, ref _isTriggeredJobSelected, value);
            }
        }

        public bool IsRemarksAndFindingsSelected
        {
            get
            {
                return _isRemarksAndFindingsSelected;
            }
            set
            {
                Set(() => IsRemarksAndFindingsSelected, ref _isRemarksAndFindingsSelected, value);
            }
        }

        public bool IsRWDAttachmentsSelected
        {
            get
            {
                return _isRWDAttachmentsSelected;
            }
            set
            {
                Set(() => IsRWDAttachmentsSelected, ref _isRWDAttachmentsSelected, value);
            }
        }

        public bool IsHazardDetailsSelected
        {
            get
            {
                return _isHazardDetailsSelected;
            }
            set
            {
                Set(() => IsHazardDetailsSelected, ref _isHazardDetailsSelected, value);
            }
        }

        public bool IsSupportingShipsWorkOrderSelected
        {
            get
            {
                return _isSupportingShipsWorkOrderSelected;
            }
            set
            {
                Set(() => IsSupportingShipsWorkOrderSelected, ref _isSupportingShipsWorkOrderSelected, value);
            }
        }
        /// <summary>
        /// Unlike the public setter, the panel toggle methods write the fields directly and raise
        /// all eight notifications, even for flags whose value does not change.
        /// </summary>
        public bool ShowSparePartsDetails
        {
            get
            {
                return _showSparePartsDetails;
            }
            set
            {
                Set(() => ShowSparePartsDetails, ref _showSparePartsDetails, value);
            }
        }

        public bool ShowHseDetails
        {
            get
            {
                return _showHseDetails;
            }
            set
            {
                Set(() => ShowHseDetails, ref _showHseDetails, value);
            }
        }

        /// <summary>
        /// Show Safety Precautions Details
        /// </summary>
        public bool ShowSafetyPrecautions
        {
            get
            {
                return _showSafetyPrecautions;
            }
            set
            {
                Set(() => ShowSafetyPrecautions, ref _showSafetyPrecautions, value);
            }
        }
        /// <summary>
        /// Show Permits Details
        /// </summary>
        public bool ShowPermitsDetails
        {
            get
            {
                return _showPermitsDetails;
            }
            set
            {
                Set(() => ShowPermitsDetails, ref _showPermitsDetails, value);
            }
        }
        /// <summary>
        /// Show JSA Details
        /// </summary>
        public bool ShowJsaDetails
        {
            get
            {
                return _showJsaDetails;
            }
            set
            {
                Set(() => ShowJsaDetails, ref _showJsaDetails, value);
            }
        }

        /// <summary>
        /// Show Attachments Details
        /// </summary>
        public bool ShowAttachmentsDetails
        {
            get
            {
                return _showAttachmentsDetails;
            }
            set
            {
                Set(() => ShowAttachmentsDetails, ref _showAttachmentsDetails, value);
            }
        }

        /// <summary>
        /// Show Remarks And Findings Details
        /// </summary>
        public bool ShowRemarksAndFindingsDetails
        {
            get
            {
                return _showRemarskAndFindingsDetails;
            }
            set
            {
                Set(() => ShowRemarksAndFindingsDetails, ref _showRemarskAndFindingsDetails, value);
            }
        }

        /// <summary>
        /// Show EForm
        /// </summary>
        public bool ShowEForm
        {
            get
            {
                return _showEform;
            }
            set
            {
                Set(() => ShowEForm, ref _showEform, value);
            }
        }

        /// <summary>
        /// Counts linked permits plus e-permits not marked deleted. For example, 2 linked permits
        /// and 3 e-permits with 1 deleted gives 4. The value is recomputed on every read and cached
        /// into the field.
        /// </summary>
        public int LinkedPermitsCount
        {
            get
            {
                // Starts at zero, so a null SharedData or null lists each count as zero rather
                // than failing.
                var eCount = 0;

                if (SharedData != null)
                {
                    // Linked permits are counted without a filter, while e-permits are filtered by
                    // their deleted flag below.
                    if (SharedData.LinkedPermits != null)
                        eCount += SharedData.LinkedPermits.Count;

                    if (SharedData.EPermitsList != null)
                        eCount += SharedData.EPermitsList.Count(x => x.IsDeleted == false);
                }

                // The assignment expression returns the value it stores, so the field and the
                // returned value always match. This class raises no change notification for this
                // property.
                return _linkedPermitsCount = eCount;
            }
        }

        private RelayCommand<RelatedJobsDetailResponseViewModel> _viewHseAssessmentCommand;
        /// <summary>
        /// The view passes in the related job whose assessment is to be shown. That job can be
        /// null.
        /// </summary>
        public RelayCommand<RelatedJobsDetailResponseViewModel> ViewHseAssessmentCommand
        {
            // Created on first read and reused afterwards. After Cleanup sets the field to null,
            // the next read builds a new command.
            get { return _viewHseAssessmentCommand ?? (_viewHseAssessmentCommand = new RelayCommand<RelatedJobsDetailResponseViewModel>(ViewHseAssessment)); }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }

        private RelayCommand _toggleSparesCommand;
        /// <summary>
        /// OnSelected raises CanExecuteChanged on this command, but only once it has been created.
        /// </summary>
        public RelayCommand ToggleSparesCommand
        {
            get { return _toggleSparesCommand ?? (_toggleSparesCommand = new RelayCommand(ToggleSpares)); }
        }

        private RelayCommand _toggleHseDetailsCommand;
        public RelayCommand ToggleHseDetailsCommand
        {
            get
            {
                return _toggleHseDetailsCommand ?? (_toggleHseDetailsCommand = new RelayCommand(ToggleHseDetails));
            }
        }

        private RelayCommand _toggleSafetyPrecautionsCommand;
        public RelayCommand ToggleSafetyPrecautionsCommand
        {
            get
            {
                return _toggleSafetyPrecautionsCommand ?? (_toggleSafetyPrecautionsCommand = new RelayCommand(ToggleSafetyPrecautions));
            }
        }

        private RelayCommand _togglPermitsCommand;
        /// <summary>
        /// Bound to TogglPermits, which makes the permits panel the only visible panel.
        /// </summary>
        public RelayCommand TogglPermitsCommand
        {
            get
            {
                return _togglPermitsCommand ?? (_togglPermitsCommand = new RelayCommand(TogglPermits));
            }
        }

        private RelayCommand _toggleJsaDetailsCommand;
        public RelayCommand ToggleJsaDetailsCommand
        {
            get
            {
                return _toggleJsaDetailsCommand ?? (_toggleJsaDetailsCommand = new RelayCommand(ToggleJsaDetails));
            }
        }

        private RelayCommand _showAttachmentsCommand;
        /// <summary>
        /// The show-attachments and show-remarks commands use the same one-panel-only switch as the
        /// toggle commands.
        /// </summary>
        public RelayCommand ShowAttachmentsCommand
        {
            get
            {
                return _showAttachmentsCommand ?? (_showAttachmentsCommand = new RelayCommand(ShowAttachments));
            }
        }

        private RelayCommand _showRemarksAndFindingsCommand;
        public RelayCommand ShowRemarksAndFindingsCommand
        {
            get
            {
                return _showRemarksAndFindingsCommand ?? (_showRemarksAndFindingsCommand = new RelayCommand(ShowRemarksAndFindings));
            }
        }

        private RelayCommand _toggleRiskAssessmentCommand;
        /// <summary>
        /// Bound to ToggleRiskAssessment, which sets IsRASelected without clearing the other tabs.
        /// </summary>
        public RelayCommand ToggleRiskAssessmentCommand
        {
            get { return _toggleRiskAssessmentCommand ?? (_toggleRiskAssessmentCommand = new RelayCommand(ToggleRiskAssessment)); }
        }

        private RelayCommand _triggeredJobsCommand;
        public RelayCommand TriggeredJobsCommand
        {
            // Maps to ToggleTriggredJobs, which selects the triggered-jobs tab and clears the
            // other four.
            get { return _triggeredJobsCommand ?? (_triggeredJobsCommand = new RelayCommand(ToggleTriggredJobs)); }
        }

        private RelayCommand _toggleRemarksAndFindingsCommand;
        public RelayCommand ToggleRemarksAndFindingsCommand
        {
            get { return _toggleRemarksAndFindingsCommand ?? (_toggleRemarksAndFindingsCommand = new RelayCommand(ToggleRemarksAndFindings)); }
        }

        private RelayCommand _toggleRWDAttachmentsCommand;
        public RelayCommand ToggleRWDAttachmentsCommand
        {
            get { return _toggleRWDAttachmentsCommand ?? (_toggleRWDAttachmentsCommand = new RelayCommand(ToggleRWDAttachments)); }
        }

        private RelayCommand _toggleHazardDetailsCommand;
        public RelayCommand ToggleHazardDetailsCommand
        {
            get { return _toggleHazardDetailsCommand ?? (_toggleHazardDetailsCommand = new RelayCommand(ToggleHazardDetails)); }
        }

        private RelayCommand _toggleSupportingShipsWorkOrderCommand;
        public RelayCommand ToggleSupportingShipsWorkOrderCommand
        {
            get { return _toggleSupportingShipsWorkOrderCommand ?? (_toggleSupportingShipsWorkOrderCommand = new RelayCommand(ToggleSupportingShipsWorkOrder)); }
        }

        private RelayCommand _toggleEFormCommand;
        /// <summary>
        /// Bound to ToggleEForm, which shows the e-form panel and hides the other seven.
        /// </summary>
        public RelayCommand ToggleEFormCommand
        {
            get
            {
                return _toggleEFormCommand ?? (_toggleEFormCommand = new RelayCommand(ToggleEForm));
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// The step is registered with the title "Summary" and the number passed as 6 to the base
        /// wizard step.
        /// </summary>
        public ReviewWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, ReportWorkOrderViewModel sharedData, UserMenuItem selectedVessel, bool pmsWorkOrdersCanUseRiskAssessment)
            : base(context, "Summary", raiseCommandChangesAction, sharedData, 6)
        {
            // The vessel must be stored before any summary load, because the requests read
            // _selectedVessel.Identifier.
            SelectedVessel = selectedVessel;
            // Captured once here. Changing it later has no effect unless another constructor call
            // stores a new value.
            _pmsWorkOrdersCanUseRiskAssessment = pmsWorkOrdersCanUseRiskAssessment;
            // Fire-and-forget. The task is not awaited, so the constructor returns before the
            // status is known.
            var initStepData = GetVesselAttachmentProfile();
        }

        /// <summary>
        /// Design-time constructor. Sample data is filled in only when running inside the designer.
        /// </summary>
        public ReviewWizardStepViewModel()
            : base(NavigationContext.DesignContext(), "Summary", null, null, 6)
        {
            // At runtime this parameterless constructor does nothing further. The base receives no
            // raise action and no shared data, so SharedData stays null.
            if (IsInDesignMode)
            {
                SelectedVessel = new UserMenuItem { DisplayText = "AURORA SPIRIT - 1001", Identifier = "GLAS000001", UserMenuItemType = UserMenuItemType.VesselDetails };
                // A separate design context is passed to every sample view-model built below.
                var context = NavigationContext.DesignContext();

                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "MAIN PROPULSION & MANVOURING SYSTEM" }, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Main Propulsion Engine (Slow Speed)" }, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Main Engine" }, context)
                };
                ComponentDetail = new ComponentSearchResponseViewModel(context)
                {
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };

                // Replaces the null shared data with a sample work order so that the designer can
                // render every summary section.
                SharedData = new ReportWorkOrderViewModel(context)
                {
                    WorkDoneDate = DateTime.Now,
                    JobName = "Check Length and Remarks",
                    ComponentName = "Main Engine",
                    DueDate = DateTime.Now,
                    DueInterval = 6,
                    DueDateIntervalType = "Months",
                    JobType = "Adjust",
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true,
                    IsCalenderBased = true,
                    Remark = "3/E\n03/0902017\nPermission received from Supervisor by phone today.",

                    SelectedAfterCondition = new Lookup() { Description = "Excellent", Identifier = "2" },
                    SelectedBeforeCondition = new Lookup() { Description = "Good", Identifier = "1" },
                    SelectedSymtom = new Lookup() { Description = "Vibration", Identifier = "1" },
                    SelectedReason = new Lookup() { Description = "Dry Dock", Identifier = "1" },
                    CommentForReason = "Dry dock.",
                    HSEAssessmentRequired = true
                };

                // Sample rank hours. The total below is derived from the entity's rank list.
                SharedData.RankHourDetails = new SpecialisedObservableCollection<WorkOrderRankViewModel>(context, new List<WorkOrderRankViewModel>(){
                        new WorkOrderRankViewModel(new WorkOrderRank() {
                            RankDescription = "1st Engineer",
                            ManHours = 10
                        }, context)
                    }
                );

                // Sums the ranks on the entity rather than RankHourDetails. This assumes the
                // wrapper collection writes its ranks through to the entity.
                SharedData.TotalManHours = SharedData.Entity.WorkOrderRanks.Sum(x => x.ManHours);

                // Two sample spare parts: one used with a quantity of 1 and one unused with a
                // quantity of 0.
                SharedData.SparePartsUsed = new SpecialisedObservableCollection<SearchPartResponseViewModel>(context, new List<SearchPartResponseViewModel>(){
                        new SearchPartResponseViewModel(new SearchPartResponse()
                        {
                            PartName = "Balancing Cylinder",
                            MakerReferenceNumber  = "42",
                            DrawingPosition  = "9900",
                            PendingOrderCount  = 2,
                            QuantityROB  = 4,
                            Location  = "Location1",
                            QuantityRequired = 1,
                            QuantityUsed = 1,
                            Condition = "New"
                        }, context),
                        new SearchPartResponseViewModel(new SearchPartResponse()
                        {
                            PartName = "Bell Bearing",
                            MakerReferenceNumber = "20",
                            DrawingPosition = "9901",
                            PendingOrderCount = 2,
                            QuantityROB =2,
                            Location = "Location2",
                            QuantityRequired = 0,
                            QuantityUsed =  0,
                            Condition = "Reconditioned"
                        }, context)
                    }
                );

                // The list must exist before the two sample related jobs are added to it.
                SharedData.RelatedJobs = new List<RelatedJobsDetailResponseViewModel>();

                var rj1 = new RelatedJobsDetailResponseViewModel(new RelatedJobsDetailResponse
                {
                    JobName = "Check of Fan",
                    Interval = 1260,
                    IntervalType = "hours",
                    DueDate = DateTime.Now.AddDays(3),
                    IsJobCompleted = true,
                    ReportFormRequired = true,
                    HSEAssessmentRequired = true,
                    JobGuidelineText = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***"
                }, context);

                // These completion flags are set on the view-model after it is built, not in the
                // response initializer.
                rj1.ReportFormCompleted = true;
                rj1.HseAssessmentAdded = true;

                var rj2 = new RelatedJobsDetailResponseViewModel(new RelatedJobsDetailResponse
                {
                    JobName = "Pipes, vales, Filters",
                    Interval = 3,
                    IntervalType = "Months",
                    DueDate = DateTime.Now.AddMonths(2),
                    IsJobCompleted = true,
                    ReportFormRequired = true,
                    JobGuidelineText = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***"
                }, context);

                rj2.ReportFormCompleted = true;

                SharedData.RelatedJobs.Add(rj1);
                SharedData.RelatedJobs.Add(rj2);

                // One sample HSE risk row, so the HSE section has content in the designer.
                SharedData.HseRisks = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(context, new List<ScheduleTaskHSERiskViewModel>(){
                        new ScheduleTaskHSERiskViewModel(new ScheduleTaskHSERisk
                        {
                            RiskDate = DateTime.Now,
                            VesselTaskRiskHazard = "Accidental start of main engine.",
                            ImpactId = "HSETYPE00001",
                            Impact = "Low",
                            LikelehoodId = "HSETYPE00001",
                            Likelihood = "Low",
                            VesselTaskRiskControlsRequired = "Main starting valve shut, turning gear enageged, Main LO pump stop and power supply of with lock out tag out.",
                            RnkId = "",
                            Rank = "2ND ENG"
                        }, context)
                    }
                );
            }
        }
        #endregion Constructor

        /// <summary>
        /// Called each time the step becomes current. It refreshes command state and
        /// ReportFormAttached, then starts the summary load again.
        /// </summary>
        protected override void OnSelected()
        {
            // A command that has never been read has not been created, and it is skipped here.
            if (_toggleSparesCommand != null)
            {
                _toggleSparesCommand.RaiseCanExecuteChanged();
            }

            // ReportFormAttached is computed on read and has no setter, so the view learns of a
            // changed PjlId only through this explicit notification.
            RaisePropertyChanged(() => this.ReportFormAttached);


            // Fire-and-forget. OnSelected returns before the data arrives, and the bound
            // properties update through change notification once the awaits finish. Exceptions
            // other than cancellation are not observed here.
            var init = GetSummaryData();
            // This branch runs while the loads started above are still pending, because
            // GetSummaryData returns at its first await.
            if (SharedData != null)
            {
                // The parameter list is cast to the collection type that matches the task kind. If
                // the runtime type differs, the "as" cast yields null and that section stays
                // empty.
                if (SharedData.JobTaskName == ConditionBasedMonitoringParameters.VibrationAnalysis)
                {
                    // Task kinds that match neither branch leave both parameter lists with
                    // whatever they held before.
                    CbmParametersList = SharedData.CbmParamtersList as SpecialisedObservableCollection<VibrationMeasurementPoints>;
                }
                else if (SharedData.JobTaskName == ConditionBasedMonitoringParameters.SOP 
                    || SharedData.JobTaskName == ConditionBasedMonitoringParameters.FOP
                    || SharedData.JobTaskName == ConditionBasedMonitoringParameters.FOT)
                {
                    ParametersList = SharedData.CbmParamtersList as FuelOilSourceCollectionViewModel;
                }
            }
        }

        /// <summary>
        /// Copies Considers Summary Data
        /// </summary>
        public override void GoNext()
        {
            // Without SharedData nothing is copied, and the wizard continues with the entity
            // unchanged.
            if (SharedData != null)
            {
                // Only jobs that have a trigger due date are kept. For example, three jobs of
                // which one has a date give a TriggeredJobs list of one. A null or empty
                // collection leaves the entity's existing list untouched.
                if (JobsToTrigger != null && JobsToTrigger.Any())
                    SharedData.Entity.TriggeredJobs = JobsToTrigger.Where(job => job.TriggerDueDate.HasValue).Select(x => x.Entity).ToList();

                // Every supporting work order's id is copied in list order. An empty result leaves
                // the entity's existing ids in place.
                if (SupportingSWO != null && SupportingSWO.Any())
                    SharedData.Entity.ShipsWorkOrderId = SupportingSWO.Select(x => x.WorkOrderId).ToList();
            }
        }

        /// <summary>
        /// Navigate To component detail
        /// </summary>
        private void NavigateComponentDetail()
        {
            // Needs both the component and the shared data, because the screen is opened by the
            // component's system area and the shared data's PtrId.
            if (ComponentDetail == null || SharedData == null) return;

            // This view-model's ID is passed as the origin. The component's system area and the
            // shared data's PtrId select what opens, and the remaining arguments are fixed.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(this.ID, ComponentDetail.SystemAreaId, SharedData.PtrId, null, _selectedVessel, null,
                                                                                            true, false, false, null, false);
        }

        /// <summary>
        /// Gets the VA for PortView Logging
        /// </summary>
        private async Task GetVesselAttachmentProfile()
        {
            // The token is replaced even when the vessel-view check below fails, so any call here
            // still cancels an earlier load that uses the same slot.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            // Clears the previous status first, so a cancelled or skipped call leaves it null
            // rather than stale.
            _status = null;

            // The transfer status is fetched only in vessel view; elsewhere _status stays null.
            if (this.IsVesselView == true)
            {
                // The busy counter is raised only when a request is actually made. The finally
                // block lowers it again on success, on cancellation and on any other exception,
                // which then leaves through the returned task.
                this.AddIsBusy();
                try
                {
                    //To check for the Transfer in progress
                    _status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { this.RemoveIsBusy(); }
            }
        }

        /// <summary>
        /// ViewHseAssessment
        /// </summary>
        /// <param name="relatedJob"></param>
        private void ViewHseAssessment(RelatedJobsDetailResponseViewModel relatedJob)
        {
            // All inputs start as null, so a null related job sends nulls to whichever screen
            // opens.
            SaveRiskAssessmentDetailRequest relatedJobRATemplate = null;
            List<ScheduleTaskHSERiskViewModel> relatedJobRiskData = null;
            MappedSafetyPrecautionRequest relatedJobMappedSp = null;
            string pwoId = null;
            // A null job still navigates, but with no source id and no risk data.
            if (relatedJob != null)
            {
                relatedJobRiskData = relatedJob.Risks;
                pwoId = relatedJob.PwoId;
                relatedJobRiskData = relatedJob.Risks;
                relatedJobRATemplate = relatedJob.RiskAssessment;
                relatedJobMappedSp = relatedJob.SafetyPrecautions;
            }

            // The flag captured at construction chooses the screen. For example, when it is true a
            // work order's assessment opens read-only in the linked HSE screen.
            if (_pmsWorkOrdersCanUseRiskAssessment)
            {
                // The linked screen opens in view mode with the work order as the source type for
                // both the assessment and the safety precautions. The precaution list is passed as
                // a new list, or as null when the job has none.
                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment
                (
                    this.NavigationContext,
                    new PMSNavigationParameter
                    {
                        VesselId = SelectedVessel?.Identifier,
                        SourceId = pwoId,
                        SourceTypeId = RiskAssessmentSource.WorkOrder.GetKeyValue(),
                        SafetyPrecautionSourceTypeId = SafetyPrecautionSource.WorkOrder.GetKeyValue(),
                        SharedObject = relatedJobRATemplate,
                        SharedSafetyPrecautionsObject = relatedJobMappedSp?.SafetyPrecautionList?.ToList(),
                        IsInViewMode = true,
                        SkipDefault = true,
                        HideHseHeader = true
                    }
                );
            }
            else
            {
                // The legacy view receives only the job's risk rows and the shared data's PtrId,
                // not the assessment template.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewHSEAssessment(this.NavigationContext, relatedJobRiskData, null, SharedData?.PtrId,
                                                                                                  SelectedVessel?.Identifier);
            }
        }

        /// <summary>
        /// Requests Summary Data
        /// </summary>
        private async Task GetSummaryData()
        {
            // The busy counter is raised before the token swap and lowered in the finally block,
            // so each call leaves the counter where it started.
            AddIsBusy();
            // Cancels any earlier summary load still in flight, so a re-selected step does not
            // apply stale results. GetVesselAttachmentProfile uses the same current token slot, so
            // whichever starts later cancels the other.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            try
            {
                // Only condition-based monitoring tasks need triggered jobs and the due-date
                // limit. Other tasks keep JobsToTrigger and MaxAllowedTriggeredWorkOrderDueDate at
                // their previous values.
                if (SharedData != null && SharedData.IsCbmTask)
                {
                    // The three loads run in parallel and share one token. Cancelling one cancels
                    // all of them, and each load swallows its own cancellation so WhenAll still
                    // completes.
                    await Task.WhenAll
                    (
                        GetSupportingWorkOrders(cancelToken),
                        GetJobsToTrigger(cancelToken),
                        GetVesselSpecificAttributes(cancelToken)
                    );
                }
                else
                {
                    // For tasks that are not condition-based monitoring, only the supporting work
                    // orders are reloaded.
                    await GetSupportingWorkOrders(cancelToken);
                }
            }
            finally
            {
                // If a load throws anything other than cancellation, the busy counter is still
                // lowered, but the exception skips the flag updates below.
                RemoveIsBusy();
            }

            // Runs only after every load has finished or been cancelled. It dereferences
            // SharedData without a check, so this step needs SharedData set before it is selected.
            _hasHseRisks = SharedData.HseRisks != null && SharedData.HseRisks.Any();
            RaisePropertyChanged(() => HasHseRisks);

            // After a completed load SupportingSWO is never null, so this flag is true exactly
            // when the fetch returned rows.
            _hasSupportingSWO = SupportingSWO != null && SupportingSWO.Any();
            RaisePropertyChanged(() => HasSupportingSWO);

            // All three levels must be present. For example, a risk assessment with an empty
            // WorkActivityList gives false.
            _hasRAMapped = SharedData.RiskAssessment != null && SharedData.RiskAssessment.WorkActivityList != null && SharedData.RiskAssessment.WorkActivityList.Any();
            RaisePropertyChanged(() => HasRAMapped);
        }

        /// <summary>
        /// Gets Jobs To Trigger for the Work Order as well as Vessel Jobs to trigger based on job history
        /// </summary>
        /// <param name="cancelToken">The cancel token that indicates whether this operation has been cancelled</param>
        /// <returns>An awaitable task</returns>
        private async Task GetJobsToTrigger(CancellationToken cancelToken)
        {
            // The value stays null when neither id pair is present or the request is cancelled,
            // and that leads to the empty collection below.
            List<JobsToTrigger> jobs = null;

            try
            {
                if (SharedData != null)
                {
                    // A work-history id together with a work-order id takes precedence. The
                    // schedule task and component pair is the fallback, and with neither pair
                    // nothing is fetched.
                    if (!string.IsNullOrWhiteSpace(SharedData.PwhId) && !string.IsNullOrWhiteSpace(SharedData.PwoId))
                    {
                        // The triggered work orders are fetched for the work-history id and
                        // work-order id pair.
                        jobs = await VMService.DataService.VesselPMSService.GetTriggeredWorkOrders(SharedData.PwhId, SharedData.PwoId, cancelToken);
                    }
                    else if (!string.IsNullOrWhiteSpace(SharedData.PstId) && !string.IsNullOrWhiteSpace(SharedData.TcmId))
                    {
                        // The schedule-task id and component id pair is sent as a request object
                        // to the schedule-task lookup.
                        var request = new GetScheduleTasksToTriggerRequest { PstId = SharedData.PstId, TcmId = SharedData.TcmId };
                        jobs = await VMService.DataService.VesselServiceCoreAPI.GetScheduleTasksToTrigger(request, cancelToken);
                    }
                }
            }
            catch (OperationCanceledException) { }

            // Always assigns a collection, possibly empty, so bindings and GoNext never see null
            // after a load. Cancellation falls through to here with jobs still null.
            if (jobs != null && jobs.Any())
                JobsToTrigger = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext, jobs.Select(x => new JobsToTriggerViewModel(x, NavigationContext)));
            else
                JobsToTrigger = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext);
            // Due dates are read-only when an existing report is being edited. This dereferences
            // SharedData even though the fetch above checks it for null.
            JobsToTrigger.ToList().ForEach(job => job.SetTriggerDueDateReadOnly(this.SharedData.IsInEditMode));
        }

        /// <summary>
        /// Get Supporting Work Orders
        /// </summary>
        /// <param name="cancelToken">Task Cancellation Token</param>
        private async Task GetSupportingWorkOrders(CancellationToken cancelToken)
        {
            // The value stays null when there is no reschedule request id or the fetch is
            // cancelled.
            List<UnplannedWorkOrderDetail> supportingSWO = null;

            try
            {
                // Supporting work orders exist only for rescheduled requests, so without a request
                // id the list is left empty.
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.ReschedulePorRequestId))
                {
                    // Assumes _selectedVessel is non-null whenever a reschedule request id exists.
                    var request = new GetSupportingShipsWODetailRequest { VesselId = _selectedVessel.Identifier, PorRequestId = SharedData.ReschedulePorRequestId };
                    // The details are requested for the vessel and the reschedule request id
                    // together.
                    supportingSWO = await VMService.DataService.VesselServiceCoreAPI.GetSupportingShipsWODetail(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // An empty collection replaces null, so HasSupportingSWO becomes false and GoNext
            // copies no ids.
            if (supportingSWO != null && supportingSWO.Any())
                SupportingSWO = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext, supportingSWO.Select(x => new UnplannedWorkOrderDetailViewModel(x, NavigationContext)));
            else
                SupportingSWO = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext);
        }

        /// <summary>
        /// Only runs for condition-based monitoring tasks. It loads the vessel's setting for how
        /// many days ahead a triggered job may be due, and turns that into a date.
        /// </summary>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            List<VesselAttributeSpecificValue> vesselSpecificAttributes = null;
            // Only one attribute key is requested, and the same key is used below to pick it out
            // of the reply.
            var vlkIds = new List<String>
                {
                    VesselSpecificAttributeType.MaxAllowedTriggeredWorkOrderDueDate.GetKeyValue()
                };

            try
            {
                // Without a vessel id no request is made, and the previous due-date limit is kept.
                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributeValues(new GetVesselSpecificAttributeValuesRequest { VesselId = _selectedVessel.Identifier, VlkIds = vlkIds }, token);
                }
            }
            catch (OperationCanceledException) { }

            // If the call is cancelled or returns no rows, the previous
            // MaxAllowedTriggeredWorkOrderDueDate is kept. That value is DateTime's default until
            // it has been set once.
            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                var triggerWorkOrderMaxAllowedDays = 0d;
                // If several rows carry the same key, the first one is used.
                var vesselAttributeTriggerWorkOrderMaxAllowedDays = vesselSpecificAttributes.FirstOrDefault(x => x.VlkId == VesselSpecificAttributeType.MaxAllowedTriggeredWorkOrderDueDate.GetKeyValue());

                // The vessel-specific value is used unless it is null, and in that case the global
                // value is used. An empty vessel value does not fall back; it fails to parse and
                // gives 0. Parsing uses the current culture, so "30.5" reads as 30.5 days where
                // the period is the decimal mark.
                if (vesselAttributeTriggerWorkOrderMaxAllowedDays != null)
                    double.TryParse(vesselAttributeTriggerWorkOrderMaxAllowedDays.VesselSpecificValue ?? vesselAttributeTriggerWorkOrderMaxAllowedDays.GlobalValue, out triggerWorkOrderMaxAllowedDays);

                // The cut-off is today's date at midnight plus the configured number of days. For
                // example, a setting of "30" read on 10 March gives 9 April at 00:00. If the value
                // is missing or does not parse, TryParse leaves zero, so the cut-off becomes
                // today.
                _maxAllowedTriggeredWorkOrderDueDate = DateTime.Now.Date.AddDays(triggerWorkOrderMaxAllowedDays);
                // The property has no setter, so the change is raised here after the field is
                // written.
                RaisePropertyChanged(() => this.MaxAllowedTriggeredWorkOrderDueDate);
            }
        }

        #region Show/Hide Data.

        /// <summary>
        /// Toggle the RiskAssessment 
        /// </summary>
        private void ToggleRiskAssessment()
        {
            // This is the only place in the class that changes IsRASelected, and it never clears
            // the five tab flags.
            IsRASelected = true;
        }

        /// <summary>
        /// Toggle the TriggeredJobs 
        /// </summary>
        private void ToggleTriggredJobs()
        {
            // After this call exactly one of the five tab flags is true. Set raises notifications
            // only for the flags whose value changes.
            IsTriggeredJobSelected = true;
            IsRemarksAndFindingsSelected = false;
            IsRWDAttachmentsSelected = false;
            IsHazardDetailsSelected = false;
            IsSupportingShipsWorkOrderSelected = false;

        }

        /// <summary>
        /// Toggle the RemarksAndFindings 
        /// </summary>
        private void ToggleRemarksAndFindings()
        {
            // The remarks-and-findings tab becomes the only selected tab.
            IsRemarksAndFindingsSelected = true;
            IsTriggeredJobSelected = false;
            IsRWDAttachmentsSelected = false;
            IsHazardDetailsSelected = false;
            IsSupportingShipsWorkOrderSelected = false;


        }

        /// <summary>
        /// Toggle the RWDAttachments 
        /// </summary>
        private void ToggleRWDAttachments()
        {
            // The attachments tab becomes the only selected tab.
            IsRWDAttachmentsSelected = true;
            IsRemarksAndFindingsSelected = false;
            IsTriggeredJobSelected = false;
            IsHazardDetailsSelected = false;
            IsSupportingShipsWorkOrderSelected = false;


        }

        /// <summary>
        /// Toggle the HazardDetails 
        /// </summary>
        private void ToggleHazardDetails()
        {
            // The hazard-details tab becomes the only selected tab.
            IsHazardDetailsSelected = true;
            IsRWDAttachmentsSelected = false;
            IsRemarksAndFindingsSelected = false;
            IsTriggeredJobSelected = false;
            IsSupportingShipsWorkOrderSelected = false;
        }

        /// <summary>
        /// Toggle the SupportingShipsWorkOrder 
        /// </summary>
        private void ToggleSupportingShipsWorkOrder()
        {
            // The supporting ship work-order tab becomes the only selected tab.
            IsSupportingShipsWorkOrderSelected = true;
            IsHazardDetailsSelected = false;
            IsRWDAttachmentsSelected = false;
            IsRemarksAndFindingsSelected = false;
            IsTriggeredJobSelected = false;
        }

        /// <summary>
        /// Toggle the EForm
        /// </summary>
        private void ToggleEForm()
        {
            // The e-form panel becomes the only visible panel. Each field is written directly and
            // then announced, so the view refreshes all eight panels.
            _showSparePartsDetails = false;
            RaisePropertyChanged(() => ShowSparePartsDetails);

            _showHseDetails = false;
            RaisePropertyChanged(() => ShowHseDetails);

            _showSafetyPrecautions = false;
            RaisePropertyChanged(() => ShowSafetyPrecautions);

            _showPermitsDetails = false;
            RaisePropertyChanged(() => ShowPermitsDetails);

            _showJsaDetails = false;
            RaisePropertyChanged(() => ShowJsaDetails);

            _showAttachmentsDetails = false;
            RaisePropertyChanged(() => ShowAttachmentsDetails);

            _showRemarskAndFindingsDetails = false;
            RaisePropertyChanged(() => ShowRemarksAndFindingsDetails);

            _showEform = true;
            RaisePropertyChanged(() => ShowEForm);
        }

        /// <summary>
        /// Toggle spares
        /// </summary>
        private void ToggleSpares()
        {
            // Returns the panels to their starting state, with spare parts shown and the other
            // seven hidden.
            _showSparePartsDetails = true;
            RaisePropertyChanged(() => ShowSparePartsDetails);

            _showHseDetails = false;
            RaisePropertyChanged(() => ShowHseDetails);

            _showSafetyPrecautions = false;
            RaisePropertyChanged(() => ShowSafetyPrecautions);

            _showPermitsDetails = false;
            RaisePropertyChanged(() => ShowPermitsDetails);

            _showJsaDetails = false;
            RaisePropertyChanged(() => ShowJsaDetails);

            _showAttachmentsDetails = false;
            RaisePropertyChanged(() => ShowAttachmentsDetails);

            _showRemarskAndFindingsDetails = false;
            RaisePropertyChanged(() => ShowRemarksAndFindingsDetails);

            _showEform = false;
            RaisePropertyChanged(() => ShowEForm);
        }

        /// <summary>
        /// Toggle Hse details
        /// </summary>
        private void ToggleHseDetails()
        {
            // The HSE panel becomes the only visible panel.
            _showSparePartsDetails = false;
            RaisePropertyChanged(() => ShowSparePartsDetails);

            _showHseDetails = true;
            RaisePropertyChanged(() => ShowHseDetails);

            _showSafetyPrecautions = false;
            RaisePropertyChanged(() => ShowSafetyPrecautions);

            _showPermitsDetails = false;
            RaisePropertyChanged(() => ShowPermitsDetails);

            _showJsaDetails = false;
            RaisePropertyChanged(() => ShowJsaDetails);

            _showAttachmentsDetails = false;
            RaisePropertyChanged(() => ShowAttachmentsDetails);

            _showRemarskAndFindingsDetails = false;
            RaisePropertyChanged(() => ShowRemarksAndFindingsDetails);

            _showEform = false;
            RaisePropertyChanged(() => ShowEForm);
        }

        /// <summary>
        /// Toggle safty precautions
        /// </summary>
        private void ToggleSafetyPrecautions()
        {
            // The safety-precautions panel becomes the only visible panel.
            _showSparePartsDetails = false;
            RaisePropertyChanged(() => ShowSparePartsDetails);

            _showHseDetails = false;
            RaisePropertyChanged(() => ShowHseDetails);

            _showSafetyPrecautions = true;
            RaisePropertyChanged(() => ShowSafetyPrecautions);

            _showPermitsDetails = false;
            RaisePropertyChanged(() => ShowPermitsDetails);

            _showJsaDetails = false;
            RaisePropertyChanged(() => ShowJsaDetails);

            _showAttachmentsDetails = false;
            RaisePropertyChanged(() => ShowAttachmentsDetails);

            _showRemarskAndFindingsDetails = false;
            RaisePropertyChanged(() => ShowRemarksAndFindingsDetails);

            _showEform = false;
            RaisePropertyChanged(() => ShowEForm);
        }

        /// <summary>
        /// Toggle permits
        /// </summary>
        private void TogglPermits()
        {
            // The permits panel becomes the only visible panel.
            _showSparePartsDetails = false;
            RaisePropertyChanged(() => ShowSparePartsDetails);

            _showHseDetails = false;
            RaisePropertyChanged(() => ShowHseDetails);

            _showSafetyPrecautions = false;
            RaisePropertyChanged(() => ShowSafetyPrecautions);

            _showPermitsDetails = true;
            RaisePropertyChanged(() => ShowPermitsDetails);

            _showJsaDetails = false;
            RaisePropertyChanged(() => ShowJsaDetails);

            _showAttachmentsDetails = false;
            RaisePropertyChanged(() => ShowAttachmentsDetails);

            _showRemarskAndFindingsDetails = false;
            RaisePropertyChanged(() => ShowRemarksAndFindingsDetails);

            _showEform = false;
            RaisePropertyChanged(() => ShowEForm);
        }

        /// <summary>
        /// Toggle JsaDetails
        /// </summary>
        private void ToggleJsaDetails()
        {
            // The JSA panel becomes the only visible panel.
            _showSparePartsDetails = false;
            RaisePropertyChanged(() => ShowSparePartsDetails);

            _showHseDetails = false;
            RaisePropertyChanged(() => ShowHseDetails);

            _showSafetyPrecautions = false;
            RaisePropertyChanged(() => ShowSafetyPrecautions);

            _showPermitsDetails = false;
            RaisePropertyChanged(() => ShowPermitsDetails);

            _showJsaDetails = true;
            RaisePropertyChanged(() => ShowJsaDetails);

            _showAttachmentsDetails = false;
            RaisePropertyChanged(() => ShowAttachmentsDetails);

            _showRemarskAndFindingsDetails = false;
            RaisePropertyChanged(() => ShowRemarksAndFindingsDetails);

            _showEform = false;
            RaisePropertyChanged(() => ShowEForm);
        }

        /// <summary>
        /// Show Remarks and findings details
        /// </summary>
        private void ShowRemarksAndFindings()
        {
            // The remarks-and-findings panel becomes the only visible panel.
            _showSparePartsDetails = false;
            RaisePropertyChanged(() => ShowSparePartsDetails);

            _showHseDetails = false;
            RaisePropertyChanged(() => ShowHseDetails);

            _showSafetyPrecautions = false;
            RaisePropertyChanged(() => ShowSafetyPrecautions);

            _showPermitsDetails = false;
            RaisePropertyChanged(() => ShowPermitsDetails);

            _showJsaDetails = false;
            RaisePropertyChanged(() => ShowJsaDetails);

            _showAttachmentsDetails = false;
            RaisePropertyChanged(() => ShowAttachmentsDetails);

            _showRemarskAndFindingsDetails = true;
            RaisePropertyChanged(() => ShowRemarksAndFindingsDetails);


            _showEform = false;
            RaisePropertyChanged(() => ShowEForm);
        }

        /// <summary>
        /// Show Attachments
        /// </summary>
        private void ShowAttachments()
        {
            // The attachments panel becomes the only visible panel.
            _showSparePartsDetails = false;
            RaisePropertyChanged(() => ShowSparePartsDetails);

            _showHseDetails = false;
            RaisePropertyChanged(() => ShowHseDetails);

            _showSafetyPrecautions = false;
            RaisePropertyChanged(() => ShowSafetyPrecautions);

            _showPermitsDetails = false;
            RaisePropertyChanged(() => ShowPermitsDetails);

            _showJsaDetails = false;
            RaisePropertyChanged(() => ShowJsaDetails);

            _showAttachmentsDetails = true;
            RaisePropertyChanged(() => ShowAttachmentsDetails);

            _showRemarskAndFindingsDetails = false;
            RaisePropertyChanged(() => ShowRemarksAndFindingsDetails);

            _showEform = false;
            RaisePropertyChanged(() => ShowEForm);

        }
        #endregion

        #region Clean Up

        /// <summary>
        /// This method should be called when an instance of this class if being discarded.
        /// All event handlers should be unsubscribed from and all collections cleared and set to null here.
        /// </summary>
        public override void Cleanup()
        {
            // Each member is released through its public property, so bound views receive a change
            // to null.
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (ComponentHierarchy != null)
            {
                // The hierarchy is a plain list, so it is cleared rather than cleaned up. The
                // items themselves are not cleaned up.
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }

            if (ComponentDetail != null)
            {
                // Child view-models are cleaned up before their references are dropped.
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (JobsToTrigger != null)
            {
                // The loaded collections are cleaned up the same way. A load still running after
                // this point assigns a new collection.
                JobsToTrigger.Cleanup();
                JobsToTrigger = null;
            }

            if (CbmParametersList != null)
            {
                CbmParametersList.Cleanup();
                CbmParametersList = null;
            }

            if (ParametersList != null)
            {
                ParametersList.Cleanup();
                ParametersList = null;
            }

            if (SupportingSWO != null)
            {
                SupportingSWO.Cleanup();
                SupportingSWO = null;
            }

            // Dropping the command references means a read after Cleanup builds a new command
            // through its lazy getter.
            if (_viewHseAssessmentCommand != null)
            {
                _viewHseAssessmentCommand = null;
            }

            if (_toggleSparesCommand != null)
            {
                _toggleSparesCommand = null;
            }

            if (_toggleRiskAssessmentCommand != null)
            {
                _toggleRiskAssessmentCommand = null;
            }

            if (_triggeredJobsCommand != null)
            {
                _triggeredJobsCommand = null;
            }

            if (_toggleRemarksAndFindingsCommand != null)
            {
                _toggleRemarksAndFindingsCommand = null;
            }

            if (_toggleRWDAttachmentsCommand != null)
            {
                _toggleRWDAttachmentsCommand = null;
            }

            if (_toggleHazardDetailsCommand != null)
            {
                _toggleHazardDetailsCommand = null;
            }

            if (_toggleSupportingShipsWorkOrderCommand != null)
            {
                _toggleSupportingShipsWorkOrderCommand = null;
            }

            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand = null;
            }

            // Cleared without checks, since assigning null to a null field has no effect.
            _toggleHseDetailsCommand = null;
            _toggleJsaDetailsCommand = null;
            _toggleSafetyPrecautionsCommand = null;
            _toggleRemarksAndFindingsCommand = null;
            _togglPermitsCommand = null;
            _showAttachmentsCommand = null;

            if (_toggleEFormCommand != null)
            {
                _toggleEFormCommand = null;
            }

            // The base class is cleaned up last, after this class has released its own members.
            base.Cleanup();
        }

        #endregion
    }
}
