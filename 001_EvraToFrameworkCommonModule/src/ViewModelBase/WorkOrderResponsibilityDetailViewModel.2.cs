#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a WorkOrderResponsibilityDetail for moving a work order to a new department and rank.
    /// All entity-backed properties follow one rule. With no entity, the getter returns the default
    /// and the setter does nothing. Otherwise a differing value is stored and marks the wrapper
    /// dirty, and change notification is raised even when the value is unchanged.
    /// </summary>
    public class WorkOrderResponsibilityDetailViewModel : BaseEntityWrapper<WorkOrderResponsibilityDetail>
    {
        #region Properties

        /// <summary>
        /// Approver choices for NewResponsibleDepartmentId. This stays null until GetApproverList
        /// first completes.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _approversList;
        public SpecialisedObservableCollection<Lookup> ApproversList
        {
            get { return this._approversList; }
            set { this.Set(() => this.ApproversList, ref _approversList, value); }
        }

        /// <summary>
        /// Created in OnInitialised, so it is null after the parameterless constructor.
        /// </summary>
        private MarineRankLookupControlViewModel _rankLookup;
        public MarineRankLookupControlViewModel RankLookup
        {
            get { return this._rankLookup; }
            set { this.Set(() => this.RankLookup, ref _rankLookup, value); }
        }

        public string WorkOrderId
        {
            get => this.Entity?.WorkOrderId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WorkOrderId, value))
                    {
                        this.Entity.WorkOrderId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.WorkOrderId);
                }
            }
        }

        public DateTime DueDate
        {
            // With no entity this yields DateTime's default of 0001-01-01, not null.
            get => this.Entity?.DueDate ?? new DateTime();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }

        public int IntervalValue
        {
            get => this.Entity?.IntervalValue ?? 0;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IntervalValue, value))
                    {
                        this.Entity.IntervalValue = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IntervalValue);
                }
            }
        }

        public string DueDateIntervalType
        {
            get => this.Entity?.DueDateIntervalType;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DueDateIntervalType, value))
                    {
                        this.Entity.DueDateIntervalType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DueDateIntervalType);
                }
            }
        }

        public string NewResponsibleDepartmentId
        {
            get => this.Entity?.NewResponsibleDepartmentId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NewResponsibleDepartmentId, value))
                    {
                        this.Entity.NewResponsibleDepartmentId = value;
                        this.AddConditionalIsDirty();
                        // Runs only on an actual change, after the entity is updated and before
                        // notification. This lets the rank lookup and the approver load see the
                        // new department.
                        OnNewResponsibleDepartmentIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.NewResponsibleDepartmentId);
                }
            }
        }

        public string OldResponsibleDepartment
        {
            get => this.Entity?.OldResponsibleDepartment;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OldResponsibleDepartment, value))
                    {
                        this.Entity.OldResponsibleDepartment = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OldResponsibleDepartment);
                }
            }
        }

        public string NewResponsibleRankId
        {
            get => this.Entity?.NewResponsibleRankId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NewResponsibleRankId, value))
                    {
                        this.Entity.NewResponsibleRankId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NewResponsibleRankId);
                }
            }
        }

        public string OldResponsibleRankId
        {
            get => this.Entity?.OldResponsibleRankId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OldResponsibleRankId, value))
                    {
                        this.Entity.OldResponsibleRankId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OldResponsibleRankId);
                }
            }
        }

        public string OldResponsibleRankDescription
        {
            get => this.Entity?.OldResponsibleRankDescription;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OldResponsibleRankDescription, value))
                    {
                        this.Entity.OldResponsibleRankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OldResponsibleRankDescription);
                }
            }
        }

        public string OldApprover
        {
            get => this.Entity?.OldApprover;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OldApprover, value))
                    {
                        this.Entity.OldApprover = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OldApprover);
                }
            }
        }

        public string NewApproverId
        {
            get => this.Entity?.NewApproverId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NewApproverId, value))
                    {
                        this.Entity.NewApproverId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NewApproverId);
                }
            }
        }

        /// <summary>
        /// Where this drives logic, null is treated as false, because Convert.ToBoolean returns
        /// false for a null value.
        /// </summary>
        public bool? ApprovalRequired
        {
            get => this.Entity?.ApprovalRequired;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApprovalRequired, value))
                    {
                        this.Entity.ApprovalRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ApprovalRequired);
                }
            }
        }

        public string WorkOrderName
        {
            get => this.Entity?.WorkOrderName;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WorkOrderName, value))
                    {
                        this.Entity.WorkOrderName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.WorkOrderName);
                }
            }
        }

        public string JobTypeDescription
        {
            get => this.Entity?.JobTypeDescription;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.JobTypeDescription, value))
                    {
                        this.Entity.JobTypeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobTypeDescription);
                }
            }
        }

        public int? FromIntervalValue
        {
            get => this.Entity?.FromIntervalValue;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FromIntervalValue, value))
                    {
                        this.Entity.FromIntervalValue = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FromIntervalValue);
                }
            }
        }
        public string ScheduleJobIntervalTypeId
        {
            get => this.Entity?.ScheduleJobIntervalTypeId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ScheduleJobIntervalTypeId, value))
                    {
                        this.Entity.ScheduleJobIntervalTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ScheduleJobIntervalTypeId);
                }
            }
        }

        public DateTime? FromDueDate
        {
            get => this.Entity?.FromDueDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FromDueDate, value))
                    {
                        this.Entity.FromDueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FromDueDate);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The short overloads default isStartMarkingDirty to true.
        /// </summary>
        public WorkOrderResponsibilityDetailViewModel(WorkOrderResponsibilityDetail entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Wraps a supplied entity. The base gets false here and true in the overload that creates
        /// its own entity.
        /// </summary>
        public WorkOrderResponsibilityDetailViewModel(WorkOrderResponsibilityDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            this.OnInitialised();
        }

        public WorkOrderResponsibilityDetailViewModel(INavigationContext context) : this(context, true) { }
        public WorkOrderResponsibilityDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkOrderResponsibilityDetail(), context, true, isStartMarkingDirty)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Runs neither OnInitialised nor any of its setup, so RankLookup, the range flags and
        /// validations stay unset.
        /// </summary>
        public WorkOrderResponsibilityDetailViewModel()
        {

        }

        /// <summary>
        /// The order matters. The rank lookup is seeded with the current department, the range
        /// flags come from the stored interval type, the approver load starts, and validations are
        /// registered last.
        /// </summary>
        void OnInitialised()
        {
            // The callback turns each rank selection into NewResponsibleRankId.
            this.RankLookup = new MarineRankLookupControlViewModel(this.NavigationContext, (item) => { this.OnSelectedRankChanged(item); }) { DepartmentId = this.NewResponsibleDepartmentId };

            // Each flag compares against the enum's key value, and a blank id makes both flags
            // false.
            _isRunningHrsRangeWorkOrder = !string.IsNullOrWhiteSpace(this.ScheduleJobIntervalTypeId) && this.ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHours);
            this.RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder);

            _isCalendarRangeWorkOrder = !string.IsNullOrWhiteSpace(this.ScheduleJobIntervalTypeId) && this.ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarDays);
            this.RaisePropertyChanged(() => IsCalendarRangeWorkOrder);

            // For example, a RunningHours id gives running-hours true, calendar false and in-range
            // true.
            _isInRangeWorkOrder = this._isCalendarRangeWorkOrder || this._isRunningHrsRangeWorkOrder;
            this.RaisePropertyChanged(() => IsInRangeWorkOrder);

            // Not awaited, so the constructor returns before approvers arrive and ApproversList
            // may still be null.
            if (Convert.ToBoolean(this.ApprovalRequired))
            {
                _ = this.GetApproverList();
            }
            this.CreateValidations();
        }

        private void OnNewResponsibleDepartmentIdChanged()
        {
            // Drops the rank picked for the previous department and scopes the lookup to the new
            // one.
            if (this.RankLookup != null)
            {
                this.RankLookup.SelectedItem = null;
                this.RankLookup.DepartmentId = this.NewResponsibleDepartmentId;
            }

            // Approvers are reloaded only when approval is required. Setting ApprovalRequired
            // later does not start a load.
            if (Convert.ToBoolean(this.ApprovalRequired))
            {
                _ = this.GetApproverList();
            }
        }

        /// <summary>
        /// These three flags are set only in OnInitialised. The ScheduleJobIntervalTypeId setter
        /// does not recompute them.
        /// </summary>
        private bool _isRunningHrsRangeWorkOrder = false;
        public bool IsRunningHrsRangeWorkOrder
        {
            get { return this._isRunningHrsRangeWorkOrder; }
        }

        private bool _isCalendarRangeWorkOrder = false;
        public bool IsCalendarRangeWorkOrder
        {
            get { return this._isCalendarRangeWorkOrder; }
        }

        private bool _isInRangeWorkOrder = false;
        public bool IsInRangeWorkOrder
        {
            get { return this._isInRangeWorkOrder; }
        }
        #endregion

        /// <summary>
        /// Loads approver lookups for NewResponsibleDepartmentId. With a blank department nothing
        /// is fetched and the current list is kept as it is.
        /// </summary>
        private async Task GetApproverList()
        {
            this.AddIsBusy();
            if (!string.IsNullOrWhiteSpace(this.NewResponsibleDepartmentId))
            {
                List<Lookup> approvers = null;
                // Uses the wrapper's current cancellation token. A cancelled call leaves approvers
                // null.
                var cancelToken = this.GetCurrentCancellationToken();
                this.AddIsBusy();
                try
                {
                    approvers = await this.VMService.DataService.VesselServiceCoreAPI.GetCrewRanks(this.NewResponsibleDepartmentId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // The collection is created once and then refilled in place, so bindings keep the
                // same instance.
                if (this.ApproversList == null)
                {
                    this.ApproversList = new SpecialisedObservableCollection<Lookup>();
                }

                // Cleared before refilling, so a cancelled or empty result leaves no approvers
                // from an earlier department. If two loads overlap, the one that finishes last
                // decides the contents.
                this.ApproversList.Clear();
                if (approvers != null && approvers.Any())
                {
                    this.ApproversList.AddRange(approvers);
                }
            }
        }

        /// <summary>
        /// A null item, or one without an entity, clears the rank, which then fails the
        /// responsibility validation.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                this.NewResponsibleRankId = selectedItem.Entity.RankId;
            }
            else
            {
                this.NewResponsibleRankId = null;
            }
        }

        #region Validations
        /// <summary>
        /// Each rule returns an empty string when valid. The approver is required only when
        /// ApprovalRequired is true, and null counts as false.
        /// </summary>
        private void CreateValidations()
        {
            this.AddPropertyValidation(() => this.NewResponsibleDepartmentId, () => { return (string.IsNullOrWhiteSpace(this.NewResponsibleDepartmentId) ? "Responsible department cannot be blank." : string.Empty); });
            this.AddPropertyValidation(() => this.NewResponsibleRankId, () => { return (string.IsNullOrWhiteSpace(this.NewResponsibleRankId) ? "Responsibility cannot be blank." : string.Empty); });
            this.AddPropertyValidation(() => this.NewApproverId, () => { return (Convert.ToBoolean(this.ApprovalRequired) && string.IsNullOrWhiteSpace(this.NewApproverId) ? "Approver cannot be blank." : string.Empty); });
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Child view models are cleaned up and released before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (this.ApproversList != null)
            {
                this.ApproversList.Cleanup();
                this.ApproversList = null;
            }

            if (this.RankLookup != null)
            {
                this.RankLookup.Cleanup();
                this.RankLookup = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
