using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UnplannedWorkOrderDetailViewModel : BaseEntityWrapper<UnplannedWorkOrderDetail>
    {
        #region Public Properties

        /// <summary>
        /// Wrapper property to the Entity Work Order Id property
        /// </summary>
        public string WorkOrderId
        {
            get
            {
                // Returns null while Entity is null. The bool wrappers return false and
                // WorkOrderStatus returns the default JobStatus in that case.
                return this.Entity?.WorkOrderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        // Dirty marking happens only on a real change. Assigning the same value
                        // leaves the dirty state alone. The other wrapper properties here follow
                        // the same pattern.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bound controls re-read it. With
                    // a null Entity the assignment is ignored and nothing is raised.
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Work Order Type Id property
        /// </summary>
        public string WorkOrderTypeId
        {
            get
            {
                return this.Entity?.WorkOrderTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderTypeId, value))
                    {
                        Entity.WorkOrderTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderTypeId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity SystemAreaId property
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return this.Entity?.SystemAreaId;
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
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Component Id property
        /// </summary>
        public string ComponentId
        {
            get
            {
                return this.Entity?.ComponentId;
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
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Vessel Id property
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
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
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Job Type Id property
        /// </summary>
        public string JobTypeId
        {
            get
            {
                return this.Entity?.JobTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                        // A new job type refreshes command state through RaiseCommandChanges. No
                        // other field does this.
                        OnJobTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }        

        /// <summary>
        /// Wrapper property to the Entity Job Description Id property
        /// </summary>
        public string JobDescriptionId
        {
            get
            {
                return this.Entity?.JobDescriptionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobDescriptionId, value))
                    {
                        Entity.JobDescriptionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobDescriptionId);
                }
            }
        }        

        /// <summary>
        /// Wrapper property to the Entity Approver Id property
        /// </summary>
        public string ApproverId
        {
            get
            {
                return this.Entity?.ApproverId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApproverId, value))
                    {
                        Entity.ApproverId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Responsible Rank Id property
        /// </summary>
        public string ResponsibleRankId
        {
            get
            {
                return this.Entity?.ResponsibleRankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibleRankId, value))
                    {
                        Entity.ResponsibleRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Responsible Department Id property
        /// </summary>
        public string ResponsibleDepartmentId
        {
            get
            {
                return this.Entity?.ResponsibleDepartmentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibleDepartmentId, value))
                    {
                        Entity.ResponsibleDepartmentId = value;
                        AddConditionalIsDirty();
                        // Only a real department change resets the rank and reloads approvers.
                        // Reassigning the same department does neither.
                        OnResponsibleDepartmentIdChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleDepartmentId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Work Order Name property
        /// </summary>
        public string WorkOrderName
        {
            get
            {
                return this.Entity?.WorkOrderName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderName, value))
                    {
                        Entity.WorkOrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderName);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Due Date property
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return this.Entity?.DueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Is Shore Staff Involved property
        /// </summary>
        public bool IsShoreStaffInvolved
        {
            get
            {
                return this.Entity?.IsShoreStaffInvolved ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsShoreStaffInvolved, value))
                    {
                        Entity.IsShoreStaffInvolved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShoreStaffInvolved);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Is Office Approval Required property
        /// </summary>
        public bool IsOfficeApprovalRequired
        {
            get
            {
                return this.Entity?.IsOfficeApprovalRequired ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsOfficeApprovalRequired, value))
                    {
                        Entity.IsOfficeApprovalRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOfficeApprovalRequired);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Is HOD Approval Required property
        /// </summary>
        public bool IsHODApprovalRequired
        {
            get
            {
                return this.Entity?.IsHODApprovalRequired ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsHODApprovalRequired, value))
                    {
                        Entity.IsHODApprovalRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHODApprovalRequired);
                }
            }
        }        

        /// <summary>
        /// Wrapper property to the Entity Job Description property
        /// </summary>
        public JobDescription JobDescription
        {
            get
            {
                return this.Entity?.JobDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Work Order Status property
        /// </summary>
        public JobStatus WorkOrderStatus
        {
            get
            {
                // With no entity this reports default(JobStatus), not a status read from data.
                return this.Entity != null ? this.Entity.WorkOrderStatus : default(JobStatus);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatus, value))
                    {
                        Entity.WorkOrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatus);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Has Rescheduled property
        /// </summary>
        public bool HasRescheduled
        {
            get
            {
                return this.Entity?.HasRescheduled ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HasRescheduled, value))
                    {
                        Entity.HasRescheduled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasRescheduled);
                }
            }
        }        

        /// <summary>
        /// Wrapper property to the Entity Responsible Rank Description property
        /// </summary>
        public string ResponsibleRankDescription
        {
            get
            {
                return this.Entity?.ResponsibleRankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibleRankDescription, value))
                    {
                        Entity.ResponsibleRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankDescription);
                }
            }
        }        

        /// <summary>
        /// Wrapper property to the Entity Responsible Rank Short Code property
        /// </summary>
        public string ResponsibleRankShortCode
        {
            get
            {
                return this.Entity?.ResponsibleRankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        Entity.ResponsibleRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Job Type ShortCode property
        /// </summary>
        public string JobTypeShortCode
        {
            get
            {
                return this.Entity?.JobTypeShortCode;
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
                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Job Type Description property
        /// </summary>
        public string JobTypeDescription
        {
            get
            {
                return this.Entity?.JobTypeDescription;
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
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }        

        /// <summary>
        /// Wrapper property to the Entity Work Order History Id property
        /// </summary>
        public string WorkOrderHistoryId
        {
            get
            {
                return this.Entity?.WorkOrderHistoryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderHistoryId, value))
                    {
                        Entity.WorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderHistoryId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Por Request Id property
        /// </summary>
        public string PorRequestId
        {
            get
            {
                return this.Entity?.PorRequestId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PorRequestId, value))
                    {
                        Entity.PorRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PorRequestId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Is Deleted property
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this.Entity?.IsDeleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Recurrences Interval Id property
        /// </summary>
        public string RecurrenceIntervalId
        {
            get
            {
                return this.Entity?.RecurrenceIntervalId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecurrenceIntervalId, value))
                    {
                        Entity.RecurrenceIntervalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecurrenceIntervalId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Recurrence Interval property
        /// </summary>
        public string RecurrenceInterval
        {
            get
            {
                return this.Entity?.RecurrenceInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecurrenceInterval, value))
                    {
                        Entity.RecurrenceInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecurrenceInterval);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity RecurrenceIntervalShortCode property
        /// </summary>
        public string RecurrenceIntervalShortCode
        {
            get
            {
                return this.Entity?.RecurrenceIntervalShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecurrenceIntervalShortCode, value))
                    {
                        Entity.RecurrenceIntervalShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecurrenceIntervalShortCode);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Recurrence Value property
        /// </summary>
        public int? RecurrenceValue
        {
            get
            {
                return this.Entity?.RecurrenceValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecurrenceValue, value))
                    {
                        Entity.RecurrenceValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecurrenceValue);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity No. Of Work Order To Create property
        /// </summary>
        public int? NoOfWorkOrderToCreate
        {
            get
            {
                return this.Entity?.NoOfWorkOrderToCreate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NoOfWorkOrderToCreate, value))
                    {
                        Entity.NoOfWorkOrderToCreate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfWorkOrderToCreate);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Status ShortCode property
        /// </summary>
        public string StatusShortCode
        {
            get
            {
                return this.Entity?.StatusShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Status Description property
        /// </summary>
        public string StatusDescription
        {
            get
            {
                return this.Entity?.StatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity DoneDate property
        /// </summary>
        public DateTime? DoneDate
        {
            get
            {
                return this.Entity?.DoneDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DoneDate, value))
                    {
                        Entity.DoneDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DoneDate);
                }
            }
        }   
        
        /// <summary>
        /// Wrapper property to the Entity Is Blocked property
        /// </summary>
        public bool IsBlocked
        {
            get
            {
                return this.Entity?.IsBlocked ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsBlocked, value))
                    {
                        Entity.IsBlocked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBlocked);
                }
            }
        }
        #endregion

        /// <summary>
        /// Marks dirty from the start by default.
        /// </summary>
        public UnplannedWorkOrderDetailViewModel(UnplannedWorkOrderDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Wraps an existing entity. The third base argument is false here and true in the
        /// new-entity constructors.
        /// </summary>
        public UnplannedWorkOrderDetailViewModel(UnplannedWorkOrderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public UnplannedWorkOrderDetailViewModel(INavigationContext context) : this(context, true)
        { }

        /// <summary>
        /// Starts from a new, empty UnplannedWorkOrderDetail. With no WorkOrderId, turning
        /// recurrence on defaults the interval to Day.
        /// </summary>
        public UnplannedWorkOrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UnplannedWorkOrderDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised. RankLookup, AssociatedJobs, MappedComponents, Approvers and the
        /// validations stay unset.
        /// </summary>
        public UnplannedWorkOrderDetailViewModel()
        {
        }

        #region Private Methods
        /// <summary>
        /// Runs once from each non-default constructor. It sets up collections and the rank lookup,
        /// restores recurrence and job description state from the entity, starts loading approvers,
        /// and registers validations last.
        /// </summary>
        private void OnInitialised()
        {
            InitialiseMappedComponents();

            InitialiseAssociatedJobs();
            // The lookup reports selection changes through OnSelectedRankChanged, which keeps
            // ResponsibleRankId and ResponsibleRankDescription paired.
            RankLookup = new MarineRankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);
            // Initialize Rank when responsible rank is not emplty
            if (!string.IsNullOrWhiteSpace(ResponsibleRankId) && !string.IsNullOrWhiteSpace(ResponsibleRankDescription))
            {
                // The rank is restored only when both id and description are present. A lone id is
                // not shown in the lookup.
                RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>()
                {
                    Entity = new SearchCrewRankResponse()
                    {
                        RankId = ResponsibleRankId,
                        RankDescription = ResponsibleRankDescription
                    }
                };
            }

            if (this.Entity != null)
            {
                // Job description details are built only for an existing order (non-empty
                // WorkOrderId) that carries a JobDescription. New orders leave JobDescriptions
                // null.
                if (!string.IsNullOrWhiteSpace(this.WorkOrderId) && this.Entity.JobDescription != null)
                {
                    JobDescriptions = new JobDescriptionViewModel(this.Entity.JobDescription, NavigationContext);
                }

                //Initialize recurrence checkbox
                IsRecurrence = !string.IsNullOrWhiteSpace(Entity.RecurrenceIntervalId);
            }

            //Get approver list
            var getList = GetApproverList(ResponsibleDepartmentId);

            CreateValidations();
        }

        private void OnJobTypeIdChanged()
        {
            RaiseCommandChanges();
        }

        private void OnResponsibleDepartmentIdChanged()
        {
            // RankLookup is null until OnInitialised runs, so department changes before that skip
            // both the rank reset and the approver reload.
            if (RankLookup != null)
            {
                RankLookup.DepartmentId = ResponsibleDepartmentId;
                // The rank lookup is refiltered to the new department and its selection is
                // dropped. The previous rank belonged to the old department.
                RankLookup.SelectedItem = null;

                // The approver list follows the department. The task is not awaited, so Approvers
                // is filled in when the service call completes.
                var getList = GetApproverList(ResponsibleDepartmentId);
            }
        }
        #endregion

        #region Public ViewModels
        /// <summary>
        /// Holds the number of mapped components that are not deleted
        /// </summary>
        private int _mappedComponentCount;
        public int MappedComponentCount
        {
            get { return _mappedComponentCount; }
            set { Set(() => MappedComponentCount, ref _mappedComponentCount, value); }
        }

        /// <summary>
        /// Mapped Components 
        /// </summary>
        private SpecialisedObservableCollection<MappedComponentDetailViewModel> _mappedComponents;
        public SpecialisedObservableCollection<MappedComponentDetailViewModel> MappedComponents
        {
            get { return _mappedComponents; }
            set { Set(() => MappedComponents, ref _mappedComponents, value); }
        }

        /// <summary>
        /// Holds "Job Description" information
        /// </summary>
        private JobDescriptionViewModel _jobDescriptions;
        public JobDescriptionViewModel JobDescriptions
        {
            get { return _jobDescriptions; }
            set { Set(() => JobDescriptions, ref _jobDescriptions, value); }
        }

        /// <summary>
        /// Holds "Responsible Rank" information
        /// </summary>
        private MarineRankLookupControlViewModel _rankLookup;
        public MarineRankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        /// <summary>
        /// Holds "Approver" information
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _approvers;
        public SpecialisedObservableCollection<Lookup> Approvers
        {
            get { return _approvers; }
            set { Set(() => Approvers, ref _approvers, value); }
        }

        /// <summary>
        /// Holds "Associate Job" information
        /// </summary>
        private SpecialisedObservableCollection<AssociatedJobViewModel> _associatedJobs;

        public SpecialisedObservableCollection<AssociatedJobViewModel> AssociatedJobs
        {
            get { return _associatedJobs; }
            set { Set(() => AssociatedJobs, ref _associatedJobs, value); }
        }

        /// <summary>
        /// Holds value to determine "Is Recurring" value
        /// </summary>
        private bool _isRecurrence;
        public bool IsRecurrence
        {
            get { return _isRecurrence; }
            set
            {
                // Set returns false when the value is unchanged. OnInitialised setting false on a
                // fresh view model therefore does nothing here.
                if (Set(() => IsRecurrence, ref _isRecurrence, value))
                {
                    // The Day default applies only to a new order (no WorkOrderId) that has no
                    // interval yet. An existing order keeps its stored interval when recurrence is
                    // switched on.
                    if (string.IsNullOrWhiteSpace(WorkOrderId) && string.IsNullOrWhiteSpace(RecurrenceIntervalId))
                    {
                        RecurrenceIntervalId = EnumsHelper.GetKeyValue(JobIntervalType.Day);
                    }

                    // Turning recurrence off clears both the value and the interval, which also
                    // clears any Day default set just above. OnInitialised derives IsRecurrence
                    // from RecurrenceIntervalId, so a cleared interval reloads as non-recurring.
                    if (!value)
                    {
                        RecurrenceValue = null;
                        RecurrenceIntervalId = null;
                    }
                }
            }
        }

        /// <summary>
        /// represents the selected vessel
        /// </summary>
        private UserMenuItem _selectedVessel;

        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        //represents the visibility of RWD checkbox ie. whether work order is marked done or not
        private bool _isRWDCheckboxVisible;
        public bool IsRWDCheckboxVisible
        {
            get
            {
                return _isRWDCheckboxVisible;
            }
            set
            {
                Set(() => IsRWDCheckboxVisible, ref _isRWDCheckboxVisible, value);
            }
        }

        //represents whether work order is in add mode
        private bool _isAddMode;
        public bool IsAddMode
        {
            get
            {
                return _isAddMode;
            }
            set
            {
                Set(() => IsAddMode, ref _isAddMode, value);
            }
        }

        //represents whether work order is in view mode
        private bool _isViewMode;
        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        //represents the vessel name
        private string _vesselName;
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        //represents the hierarchy template id
        private string _hierarchyTemplateId;
        public string HierarchyTemplateId
        {
            get
            {
                return _hierarchyTemplateId;
            }
            set
            {
                Set(() => HierarchyTemplateId, ref _hierarchyTemplateId, value);
            }
        }

        //represents the category id or system id
        private string _categoryId;
        public string CategoryId
        {
            get
            {
                return _categoryId;
            }
            set
            {
                Set(() => CategoryId, ref _categoryId, value);
            }
        }

        //represents whether delete swo button should be shown
        private bool _showDeleteSWOButton;
        public bool ShowDeleteSWOButton
        {
            get
            {
                return _showDeleteSWOButton;
            }
            set
            {
                Set(() => ShowDeleteSWOButton, ref _showDeleteSWOButton, value);
            }
        }

        /// <summary>
        /// represents whether edit rwd button should be shown
        /// </summary>
        private bool _showEditRWDButton;
        public bool ShowEditRWDButton
        {
            get
            {
                return _showEditRWDButton;
            }
            set
            {
                Set(() => ShowEditRWDButton, ref _showEditRWDButton, value);
            }
        }

        //      name of the component or sub system
        private string _componentName;
        public string ComponentName
        {
            get
            {
                return _componentName;
            }
            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }

        //represents the ptr id
        private string _ptrId;
        public string PtrId
        {
            get
            {
                return _ptrId;
            }
            set
            {
                Set(() => PtrId, ref _ptrId, value);
            }
        }

        //represents whether is from break in passage
        private bool _isFromBreakInPassage;
        public bool IsFromBreakInPassage
        {
            get
            {
                return _isFromBreakInPassage;
            }
            set
            {
                Set(() => IsFromBreakInPassage, ref _isFromBreakInPassage, value);
            }
        }

        /// <summary>
        /// represents whether it's from port call event
        /// </summary>
        private bool _isFromPortCallEvent;
        public bool IsFromPortCallEvent
        {
            get
            {
                return _isFromPortCallEvent;
            }
            set
            {
                Set(() => IsFromPortCallEvent, ref _isFromPortCallEvent, value);
            }
        }
        #endregion

        #region Child View Model
        //Represents the attachment collection
        private DocumentDetailCollectionViewModel _attachments;
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        /// <summary>
        /// represents the part list
        /// </summary>
        private WorkOrderSpareCollectionViewModel _partList;
        public WorkOrderSpareCollectionViewModel PartList
        {
            get
            {
                return _partList;
            }
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }

        /// <summary>
        /// represents whether to rscord rwd after saving
        /// </summary>
        private bool _shouldRWDAfterSave;
        public bool ShouldRWDAfterSave
        {
            get
            {
                return _shouldRWDAfterSave;
            }
            set
            {
                Set(() => ShouldRWDAfterSave, ref _shouldRWDAfterSave, value);
            }
        }

        #endregion

        #region Functions

        protected override async Task<UpdateResponse<UnplannedWorkOrderDetail>> ExecuteSave(UnplannedWorkOrderDetail entity, CancellationToken token)
        {
            // The second argument is passed as true on every save from this view model.
            UpdateResponse<UnplannedWorkOrderDetail> result = await VMService.DataService.VesselServiceCoreAPI.SaveUnplannedWorkOrder(entity, true, token);
            // Ids are copied back only on a successful response with a result. On failure the
            // entity keeps its previous WorkOrderId, which is empty for a new order.
            if (result != null && result.OperationSuccess && Entity != null && result.Result != null)
            {
                // The new ids are written straight to Entity, not through the wrapper properties.
                // So the save marks nothing dirty and raises no WorkOrderId change notification.
                // WorkOrderIds is copied as well, so it can hold more than one id.
                Entity.WorkOrderId = result.Result.WorkOrderId;
                Entity.WorkOrderIds = result.Result.WorkOrderIds;
            }
            return result;
        }

        //represents the raise command changed method 
        public Action RaiseCommandChanged;
        protected override void RaiseCommandChanges()
        {
            // The external callback runs before the base refresh. Cleanup also hands this same
            // delegate to the part list's OnValueChanged as a handler to remove.
            if (RaiseCommandChanged != null)
                RaiseCommandChanged();
            base.RaiseCommandChanges();
        }

        //represents the getsuccess create message
        protected override string GetSuccessCreateMessage(UnplannedWorkOrderDetail entity)
        {
            return "Ships work order created successfully.";
        }

        //represents the success save message
        protected override string GetSuccessSaveMessage(UnplannedWorkOrderDetail entity)
        {
            return "Ships work order updated successfully.";
        }
        #endregion

        #region PublicMethods

        /// <summary>
        /// Updates No of Mapped component text
        /// </summary>
        public void UpdateMappedComponentCount()
        {
            if (MappedComponents != null)
            {
                // Deleted components stay in the collection but are not counted. For example, 5
                // components with 2 deleted gives 3. With no collection the count is left as it
                // was.
                MappedComponentCount = MappedComponents.Count(component => !component.IsDeleted);
            }
        }
        #endregion

        #region Mapped Components

        private void InitialiseMappedComponents()
        {
            // Reuses an existing collection and does not reload mapped components from the entity.
            if (MappedComponents == null)
            {
                MappedComponents = new SpecialisedObservableCollection<MappedComponentDetailViewModel>(NavigationContext);
            }

        }
        #endregion

        #region Associated Jobs

        private void InitialiseAssociatedJobs()
        {
            if (AssociatedJobs == null)
            {
                AssociatedJobs = new SpecialisedObservableCollection<AssociatedJobViewModel>(NavigationContext);
            }

            // Entity is dereferenced here, so this relies on OnInitialised running with a non-null
            // entity.
            if (Entity.AssociatedJobs != null && Entity.AssociatedJobs.Any())
            {
                // Deleted associated jobs are left out. AddRange appends, so a second call would
                // add the same jobs again.
                AssociatedJobs.AddRange(Entity.AssociatedJobs?.Where(x => !x.IsDeleted).Select(x => new AssociatedJobViewModel(x, NavigationContext)));
            }
        }

        #endregion

        #region Rank Lookup
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            // A selection without an entity counts as cleared.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                ResponsibleRankId = selectedItem.Entity.RankId;
                ResponsibleRankDescription = selectedItem.Entity.RankDescription;
            }
            else
            {
                // Both fields are cleared together, so the pair is never left half set.
                ResponsibleRankId = null;
                ResponsibleRankDescription = null;
            }
        }
        #endregion

        #region Private Methods
        private void CreateValidations()
        {
            // Required fields are work order name, job type, due date, responsible department and
            // responsible rank. Each returns an empty string when valid.
            AddPropertyValidation(() => this.WorkOrderName, () => string.IsNullOrWhiteSpace(this.WorkOrderName) ? "Work order name cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.JobTypeId, () => string.IsNullOrWhiteSpace(this.JobTypeId) ? "Job type cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.DueDate, () => !this.DueDate.HasValue ? "Due date cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.ResponsibleDepartmentId, () => string.IsNullOrWhiteSpace(this.ResponsibleDepartmentId) ? "Responsiblity department cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.ResponsibleRankId, () => string.IsNullOrWhiteSpace(this.ResponsibleRankId) ? "Responsiblity cannot be blank." : string.Empty);
            // The approver is required only when HOD approval is needed and the order is not from
            // a break in passage. This matches GetApproverList, which loads no approvers in the
            // break-in-passage case.
            AddPropertyValidation(() => this.ApproverId, () => (!IsFromBreakInPassage && IsHODApprovalRequired && string.IsNullOrWhiteSpace(this.ApproverId)) ? "Approver cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.RecurrenceValue, () =>
            {
                //Validate Interval Day        
                if (IsRecurrence)
                {
                    // Validation reads the live values each time it runs, so toggling IsRecurrence
                    // changes the outcome without re-registering.
                    if (!RecurrenceValue.HasValue)
                    {
                        return "Interval cannot be blank.";
                    }
                    else if (RecurrenceIntervalId == EnumsHelper.GetKeyValue(JobIntervalType.Day) && (RecurrenceValue < 1 || RecurrenceValue > 6))
                    {
                        return string.Format("Recurrence value should be between {0} and {1} {2}", 1, 6, "week(s)");
                    }

                    else if (RecurrenceIntervalId == EnumsHelper.GetKeyValue(JobIntervalType.Month) && (RecurrenceValue < 1 || RecurrenceValue > 12))
                    {
                        return string.Format("Recurrence value should be between {0} and {1} {2}", 1, 12, "month(s)");
                    }
                }

                return string.Empty;
            });
        }
        #endregion

        #region Get Approver List

        public async Task GetApproverList(string departmentId)
        {
            // When IsFromBreakInPassage is true, nothing is fetched or cleared, and Approvers
            // keeps its earlier contents, which may be null.
            if (IsFromBreakInPassage == false)
            {
                this.AddIsBusy();
                // The current token is released before a new one is created, so each department
                // change starts its request on a fresh token.
                this.ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();

                List<Lookup> result = null;
                try
                {
                    // A blank department skips the service call and leaves result null, so the
                    // list below ends up empty.
                    if (!string.IsNullOrWhiteSpace(departmentId))
                    {
                        result = await VMService.DataService.VesselServiceCoreAPI.GetCrewRanks(departmentId, cancelToken);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // RemoveIsBusy runs in finally so the busy count stays paired with AddIsBusy
                    // even when the call throws.
                    this.RemoveIsBusy();
                }

                if (Approvers == null)
                {
                    Approvers = new SpecialisedObservableCollection<Lookup>(NavigationContext);
                }

                // Cleared on every run so approvers from a previous department never remain. It is
                // filled only when the service returns at least one entry.
                Approvers.Clear();

                if (result != null && result.Any())
                {
                    Approvers.AddRange(result);
                }

            }
        }

        #endregion

        #region View Work Order
        /// <summary>
        /// Command to view the current work order
        /// </summary>
        RelayCommand _viewWorkOrderCommand;
        public RelayCommand ViewWorkOrderCommand
        {
            get
            {
                return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(ViewWorkOrderDetail, CanViewWorkOrderDetail));
            }
        }

        //      represents whehter can view the work order detail
        private bool CanViewWorkOrderDetail()
        {
            // Viewing is always allowed, so the command is never disabled.
            return true;
        }

        //      represents the view work order detail
        private void ViewWorkOrderDetail()
        {
            // Listeners are notified before navigation starts.
            RaiseOnViewWorkOrderClicked();
            // A history id sends the user to the work history detail for this order and component.
            // Without one, the unplanned work order screen opens instead.
            if (!string.IsNullOrWhiteSpace(WorkOrderHistoryId))
            {
                // old history flow 
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, _selectedVessel, WorkOrderId, WorkOrderHistoryId, null, ComponentId, null, false, null, false, false);
            }
            else
            {
                // new history flow 
                Dictionary<string, object> navigationParameters = new Dictionary<string, object>
                {
                    {"VesselId",_selectedVessel?.Identifier },
                    {"ComponentId",ComponentId },
                    {"CategoryId",SystemAreaId },
                    {"AddSWO",false },
                    {"ViewSWO",true },
                    { "WorkOrderId", WorkOrderId },
                    { "VesselName", _selectedVessel?.DisplayText },
                    { "ComponentListKey",null},
                };
                // Opens in view mode (AddSWO false, ViewSWO true). CategoryId is filled from
                // SystemAreaId. With no selected vessel, VesselId and VesselName go through as
                // null.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, navigationParameters);
            }
        }

        public Action OnViewWorkOrderClicked;
        private void RaiseOnViewWorkOrderClicked()
        {
            if (this.OnViewWorkOrderClicked != null)
                OnViewWorkOrderClicked();
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Dropped first so no listener is called during teardown.
            OnViewWorkOrderClicked = null;

            // Backing fields are nulled directly, so no change notification is raised for them.
            // JobDescriptions is cleared through its property and does raise one.
            if (_mappedComponents != null)
            {
                _mappedComponents.Cleanup();
                _mappedComponents = null;
            }
            if (JobDescriptions != null)
            {
                JobDescriptions.Cleanup();
                JobDescriptions = null;
            }
            if (_partList != null)
            {
                // Unsubscribe before RaiseCommandChanged is nulled further down. If that order is
                // swapped, the -= removes a null delegate and the part list keeps calling the old
                // handler.
                _partList.OnValueChanged -= RaiseCommandChanged;
                _partList.Cleanup();
                _partList = null;
            }
            // The command is rebuilt on next access if the getter is used again.
            _viewWorkOrderCommand = null;
           
            if(RaiseCommandChanged!=null)
            {
                RaiseCommandChanged = null;
            }

            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }


            // Base cleanup runs last, after every child view model has been cleaned up and
            // released.
            base.Cleanup();
        }
        #endregion
    }
}
