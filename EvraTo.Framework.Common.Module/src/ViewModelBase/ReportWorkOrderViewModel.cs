/*
 * Presents one maintenance work-done report as a bindable view model over a ReportWorkOrder
 * entity, where many properties pass straight through to the entity, mark it dirty on real changes
 * and raise change notices. Construction with an entity runs OnInitialised, which derives display
 * flags for counters, interval ranges, planned or unplanned work, risk colour and spare messages,
 * then prepares the document collections, validations and JSA callout. Vessel configuration loads
 * in the background and, when it enables e-permits, the linked permit list loads after it; linked
 * requisitions can load the same way, and LinksCount is raised again after each load so the summed
 * link count refreshes. ExecuteSave sends the entity to the vessel service and copies the returned
 * history ids back, and Cleanup releases child collections, handlers and commands before the base
 * cleanup. The parameterless constructor skips OnInitialised, so none of that set-up exists on
 * such an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Forms;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using LinkedModuleDetailRequest = EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportWorkOrderViewModel : BaseEntityWrapper<ReportWorkOrder>
    {
        int _linkedHazoccCount;
        /// <summary>
        /// Callback the owning screen can set. AttachmentCollectionChanged calls it when the report
        /// attachments or the thermographic image collection reports a change, because
        /// OnInitialised subscribes both collections to that one handler.
        /// </summary>
        public Action OnAttachmentCollectionChanged;
        /// <summary>
        /// Callback invoked through RaiseWorkDoneDateChanged when it is set. Cleanup clears it, so
        /// this view model stops holding the owner's delegate.
        /// </summary>
        public Action WorkDoneDateChanged;
        /// <summary>
        /// When true at the end of OnInitialised, linked requisitions are fetched in the
        /// background; when false, that load is not started there.
        /// </summary>
        bool _isGetLinkedRequisition;
        bool _isViewTrendButtonVisible;
        bool _isInEditMode;
        private FormAssignmentResponse _reportFormAssignment;
        private Lookup _selectedBeforeCondition;
        private Lookup _selectedAfterCondition;
        private Lookup _selectedSymptom;
        private Lookup _selectedReason;
        private float? _totalManHours;
        private bool _showOtherSymptom;
        private string _otherSymptoms;
        /// <summary>
        /// Backing value for PreviousDate. ValidateCounterReading uses it with WorkDoneDate to cap
        /// how far the counter may rise per elapsed day.
        /// </summary>
        private DateTime? _previousDate;
        private DateTime? _mostRecentDate;
        /// <summary>
        /// Backing values for PreviousReading and MostRecentReading, the lower and upper limits
        /// that ValidateCounterReading checks a new counter reading against.
        /// </summary>
        private int? _previousReading;
        private int? _mostRecentReading;
        /// <summary>
        /// Backing flags for the three counter panels. OnInitialised fills them either from saved
        /// readings or through DisplayCounterReadings.
        /// </summary>
        private bool _showCounterRunningHours;
        private bool _showCounterRevolutions;
        private bool _showCounterEvents;
        private DateTime? _previousRevolutionReadingDate;
        private DateTime? _mostRecentRevolutionReadingDate;
        private int? _previousRevolutionReading;
        private int? _mostRecentRevolutionReading;
        private DateTime? _previousEventReadingDate;
        private DateTime? _mostRecentEventReadingDate;
        private int? _previousEventReading;
        private int? _mostRecentEventReading;
        /// <summary>
        /// Written straight from the vessel configuration response, with the notice raised by hand,
        /// rather than through the IsJobSurveyCodeVisible setter.
        /// </summary>
        private bool _isJobSurveyCodeVisible;
        /// <summary>
        /// Related jobs shown with this report. After a successful save, ExecuteSave writes the
        /// returned history ids onto the matching entries.
        /// </summary>
        private List<RelatedJobsDetailResponseViewModel> _relatedJobs;
        /// <summary>
        /// There are three separate document collections. The report attachments and the
        /// thermographic images are keyed by history id, and the component picture is keyed by
        /// schedule task id.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        private DocumentDetailCollectionViewModel _imageAttachments;
        private ConditionBasedMonitoringParameters? _jobTaskName;
        private dynamic _cbmParametersList;
        private bool _isCbmTask;
        private DocumentDetailCollectionViewModel _componentImageSource;
        private string _reportedConditionColour;
        private string _reportedCondition;
        private bool _hasSecondLastHistoricalReading;
        private bool _hasLastHistoricalReading;
        private DateTime? _lastHistoricalReadingDate;
        private DateTime? _secondLastHistoricalReadingDate;
        private bool _isFromBreakInPassage;
        /// <summary>
        /// Noon report bounds used by the break-in-passage rule. A null bound is skipped, so with
        /// both null no date range is enforced.
        /// </summary>
        private DateTime? _noonStartDate;
        private DateTime? _noonEndDate;
        /// <summary>
        /// Due margin computed by CalculateLeftHours. It stays null when there is no counter record
        /// or no matching interval type.
        /// </summary>
        private int? _leftHours;
        private DateTime? _reportWorkDoneDate;
        private DateTime? _rwdDueDate;
        private SpecialisedObservableCollection<SearchPartResponseViewModel> _sparePartsUsed;
        private SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> _hseRisks;
        private bool _isPlannedWorkOrder;
        private SpecialisedObservableCollection<WorkOrderRankViewModel> _rankHourDetails;
        private string _symptomsObserved;
        /// <summary>
        /// Set once in OnInitialised, from whether CalculateLeftHours produced a value.
        /// </summary>
        private bool _isLeftHoursVisible;
        /// <summary>
        /// Created at most once by InitialiseMappedJsa. Cleanup calls its Cleanup and clears this
        /// field directly, so no change notice is raised for MappedJsa.
        /// </summary>
        private MappedJsaCalloutViewModel _mappedJsa;
        private SpecialisedObservableCollection<AssociatedJobViewModel> _associatedJobs;
        /// <summary>
        /// Range flags derived from JobIntervalId in OnInitialised. The combined in-range flag is
        /// true when either range flag is true.
        /// </summary>
        private bool _isRunningHrsRangeWorkOrder;
        private bool _isCalendarRangeWorkOrder;
        private bool _isInRangeWorkOrder;
        /// <summary>
        /// Holds the spare allocation message. It stays null when neither spare flag is set.
        /// </summary>
        private string _allocatedSpareText;
        private bool _isUnexpectedWork;
        private bool _isUnplannedTask;
        private RiskAssessmentViewModel _riskAssessment;
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        /// <summary>
        /// Colour band from GetRiskColor. It keeps the enum's default when the rating id or the
        /// numeric factor is missing.
        /// </summary>
        private KPI _maxRiskColor;
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<SafetyPrecautionWrapper> _selectedSafetyPrecautions;
        private SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> _linkedPermits;
        private int _mappedJsaCount;
        private int _mappedHseCount;
        private bool _isOtherSafetyPrecautionEnabled;
        private string _otherSafetyPrecaution;
        /// <summary>
        /// Risk assessment request passed unchanged to the HSE view as the navigation parameter's
        /// shared object.
        /// </summary>
        private SaveRiskAssessmentDetailRequest _riskAssessmentForNavigation;
        private string _workPlanningId;
        private string _workPlanningStatusId;
        private bool _isHseRequired;
        private bool _showRiskAssessment;
        private bool _showOldHseDetails;
        private CommonLinkedEPermitsCollectionViewModel _ePermitsList;
        private bool _hasEpermitMenuAccess;
        /// <summary>
        /// Last value computed by the LinksCount getter. The getter recomputes the count and
        /// overwrites this field on every read.
        /// </summary>
        private int _linksCount;
        private string _linkedEformTitle;
        /// <summary>
        /// Set from the vessel configuration. It decides whether the e-permit list loads, and it is
        /// passed to that list as the permission to link permits.
        /// </summary>
        private bool _showEPermit;
        /// <summary>
        /// Permits that come from the work plan. LinksCount counts them without a deleted filter,
        /// and Cleanup cleans them one by one.
        /// </summary>
        private List<LinkedWorkPlanningEPermitResponseViewModel> _cowLinkedPermits;
        private string _latestReportEFormId;
        private bool _reportEformMappedToJob;
        private bool _reportEformHistoryAvailable;
        /// <summary>
        /// Requisitions linked to this work record. Each reload replaces it with a new collection.
        /// </summary>
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _linkedRequisition;
        /// <summary>
        /// Commands are created lazily on first read. Cleanup sets these fields back to null, so a
        /// later read would build fresh instances.
        /// </summary>
        private RelayCommand _navigateRescheduleHistoryCommand;
        private RelayCommand _navigateViewPerformanceParametersCommand;
        private RelayCommand _viewHseCommand;
        private RelayCommand _viewReportEformCommand;
        private RelayCommand _viewAccidentReportsCommand;

        /// <summary>
        /// Schedule task id. OnInitialised treats a non-blank value as a planned work order and
        /// keys the component picture by it, and when it is blank, associated jobs may load. It is
        /// also passed to the performance parameter and accident report views.
        /// </summary>
        public string PstId
        {
            get
            {
                // With no wrapped entity, the getter returns null instead of throwing.
                return this.Entity?.PstId;
            }

            set
            {
                // Without an entity the setter does nothing, not even a change notice, so a value
                // assigned before an entity exists is lost.
                if (this.Entity != null)
                {
                    // The static object.Equals is null-safe and compares strings ordinally, so a
                    // change in letter case alone still counts as a change.
                    if (!Equals(this.Entity.PstId, value))
                    {
                        this.Entity.PstId = value;

                        // The entity is marked dirty only on a real change. Assigning the same
                        // value again leaves the dirty state as it was.
                        this.AddConditionalIsDirty();
                    }

                    // The notice is raised whether or not the value changed, as long as an entity
                    // is present.
                    this.RaisePropertyChanged(() => this.PstId);
                }
            }
        }

        /// <summary>
        /// Component id. It is passed as ComponentId to the report e-form view and to the accident
        /// report dialog.
        /// </summary>
        public string PtrId
        {
            get
            {
                return this.Entity?.PtrId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        public string PjbId
        {
            get
            {
                return this.Entity?.PjbId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PjbId, value))
                    {
                        this.Entity.PjbId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PjbId);
                }
            }
        }

        /// <summary>
        /// Condition-based task id. OnInitialised compares it with enum keys to decide on the trend
        /// button, the thermographic image uploads and the component picture. A blank value skips
        /// all image set-up.
        /// </summary>
        public string CbtId
        {
            get
            {
                return this.Entity?.CbtId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CbtId, value))
                    {
                        this.Entity.CbtId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CbtId);
                }
            }
        }

        /// <summary>
        /// Passed to the report e-form view as the system area.
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return this.Entity?.SystemAreaId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SystemAreaId, value))
                    {
                        this.Entity.SystemAreaId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }

        public string SystemArea
        {
            get
            {
                return this.Entity?.SystemArea;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SystemArea, value))
                    {
                        this.Entity.SystemArea = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SystemArea);
                }
            }
        }

        /// <summary>
        /// Vessel id. It is used by every document collection, the JSA callout, the e-permit and
        /// requisition lookups, and the performance, HSE, e-form and accident report navigations.
        /// When it is blank, the vessel configuration and e-permit requests are skipped.
        /// </summary>
        public string VesId
        {
            get
            {
                return this.Entity?.VesId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// Copied into the JSA callout when the callout is first built, and into the performance
        /// parameter navigation.
        /// </summary>
        public string VesselName
        {
            get
            {
                return this.Entity?.VesselName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Work order id. It is the fallback source for the HSE and requisition lookups while there
        /// is no history id. It identifies the reschedule history, and it must be non-blank for
        /// that history link to be enabled.
        /// </summary>
        public string PwoId
        {
            get
            {
                return this.Entity?.PwoId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PwoId, value))
                    {
                        this.Entity.PwoId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PwoId);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return this.Entity?.ComponentName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        public string JobName
        {
            get
            {
                return this.Entity?.JobName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobName, value))
                    {
                        this.Entity.JobName = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobName);
                }
            }
        }

        public string JobTypeId
        {
            get
            {
                return this.Entity?.JobTypeId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobTypeId, value))
                    {
                        this.Entity.JobTypeId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobTypeId);
                }
            }
        }

        public string JobType
        {
            get
            {
                return this.Entity?.JobType;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobType, value))
                    {
                        this.Entity.JobType = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobType);
                }
            }
        }

        /// <summary>
        /// Nullable flags such as this one read null both when the entity holds null and when no
        /// entity is wrapped, so a null result alone does not tell which case applies.
        /// </summary>
        public bool? SparesRequired
        {
            get
            {
                return this.Entity?.SparesRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SparesRequired, value))
                    {
                        this.Entity.SparesRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SparesRequired);
                }
            }
        }

        public bool? AttachmentRequired
        {
            get
            {
                return this.Entity?.AttachmentRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.AttachmentRequired, value))
                    {
                        this.Entity.AttachmentRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AttachmentRequired);
                }
            }
        }

        public string JobGuidelineText
        {
            get
            {
                return this.Entity?.JobGuidelineText;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobGuidelineText, value))
                    {
                        this.Entity.JobGuidelineText = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobGuidelineText);
                }
            }
        }

        public string JobDescription
        {
            get
            {
                return this.Entity?.JobDescription;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobDescription, value))
                    {
                        this.Entity.JobDescription = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobDescription);
                }
            }
        }

        public string VesselJobDescription
        {
            get
            {
                return this.Entity?.VesselJobDescription;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselJobDescription, value))
                    {
                        this.Entity.VesselJobDescription = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselJobDescription);
                }
            }
        }

        /// <summary>
        /// Due date of the order. OnInitialised copies it into RWDDueDate only when it differs from
        /// default(DateTime).
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                // Without an entity this returns default(DateTime), which OnInitialised reads as
                // meaning that no due date is set.
                return this.Entity?.DueDate ?? default(DateTime);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }

        /// <summary>
        /// Selects the CalculateLeftHours branch and decides whether the reschedule history asks
        /// for counter columns. A value that matches none of running hours, revolutions or calendar
        /// produces no LeftHours.
        /// </summary>
        public string DueDateIntervalTypeId
        {
            get
            {
                return this.Entity?.DueDateIntervalTypeId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DueDateIntervalTypeId, value))
                    {
                        this.Entity.DueDateIntervalTypeId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DueDateIntervalTypeId);
                }
            }
        }

        public string DueDateIntervalType
        {
            get
            {
                return this.Entity?.DueDateIntervalType;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DueDateIntervalType, value))
                    {
                        this.Entity.DueDateIntervalType = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DueDateIntervalType);
                }
            }
        }

        /// <summary>
        /// Interval length of the job. CalculateLeftHours adds it to the last counter reading to
        /// get the reading at which the job falls due.
        /// </summary>
        public int DueInterval
        {
            get
            {
                // Returns 0 without an entity, so the due point then equals the last reading.
                return this.Entity != null ? this.Entity.DueInterval : 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DueInterval, value))
                    {
                        this.Entity.DueInterval = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DueInterval);
                }
            }
        }

        /// <summary>
        /// Calendar flag of the job. When it is true, the counter reading rule registered in
        /// CreateValidations returns an empty message.
        /// </summary>
        public bool IsCalenderBased
        {
            get
            {
                // Non-nullable flags such as this one read false when no entity is wrapped.
                return this.Entity != null && this.Entity.IsCalenderBased;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsCalenderBased, value))
                    {
                        this.Entity.IsCalenderBased = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsCalenderBased);
                }
            }
        }

        public string ResponsibilityRankId
        {
            get
            {
                return this.Entity?.ResponsibilityRankId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ResponsibilityRankId, value))
                    {
                        this.Entity.ResponsibilityRankId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ResponsibilityRankId);
                }
            }
        }

        public string ResponsibilityRank
        {
            get
            {
                return this.Entity?.ResponsibilityRank;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ResponsibilityRank, value))
                    {
                        this.Entity.ResponsibilityRank = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ResponsibilityRank);
                }
            }
        }

        public string ResponsibleDepartment
        {
            get
            {
                return this.Entity?.ResponsibleDepartment;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ResponsibleDepartment, value))
                    {
                        this.Entity.ResponsibleDepartment = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ResponsibleDepartment);
                }
            }
        }

        public string ApproverRank
        {
            get
            {
                return this.Entity?.ApproverRank;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ApproverRank, value))
                    {
                        this.Entity.ApproverRank = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ApproverRank);
                }
            }
        }

        public bool OfficeApprovalRequired
        {
            get
            {
                return this.Entity != null && this.Entity.OfficeApprovalRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OfficeApprovalRequired, value))
                    {
                        this.Entity.OfficeApprovalRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OfficeApprovalRequired);
                }
            }
        }

        public bool? HSEAssessmentRequired
        {
            get
            {
                return this.Entity?.HSEAssessmentRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.HSEAssessmentRequired, value))
                    {
                        this.Entity.HSEAssessmentRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HSEAssessmentRequired);
                }
            }
        }

        public bool? ReportFormRequired
        {
            get
            {
                return this.Entity?.ReportFormRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReportFormRequired, value))
                    {
                        this.Entity.ReportFormRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportFormRequired);
                }
            }
        }

        public bool ReportFormDataMigrationRequired
        {
            get
            {
                return this.Entity != null && this.Entity.ReportFormDataMigrationRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReportFormDataMigrationRequired, value))
                    {
                        this.Entity.ReportFormDataMigrationRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportFormDataMigrationRequired);
                }
            }
        }

        /// <summary>
        /// Running hours reading entered for this report. ValidateCounterReading checks it unless
        /// the job is calendar based. On an existing report, a positive saved value shows the
        /// running hours panel.
        /// </summary>
        public int? CounterReading
        {
            get
            {
                return this.Entity?.CounterReading;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CounterReading, value))
                    {
                        this.Entity.CounterReading = value;

                        this.AddConditionalIsDirty();

                        // The hook runs after the entity is updated and dirty marking is done, but
                        // before the change notice goes out.
                        this.OnCounterReadingChanged();
                    }

                    this.RaisePropertyChanged(() => this.CounterReading);
                }
            }
        }

        public bool? IsShoreStaffInvolved
        {
            get
            {
                return this.Entity?.IsShoreStaffInvolved;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsShoreStaffInvolved, value))
                    {
                        this.Entity.IsShoreStaffInvolved = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsShoreStaffInvolved);
                }
            }
        }

        public DateTime PlannedDate
        {
            get
            {
                return this.Entity?.PlannedDate ?? default(DateTime);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PlannedDate, value))
                    {
                        this.Entity.PlannedDate = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PlannedDate);
                }
            }
        }

        public bool? ApproverRequired
        {
            get
            {
                return this.Entity?.ApproverRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ApproverRequired, value))
                    {
                        this.Entity.ApproverRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ApproverRequired);
                }
            }
        }

        public string ResponsibilityRankShortCode
        {
            get
            {
                return this.Entity?.ResponsibilityRankShortCode;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ResponsibilityRankShortCode, value))
                    {
                        this.Entity.ResponsibilityRankShortCode = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ResponsibilityRankShortCode);
                }
            }
        }

        public string ResponsibleDepartmentShortCode
        {
            get
            {
                return this.Entity?.ResponsibleDepartmentShortCode;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ResponsibleDepartmentShortCode, value))
                    {
                        this.Entity.ResponsibleDepartmentShortCode = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ResponsibleDepartmentShortCode);
                }
            }
        }

        public string ApproverRankShortCode
        {
            get
            {
                return this.Entity?.ApproverRankShortCode;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ApproverRankShortCode, value))
                    {
                        this.Entity.ApproverRankShortCode = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ApproverRankShortCode);
                }
            }
        }

        /// <summary>
        /// History id of the saved report; it is blank for a new report. It keys the report
        /// attachments and images, selects history sources over order book sources in the HSE and
        /// requisition lookups, decides how OnInitialised picks counter panels, and is filled in on
        /// the saved entity by ExecuteSave.
        /// </summary>
        public string PwhId
        {
            get
            {
                return this.Entity?.PwhId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PwhId, value))
                    {
                        this.Entity.PwhId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PwhId);
                }
            }
        }

        /// <summary>
        /// Returns default(DateTime) without an entity. It is copied into ReportWorkDoneDate at
        /// start-up when set, bounded by the noon dates during a break in passage, and used by
        /// ValidateCounterReading to count elapsed days.
        /// </summary>
        public DateTime WorkDoneDate
        {
            get
            {
                return this.Entity?.WorkDoneDate ?? default(DateTime);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.WorkDoneDate, value))
                    {
                        this.Entity.WorkDoneDate = value;

                        this.AddConditionalIsDirty();

                        // As with the counter reading hook, this runs only on a real change and
                        // before the change notice.
                        this.OnWorkDoneDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.WorkDoneDate);
                }
            }
        }

        public string BeforeConditionId
        {
            get
            {
                return this.Entity?.BeforeConditionId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.BeforeConditionId, value))
                    {
                        this.Entity.BeforeConditionId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BeforeConditionId);
                }
            }
        }

        public string BeforeCondition
        {
            get
            {
                return this.Entity?.BeforeCondition;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.BeforeCondition, value))
                    {
                        this.Entity.BeforeCondition = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BeforeCondition);
                }
            }
        }

        public string AfterConditionId
        {
            get
            {
                return this.Entity?.AfterConditionId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.AfterConditionId, value))
                    {
                        this.Entity.AfterConditionId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AfterConditionId);
                }
            }
        }

        public string AfterCondition
        {
            get
            {
                return this.Entity?.AfterCondition;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.AfterCondition, value))
                    {
                        this.Entity.AfterCondition = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AfterCondition);
                }
            }
        }

        public string SymptomId
        {
            get
            {
                return this.Entity?.SymptomId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SymptomId, value))
                    {
                        this.Entity.SymptomId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SymptomId);
                }
            }
        }

        public string Symptom
        {
            get
            {
                return this.Entity?.Symptom;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Symptom, value))
                    {
                        this.Entity.Symptom = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Symptom);
                }
            }
        }

        /// <summary>
        /// After ValidationForBreakInPassage has been called, a remark is required with at least
        /// four characters once trimmed.
        /// </summary>
        public string Remark
        {
            get
            {
                return this.Entity?.Remark;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Remark, value))
                    {
                        this.Entity.Remark = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Remark);
                }
            }
        }

        public string ReasonId
        {
            get
            {
                return this.Entity?.ReasonId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReasonId, value))
                    {
                        this.Entity.ReasonId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReasonId);
                }
            }
        }

        public string Reason
        {
            get
            {
                return this.Entity?.Reason;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Reason, value))
                    {
                        this.Entity.Reason = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Reason);
                }
            }
        }

        public string CommentForReason
        {
            get
            {
                return this.Entity?.CommentForReason;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CommentForReason, value))
                    {
                        this.Entity.CommentForReason = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CommentForReason);
                }
            }
        }

        public int? ShoreStaffManHours
        {
            get
            {
                return this.Entity?.ShoreStaffManHours;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ShoreStaffManHours, value))
                    {
                        this.Entity.ShoreStaffManHours = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ShoreStaffManHours);
                }
            }
        }

        /// <summary>
        /// Equality goes through decimal.Equals, which ignores scale, so replacing 1.0 with 1.00 is
        /// not a change and does not mark the entity dirty.
        /// </summary>
        public decimal? ShoreStaffCost
        {
            get
            {
                return this.Entity?.ShoreStaffCost;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ShoreStaffCost, value))
                    {
                        this.Entity.ShoreStaffCost = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ShoreStaffCost);
                }
            }
        }

        public string Currency
        {
            get
            {
                return this.Entity?.Currency;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Currency, value))
                    {
                        this.Entity.Currency = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        /// <summary>
        /// Schedule interval id. OnInitialised compares it with the running hours range and
        /// calendar range keys to set the range flags, and DisplayCounterReadings uses the entity's
        /// value of it to choose which panels may show.
        /// </summary>
        public string JobIntervalId
        {
            get
            {
                return this.Entity?.JobIntervalId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobIntervalId, value))
                    {
                        this.Entity.JobIntervalId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobIntervalId);
                }
            }
        }

        /// <summary>
        /// Whether the component carries a running hours counter. DisplayCounterReadings shows that
        /// panel only when the job also has a positive running hours interval.
        /// </summary>
        public bool HasRunningHoursCounter
        {
            get
            {
                return this.Entity != null && this.Entity.HasRunningHoursCounter;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.HasRunningHoursCounter, value))
                    {
                        this.Entity.HasRunningHoursCounter = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HasRunningHoursCounter);
                }
            }
        }

        /// <summary>
        /// Whether the component carries a revolutions counter. It is combined with a positive
        /// revolutions interval in DisplayCounterReadings.
        /// </summary>
        public bool HasRevolutionCounter
        {
            get
            {
                return this.Entity != null && this.Entity.HasRevolutionCounter;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.HasRevolutionCounter, value))
                    {
                        this.Entity.HasRevolutionCounter = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HasRevolutionCounter);
                }
            }
        }

        /// <summary>
        /// Whether the component carries an events counter. It is combined with a positive calendar
        /// interval in DisplayCounterReadings.
        /// </summary>
        public bool HasEventCounter
        {
            get
            {
                return this.Entity != null && this.Entity.HasEventCounter;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.HasEventCounter, value))
                    {
                        this.Entity.HasEventCounter = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HasEventCounter);
                }
            }
        }

        /// <summary>
        /// Last revolutions reading. CalculateLeftHours adds the interval to it for revolution
        /// jobs, and on an existing report a positive value shows the revolutions panel.
        /// </summary>
        public int? CounterRevolutionsReading
        {
            get
            {
                return this.Entity?.CounterRevolutionsReading;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CounterRevolutionsReading, value))
                    {
                        this.Entity.CounterRevolutionsReading = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CounterRevolutionsReading);
                }
            }
        }

        /// <summary>
        /// Used by the calendar branch of CalculateLeftHours and, when positive on an existing
        /// report, to show the events panel.
        /// </summary>
        public int? CounterEventsReading
        {
            get
            {
                return this.Entity?.CounterEventsReading;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CounterEventsReading, value))
                    {
                        this.Entity.CounterEventsReading = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CounterEventsReading);
                }
            }
        }

        public string StatusId
        {
            get
            {
                return this.Entity?.StatusId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        public string CBMComments
        {
            get
            {
                return this.Entity?.CBMComments;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CBMComments, value))
                    {
                        this.Entity.CBMComments = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CBMComments);
                }
            }
        }

        public string GrdId
        {
            get
            {
                return this.Entity?.GrdId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.GrdId, value))
                    {
                        this.Entity.GrdId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.GrdId);
                }
            }
        }

        public string CbmSamplingPoint
        {
            get
            {
                return this.Entity?.CbmSamplingPoint;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CbmSamplingPoint, value))
                    {
                        this.Entity.CbmSamplingPoint = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CbmSamplingPoint);
                }
            }
        }

        public string CbmSamplingMethod
        {
            get
            {
                return this.Entity?.CbmSamplingMethod;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CbmSamplingMethod, value))
                    {
                        this.Entity.CbmSamplingMethod = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CbmSamplingMethod);
                }
            }
        }

        public decimal? Frequency
        {
            get
            {
                return this.Entity?.Frequency;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Frequency, value))
                    {
                        this.Entity.Frequency = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Frequency);
                }
            }
        }

        public string TcmId
        {
            get
            {
                return this.Entity?.TcmId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TcmId, value))
                    {
                        this.Entity.TcmId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TcmId);
                }
            }
        }

        public string CmpId
        {
            get
            {
                return this.Entity?.CmpId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpId, value))
                    {
                        this.Entity.CmpId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CmpId);
                }
            }
        }

        public string MlaSourceId
        {
            get
            {
                return this.Entity?.MlaSourceId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MlaSourceId, value))
                    {
                        this.Entity.MlaSourceId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MlaSourceId);
                }
            }
        }

        public string PjlId
        {
            get
            {
                return this.Entity?.PjlId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PjlId, value))
                    {
                        this.Entity.PjlId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PjlId);
                }
            }
        }

        public string ReportedBy
        {
            get
            {
                return this.Entity?.ReportedBy;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReportedBy, value))
                    {
                        this.Entity.ReportedBy = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportedBy);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only, so a value that differs just in DateTimeKind
        /// counts as unchanged and does not mark the entity dirty.
        /// </summary>
        public DateTime? ReportedOn
        {
            get
            {
                return this.Entity?.ReportedOn;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReportedOn, value))
                    {
                        this.Entity.ReportedOn = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportedOn);
                }
            }
        }

        /// <summary>
        /// CanNavigateRescheduleHistory reads the entity's flag directly, so the reschedule history
        /// command is enabled only while this is true and a work order id exists.
        /// </summary>
        public bool HasRescheduled
        {
            get
            {
                return this.Entity != null && this.Entity.HasRescheduled;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.HasRescheduled, value))
                    {
                        this.Entity.HasRescheduled = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HasRescheduled);
                }
            }
        }

        public string ResponsibleDepartmentId
        {
            get
            {
                return this.Entity?.ResponsibleDepartmentId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ResponsibleDepartmentId, value))
                    {
                        this.Entity.ResponsibleDepartmentId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ResponsibleDepartmentId);
                }
            }
        }

        public string ApproverRankId
        {
            get
            {
                return this.Entity?.ApproverRankId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ApproverRankId, value))
                    {
                        this.Entity.ApproverRankId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ApproverRankId);
                }
            }
        }

        public string IndicationTypeId
        {
            get
            {
                return this.Entity?.IndicationTypeId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IndicationTypeId, value))
                    {
                        this.Entity.IndicationTypeId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IndicationTypeId);
                }
            }
        }

        /// <summary>
        /// After OnInitialised this holds midnight of the day after the stored completion, not the
        /// stored time itself.
        /// </summary>
        public DateTime? LastCompletedDate
        {
            get
            {
                return this.Entity?.LastCompletedDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LastCompletedDate, value))
                    {
                        this.Entity.LastCompletedDate = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LastCompletedDate);
                }
            }
        }

        public string ParentJobName
        {
            get
            {
                return this.Entity?.ParentJobName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ParentJobName, value))
                    {
                        this.Entity.ParentJobName = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParentJobName);
                }
            }
        }

        /// <summary>
        /// A non-blank value adds one to LinksCount, and the value is handed to the JSA callout
        /// when the callout is built.
        /// </summary>
        public string JsaJobId
        {
            get
            {
                return this.Entity?.JsaJobId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JsaJobId, value))
                    {
                        this.Entity.JsaJobId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JsaJobId);
                }
            }
        }

        /// <summary>
        /// Associated jobs load at start-up only when this is set and there is no schedule task id.
        /// </summary>
        public string PorId
        {
            get
            {
                return this.Entity?.PorId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PorId, value))
                    {
                        this.Entity.PorId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PorId);
                }
            }
        }

        public string RoundJobComponentTitle
        {
            get
            {
                return this.Entity?.RoundJobComponentTitle;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.RoundJobComponentTitle, value))
                    {
                        this.Entity.RoundJobComponentTitle = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RoundJobComponentTitle);
                }
            }
        }

        public string ReschedulePorRequestId
        {
            get
            {
                return this.Entity?.ReschedulePorRequestId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReschedulePorRequestId, value))
                    {
                        this.Entity.ReschedulePorRequestId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReschedulePorRequestId);
                }
            }
        }

        public string ReschedulePorId
        {
            get
            {
                return this.Entity?.ReschedulePorId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReschedulePorId, value))
                    {
                        this.Entity.ReschedulePorId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReschedulePorId);
                }
            }
        }

        public int? FromRangeIntervalValue
        {
            get
            {
                return this.Entity?.FromRangeIntervalValue;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.FromRangeIntervalValue, value))
                    {
                        this.Entity.FromRangeIntervalValue = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FromRangeIntervalValue);
                }
            }
        }

        public DateTime? FromDueDate
        {
            get
            {
                return this.Entity?.FromDueDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.FromDueDate, value))
                    {
                        this.Entity.FromDueDate = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FromDueDate);
                }
            }
        }

        public string TtcId
        {
            get
            {
                return this.Entity?.TtcId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TtcId, value))
                    {
                        this.Entity.TtcId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TtcId);
                }
            }
        }

        public string TemplateName
        {
            get
            {
                return this.Entity?.TemplateName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TemplateName, value))
                    {
                        this.Entity.TemplateName = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TemplateName);
                }
            }
        }

        public string CbmTaskType
        {
            get
            {
                return this.Entity?.CbmTaskType;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CbmTaskType, value))
                    {
                        this.Entity.CbmTaskType = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CbmTaskType);
                }
            }
        }

        /// <summary>
        /// When true, OnInitialised sets the allocated spares message.
        /// </summary>
        public bool HasAllocatedSpare
        {
            get
            {
                return this.Entity != null && this.Entity.HasAllocatedSpare;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.HasAllocatedSpare, value))
                    {
                        this.Entity.HasAllocatedSpare = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HasAllocatedSpare);
                }
            }
        }

        /// <summary>
        /// When true, OnInitialised sets the low stock message, which takes precedence over the
        /// allocated spares message.
        /// </summary>
        public bool IsROBLessThanAllocatedQty
        {
            get
            {
                return this.Entity != null && this.Entity.IsROBLessThanAllocatedQty;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsROBLessThanAllocatedQty, value))
                    {
                        this.Entity.IsROBLessThanAllocatedQty = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsROBLessThanAllocatedQty);
                }
            }
        }

        public bool IsJsaRequired
        {
            get
            {
                return this.Entity != null && this.Entity.IsJsaRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsJsaRequired, value))
                    {
                        this.Entity.IsJsaRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsJsaRequired);
                }
            }
        }

        /// <summary>
        /// One of three conditions for ShowEPermit, together with e-permit menu access and the
        /// absence of work planning menu access.
        /// </summary>
        public bool IsJsaPermitRequired
        {
            get
            {
                return this.Entity != null && this.Entity.IsJsaPermitRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsJsaPermitRequired, value))
                    {
                        this.Entity.IsJsaPermitRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsJsaPermitRequired);
                }
            }
        }

        public int? RunningHoursMeterReading
        {
            get
            {
                return this.Entity?.RunningHoursMeterReading;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.RunningHoursMeterReading, value))
                    {
                        this.Entity.RunningHoursMeterReading = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RunningHoursMeterReading);
                }
            }
        }

        public int? RevolutionsMeterReading
        {
            get
            {
                return this.Entity?.RevolutionsMeterReading;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.RevolutionsMeterReading, value))
                    {
                        this.Entity.RevolutionsMeterReading = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RevolutionsMeterReading);
                }
            }
        }

        public int? EventsMeterReading
        {
            get
            {
                return this.Entity?.EventsMeterReading;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.EventsMeterReading, value))
                    {
                        this.Entity.EventsMeterReading = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EventsMeterReading);
                }
            }
        }

        public string MlaIdMeterMode
        {
            get
            {
                return this.Entity?.MlaIdMeterMode;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MlaIdMeterMode, value))
                    {
                        this.Entity.MlaIdMeterMode = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MlaIdMeterMode);
                }
            }
        }

        public string MeterMode
        {
            get
            {
                return this.Entity?.MeterMode;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MeterMode, value))
                    {
                        this.Entity.MeterMode = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MeterMode);
                }
            }
        }

        /// <summary>
        /// Compared with the unplanned key to set IsUnplannedTask at start-up; a blank value gives
        /// false.
        /// </summary>
        public string WorkOrderTypeId
        {
            get
            {
                return this.Entity?.WorkOrderTypeId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.WorkOrderTypeId, value))
                    {
                        this.Entity.WorkOrderTypeId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.WorkOrderTypeId);
                }
            }
        }

        public string WorkOrderType
        {
            get
            {
                return this.Entity?.WorkOrderType;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.WorkOrderType, value))
                    {
                        this.Entity.WorkOrderType = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.WorkOrderType);
                }
            }
        }

        public string JobSurveyCode
        {
            get
            {
                return this.Entity?.JobSurveyCode;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobSurveyCode, value))
                    {
                        this.Entity.JobSurveyCode = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobSurveyCode);
                }
            }
        }

        public DateTime? ReportReceivedDate
        {
            get
            {
                return this.Entity?.ReportReceivedDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReportReceivedDate, value))
                    {
                        this.Entity.ReportReceivedDate = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportReceivedDate);
                }
            }
        }

        public string OilCondition
        {
            get
            {
                return this.Entity?.OilCondition;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OilCondition, value))
                    {
                        this.Entity.OilCondition = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OilCondition);
                }
            }
        }

        public string OilConditionColor
        {
            get
            {
                return this.Entity?.OilConditionColor;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OilConditionColor, value))
                    {
                        this.Entity.OilConditionColor = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OilConditionColor);
                }
            }
        }

        public bool? IsComponentActiveWhileRWD
        {
            get
            {
                return this.Entity?.IsComponentActiveWhileRWD;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsComponentActiveWhileRWD, value))
                    {
                        this.Entity.IsComponentActiveWhileRWD = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsComponentActiveWhileRWD);
                }
            }
        }

        /// <summary>
        /// A risk colour is set at start-up only when this is non-blank and MaxRiskFactor has a
        /// value.
        /// </summary>
        public string MaxRiskFactorRatId
        {
            get
            {
                return this.Entity?.MaxRiskFactorRatId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MaxRiskFactorRatId, value))
                    {
                        this.Entity.MaxRiskFactorRatId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MaxRiskFactorRatId);
                }
            }
        }

        /// <summary>
        /// GetRiskColor maps this factor to a band. For example, 5 gives KPI.High and 2 gives
        /// KPI.Low.
        /// </summary>
        public int? MaxRiskFactor
        {
            get
            {
                return this.Entity?.MaxRiskFactor;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MaxRiskFactor, value))
                    {
                        this.Entity.MaxRiskFactor = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MaxRiskFactor);
                }
            }
        }

        public string MaxRiskFactorDesc
        {
            get
            {
                return this.Entity?.MaxRiskFactorDesc;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MaxRiskFactorDesc, value))
                    {
                        this.Entity.MaxRiskFactorDesc = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MaxRiskFactorDesc);
                }
            }
        }

        public bool? ToolsAndJigsRequired
        {
            get
            {
                return this.Entity?.ToolsAndJigsRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ToolsAndJigsRequired, value))
                    {
                        this.Entity.ToolsAndJigsRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ToolsAndJigsRequired);
                }
            }
        }

        public bool? CertificationAndTrainingRequired
        {
            get
            {
                return this.Entity?.CertificationAndTrainingRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CertificationAndTrainingRequired, value))
                    {
                        this.Entity.CertificationAndTrainingRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CertificationAndTrainingRequired);
                }
            }
        }

        /// <summary>
        /// Together with a non-blank ParentReportEformEtpId, this decides ReportEformMappedToJob at
        /// start-up.
        /// </summary>
        public bool PJBEFomRequired
        {
            get
            {
                return this.Entity != null && this.Entity.PJBEFomRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PJBEFomRequired, value))
                    {
                        this.Entity.PJBEFomRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PJBEFomRequired);
                }
            }
        }

        public string ParentWorkOrderHistoryId
        {
            get
            {
                return this.Entity?.ParentWorkOrderHistoryId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ParentWorkOrderHistoryId, value))
                    {
                        this.Entity.ParentWorkOrderHistoryId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParentWorkOrderHistoryId);
                }
            }
        }

        public bool IsHseAndSafetyPrecautionsAcknowledged
        {
            get
            {
                return this.Entity != null && this.Entity.IsHseAndSafetyPrecautionsAcknowledged;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsHseAndSafetyPrecautionsAcknowledged, value))
                    {
                        this.Entity.IsHseAndSafetyPrecautionsAcknowledged = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsHseAndSafetyPrecautionsAcknowledged);
                }
            }
        }

        public DateTime? HseAndSafetyPrecautionsAcknowledgeDate
        {
            get
            {
                return this.Entity?.HseAndSafetyPrecautionsAcknowledgeDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.HseAndSafetyPrecautionsAcknowledgeDate, value))
                    {
                        this.Entity.HseAndSafetyPrecautionsAcknowledgeDate = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HseAndSafetyPrecautionsAcknowledgeDate);
                }
            }
        }

        public string LinkedMocId
        {
            get
            {
                return this.Entity?.LinkedMocId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LinkedMocId, value))
                    {
                        this.Entity.LinkedMocId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LinkedMocId);
                }
            }
        }

        /// <summary>
        /// Also passed as the selected report form template when the report e-form view opens.
        /// </summary>
        public string ParentReportEformEtpId
        {
            get
            {
                return this.Entity?.ParentReportEformEtpId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ParentReportEformEtpId, value))
                    {
                        this.Entity.ParentReportEformEtpId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParentReportEformEtpId);
                }
            }
        }

        /// <summary>
        /// A non-blank value sets ReportEformHistoryAvailable at start-up, and the value is passed
        /// to the e-form view.
        /// </summary>
        public string EfhId
        {
            get
            {
                return this.Entity?.EfhId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.EfhId, value))
                    {
                        this.Entity.EfhId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EfhId);
                }
            }
        }

        public string EtpId
        {
            get
            {
                return this.Entity?.EtpId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.EtpId, value))
                    {
                        this.Entity.EtpId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EtpId);
                }
            }
        }

        public string ReportEformName
        {
            get
            {
                return this.Entity?.ReportEformName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReportEformName, value))
                    {
                        this.Entity.ReportEformName = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportEformName);
                }
            }
        }

        public bool? ReportEformInDraft
        {
            get
            {
                return this.Entity?.ReportEformInDraft;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReportEformInDraft, value))
                    {
                        this.Entity.ReportEformInDraft = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportEformInDraft);
                }
            }
        }

        /// <summary>
        /// A blank or draft status opens the e-form view with IsViewMode set to true. Any other
        /// status opens it with IsViewMode set to false.
        /// </summary>
        public string ReportEformStatusId
        {
            get
            {
                return this.Entity?.ReportEformStatusId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReportEformStatusId, value))
                    {
                        this.Entity.ReportEformStatusId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportEformStatusId);
                }
            }
        }

        public string HistoryStatusId
        {
            get
            {
                return this.Entity?.HistoryStatusId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.HistoryStatusId, value))
                    {
                        this.Entity.HistoryStatusId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HistoryStatusId);
                }
            }
        }

        /// <summary>
        /// Passed to the accident report dialog along with the component, work order and schedule
        /// task ids.
        /// </summary>
        public string PMSLibraryJobId
        {
            get
            {
                return this.Entity?.PMSLibraryJobId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PMSLibraryJobId, value))
                    {
                        this.Entity.PMSLibraryJobId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PMSLibraryJobId);
                }
            }
        }

        public bool? ServiceRequisitionRequired
        {
            get
            {
                return this.Entity?.ServiceRequisitionRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ServiceRequisitionRequired, value))
                    {
                        this.Entity.ServiceRequisitionRequired = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ServiceRequisitionRequired);
                }
            }
        }

        /// <summary>
        /// The service requisition lookup runs only when this is above zero. Null and 0 both skip
        /// it.
        /// </summary>
        public int? ServiceRequisitionMappedCount
        {
            get
            {
                return this.Entity?.ServiceRequisitionMappedCount;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ServiceRequisitionMappedCount, value))
                    {
                        this.Entity.ServiceRequisitionMappedCount = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ServiceRequisitionMappedCount);
                }
            }
        }

        /// <summary>
        /// Runs once from each constructor that takes an entity or a context. It writes to the
        /// entity only through RWDDueDate, the shifted completion date and the default
        /// acknowledgement date, and it starts loads that finish later.
        /// </summary>
        private void OnInitialised()
        {
            // The trend button shows only for fuel oil analysis, lube oil analysis and parameter
            // analysis tasks.
            this.IsViewTrendButtonVisible = this.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) || this.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil) || this.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ParameterAnalysis);

            // A work order counts as planned when it has a schedule task id.
            this.IsPlannedWorkOrder = !string.IsNullOrWhiteSpace(this.PstId);
            // Left hours must be worked out before the visibility flag below reads them. If no
            // interval type matches, LeftHours stays null and the panel is hidden.
            this.CalculateLeftHours();
            // The backing field is written and the notice raised by hand, which gives bound views
            // the same result as the IsLeftHoursVisible setter.
            this._isLeftHoursVisible = this.LeftHours != null;
            this.RaisePropertyChanged(() => this.IsLeftHoursVisible);
            // Both range checks require a non-blank interval id, so a missing id gives false for
            // both range flags.
            this._isRunningHrsRangeWorkOrder = !string.IsNullOrWhiteSpace(this.JobIntervalId) && this.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
            this.RaisePropertyChanged(() => this.IsRunningHrsRangeWorkOrder);
            this._isCalendarRangeWorkOrder = !string.IsNullOrWhiteSpace(this.JobIntervalId) && this.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
            this.RaisePropertyChanged(() => this.IsCalendarRangeWorkOrder);
            // This is combined from the two range flags set just above, so it has to stay below
            // them.
            this._isInRangeWorkOrder = this._isCalendarRangeWorkOrder || this._isRunningHrsRangeWorkOrder;
            this.RaisePropertyChanged(() => this.IsInRangeWorkOrder);
            // For example, a work order type equal to the unplanned key sets the flag, while a
            // blank type or any other key gives false.
            this._isUnplannedTask = !string.IsNullOrWhiteSpace(this.WorkOrderTypeId) && this.WorkOrderTypeId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderType.Unplanned);
            this.RaisePropertyChanged(() => this.IsUnplannedTask);
            // This starts the vessel configuration load and keeps the task without awaiting it.
            // The steps below therefore run before the survey code flag and the e-permit list are
            // known.
            var vesselConfigurationDetails = this.GetVesselConfigurationDetails();

            // A report that already has a history id shows only the counters that hold a positive
            // saved reading. A new report decides instead from the job's interval setup.
            if (!string.IsNullOrWhiteSpace(this.PwhId))
            {
                // For example, a saved running hours reading of 0 or null hides that panel, while
                // 1 or more shows it.
                this.ShowCounterRunningHours = this.CounterReading != null && this.CounterReading > 0;
                this.ShowCounterRevolutions = this.CounterRevolutionsReading != null && this.CounterRevolutionsReading > 0;
                this.ShowCounterEvents = this.CounterEventsReading != null && this.CounterEventsReading > 0;
            }
            else
            {
                // A new report has no saved readings yet, so the panels come from the job's
                // interval values and the component's counters instead.
                this.DisplayCounterReadings();
            }

            if (this.WorkDoneDate != default(DateTime))
            {
                // ReportWorkDoneDate stays null when WorkDoneDate is still at its default, so the
                // view can tell that the date is unset.
                this.ReportWorkDoneDate = this.WorkDoneDate;
            }

            if (this.DueDate != default(DateTime))
            {
                // This goes through the RWDDueDate setter, so, unlike the direct entity writes
                // below, it passes through AddConditionalIsDirty when the value differs.
                this.RWDDueDate = this.DueDate;
            }

            // The stored last completed date is moved to the start of the next day. For example, a
            // job last done at 14:00 on the 3rd becomes midnight on the 4th. This is written
            // through Entity so that no dirty flag is raised.
            if (this.LastCompletedDate.HasValue)
            {
                this.Entity.LastCompletedDate = this.LastCompletedDate.Value.Date.AddDays(1);
                this.RaisePropertyChanged(() => this.LastCompletedDate);
            }

            // The collection is created and subscribed only once. Running this again keeps the
            // same handler instead of attaching a second one.
            if (this.Attachments == null)
            {
                // Each collection gets its own new AttachmentParameters, so the three collections
                // never share settings.
                this.Attachments = new DocumentDetailCollectionViewModel(this.NavigationContext, new AttachmentParameters());

                // The image collection below uses the same handler, so the owner's callback fires
                // for changes in either collection.
                this.Attachments.OnDocumentCollectionChanged += this.AttachmentCollectionChanged;
            }

            if (this.Attachments != null && this.Attachments.Parameters != null)
            {
                // Parameters are set before Refresh, so the load is scoped to this vessel and
                // history id.
                this.Attachments.Parameters.VesselId = this.VesId;
                // Report attachments are keyed by the history id. On a new report this id is still
                // empty until the first save returns one.
                this.Attachments.Parameters.SourceId = this.PwhId;

                // Submodule, category and EtxId choose the document store for report attachments.
                // The image and component collections below each use a different set of these.
                this.Attachments.Parameters.DocumentSubModule = SubModule.PlannedMaintenance;
                this.Attachments.Parameters.Category = DocumentCategory.ReportWorkOrder;

                this.Attachments.Parameters.EtxId = "GLAS00000086";
            }

            // Refresh is called whether or not the parameters were assigned above.
            this.Attachments.Refresh();

            if (!string.IsNullOrWhiteSpace(this.CbtId))
            {
                // Image uploads exist only for thermographic analysis tasks. They are limited to
                // at most six png files.
                if (this.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicAnalysis))
                {
                    // The collection is created only if missing, so its handler is attached once.
                    if (this.ImageAttachments == null)
                    {
                        this.ImageAttachments = new DocumentDetailCollectionViewModel(this.NavigationContext, new AttachmentParameters());
                        this.ImageAttachments.OnDocumentCollectionChanged += this.AttachmentCollectionChanged;
                    }

                    if (this.ImageAttachments != null && this.ImageAttachments.Parameters != null)
                    {
                        this.ImageAttachments.Parameters.VesselId = this.VesId;
                        this.ImageAttachments.Parameters.SourceId = this.PwhId;

                        // The filter limits the file picker to png files, and the count caps
                        // uploads at six.
                        this.ImageAttachments.Parameters.FileFilter = "png files (.png)|*.png";
                        this.ImageAttachments.Parameters.MaxUploadFileCount = 6;

                        this.ImageAttachments.Parameters.DocumentSubModule = SubModule.FleetAndPartsManager;
                        this.ImageAttachments.Parameters.Category = DocumentCategory.CBMJobTask;
                        this.ImageAttachments.Parameters.EtxId = "GLAS00000094";
                    }

                    this.ImageAttachments.Refresh();
                }

                // The component picture is loaded for both thermographic and vibration analysis.
                // It is keyed by the schedule task id, not the history id, so it is shared across
                // all reports of that task.
                if (this.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicAnalysis) || this.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
                {
                    // No change handler is attached to this collection, so changes to the
                    // component picture do not reach OnAttachmentCollectionChanged.
                    if (this.ComponentImageSource == null)
                    {
                        this.ComponentImageSource = new DocumentDetailCollectionViewModel(this.NavigationContext, new AttachmentParameters());
                    }

                    if (this.ComponentImageSource != null && this.ComponentImageSource.Parameters != null)
                    {
                        this.ComponentImageSource.Parameters.VesselId = this.VesId;
                        this.ComponentImageSource.Parameters.SourceId = this.PstId;

                        this.ComponentImageSource.Parameters.DocumentSubModule = SubModule.VesselSetup;
                        this.ComponentImageSource.Parameters.Category = DocumentCategory.CBMComponent;
                        this.ComponentImageSource.Parameters.EtxId = "GLAS00000085";
                    }

                    this.ComponentImageSource.Refresh();
                }
            }

            // Validations are registered after the counter flags and dates are set, because the
            // counter rule reads them when it is evaluated.
            this.CreateValidations();

            // This builds the JSA callout and raises LinksCount before the background loads
            // finish, so the first count can leave out permits and requisitions that arrive later.
            this.InitialiseMappedJsa();

            // Associated jobs are loaded only for orders that have no schedule task id but do have
            // a PorId.
            if (string.IsNullOrWhiteSpace(this.PstId) && !string.IsNullOrWhiteSpace(this.PorId))
            {
                this.InitialiseAssociatedJobs();
            }

            // With neither spare flag set, AllocatedSpareText stays null.
            if (this.HasAllocatedSpare)
            {
                this.AllocatedSpareText = "Spares allocated for this Work Order.";
            }

            // When both flags are set, this message replaces the one above, because it is assigned
            // second.
            if (this.IsROBLessThanAllocatedQty)
            {
                this.AllocatedSpareText = "One of the required spare has  ROB less than total allocated quantity.";
            }

            // A risk colour is set only when a rating id and a numeric factor are both present.
            if (!string.IsNullOrWhiteSpace(this.MaxRiskFactorRatId) && this.MaxRiskFactor.HasValue)
            {
                // For example, a factor of 4 gives KPI.Medium, and a factor of 0 falls back to
                // KPI.Low.
                this.MaxRiskColor = this.GetRiskColor(this.MaxRiskFactor.Value);
            }

            // A missing acknowledgement date defaults to the moment the screen opens. It is
            // written through Entity so that no dirty flag is raised.
            if (!this.HseAndSafetyPrecautionsAcknowledgeDate.HasValue)
            {
                this.Entity.HseAndSafetyPrecautionsAcknowledgeDate = DateTime.Now;
                this.RaisePropertyChanged(() => this.HseAndSafetyPrecautionsAcknowledgeDate);
            }

            // An e-form is treated as mapped to the job only when the job requires one and a
            // parent template id exists.
            this._reportEformMappedToJob = this.PJBEFomRequired && !string.IsNullOrWhiteSpace(this.ParentReportEformEtpId);

            this.RaisePropertyChanged(() => this.ReportEformMappedToJob);

            // A non-blank e-form history id means a filled form exists that can be opened.
            this._reportEformHistoryAvailable = !string.IsNullOrWhiteSpace(this.EfhId);
            this.RaisePropertyChanged(() => this.ReportEformHistoryAvailable);

            if (this._isGetLinkedRequisition)
            {
                // The requisitions are loaded in the background and not awaited. LinksCount is
                // raised again when the loading finishes.
                _ = this.GetLinkedRequisitions();
            }
        }

        /// <summary>
        /// Read-only with no setter, so bound views see a new count only when a caller raises
        /// LinksCount, as InitialiseMappedJsa, GetLinkedEPermitsList and GetLinkedRequisitions do.
        /// </summary>
        public int LinksCount
        {
            // The getter recounts on every read, so callers raise LinksCount after each list
            // changes. For example, one JSA, two live permits out of three, one permit from the
            // work plan and one requisition give 1 + 2 + 1 + 1 = 5.
            get
            {
                int linksCount = 0;
                // The JSA adds at most one link, however many JSAs the callout shows.
                if (!string.IsNullOrWhiteSpace(this.JsaJobId))
                {
                    linksCount++;
                }

                if (this.EPermitsList != null)
                {
                    // Permits flagged as deleted stay in the list but are not counted.
                    linksCount += this.EPermitsList.Count(x => !x.IsDeleted);
                }

                if (this.CowLinkedPermits != null)
                {
                    // Unlike the e-permit list, permits from the work plan are counted without any
                    // deleted filter.
                    linksCount += this.CowLinkedPermits.Count();
                }

                if (this.LinkedRequisition != null)
                {
                    linksCount += this.LinkedRequisition.Count();
                }

                // The assignment yields the new count, so the getter stores it and returns it in
                // one step.
                return this._linksCount = linksCount;
            }
        }

        /// <summary>
        /// The command is created on first read and cached, so bindings share one instance.
        /// CanNavigateRescheduleHistory is its can-execute check.
        /// </summary>
        public RelayCommand NavigateRescheduleHistoryCommand
        {
            get { return this._navigateRescheduleHistoryCommand ?? (this._navigateRescheduleHistoryCommand = new RelayCommand(this.NavigateRescheduleHistory, this.CanNavigateRescheduleHistory)); }
        }

        /// <summary>
        /// The command is created on first read and cached, so bindings share one instance.
        /// </summary>
        public RelayCommand NavigateViewPerformanceParametersCommand
        {
            get { return this._navigateViewPerformanceParametersCommand ?? (this._navigateViewPerformanceParametersCommand = new RelayCommand(this.NavigateViewPerformanceParameters, this.CanNavigateViewPerformanceParameters)); }
        }

        /// <summary>
        /// Built with no can-execute check, so the HSE view can always be opened.
        /// </summary>
        public RelayCommand ViewHseCommand
        {
            get { return this._viewHseCommand ?? (this._viewHseCommand = new RelayCommand(this.ViewHse)); }
        }

        /// <summary>
        /// Built with no can-execute check, so the e-form view can always be opened, in view mode
        /// or not, depending on the e-form status.
        /// </summary>
        public RelayCommand ViewReportEformCommand
        {
            get { return this._viewReportEformCommand ?? (this._viewReportEformCommand = new RelayCommand(this.ViewReportEform)); }
        }

        /// <summary>
        /// Built with no can-execute check, so the accident report dialog can always be opened.
        /// </summary>
        public RelayCommand ViewAccidentReportsCommand
        {
            get { return this._viewAccidentReportsCommand ?? (this._viewAccidentReportsCommand = new RelayCommand(this.ViewAccidentReports)); }
        }

        /// <summary>
        /// This overrides the base save step. On success it copies the new history id into the
        /// passed entity and onto matching related jobs, and then it wraps that same entity in the
        /// result.
        /// </summary>
        protected override async Task<UpdateResponse<ReportWorkOrder>> ExecuteSave(ReportWorkOrder entity, CancellationToken token)
        {
            // The token is passed through, so cancelling the save cancels the service call.
            var response = await VMService.DataService.VesselServiceCoreAPI.ReportWorkOrder(entity, true, token);

            if (response != null && response.OperationSuccess)
            {
                if (response.Result != null)
                {
                    // Written onto the entity that was saved, so that entity keeps the history id
                    // returned by the service.
                    entity.PwhId = response.Result.PwhId;

                    // Related jobs saved together with this report get their own history ids. Each
                    // one is matched to the list on screen by work order id, and jobs with no
                    // match are left unchanged.
                    if (response.Result.RelatedJobs != null && response.Result.RelatedJobs.Any())
                    {
                        response.Result.RelatedJobs.ForEach(x =>
                        {
                            // For example, a returned job with work order id W and history id H
                            // sets PwhId to H on the screen job whose PwoId is W. If two screen
                            // jobs share W, only the first one is updated.
                            var vmJob = this.RelatedJobs.FirstOrDefault(y => y.PwoId == x.PwoId);

                            if (vmJob != null)
                            {
                                vmJob.PwhId = x.PwhId;
                            }
                        });
                    }
                }

                // The result is the passed entity, updated in place, not the object returned by
                // the service.
                return new UpdateResponse<ReportWorkOrder>
                {
                    Result = entity
                };
            }

            // A null response, or one where the operation did not succeed, returns null rather
            // than a response. The base save logic then treats the save as not done.
            return null;
        }

        /// <summary>
        /// For example, two used parts with one marked for reorder give both sentences. No marked
        /// parts, or a null parts list, give only the first sentence.
        /// </summary>
        protected override string GetSuccessSaveMessage(ReportWorkOrder entity)
        {
            var message = "Report work done successfully.";

            // The extra sentence is added only when at least one used part is marked for reorder.
            // Those parts are the ones the save sends to the purchase basket.
            if (entity != null && entity.PartsUsed != null && entity.PartsUsed.Any(x => x.IsMarkedForReorder))
            {
                message += " Parts marked for order added to Purchase Basket successfully.";
            }

            return message;
        }

        /// <summary>
        /// Calls the owner's callback if one is set. The null check stops an unset callback from
        /// throwing.
        /// </summary>
        private void RaiseWorkDoneDateChanged()
        {
            if (this.WorkDoneDateChanged != null)
            {
                this.WorkDoneDateChanged();
            }
        }

        /// <summary>
        /// Forwards document changes from the report attachments and the thermographic images to
        /// the owner's callback, if one is set.
        /// </summary>
        private void AttachmentCollectionChanged()
        {
            if (this.OnAttachmentCollectionChanged != null)
            {
                this.OnAttachmentCollectionChanged();
            }
        }

        /// <summary>
        /// Registers the one rule that every constructed report gets, on CounterReading.
        /// Break-in-passage rules are added separately, by ValidationForBreakInPassage.
        /// </summary>
        private void CreateValidations()
        {
            // Calendar-based jobs skip the counter check entirely and always pass.
            this.AddPropertyValidation(() => this.CounterReading, () => this.IsCalenderBased ? string.Empty : this.ValidateCounterReading());
        }

        /// <summary>
        /// This is called from outside, only for entries made during a break in passage. It adds
        /// date bounds taken from the noon report and requires a remark.
        /// </summary>
        public void ValidationForBreakInPassage()
        {
            // For example, with a noon start at 00:00 on one day and a noon end at 12:00 on the
            // next, a work done time of 13:00 on the second day fails as too late. The bounds are
            // inclusive, so a value equal to either bound passes.
            this.AddPropertyValidation(() => this.WorkDoneDate, () =>
            {
                if (this.WorkDoneDate == null)
                {
                    return "Work done date cannot be blank.";
                }
                else if (this._noonEndDate != null && this.WorkDoneDate > this._noonEndDate)
                {
                    // The bound is formatted with the current culture inside the message.
                    return $"Work done date cannot be greater than {this._noonEndDate}.";
                }
                else if (this._noonStartDate != null && this.WorkDoneDate < this._noonStartDate)
                {
                    return $"Work done date cannot be smaller than {this._noonStartDate}.";
                }

                return null;
            });

            // For example, "  ab  " trims to two characters and fails, while "abcd" passes. A
            // remark of only whitespace gets the blank message instead.
            this.AddPropertyValidation(() => this.Remark, () =>
            {
                if (string.IsNullOrWhiteSpace(this.Remark))
                {
                    return "Remarks and findings cannot be blank.";
                }
                else if (this.Remark.Trim().Length < 4)
                {
                    return "Remarks and findings should be of atleast 4 characters.";
                }

                return null;
            });
        }

        /// <summary>
        /// LeftHours is the counter value at which the job falls due minus the component's current
        /// value. For example, a last reading of 1000 plus an interval of 500 gives 1500; with the
        /// counter now at 1320, 180 are left. A negative result means the job is overdue.
        /// </summary>
        private void CalculateLeftHours()
        {
            // Nothing is assigned when the entity has no component counter readings, so LeftHours
            // keeps its current value, which at start-up is null.
            if (this.Entity != null && this.Entity.ComponentCounterReadings != null && this.Entity.ComponentCounterReadings.Any())
            {
                int planned;
                int? counterValue;

                if (this.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours))
                {
                    // GetValueOrDefault turns a missing last reading into 0, so the due point is
                    // just the interval. For example, no reading, an interval of 500 and a counter
                    // at 320 leave 180.
                    planned = this.Entity.CounterReading.GetValueOrDefault() + this.DueInterval;

                    // For running hours, a reading with no interval type is also accepted, and the
                    // first match wins.
                    counterValue = this.Entity.ComponentCounterReadings.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.IntervalTypeId) || x.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours))?.RunningHours;

                    // When no record matches, counterValue is null and LeftHours becomes null
                    // rather than a number.
                    this.LeftHours = counterValue == null ? null : planned - counterValue;
                }
                else if (this.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
                {
                    // Unlike the running hours branch, this branch does not accept a record whose
                    // interval type is blank.
                    planned = this.Entity.CounterRevolutionsReading.GetValueOrDefault() + this.DueInterval;

                    // The RunningHours field holds the current value for every counter type. Here
                    // it is read for revolutions.
                    counterValue = this.Entity.ComponentCounterReadings.FirstOrDefault(x => x.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))?.RunningHours;

                    this.LeftHours = counterValue == null ? null : planned - counterValue;
                }
                else if (this.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Calendar))
                {
                    // The calendar branch pairs with the events reading and the calendar counter
                    // record.
                    planned = this.Entity.CounterEventsReading.GetValueOrDefault() + this.DueInterval;

                    counterValue = this.Entity.ComponentCounterReadings.FirstOrDefault(x => x.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Calendar))?.RunningHours;

                    this.LeftHours = counterValue == null ? null : planned - counterValue;
                }
            }
        }

        /// <summary>
        /// Returns string.Empty when no rule fails. If CounterReading is null, each lifted
        /// comparison is false, so a blank reading passes every check.
        /// </summary>
        private string ValidateCounterReading()
        {
            // With only a previous reading, the new reading may not fall below it. When a later
            // reading also exists, the value must lie between the two.
            if (this.MostRecentReading == null && this.PreviousReading != null && this.CounterReading < this.PreviousReading)
            {
                return $"Counter Reading should be greater than {this.PreviousReading}.";
            }
            else if (this.MostRecentReading != null && this.PreviousReading != null && (this.CounterReading > this.MostRecentReading || this.CounterReading < this.PreviousReading))
            {
                // For example, with a previous reading of 1000 and a later reading of 1500, both
                // 1600 and 900 fail with this message.
                return $"Counter Reading should be between {this.PreviousReading} and  {this.MostRecentReading}.";
            }
            else if (this.PreviousReading != null && this.PreviousDate != null && this.CounterReading - this.PreviousReading > 25 * (this.WorkDoneDate - this.PreviousDate).Value.Days)
            {
                // Growth is capped at 25 per whole elapsed day. For example, a previous reading of
                // 1000 taken ten days before the work done date allows up to 1250, so 1300 fails.
                // Because Days truncates, a gap of under one day allows no rise at all.
                return "Invalid counter reading.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Called from OnInitialised only for reports that have no history id. It reads the job's
        /// interval values and the entity's counter flags.
        /// </summary>
        private void DisplayCounterReadings()
        {
            bool hasRunningHour = false;
            bool hasRevolution = false;
            bool hasEvent = false;

            if (this.Entity != null && this.Entity.JobIntervalValues != null && this.Entity.JobIntervalValues.Any())
            {
                // A counter is shown only if the job has a positive interval of that type. The
                // component must also actually carry that counter, as checked below.
                hasRunningHour = this.Entity.JobIntervalValues.Any(x => x.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours) && x.IntervalValue > 0);
                // For example, a running hours interval of 500 with the component's running hours
                // counter present shows that panel, while a revolutions interval of 0 hides the
                // revolutions panel even if that counter exists.
                hasRevolution = this.Entity.JobIntervalValues.Any(x => x.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions) && x.IntervalValue > 0);
                hasEvent = this.Entity.JobIntervalValues.Any(x => x.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Calendar) && x.IntervalValue > 0);
            }

            // Fixed-interval jobs can show all three counters. Running-hours range jobs show only
            // the running-hours counter. Any other interval type leaves all three flags false.
            if (this.Entity.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHours) || this.Entity.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Revolution) || this.Entity.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar) || this.Entity.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Meter))
            {
                this.ShowCounterRunningHours = hasRunningHour && this.Entity.HasRunningHoursCounter;
                this.ShowCounterEvents = hasEvent && this.Entity.HasEventCounter;
                this.ShowCounterRevolutions = hasRevolution && this.Entity.HasRevolutionCounter;
            }
            else if (this.Entity.JobIntervalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange))
            {
                // For a running hours range job, the revolutions and events flags are left
                // untouched.
                this.ShowCounterRunningHours = hasRunningHour && this.HasRunningHoursCounter;
            }
        }

        private bool CanNavigateRescheduleHistory()
        {
            // The history link is enabled only when a reschedule happened and a work order id
            // exists.
            return this.Entity != null && this.Entity.HasRescheduled && !string.IsNullOrWhiteSpace(this.PwoId);
        }

        private void NavigateRescheduleHistory()
        {
            // Counter columns are requested only for running hours, revolutions and calendar
            // intervals.
            var hasCounterReadings = this.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours) || this.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions) || this.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Calendar);
            // Opens the reschedule detail for this work order id in the current navigation
            // context.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, this.PwoId, null, false, hasCounterReadings, null);
        }

        /// <summary>
        /// Public so that callers can refresh the link count. The vessel id and vessel name are
        /// copied only when the callout is first created.
        /// </summary>
        public void InitialiseMappedJsa()
        {
            // The callout is built only once. Later calls just refresh the link count.
            if (this._mappedJsa == null)
            {
                this.MappedJsa = new MappedJsaCalloutViewModel(this.NavigationContext, this.PwoId, this.PwhId, this.JsaJobId, true, false, true)
                {
                    VesselId = this.VesId,
                    VesselName = this.VesselName
                };
            }

            this.RaisePropertyChanged(() => this.LinksCount);
        }

        /// <summary>
        /// Wraps each associated job from the entity in its own view model that shares this
        /// navigation context.
        /// </summary>
        private void InitialiseAssociatedJobs()
        {
            if (this.AssociatedJobs == null)
            {
                this.AssociatedJobs = new SpecialisedObservableCollection<AssociatedJobViewModel>(this.NavigationContext);
            }

            // Jobs are appended without clearing first, so a second call would add duplicates.
            if (this.Entity.AssociatedJobs != null && this.Entity.AssociatedJobs.Any())
            {
                this.AssociatedJobs.AddRange(this.Entity.AssociatedJobs.Select(x => new AssociatedJobViewModel(x, this.NavigationContext)));
            }
        }

        /// <summary>
        /// Runs the two loads in order, because ShowEPermit is known only once the configuration
        /// has arrived.
        /// </summary>
        private async Task GetVesselConfigurationDetails()
        {
            await this.GetVesselConfigurationDetailsAsync();

            if (this.ShowEPermit)
            {
                await this.GetLinkedEPermitsList();
            }
        }

        private async Task GetVesselConfigurationDetailsAsync()
        {
            // The busy count is added here and removed in finally, so it is released after
            // success, cancellation or an error from the call.
            this.AddIsBusy();

            // The previous token is released before a new one is created, so an earlier pending
            // load stops instead of overwriting newer results.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            VesselConfigurationDetails response = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(this.VesId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(this.VesId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // After a cancellation or with a blank vessel id the response is null, so the survey
            // code flag and ShowEPermit keep their earlier values. For example, a required permit
            // with e-permit access plus work planning access gives false.
            if (response != null)
            {
                this._isJobSurveyCodeVisible = response.IsEnableJobSurveyCode;
                this.RaisePropertyChanged(() => this.IsJobSurveyCodeVisible);

                // E-permits are shown here only when the job needs a JSA permit, the user has the
                // e-permit menu, and the user has no work planning menu.
                this.ShowEPermit = this.IsJsaPermitRequired && response.HasAccessToEPermitMenu && !response.HasAccessToWorkPlanningMenu;
            }
        }

        /// <summary>
        /// This maps a risk factor to a colour band: 1–2 give Low, 3–4 give Medium, and 5–6 give
        /// High. Any other value, including 0 or 7, falls back to Low.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2: return KPI.Low;
                case 3:
                case 4: return KPI.Medium;
                case 5:
                case 6: return KPI.High;
                default: return KPI.Low;
            }
        }

        /// <summary>
        /// The list object is created once and reused by each later refresh.
        /// </summary>
        public async Task GetLinkedEPermitsList()
        {
            if (this.EPermitsList == null)
            {
                this.EPermitsList = new CommonLinkedEPermitsCollectionViewModel(this.NavigationContext);
            }

            // With a blank vessel id the list is created but not filled, and LinksCount is still
            // raised at the end.
            if (!string.IsNullOrWhiteSpace(this.VesId))
            {
                // AddMonths keeps the day number and clamps to the last day of a shorter month.
                // SourceId is the history id, so a new report passes a blank one.
                this.AddIsBusy();

                // The list covers the last month up to today. Approved and closed permits are
                // selected by default.
                await this.EPermitsList.RefreshAsync(new LinkEPermitNavigationParameter
                {
                    VesselId = this.VesId,
                    SourceId = this.PwhId,
                    FromDate = DateTime.Today.AddMonths(-1),
                    ToDate = DateTime.Today,
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.WorkHistoryEPermit),
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PlannedMaintenanceHistory),
                    PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.PlannedMaintenance),
                    DefaultStatusIdsToBeSelected = new List<string>
                    {
                        EnumsHelper.GetKeyValue(VesEPermitStatus.Approved),
                        EnumsHelper.GetKeyValue(VesEPermitStatus.Closed)
                    },
                    IsCheckModuleAssociationAlreadyExists = false,
                    CheckCanLinkEpermit = this.ShowEPermit,
                    IsViewMode = true
                });

                this.RemoveIsBusy();
            }

            // Raised even when nothing was loaded, so the count always reflects the current list.
            this.RaisePropertyChanged(() => this.LinksCount);
        }

        private void NavigateViewPerformanceParameters()
        {
            // ParentId is the base ID of this wrapper. It is sent to the performance parameter
            // dialog together with the schedule task, work order and vessel.
            var parameters = new PMSNavigationParameter
            {
                VesselId = this.VesId,
                ParentId = this.ID,
                ScheduleTaskId = this.PstId,
                WorkOrderId = this.PwoId,
                VesselName = this.VesselName
            };

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateParameterPerformanceDialog(this.NavigationContext, parameters);
        }

        private void ViewHse()
        {
            // For example, with no history id yet, the order book source and the work order id are
            // used; once the report is saved, the history source and history id are used. The view
            // opens read-only, with safety precautions and the header hidden.
            var parameters = new PMSNavigationParameter
            {
                VesselId = this.VesId,
                SourceId = !string.IsNullOrWhiteSpace(this.PwhId) ? this.PwhId : this.PwoId,
                SourceTypeId = !string.IsNullOrWhiteSpace(this.PwhId) ? EnumsHelper.GetKeyValue(RiskAssessmentSource.PlannedMaintenanceHistory)
                    : EnumsHelper.GetKeyValue(RiskAssessmentSource.PlannedMaintenanceOrderbook),
                IsInViewMode = true,
                SkipDefault = true,
                SharedObject = this.RiskAssessmentForNavigation,
                IsSafetyPrecautionsHidden = true,
                HideHseHeader = true
            };

            this.VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(this.NavigationContext, parameters);
        }

        private void ViewReportEform()
        {
            // The template, the component, the system area and both e-form ids are passed so that
            // the view can load either the filled form or its template.
            var parameters = new EformNavigationParameter
            {
                VesselId = this.VesId,
                ComponentId = this.PtrId,
                WorkOrderId = this.PwoId,
                EtpId = this.EtpId,
                EfhId = this.EfhId,
                SelectedReportFormEtpId = this.ParentReportEformEtpId,
                SystemAreaId = this.SystemAreaId,
                ReportEformTemplateName = this.ReportEformName,
                IsViewMode = string.IsNullOrWhiteSpace(this.ReportEformStatusId) || this.ReportEformStatusId == EnumsHelper.GetKeyValue(ReportEformStatus.ReportEformDraft),
                PwhId = this.PwhId
            };

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewReportEform(this.NavigationContext, parameters);
        }

        private void ViewAccidentReports()
        {
            // Opens the accident report dialog scoped by vessel, component, work order, schedule
            // task and library job.
            var parameters = new PMSNavigationParameter
            {
                VesselId = this.VesId,
                ComponentId = this.PtrId,
                WorkOrderId = this.PwoId,
                ScheduleTaskId = this.PstId,
                PmsLibraryJobId = this.PMSLibraryJobId
            };

            this.VMService.ModuleNavigationService.Common.NavigateToViewAccidentReportsDialog(this.NavigationContext, parameters);
        }

        private async Task GetLinkedRequisitions()
        {
            // The old list is cleaned up and rebuilt before each load, so entries from a previous
            // run never stay behind.
            this.CleanupLinkedRequisition();
            this.InitilizeLinkedRequisition();
            // The lookup from requisitions to this work record always runs first. The service
            // requisition lookup, when it runs, appends to the same collection.
            await this.GetLinkedRequisition(this.GetRequisitionWorkOrderParameter());

            // Service requisitions are fetched only when the entity reports at least one mapping.
            if (this.ServiceRequisitionMappedCount.HasValue && this.ServiceRequisitionMappedCount.Value > 0)
            {
                await this.GetLinkedRequisition(this.GetWorkOrderServiceRequisitionParameter());
            }

            this.RaisePropertyChanged(() => this.LinksCount);
        }

        /// <summary>
        /// This request looks up links where the work record is the source and an inspection order
        /// is the related side.
        /// </summary>
        private LinkedModuleDetailRequest GetWorkOrderServiceRequisitionParameter()
        {
            // For example, with a history id, the history association type and the history table
            // name are used; without one, the order book pair is used together with the work order
            // id.
            return new LinkedModuleDetailRequest
            {
                VesselId = this.VesId,
                SourceId = !string.IsNullOrWhiteSpace(this.PwhId) ? this.PwhId : this.PwoId,
                IsSource = false,
                AssociationTypeId = !string.IsNullOrWhiteSpace(this.PwhId) ? EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkHistoryServiceRequisition)
                    : EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrderServiceRequisition),
                SourceName = !string.IsNullOrWhiteSpace(this.PwhId) ? EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PlannedMaintenanceHistory)
                    : EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PlannedMaintenanceOrderbook),

                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionOrderbook)
            };
        }

        /// <summary>
        /// This request looks up links in the opposite direction, with the work record as the
        /// related side and IsSource set.
        /// </summary>
        private LinkedModuleDetailRequest GetRequisitionWorkOrderParameter()
        {
            // The same history or order book rule applies here, but the work record goes in
            // RelatedId rather than SourceId.
            return new LinkedModuleDetailRequest
            {
                VesselId = this.VesId,
                RelatedId = !string.IsNullOrWhiteSpace(this.PwhId) ? this.PwhId : this.PwoId,
                IsSource = true,
                AssociationTypeId = !string.IsNullOrWhiteSpace(this.PwhId) ? EnumsHelper.GetKeyValue(VesselModuleAssociationType.RequisitionWorkHistory)
                    : EnumsHelper.GetKeyValue(VesselModuleAssociationType.RequisitionWorkOrder),
                RelatedToName = !string.IsNullOrWhiteSpace(this.PwhId) ? EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PlannedMaintenanceHistory)
                    : EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PlannedMaintenanceOrderbook),
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionOrderbook)
            };
        }

        /// <summary>
        /// Creates the collection only when it is missing. GetLinkedRequisition relies on it
        /// existing before results are added.
        /// </summary>
        private void InitilizeLinkedRequisition()
        {
            if (this.LinkedRequisition == null)
            {
                this.LinkedRequisition = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>();
            }
        }

        /// <summary>
        /// Releases the items through the collection's Cleanup and sets the property to null, which
        /// raises a notice so bound views drop the old list.
        /// </summary>
        private void CleanupLinkedRequisition()
        {
            if (this.LinkedRequisition != null)
            {
                this.LinkedRequisition.Cleanup();
                this.LinkedRequisition = null;
            }
        }

        /// <summary>
        /// A null request does nothing and leaves the busy count unchanged.
        /// </summary>
        private async Task GetLinkedRequisition(LinkedModuleDetailRequest request)
        {
            if (request != null)
            {
                List<EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail> response = null;

                this.AddIsBusy();

                try
                {
                    // This reuses the token that is current now, rather than creating one, so it
                    // shares cancellation with other loads in progress.
                    var token = this.GetCurrentCancellationToken();
                    // If the call is cancelled, the exception is swallowed below and response
                    // stays null.
                    response = await VMService.DataService.InspectionManagerAPI.GetLinkedOrders(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                // An empty or cancelled response adds nothing, and the list is left as it was.
                if (response != null && response.Any())
                {
                    // Each added item carries the vessel id and shows its link type tag, so the
                    // two lookups stay apart in the list.
                    this.LinkedRequisition.AddRange(response.Select(x => new LinkedOrderRequisitionDetailViewModel(x, this.NavigationContext)
                    {
                        VesselId = this.VesId,
                        ShowLinkTypeTag = true
                    }));
                }
            }
        }

        /// <summary>
        /// Handlers, commands and child view models are released here before the base cleanup runs,
        /// so that the screen does not stay referenced after it closes.
        /// </summary>
        public override void Cleanup()
        {
            // Drops this view model's reference to the owner's callback.
            this.WorkDoneDateChanged = null;
            this._navigateViewPerformanceParametersCommand = null;

            // These go through property setters, so each assignment raises a change notice for
            // bound views.
            if (this.CbmParamtersList != null)
            {
                this.CbmParamtersList = null;
            }

            if (this.SelectedBeforeCondition != null)
            {
                this.SelectedBeforeCondition = null;
            }

            if (this.SelectedAfterCondition != null)
            {
                this.SelectedAfterCondition = null;
            }

            if (this.SelectedReason != null)
            {
                this.SelectedReason = null;
            }

            if (this.SelectedSymtom != null)
            {
                this.SelectedSymtom = null;
            }

            if (this.ComponentImageSource != null)
            {
                this.ComponentImageSource = null;
            }

            if (this.RelatedJobs != null)
            {
                // The list is emptied before the reference is dropped, so any other holder of the
                // same list sees it empty.
                this.RelatedJobs.Clear();
                this.RelatedJobs = null;
            }

            if (this.Attachments != null)
            {
                // The report attachments are cleared through Clear rather than passed through
                // Cleanup.
                this.Attachments.Clear();
                this.Attachments = null;
            }

            if (this.HseRisks != null)
            {
                this.HseRisks.Cleanup();
                this.HseRisks = null;
            }

            if (this.SparePartsUsed != null)
            {
                this.SparePartsUsed.Cleanup();
                this.SparePartsUsed = null;
            }

            if (this.RankHourDetails != null)
            {
                this.RankHourDetails.Cleanup();
                this.RankHourDetails = null;
            }

            // These fields are cleared directly, so no change notice is raised for them.
            if (this._mappedJsa != null)
            {
                this._mappedJsa.Cleanup();
                this._mappedJsa = null;
            }

            if (this._associatedJobs != null)
            {
                this._associatedJobs?.Cleanup();
                this._associatedJobs = null;
            }

            if (this._riskAssessment != null)
            {
                this._riskAssessment.Cleanup();
                this._riskAssessment = null;
            }

            if (this._linkedPermits != null)
            {
                this._linkedPermits.Cleanup();
                this._linkedPermits = null;
            }

            if (this._selectedSafetyPrecautions != null)
            {
                this._selectedSafetyPrecautions.Cleanup();
                this._selectedSafetyPrecautions = null;
            }

            if (this._riskAssessmentForNavigation != null)
            {
                this._riskAssessmentForNavigation = null;
            }

            if (this._ePermitsList != null)
            {
                this._ePermitsList.Cleanup();
                this._ePermitsList = null;
            }

            if (this._cowLinkedPermits != null)
            {
                if (this._cowLinkedPermits.Any())
                {
                    // Each permit is cleaned up before the list is emptied and dropped.
                    this._cowLinkedPermits.ForEach(x => x.Cleanup());
                    this._cowLinkedPermits.Clear();
                }

                this._cowLinkedPermits = null;
            }

            if (this._viewAccidentReportsCommand != null)
            {
                this._viewAccidentReportsCommand = null;
            }

            // Linked requisitions share the same release helper that is used before each reload.
            CleanupLinkedRequisition();

            this._navigateRescheduleHistoryCommand = null;
            this._viewHseCommand = null;
            this._viewReportEformCommand = null;

            // The base cleanup runs last, after the releases above.
            base.Cleanup();
        }
        /// <summary>
        /// Hook called by the CounterReading setter after a real change. If no other part of this
        /// partial class implements it, calling it has no effect.
        /// </summary>
        partial void OnCounterReadingChanged();
        /// <summary>
        /// Hook called by the WorkDoneDate setter after a real change. If no other part of this
        /// partial class implements it, calling it has no effect.
        /// </summary>
        partial void OnWorkDoneDateChanged();

        /// <summary>
        /// Lookup chosen for the before condition. The setter stores only this field and does not
        /// touch BeforeConditionId. It raises a notice even when the value is unchanged.
        /// </summary>
        public Lookup SelectedBeforeCondition
        {
            get { return _selectedBeforeCondition; }
            set
            {
                _selectedBeforeCondition = value;
                RaisePropertyChanged(() => SelectedBeforeCondition);
            }
        }

        /// <summary>
        /// Lookup chosen for the after condition. The setter stores only the field and raises a
        /// notice even when the value is unchanged.
        /// </summary>
        public Lookup SelectedAfterCondition
        {
            get { return _selectedAfterCondition; }
            set
            {
                _selectedAfterCondition = value;
                RaisePropertyChanged(() => SelectedAfterCondition);
            }
        }

        /// <summary>
        /// Lookup chosen for the reason. The setter stores only the field and does not write
        /// ReasonId.
        /// </summary>
        public Lookup SelectedReason
        {
            get { return _selectedReason; }
            set
            {
                _selectedReason = value;
                RaisePropertyChanged(() => SelectedReason);
            }
        }

        /// <summary>
        /// Used with PreviousReading for the per-day growth check in ValidateCounterReading. A null
        /// date turns that check off.
        /// </summary>
        public DateTime? PreviousDate
        {
            get { return _previousDate; }
            set
            {
                _previousDate = value;
                RaisePropertyChanged(() => PreviousDate);
            }
        }

        /// <summary>
        /// Lower bound for a new counter reading. Null skips every bound check in
        /// ValidateCounterReading.
        /// </summary>
        public int? PreviousReading
        {
            get { return _previousReading; }
            set
            {
                _previousReading = value;
                RaisePropertyChanged(() => PreviousReading);
            }
        }

        /// <summary>
        /// Upper bound when set. While it is null, only the lower bound applies.
        /// </summary>
        public int? MostRecentReading
        {
            get { return _mostRecentReading; }
            set
            {
                _mostRecentReading = value;
                RaisePropertyChanged(() => MostRecentReading);
            }
        }

        /// <summary>
        /// Set at start-up either from a positive saved reading or from the job's intervals and the
        /// component's counters.
        /// </summary>
        public bool ShowCounterRunningHours
        {
            get { return _showCounterRunningHours; }
            set
            {
                _showCounterRunningHours = value;
                RaisePropertyChanged(() => ShowCounterRunningHours);
            }
        }

        public bool ShowCounterRevolutions
        {
            get { return _showCounterRevolutions; }
            set
            {
                _showCounterRevolutions = value;
                RaisePropertyChanged(() => ShowCounterRevolutions);
            }
        }

        public bool ShowCounterEvents
        {
            get { return _showCounterEvents; }
            set
            {
                _showCounterEvents = value;
                RaisePropertyChanged(() => ShowCounterEvents);
            }
        }

        /// <summary>
        /// Normally set from the vessel configuration response once that request completes.
        /// </summary>
        public bool IsJobSurveyCodeVisible
        {
            get { return _isJobSurveyCodeVisible; }
            set
            {
                _isJobSurveyCodeVisible = value;
                RaisePropertyChanged(() => IsJobSurveyCodeVisible);
            }
        }

        /// <summary>
        /// This is a plain List, so adding or removing items raises no notice. ExecuteSave changes
        /// history ids on items already in it.
        /// </summary>
        public List<RelatedJobsDetailResponseViewModel> RelatedJobs
        {
            get { return _relatedJobs; }
            set
            {
                _relatedJobs = value;
                RaisePropertyChanged(() => RelatedJobs);
            }
        }

        /// <summary>
        /// OnInitialised subscribes only the collection it creates, so a collection assigned later
        /// through this setter gets no change handler from this class.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        /// <summary>
        /// Created only for thermographic analysis tasks and shares the attachment change handler.
        /// </summary>
        public DocumentDetailCollectionViewModel ImageAttachments
        {
            get { return _imageAttachments; }
            set
            {
                _imageAttachments = value;
                RaisePropertyChanged(() => ImageAttachments);
            }
        }

        /// <summary>
        /// Created for thermographic and vibration analysis tasks; no change handler is attached to
        /// it.
        /// </summary>
        public DocumentDetailCollectionViewModel ComponentImageSource
        {
            get { return _componentImageSource; }
            set
            {
                _componentImageSource = value;
                RaisePropertyChanged(() => ComponentImageSource);
            }
        }

        /// <summary>
        /// IsLeftHoursVisible is computed from this once, in OnInitialised, so later assignments
        /// here do not change that flag.
        /// </summary>
        public int? LeftHours
        {
            get { return _leftHours; }
            set
            {
                _leftHours = value;
                RaisePropertyChanged(() => LeftHours);
            }
        }

        /// <summary>
        /// Kept apart from the entity's WorkDoneDate. OnInitialised copies the date in only when it
        /// is set, and nothing in this class writes it back.
        /// </summary>
        public DateTime? ReportWorkDoneDate
        {
            get { return _reportWorkDoneDate; }
            set
            {
                _reportWorkDoneDate = value;
                RaisePropertyChanged(() => ReportWorkDoneDate);
            }
        }

        /// <summary>
        /// Released through its Cleanup in Cleanup.
        /// </summary>
        public SpecialisedObservableCollection<SearchPartResponseViewModel> SparePartsUsed
        {
            get { return _sparePartsUsed; }
            set
            {
                _sparePartsUsed = value;
                RaisePropertyChanged(() => SparePartsUsed);
            }
        }

        public SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> HseRisks
        {
            get { return _hseRisks; }
            set
            {
                _hseRisks = value;
                RaisePropertyChanged(() => HseRisks);
            }
        }

        /// <summary>
        /// True when a schedule task id is present at start-up.
        /// </summary>
        public bool IsPlannedWorkOrder
        {
            get { return _isPlannedWorkOrder; }
            set
            {
                _isPlannedWorkOrder = value;
                RaisePropertyChanged(() => IsPlannedWorkOrder);
            }
        }

        public SpecialisedObservableCollection<WorkOrderRankViewModel> RankHourDetails
        {
            get { return _rankHourDetails; }
            set
            {
                _rankHourDetails = value;
                RaisePropertyChanged(() => RankHourDetails);
            }
        }

        /// <summary>
        /// Reflects whether LeftHours had a value when OnInitialised ran.
        /// </summary>
        public bool IsLeftHoursVisible
        {
            get { return _isLeftHoursVisible; }
            set
            {
                _isLeftHoursVisible = value;
                RaisePropertyChanged(() => IsLeftHoursVisible);
            }
        }

        /// <summary>
        /// Built once by InitialiseMappedJsa with the work order, history and JSA ids current at
        /// that time.
        /// </summary>
        public MappedJsaCalloutViewModel MappedJsa
        {
            get { return _mappedJsa; }
            set
            {
                _mappedJsa = value;
                RaisePropertyChanged(() => MappedJsa);
            }
        }

        /// <summary>
        /// Filled by InitialiseAssociatedJobs only for orders without a schedule task id that do
        /// have a PorId.
        /// </summary>
        public SpecialisedObservableCollection<AssociatedJobViewModel> AssociatedJobs
        {
            get { return _associatedJobs; }
            set
            {
                _associatedJobs = value;
                RaisePropertyChanged(() => AssociatedJobs);
            }
        }

        public bool IsRunningHrsRangeWorkOrder
        {
            get { return _isRunningHrsRangeWorkOrder; }
            set
            {
                _isRunningHrsRangeWorkOrder = value;
                RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder);
            }
        }

        public bool IsCalendarRangeWorkOrder
        {
            get { return _isCalendarRangeWorkOrder; }
            set
            {
                _isCalendarRangeWorkOrder = value;
                RaisePropertyChanged(() => IsCalendarRangeWorkOrder);
            }
        }

        /// <summary>
        /// OnInitialised keeps this equal to the logical or of the two range flags; setting it
        /// directly bypasses that rule.
        /// </summary>
        public bool IsInRangeWorkOrder
        {
            get { return _isInRangeWorkOrder; }
            set
            {
                _isInRangeWorkOrder = value;
                RaisePropertyChanged(() => IsInRangeWorkOrder);
            }
        }

        /// <summary>
        /// Shown message for spare allocation. When both spare flags are set, the low stock text
        /// wins.
        /// </summary>
        public string AllocatedSpareText
        {
            get { return _allocatedSpareText; }
            set
            {
                _allocatedSpareText = value;
                RaisePropertyChanged(() => AllocatedSpareText);
            }
        }

        public bool IsUnplannedTask
        {
            get { return _isUnplannedTask; }
            set
            {
                _isUnplannedTask = value;
                RaisePropertyChanged(() => IsUnplannedTask);
            }
        }

        /// <summary>
        /// Band from GetRiskColor, set only when both the rating id and the factor are present.
        /// </summary>
        public KPI MaxRiskColor
        {
            get { return _maxRiskColor; }
            set
            {
                _maxRiskColor = value;
                RaisePropertyChanged(() => MaxRiskColor);
            }
        }

        /// <summary>
        /// Handed to the HSE view unchanged as the shared object.
        /// </summary>
        public SaveRiskAssessmentDetailRequest RiskAssessmentForNavigation
        {
            get { return _riskAssessmentForNavigation; }
            set
            {
                _riskAssessmentForNavigation = value;
                RaisePropertyChanged(() => RiskAssessmentForNavigation);
            }
        }

        public RiskAssessmentViewModel RiskAssessment
        {
            get { return _riskAssessment; }
            set
            {
                _riskAssessment = value;
                RaisePropertyChanged(() => RiskAssessment);
            }
        }

        /// <summary>
        /// Its entries that are not deleted count toward LinksCount.
        /// </summary>
        public CommonLinkedEPermitsCollectionViewModel EPermitsList
        {
            get { return _ePermitsList; }
            set
            {
                _ePermitsList = value;
                RaisePropertyChanged(() => EPermitsList);
            }
        }

        /// <summary>
        /// Setting this alone does not load permits; the load runs after the vessel configuration,
        /// or through GetLinkedEPermitsList.
        /// </summary>
        public bool ShowEPermit
        {
            get { return _showEPermit; }
            set
            {
                _showEPermit = value;
                RaisePropertyChanged(() => ShowEPermit);
            }
        }

        /// <summary>
        /// Every entry counts toward LinksCount, whether or not it is deleted.
        /// </summary>
        public List<LinkedWorkPlanningEPermitResponseViewModel> CowLinkedPermits
        {
            get { return _cowLinkedPermits; }
            set
            {
                _cowLinkedPermits = value;
                RaisePropertyChanged(() => CowLinkedPermits);
            }
        }

        /// <summary>
        /// True when the job requires an e-form and a parent template id exists.
        /// </summary>
        public bool ReportEformMappedToJob
        {
            get { return _reportEformMappedToJob; }
            set
            {
                _reportEformMappedToJob = value;
                RaisePropertyChanged(() => ReportEformMappedToJob);
            }
        }

        /// <summary>
        /// True when an e-form history id exists.
        /// </summary>
        public bool ReportEformHistoryAvailable
        {
            get { return _reportEformHistoryAvailable; }
            set
            {
                _reportEformHistoryAvailable = value;
                RaisePropertyChanged(() => ReportEformHistoryAvailable);
            }
        }

        /// <summary>
        /// The condition-based readings the reading step hands to the review step: the vibration
        /// points or the fuel oil sources, whichever the job measures.
        /// </summary>
        public object CbmParamtersList { get; set; }

        /// <summary>
        /// Replaced with a new collection before each requisition reload. Its count adds to
        /// LinksCount.
        /// </summary>
        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> LinkedRequisition
        {
            get { return _linkedRequisition; }
            set
            {
                _linkedRequisition = value;
                RaisePropertyChanged(() => LinkedRequisition);
            }
        }

        /// <summary>
        /// Entity-backed like the other pass-through properties: returns null and ignores
        /// assignment when there is no entity, and marks the entity dirty only on a real change.
        /// </summary>
        public string WorkPlanningId
        {
            get { return Entity != null ? Entity.WorkPlanningId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkPlanningId, value))
                    {
                        Entity.WorkPlanningId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkPlanningId);
                }
            }
        }
        private bool _canNavigateViewPerformanceParameters;
        private Lookup _selectedSymtom;
        public bool IsViewTrendButtonVisible
        {
            get { return _isViewTrendButtonVisible; }
            set
            {
                _isViewTrendButtonVisible = value;
                RaisePropertyChanged(() => IsViewTrendButtonVisible);
            }
        }

        /// <summary>
        /// Entity-backed due date for the report. OnInitialised sets it from DueDate when a due
        /// date exists. It returns default(DateTime) without an entity.
        /// </summary>
        public DateTime RWDDueDate
        {
            get { return Entity != null ? Entity.RWDDueDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RWDDueDate, value))
                    {
                        Entity.RWDDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RWDDueDate);
                }
            }
        }

        public bool CanNavigateViewPerformanceParameters
        {
            get { return _canNavigateViewPerformanceParameters; }
            set
            {
                _canNavigateViewPerformanceParameters = value;
                RaisePropertyChanged(() => CanNavigateViewPerformanceParameters);
            }
        }

        /// <summary>
        /// Lookup chosen for the symptom. The setter stores only the field and does not write
        /// SymptomId.
        /// </summary>
        public Lookup SelectedSymtom
        {
            get { return _selectedSymtom; }
            set
            {
                _selectedSymtom = value;
                RaisePropertyChanged(() => SelectedSymtom);
            }
        }

        /// <summary>
        /// Wraps a fresh, empty ReportWorkOrder, so OnInitialised sees blank ids and takes the new
        /// report path for counters and attachments.
        /// </summary>
        public ReportWorkOrderViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new ReportWorkOrder(), context, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a loaded entity and runs OnInitialised on it right away.
        /// </summary>
        public ReportWorkOrderViewModel(ReportWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Passes the dirty marking and validate-on-change choices to the base before OnInitialised
        /// runs.
        /// </summary>
        public ReportWorkOrderViewModel(ReportWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty, bool validateOnPropertyChanged)
            : base(entity, context, false, isStartMarkingDirty, validateOnPropertyChanged)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so collections, flags, validations and background loads are not set
        /// up on this instance.
        /// </summary>
        public ReportWorkOrderViewModel()
        {
        }

        private bool _hasEpermitMenuAccessValue;

        /// <summary>
        /// MvvmLight's Set raises the notice only when the value changes, unlike the hand-written
        /// setters above, which raise it on every assignment.
        /// </summary>
        public bool HasEpermitMenuAccess
        {
            get { return _hasEpermitMenuAccessValue; }
            set { Set(() => HasEpermitMenuAccess, ref _hasEpermitMenuAccessValue, value); }
        }

        private bool _hasLastHistoricalReadingValue;

        public bool HasLastHistoricalReading
        {
            get { return _hasLastHistoricalReadingValue; }
            set { Set(() => HasLastHistoricalReading, ref _hasLastHistoricalReadingValue, value); }
        }

        private bool _hasSecondLastHistoricalReadingValue;

        public bool HasSecondLastHistoricalReading
        {
            get { return _hasSecondLastHistoricalReadingValue; }
            set { Set(() => HasSecondLastHistoricalReading, ref _hasSecondLastHistoricalReadingValue, value); }
        }

        private bool _isCbmTaskValue;

        public bool IsCbmTask
        {
            get { return _isCbmTaskValue; }
            set { Set(() => IsCbmTask, ref _isCbmTaskValue, value); }
        }

        private bool _isFromBreakInPassageValue;

        /// <summary>
        /// Stored flag with a change notice; the break-in-passage rules themselves come from
        /// ValidationForBreakInPassage.
        /// </summary>
        public bool IsFromBreakInPassage
        {
            get { return _isFromBreakInPassageValue; }
            set { Set(() => IsFromBreakInPassage, ref _isFromBreakInPassageValue, value); }
        }

        private bool _isInEditModeValue;

        public bool IsInEditMode
        {
            get { return _isInEditModeValue; }
            set { Set(() => IsInEditMode, ref _isInEditModeValue, value); }
        }

        private bool _isOtherSafetyPrecautionEnabledValue;

        public bool IsOtherSafetyPrecautionEnabled
        {
            get { return _isOtherSafetyPrecautionEnabledValue; }
            set { Set(() => IsOtherSafetyPrecautionEnabled, ref _isOtherSafetyPrecautionEnabledValue, value); }
        }

        private EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters _jobTaskNameValue;

        public EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters JobTaskName
        {
            get { return _jobTaskNameValue; }
            set { Set(() => JobTaskName, ref _jobTaskNameValue, value); }
        }

        private DateTime? _lastHistoricalReadingDateValue;

        public DateTime? LastHistoricalReadingDate
        {
            get { return _lastHistoricalReadingDateValue; }
            set { Set(() => LastHistoricalReadingDate, ref _lastHistoricalReadingDateValue, value); }
        }

        private string _latestReportEFormIdValue;

        public string LatestReportEFormId
        {
            get { return _latestReportEFormIdValue; }
            set { Set(() => LatestReportEFormId, ref _latestReportEFormIdValue, value); }
        }

        private int _linkedHazoccCountValue;

        public int LinkedHazoccCount
        {
            get { return _linkedHazoccCountValue; }
            set { Set(() => LinkedHazoccCount, ref _linkedHazoccCountValue, value); }
        }

        /// <summary>
        /// Cleanup releases this collection through its backing field, without a change notice.
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.WorkPlanning.LinkedWorkPlanningEPermitResponseViewModel> LinkedPermits
        {
            get { return _linkedPermits; }
            set { Set(() => LinkedPermits, ref _linkedPermits, value); }
        }

        private int _mappedHseCountValue;

        public int MappedHseCount
        {
            get { return _mappedHseCountValue; }
            set { Set(() => MappedHseCount, ref _mappedHseCountValue, value); }
        }

        private int _mappedJsaCountValue;

        public int MappedJsaCount
        {
            get { return _mappedJsaCountValue; }
            set { Set(() => MappedJsaCount, ref _mappedJsaCountValue, value); }
        }

        private DateTime? _mostRecentDateValue;

        public DateTime? MostRecentDate
        {
            get { return _mostRecentDateValue; }
            set { Set(() => MostRecentDate, ref _mostRecentDateValue, value); }
        }

        private int? _mostRecentEventReadingValue;

        public int? MostRecentEventReading
        {
            get { return _mostRecentEventReadingValue; }
            set { Set(() => MostRecentEventReading, ref _mostRecentEventReadingValue, value); }
        }

        private DateTime? _mostRecentEventReadingDateValue;

        public DateTime? MostRecentEventReadingDate
        {
            get { return _mostRecentEventReadingDateValue; }
            set { Set(() => MostRecentEventReadingDate, ref _mostRecentEventReadingDateValue, value); }
        }

        private int? _mostRecentRevolutionReadingValue;

        public int? MostRecentRevolutionReading
        {
            get { return _mostRecentRevolutionReadingValue; }
            set { Set(() => MostRecentRevolutionReading, ref _mostRecentRevolutionReadingValue, value); }
        }

        private DateTime? _mostRecentRevolutionReadingDateValue;

        public DateTime? MostRecentRevolutionReadingDate
        {
            get { return _mostRecentRevolutionReadingDateValue; }
            set { Set(() => MostRecentRevolutionReadingDate, ref _mostRecentRevolutionReadingDateValue, value); }
        }

        /// <summary>
        /// The break-in-passage rule reads the backing field each time it is evaluated, so a new
        /// value here applies from the next evaluation.
        /// </summary>
        public DateTime? NoonEndDate
        {
            get { return _noonEndDate; }
            set { Set(() => NoonEndDate, ref _noonEndDate, value); }
        }

        /// <summary>
        /// Lower bound for the work done date during a break in passage. Null removes that bound.
        /// </summary>
        public DateTime? NoonStartDate
        {
            get { return _noonStartDate; }
            set { Set(() => NoonStartDate, ref _noonStartDate, value); }
        }

        private string _otherSafetyPrecautionValue;

        public string OtherSafetyPrecaution
        {
            get { return _otherSafetyPrecautionValue; }
            set { Set(() => OtherSafetyPrecaution, ref _otherSafetyPrecautionValue, value); }
        }

        private string _otherSymptomsValue;

        public string OtherSymptoms
        {
            get { return _otherSymptomsValue; }
            set { Set(() => OtherSymptoms, ref _otherSymptomsValue, value); }
        }

        private bool _pmsWorkOrdersCanUseRiskAssessmentValue;

        public bool PmsWorkOrdersCanUseRiskAssessment
        {
            get { return _pmsWorkOrdersCanUseRiskAssessmentValue; }
            set { Set(() => PmsWorkOrdersCanUseRiskAssessment, ref _pmsWorkOrdersCanUseRiskAssessmentValue, value); }
        }

        private int? _previousEventReadingValue;

        public int? PreviousEventReading
        {
            get { return _previousEventReadingValue; }
            set { Set(() => PreviousEventReading, ref _previousEventReadingValue, value); }
        }

        private DateTime? _previousEventReadingDateValue;

        public DateTime? PreviousEventReadingDate
        {
            get { return _previousEventReadingDateValue; }
            set { Set(() => PreviousEventReadingDate, ref _previousEventReadingDateValue, value); }
        }

        private int? _previousRevolutionReadingValue;

        public int? PreviousRevolutionReading
        {
            get { return _previousRevolutionReadingValue; }
            set { Set(() => PreviousRevolutionReading, ref _previousRevolutionReadingValue, value); }
        }

        private DateTime? _previousRevolutionReadingDateValue;

        public DateTime? PreviousRevolutionReadingDate
        {
            get { return _previousRevolutionReadingDateValue; }
            set { Set(() => PreviousRevolutionReadingDate, ref _previousRevolutionReadingDateValue, value); }
        }

        private EvraTo.Contracts.Custom.Forms.FormAssignmentResponse _reportFormAssignmentValue;

        public EvraTo.Contracts.Custom.Forms.FormAssignmentResponse ReportFormAssignment
        {
            get { return _reportFormAssignmentValue; }
            set { Set(() => ReportFormAssignment, ref _reportFormAssignmentValue, value); }
        }

        private string _reportedConditionValue;

        public string ReportedCondition
        {
            get { return _reportedConditionValue; }
            set { Set(() => ReportedCondition, ref _reportedConditionValue, value); }
        }

        private string _reportedConditionColor;

        public string ReportedConditionColor
        {
            get { return _reportedConditionColor; }
            set { Set(() => ReportedConditionColor, ref _reportedConditionColor, value); }
        }

        private DateTime? _secondLastHistoricalReadingDateValue;

        public DateTime? SecondLastHistoricalReadingDate
        {
            get { return _secondLastHistoricalReadingDateValue; }
            set { Set(() => SecondLastHistoricalReadingDate, ref _secondLastHistoricalReadingDateValue, value); }
        }

        /// <summary>
        /// Cleanup releases this collection through its backing field, without a change notice.
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.SafetyPrecautionWrapper> SelectedSafetyPrecautions
        {
            get { return _selectedSafetyPrecautions; }
            set { Set(() => SelectedSafetyPrecautions, ref _selectedSafetyPrecautions, value); }
        }

        private bool _showOldHseDetailsValue;

        public bool ShowOldHseDetails
        {
            get { return _showOldHseDetailsValue; }
            set { Set(() => ShowOldHseDetails, ref _showOldHseDetailsValue, value); }
        }

        private bool _showOtherSymptomValue;

        public bool ShowOtherSymptom
        {
            get { return _showOtherSymptomValue; }
            set { Set(() => ShowOtherSymptom, ref _showOtherSymptomValue, value); }
        }

        private bool _showRiskAssessmentValue;

        public bool ShowRiskAssessment
        {
            get { return _showRiskAssessmentValue; }
            set { Set(() => ShowRiskAssessment, ref _showRiskAssessmentValue, value); }
        }

        private string _symptomsObservedValue;

        public string SymptomsObserved
        {
            get { return _symptomsObservedValue; }
            set { Set(() => SymptomsObserved, ref _symptomsObservedValue, value); }
        }

        private float? _totalManHoursValue;

        public float? TotalManHours
        {
            get { return _totalManHoursValue; }
            set { Set(() => TotalManHours, ref _totalManHoursValue, value); }
        }

        private string _workPlanningStatusIdValue;

        public string WorkPlanningStatusId
        {
            get { return _workPlanningStatusIdValue; }
            set { Set(() => WorkPlanningStatusId, ref _workPlanningStatusIdValue, value); }
        }

        private bool _isHseRequiredValue;

        public bool IsHseRequired
        {
            get { return _isHseRequiredValue; }
            set { Set(() => IsHseRequired, ref _isHseRequiredValue, value); }
        }
    }
}
