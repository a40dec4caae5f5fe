/*
 * Exposes the fields of a work order responsibility detail as bindable properties, alongside an
 * approver list, a rank lookup and three read-only range flags kept in fields on the view model.
 * Every constructor except the parameterless one attaches an entity, either given or newly
 * created, and then calls OnInitialised. OnInitialised builds the rank lookup, computes the range
 * flags, starts the approver load and registers the validations. Afterwards, a real change of
 * NewResponsibleDepartmentId resets the rank lookup to the new department and reloads approvers
 * when approval is required.
 */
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
    public partial class WorkOrderResponsibilityDetailViewModel : BaseEntityWrapper<WorkOrderResponsibilityDetail>
    {

        #region Properties
        /// <summary>
        /// Stored on the view model rather than on the entity. GetApproverList creates this list
        /// lazily and refills it, and Cleanup sets it back to null.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> ApproversList
        {
            get { return this._approversList; }
            set { this.Set(() => this.ApproversList, ref _approversList, value); }
        }
        /// <summary>
        /// Created in OnInitialised, so it stays null after the parameterless constructor. Its
        /// selection callback writes NewResponsibleRankId, and its DepartmentId follows
        /// NewResponsibleDepartmentId.
        /// </summary>
        public MarineRankLookupControlViewModel RankLookup
        {
            get { return this._rankLookup; }
            set { this.Set(() => this.RankLookup, ref _rankLookup, value); }
        }

        public string WorkOrderId
        {
            // With no entity this reads as null, which looks the same as an entity whose id is not
            // set.
            get => this.Entity?.WorkOrderId;
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals treats null against null as equal, so writing null over a null
                    // id leaves the dirty state alone.
                    if (!object.Equals(this.Entity.WorkOrderId, value))
                    {
                        this.Entity.WorkOrderId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.WorkOrderId);
                }
            }
        }

        public int IntervalValue
        {
            // A missing entity reads as 0, which a view cannot tell apart from a real interval of
            // zero.
            get => this.Entity?.IntervalValue ?? 0;
            set
            {
                if (this.Entity != null)
                {
                    // The ints are boxed for object.Equals but still compared by value, so writing
                    // the same interval does not mark the wrapper dirty.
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
                // Without an entity the department-change handler does not run either, so the rank
                // lookup and the approver list keep their previous state.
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

                    // GetApproverList is started but not awaited, so this notification can arrive
                    // before ApproversList has been refilled.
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

        /// <summary>
        /// Besides direct binding, OnSelectedRankChanged writes this from the rank lookup
        /// selection, using null when nothing is selected. The validation then reports the null as
        /// blank.
        /// </summary>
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

        /// <summary>
        /// The validation on this value only applies while ApprovalRequired is true. When it is
        /// null or false, a blank approver passes.
        /// </summary>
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
        /// <summary>
        /// The three range flags are derived from this value only once, in OnInitialised. Setting
        /// it later does not recompute IsRunningHrsRangeWorkOrder, IsCalendarRangeWorkOrder or
        /// IsInRangeWorkOrder.
        /// </summary>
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
            // Runs after the base constructor has attached the entity, so the lookup's
            // DepartmentId, the range flags and the ApprovalRequired check all read the supplied
            // entity's values.
            this.OnInitialised();
        }

        public WorkOrderResponsibilityDetailViewModel(INavigationContext context) : this(context, true) { }
        public WorkOrderResponsibilityDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkOrderResponsibilityDetail(), context, true, isStartMarkingDirty)
        {
            // Here the flags, lookup filter and approver check reflect whatever initial values the
            // newly created entity holds.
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
        /// These three flags have getters only and are set just in OnInitialised, so they stay
        /// false after the parameterless constructor. For example, when ScheduleJobIntervalTypeId
        /// matches the running-hours range key, this flag is true, IsCalendarRangeWorkOrder is
        /// false and IsInRangeWorkOrder is true.
        /// </summary>
        public bool IsRunningHrsRangeWorkOrder
        {
            get { return this._isRunningHrsRangeWorkOrder; }
        }
        public bool IsCalendarRangeWorkOrder
        {
            get { return this._isCalendarRangeWorkOrder; }
        }
        /// <summary>
        /// True when either range flag is true. A blank or whitespace ScheduleJobIntervalTypeId
        /// makes both range flags false, so this is false too.
        /// </summary>
        public bool IsInRangeWorkOrder
        {
            get { return this._isInRangeWorkOrder; }
        }

        #endregion


        #region Validations
        #endregion
        #region Cleanup
        #endregion
    }
}
