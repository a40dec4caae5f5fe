/*
 * Wraps a hotel-defect job detail record for binding and saving. Entity-backed properties read
 * from Entity with a null or false fallback, write only while Entity is set, and mark the wrapper
 * dirty only on a real change; the four criticality and approval flags then also call a partial
 * hook. Both constructors finish with OnInitialised, which derives IsRoundsJob from the stored
 * indication type. ExecuteSave sends the entity to the vessel hotel-defect service and, for a
 * record without an HjbId, copies the returned id back and clears the dirty state. IsRoundsJob,
 * IsComponentsMapped, IsAllComponentsCalendarBased and JobType are wrapper fields, not part of the
 * saved entity.
 */
using GalaSoft.MvvmLight;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.HotelDefectManager;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HotelDefectJobDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<HotelDefectJobDetail>
    {
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public HotelDefectJobDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new HotelDefectJobDetail(), context, true)
        {
            // OnInitialised must run after base(...) has stored the entity, because it reads
            // Entity.IndicationTypeId; the constructor chain guarantees that order.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectJobDetailViewModel(HotelDefectJobDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // A null entity is tolerated: OnInitialised then skips the Rounds check, IsRoundsJob
            // keeps its default of false, and every entity-backed property reads as null or false.
            OnInitialised();
        }

        #region Initialize
        /// <summary>
        /// Optional callback raised by RaiseExternalChanges. The method checks for null, so leaving
        /// this unassigned is allowed.
        /// </summary>
        public Action ExternalChanges;
        #endregion

        /// <summary>
        /// These fields back properties declared in the other part of this partial class.
        /// </summary>
        private string _jobType;
        private bool _isComponentsMapped;
        private bool _isAllComponentsCalendarBased;
        private bool _isCertificatesSelected;
        /// <summary>
        /// Backing store for IsRoundsJob. OnInitialised writes it directly and raises the
        /// notification itself, so the IsRoundsJob setter is not involved at start-up.
        /// </summary>
        private bool _isRoundsJob;

        //Entity props

        public string HjbId
        {
            // A null HjbId means the record has no stored id yet; ExecuteSave relies on exactly
            // this to decide whether to copy the id returned by the service.
            get
            {
                return (Entity != null) ? Entity.HjbId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two strings compares their characters, so assigning an
                    // equal string, or null over null, leaves the dirty state alone; every string
                    // property below behaves the same way.
                    if (!Equals(Entity.HjbId, value))
                    {
                        // Unlike the id write in ExecuteSave, going through this setter does mark
                        // the wrapper dirty.
                        Entity.HjbId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so a bound control that pushes
                    // back the same text still gets a refresh.
                    RaisePropertyChanged(() => HjbId);
                }
            }
        }

        public string VesId
        {
            get
            {
                return (Entity != null) ? Entity.VesId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string JobName
        {
            get
            {
                return (Entity != null) ? Entity.JobName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string PgrId
        {
            get
            {
                return (Entity != null) ? Entity.PgrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string PjdId
        {
            get
            {
                return (Entity != null) ? Entity.PjdId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjdId, value))
                    {
                        Entity.PjdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PjdId);
                }
            }
        }

        public string PjcId
        {
            get
            {
                return (Entity != null) ? Entity.PjcId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjcId, value))
                    {
                        Entity.PjcId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PjcId);
                }
            }
        }

        public string PjlId
        {
            get
            {
                return (Entity != null) ? Entity.PjlId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjlId, value))
                    {
                        Entity.PjlId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PjlId);
                }
            }
        }

        /// <summary>
        /// Besides marking the wrapper dirty, a real change here runs the matching OnIs...Changed
        /// hook. Setting the same value again skips the hook but still raises the change
        /// notification. The three approval and assessment flags below follow the same rule.
        /// </summary>
        public bool IsJobCritical
        {
            get
            {
                return (Entity != null) ? Entity.IsJobCritical : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so writing true over true does
                    // nothing apart from the notification below.
                    if (!Equals(Entity.IsJobCritical, value))
                    {
                        Entity.IsJobCritical = value;
                        AddConditionalIsDirty();
                        // Runs after the entity and the dirty flag are updated, so the hook sees
                        // the new value; the notification for IsJobCritical is raised only after
                        // the hook returns. If no part of the class implements this partial
                        // method, the compiler drops the call.
                        OnIsJobCriticalChanged();
                    }

                    RaisePropertyChanged(() => IsJobCritical);
                }
            }
        }

        public bool IsHSEAssessmentRequired
        {
            get
            {
                return (Entity != null) ? Entity.IsHSEAssessmentRequired : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHSEAssessmentRequired, value))
                    {
                        Entity.IsHSEAssessmentRequired = value;
                        AddConditionalIsDirty();
                        // Same order as for IsJobCritical: entity, dirty flag, hook, then
                        // notification.
                        OnIsHSEAssessmentRequiredChanged();
                    }

                    RaisePropertyChanged(() => IsHSEAssessmentRequired);
                }
            }
        }

        public bool IsOfficeApprovalRequired
        {
            get
            {
                return (Entity != null) ? Entity.IsOfficeApprovalRequired : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOfficeApprovalRequired, value))
                    {
                        Entity.IsOfficeApprovalRequired = value;
                        AddConditionalIsDirty();
                        // The hook runs before the notification, so a handler reacting to
                        // IsOfficeApprovalRequired already sees whatever the hook changed.
                        OnIsOfficeApprovalRequiredChanged();
                    }

                    RaisePropertyChanged(() => IsOfficeApprovalRequired);
                }
            }
        }

        public bool IsHODApprovalRequired
        {
            get
            {
                return (Entity != null) ? Entity.IsHODApprovalRequired : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHODApprovalRequired, value))
                    {
                        Entity.IsHODApprovalRequired = value;
                        AddConditionalIsDirty();
                        OnIsHODApprovalRequiredChanged();
                    }

                    RaisePropertyChanged(() => IsHODApprovalRequired);
                }
            }
        }

        public string JobIntervalTypeId
        {
            get
            {
                return (Entity != null) ? Entity.JobIntervalTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        public string ScheduleBasedOnId
        {
            get
            {
                return (Entity != null) ? Entity.ScheduleBasedOnId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScheduleBasedOnId, value))
                    {
                        Entity.ScheduleBasedOnId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ScheduleBasedOnId);
                }
            }
        }
 
        public string IndicationTypeId
        {
            get
            {
                return (Entity != null) ? Entity.IndicationTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndicationTypeId, value))
                    {
                        Entity.IndicationTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndicationTypeId);
                }
            }
        }



        public bool IsJobDeleted
        {
            get
            {
                // A missing entity reads as not deleted, so an unloaded record cannot be told from
                // a live one by this flag alone.
                return (Entity != null) ? Entity.IsJobDeleted : default(bool);
            }
            set
            {
                // Writes to a wrapper with no entity are dropped silently, so setting IsJobDeleted
                // to true on such a wrapper still reads back false.
                if (Entity != null)
                {
                    if (!Equals(Entity.IsJobDeleted, value))
                    {
                        Entity.IsJobDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsJobDeleted);
                }
            }
        }

        /// <summary>
        /// Equality is whatever the JobDescription type defines. If it keeps reference equality,
        /// assigning an equal copy still marks the wrapper dirty.
        /// </summary>
        public EvraTo.Contracts.Custom.PlannedMaintenance.JobDescription JobDescription
        {
            get
            {
                // Null both when no entity is wrapped and when the entity holds no description
                // object; the two cases cannot be told apart here.
                return (Entity != null) ? Entity.JobDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        public string FormId
        {
            get
            {
                return (Entity != null) ? Entity.FormId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FormId, value))
                    {
                        Entity.FormId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FormId);
                }
            }
        }



        /// <summary>
        /// IsRoundsJob is computed once from IndicationTypeId here. Changing IndicationTypeId later
        /// through its setter does not recompute it.
        /// </summary>
        private void OnInitialised()
        {
            // Skipped for a wrapper built around a null entity, leaving IsRoundsJob false without
            // a notification.
            if (this.Entity != null)
            {
                // Compares the stored key string with the key of the Rounds indication type. A
                // null IndicationTypeId makes this false.
                this._isRoundsJob = Entity.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);
                // Raised even when the result is false, so bindings read the initial value once
                // the wrapper exists.
                RaisePropertyChanged(() => IsRoundsJob);
            }
        }

        /// <summary>
        /// Saves through the vessel hotel-defect service, passing true as the second argument. A
        /// new record takes its HjbId from the response.
        /// </summary>
        protected override async Task<UpdateResponse<HotelDefectJobDetail>> ExecuteSave(HotelDefectJobDetail entity, CancellationToken token)
        {
            // The call is awaited without a try/catch, so a service exception or a cancellation
            // through token propagates to whoever called ExecuteSave, and the entity is left
            // unchanged.
            var response = await this.VMService.DataService.VesselHDMService.SaveHotelDefectJob(entity, true, token);

            // A null response or a null Result leaves the entity untouched, and the response is
            // still returned to the caller.
            if (response != null && response.Result != null)
            {
                // Runs only for records with no id yet. Existing records keep their HjbId and
                // their dirty state is left to the caller.
                if (Entity.HjbId == null)
                {
                    // If the service returns a Result whose HjbId is itself null, the entity still
                    // has no id and the next save takes this branch again.
                    Entity.HjbId = response.Result.HjbId;

                    // Writing HjbId onto Entity bypasses the property setter, so nothing marks the
                    // record dirty again. ClearIsDirty then resets any pending flag. No change
                    // notification is raised for HjbId here.
                    ClearIsDirty();
                }
            }
            // Returned unchanged, including a null response, so the caller decides how to report a
            // failed save.
            return response;
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                // Invoked synchronously on the calling thread; an exception thrown by the callback
                // propagates out of RaiseExternalChanges.
                ExternalChanges();
            }
        }
        /// <summary>
        /// Hooks called by the four flag setters only when the value really changes. Being partial
        /// void methods, they need no body here, and their calls disappear at compile time if no
        /// body is supplied.
        /// </summary>
        partial void OnIsJobCriticalChanged();
        partial void OnIsHSEAssessmentRequiredChanged();
        partial void OnIsOfficeApprovalRequiredChanged();
        partial void OnIsHODApprovalRequiredChanged();

        public bool IsRoundsJob
        {
            // Reads only the cached field; it does not look at Entity.IndicationTypeId again.
            get { return _isRoundsJob; }
            set
            {
                // Writes the field and raises the notification on every assignment, even of the
                // same value, and never touches the entity or the dirty state.
                _isRoundsJob = value;
                RaisePropertyChanged(() => IsRoundsJob);
            }
        }

        private bool _isAllComponentsCalendarBasedValue;

        /// <summary>
        /// Whether every mapped component runs the job on a calendar interval.
        /// </summary>
        public bool IsAllComponentsCalendarBased
        {
            get { return _isAllComponentsCalendarBasedValue; }
            // Set (MVVM Light) stores the value and raises the notification only when it differs;
            // there is no AddConditionalIsDirty call, so this flag never marks the record for
            // saving.
            set { Set(() => IsAllComponentsCalendarBased, ref _isAllComponentsCalendarBasedValue, value); }
        }

        private bool _isComponentsMappedValue;

        /// <summary>
        /// Whether any component is mapped to the job.
        /// </summary>
        public bool IsComponentsMapped
        {
            get { return _isComponentsMappedValue; }
            // Same rule as IsAllComponentsCalendarBased: a view-only flag outside the entity,
            // notified only on a real change.
            set { Set(() => IsComponentsMapped, ref _isComponentsMappedValue, value); }
        }

        private string _jobTypeValue;

        /// <summary>
        /// The description of the job type picked for the job.
        /// </summary>
        public string JobType
        {
            get { return _jobTypeValue; }
            // This JobType is held in the wrapper, not on HotelDefectJobDetail, so setting it
            // changes nothing that ExecuteSave sends.
            set { Set(() => JobType, ref _jobTypeValue, value); }
        }
    }
}
