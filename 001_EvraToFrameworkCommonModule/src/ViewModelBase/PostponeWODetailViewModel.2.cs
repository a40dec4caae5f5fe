using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.EntityServices.VesselCore;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model wrapping one PostponeWODetail. The entity-backed properties read through Entity
    /// and ignore writes while Entity is null. The non-persistent flags further down decide which
    /// validation rules apply and how selecting a row fills in the new due date.
    /// </summary>
    public class PostponeWODetailViewModel : BaseEntityWrapper<PostponeWODetail>
    {
        #region Public Properties
        public string PorId
        {
            get
            {
                return Entity != null ? Entity.PorId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Every entity-backed property follows the same pattern. AddConditionalIsDirty
                    // runs only when the value differs, compared with Object.Equals, so nullable
                    // dates and ints compare by value. The notification is raised on every write.
                    // Writes made while Entity is null are dropped without notice.
                    if (!Object.Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PorId);
                }
            }
        }
        public string PwoId
        {
            get
            {
                return Entity != null ? Entity.PwoId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwoId);
                }
            }
        }
        public string Reason
        {
            get
            {
                return Entity != null ? Entity.Reason : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Reason);
                }
            }
        }
        public DateTime? RequestedDueDate
        {
            get
            {
                // Without an entity this reads as null, so validation reports the new due date as
                // blank.
                return Entity == null ? default(DateTime?) : Entity.RequestedDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequestedDueDate);
                }
            }
        }
        public DateTime OriginalDueDate
        {
            get
            {
                // OriginalDueDate is not nullable. Without an entity it reads as
                // DateTime.MinValue, and the due-date rules and the selection fill-in use that
                // value.
                return Entity == null ? default(DateTime) : Entity.OriginalDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OriginalDueDate);
                }
            }
        }
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public bool ShouldAddToReactivationList
        {
            get
            {
                return Entity != null ? Entity.ShouldAddToReactivationList : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ShouldAddToReactivationList, value))
                    {
                        Entity.ShouldAddToReactivationList = value;
                        AddConditionalIsDirty();
                        // This fires only on a real change, and before the property notification.
                        // Assigning the current value triggers neither the callback nor the dirty
                        // marking.
                        OnShouldAddToReactivationListChanged();
                    }
                    RaisePropertyChanged(() => this.ShouldAddToReactivationList);
                }
            }
        }
        public string VseId
        {
            get
            {
                return Entity != null ? Entity.VseId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VseId, value))
                    {
                        Entity.VseId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VseId);
                }
            }
        }
        public string ScheduleTaskId
        {
            get
            {
                return Entity != null ? Entity.ScheduleTaskId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ScheduleTaskId, value))
                    {
                        Entity.ScheduleTaskId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ScheduleTaskId);
                }
            }
        }
        public string ComponentName
        {
            get
            {
                return Entity != null ? Entity.ComponentName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }
        public string ComponentId
        {
            get
            {
                return Entity != null ? Entity.ComponentId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }
        public string Position
        {
            get
            {
                return Entity != null ? Entity.Position : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Position);
                }
            }
        }
        public string Maker
        {
            get
            {
                return Entity != null ? Entity.Maker : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Maker);
                }
            }
        }
        public string Model
        {
            get
            {
                return Entity != null ? Entity.Model : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Model);
                }
            }
        }
        public string Designer
        {
            get
            {
                return Entity != null ? Entity.Designer : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Designer);
                }
            }
        }
        public string SystemAreaId
        {
            get
            {
                return Entity != null ? Entity.SystemAreaId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }
        public DateTime? LastCompletedDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.LastCompletedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastCompletedDate);
                }
            }
        }
        public string PgrId
        {
            get
            {
                return Entity != null ? Entity.PgrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PgrId);
                }
            }
        }
        public string ParentPtrId
        {
            get
            {
                return Entity != null ? Entity.ParentPtrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParentPtrId, value))
                    {
                        Entity.ParentPtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentPtrId);
                }
            }
        }
        public string JobName
        {
            get
            {
                return Entity != null ? Entity.JobName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobName);
                }
            }
        }
        public string PstId
        {
            get
            {
                return Entity != null ? Entity.PstId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PstId);
                }
            }
        }
        public DateTime? OriginalFromDueDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.OriginalFromDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OriginalFromDueDate, value))
                    {
                        Entity.OriginalFromDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OriginalFromDueDate);
                }
            }
        }
        public DateTime? OriginalToDueDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.OriginalToDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OriginalToDueDate, value))
                    {
                        Entity.OriginalToDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OriginalToDueDate);
                }
            }
        }
        public DateTime? RequestedFromDueDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.RequestedFromDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestedFromDueDate, value))
                    {
                        Entity.RequestedFromDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequestedFromDueDate);
                }
            }
        }
        public DateTime? RequestedToDueDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.RequestedToDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestedToDueDate, value))
                    {
                        Entity.RequestedToDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequestedToDueDate);
                }
            }
        }
        public string JobIntervalTypeJalId
        {
            get
            {
                return Entity != null ? Entity.JobIntervalTypeJalId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobIntervalTypeJalId, value))
                    {
                        Entity.JobIntervalTypeJalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobIntervalTypeJalId);
                }
            }
        }
        public string MlaIdIndicationType
        {
            get
            {
                return Entity != null ? Entity.MlaIdIndicationType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MlaIdIndicationType, value))
                    {
                        Entity.MlaIdIndicationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MlaIdIndicationType);
                }
            }
        }
        public string JobTypeId
        {
            get
            {
                return Entity != null ? Entity.JobTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobTypeId, value))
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
            get
            {
                return Entity != null ? Entity.JobTypeShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobTypeShortCode, value))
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
            get
            {
                return Entity != null ? Entity.JobTypeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobTypeDescription);
                }
            }
        }
        public string WorkOrderStatusId
        {
            get
            {
                return Entity != null ? Entity.WorkOrderStatusId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatusId, value))
                    {
                        Entity.WorkOrderStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkOrderStatusId);
                }
            }
        }
        public string WorkOrderStatusShortCode
        {
            get
            {
                return Entity != null ? Entity.WorkOrderStatusShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatusShortCode, value))
                    {
                        Entity.WorkOrderStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkOrderStatusShortCode);
                }
            }
        }
        public string WorkOrderStatusDescription
        {
            get
            {
                return Entity != null ? Entity.WorkOrderStatusDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatusDescription, value))
                    {
                        Entity.WorkOrderStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkOrderStatusDescription);
                }
            }
        }
        public string IntervalTypeId
        {
            get
            {
                return Entity != null ? Entity.IntervalTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalTypeId, value))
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
            get
            {
                return Entity != null ? Entity.IntervalTypeShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalTypeShortCode, value))
                    {
                        Entity.IntervalTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalTypeShortCode);
                }
            }
        }
        public string IntervalType
        {
            get
            {
                return Entity != null ? Entity.IntervalType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalType);
                }
            }
        }
        public int? IntervalValue
        {
            get
            {
                return Entity == null ? default(int?) : Entity.IntervalValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalValue, value))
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
            get
            {
                return Entity == null ? default(int?) : Entity.IntervalToValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalToValue, value))
                    {
                        Entity.IntervalToValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalToValue);
                }
            }
        }
        public string ResponsibilityShortCode
        {
            get
            {
                return Entity != null ? Entity.ResponsibilityShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibilityShortCode, value))
                    {

                        Entity.ResponsibilityShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ResponsibilityShortCode);
                }
            }
        }
        public string ResponsibilityDescription
        {
            get
            {
                return Entity != null ? Entity.ResponsibilityDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibilityDescription, value))
                    {
                        Entity.ResponsibilityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ResponsibilityDescription);
                }
            }
        }
        public bool IsCritical
        {
            get
            {
                return Entity != null ? Entity.IsCritical : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }
        #endregion

        #region Constructors
        public PostponeWODetailViewModel(PostponeWODetail entity, INavigationContext context)
          : this(entity, context, true)
        {
        }
        public PostponeWODetailViewModel(PostponeWODetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This runs after the base constructor has stored the entity, because the flags are
            // read from it. The flags are worked out only here. Later changes to
            // MlaIdIndicationType or JobIntervalTypeJalId do not update IsRoundJob,
            // IsTriggeredWorkOrder or the range flags.
            OnInitialised();
        }
        public PostponeWODetailViewModel(INavigationContext context)
           : this(context, true)
        {

        }
        public PostponeWODetailViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new PostponeWODetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// This constructor skips OnInitialised. No validation rules are registered, and the
        /// derived job flags stay false.
        /// </summary>
        public PostponeWODetailViewModel()
            : base()
        {
        }
        #endregion

        #region EventsHandling
        private void OnInitialised()
        {
            if (!String.IsNullOrWhiteSpace(MlaIdIndicationType))
            {
                // These are exact string comparisons against the enumeration key values. Any
                // difference in case or whitespace leaves the flag false.
                _isRoundJob = MlaIdIndicationType == WorkOrderIndicationType.Round.GetKeyValue();
                RaisePropertyChanged(() => this.IsRoundJob);
                _isTriggeredWorkOrder = MlaIdIndicationType == WorkOrderIndicationType.TriggeredWorkOrder.GetKeyValue();
                RaisePropertyChanged(() => this.IsTriggeredWorkOrder);
            }

            if (!String.IsNullOrWhiteSpace(JobIntervalTypeJalId))
            {
                _isCalendarRangeWorkOrder = JobIntervalTypeJalId == ScheduleJobIntervalType.CalendarRange.GetKeyValue();
                RaisePropertyChanged(() => this.IsCalendarRangeWorkOrder);
                // We are hard coding this flag, as in UI neither we have ability to validate Range nor any work order form VSS will be available for postpone.
                _isRangeWorkOrder = _isCalendarRangeWorkOrder;
                RaisePropertyChanged(() => this.IsRangeWorkOrder);
            }

            // The rules read the mode flags when they run, not when they are registered. Setting
            // IsFromRoundsWO or IsBulkPostponeWorkOrder after construction changes which rules
            // apply.
            CreateValidations();
        }

        private void OnShouldAddToReactivationListChanged()
        {
            if (this.AddToReactivationListChanged != null)
            {
                this.AddToReactivationListChanged();
            }
        }
        #endregion

        #region Non-Persistent Properties

        private bool _isFromRoundsWO;
        public bool IsFromRoundsWO
        {
            get { return _isFromRoundsWO; }
            // Round mode relaxes the Reason rule and limits the due-date check to selected rows.
            set { Set(() => this.IsFromRoundsWO, ref _isFromRoundsWO, value); }
        }

        private int _maxAllowedDays;
        public int MaxAllowedDays
        {
            get { return _maxAllowedDays; }
            set { Set(() => this.MaxAllowedDays, ref _maxAllowedDays, value); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set returns true only when the value actually changes. Assigning the same
                // selection again therefore does not overwrite a date the user has edited.
                if (Set(() => this.IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }
        /// <summary>
        /// These are public delegate fields, so assigning with = replaces any earlier handler.
        /// SelectionChanged receives the row's PwoId. Both fields are cleared in Cleanup.
        /// </summary>
        public Action<string> SelectionChanged;
        public Action AddToReactivationListChanged;

        private bool _isRoundJob;
        public bool IsRoundJob
        {
            get { return _isRoundJob; }
        }

        private bool _isTriggeredWorkOrder;
        public bool IsTriggeredWorkOrder
        {
            get { return _isTriggeredWorkOrder; }
        }

        private bool _isCalendarRangeWorkOrder;
        public bool IsCalendarRangeWorkOrder
        {
            get { return _isCalendarRangeWorkOrder; }
        }

        private bool _isRangeWorkOrder;
        public bool IsRangeWorkOrder
        {
            get { return _isRangeWorkOrder; }
        }
        private bool _isBulkPostponeWorkOrder;
        public bool IsBulkPostponeWorkOrder
        {
            get { return _isBulkPostponeWorkOrder; }
            // Bulk mode has the same effect on validation as round mode.
            set { Set(() => this.IsBulkPostponeWorkOrder, ref _isBulkPostponeWorkOrder, value); }
        }
        private bool _isWorkOrderPostponed;
        public bool IsWorkOrderPostponed
        {
            get { return _isWorkOrderPostponed; }
            set { Set(() => this.IsWorkOrderPostponed, ref _isWorkOrderPostponed, value); }
        }
        #endregion

        #region override methods
        protected override async Task<DataServices.Shared.Contracts.UpdateResponse<PostponeWODetail>> ExecuteSave(PostponeWODetail entity, CancellationToken token)
        {
            // The service response is returned as is, with no check of success here.
            var response = await VMService.DataService.VesselServiceCoreAPI.PostponeWorkorder(entity, false, token);
            return response;
        }

        protected override string GetSuccessSaveMessage(PostponeWODetail entity)
        {
            return "Work Order postponed successfully.";
        }
        #endregion

        #region "Public Methods"
        /// <summary>
        /// This writes the field directly. Unlike the MaxAllowedDays setter, it raises no
        /// PropertyChanged and does not recalculate a RequestedDueDate that was already filled in.
        /// </summary>
        public void SetMaximumAllowedDays(int validDays)
        {
            _maxAllowedDays = validDays;
        }

        #endregion

        #region "Private Methods"
        private void OnIsSelectedChanged()
        {
            if (_isSelected)
            {
                // Selecting a row fills in the furthest date the rules accept. OriginalDueDate 10
                // Mar 14:30 with 30 allowed days gives 9 Apr 00:00. _maxAllowedDays must be set
                // before IsSelected becomes true. If it is still 0, the fill gives the original
                // date, which then fails validation as not later.
                RequestedDueDate = OriginalDueDate.Date.AddDays(_maxAllowedDays);
            }
            else
            {
                // Deselecting clears the requested date and the reactivation flag. The flag goes
                // through its setter, so AddToReactivationListChanged fires if the flag was true.
                RequestedDueDate = default(DateTime?);
                ShouldAddToReactivationList = false;
            }

            // This is raised last so the SelectionChanged handler sees the updated date and
            // reactivation flag. It passes PwoId, which is null when Entity is null.
            RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(PwoId);
            }
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => this.Reason, () =>
            {
                // Reason is required only for a single postponement. In round or bulk mode a blank
                // reason passes, whether or not the row is selected.
                if (String.IsNullOrEmpty(this.Reason) && !_isFromRoundsWO && !_isBulkPostponeWorkOrder)
                {
                    return "Reason and Justification cannot be blank.";
                }
                return String.Empty;
            });
            AddPropertyValidation(() => this.RequestedDueDate, () => ValidateRequestedDueDate());
        }

        private string ValidateRequestedDueDate()
        {
            // Bulk and round postponement check the new due date only on selected rows. An
            // unselected row in those modes always passes, so a list of unticked rows never blocks
            // saving. A single postponement, with neither flag set, goes to the next branch and is
            // checked whether or not it is selected.
            if ((_isFromRoundsWO || _isBulkPostponeWorkOrder) && _isSelected)
            {
                if (!RequestedDueDate.HasValue)
                {
                    return "New due date cannot be blank.";
                }
                // The new date must fall on a later calendar day. The same day as the original due
                // date is rejected even when the time is later.
                if (RequestedDueDate.Value.Date <= OriginalDueDate.Date)
                {
                    return "New due date should be greater than original due date.";
                }
                // Both sides are compared as dates, so the time of day is ignored. With
                // OriginalDueDate 10 Mar and MaxAllowedDays 30, the latest date accepted is 9 Apr
                // and 10 Apr fails. The test is strictly greater than, so the limit itself is
                // accepted.
                if (RequestedDueDate.Value.Date > OriginalDueDate.Date.AddDays(MaxAllowedDays))
                {
                    return String.Format("Work Order can be postponed for a maximum of {0} days beyond its due date.", MaxAllowedDays);
                }
            }
            else if (!_isFromRoundsWO && !_isBulkPostponeWorkOrder)
            {
                // For a single postponement the date is required and checked on every validation,
                // selected or not.
                if (!RequestedDueDate.HasValue)
                {
                    return "New due date cannot be blank.";
                }
                if (RequestedDueDate.Value.Date <= OriginalDueDate.Date)
                {
                    return "New due date should be greater than original due date.";
                }
                if (RequestedDueDate.Value.Date > OriginalDueDate.AddDays(MaxAllowedDays))
                {
                    return String.Format("Work Order can be postponed for a maximum of {0} days beyond its due date.", MaxAllowedDays);
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// This writes the entity field directly and bypasses the ShouldAddToReactivationList
        /// setter. There is no AddConditionalIsDirty call and no AddToReactivationListChanged
        /// callback, only the change notification. Entity must not be null here: the setter
        /// tolerates a null Entity, but this method does not.
        /// </summary>
        public void SetAddToReactivationFlag(bool addToReactivation)
        {
            Entity.ShouldAddToReactivationList = addToReactivation;
            this.RaisePropertyChanged(() => ShouldAddToReactivationList);
        }
        /// <summary>
        /// The delegates are dropped first, so no callback reaches its owner after cleanup and this
        /// view model no longer holds references to the handlers' targets.
        /// </summary>
        public override void Cleanup()
        {
            this.SelectionChanged = null;
            this.AddToReactivationListChanged = null;
            base.Cleanup();
        }
        #endregion


    }
}
