/*
 * Wraps a LinkedWorkOrderDetail entity for binding. The first block of properties passes each
 * value through to the entity and marks the wrapper dirty on a real change, while later properties
 * hold view-only flags and text that never touch the entity. SetDetails derives the display flags
 * (due-date band, reschedule kind, range interval, CBM, rounds and defect) from the entity fields,
 * so it has to run after those fields are filled; no other member of this class computes them.
 * Every constructor builds a MappedJsaCalloutViewModel once, from the work order and JSA values
 * present at that moment. Lazily created commands open reschedule history, the job view or the
 * work order, or unlink the row. Unlinking either flags the row deleted and hands off through
 * OnDeletedChanged, or deletes the association on the server and reports through
 * OnWorkOrderUnmapped and a messenger broadcast.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Common;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.VesselSharedService;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
    using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;

    /// <summary>
    /// Linked Work Order Detail ViewModel
    /// </summary>
    public partial class LinkedWorkOrderDetailViewModel : BaseEntityWrapper<LinkedWorkOrderDetail>
    {
        #region Public Properties
        /// <summary>
        /// Every entity-backed property in this region follows the same pattern. The getter yields
        /// null while Entity is null, and the setter then drops the value without storing it. When
        /// Entity exists, AddConditionalIsDirty runs only if object.Equals finds the value changed.
        /// RaisePropertyChanged still fires on every assignment, including one that repeats the
        /// current value.
        /// </summary>
        public string SourceId
        {
            get { return Entity != null ? Entity.SourceId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SourceId);
                }
            }
        }

        /// <summary>
        /// VmaId is also the server-side key for unlinking. UnlinkWorkOrder attempts the server
        /// delete only when it is non-blank, and DeleteWorkModuleModuleAssociationAsync sends it in
        /// the request.
        /// </summary>
        public string VmaId
        {
            get { return Entity != null ? Entity.VmaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VmaId);
                }
            }
        }

        /// <summary>
        /// WorkOrderId is read by every navigation path except the two defect routes. It is also
        /// handed to the JSA callout during construction, so a value assigned afterwards reaches
        /// navigation but not the existing callout.
        /// </summary>
        public string WorkOrderId
        {
            get { return Entity != null ? Entity.WorkOrderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkOrderId);
                }
            }
        }

        public string WorkOrderName
        {
            get { return Entity != null ? Entity.WorkOrderName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderName, value))
                    {
                        Entity.WorkOrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkOrderName);
                }
            }
        }

        /// <summary>
        /// A null due date is treated by SetDetails the same as a date on or after today, and sets
        /// IsDue. object.Equals compares the boxed nullable values, so assigning null over null
        /// counts as unchanged and does not mark the wrapper dirty.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity?.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DueDate);
                }
            }
        }

        public string JobTypeId
        {
            get { return Entity != null ? Entity.JobTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobTypeId);
                }
            }
        }

        public string JobTypeShortCode
        {
            get { return Entity != null ? Entity.JobTypeShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobTypeShortCode);
                }
            }
        }

        public string JobTypeDescription
        {
            get { return Entity != null ? Entity.JobTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobTypeDescription);
                }
            }
        }

        /// <summary>
        /// Besides display, StatusId decides the last branch of NavigateToWorkOrder. That command
        /// opens the unplanned work order view only when PstId is blank and StatusId equals the
        /// Unplanned JobStatus key.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusShortCode);
                }
            }
        }

        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }


        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        public string ResponsibilityRankShortCode
        {
            get { return Entity != null ? Entity.ResponsibilityRankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibilityRankShortCode, value))
                    {
                        Entity.ResponsibilityRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ResponsibilityRankShortCode);
                }
            }
        }

        public string ResponsibilityRankDescription
        {
            get { return Entity != null ? Entity.ResponsibilityRankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibilityRankDescription, value))
                    {
                        Entity.ResponsibilityRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ResponsibilityRankDescription);
                }
            }
        }

        /// <summary>
        /// IntervalTypeId is read under two enum types. SetDetails compares it with the
        /// ScheduleJobIntervalType range keys to set the range flags, while
        /// NavigateRescheduleHistory compares it with JobIntervalType keys to decide the isCurrent
        /// argument.
        /// </summary>
        public string IntervalTypeId
        {
            get { return Entity != null ? Entity.IntervalTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalTypeId);
                }
            }
        }

        public string IntervalTypeShortCode
        {
            get { return Entity != null ? Entity.IntervalTypeShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalTypeShortCode, value))
                    {
                        Entity.IntervalTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalTypeShortCode);
                }
            }
        }

        public string IntervalTypeDescription
        {
            get { return Entity != null ? Entity.IntervalTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalTypeDescription, value))
                    {
                        Entity.IntervalTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalTypeDescription);
                }
            }
        }

        public int? IntervalValue
        {
            get { return Entity?.IntervalValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalValue);
                }
            }
        }

        public int? IntervalToValue
        {
            get { return Entity?.IntervalToValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalToValue, value))
                    {
                        Entity.IntervalToValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalToValue);
                }
            }
        }

        /// <summary>
        /// A non-blank PstId selects the planned-maintenance route in NavigateToWorkOrder. Both
        /// that route and NavigateToJobView pass PstId as ScheduleTaskId.
        /// </summary>
        public string PstId
        {
            get { return Entity != null ? Entity.PstId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PstId);
                }
            }
        }

        /// <summary>
        /// PgrId is passed only as the CategoryId entry of the unplanned work order request
        /// dictionary.
        /// </summary>
        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PgrId);
                }
            }
        }

        /// <summary>
        /// PtrId is sent as ComponentId to the planned-maintenance routes, and as a positional
        /// argument to the defect editor.
        /// </summary>
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        public string JobId
        {
            get { return Entity != null ? Entity.JobId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobId);
                }
            }
        }

        /// <summary>
        /// IndicationTypeId feeds three flags in SetDetails (CBM triggered, rounds icon, defect)
        /// and the defect check in NavigateRescheduleHistory. Each comparison rejects blank values
        /// first, so a null or whitespace value yields false for all three flags and sends
        /// reschedule history down the non-defect route.
        /// </summary>
        public string IndicationTypeId
        {
            get { return Entity != null ? Entity.IndicationTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndicationTypeId, value))
                    {
                        Entity.IndicationTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IndicationTypeId);
                }
            }
        }

        public int? RescheduleCount
        {
            get { return Entity?.RescheduleCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RescheduleCount);
                }
            }
        }

        /// <summary>
        /// DwoId identifies the defect record. NavigateRescheduleHistory passes it for defect work
        /// orders. NavigateToWorkOrder takes the defect route only when DwoId is non-blank and
        /// IsDefectWorkOrder is true.
        /// </summary>
        public string DwoId
        {
            get { return Entity != null ? Entity.DwoId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DwoId);
                }
            }
        }

        /// <summary>
        /// ParentPtrId is stored and bound like the other entity fields, but no method of this
        /// class reads it.
        /// </summary>
        public string ParentPtrId
        {
            get { return Entity != null ? Entity.ParentPtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentPtrId, value))
                    {
                        Entity.ParentPtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentPtrId);
                }
            }
        }

        public string RelatedToId
        {
            get { return Entity != null ? Entity.RelatedToId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelatedToId, value))
                    {
                        Entity.RelatedToId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RelatedToId);
                }
            }
        }

        #endregion Public Properties

        #region ViewModel Public Properties

        /// <summary>
        /// The status
        /// </summary>
        private string _status;

        /// <summary>
        /// Is work order is Due
        /// </summary>
        private bool _isDue;

        /// <summary>
        /// Is CBM Triggered Job
        /// </summary>
        private bool _isCBMTriggeredJob;

        /// <summary>
        /// The mapped jsa
        /// </summary>
        MappedJsaCalloutViewModel _mappedJsa;

        /// <summary>
        /// Show Rounds Job Icon when is rounds job is true
        /// </summary>
        private bool _hasRoundsJobIcon;

        /// <summary>
        /// Is work order is post due date
        /// </summary>
        private bool _isOverDueVisible;

        /// <summary>
        /// Show if work order due date if below from current month and year
        /// </summary>
        private bool _isOverduePeriodVisible;

        /// <summary>
        /// Is Planned Threshold
        /// </summary>
        private bool _isPlanned;

        /// <summary>
        /// Is Postponement WO
        /// </summary>
        private bool _isPostponementWO;

        /// <summary>
        /// Is Rescheduled
        /// </summary>
        private bool _isRescheduled;

        /// <summary>
        /// Is Rescheduled or Planned
        /// </summary>
        private bool _isPlannedOrRescheduled;

        /// <summary>
        /// Rescheduled request number and Status id
        /// </summary>
        private string _rescheduleReqNoAndStatus;

        /// <summary>
        /// Is Individual Running HRS Range Work Order
        /// </summary>
        private bool _isRunningHrsRangeWorkOrder;

        /// <summary>
        /// Is Individual Calendar Range Work Order
        /// </summary>
        private bool _isCalendarRangeWorkOrder;

        /// <summary>
        /// Is In Range Work Order
        /// </summary>
        private bool _isInRangeWorkOrder;

        /// <summary>
        /// Is Triggered Job
        /// </summary>
        private bool _isTriggeredJob;

        /// <summary>
        /// The mapped jsa id
        /// </summary>
        private string _mappedJsaId;

        /// <summary>
        /// The jsa required
        /// </summary>
        private bool _jsaRequired;

        /// <summary>
        /// The jsa permit required
        /// </summary>
        private bool _jsaPermitRequired;

        /// <summary>
        /// Is critical
        /// </summary>
        private bool _isCritical;

        /// <summary>
        /// The reschedule type
        /// </summary>
        private string _rescueduleType;

        /// <summary>
        /// Is deleted
        /// </summary>
        private bool _isDeleted;

        /// <summary>
        /// The vessel identifier
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The additional detail
        /// </summary>
        private string _additionalDetail;

        /// <summary>
        /// The additional detail row identifier
        /// </summary>
        private Guid _additionalDetailRowIdentifier;

        /// <summary>
        /// Is Defect Work Order
        /// </summary>
        private bool _isDefectWorkOrder;

        /// <summary>
        /// Is Link
        /// </summary>
        private bool _isLink;

        /// <summary>
        /// Duplicate links detail
        /// </summary>
        private List<Framework.Common.Model.Marine.ManagementOfChange.MOCLinksDetail> _duplicateLinks;

        /// <summary>
        /// The association type identifier
        /// </summary>
        private string _associationTypeId;

        /// <summary>
        /// The is final delete
        /// </summary>
        private bool _isFinalDelete;

        /// <summary>
        /// Action on deleted changed
        /// </summary>
        public Action OnDeletedChanged;

        #region Command

        /// <summary>
        /// Property for reschedule history command
        /// </summary>
        private RelayCommand _navigateRescheduleHistoryCommand;

        /// <summary>
        /// Property for navigate to job view command
        /// </summary>
        private RelayCommand _navigateToJobViewCommand;

        /// <summary>
        /// The navigate to work dorder
        /// </summary>
        private RelayCommand _navigateToWorkdOrderCommand;

        /// <summary>
        /// The unlink command
        /// </summary>
        private RelayCommand _unlinkCommand;

        /// <summary>
        /// Action on unmapped work order
        /// </summary>
        public Action<bool> OnWorkOrderUnmapped;

        #endregion Command

        #endregion ViewModel Public Properties

        #region Constructor

        /// <summary>
        /// Starts from a fresh, empty LinkedWorkOrderDetail, so the entity-backed properties return
        /// whatever that new instance holds until the caller assigns values. This constructor
        /// passes true as the third base argument, the other entity-taking constructor with
        /// isStartMarkingDirty passes false, and the remaining one passes only entity and context.
        /// </summary>
        public LinkedWorkOrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LinkedWorkOrderDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised builds the JSA callout now, from whatever MappedJsaId, JsaRequired and
            // JsaPermitRequired hold at this point. Assigning them later does not rebuild it,
            // because InitialiseMappedJsa returns early once a callout exists.
            this.OnInitialised();
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether this instance is linked to task.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is linked to task; otherwise, <c>false</c>.
        /// </value>
        public bool IsLinkedToTask
        {
            // A null list and an empty list both give false; otherwise the result is true if any
            // entry has IsTask set. The DuplicateLinks setter raises only its own name, so a
            // binding to this property is not told by that setter when the list is replaced.
            get { return this.DuplicateLinks != null && this.DuplicateLinks.Any(x => x.IsTask); }
        }

        #region Commands

        /// <summary>
        /// Gets the navigate reschedule history command.
        /// </summary>
        public RelayCommand NavigateRescheduleHistoryCommand
        {
            get
            {
                // Created on first read and cached in the field, so all bindings share one
                // instance. After Cleanup nulls the field, the next read builds a new command
                // instead of returning null.
                return _navigateRescheduleHistoryCommand ?? (_navigateRescheduleHistoryCommand = new RelayCommand(NavigateRescheduleHistory));
            }
        }

        public RelayCommand NavigateToJobViewCommand
        {
            get
            {
                // Same lazy caching. NavigateToJobView needs VesselId assigned on this wrapper
                // beforehand, because SetVesselDetails updates only the callout.
                return _navigateToJobViewCommand ?? (_navigateToJobViewCommand = new RelayCommand(NavigateToJobView));
            }
        }

        public RelayCommand NavigateToWorkOrderCommand
        {
            get
            {
                // Same lazy caching. The route NavigateToWorkOrder takes depends on
                // IsDefectWorkOrder, PstId and StatusId as they stand when the command executes.
                return _navigateToWorkdOrderCommand ?? (_navigateToWorkdOrderCommand = new RelayCommand(NavigateToWorkOrder));
            }
        }

        public RelayCommand UnlinkCommand
        {
            get
            {
                // Same lazy caching. The unlink path is chosen by IsFinalDelete and VmaId as they
                // stand when the user confirms the dialog, not when the command is created.
                return _unlinkCommand ?? (_unlinkCommand = new RelayCommand(UnlinkWorkOrder));
            }
        }

        #endregion Commands

        #endregion Public Properties

        #region Public Method

        /// <summary>
        /// Sets the details.
        /// </summary>
        public void SetDetails()
        {
            // Bands the due date against the first day of the current month and today. For
            // example, if today is day 15, a due date on days 1 to 14 of this month sets
            // IsOverDueVisible, and any date in an earlier month sets IsOverduePeriodVisible. Day
            // 15 or later, or no date, sets IsDue. These branches only assign true; nothing here
            // clears a flag set by an earlier call.
            if (this.DueDate.HasValue && this.DueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && this.DueDate.Value.Date < DateTime.Now.Date)
            {
                this.IsOverDueVisible = true;
            }
            else if (this.DueDate.HasValue && this.DueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                this.IsOverduePeriodVisible = true;
            }
            else
            {
                this.IsDue = true;
            }

            // The CBM flag is assigned on every call, and is true only when IndicationTypeId is
            // non-blank and equals the CBM_Triggered key. Unlike the due-date flags, it can
            // therefore return to false on a later call.
            IsCBMTriggeredJob = !string.IsNullOrWhiteSpace(this.IndicationTypeId) && this.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.CBM_Triggered);

            // The reschedule flags are recomputed only when RescheduleType is non-blank; when it
            // is blank they keep their prior values, which are false on a fresh instance. The
            // fields are written directly and then raised by name, bypassing the setters. This is
            // also the only way IsPostponememtWO gets a value, because that property has no
            // setter.
            if (!string.IsNullOrWhiteSpace(RescheduleType))
            {
                _isPlanned = RescheduleType == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.PlannedFor);
                RaisePropertyChanged(() => this.IsPlanned);

                _isPostponementWO = RescheduleType == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.PostponeWorkOrder);
                RaisePropertyChanged(() => this.IsPostponememtWO);


                // ReportPerformance and PostponeViaMOC count as rescheduled here, alongside
                // Reschedule itself. All three are checked against the same RescheduleType string.
                _isRescheduled = RescheduleType == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.Reschedule) ||
                                 RescheduleType == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.ReportPerformance) ||
                                 RescheduleType == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.PostponeViaMOC);
                RaisePropertyChanged(() => this.IsRescheduled);

                _isTriggeredJob = RescheduleType == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.Triggered);
                RaisePropertyChanged(() => this.IsTriggeredJob);

                // Set for any non-blank RescheduleType, even one that matches none of the kinds
                // tested above. It is never set back to false in this method.
                _isPlannedOrRescheduled = true;
                RaisePropertyChanged(() => this.IsPlannedOrRescheduled);
            }

            // Copies Status as it stands at this moment. A later change to Status does not reach
            // RescheduleReqNoAndStatus unless SetDetails runs again.
            _rescheduleReqNoAndStatus = Status;
            RaisePropertyChanged(() => this.RescheduleReqNoAndStatus);

            // An IntervalTypeId equal to the RunningHoursRange key gives
            // IsRunningHrsRangeWorkOrder true and IsCalendarRangeWorkOrder false, which makes
            // IsInRangeWorkOrder true. The combined flag must be computed after both parts,
            // because it reads their backing fields.
            _isRunningHrsRangeWorkOrder = !string.IsNullOrWhiteSpace(this.IntervalTypeId) && this.IntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
            RaisePropertyChanged(() => this.IsRunningHrsRangeWorkOrder);

            _isCalendarRangeWorkOrder = !string.IsNullOrWhiteSpace(this.IntervalTypeId) && this.IntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
            RaisePropertyChanged(() => this.IsCalendarRangeWorkOrder);

            _isInRangeWorkOrder = _isCalendarRangeWorkOrder || _isRunningHrsRangeWorkOrder;
            RaisePropertyChanged(() => this.IsInRangeWorkOrder);


            // Rounds-icon logic is kept in its own method, and this is its only caller in the
            // class.
            this.CheckHasRoundsJobIcon();

            // IsDefectWorkOrder is computed only here. NavigateToWorkOrder reads this property
            // rather than IndicationTypeId, so that command takes the defect route only after
            // SetDetails has run.
            this.IsDefectWorkOrder = !string.IsNullOrWhiteSpace(this.IndicationTypeId) && this.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect);
        }
        #endregion Public Method

        #region Private Method

        /// <summary>
        /// Navigates the reschedule history.
        /// </summary>
        private void NavigateRescheduleHistory()
        {
            // Tests IndicationTypeId directly rather than IsDefectWorkOrder, so this route does
            // not depend on SetDetails having run. The defect path passes DwoId; every other work
            // order goes to the planned-maintenance reschedule detail by WorkOrderId.
            if (!string.IsNullOrWhiteSpace(this.IndicationTypeId) && this.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect))
            {
                this.VMService.ModuleNavigationService.DefectManager.NavigateDefectRescheduleHistory(this.NavigationContext, this.DwoId);
            }
            else
            {
                // isCurrent is true when IntervalTypeId matches the PlannedFor, Reschedule or
                // Postpone key of JobIntervalType. It is passed with WorkOrderId, null and true as
                // the remaining arguments of the reschedule detail navigation.
                var isCurrent = this.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.PlannedFor) ||
                                this.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Reschedule) ||
                                this.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Postpone);

                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(this.NavigationContext, this.WorkOrderId, null, true, isCurrent);
            }
        }

        private void OnInitialised()
        {
            // The only initialisation step is building the JSA callout. Every constructor calls
            // this method.
            InitialiseMappedJsa();
        }

        /// <summary>
        /// Initialises the mapped jsa.
        /// </summary>
        private void InitialiseMappedJsa()
        {
            // Runs only while no callout exists, so repeated calls keep the first instance. After
            // Cleanup has nulled the field, a further call would build a new one.
            if (this._mappedJsa == null)
            {

                // The second argument is passed as null. The JSA values come from this wrapper's
                // own backing fields, not from the entity, while WorkOrderId comes from the
                // entity.
                MappedJsa = new MappedJsaCalloutViewModel(this.NavigationContext, this.WorkOrderId, null, this.MappedJsaId, this.JsaRequired, this.JsaPermitRequired);
            }
        }

        /// <summary>
        /// Sets the vessel details.
        /// </summary>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="vesselName">Name of the vessel.</param>
        public void SetVesselDetails(string vesselId, string vesselName)
        {
            // Only the callout receives the vessel. This wrapper's VesselId, used by the
            // navigation routes and by the unlink request, is left unchanged. The method does
            // nothing once Cleanup has cleared the callout.
            if (this._mappedJsa != null)
            {
                this._mappedJsa.VesselId = vesselId;
                this._mappedJsa.VesselName = vesselName;
            }
        }

        /// <summary>
        /// Checks the if show rounds job icon.
        /// </summary>
        private void CheckHasRoundsJobIcon()
        {
            // Assigned on every call from SetDetails, so it follows the current IndicationTypeId.
            // It is true only for the TasksOnRounds key.
            this.HasRoundsJobIcon = !string.IsNullOrWhiteSpace(this.IndicationTypeId) && this.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.TasksOnRounds);

        }

        /// <summary>
        /// Navigates to job view.
        /// </summary>
        private void NavigateToJobView()
        {
            // Builds the planned-maintenance parameter from this row: WorkOrderId, PstId as
            // ScheduleTaskId, PtrId as ComponentId, the wrapper's ID as ParentId, and VesselId
            // wrapped as a vessel-type UserMenuItem. NavigateToWorkOrder's planned-maintenance
            // branch builds the same shape, so keep the two in step when editing.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(new PMSNavigationParameter()
            {
                WorkOrderId = this.WorkOrderId,
                ScheduleTaskId = this.PstId,
                ComponentId = this.PtrId,
                ParentId = this.ID,
                ShowBlueRibbonActions = true,
                SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                {
                    Identifier = this.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                }
            });
        }

        /// <summary>
        /// Unlinks the work order.
        /// </summary>
        private void UnlinkWorkOrder()
        {
            // The answer arrives as a nullable bool in a callback. Only an explicit true proceeds;
            // false or null leaves the link untouched and raises nothing.
            this.VMService.DialogService.Confirm("Do you want to unlink selected link?", confirmed =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    // Server deletion needs both IsFinalDelete and a non-blank VmaId. Otherwise
                    // the row is only flagged deleted locally, the owner is told through
                    // OnDeletedChanged, and this class makes no server call.
                    if (this.IsFinalDelete && !String.IsNullOrWhiteSpace(this.VmaId))
                    {
                        // Started without awaiting, so the dialog callback returns at once. The
                        // async method reports its own outcome through alerts and callbacks.
                        Task deleteTask = DeleteWorkModuleModuleAssociationAsync();
                    }
                    else
                    {
                        // IsDeleted is set before the callback runs, so a handler attached to
                        // OnDeletedChanged already sees it as true.
                        IsDeleted = true;
                        if ((this.OnDeletedChanged != null))
                        {
                            this.OnDeletedChanged();
                        }
                    }

                }
            });
        }




        /// <summary>
        /// Deletes the vessel module association link.
        /// </summary>
        /// <returns></returns>
        private async Task DeleteWorkModuleModuleAssociationAsync()
        {
            // The request carries VesselId, VmaId and AssociationTypeId, the last under the name
            // VlkId. VesselId must already be assigned on this wrapper, because SetVesselDetails
            // does not set it.
            var model = new DeleteVesModuleAssociationLinkRequest()
            {
                VesId = this.VesselId,
                VmaId = this.VmaId,
                VlkId = this.AssociationTypeId,
            };
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.GetCurrentCancellationToken();
            UpdateResponse<bool> response = null;
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // undone whether the call returns, is cancelled or throws.
            AddIsBusy();
            try
            {
                // The call runs under the token obtained just above. A cancellation is swallowed
                // and leaves response null, which falls through to the failure alert.
                response = await this.VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(model, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }


            // Success is judged by getting a response back whose result says the link was deleted.
            if (response != null && response.Result)
            {
                // On success the info alert comes first, then OnWorkOrderUnmapped(true) if it is
                // attached. Last, a bool true is sent through the default Messenger under the
                // token RefreshLinkedListing, reaching recipients registered for bool messages
                // with that token.
                this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Info, "Work Order unmapped successfully.");
                if (this.OnWorkOrderUnmapped != null)
                {

                    this.OnWorkOrderUnmapped(true);
                }
                Messenger.Default.Send(true, "RefreshLinkedListing");

            }
            else
            {
                // The same failure alert covers a false result, a null response and a cancelled
                // request. OnWorkOrderUnmapped is not invoked and no refresh message is sent.
                this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Failed to unmap Work Order.");
            }
        }


        /// <summary>
        /// Navigates to work order.
        /// </summary>
        private void NavigateToWorkOrder()
        {
            // For Defect Work Order
            if (this.IsDefectWorkOrder && !String.IsNullOrWhiteSpace(this.DwoId))
            {
                // Requires both IsDefectWorkOrder, which only SetDetails sets, and a non-blank
                // DwoId. Passes ID, PtrId, the vessel and DwoId, with null in the other two
                // positions.
                this.VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(this.NavigationContext, this.ID, null, this.PtrId, this._vesselId, null, this.DwoId);
            }
            else
            {
                // Check id is for PMS or SWO
                if (!string.IsNullOrWhiteSpace(this.PstId))
                {
                    // Taken whenever PstId is non-blank, regardless of StatusId, with the same
                    // parameter shape as NavigateToJobView.
                    this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(new PMSNavigationParameter()
                    {
                        WorkOrderId = this.WorkOrderId,
                        ScheduleTaskId = this.PstId,
                        ComponentId = this.PtrId,
                        ParentId = this.ID,
                        ShowBlueRibbonActions = true,
                        SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                        {
                            Identifier = this.VesselId,
                            UserMenuItemType = UserMenuItemType.Vessel
                        }
                    });
                }
                else if (!string.IsNullOrWhiteSpace(this.StatusId) && this.StatusId == EnumsHelper.GetKeyValue(JobStatus.Unplanned))
                {
                    // Reached only when PstId is blank and StatusId is the Unplanned key. If
                    // neither this nor the earlier conditions hold, the command does nothing and
                    // shows no message. The values travel by string key, so a misspelled or
                    // renamed key is not caught by the compiler.
                    Dictionary<string, object> modulenavRequest = new Dictionary<string, object>
                                                          {
                                                              { "VesselId", this._vesselId },
                                                              { "ComponentId", this.PstId },
                                                              { "ParentId", this.ID },
                                                              { "CategoryId", this.PgrId },
                                                              { "AddSWO", false },
                                                              { "ViewSWO", true },
                                                              { "WorkOrderId", this.WorkOrderId },
                                                              { "ComponentListKey", null }
                                                          };

                    this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(this.NavigationContext, modulenavRequest);
                }

            }
        }


        #endregion Private Method

        #region Cleanup

        /// <summary>
        /// Cleanup this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Clear empties the list object itself before the reference is dropped, so any other
            // holder of the same list sees it emptied. The setter then raises DuplicateLinks, and
            // from here on IsLinkedToTask reads false.
            if (this.DuplicateLinks != null)
            {
                this.DuplicateLinks.Clear();
                this.DuplicateLinks = null;
            }
            // Nulling the cached commands means a later read of a command property builds a fresh
            // instance rather than returning null.
            if (this._navigateRescheduleHistoryCommand != null)
            {
                this._navigateRescheduleHistoryCommand = null;
            }

            // The callout is cleaned up and dropped. From then on SetVesselDetails does nothing,
            // and InitialiseMappedJsa would build a new callout if called again. The field is
            // nulled directly, so no MappedJsa change notice is raised.
            if (this._mappedJsa != null)
            {
                this._mappedJsa.Cleanup();
                this._mappedJsa = null;
            }

            // Detaching OnDeletedChanged stops a later local unlink on this instance from reaching
            // the former owner.
            this.OnDeletedChanged = null;
            this._unlinkCommand = null;
            if (this._navigateToWorkdOrderCommand != null)
            {
                this._navigateToWorkdOrderCommand = null;
            }
        }
        #endregion Cleanup

        /// <summary>
        /// Status and the field-backed view-state properties that follow store values in this
        /// wrapper only. Their setters raise PropertyChanged on every assignment and never call
        /// AddConditionalIsDirty, so changing them does not mark the wrapper dirty.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        /// <summary>
        /// Set true by SetDetails when the due date is today or later, or absent. Together with
        /// IsOverDueVisible and IsOverduePeriodVisible it forms the due-date band.
        /// </summary>
        public bool IsDue
        {
            get { return _isDue; }
            set
            {
                _isDue = value;
                RaisePropertyChanged(() => IsDue);
            }
        }

        public bool IsCBMTriggeredJob
        {
            get { return _isCBMTriggeredJob; }
            set
            {
                _isCBMTriggeredJob = value;
                RaisePropertyChanged(() => IsCBMTriggeredJob);
            }
        }

        public bool HasRoundsJobIcon
        {
            get { return _hasRoundsJobIcon; }
            set
            {
                _hasRoundsJobIcon = value;
                RaisePropertyChanged(() => HasRoundsJobIcon);
            }
        }

        public bool IsOverDueVisible
        {
            get { return _isOverDueVisible; }
            set
            {
                _isOverDueVisible = value;
                RaisePropertyChanged(() => IsOverDueVisible);
            }
        }

        public bool IsOverduePeriodVisible
        {
            get { return _isOverduePeriodVisible; }
            set
            {
                _isOverduePeriodVisible = value;
                RaisePropertyChanged(() => IsOverduePeriodVisible);
            }
        }

        /// <summary>
        /// Gets whether the work order was rescheduled by postponing it.
        /// </summary>
        public bool IsPostponememtWO
        {
            get { return _isPostponementWO; }
        }

        /// <summary>
        /// SetDetails writes _isPlanned directly, so this setter runs only when a caller assigns
        /// it. The next SetDetails call with a non-blank RescheduleType overwrites the value.
        /// </summary>
        public bool IsPlanned
        {
            get { return _isPlanned; }
            set
            {
                _isPlanned = value;
                RaisePropertyChanged(() => IsPlanned);
            }
        }

        public bool IsRescheduled
        {
            get { return _isRescheduled; }
            set
            {
                _isRescheduled = value;
                RaisePropertyChanged(() => IsRescheduled);
            }
        }

        public bool IsPlannedOrRescheduled
        {
            get { return _isPlannedOrRescheduled; }
            set
            {
                _isPlannedOrRescheduled = value;
                RaisePropertyChanged(() => IsPlannedOrRescheduled);
            }
        }

        public string RescheduleReqNoAndStatus
        {
            get { return _rescheduleReqNoAndStatus; }
            set
            {
                _rescheduleReqNoAndStatus = value;
                RaisePropertyChanged(() => RescheduleReqNoAndStatus);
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
        /// Computed by SetDetails from the two range flags. Assigning either range flag through its
        /// setter does not update this value.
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

        public bool IsTriggeredJob
        {
            get { return _isTriggeredJob; }
            set
            {
                _isTriggeredJob = value;
                RaisePropertyChanged(() => IsTriggeredJob);
            }
        }

        /// <summary>
        /// Read only when the callout is built during construction. Assigning it afterwards updates
        /// this property but not MappedJsa; the same holds for JsaRequired and JsaPermitRequired.
        /// </summary>
        public string MappedJsaId
        {
            get { return _mappedJsaId; }
            set
            {
                _mappedJsaId = value;
                RaisePropertyChanged(() => MappedJsaId);
            }
        }

        public bool JsaRequired
        {
            get { return _jsaRequired; }
            set
            {
                _jsaRequired = value;
                RaisePropertyChanged(() => JsaRequired);
            }
        }

        public bool JsaPermitRequired
        {
            get { return _jsaPermitRequired; }
            set
            {
                _jsaPermitRequired = value;
                RaisePropertyChanged(() => JsaPermitRequired);
            }
        }

        /// <summary>
        /// Set by the local unlink path only; the server deletion path leaves it unchanged.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                _isDeleted = value;
                RaisePropertyChanged(() => IsDeleted);
            }
        }

        /// <summary>
        /// The defect and unplanned routes read the _vesselId backing field directly, while the
        /// other routes and the delete request read this property. Both therefore see the same
        /// value.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Gets or sets the text shown with the link, such as the title of the action it belongs to.
        /// </summary>
        public string AdditionalDetail
        {
            get { return _additionalDetail; }
            set
            {
                _additionalDetail = value;
                RaisePropertyChanged(() => AdditionalDetail);
            }
        }

        public bool IsDefectWorkOrder
        {
            get { return _isDefectWorkOrder; }
            set
            {
                _isDefectWorkOrder = value;
                RaisePropertyChanged(() => IsDefectWorkOrder);
            }
        }

        /// <summary>
        /// Assigning a new list raises DuplicateLinks but not IsLinkedToTask. A binding to
        /// IsLinkedToTask is therefore not notified by this setter.
        /// </summary>
        public List<Framework.Common.Model.Marine.ManagementOfChange.MOCLinksDetail> DuplicateLinks
        {
            get { return _duplicateLinks; }
            set
            {
                _duplicateLinks = value;
                RaisePropertyChanged(() => DuplicateLinks);
            }
        }

        public string AssociationTypeId
        {
            get { return _associationTypeId; }
            set
            {
                _associationTypeId = value;
                RaisePropertyChanged(() => AssociationTypeId);
            }
        }

        /// <summary>
        /// Chooses between server deletion and local flagging in UnlinkWorkOrder, together with a
        /// non-blank VmaId. It is read when the user confirms the dialog.
        /// </summary>
        public bool IsFinalDelete
        {
            get { return _isFinalDelete; }
            set
            {
                _isFinalDelete = value;
                RaisePropertyChanged(() => IsFinalDelete);
            }
        }

        /// <summary>
        /// Assigned through Set, as InitialiseMappedJsa does. Cleanup nulls the backing field
        /// directly instead.
        /// </summary>
        public MappedJsaCalloutViewModel MappedJsa
        {
            get { return _mappedJsa; }
            set { Set(() => MappedJsa, ref _mappedJsa, value); }
        }

        /// <summary>
        /// Wraps an existing entity through the two-argument base constructor. Like the other
        /// constructors, it builds the JSA callout from the entity's WorkOrderId as it stands now.
        /// </summary>
        public LinkedWorkOrderDetailViewModel(LinkedWorkOrderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Entity-backed like the properties in the first region, returning null while Entity is
        /// null. SetDetails compares it with the RescheduleType enum keys, and a blank value skips
        /// that whole block.
        /// </summary>
        public string RescheduleType
        {
            get { return Entity != null ? Entity.RescheduleType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleType, value))
                    {
                        Entity.RescheduleType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RescheduleType);
                }
            }
        }
        /// <summary>
        /// Backing fields for the link display properties below, all assigned through Set.
        /// </summary>
        private bool _showUnlinkButton;
        private bool _showLinkTypeTag;
        private string _tagText;
        private string _actionTitle;
        private bool _showActionTitle;

        /// <summary>
        /// Wraps an existing entity, passing false where the empty-entity constructor passes true,
        /// and lets the caller choose isStartMarkingDirty.
        /// </summary>
        public LinkedWorkOrderDetailViewModel(LinkedWorkOrderDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        #region Link display

        /// <summary>
        /// Only stores the value for the view. UnlinkCommand itself does not check it before asking
        /// for confirmation.
        /// </summary>
        public bool ShowUnlinkButton
        {
            get { return _showUnlinkButton; }
            set { Set(() => ShowUnlinkButton, ref _showUnlinkButton, value); }
        }

        public bool ShowLinkTypeTag
        {
            get { return _showLinkTypeTag; }
            set { Set(() => ShowLinkTypeTag, ref _showLinkTypeTag, value); }
        }

        /// <summary>
        /// TagText and ShowLinkTypeTag are set independently. No logic in this class ties the text
        /// to the visibility flag.
        /// </summary>
        public string TagText
        {
            get { return _tagText; }
            set { Set(() => TagText, ref _tagText, value); }
        }

        public string ActionTitle
        {
            get { return _actionTitle; }
            set { Set(() => ActionTitle, ref _actionTitle, value); }
        }

        public bool ShowActionTitle
        {
            get { return _showActionTitle; }
            set { Set(() => ShowActionTitle, ref _showActionTitle, value); }
        }
        #endregion

        /// <summary>
        /// Defaults to Guid.Empty until assigned. No method of this class reads it.
        /// </summary>
        public Guid AdditionalDetailRowIdentifier
        {
            get { return _additionalDetailRowIdentifier; }
            set { Set(() => AdditionalDetailRowIdentifier, ref _additionalDetailRowIdentifier, value); }
        }
    }
}
