/*
 * Wraps a work order record for editing: each entity property forwards to the record, marks the
 * wrapper dirty only on a real change, and raises a change notification so bindings refresh. A
 * second group of fields, held only in the view model, drives the interval editor. Choosing an
 * interval type clears the record's intervals and the calendar, counter, multiple-counter and
 * running-hours-range values. Each later value change writes into the interval row keyed by the
 * matching PjiId. Staff, spares and approvers live in child collection view models and are copied
 * back into the record by SetSave. Messenger registrations, keyed by fixed tokens, by ID and by
 * SharedObjectId, feed in ranks, parts and counter flags, and Cleanup must unregister them with
 * the same tokens and handlers.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region

    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.Crew;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.HotelDefectManager;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using ScheduleJobIntervalType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ScheduleJobIntervalType;
    using VesselScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

    #endregion

    /// <summary>
    ///     View model class for a work order
    /// </summary>
    public partial class HDMWorkOrderViewModel : BaseEntityWrapper<HDMWorkOrder>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HDMWorkOrderViewModel(HDMWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }


        /// <summary>
        /// Callback invoked through RaiseExternalChanges after edits to staff, spares, intervals,
        /// department or responsibility, so an owner can react to changes outside the plain entity
        /// properties. It may stay null when nobody listens, and Cleanup sets it back to null.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Set from the indication type on load and from the rounds message. Together with
        /// _isCertificatesJob it locks the interval type and decides the indication id written by
        /// UpdateIndicationTypeId.
        /// </summary>
        private bool _isRoundsJob;
        private bool _isCertificatesJob;

        private bool _isCompletionRunningHours;

        private bool _isCompletionRevolution;
        private bool _isCompletionEvents;
        /// <summary>
        /// Both child collections are created once by the Initialise methods, filled from the
        /// record in SetWorkOrderDetails and copied back in SetSave; Cleanup releases them.
        /// </summary>
        private HdmRankCollectionViewModel _staffList;
        private HdmRequiredSparesCollectionViewModel _requiredSpares;
        /// <summary>
        /// Suffix of the three component counter tokens. It must be set before
        /// RegisterComponentsMessengers and stay the same until Cleanup, or unregistering will not
        /// match the registration.
        /// </summary>
        private string _sharedObjectId;
        /// <summary>
        /// Mirrors the EventDescription of the live events interval row; the DescriptionOfEvent
        /// setter writes it back through UpdateDescriptionOfEvents.
        /// </summary>
        private string _descriptionOfEvent;
        private bool _isDecriptionOfEventVisible;
        private bool _isInViewMode;
        /// <summary>
        /// Picks the wording of the counter-type alerts and decides whether Cleanup unregisters the
        /// component counter tokens.
        /// </summary>
        private bool _isFromComponents;
        /// <summary>
        /// The three completion-counter visibilities also switch the LastRunningHours,
        /// LastRevolution and LastEvent validation rules on and off.
        /// </summary>
        private bool _isRunningHoursVisible;
        private bool _isRevolutionVisible;
        private bool _isEventsVisible;
        /// <summary>
        /// Null until Validate first runs. Validate sets it to true at the start and to the
        /// combined result at the end.
        /// </summary>
        private bool? _isValidScheduleTask;
        /// <summary>
        /// Calendar and counter sub-type lookups. Their Identifier values are compared with
        /// interval PjiId values, so they must be filled before the interval loaders run.
        /// </summary>
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;

        /// <summary>
        /// Choices for the interval type. The selected entry's AttributeId is copied into
        /// JobIntervalTypeId, and its value decides every Is...Based flag below.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        private MaintenanceAttributeLookup _selectedJobIntervalType;

        /// <summary>
        /// These four flags are derived from the selected interval type in
        /// UpdateSubIntervalVisibilities and then gate validation, loading and visibility.
        /// </summary>
        private bool _isCalendarBased;
        private bool _isCounterBased;
        private bool _isRunningHoursRange;
        private bool _isMultipleCounter;
        /// <summary>
        /// The interval values are written straight to these fields when loading or resetting, so
        /// that the property setters' change handlers do not rewrite interval rows or mark the
        /// record dirty.
        /// </summary>
        private int? _counter;
        private int? _calendar;
        private int? _runningHoursFromValue;
        private int? _runningHoursToValue;
        private int? _runningHoursValue;
        private int? _revolutionValue;
        private int? _eventsValue;
        /// <summary>
        /// The chosen counter and calendar sub-types. When loading they are taken from
        /// CounterBasedList and CalendarBasedList, so they are the list's own instances.
        /// </summary>
        private Lookup _selectedCounter;
        private Lookup _selectedCalendar;
        /// <summary>
        /// The rank shown as responsible. It is rebuilt from the record for saved orders, and
        /// changing it through the property copies the rank id and description onto the record.
        /// </summary>
        private BaseScrollItem<SearchCrewRankResponse> _selectedResponsibility;

        /// <summary>
        /// True for standing work orders. It waives the completion-date rule and locks the interval
        /// type.
        /// </summary>
        private bool _isStandingWO;
        private bool _isNextDueDateVisible;
        /// <summary>
        /// When true, an approver rank is required and the approver list is loaded for the
        /// responsible department.
        /// </summary>
        private bool _isApproverRequired;
        private SpecialisedObservableCollection<Lookup> _approversList;
        private RankLookupControlViewModel _rankLookup;
        private List<Lookup> _departmentList;
        /// <summary>
        /// Enabled states for the interval editor, recomputed from the job kind and view mode by
        /// the Update...Enability methods.
        /// </summary>
        private bool _canUpdateIntervalType;
        private bool _canUpdateIntervalValues;
        private bool _isCounterDropDownEnabled;
        private bool _isCalendarDropDownEnabled;

        #region "Entity Properties"

        /// <summary>
        ///     Property that represent the Work Order data , Vessel id
        /// </summary>
        public string VesId
        {
            get
            {
                // Returns null while no entity is wrapped, as every entity property here does.
                return Entity == null ? null : Entity.VesId;
            }

            set
            {
                // Without an entity the value is dropped and no notification is raised. With one,
                // only a different value is stored and marks the wrapper dirty, and the
                // notification below is raised even when the value was equal.
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.VesId, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.VesId = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , Job id
        /// </summary>
        public string JobId
        {
            get
            {
                return Entity == null ? null : Entity.JobId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.JobId, value))
                    {
                        // The same pattern repeats for each entity property: write and mark dirty
                        // only on a change, then always notify.
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        /// <summary>
        ///     Property that represent the Work Order data , Work Order id
        /// </summary>
        public string WorkOrderId
        {
            get
            {
                return Entity == null ? null : Entity.WorkOrderId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }

        /// <summary>
        ///     Property that represent the Work Order data , Pgr id
        /// </summary>
        public string PgrId
        {
            get
            {
                return Entity == null ? null : Entity.PgrId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , Job name
        /// </summary>
        public string JobName
        {
            get
            {
                return Entity == null ? null : Entity.JobName;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , type id
        /// </summary>
        public string JobTypeId
        {
            get
            {
                return Entity == null ? null : Entity.JobTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , type short code
        /// </summary>
        public string JobTypeShortCode
        {
            get
            {
                return Entity == null ? null : Entity.JobTypeShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , type
        /// </summary>
        public string JobType
        {
            get
            {
                return Entity == null ? null : Entity.JobType;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , job interval type id
        /// </summary>
        public string JobIntervalTypeId
        {
            get
            {
                return Entity == null ? null : Entity.JobIntervalTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , job interval type
        /// </summary>
        public string JobIntervalType
        {
            get
            {
                return Entity == null ? null : Entity.JobIntervalType;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.JobIntervalType, value))
                    {
                        Entity.JobIntervalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobIntervalType);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , schedule based on id
        /// </summary>
        public string ScheduleBasedOnId
        {
            get
            {
                return Entity == null ? null : Entity.ScheduleBasedOnId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ScheduleBasedOnId, value))
                    {
                        Entity.ScheduleBasedOnId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ScheduleBasedOnId);
                }
            }
        }

        /// <summary>
        ///     A value indicating whether this work order is critical or not
        /// </summary>
        public bool IsCritical
        {
            get
            {
                // A missing entity reads as false, so these bool properties cannot tell an unset
                // record apart from a false value.
                return Entity == null ? false : Entity.IsCritical;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.IsCritical, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.IsCritical = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();

                        // Partial hook that runs only after a real change, after the wrapper is
                        // marked dirty and before the notification. With no implementing part, the
                        // call does nothing.
                        OnIsCriticalChanged();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        ///     A value indicating whether HSE Assessment is required for this task
        /// </summary>
        public bool HSEAssessment
        {
            get
            {
                return Entity == null ? false : Entity.HSEAssessment;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.HSEAssessment, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.HSEAssessment = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => HSEAssessment);
                }
            }
        }

        /// <summary>
        ///     A value indicating whether Office Approval required for this task
        /// </summary>
        public bool RequiredOfficeApproval
        {
            get
            {
                return Entity == null ? false : Entity.RequiredOfficeApproval;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.RequiredOfficeApproval, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.RequiredOfficeApproval = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => RequiredOfficeApproval);
                }
            }
        }

        /// <summary>
        ///     A value indicating whether HOD Approval required for this task
        /// </summary>
        public bool RequiredHODApproval
        {
            get
            {
                return Entity == null ? false : Entity.RequiredHODApproval;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.RequiredHODApproval, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.RequiredHODApproval = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => RequiredHODApproval);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data, responsible department id
        /// </summary>
        public string ResponsibleDepartmentId
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleDepartmentId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ResponsibleDepartmentId, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.ResponsibleDepartmentId = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();

                        // Runs after the new id is stored, so the handler sees it when it resets
                        // the responsibility, re-points the rank lookup and staff list, and
                        // reloads approvers.
                        OnResponsibleDepartmentIdChanged();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => ResponsibleDepartmentId);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data, responsible department
        /// </summary>
        public string ResponsibleDepartment
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleDepartment;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ResponsibleDepartment, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.ResponsibleDepartment = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => ResponsibleDepartment);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data, responsible rank id
        /// </summary>
        public string ResponsibleRankId
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleRankId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ResponsibleRankId, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.ResponsibleRankId = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data, responsible rank
        /// </summary>
        public string ResponsibleRank
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleRank;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ResponsibleRank, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.ResponsibleRank = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => ResponsibleRank);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data, responsible rank short code
        /// </summary>
        public string ResponsibleRankShortCode
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleRankShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.ResponsibleRankShortCode = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data, approver rank id
        /// </summary>
        public string ApproverRankId
        {
            get
            {
                return Entity == null ? null : Entity.ApproverRankId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ApproverRankId, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.ApproverRankId = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => ApproverRankId);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data, approver rank
        /// </summary>
        public string ApproverRank
        {
            get
            {
                return Entity == null ? null : Entity.ApproverRank;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ApproverRank, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.ApproverRank = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => ApproverRank);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data, approver rank short code
        /// </summary>
        public string ApproverRankShortCode
        {
            get
            {
                return Entity == null ? null : Entity.ApproverRankShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ApproverRankShortCode, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.ApproverRankShortCode = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => ApproverRankShortCode);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , completed date
        /// </summary>
        public DateTime? LastCompleteDate
        {
            get
            {
                return Entity == null ? null : Entity.LastCompleteDate;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.LastCompleteDate, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.LastCompleteDate = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();

                        // Hook runs only when the completion date actually changed, including the
                        // default set for new orders.
                        OnLastCompleteDateChanged();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => LastCompleteDate);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , last running hours
        /// </summary>
        public int? LastRunningHours
        {
            get
            {
                return Entity == null ? null : Entity.LastRunningHours;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.LastRunningHours, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.LastRunningHours = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();

                        // Also reached when OnIsRunningHoursChanged clears the reading because the
                        // component lost its running-hours counter.
                        OnLastRunningHoursChanged();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => LastRunningHours);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , last revolution
        /// </summary>
        public int? LastRevolution
        {
            get
            {
                return Entity == null ? null : Entity.LastRevolution;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.LastRevolution, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.LastRevolution = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();

                        // Also reached when OnIsRevolutionsChanged clears the reading.
                        OnLastRevolutionChanged();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => LastRevolution);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , last event
        /// </summary>
        public int? LastEvent
        {
            get
            {
                return Entity == null ? null : Entity.LastEvent;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.LastEvent, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.LastEvent = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();

                        // Also reached when OnIsEventsChanged clears the reading.
                        OnLastEventChanged();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => LastEvent);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , deleted or not
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsDeleted;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.IsDeleted = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data, Next Due date
        /// </summary>
        public DateTime? NextDueDate
        {
            get
            {
                // UpdateNextDueDate sets this to null for standing work orders through this
                // setter, which marks the record dirty.
                return Entity == null ? null : Entity.NextDueDate;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.NextDueDate, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.NextDueDate = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => NextDueDate);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , next due date interval type id
        /// </summary>
        public string NextDueDateIntervalTypeId
        {
            get
            {
                return Entity == null ? null : Entity.NextDueDateIntervalTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.NextDueDateIntervalTypeId, value))
                    {
                        // Written by UpdateNextDueDateIntervalType together with
                        // NextDueDateIntervalType, from the selected calendar or counter sub-type.
                        Entity.NextDueDateIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextDueDateIntervalTypeId);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , next due date interval type
        /// </summary>
        public string NextDueDateIntervalType
        {
            get
            {
                return Entity == null ? null : Entity.NextDueDateIntervalType;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.NextDueDateIntervalType, value))
                    {
                        Entity.NextDueDateIntervalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextDueDateIntervalType);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , system area
        /// </summary>
        public string SystemArea
        {
            get
            {
                return Entity == null ? null : Entity.SystemArea;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , last job log
        /// </summary>
        public string PjlId
        {
            get
            {
                return Entity == null ? null : Entity.PjlId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.PjlId, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.PjlId = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => PjlId);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , report form required
        /// </summary>
        public bool? ReportFormRequired
        {
            get
            {
                // Nullable, so null stands both for an unset value and for a missing entity.
                return Entity == null ? null : Entity.ReportFormRequired;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ReportFormRequired, value))
                    {
                        Entity.ReportFormRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportFormRequired);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , report form data migration required
        /// </summary>
        public bool ReportFormDataMigrationRequired
        {
            get
            {
                return Entity == null ? false : Entity.ReportFormDataMigrationRequired;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ReportFormDataMigrationRequired, value))
                    {
                        Entity.ReportFormDataMigrationRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportFormDataMigrationRequired);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , job description
        /// </summary>
        public JobDescription JobDescription
        {
            get
            {
                // Equality of two descriptions depends on JobDescription's own Equals, which
                // decides whether setting one marks the record dirty.
                return Entity == null ? null : Entity.JobDescription;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , is completed once
        /// </summary>
        public bool IsCompletedOnce
        {
            get
            {
                return Entity == null ? false : Entity.IsCompletedOnce;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.IsCompletedOnce, value))
                    {
                        Entity.IsCompletedOnce = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCompletedOnce);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , Indication type
        /// </summary>
        public string MlaIndicationTypeId
        {
            get
            {
                // UpdateIndicationTypeId writes Entity.MlaIndicationTypeId directly rather than
                // through this setter, so on that path no notification is raised for this
                // property.
                return Entity == null ? null : Entity.MlaIndicationTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.MlaIndicationTypeId, value))
                    {
                        Entity.MlaIndicationTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaIndicationTypeId);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , Component id
        /// </summary>
        public string ComponentId
        {
            get
            {
                // ComponentId is passed to the spares collection when it is created, so setting it
                // later does not change that collection's component.
                return Entity == null ? null : Entity.ComponentId;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , Component name
        /// </summary>
        public string ComponentName
        {
            get
            {
                return Entity == null ? null : Entity.ComponentName;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , Position
        /// </summary>
        public string Position
        {
            get
            {
                return Entity == null ? null : Entity.Position;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Position);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , Component type
        /// </summary>
        public string ComponentType
        {
            get
            {
                return Entity == null ? null : Entity.ComponentType;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.ComponentType, value))
                    {
                        Entity.ComponentType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentType);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , Component maker
        /// </summary>
        public string Maker
        {
            get
            {
                return Entity == null ? null : Entity.Maker;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , Is running hours counter
        /// </summary>
        public bool? IsRunningHoursCounter
        {
            get
            {
                // The three counter flags are also written straight to Entity by the
                // OnIs...Changed handlers, so on that path neither dirty marking nor a
                // notification comes from these setters.
                return Entity == null ? null : Entity.IsRunningHoursCounter;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.IsRunningHoursCounter, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.IsRunningHoursCounter = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => IsRunningHoursCounter);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , Is Revolution counter
        /// </summary>
        public bool? IsRevolutionCounter
        {
            get
            {
                return Entity == null ? null : Entity.IsRevolutionCounter;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.IsRevolutionCounter, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.IsRevolutionCounter = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => IsRevolutionCounter);
                }
            }
        }

        /// <summary>
        ///     Property that represents the Work Order data , Is Event counter
        /// </summary>
        public bool? IsEventCounter
        {
            get
            {
                return Entity == null ? null : Entity.IsEventCounter;
            }

            set
            {
                if (Entity != null)
                {
                    // Condition is wrapped in braces to provide better readability for the complex If queries due to the negation.
                    // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
                    if (!Equals(Entity.IsEventCounter, value))
                    {
                        // ReSharper disable once ExplicitCallerInfoArgument
                        Entity.IsEventCounter = value;
                        // ReSharper disable once ExplicitCallerInfoArgument
                        AddConditionalIsDirty();
                    }

                    // ReSharper disable once ExplicitCallerInfoArgument
                    RaisePropertyChanged(() => IsEventCounter);
                }
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        ///     A method that handles on initialized evnet
        /// </summary>
        private void OnInitialised()
        {
            // Message handlers are registered first. UpdateStaffList and AddAddtionalParts are
            // keyed by ID, so ID must already be set.
            RegisterMessengers();
            // Goes through the IsApproverRequired setter, so a saved approver triggers loading the
            // approver list.
            InitialiseApprovers();
            // The rank lookup must exist before SetWorkOrderDetails, which sets its DepartmentId.
            InitialiseRankLookup();
            // The staff and spares collections must exist before SetWorkOrderDetails adds the
            // saved rows to them.
            InitialiseStaffList();
            InitialiseRequiresSpares();
            SetWorkOrderDetails();
            // Applies only to new orders, which have a blank WorkOrderId.
            SetDefaultLastCompletetionDate();
            // Must come before UpdateIntervalTypeEnability, which reads the rounds, certificates
            // and standing flags this sets.
            SetJobTypeBasedOnIndicationId();
            UpdateIntervalTypeEnability();
            UpdateIntervalValuesEnability();
            // Reads CanUpdateIntervalType, so it has to follow UpdateIntervalTypeEnability.
            UpdateIntervalDropdownEnabilities();
            // Validation rules are added last, once the state they read is in place.
            CreateValidations();
        }

        private void OnResponsibleDepartmentIdChanged()
        {
            // The previous rank belongs to the old department. Clearing the field directly skips
            // OnSelectedResponsibilityChanged, so ResponsibleRankId and ResponsibleRank on the
            // record are left as they were.
            _selectedResponsibility = null;
            RaisePropertyChanged(() => SelectedResponsibility);
            // Looks up the department's long description by identifier; the ?. leaves null when
            // the id is not in DepartmentList.
            ResponsibleDepartment = DepartmentList.FirstOrDefault(dept => dept.Identifier == ResponsibleDepartmentId)?.LongDescription;

            // RankLookup is null until InitialiseRankLookup has run, and dirty marking and
            // external notification happen only when it exists.
            if (RankLookup != null)
            {
                RankLookup.DepartmentId = ResponsibleDepartmentId;
                AddIsDirty();
                RaiseExternalChanges();
            }

            StaffList.DepartmentId = ResponsibleDepartmentId;

            // The returned task is not awaited, so the approver list fills in after this handler
            // has returned. A blank department leaves the list untouched.
            GetApproverList();
        }

        public override bool Validate()
        {
            bool isValid = true;

            // Reset to true before the checks so the binding never shows a stale failure while
            // alerts are raised.
            IsValidScheduleTask = true;

            // Multiple-counter types on a component with at least one counter flag require at
            // least two of the three counter values. This is the first check, so its result simply
            // replaces the initial true.
            if (IsMultipleCounter && (Entity.IsRunningHoursCounter == true || Entity.IsRevolutionCounter == true || Entity.IsEventCounter == true))
            {
                isValid = CheckTwoCountersFilled();
            }

            if (SelectedJobIntervalType != null)
            {
                // Each check sits before the "&& isValid", so it always runs and shows its alert
                // even when an earlier check already failed. One pass can therefore raise several
                // alerts.
                isValid = ValidateIntervalTypes() && isValid;
            }

            // Either helper returns true when something is wrong, hence the negation.
            isValid = !IsAnySpareQuantityZero() && isValid;
            isValid = !IsAnyManHourZero() && isValid;

            // The base validation runs last and is combined the same way, so the property rules
            // from CreateValidations are evaluated as well.
            isValid = base.Validate() && isValid;

            IsValidScheduleTask = isValid;

            return isValid;
        }

        private void OnIsRevolutionsChanged(bool isRevolutions)
        {
            // Stores the component's new flag straight on the record, then recomputes which
            // completion readings are shown.
            Entity.IsRevolutionCounter = Convert.ToBoolean(isRevolutions);
            UpdateCompletionCountersVisibility();

            if (Entity.IsRevolutionCounter != true)
            {
                // Clearing goes through the LastRevolution setter, so a reading that is dropped
                // marks the record dirty and fires its hook.
                LastRevolution = null;
            }
        }

        private void OnIsEventsChanged(bool isEvents)
        {
            Entity.IsEventCounter = Convert.ToBoolean(isEvents);
            UpdateCompletionCountersVisibility();

            if (Entity.IsEventCounter != true)
            {
                LastEvent = null;
            }
        }

        private void OnIsRunningHoursChanged(bool isRunningHours)
        {
            Entity.IsRunningHoursCounter = Convert.ToBoolean(isRunningHours);
            UpdateCompletionCountersVisibility();

            if (Entity.IsRunningHoursCounter != true)
            {
                LastRunningHours = null;
            }
        }

        private bool IsAnySpareQuantityZero()
        {
            // Only rows that are not deleted count. A QuantityNeeded below 1, such as 0, fails,
            // and one alert is shown however many rows fail. Returns true to mean invalid.
            if (RequiredSpares != null && RequiredSpares.Any(spare => spare.IsDeleted == false && spare.QuantityNeeded < 1))
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Quantity required cannot be blank.");
                return true;
            }

            return false;
        }

        private bool IsAnyManHourZero()
        {
            // Rows flagged IsDeleted are skipped. A null or non-positive hour count fails.
            if (StaffList != null && StaffList.Any(rank => !rank.IsDeleted && (rank.ManHours <= 0 || rank.ManHours == null)))
            {
                // One alert covers every failing staff row; the caller treats true as invalid.
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Hours should be greater than 0.");
                return true;
            }

            return false;
        }

        private bool ValidateIntervalTypes()
        {
            // Only counter-based, multiple-counter and running-hours-range types are checked
            // further. For example, CalendarBased, CalendarOrSingleCounter and
            // CalendarOrMultipleCounters return true here.
            if (!IsOnlyCounterBased() && SelectedJobIntervalType.AttributeId != EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange))
            {
                return true;
            }

            // A counter type is rejected when the component has none of the three counter flags
            // set.
            if (IsOnlyCounterBased() && (Entity.IsEventCounter != true && Entity.IsRevolutionCounter != true && Entity.IsRunningHoursCounter != true))
            {
                // The name shown depends on where the job was opened: the component name when not
                // from components, the job name otherwise.
                VMService.DialogService.AlertOnUI(MessageType.Alert, IsFromComponents == false ? $"'{ComponentName}' cannot be of counter type as the component is not counter based." : $"'{JobName}' cannot be of counter type as the component is not counter based.");
                return false;
            }
            else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange) && Entity.IsRunningHoursCounter != true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, IsFromComponents == false ? $"'{ComponentName}' cannot be of running hours range as the component does not have hours." : $"'{JobName}' cannot be of counter type as the component is not counter based.");
                return false;
            }
            else if (!ValidateMultipleCounters())
            {
                return false;
            }
            else if (!ValidateCounters())
            {
                return false;
            }

            return true;
        }

        private bool IsOnlyCounterBased()
        {
            // Only pure counter types count here; the "calendar or counter" types do not.
            return SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CounterBased) || SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounters);
        }

        private bool ValidateCounters()
        {
            // With no counter sub-type chosen there is nothing to match and the check passes.
            if (_selectedCounter != null)
            {
                // The chosen counter sub-type must be one the component has. For example, choosing
                // Events on a component with only running hours fails on the second branch.
                if (_selectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && Entity.IsRunningHoursCounter != true)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, $"'Hours' - {ComponentName} does not match with counter type of the component.");
                    return false;
                }
                else if (_selectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) && Entity.IsEventCounter != true)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, $"'Event' - {ComponentName} does not match with counter type of the component.");
                    return false;
                }
                else if (_selectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution) && Entity.IsRevolutionCounter != true)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, $"'Revolutions' - {ComponentName} does not match with counter type of the component.");
                    return false;
                }
            }

            return true;
        }

        private bool ValidateMultipleCounters()
        {
            // Only applies when the component has exactly one counter flag set; that counter's
            // value must then be filled. With two or three flags set, nothing is checked here.
            if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounters))
            {
                // Example: running hours is the only flag and RunningHoursValue is null, so the
                // hours alert is shown and false is returned.
                if (Entity.IsRunningHoursCounter == true && Entity.IsRevolutionCounter != true && Entity.IsEventCounter != true && RunningHoursValue == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, $"Hours must be filled for the job '{ComponentName}' as the component does not have Revolutions and Events.");
                    return false;
                }
                else if (Entity.IsRunningHoursCounter != true && Entity.IsRevolutionCounter == true && Entity.IsEventCounter != true && RevolutionValue == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, $"Revolutions must be filled for the job '{ComponentName}' as the component does not have Hours and Events.");
                    return false;
                }
                else if (Entity.IsRunningHoursCounter != true && Entity.IsRevolutionCounter != true && Entity.IsEventCounter == true && EventsValue == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, $"Events must be filled for the job '{ComponentName}' as the component does not have Hours and Revolutions.");
                    return false;
                }
            }

            return true;
        }

        private bool CheckTwoCountersFilled()
        {
            // Counts the empty values. More than one empty value means fewer than two are filled.
            // Example: only RunningHoursValue is 10, so the count is 2 and the check fails; with
            // hours 10 and events 5 the count is 1 and it passes.
            int counter = 0;
            if (!RunningHoursValue.HasValue)
            {
                counter++;
            }

            if (!RevolutionValue.HasValue)
            {
                counter++;
            }

            if (!EventsValue.HasValue)
            {
                counter++;
            }

            if (counter > 1)
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "At least two counter values should be filled");
                return false;
            }

            return true;
        }

        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> selectedSpares)
        {
            // A null message, a null list or an empty list is ignored.
            if (selectedSpares != null && selectedSpares.Entity != null && selectedSpares.Entity.Any())
            {
                foreach (SearchPartResponseViewModel spareVm in selectedSpares.Entity)
                {
                    // Clears the picker's selection flag before the part is copied into a spare
                    // row.
                    spareVm.IsSelected = false;
                    RequiredSpares.AddSpare(TransformSpare(spareVm));
                    // Dirty marking and the external callback run once per added part, not once
                    // per message.
                    AddIsDirty();
                    RaiseExternalChanges();
                }
            }
        }

        private HDMWorkOrderMappedSparesViewModel TransformSpare(SearchPartResponseViewModel selectedSpare)
        {
            // Copies the picked part into a new spare record. A missing critical flag becomes
            // false and the required quantity is converted to an int.
            HDMWorkOrderMappedSpares spare = new HDMWorkOrderMappedSpares()
            {
                VivId = selectedSpare.VesselInventoryId,
                PartName = selectedSpare.PartName,
                DrawingPosition = selectedSpare.DrawingPosition,
                MakerReferenceNo = selectedSpare.MakerReferenceNumber,
                MeasuringUnit = selectedSpare.MeasurUnit,
                NumberFitted = selectedSpare.NumberFitted,
                PartId = selectedSpare.PartId,
                QuantityNeeded = Convert.ToInt32(selectedSpare.QuantityRequired),
                IsCritical = selectedSpare.IsCritical == null ? false : selectedSpare.IsCritical.Value
            };

            // The wrapper shares this view model's navigation context.
            return new HDMWorkOrderMappedSparesViewModel(spare, NavigationContext);
        }

        /// <summary>
        /// Set value to workorder
        /// </summary>
        public void SetSave()
        {
            if (Entity != null)
            {
                // Runs first so that empty counter rows are dropped or flagged before the record
                // is handed back.
                SetTaskIntervalValuesForSave();

                if (StaffList != null && StaffList.Any())
                {
                    // Rows flagged deleted stay in the copied list, so their deletion travels with
                    // the record. An empty staff list leaves the record's MappedRanks as they
                    // were.
                    Entity.MappedRanks = StaffList.Select(staff => staff.Entity).ToList();
                }

                if (RequiredSpares != null && RequiredSpares.Any())
                {
                    // Same rule for spares: the record's list is replaced only when there is at
                    // least one spare row.
                    Entity.MappedSpares = RequiredSpares.Select(spare => spare.Entity).ToList();
                }
            }
        }

        private void SetTaskIntervalValuesForSave()
        {
            // Only the two multiple-counter types can hold empty counter rows, which
            // AddMultipleCountersInterval creates as placeholders.
            if (JobIntervalTypeId != null && (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters) || JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounters)))
            {
                if (!RevolutionValue.HasValue)
                {
                    RemoveTaskIntervalValue(CounterIntervalTypes.Revolution);
                }

                if (!EventsValue.HasValue)
                {
                    RemoveTaskIntervalValue(CounterIntervalTypes.Events);
                }

                if (!RunningHoursValue.HasValue)
                {
                    RemoveTaskIntervalValue(CounterIntervalTypes.RunningHours);
                }
            }
        }

        private void RemoveTaskIntervalValue(CounterIntervalTypes counterType)
        {
            // A row that was never saved (HivId null) is removed outright.
            var deleteInterval = Entity.Intervals.FirstOrDefault(x => x.PjiId == EnumsHelper.GetKeyValue(counterType) && x.IsDeleted == false && x.HivId == null);
            if (deleteInterval != null)
            {
                Entity.Intervals.Remove(deleteInterval);
            }

            // A saved row (HivId set) is kept and flagged deleted, so the record still carries it.
            // Each call handles at most one row of each kind.
            var deleteExistingInterval = Entity.Intervals.FirstOrDefault(x => x.PjiId == EnumsHelper.GetKeyValue(counterType) && x.IsDeleted == false && x.HivId != null);
            if (deleteExistingInterval != null)
            {
                deleteExistingInterval.IsDeleted = true;
            }
        }

        private void UpdateStaffList(List<TaskMappedRanks> addedStaff)
        {
            // Creates the staff collection if the message arrives before initialisation.
            InitialiseStaffList();

            // A null or empty rank list from the message means every current staff row is flagged
            // deleted.
            if (addedStaff == null || !addedStaff.Any())
            {
                DeleteAllStaff();
            }
            else if (addedStaff.Any())
            {
                AddNewStaff(addedStaff);
            }

            // The record's ranks are rebuilt from every row, including those flagged deleted.
            Entity.MappedRanks = StaffList.Select(staff => staff.Entity).ToList();
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void DeleteAllStaff()
        {
            if (StaffList.Any())
            {
                // Iterates over a copy, and rows stay in the collection with IsDeleted set rather
                // than being removed.
                StaffList.ToList().ForEach(staff => staff.IsDeleted = true);
                AddIsDirty();
                RaiseExternalChanges();
            }
        }

        private void AddNewStaff(List<TaskMappedRanks> addedStaff)
        {
            foreach (TaskMappedRanks staff in addedStaff)
            {
                if (StaffList.Any())
                {
                    // A row matches when its HmrId equals the incoming TmrId, the rank ids agree
                    // and the row is not already deleted.
                    HDMWorkOrderMappedRanksViewModel existingStaff = StaffList.FirstOrDefault(x => x.HmrId == staff.TmrId && x.RnkId == staff.RnkId && x.IsDeleted == false);
                    if (existingStaff != null)
                    {
                        // An incoming deleted flag deletes the matched row; otherwise only its man
                        // hours are taken over, with null kept as null.
                        if (staff.IsDeleted)
                        {
                            existingStaff.IsDeleted = staff.IsDeleted;
                        }
                        else
                        {
                            existingStaff.ManHours = staff.ManHours == null ? null : (decimal)staff.ManHours;
                        }

                        // Row counts and the total hours are refreshed after each in-place change.
                        StaffList.UpdateRowCounts();
                        StaffList.UpdateTotalManHours();
                    }
                    else
                    {
                        // An incoming rank with no live match is added as a new row.
                        StaffList.AddMappedRank(new HDMWorkOrderMappedRanksViewModel(TransformToHdmRanks(staff), NavigationContext));
                    }
                }
                else
                {
                    StaffList.AddMappedRank(new HDMWorkOrderMappedRanksViewModel(TransformToHdmRanks(staff), NavigationContext));
                }

                // The select-all flag is cleared after every processed rank.
                StaffList.IsSelectAllStaff = false;
            }

            AddIsDirty();
            RaiseExternalChanges();
        }

        private HDMWorkOrderMappedRanks TransformToHdmRanks(TaskMappedRanks staff)
        {
            // TmrId is copied into HmrId, which is the key AddNewStaff uses to match later updates
            // to this row.
            return new HDMWorkOrderMappedRanks()
            {
                HmrId = staff.TmrId,
                ManHours = staff.ManHours == null ? null : (decimal)staff.ManHours,
                Rank = staff.Rank,
                RnkId = staff.RnkId,
                IsDeleted = staff.IsDeleted
            };
        }

        private void InitialiseStaffList()
        {
            if (StaffList == null)
            {
                // Created only once. The collection is scoped to the current department and to ID,
                // and its update callback marks the work order dirty.
                StaffList = new HdmRankCollectionViewModel(NavigationContext, ResponsibleDepartmentId, ID)
                {
                    StaffCollectionUpdated = MakeWorkOrderDirty
                };
            }
        }

        private void InitialiseRequiresSpares()
        {
            if (RequiredSpares == null)
            {
                // Created only once for the current component, vessel and ID. Both the update and
                // the delete callbacks mark the work order dirty.
                RequiredSpares = new HdmRequiredSparesCollectionViewModel(null, ComponentId, VesId, ID, NavigationContext)
                {
                    OnSparesCollectionUpdated = MakeWorkOrderDirty,
                    OnSpareDeleted = MakeWorkOrderDirty
                };
            }
        }

        private void OnIsApproverRequiredChanged()
        {
            if (_isApproverRequired == false)
            {
                // Cleared directly on the record, so the ApproverRankId setter's dirty marking and
                // notification do not run here.
                Entity.ApproverRankId = null;

                if (ApproversList != null)
                {
                    ApproversList.Clear();
                }
            }
            else
            {
                // Not awaited, so loading continues after the setter that triggered it has
                // returned.
                GetApproverList();
            }
        }

        public async Task GetApproverList()
        {
            // Nothing happens without a department: the list and the busy state stay untouched.
            if (!string.IsNullOrWhiteSpace(ResponsibleDepartmentId))
            {
                List<Lookup> approvers = null;
                var cancelToken = GetCurrentCancellationToken();

                // The busy counter is raised here and always lowered in the finally block, even
                // when the call throws.
                AddIsBusy();

                try
                {
                    // A cancelled call leaves approvers null, so the list below ends up empty.
                    // Other exceptions leave this method after the busy counter is lowered.
                    approvers = await VMService.DataService.VesselServiceCoreAPI.GetCrewRanks(ResponsibleDepartmentId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    // ignore the cancellation exception for load data.
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The list is created on first use and reused after that.
                if (ApproversList == null)
                {
                    ApproversList = new SpecialisedObservableCollection<Lookup>(NavigationContext);
                }

                // Cleared before refilling, so no approvers from the previous department remain.
                ApproversList.Clear();
                if (approvers != null && approvers.Any())
                {
                    ApproversList.AddRange(approvers);
                }

                // Re-raised so the bound selection is matched again against the new list.
                RaisePropertyChanged(() => ApproverRankId);
            }
        }

        private void CreateValidations()
        {
            // Each rule returns an empty string when valid and a message otherwise. The rules are
            // evaluated through the base validation.
            AddPropertyValidation(() => ResponsibleDepartmentId, () => string.IsNullOrWhiteSpace(ResponsibleDepartmentId) ? "Responsible department cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedResponsibility, () => SelectedResponsibility == null ? "Responsibility cannot be blank." : string.Empty);
            // Standing work orders need no completion date; all others do.
            AddPropertyValidation(() => LastCompleteDate, () => (IsStandingWO || LastCompleteDate != null) ? string.Empty : "Completion date cannot be blank.");
            AddPropertyValidation(() => ApproverRankId, () => (IsApproverRequired == true && string.IsNullOrWhiteSpace(ApproverRankId)) ? "Approver cannot be blank." : string.Empty);
            // Hidden readings are not checked. A visible one must be present and at least 0, so 0
            // passes and -1 fails.
            AddPropertyValidation(() => LastEvent, () => IsEventsVisible == false ? string.Empty : (LastEvent != null) ? (LastEvent < 0 ? "Event cannot be less than zero." : string.Empty) : "Events cannot be blank.");
            AddPropertyValidation(() => LastRevolution, () => IsRevolutionVisible == false ? string.Empty : (LastRevolution != null) ? (LastRevolution < 0 ? "Revolutions cannot be less than zero." : string.Empty) : "Revolutions cannot be blank.");
            AddPropertyValidation(() => LastRunningHours, () => IsRunningHoursVisible == false ? string.Empty : (LastRunningHours != null) ? (LastRunningHours < 0 ? "Running hours cannot be less than zero." : string.Empty) : "Running hours cannot be blank.");
            // A calendar value of 0 is rejected here. Otherwise the upper bound depends on the
            // sub-type, for example up to 240 for months.
            AddPropertyValidation(() => Calendar, () => IsCalendarBased == false ? string.Empty : (Calendar != null) ? (Calendar == 0 ? "Calendar value should be greater than zero." : GetMaxValidationForCalendar()) : "Calendar cannot be blank.");
            // Counter 0 is rejected here. Otherwise the bound follows the counter sub-type through
            // GetMaxEventsValidation.
            AddPropertyValidation(() => Counter, () => IsCounterBased == false ? string.Empty : (Counter != null) ? (Counter == 0 ? "Counter value should be greater than zero." : GetMaxEventsValidation()) : "Counters cannot be blank.");
            // A sub-type must be picked whenever the matching kind of interval is active.
            AddPropertyValidation(() => SelectedCalendar, () => (IsCalendarBased == true && SelectedCalendar == null) ? "Calendar type cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedCounter, () => (IsCounterBased == true && SelectedCounter == null) ? "Counter type cannot be blank." : string.Empty);
            // These ranges apply only to entered values. An empty value passes here, and how many
            // values are filled is checked by CheckTwoCountersFilled in Validate.
            AddPropertyValidation(() => RunningHoursValue, () => (IsMultipleCounter == true && RunningHoursValue != null) ? RunningHoursValueValidation() : string.Empty);
            AddPropertyValidation(() => RevolutionValue, () => (IsMultipleCounter == true && RevolutionValue != null) ? RevolutionValueValidation() : string.Empty);
            AddPropertyValidation(() => EventsValue, () => (IsMultipleCounter == true && EventsValue != null) ? EventsValueValidation() : string.Empty);
            // Shown only when the events description field is visible, which
            // SetDescOfEventsVisibility decides.
            AddPropertyValidation(() => DescriptionOfEvent, () => IsDecriptionOfEventVisible == true && string.IsNullOrWhiteSpace(DescriptionOfEvent) ? "Description of event cannot be blank." : string.Empty);
            // The two bounds of the range are checked only for the running-hours-range type.
            AddPropertyValidation(() => RunningHoursFromValue, () => IsRunningHoursRange == true ? RunningHoursFromValidation() : string.Empty);
            AddPropertyValidation(() => RunningHoursToValue, () => IsRunningHoursRange == true ? RunningHoursToValidaton() : string.Empty);
        }

        private string RunningHoursValueValidation()
        {
            // Accepts 1 to 99,999. For example 0 returns the first message and 100000 the second.
            // Called only when a value exists.
            if (RunningHoursValue.Value <= 0)
            {
                return "Hours should be greater than zero.";
            }
            else if (RunningHoursValue.Value > 99999)
            {
                return "Hours should be between 1 to 99,999.";
            }

            return string.Empty;
        }

        private string RevolutionValueValidation()
        {
            // Accepts 1 to 999,999,999.
            if (RevolutionValue.Value <= 0)
            {
                return "Revolution should be greater than zero.";
            }
            else if (RevolutionValue.Value > 999999999)
            {
                return "Revolution should be between 1 to 999,999,999.";
            }

            return string.Empty;
        }

        private string EventsValueValidation()
        {
            // Accepts 1 to 9,999.
            if (EventsValue.Value <= 0)
            {
                return "Event should be greater than zero.";
            }
            else if (EventsValue.Value > 9999)
            {
                return "Events should be between 1 to 9,999.";
            }

            return string.Empty;
        }

        private string GetMaxEventsValidation()
        {
            // Applies only the upper bound for the chosen counter sub-type; the zero case is
            // handled in the rule itself. With no sub-type, no bound applies.
            if (SelectedCounter != null)
            {
                // Example: Counter 120000 with the running-hours sub-type returns the hours
                // message.
                if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && Counter > 99999)
                {
                    return "Hours should be between 1 to 99,999.";
                }
                else if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution) && Counter > 999999999)
                {
                    return "Revolution should be between 1 to 999,999,999.";
                }
                else if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) && Counter > 9999)
                {
                    return "Events should be between 1 to 9,999.";
                }
            }

            return string.Empty;
        }

        private string GetMaxValidationForCalendar()
        {
            if (SelectedCalendar != null)
            {
                // Months are capped at 240 and weeks at 6. For example, 7 weeks fails and 7 months
                // passes.
                if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month) && Calendar > 240)
                {
                    return "Months should be between 1 to 240.";
                }
                else if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week) && Calendar > 6)
                {
                    return "Weeks should be between 1 to 6.";
                }
            }

            return string.Empty;
        }

        private string RunningHoursToValidaton()
        {
            // The upper bound must be 2 to 99,999, so 1 is rejected.
            if (RunningHoursToValue == null)
            {
                return "Running hours to cannot be blank.";
            }
            else if (RunningHoursToValue <= 1)
            {
                return "Running hours to should be greater than 1.";
            }
            else if (RunningHoursToValue > 99999)
            {
                return "Running hours to should be between 2 to 99,999";
            }

            return string.Empty;
        }

        private string RunningHoursFromValidation()
        {
            // The lower bound must be positive and below the upper one when that is set. Example:
            // from 500 with to 400 gives "between 1 and 400"; with to null, only the positive
            // check applies.
            if (RunningHoursFromValue == null)
            {
                return "Running hours from cannot be blank.";
            }
            else if (RunningHoursFromValue <= 0)
            {
                return "Running hours from should be greater than zero.";
            }
            else if (RunningHoursToValue != null && RunningHoursToValue > 0 && RunningHoursFromValue >= RunningHoursToValue)
            {
                return $"Running hours from should be between 1 and {RunningHoursToValue}.";
            }

            return string.Empty;
        }

        /// <summary>
        ///     Set scedule job interval values for the selected intervalTypeId
        /// </summary>
        public void SetScheduleTaskIntervalValues()
        {
            // Nothing is loaded when there is no record or no interval list.
            if (Entity == null || Entity.Intervals == null)
            {
                return;
            }

            if (IsCalendarBased == true)
            {
                // Takes the first live month or week row. Fields are written directly so the
                // change handlers do not rewrite rows; the notifications are raised by hand.
                var calendarInterval = Entity.Intervals.FirstOrDefault(interval => !interval.IsDeleted && (interval.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month) || interval.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week)));

                if (calendarInterval != null)
                {
                    _calendar = calendarInterval.IntervalValue;
                    RaisePropertyChanged(() => Calendar);

                    if (CalendarBasedList != null && CalendarBasedList.Any())
                    {
                        // The sub-type is the list's own instance with the row's PjiId, which
                        // SetDescOfEventsVisibility relies on for its reference comparison.
                        _selectedCalendar = CalendarBasedList.FirstOrDefault(x => x.Identifier == calendarInterval.PjiId);
                        RaisePropertyChanged(() => SelectedCalendar);
                    }

                    // Marks the loaded row as calendar based on the record.
                    calendarInterval.IsCalenderBased = true;
                }
            }

            if (IsCounterBased == true)
            {
                // Takes the first live revolution, running-hours or events row as the single
                // counter.
                var counterInterval = Entity.Intervals.FirstOrDefault(interval => !interval.IsDeleted && ((interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution) || interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)) || interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)));

                if (counterInterval != null)
                {
                    _counter = counterInterval.IntervalValue;
                    RaisePropertyChanged(() => Counter);

                    if (CounterBasedList != null && CounterBasedList.Any())
                    {
                        _selectedCounter = CounterBasedList.FirstOrDefault(x => x.Identifier == counterInterval.PjiId);
                        RaisePropertyChanged(() => SelectedCounter);
                    }
                }
            }

            // Projecting to IntervalValue makes FirstOrDefault return null when no live row
            // exists.
            _runningHoursValue = Entity.Intervals.Where(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)).Select(interval => interval.IntervalValue).FirstOrDefault();
            RaisePropertyChanged(() => RunningHoursValue);
            _revolutionValue = Entity.Intervals.Where(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution)).Select(interval => interval.IntervalValue).FirstOrDefault();
            RaisePropertyChanged(() => RevolutionValue);

            if (IsRunningHoursRange)
            {
                // For the range type, both bounds come from the same running-hours row:
                // IntervalValue is the lower bound and IntervalToValue the upper, so
                // RunningHoursValue and RunningHoursFromValue hold the same number.
                _runningHoursFromValue = Entity.Intervals.Where(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)).Select(interval => interval.IntervalValue).FirstOrDefault();
                RaisePropertyChanged(() => RunningHoursFromValue);

                _runningHoursToValue = Entity.Intervals.Where(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)).Select(interval => interval.IntervalToValue).FirstOrDefault();
                RaisePropertyChanged(() => RunningHoursToValue);
            }

            var eventsInterval = Entity.Intervals.FirstOrDefault(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events));
            // The events value is set only when a live events row exists; otherwise _eventsValue
            // keeps whatever it held before.
            if (eventsInterval != null && eventsInterval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events))
            {
                _eventsValue = eventsInterval.IntervalValue;
                RaisePropertyChanged(() => EventsValue);
            }

            // Placeholder rows for the empty counters are added before the visibilities are
            // computed from the rows.
            AddMultipleCountersInterval();
            UpdateCompletionCountersVisibility();
            SetDescOfEventsVisibility();
            SetDescriptionOfEvents();
        }

        private void AddMultipleCountersInterval()
        {
            // Only multiple-counter types get placeholder rows, one per counter whose value is
            // empty.
            if (IsMultipleCounter)
            {
                if (!_runningHoursValue.HasValue)
                {
                    AddTaskIntervalToMultipleCounter(CounterIntervalTypes.RunningHours);
                }

                if (!_revolutionValue.HasValue)
                {
                    AddTaskIntervalToMultipleCounter(CounterIntervalTypes.Revolution);
                }

                if (!_eventsValue.HasValue)
                {
                    AddTaskIntervalToMultipleCounter(CounterIntervalTypes.Events);
                }
            }
        }

        private void UpdateCompletionCountersVisibility()
        {
            // Without an interval type or any interval row, the current visibilities are left as
            // they are.
            if (!string.IsNullOrWhiteSpace(JobIntervalTypeId) && Entity != null && Entity.Intervals != null && Entity.Intervals.Any())
            {
                if (DoesIntervalTypeHasMultipleCounters())
                {
                    // Multiple counters: a reading is shown when the component has that counter
                    // and a value is entered. Example: hours flag set with value 500 shows hours,
                    // while the revolution flag set with no value hides revolutions.
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter) && RunningHoursValue.HasValue;
                    IsEventsVisible = Convert.ToBoolean(Entity.IsEventCounter) && EventsValue.HasValue;
                    IsRevolutionVisible = Convert.ToBoolean(Entity.IsRevolutionCounter) && RevolutionValue.HasValue;
                }
                else if (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange))
                {
                    // A running-hours range shows only the hours reading, and only when the
                    // component has running hours.
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter);
                    IsEventsVisible = false;
                    IsRevolutionVisible = false;
                }
                else if (DoesIntervalTypeHasCounters())
                {
                    // Single counter types show a reading when the component has that counter and
                    // a live row of that kind exists.
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter) && Entity.Intervals.Any(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours));
                    IsEventsVisible = Convert.ToBoolean(Entity.IsEventCounter) && Entity.Intervals.Any(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events));
                    IsRevolutionVisible = Convert.ToBoolean(Entity.IsRevolutionCounter) && Entity.Intervals.Any(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution));
                }
                else
                {
                    // Calendar-only and standing types show no counter readings.
                    IsRunningHoursVisible = false;
                    IsRevolutionVisible = false;
                    IsEventsVisible = false;
                }
            }
        }

        private bool DoesIntervalTypeHasCounters()
        {
            // Types that use exactly one counter.
            return JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CounterBased) || JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrSingleCounter);
        }

        /// <summary>
        /// Types that use several counters at once.
        /// </summary>
        private bool DoesIntervalTypeHasMultipleCounters()
        {
            return JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters) || JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounters);
        }

        private void AddTaskIntervalToMultipleCounter(CounterIntervalTypes counterType)
        {
            // Any row with that PjiId blocks a new one, even a deleted row. HdwId is taken from
            // WorkOrderId, which is blank for new orders, so DeleteAllIntervalsFromEntity removes
            // these rows instead of flagging them.
            if (!Entity.Intervals.Any(interval => interval.PjiId == EnumsHelper.GetKeyValue(counterType)))
            {
                Entity.Intervals.Add(new HDMWorkOrderInterval { IsCalenderBased = false, HdwId = WorkOrderId, PjiId = EnumsHelper.GetKeyValue(counterType), IntervalType = EnumsHelper.GetDescription(counterType) });
            }
        }

        private void RaiseExternalChanges()
        {
            // Callers need not check for a listener.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        private void OnSelectedCounterChanged()
        {
            // Creates the interval list if the record has none.
            InitialiseTaskInterval();

            // Rows count as counter rows when their PjiId is not month or week; the
            // IsCalenderBased flag is not consulted.
            if (!Entity.Intervals.Any(interval => !interval.IsDeleted && !CheckIsCalendarBased(interval)))
            {
                HDMWorkOrderInterval interval = new HDMWorkOrderInterval { HdwId = WorkOrderId };
                interval.IsCalenderBased = false;

                if (SelectedCounter != null)
                {
                    interval.PjiId = SelectedCounter.Identifier;
                }
                else
                {
                    // With no sub-type picked, a new counter row defaults to running hours.
                    interval.PjiId = GetDefaultSubIntervalId(false);
                }

                Entity.Intervals.Add(interval);
            }
            else
            {
                var intervalToBeUpdated = Entity.Intervals.FirstOrDefault(interval => !interval.IsDeleted && !CheckIsCalendarBased(interval));
                // Only the first live counter row is retargeted, and only when a sub-type is
                // picked.
                if (intervalToBeUpdated != null && SelectedCounter != null)
                {
                    intervalToBeUpdated.PjiId = SelectedCounter.Identifier;
                }
            }

            UpdateCompletionCountersVisibility();
            SetDescOfEventsVisibility();

            // Next due date handling follows the new row, and the next-due interval type then
            // mirrors the picked sub-type.
            UpdateNextDueDate();
            UpdateNextDueDateIntervalType();

            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnSelectedCalendarChanged()
        {
            InitialiseTaskInterval();

            // Mirrors OnSelectedCounterChanged for month and week rows; a new row without a pick
            // defaults to months.
            if (!Entity.Intervals.Any(interval => !interval.IsDeleted && CheckIsCalendarBased(interval)))
            {
                HDMWorkOrderInterval interval = new HDMWorkOrderInterval { HdwId = WorkOrderId };
                interval.IsCalenderBased = true;

                if (SelectedCalendar != null)
                {
                    interval.PjiId = SelectedCalendar.Identifier;
                }
                else
                {
                    interval.PjiId = GetDefaultSubIntervalId(true);
                }

                Entity.Intervals.Add(interval);
            }
            else
            {
                var intervalToBeUpdated = Entity.Intervals.FirstOrDefault(interval => !interval.IsDeleted && CheckIsCalendarBased(interval));
                if (intervalToBeUpdated != null && SelectedCalendar != null)
                {
                    intervalToBeUpdated.PjiId = SelectedCalendar.Identifier;
                }
            }

            // Dirty marking comes before the next-due updates here, the reverse of the counter
            // handler; both end with the external callback.
            AddIsDirty();
            UpdateNextDueDate();
            UpdateNextDueDateIntervalType();
            RaiseExternalChanges();
        }

        private void OnEventsValueChanged()
        {
            InitialiseTaskInterval();
            // Writes the value into the live events row, creating the row when missing.
            UpdateMultipleIntervalValue(CounterIntervalTypes.Events, _eventsValue);
            // Only affects multiple-counter types; other types keep their visibilities.
            UpdateCompletionCountersVisibility(CounterIntervalTypes.Events);
            // The description field may appear or disappear as an events value is entered or
            // cleared.
            SetDescOfEventsVisibility();

            AddIsDirty();
            RaiseExternalChanges();
        }

        private void SetDescOfEventsVisibility()
        {
            // Visible when an events value exists or the picked counter is the events entry. The
            // comparison is by reference, so the selection must be an item of CounterBasedList.
            IsDecriptionOfEventVisible = _eventsValue.HasValue || (_selectedCounter != null && _selectedCounter == CounterBasedList.FirstOrDefault(counter => counter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)));
        }

        private void OnRevolutionValueChanged()
        {
            InitialiseTaskInterval();
            UpdateMultipleIntervalValue(CounterIntervalTypes.Revolution, _revolutionValue);
            UpdateCompletionCountersVisibility(CounterIntervalTypes.Revolution);

            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnCounterChanged()
        {
            InitialiseTaskInterval();
            // Updates the single counter row, creating it with the running-hours default when none
            // is live.
            UpdateSingleIntervalValue(false, _counter);

            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnCalendarChanged()
        {
            InitialiseTaskInterval();
            // Updates the single calendar row, creating a month row when none is live.
            UpdateSingleIntervalValue(true, _calendar);

            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnRunningHoursValueChanged()
        {
            InitialiseTaskInterval();
            // Multiple-counter hours are stored in the running-hours row's IntervalValue.
            UpdateMultipleIntervalValue(CounterIntervalTypes.RunningHours, _runningHoursValue);
            UpdateCompletionCountersVisibility(CounterIntervalTypes.RunningHours);

            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnRunningHoursToValueChanged()
        {
            InitialiseTaskInterval();
            // The upper range bound goes into IntervalToValue of the same running-hours row that
            // holds the lower bound.
            UpdateMultipleIntervalValue(CounterIntervalTypes.RunningHours, _runningHoursToValue, true);
            UpdateCompletionCountersVisibility(CounterIntervalTypes.RunningHours);

            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnRunningHoursFromValueChanged()
        {
            InitialiseTaskInterval();
            // The lower range bound shares IntervalValue with RunningHoursValue, so both edit the
            // same number.
            UpdateMultipleIntervalValue(CounterIntervalTypes.RunningHours, _runningHoursFromValue);
            UpdateCompletionCountersVisibility(CounterIntervalTypes.RunningHours);

            AddIsDirty();
            RaiseExternalChanges();
        }

        private void UpdateCompletionCountersVisibility(CounterIntervalTypes counterType)
        {
            // Only the one reading that changed is recomputed, and only for multiple-counter
            // types.
            if (DoesIntervalTypeHasMultipleCounters())
            {
                if (counterType == CounterIntervalTypes.Revolution)
                {
                    IsRevolutionVisible = (Entity.IsRevolutionCounter == true && RevolutionValue.HasValue);
                }
                else if (counterType == CounterIntervalTypes.Events)
                {
                    IsEventsVisible = Convert.ToBoolean(Entity.IsEventCounter) && EventsValue.HasValue;
                }
                else if (counterType == CounterIntervalTypes.RunningHours)
                {
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter) && RunningHoursValue.HasValue;
                }
            }
        }

        private void UpdateMultipleIntervalValue(CounterIntervalTypes counterType, int? source, bool isIntervalToSelected = false)
        {
            // Creates a row of that counter kind when no live one exists. The flag decides whether
            // the source value lands in IntervalValue or IntervalToValue. Example: upper bound 900
            // with no row creates a running-hours row whose IntervalToValue is 900.
            if (!Entity.Intervals.Any(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(counterType)))
            {
                var taskInterval = new HDMWorkOrderInterval { HdwId = WorkOrderId };
                taskInterval.IsCalenderBased = false;

                if (!isIntervalToSelected)
                {
                    taskInterval.IntervalValue = source;
                }
                else
                {
                    taskInterval.IntervalToValue = source;
                }

                taskInterval.PjiId = EnumsHelper.GetKeyValue(counterType);
                Entity.Intervals.Add(taskInterval);
            }
            else
            {
                // Otherwise the first live row of that kind is updated in place.
                var taskInterval = Entity.Intervals.FirstOrDefault(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(counterType));
                if (taskInterval != null)
                {
                    if (!isIntervalToSelected)
                    {
                        taskInterval.IntervalValue = source;
                    }
                    else
                    {
                        taskInterval.IntervalToValue = source;
                    }
                }
            }
        }

        private void OnSelectedResponsibilityChanged()
        {
            if (_selectedResponsibility != null && _selectedResponsibility.Entity != null)
            {
                // Copies the rank onto the record through the entity setters; a null selection
                // clears both rank fields.
                ResponsibleRank = _selectedResponsibility.Entity.RankDescription;
                ResponsibleRankId = _selectedResponsibility.Entity.RankId;
            }
            else
            {
                ResponsibleRank = null;
                ResponsibleRankId = null;
            }

            // Marks dirty on every call, even when the same rank was set again.
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void InitialiseTaskInterval()
        {
            // Leaves an existing list alone; with no record, nothing happens.
            if (Entity != null && Entity.Intervals == null)
            {
                Entity.Intervals = new List<HDMWorkOrderInterval>();
            }
        }

        private bool CheckIsCalendarBased(HDMWorkOrderInterval interval)
        {
            // Calendar rows are recognised by PjiId alone, month or week; a null row counts as not
            // calendar based.
            return interval == null ? false : interval.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month) || interval.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week);
        }

        private void UpdateSingleIntervalValue(bool isCalendarBased, int? source)
        {
            // Picks calendar rows or counter rows according to the flag. With no live row of that
            // kind, a new row gets the default sub-type. Example: Calendar 3 with no calendar row
            // creates a month row with value 3.
            if (!Entity.Intervals.Any(interval => !interval.IsDeleted && (isCalendarBased ? CheckIsCalendarBased(interval) : !CheckIsCalendarBased(interval))))
            {
                var taskInterval = new HDMWorkOrderInterval { HdwId = WorkOrderId };
                taskInterval.IsCalenderBased = isCalendarBased;
                taskInterval.IntervalValue = source;
                taskInterval.PjiId = GetDefaultSubIntervalId(isCalendarBased);

                Entity.Intervals.Add(taskInterval);
            }
            else
            {
                var taskInterval = Entity.Intervals.FirstOrDefault(interval => !interval.IsDeleted && (isCalendarBased ? CheckIsCalendarBased(interval) : !CheckIsCalendarBased(interval)));
                if (taskInterval != null)
                {
                    taskInterval.IntervalValue = source;
                }
            }
        }

        private void OnSelectedJobIntervalTypeChanged()
        {
            // The old intervals are dropped before anything else, so the reset values below have
            // no rows to write into.
            DeleteAllIntervalsFromEntity();

            // The new type id and name go onto the record first, because the later steps read
            // JobIntervalTypeId.
            UpdateJobIntervalTypeId();
            UpdateSubIntervalVisibilities();
            UpdateSubIntervalTypes();
            // The values are cleared through their fields, so the Counter and Calendar handlers do
            // not run and no new rows are created.
            UpdateSubIntervalValues();
            UpdateIndicationTypeId();
            UpdateCompletionCountersVisibility();
            UpdateNextDueDate();
            UpdateNextDueDateIntervalType();
            // Tells listeners the interval types changed once the record reflects the new type.
            SendMessengers();

            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        ///     Sets the selected interval type from the job interval type id
        /// </summary>
        public void SetSelectedIntervalType()
        {
            if (!string.IsNullOrWhiteSpace(JobIntervalTypeId))
            {
                // Assigns the field, not the property, so OnSelectedJobIntervalTypeChanged does
                // not run and the existing interval rows survive.
                _selectedJobIntervalType = JobIntervalTypeList.FirstOrDefault(type => type.AttributeId == JobIntervalTypeId);
                RaisePropertyChanged(() => SelectedJobIntervalType);
                UpdateSubIntervalVisibilities();
                UpdateCompletionCountersVisibility();
                RaiseExternalChanges();
            }
        }

        private void UpdateNextDueDate()
        {
            // Standing work orders carry no next due date.
            if (SelectedJobIntervalType != null && SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(VesselScheduleJobIntervalType.StandingWorkOrder))
            {
                NextDueDate = null;
            }

            // The next due date is hidden after any change of interval type or sub-type.
            IsNextDueDateVisible = false;
        }

        private void UpdateJobIntervalTypeId()
        {
            // With no selection, the record keeps its previous interval type.
            if (SelectedJobIntervalType != null)
            {
                JobIntervalTypeId = SelectedJobIntervalType.AttributeId;
                JobIntervalType = SelectedJobIntervalType.AttributeName;
            }
        }

        private void UpdateIndicationTypeId()
        {
            // Certificates take priority over rounds, and rounds over standing work orders. Any
            // other type clears the indication id.
            if (_isCertificatesJob)
            {
                Entity.MlaIndicationTypeId = EnumsHelper.GetKeyValue(WorkOrderIndicationType.Certificates);
            }
            else if (_isRoundsJob)
            {
                Entity.MlaIndicationTypeId = EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);
            }
            else if (JobIntervalTypeId == EnumsHelper.GetKeyValue(VesselScheduleJobIntervalType.StandingWorkOrder))
            {
                Entity.MlaIndicationTypeId = EnumsHelper.GetKeyValue(WorkOrderIndicationType.StandingWorkOrder);
            }
            else
            {
                Entity.MlaIndicationTypeId = null;
            }
        }

        private void DeleteAllIntervalsFromEntity()
        {
            // Returns early when there are no rows or every row is already deleted.
            if (Entity.Intervals == null || !Entity.Intervals.Any(interval => !interval.IsDeleted))
            {
                return;
            }

            // Rows tied to a work order id are kept and flagged deleted so the record still
            // carries them.
            Entity.Intervals.Where(interval => !string.IsNullOrWhiteSpace(interval.HdwId)).ToList().ForEach(interval => interval.IsDeleted = true);

            // Rows without a work order id, such as placeholders on a new order, are removed
            // outright.
            var intervalsToRemove = Entity.Intervals.Where(interval => string.IsNullOrWhiteSpace(interval.HdwId)).ToList();
            if (intervalsToRemove != null)
            {
                foreach (var intervalToDelete in intervalsToRemove)
                {
                    Entity.Intervals.Remove(intervalToDelete);
                }
            }
        }

        private void UpdateSubIntervalValues()
        {
            // Cleared through the fields so no change handler adds interval rows; the
            // notifications follow below. The events description is cleared without touching any
            // row.
            _counter = null;
            _calendar = null;
            _revolutionValue = null;
            _runningHoursValue = null;
            _eventsValue = null;
            _descriptionOfEvent = null;
            _runningHoursFromValue = null;
            _runningHoursToValue = null;

            RaisePropertyChanged(() => Counter);
            RaisePropertyChanged(() => Calendar);
            RaisePropertyChanged(() => RevolutionValue);
            RaisePropertyChanged(() => RunningHoursValue);
            RaisePropertyChanged(() => EventsValue);
            RaisePropertyChanged(() => DescriptionOfEvent);
            RaisePropertyChanged(() => RunningHoursFromValue);
            RaisePropertyChanged(() => RunningHoursToValue);
        }

        private void UpdateSubIntervalTypes()
        {
            // Cleared through the fields, which skips the sub-type change handlers and their row
            // creation.
            _selectedCalendar = null;
            _selectedCounter = null;

            RaisePropertyChanged(() => SelectedCalendar);
            RaisePropertyChanged(() => SelectedCounter);
        }

        /// <summary>
        ///     Set intervals to WorkOrder based on <see cref="HDMWorkOrder" />
        /// </summary>
        private void SetSubIntervals()
        {
            if (Entity != null && Entity.Intervals != null && Entity.Intervals.Any())
            {
                // The calendar sub-type comes from the first row flagged calendar based, and the
                // value from the first month or week row.
                if (IsCalendarBased && Entity.Intervals.Any(interval => interval.IsCalenderBased))
                {
                    _selectedCalendar = CalendarBasedList.FirstOrDefault(subType => subType.Identifier == Entity.Intervals.FirstOrDefault(interval => interval.IsCalenderBased).PjiId);
                    _calendar = Entity.Intervals.FirstOrDefault(interval => interval.PjiId == GetMonthKey() || interval.PjiId == GetWeekKey()).IntervalValue;
                }

                if (IsCounterBased && Entity.Intervals.Any(interval => !interval.IsCalenderBased))
                {
                    // The counter sub-type comes from the first row not flagged calendar based,
                    // and the value from the first revolution, running-hours or events row.
                    _selectedCounter = CounterBasedList.FirstOrDefault(subType => subType.Identifier == Entity.Intervals.FirstOrDefault(interval => !interval.IsCalenderBased).PjiId);
                    _counter = Entity.Intervals.FirstOrDefault(interval => (interval.PjiId == GetRevolutionsKey() || interval.PjiId == GetRunningHoursKey() || interval.PjiId == GetEventsKey())).IntervalValue;
                }

                // Each counter value is taken from the first row of its kind when one exists.
                if (IsMultipleCounter)
                {
                    if (Entity.Intervals.Any(interval => interval.PjiId == GetRunningHoursKey()))
                    {
                        _runningHoursValue = Entity.Intervals.FirstOrDefault(interval => interval.PjiId == GetRunningHoursKey()).IntervalValue;
                    }

                    if (Entity.Intervals.Any(interval => interval.PjiId == GetEventsKey()))
                    {
                        _eventsValue = Entity.Intervals.FirstOrDefault(interval => interval.PjiId == GetEventsKey()).IntervalValue;
                    }

                    if (Entity.Intervals.Any(interval => interval.PjiId == GetRevolutionsKey()))
                    {
                        _revolutionValue = Entity.Intervals.FirstOrDefault(interval => interval.PjiId == GetRevolutionsKey()).IntervalValue;
                    }
                }

                if (IsRunningHoursRange)
                {
                    // For the range type, both bounds are read from the first row of the list, so
                    // that row must be the running-hours row.
                    _runningHoursFromValue = Entity.Intervals.FirstOrDefault().IntervalValue;
                    _runningHoursToValue = Entity.Intervals.FirstOrDefault().IntervalToValue;
                }

                SetDescOfEventsVisibility();
                SetDescriptionOfEvents();
                // Fields were set directly, so every notification is raised here in one go.
                RaiseSubIntervaTypesPropertyChanged();
            }
        }

        private void SetDescriptionOfEvents()
        {
            // Takes the first row with a non-blank description; with none, the current text is
            // kept.
            if (Entity.Intervals != null && Entity.Intervals.Any(interval => !string.IsNullOrWhiteSpace(interval.EventDescription)))
            {
                _descriptionOfEvent = Entity.Intervals.FirstOrDefault(interval => !string.IsNullOrWhiteSpace(interval.EventDescription)).EventDescription;
                RaisePropertyChanged(() => DescriptionOfEvent);
            }
        }

        private void UpdateDescriptionOfEvents()
        {
            // Without a live events row the text is kept only in the view model and is not stored
            // on the record.
            var eventsInterval = Entity.Intervals.FirstOrDefault(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events));
            if (eventsInterval != null)
            {
                eventsInterval.EventDescription = _descriptionOfEvent;
            }
        }

        private void RaiseSubIntervaTypesPropertyChanged()
        {
            RaisePropertyChanged(() => SelectedCalendar);
            RaisePropertyChanged(() => Calendar);
            RaisePropertyChanged(() => SelectedCounter);
            RaisePropertyChanged(() => Counter);
            RaisePropertyChanged(() => RunningHoursValue);
            RaisePropertyChanged(() => EventsValue);
            RaisePropertyChanged(() => RevolutionValue);
            RaisePropertyChanged(() => RunningHoursFromValue);
            RaisePropertyChanged(() => RunningHoursToValue);
        }

        /// <summary>
        /// Based on the selected interval type, sub interval visibilities are updated.
        /// </summary>
        private void UpdateSubIntervalVisibilities()
        {
            if (SelectedJobIntervalType == null)
            {
                return;
            }

            // Example: CalendarOrSingleCounter sets both IsCalendarBased and IsCounterBased;
            // CalendarOrMultipleCounters sets IsCalendarBased and IsMultipleCounter.
            var selectedIntervalType = SelectedJobIntervalType.AttributeId;

            IsCounterBased = selectedIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CounterBased) || selectedIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrSingleCounter);
            IsCalendarBased = selectedIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased) || selectedIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrSingleCounter) || selectedIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters);
            IsMultipleCounter = selectedIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounters) || selectedIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters);
            IsRunningHoursRange = selectedIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
            IsStandingWO = selectedIntervalType == EnumsHelper.GetKeyValue(VesselScheduleJobIntervalType.StandingWorkOrder);
            // The next due date is shown only for non-standing types that already have one.
            IsNextDueDateVisible = selectedIntervalType != EnumsHelper.GetKeyValue(VesselScheduleJobIntervalType.StandingWorkOrder) && NextDueDate != null;
            // Hidden until SetDescOfEventsVisibility decides again.
            IsDecriptionOfEventVisible = false;
        }

        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            // Callback from the rank lookup. A null pick is ignored and leaves the current rank in
            // place, unlike the SelectedResponsibility path.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                ResponsibleRankId = selectedItem.Entity.RankId;
                ResponsibleRank = selectedItem.Entity.RankDescription;
            }
        }

        private void InitialiseRankLookup()
        {
            // Replaces any existing lookup and scopes it to the current department.
            RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged) { DepartmentId = ResponsibleDepartmentId };
        }

        private void UpdateIntervalTypeEnability()
        {
            // Example: a rounds job opened for editing gives false, and an ordinary job not in
            // view mode gives true.
            CanUpdateIntervalType = _isRoundsJob == false && _isStandingWO == false && _isCertificatesJob == false && _isInViewMode == false;
        }

        private void SetJobTypeBasedOnIndicationId()
        {
            // Only ever sets a flag to true; it never clears one, so a later call cannot unlock
            // the interval type.
            if (MlaIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Certificates))
            {
                _isCertificatesJob = true;
            }
            else if (MlaIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds))
            {
                _isRoundsJob = true;
            }
            else if (MlaIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.StandingWorkOrder))
            {
                _isStandingWO = true;
            }
        }

        private void SetWorkOrderDetails()
        {
            // Only saved orders, which have a WorkOrderId, load details; new orders start empty.
            if (!string.IsNullOrWhiteSpace(WorkOrderId))
            {
                IsNextDueDateVisible = true;

                RankLookup.DepartmentId = ResponsibleDepartmentId;
                // The responsibility is rebuilt from the record's rank. Setting the field directly
                // skips OnSelectedResponsibilityChanged, so loading does not mark the record
                // dirty.
                _selectedResponsibility = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse() { RankId = Entity.ResponsibleRankId, RankDescription = Entity.ResponsibleRank }, NavigationContext);
                RaisePropertyChanged(() => SelectedResponsibility);

                if (Entity != null && Entity.MappedSpares != null && Entity.MappedSpares.Any())
                {
                    var sparesList = new List<HDMWorkOrderMappedSparesViewModel>();
                    // Spares flagged deleted on the record are not shown.
                    Entity.MappedSpares.Where(x => !x.IsDeleted).ToList().ForEach(item => sparesList.Add(new HDMWorkOrderMappedSparesViewModel(item, NavigationContext)));

                    RequiredSpares.AddRequiredSpares(sparesList);
                }

                if (Entity != null && Entity.MappedRanks != null && Entity.MappedRanks.Any())
                {
                    // Deleted ranks are skipped, and each row forwards its own changes through
                    // RaiseExternalChanges.
                    StaffList.AddMappedRankList(Entity.MappedRanks.Where(x => !x.IsDeleted).Select(x => new HDMWorkOrderMappedRanksViewModel(x, NavigationContext) { ExternalChanges = RaiseExternalChanges }).ToList());
                }
            }
        }

        public void SetIntervals()
        {
            if (!string.IsNullOrWhiteSpace(WorkOrderId))
            {
                // The interval types must be loaded first, or no selection can be matched. The
                // field is set directly so the saved intervals are not cleared.
                if (JobIntervalTypeList != null && JobIntervalTypeList.Any())
                {
                    _selectedJobIntervalType = JobIntervalTypeList.FirstOrDefault(intervalType => intervalType.AttributeId == JobIntervalTypeId);
                    RaisePropertyChanged(() => SelectedJobIntervalType);
                }

                // The Is...Based flags must be set before SetSubIntervals, which reads them.
                UpdateSubIntervalVisibilities();

                SetSubIntervals();
                UpdateCompletionCountersVisibility();
            }
        }

        private void InitialiseApprovers()
        {
            if (!string.IsNullOrWhiteSpace(ApproverRankId))
            {
                // Goes through the setter, which loads the approver list for a saved approver.
                IsApproverRequired = true;
            }
        }

        private void SetDefaultLastCompletetionDate()
        {
            if (string.IsNullOrWhiteSpace(WorkOrderId))
            {
                // Only new orders default to the current time; it is stored through the setter and
                // its hook.
                LastCompleteDate = DateTime.Now;
            }
        }

        private void RegisterMessengers()
        {
            // The fixed-token registrations reach every instance, while the ID-keyed ones target
            // this work order only.
            Messenger.Default.Register<bool>(this, "HdmRoundsJobChangedToken", OnRoundsJobChanged);
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            Messenger.Default.Register<bool>(this, "HdmApproverChangedToken", OnApproverChanged);
            Messenger.Default.Register<bool>(this, "HdmHodApproverChangedToken", OnHodApproverChanged);
            Messenger.Default.Register<List<TaskMappedRanks>>(this, ID, UpdateStaffList);
        }

        public void RegisterComponentsMessengers()
        {
            // The token suffix makes these messages reach only views that share the same
            // SharedObjectId.
            Messenger.Default.Register<bool>(this, "HDMIsRunningHoursChangedToken" + SharedObjectId, OnIsRunningHoursChanged);
            Messenger.Default.Register<bool>(this, "HDMIsRevolutionsChangedToken" + SharedObjectId, OnIsRevolutionsChanged);
            Messenger.Default.Register<bool>(this, "HDMIsEventsChangedToken" + SharedObjectId, OnIsEventsChanged);
        }

        /// <summary>
        ///     Clean up message registers and release memory
        /// </summary>
        public override void Cleanup()
        {
            // Each unregister repeats the exact token and handler used when registering.
            Messenger.Default.Unregister<bool>(this, "HdmRoundsJobChangedToken", OnRoundsJobChanged);
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            Messenger.Default.Unregister<bool>(this, "HdmApproverChangedToken", OnApproverChanged);
            Messenger.Default.Unregister<bool>(this, "HdmHodApproverChangedToken", OnHodApproverChanged);
            Messenger.Default.Unregister<List<TaskMappedRanks>>(this, ID, UpdateStaffList);

            // The component tokens are unregistered only when the job came from components,
            // matching where RegisterComponentsMessengers is expected to have been called.
            if (IsFromComponents == true)
            {
                Messenger.Default.Unregister<bool>(this, "HDMIsRunningHoursChangedToken" + SharedObjectId, OnIsRunningHoursChanged);
                Messenger.Default.Unregister<bool>(this, "HDMIsRevolutionsChangedToken" + SharedObjectId, OnIsRevolutionsChanged);
                Messenger.Default.Unregister<bool>(this, "HDMIsEventsChangedToken" + SharedObjectId, OnIsEventsChanged);
            }

            // Lists are cleared and dropped, and the child view models get their own Cleanup
            // before being dropped.
            if (_calendarBasedList != null)
            {
                _calendarBasedList.Clear();
                _calendarBasedList = null;
            }

            if (_counterBasedList != null)
            {
                _counterBasedList.Clear();
                _counterBasedList = null;
            }

            if (_jobIntervalTypeList != null)
            {
                _jobIntervalTypeList.Cleanup();
                _jobIntervalTypeList = null;
            }

            if (_selectedJobIntervalType != null)
            {
                _selectedJobIntervalType = null;
            }

            if (_selectedCounter != null)
            {
                _selectedCounter = null;
            }

            if (_selectedCalendar != null)
            {
                _selectedCalendar = null;
            }

            if (_selectedResponsibility != null)
            {
                _selectedResponsibility.Cleanup();
                _selectedResponsibility = null;
            }

            if (_rankLookup != null)
            {
                _rankLookup.Cleanup();
                _rankLookup = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            if (_approversList != null)
            {
                _approversList.Cleanup();
                _approversList = null;
            }

            if (_rankLookup != null)
            {
                _rankLookup.Cleanup();
                _rankLookup = null;
            }

            if (_requiredSpares != null)
            {
                _requiredSpares.Cleanup();
                _requiredSpares = null;
            }

            if (_staffList != null)
            {
                _staffList.Cleanup();
                _staffList = null;
            }

            ExternalChanges = null;
            _selectedCalendar = null;
            _selectedCounter = null;
            // The base cleanup runs last, after everything this class holds is released.
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Partial hooks called by the entity setters after a real change. Without an
        /// implementation they have no effect.
        /// </summary>
        partial void OnIsCriticalChanged();
        partial void OnLastCompleteDateChanged();
        partial void OnLastRunningHoursChanged();
        partial void OnLastRevolutionChanged();
        partial void OnLastEventChanged();

        public HdmRankCollectionViewModel StaffList
        {
            get { return _staffList; }
            set
            {
                // No equality check here, so every set raises a notification.
                _staffList = value;
                RaisePropertyChanged(() => StaffList);
            }
        }

        public HdmRequiredSparesCollectionViewModel RequiredSpares
        {
            get { return _requiredSpares; }
            set
            {
                _requiredSpares = value;
                RaisePropertyChanged(() => RequiredSpares);
            }
        }

        public string SharedObjectId
        {
            get { return _sharedObjectId; }
            set
            {
                _sharedObjectId = value;
                RaisePropertyChanged(() => SharedObjectId);
            }
        }

        public string DescriptionOfEvent
        {
            get { return _descriptionOfEvent; }
            set
            {
                // Set returns true only on a real change, and only then is the text copied into
                // the events row.
                if (Set(() => DescriptionOfEvent, ref _descriptionOfEvent, value))
                {
                    UpdateDescriptionOfEvents();
                }
            }
        }

        public bool IsFromComponents
        {
            get { return _isFromComponents; }
            set
            {
                _isFromComponents = value;
                RaisePropertyChanged(() => IsFromComponents);
            }
        }

        public bool? IsValidScheduleTask
        {
            get { return _isValidScheduleTask; }
            set
            {
                _isValidScheduleTask = value;
                RaisePropertyChanged(() => IsValidScheduleTask);
            }
        }

        public List<Lookup> CalendarBasedList
        {
            get { return _calendarBasedList; }
            set
            {
                // Must be filled before SetScheduleTaskIntervalValues or SetSubIntervals, which
                // look up the calendar sub-type here.
                _calendarBasedList = value;
                RaisePropertyChanged(() => CalendarBasedList);
            }
        }

        public List<Lookup> CounterBasedList
        {
            get { return _counterBasedList; }
            set
            {
                _counterBasedList = value;
                RaisePropertyChanged(() => CounterBasedList);
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set
            {
                // Must be filled before SetIntervals or SetSelectedIntervalType match
                // JobIntervalTypeId against it.
                _jobIntervalTypeList = value;
                RaisePropertyChanged(() => JobIntervalTypeList);
            }
        }

        public MaintenanceAttributeLookup SelectedJobIntervalType
        {
            get { return _selectedJobIntervalType; }
            set
            {
                // Only a real change runs the handler, which deletes all intervals and resets
                // every sub-interval value; reselecting the same type does nothing.
                if (Set(() => SelectedJobIntervalType, ref _selectedJobIntervalType, value))
                {
                    OnSelectedJobIntervalTypeChanged();
                }
            }
        }

        public bool IsMultipleCounter
        {
            get { return _isMultipleCounter; }
            set
            {
                // Set by UpdateSubIntervalVisibilities from the selected type.
                _isMultipleCounter = value;
                RaisePropertyChanged(() => IsMultipleCounter);
            }
        }

        public int? Counter
        {
            get { return _counter; }
            set
            {
                // A user edit goes through here and rewrites the single counter row; the loaders
                // write _counter directly to avoid that.
                if (Set(() => Counter, ref _counter, value))
                {
                    OnCounterChanged();
                }
            }
        }

        public int? Calendar
        {
            get { return _calendar; }
            set
            {
                if (Set(() => Calendar, ref _calendar, value))
                {
                    OnCalendarChanged();
                }
            }
        }

        public int? RunningHoursFromValue
        {
            get { return _runningHoursFromValue; }
            set
            {
                // Each of these value setters runs its handler only when the value really changed.
                if (Set(() => RunningHoursFromValue, ref _runningHoursFromValue, value))
                {
                    OnRunningHoursFromValueChanged();
                }
            }
        }

        public int? RunningHoursToValue
        {
            get { return _runningHoursToValue; }
            set
            {
                if (Set(() => RunningHoursToValue, ref _runningHoursToValue, value))
                {
                    OnRunningHoursToValueChanged();
                }
            }
        }

        public int? RunningHoursValue
        {
            get { return _runningHoursValue; }
            set
            {
                if (Set(() => RunningHoursValue, ref _runningHoursValue, value))
                {
                    OnRunningHoursValueChanged();
                }
            }
        }

        public int? RevolutionValue
        {
            get { return _revolutionValue; }
            set
            {
                if (Set(() => RevolutionValue, ref _revolutionValue, value))
                {
                    OnRevolutionValueChanged();
                }
            }
        }

        public int? EventsValue
        {
            get { return _eventsValue; }
            set
            {
                if (Set(() => EventsValue, ref _eventsValue, value))
                {
                    OnEventsValueChanged();
                }
            }
        }

        public Lookup SelectedCounter
        {
            get { return _selectedCounter; }
            set
            {
                // Changing the sub-type retargets or creates the counter row and updates the
                // next-due interval type.
                if (Set(() => SelectedCounter, ref _selectedCounter, value))
                {
                    OnSelectedCounterChanged();
                }
            }
        }

        public Lookup SelectedCalendar
        {
            get { return _selectedCalendar; }
            set
            {
                if (Set(() => SelectedCalendar, ref _selectedCalendar, value))
                {
                    OnSelectedCalendarChanged();
                }
            }
        }

        public bool IsStandingWO
        {
            get { return _isStandingWO; }
            set
            {
                _isStandingWO = value;
                RaisePropertyChanged(() => IsStandingWO);
            }
        }

        public bool IsNextDueDateVisible
        {
            get { return _isNextDueDateVisible; }
            set
            {
                _isNextDueDateVisible = value;
                RaisePropertyChanged(() => IsNextDueDateVisible);
            }
        }

        public bool IsApproverRequired
        {
            get { return _isApproverRequired; }
            set
            {
                // A real change clears or reloads the approvers through
                // OnIsApproverRequiredChanged.
                if (Set(() => IsApproverRequired, ref _isApproverRequired, value))
                {
                    OnIsApproverRequiredChanged();
                }
            }
        }

        public SpecialisedObservableCollection<Lookup> ApproversList
        {
            get { return _approversList; }
            set
            {
                _approversList = value;
                RaisePropertyChanged(() => ApproversList);
            }
        }

        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                _rankLookup = value;
                RaisePropertyChanged(() => RankLookup);
            }
        }

        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set
            {
                _departmentList = value;
                RaisePropertyChanged(() => DepartmentList);
            }
        }

        public bool CanUpdateIntervalType
        {
            get { return _canUpdateIntervalType; }
            set
            {
                _canUpdateIntervalType = value;
                RaisePropertyChanged(() => CanUpdateIntervalType);
            }
        }

        public bool IsRunningHoursVisible
        {
            get { return _isRunningHoursVisible; }
            set
            {
                _isRunningHoursVisible = value;
                RaisePropertyChanged(() => IsRunningHoursVisible);
            }
        }

        public bool IsRevolutionVisible
        {
            get { return _isRevolutionVisible; }
            set
            {
                _isRevolutionVisible = value;
                RaisePropertyChanged(() => IsRevolutionVisible);
            }
        }

        public bool IsEventsVisible
        {
            get { return _isEventsVisible; }
            set
            {
                _isEventsVisible = value;
                RaisePropertyChanged(() => IsEventsVisible);
            }
        }

        public bool IsCalendarBased
        {
            get { return _isCalendarBased; }
            set
            {
                _isCalendarBased = value;
                RaisePropertyChanged(() => IsCalendarBased);
            }
        }

        public bool IsCounterBased
        {
            get { return _isCounterBased; }
            set
            {
                _isCounterBased = value;
                RaisePropertyChanged(() => IsCounterBased);
            }
        }

        public bool IsRunningHoursRange
        {
            get { return _isRunningHoursRange; }
            set
            {
                _isRunningHoursRange = value;
                RaisePropertyChanged(() => IsRunningHoursRange);
            }
        }

        public bool IsDecriptionOfEventVisible
        {
            get { return _isDecriptionOfEventVisible; }
            set
            {
                _isDecriptionOfEventVisible = value;
                RaisePropertyChanged(() => IsDecriptionOfEventVisible);
            }
        }

        public bool CanUpdateIntervalValues
        {
            get { return _canUpdateIntervalValues; }
            set
            {
                _canUpdateIntervalValues = value;
                RaisePropertyChanged(() => CanUpdateIntervalValues);
            }
        }

        public bool IsCounterDropDownEnabled
        {
            get { return _isCounterDropDownEnabled; }
            set
            {
                _isCounterDropDownEnabled = value;
                RaisePropertyChanged(() => IsCounterDropDownEnabled);
            }
        }

        public bool IsCalendarDropDownEnabled
        {
            get { return _isCalendarDropDownEnabled; }
            set
            {
                _isCalendarDropDownEnabled = value;
                RaisePropertyChanged(() => IsCalendarDropDownEnabled);
            }
        }

        public BaseScrollItem<SearchCrewRankResponse> SelectedResponsibility
        {
            get { return _selectedResponsibility; }
            set
            {
                // No equality check: every set, even with the same rank, copies it onto the record
                // and marks it dirty.
                _selectedResponsibility = value;
                RaisePropertyChanged(() => SelectedResponsibility);
                OnSelectedResponsibilityChanged();
            }
        }

        private string GetMonthKey()
        {
            return EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month);
        }

        private string GetWeekKey()
        {
            return EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week);
        }

        private string GetRunningHoursKey()
        {
            return EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours);
        }

        private string GetRevolutionsKey()
        {
            return EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution);
        }

        private string GetEventsKey()
        {
            return EnumsHelper.GetKeyValue(CounterIntervalTypes.Events);
        }

        /// <summary>
        /// A new interval starts as months when calendar based and as running hours otherwise.
        /// </summary>
        private string GetDefaultSubIntervalId(bool isCalendarBased)
        {
            // Example: a calendar row without a pick becomes a month row, and a counter row
            // becomes a running-hours row.
            return isCalendarBased ? GetMonthKey() : GetRunningHoursKey();
        }

        /// <summary>
        /// Interval values can be edited unless the work order is only viewed.
        /// </summary>
        private void UpdateIntervalValuesEnability()
        {
            CanUpdateIntervalValues = !_isInViewMode;
        }

        /// <summary>
        /// The calendar and counter sub-type lists open only for the kinds the interval type uses,
        /// and only while the interval type itself can be changed.
        /// </summary>
        private void UpdateIntervalDropdownEnabilities()
        {
            // Example: a locked interval type disables both drop-downs even for a calendar type.
            IsCalendarDropDownEnabled = CanUpdateIntervalType && IsCalendarBased;
            IsCounterDropDownEnabled = CanUpdateIntervalType && IsCounterBased;
        }

        /// <summary>
        /// The next-due interval type follows the chosen calendar or counter sub-type.
        /// </summary>
        private void UpdateNextDueDateIntervalType()
        {
            // Calendar wins when it is active and picked. Example: CalendarOrSingleCounter with no
            // calendar picked falls back to the picked counter, and null is used when neither
            // applies.
            var subType = IsCalendarBased && SelectedCalendar != null ? SelectedCalendar : IsCounterBased ? SelectedCounter : null;
            NextDueDateIntervalTypeId = subType != null ? subType.Identifier : null;
            NextDueDateIntervalType = subType != null ? subType.Description : null;
        }

        /// <summary>
        /// Tells the job details that the interval types changed, so its drop-downs are enabled again.
        /// </summary>
        private void SendMessengers()
        {
            // Sent after the record has the new interval type.
            Messenger.Default.Send(true, "HdmCheckIntervalTypes");
            Messenger.Default.Send(true, "HdmIsAllComponentsCalendarBasedToken");
        }

        private void MakeWorkOrderDirty()
        {
            // Shared callback handed to the staff and spares collections.
            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// A rounds job keeps its interval type; switching rounds on or off unlocks or locks it.
        /// </summary>
        private void OnRoundsJobChanged(bool isRoundsJob)
        {
            _isRoundsJob = isRoundsJob;
            UpdateIntervalTypeEnability();
            UpdateIntervalDropdownEnabilities();
            // Rewrites the indication id on the record directly, without marking the record dirty.
            UpdateIndicationTypeId();
        }

        private void OnApproverChanged(bool isApproverRequired)
        {
            // Goes through the setter, so nothing happens unless the value really changes.
            IsApproverRequired = isApproverRequired;
        }

        /// <summary>
        /// A change of the head of department approver reloads the approvers of the department.
        /// </summary>
        private void OnHodApproverChanged(bool isHodApprover)
        {
            // The message value is not used. The list is reloaded only while an approver is
            // required, and the task is not awaited.
            if (IsApproverRequired)
            {
                GetApproverList();
            }
        }

        /// <summary>
        /// Whether the job is only viewed; the interval type and values are locked then (see
        /// <see cref="UpdateViewMode"/>).
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            // Setting this alone changes no enabled state; UpdateViewMode applies it.
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        /// <summary>
        /// Applies the view mode to what may be edited: the interval type and the interval values.
        /// </summary>
        public void UpdateViewMode()
        {
            // Both helpers read _isInViewMode, so this must be called after IsInViewMode is set.
            UpdateIntervalTypeEnability();
            UpdateIntervalValuesEnability();
        }

        /// <summary>
        /// Sets which counters the job's interval runs on, clearing the last reading of a counter
        /// that is no longer used.
        /// </summary>
        public void SetJobIntervalType(bool isRunningHours, bool isRevolutions, bool isEvents)
        {
            // Each handler writes its counter flag straight to the record, recomputes the
            // visibilities and clears that reading when the counter is off.
            OnIsRunningHoursChanged(isRunningHours);
            OnIsRevolutionsChanged(isRevolutions);
            OnIsEventsChanged(isEvents);
        }
    }
}
