/*
 * Wraps a reschedule-for-approval record so a view can bind to it and lets the user open the
 * matching follow-up screen through one of two commands. Each property reads and writes the
 * wrapped entity. Each setter runs a pair of partial hooks, calls AddConditionalIsDirty and raises
 * PropertyChanged. When the view model is built, OnInitialised compares RescheduleTypeId with the
 * IntervalRange key and stores the result in _isRangeWorkOrder. That flag lets at most one of the
 * two commands execute: the approve command for non-range records and the
 * process-reported-performance command for range records. When a command runs and PstId is set, it
 * first fetches the vessel's reschedule rules asynchronously, with week intervals converted to
 * months, and then navigates with the returned percent and month values. Without PstId it
 * navigates at once with the basic parameters. Cleanup drops both cached commands before handing
 * over to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using RescheduleType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    /// <summary>
    /// ViewModel class for Reschedule WO detail for approval
    /// </summary>
    public partial class RescheduleWODetailForApprovalViewModel : BaseEntityWrapper<RescheduleWODetailForApproval>
    {
        #region Private Variables

        /// <summary>
        /// Set only in OnInitialised and read by both CanNavigate methods. When true, only the
        /// process-reported-performance command can be enabled. When false, only the approve
        /// command can.
        /// </summary>
        private bool _isRangeWorkOrder;
        /// <summary>
        /// Backing field for the lazily built approve command. Cleanup sets it to null, so the next
        /// read of the property builds a new RelayCommand.
        /// </summary>
        private RelayCommand _approveRescheduleWorkOrderCommand;
        /// <summary>
        /// Backing field for the lazily built range command. Like the approve command field, it is
        /// cleared in Cleanup and rebuilt on the next read.
        /// </summary>
        private RelayCommand _processReportedPerformanceRangeWOCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// Sent as VesselId both in the rules request and in the navigation parameter dictionaries.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            // Every entity-backed setter follows these steps. With no Entity, the assignment is
            // dropped and nothing is raised. Otherwise the Changing hook may replace the value by
            // ref. The entity is written, AddConditionalIsDirty is called and the Changed hook
            // runs only when the possibly replaced value differs from the stored one.
            // PropertyChanged is raised in either case, so assigning VesId its current value skips
            // the write and the dirty call but still notifies bindings.
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Passed to the next screen under the key WorkOrderId in both parameter dictionaries.
        /// </summary>
        public string PwoId
        {
            get { return Entity != null ? Entity.PwoId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPwoIdChanging(ref value);
                    if (!object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                        OnPwoIdChanged();
                    }
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }

        /// <summary>
        /// Passed to the next screen under the key ComponentId.
        /// </summary>
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// Both Navigate methods test this value. If it is not null, empty or whitespace, they
        /// fetch the reschedule rules before navigating. Otherwise they navigate at once without
        /// percent or month values.
        /// </summary>
        public string PstId
        {
            get { return Entity != null ? Entity.PstId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPstIdChanging(ref value);
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                        OnPstIdChanged();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        /// <summary>
        /// Passed to the next screen under the key JobId.
        /// </summary>
        public string PjbId
        {
            get { return Entity != null ? Entity.PjbId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPjbIdChanging(ref value);
                    if (!object.Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                        OnPjbIdChanged();
                    }
                    RaisePropertyChanged(() => PjbId);
                }
            }
        }

        /// <summary>
        /// Passed to the next screen under the key SystemAreaKey.
        /// </summary>
        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string JobName
        {
            get { return Entity != null ? Entity.JobName : null; }
            set
            {
                if (Entity != null)
                {
                    OnJobNameChanging(ref value);
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                        OnJobNameChanged();
                    }
                    RaisePropertyChanged(() => JobName);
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
                    OnComponentNameChanging(ref value);
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string JobStatusId
        {
            get { return Entity != null ? Entity.JobStatusId : null; }
            set
            {
                if (Entity != null)
                {
                    OnJobStatusIdChanging(ref value);
                    if (!object.Equals(Entity.JobStatusId, value))
                    {
                        Entity.JobStatusId = value;
                        AddConditionalIsDirty();
                        OnJobStatusIdChanged();
                    }
                    RaisePropertyChanged(() => JobStatusId);
                }
            }
        }

        /// <summary>
        /// Passed unchanged under the key DueDate, including when it is null.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity != null ? Entity.DueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public DateTime? FromDueDate
        {
            get { return Entity != null ? Entity.FromDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnFromDueDateChanging(ref value);
                    if (!object.Equals(Entity.FromDueDate, value))
                    {
                        Entity.FromDueDate = value;
                        AddConditionalIsDirty();
                        OnFromDueDateChanged();
                    }
                    RaisePropertyChanged(() => FromDueDate);
                }
            }
        }

        public DateTime? ToDueDate
        {
            get { return Entity != null ? Entity.ToDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnToDueDateChanging(ref value);
                    if (!object.Equals(Entity.ToDueDate, value))
                    {
                        Entity.ToDueDate = value;
                        AddConditionalIsDirty();
                        OnToDueDateChanged();
                    }
                    RaisePropertyChanged(() => ToDueDate);
                }
            }
        }

        public DateTime? RequestedFromDueDate
        {
            get { return Entity != null ? Entity.RequestedFromDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnRequestedFromDueDateChanging(ref value);
                    if (!object.Equals(Entity.RequestedFromDueDate, value))
                    {
                        Entity.RequestedFromDueDate = value;
                        AddConditionalIsDirty();
                        OnRequestedFromDueDateChanged();
                    }
                    RaisePropertyChanged(() => RequestedFromDueDate);
                }
            }
        }

        public DateTime? RequestedToDueDate
        {
            get { return Entity != null ? Entity.RequestedToDueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnRequestedToDueDateChanging(ref value);
                    if (!object.Equals(Entity.RequestedToDueDate, value))
                    {
                        Entity.RequestedToDueDate = value;
                        AddConditionalIsDirty();
                        OnRequestedToDueDateChanged();
                    }
                    RaisePropertyChanged(() => RequestedToDueDate);
                }
            }
        }

        /// <summary>
        /// Sent to navigation as is, so it may be null there. The rules request receives 0 in its
        /// place when it is null.
        /// </summary>
        public int? RescheduleCount
        {
            get { return Entity != null ? Entity.RescheduleCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnRescheduleCountChanging(ref value);
                    if (!object.Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                        OnRescheduleCountChanged();
                    }
                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }

        public bool IsCritical
        {
            // Reads false when there is no Entity, where the nullable properties read null. The
            // value is copied into the rules request.
            get { return Entity != null && Entity.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public string PorId
        {
            get { return Entity != null ? Entity.PorId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPorIdChanging(ref value);
                    if (!object.Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                        OnPorIdChanged();
                    }
                    RaisePropertyChanged(() => PorId);
                }
            }
        }

        public string PorRequestId
        {
            get { return Entity != null ? Entity.PorRequestId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPorRequestIdChanging(ref value);
                    if (!object.Equals(Entity.PorRequestId, value))
                    {
                        Entity.PorRequestId = value;
                        AddConditionalIsDirty();
                        OnPorRequestIdChanged();
                    }
                    RaisePropertyChanged(() => PorRequestId);
                }
            }
        }

        public string Reason
        {
            get { return Entity != null ? Entity.Reason : null; }
            set
            {
                if (Entity != null)
                {
                    OnReasonChanging(ref value);
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                        OnReasonChanged();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        public string Comment
        {
            get { return Entity != null ? Entity.Comment : null; }
            set
            {
                if (Entity != null)
                {
                    OnCommentChanging(ref value);
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                        OnCommentChanged();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        /// <summary>
        /// Compared with the IntervalRange key in OnInitialised. A value assigned here after
        /// construction does not recompute IsRangeWorkOrder, so which command is enabled stays as
        /// it was.
        /// </summary>
        public string RescheduleTypeId
        {
            get { return Entity != null ? Entity.RescheduleTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    OnRescheduleTypeIdChanging(ref value);
                    if (!object.Equals(Entity.RescheduleTypeId, value))
                    {
                        Entity.RescheduleTypeId = value;
                        AddConditionalIsDirty();
                        OnRescheduleTypeIdChanged();
                    }
                    RaisePropertyChanged(() => RescheduleTypeId);
                }
            }
        }

        /// <summary>
        /// Passed to the next screen under the key RescheduleStatus.
        /// </summary>
        public string RescheduleStatusId
        {
            get { return Entity != null ? Entity.RescheduleStatusId : null; }
            set
            {
                if (Entity != null)
                {
                    OnRescheduleStatusIdChanging(ref value);
                    if (!object.Equals(Entity.RescheduleStatusId, value))
                    {
                        Entity.RescheduleStatusId = value;
                        AddConditionalIsDirty();
                        OnRescheduleStatusIdChanged();
                    }
                    RaisePropertyChanged(() => RescheduleStatusId);
                }
            }
        }

        /// <summary>
        /// Serves as the interval type of the rules request and is checked against the Week key. It
        /// is also passed to navigation under the key FrequencyTypeId.
        /// </summary>
        public string PjiId
        {
            get { return Entity != null ? Entity.PjiId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPjiIdChanging(ref value);
                    if (!object.Equals(Entity.PjiId, value))
                    {
                        Entity.PjiId = value;
                        AddConditionalIsDirty();
                        OnPjiIdChanged();
                    }
                    RaisePropertyChanged(() => PjiId);
                }
            }
        }

        public string IntervalShortName
        {
            get { return Entity != null ? Entity.IntervalShortName : null; }
            set
            {
                if (Entity != null)
                {
                    OnIntervalShortNameChanging(ref value);
                    if (!object.Equals(Entity.IntervalShortName, value))
                    {
                        Entity.IntervalShortName = value;
                        AddConditionalIsDirty();
                        OnIntervalShortNameChanged();
                    }
                    RaisePropertyChanged(() => IntervalShortName);
                }
            }
        }

        public string IntervalName
        {
            get { return Entity != null ? Entity.IntervalName : null; }
            set
            {
                if (Entity != null)
                {
                    OnIntervalNameChanging(ref value);
                    if (!object.Equals(Entity.IntervalName, value))
                    {
                        Entity.IntervalName = value;
                        AddConditionalIsDirty();
                        OnIntervalNameChanged();
                    }
                    RaisePropertyChanged(() => IntervalName);
                }
            }
        }

        public string RescheduleRequestNumber
        {
            get { return Entity != null ? Entity.RescheduleRequestNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnRescheduleRequestNumberChanging(ref value);
                    if (!object.Equals(Entity.RescheduleRequestNumber, value))
                    {
                        Entity.RescheduleRequestNumber = value;
                        AddConditionalIsDirty();
                        OnRescheduleRequestNumberChanged();
                    }
                    RaisePropertyChanged(() => RescheduleRequestNumber);
                }
            }
        }

        public int? OriginalFromIntervalValue
        {
            get { return Entity != null ? Entity.OriginalFromIntervalValue : null; }
            set
            {
                if (Entity != null)
                {
                    OnOriginalFromIntervalValueChanging(ref value);
                    if (!object.Equals(Entity.OriginalFromIntervalValue, value))
                    {
                        Entity.OriginalFromIntervalValue = value;
                        AddConditionalIsDirty();
                        OnOriginalFromIntervalValueChanged();
                    }
                    RaisePropertyChanged(() => OriginalFromIntervalValue);
                }
            }
        }

        /// <summary>
        /// Becomes the interval value of the rules request, divided by four when PjiId is the Week
        /// key.
        /// </summary>
        public int? OriginalToIntervalValue
        {
            get { return Entity != null ? Entity.OriginalToIntervalValue : null; }
            set
            {
                if (Entity != null)
                {
                    OnOriginalToIntervalValueChanging(ref value);
                    if (!object.Equals(Entity.OriginalToIntervalValue, value))
                    {
                        Entity.OriginalToIntervalValue = value;
                        AddConditionalIsDirty();
                        OnOriginalToIntervalValueChanged();
                    }
                    RaisePropertyChanged(() => OriginalToIntervalValue);
                }
            }
        }

        public string MlaIdIndicationType
        {
            get { return Entity != null ? Entity.MlaIdIndicationType : null; }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdIndicationTypeChanging(ref value);
                    if (!object.Equals(Entity.MlaIdIndicationType, value))
                    {
                        Entity.MlaIdIndicationType = value;
                        AddConditionalIsDirty();
                        OnMlaIdIndicationTypeChanged();
                    }
                    RaisePropertyChanged(() => MlaIdIndicationType);
                }
            }
        }

        /// <summary>
        /// Has no setter, so OnInitialised raises PropertyChanged itself once the flag has been
        /// computed.
        /// </summary>
        public bool IsRangeWorkOrder
        {
            get { return _isRangeWorkOrder; }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Create instance of Approve reschedule work order command
        /// </summary>
        public RelayCommand ApproveRescheduleWorkOrderCommand
        {
            // Builds the command on first read and returns the same instance afterwards. The
            // command can execute only while CanNavigateApproveRescheduleWorkOrder returns true.
            get
            {
                return _approveRescheduleWorkOrderCommand ??
                       (_approveRescheduleWorkOrderCommand = new RelayCommand(NavigateApproveRescheduleWorkOrder,
                           CanNavigateApproveRescheduleWorkOrder));
            }
        }

        /// <summary>
        /// Create instance of Process reported performance range work order command
        /// </summary>
        public RelayCommand ProcessReportedPerformanceRangeWOCommand
        {
            // Built lazily like the approve command. CanNavigateProcessReportedPerformanceRangeWO
            // decides whether it can execute.
            get
            {
                return _processReportedPerformanceRangeWOCommand ??
                       (_processReportedPerformanceRangeWOCommand = new RelayCommand(
                           NavigateProcessReportedPerformanceRangeWO,
                           CanNavigateProcessReportedPerformanceRangeWO));
            }
        }
        #endregion

        #region Constructors

        #region RescheduleWODetailForApprovalViewModel
        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public RescheduleWODetailForApprovalViewModel(RescheduleWODetailForApproval entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity. OnCreated runs before OnInitialised, so anything OnCreated
        /// sets on the entity is in place when the range flag is computed.
        /// </summary>
        public RescheduleWODetailForApprovalViewModel(RescheduleWODetailForApproval entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Starts from a newly constructed entity. The range flag is false here unless that entity
        /// or OnCreated gives RescheduleTypeId the IntervalRange key.
        /// </summary>
        public RescheduleWODetailForApprovalViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RescheduleWODetailForApproval(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        private void OnInitialised()
        {
            // A null, empty or whitespace RescheduleTypeId gives false without the comparison. A
            // value equal to the key returned for RescheduleType.IntervalRange gives true, and any
            // other value gives false.
            _isRangeWorkOrder = !string.IsNullOrWhiteSpace(RescheduleTypeId) &&
                                RescheduleTypeId ==
                                EnumsHelper.GetKeyValue(RescheduleType.IntervalRange);

            // Without this notification, a view bound before construction finished would keep its
            // old value, because the flag has no setter of its own.
            RaisePropertyChanged(() => IsRangeWorkOrder);
        }
        #endregion

        private bool CanNavigateApproveRescheduleWorkOrder()
        {
            // Both conditions must hold. The range flag is checked first, so for a range record
            // the security key lookup in the PlannedMaintenance area is never made. The permission
            // is read again on each CanExecute evaluation.
            return !_isRangeWorkOrder &&
                   VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                       "318A150B-BFE1-41C3-9D3E-4F479840E9B9").Permission;
        }

        private void NavigateApproveRescheduleWorkOrder()
        {
            // Chooses between the rules-based path and direct navigation by whether a schedule
            // task id is present.
            if (!string.IsNullOrWhiteSpace(PstId))
            {
                // The task is kept in a local and not awaited, so this method returns before the
                // rules arrive. Navigation happens when the task completes, and only if it
                // produced a result.
                Task navigationTask = ApproveRescheduledWorkOrderAsync();
            }
            else
            {
                // Opens the approve screen with the basic parameters, including IsViewMode false.
                // The rules-based path opens the reschedule screen instead.
                VMService.ModuleNavigationService.PlannedMaintenance
                    .NavigateApproveRescheduleWorkOrder(NavigationContext, GetRescheduleParameters());
            }
        }

        private Dictionary<string, object> GetRescheduleParameters()
        {
            // ParentId carries the base wrapper's ID. The IsViewMode entry appears only in this
            // overload.
            return new Dictionary<string, object>
            {
                { "WorkOrderId", PwoId },
                { "DueDate", DueDate },
                { "ParentId", ID },
                { "ScheduleTaskId", PstId },
                { "VesselId", VesId },
                { "JobId", PjbId },
                { "ComponentId", PtrId },
                { "SystemAreaKey", PgrId },
                { "RescheduleStatus", RescheduleStatusId },
                { "FrequencyTypeId", PjiId },
                { "RescheduleCount", RescheduleCount },
                { "IsViewMode", false }
            };
        }

        private Dictionary<string, object> GetRescheduleParameters(int percentageValue, int monthValue)
        {
            // Holds the same keys as the parameterless overload, except that IsViewMode is left
            // out and the two rule values PercentageValue and MonthValue are added.
            return new Dictionary<string, object>
            {
                { "WorkOrderId", PwoId },
                { "DueDate", DueDate },
                { "ParentId", ID },
                { "ScheduleTaskId", PstId },
                { "VesselId", VesId },
                { "JobId", PjbId },
                { "ComponentId", PtrId },
                { "SystemAreaKey", PgrId },
                { "RescheduleStatus", RescheduleStatusId },
                { "FrequencyTypeId", PjiId },
                { "RescheduleCount", RescheduleCount },
                { "PercentageValue", percentageValue },
                { "MonthValue", monthValue }
            };
        }

        private async Task ApproveRescheduledWorkOrderAsync()
        {
            // Waits for the rules lookup. Its busy indicator and cancellation token are managed
            // inside GetRescheduleWorkOrderRules.
            var result = await GetRescheduleWorkOrderRules();

            // A null result means the lookup was cancelled, and in that case no screen is opened.
            if (result != null)
            {
                // Converts the rule's percent and month values to int for the parameter dictionary
                // and opens the reschedule screen rather than the approve screen.
                VMService.ModuleNavigationService.PlannedMaintenance
                    .NavigateRescheduleWorkOrder(NavigationContext,
                        GetRescheduleParameters(Convert.ToInt32(result.PercentValue),
                            Convert.ToInt32(result.MonthsValue)));
            }
        }

        private async Task<PMSRescheduleRulesResponse> GetRescheduleWorkOrderRules()
        {
            // Releases the token held by any earlier lookup before creating the one this request
            // uses, so each call runs under its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // Paired with RemoveIsBusy in the finally block, so the busy state is cleared whether
            // the call succeeds, is cancelled or throws.
            AddIsBusy();

            PMSRescheduleRulesResponse result = null;
            // Every call in this file passes true, so weekly work orders are always sent as month
            // intervals.
            var request = GetRescheduleRulesRequest(true);

            try
            {
                // The token lets a cancellation end this call, and the catch below turns that into
                // a null result.
                result = await VMService.DataService.VesselServiceCoreAPI.GetRescheduleWorkOrderRules(request,
                    token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs before any exception other than cancellation propagates to the awaiting
                // caller.
                RemoveIsBusy();
            }

            // Null after a cancellation, otherwise whatever the service returned.
            return result;
        }

        private PMSRescheduleRulesRequest GetRescheduleRulesRequest(bool convertWeeksToMonth)
        {
            // Starts from the work order's own interval type and value. These are replaced only
            // for weekly work orders.
            string intervalTypeId = PjiId;
            var intervalValue = OriginalToIntervalValue;

            // Convert weeks to month, becuase the rule does not exist for weeks
            if (convertWeeksToMonth && IsWeeklyBasedWO(intervalTypeId))
            {
                // Example: a work order every 10 weeks is sent as Month with a value of 2, because
                // ConvertWeeksToMonths truncates 10 / 4.
                intervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Month);
                intervalValue = ConvertWeeksToMonths(OriginalToIntervalValue);
            }

            // RescheduleCount falls back to 0, so the request always carries a count even when the
            // entity has none.
            return new PMSRescheduleRulesRequest
            {
                IntervalTypeId = intervalTypeId,
                IntervalValue = intervalValue,
                IsCritical = IsCritical,
                VesselId = VesId,
                RescheduleCount = RescheduleCount ?? 0
            };
        }

        private bool IsWeeklyBasedWO(string frequencyId)
        {
            // Returns true only when the frequency id equals the key of JobIntervalType.Week.
            return frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Week);
        }

        // 4 weeks = 1 month
        private int? ConvertWeeksToMonths(int? weeks)
        {
            // Uses integer division on a nullable int. 26 weeks gives 6, 3 weeks gives 0, and null
            // stays null.
            return weeks / 4;
        }

        /// <summary>
        /// Like NavigateApproveRescheduleWorkOrder: a work order with a schedule task id opens the
        /// range performance screen once the vessel's reschedule rules arrive, one without opens it
        /// directly with the basic parameters.
        /// </summary>
        private void NavigateProcessReportedPerformanceRangeWO()
        {
            // Chooses between the two paths on PstId, exactly as
            // NavigateApproveRescheduleWorkOrder does. Unlike that method, both branches end at
            // the same report-performance screen.
            if (!string.IsNullOrWhiteSpace(PstId))
            {
                Task navigationTask = ProcessReportedPerformanceRangeWOAsync();
            }
            else
            {
                // Passes the basic parameters, so this path sends IsViewMode false and no rule
                // values.
                VMService.ModuleNavigationService.PlannedMaintenance
                    .NavigateReportPerformanceRangeWO(NavigationContext, GetRescheduleParameters());
            }
        }

        private bool CanNavigateProcessReportedPerformanceRangeWO()
        {
            // Uses the opposite range condition to CanNavigateApproveRescheduleWorkOrder and a
            // different security key, so at most one of the two commands is enabled for a given
            // record.
            return _isRangeWorkOrder &&
                   VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                       "884E556A-57E3-4190-BFA2-4CFE3641BC01").Permission;
        }

        private async Task ProcessReportedPerformanceRangeWOAsync()
        {
            // Uses the same rules lookup as the approve path, with weeks converted to months.
            var result = await GetRescheduleWorkOrderRules();

            // A cancelled lookup returns null, and then the screen is not opened.
            if (result != null)
            {
                // Passes the rule's percent and month values in place of IsViewMode.
                VMService.ModuleNavigationService.PlannedMaintenance
                    .NavigateReportPerformanceRangeWO(NavigationContext,
                        GetRescheduleParameters(Convert.ToInt32(result.PercentValue),
                            Convert.ToInt32(result.MonthsValue)));
            }
        }

        #region Cleanup

        public override void Cleanup()
        {
            // Dropping the cached commands also drops their references to this view model's
            // methods. A later read of either property builds a new command.
            _approveRescheduleWorkOrderCommand = null;
            _processReportedPerformanceRangeWOCommand = null;
            // Called after the local references are cleared, so the base class finishes the
            // teardown.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// These hook pairs run inside the property setters. Each Changing hook receives the
        /// incoming value by ref and can replace it before the equality check. Each Changed hook
        /// runs only after a real change. When no part of the class implements a hook, C# removes
        /// its calls.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnPwoIdChanging(ref string value);
        partial void OnPwoIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnPstIdChanging(ref string value);
        partial void OnPstIdChanged();
        partial void OnPjbIdChanging(ref string value);
        partial void OnPjbIdChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnJobNameChanging(ref string value);
        partial void OnJobNameChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnJobStatusIdChanging(ref string value);
        partial void OnJobStatusIdChanged();
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnFromDueDateChanging(ref DateTime? value);
        partial void OnFromDueDateChanged();
        partial void OnToDueDateChanging(ref DateTime? value);
        partial void OnToDueDateChanged();
        partial void OnRequestedFromDueDateChanging(ref DateTime? value);
        partial void OnRequestedFromDueDateChanged();
        partial void OnRequestedToDueDateChanging(ref DateTime? value);
        partial void OnRequestedToDueDateChanged();
        partial void OnRescheduleCountChanging(ref int? value);
        partial void OnRescheduleCountChanged();
        partial void OnIsCriticalChanging(ref bool value);
        partial void OnIsCriticalChanged();
        partial void OnPorIdChanging(ref string value);
        partial void OnPorIdChanged();
        partial void OnPorRequestIdChanging(ref string value);
        partial void OnPorRequestIdChanged();
        partial void OnReasonChanging(ref string value);
        partial void OnReasonChanged();
        partial void OnCommentChanging(ref string value);
        partial void OnCommentChanged();
        partial void OnRescheduleTypeIdChanging(ref string value);
        partial void OnRescheduleTypeIdChanged();
        partial void OnRescheduleStatusIdChanging(ref string value);
        partial void OnRescheduleStatusIdChanged();
        partial void OnPjiIdChanging(ref string value);
        partial void OnPjiIdChanged();
        partial void OnIntervalShortNameChanging(ref string value);
        partial void OnIntervalShortNameChanged();
        partial void OnIntervalNameChanging(ref string value);
        partial void OnIntervalNameChanged();
        partial void OnRescheduleRequestNumberChanging(ref string value);
        partial void OnRescheduleRequestNumberChanged();
        partial void OnOriginalFromIntervalValueChanging(ref int? value);
        partial void OnOriginalFromIntervalValueChanged();
        partial void OnOriginalToIntervalValueChanging(ref int? value);
        partial void OnOriginalToIntervalValueChanged();
        partial void OnMlaIdIndicationTypeChanging(ref string value);
        partial void OnMlaIdIndicationTypeChanged();
    }
}
