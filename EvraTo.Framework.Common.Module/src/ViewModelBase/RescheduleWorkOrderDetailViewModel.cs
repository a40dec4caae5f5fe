using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Drydock;
using EvraTo.Contracts.Custom.Common;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RescheduleWorkOrderDetailViewModel : BaseEntityWrapper<RescheduleWorkOrderDetail>, IWizardSharedData
    {
        /// <summary>
        /// Starts from a new, empty RescheduleWorkOrderDetail. If its status is blank,
        /// OnInitialised treats the model as a fresh request rather than an approval.
        /// </summary>
        public RescheduleWorkOrderDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new RescheduleWorkOrderDetail(), context, true)
        {
            // OnInitialised reads Entity, ID and NavigationContext, so it is called only after the
            // base constructor has run with the entity and context.
            OnInitialised();
        }

        /// <summary>
        /// Same setup as the other entity constructors. The extra flag is only handed on to the
        /// base class and is not read anywhere in this class.
        /// </summary>
        public RescheduleWorkOrderDetailViewModel(RescheduleWorkOrderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised entirely. No messenger registration is made, both linked lists stay
        /// null and the mode flags keep their false defaults until something sets them from
        /// outside.
        /// </summary>
        public RescheduleWorkOrderDetailViewModel()
        {
        }

        public RescheduleWorkOrderDetailViewModel(RescheduleWorkOrderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }


        #region Variables
        #region Actions
        /// <summary>
        /// Invoked by RaiseExternalChanges whenever the linked lists or their counts change.
        /// Because these are plain delegate fields, assigning with = replaces any earlier listener.
        /// Cleanup sets all five to null.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Called from OnRequestedDueDateChanged, and only when the RequestedDueDate setter sees a
        /// real change.
        /// </summary>
        public Action RequestedDueDateChangedAction;
        /// <summary>
        /// Called from OnNewDueDateChanged, and only when the NewDueDate setter sees a real change.
        /// </summary>
        public Action NewDueDateChangedAction;
        /// <summary>
        /// Called from OnExtendedByChanged after RequestedInterval has been recomputed, and before
        /// Validate runs.
        /// </summary>
        public Action ExtendedByChangedAction;
        /// <summary>
        /// Called from OnApprovedExtendedByChanged after RescheduledInterval has been recomputed,
        /// and before Validate runs.
        /// </summary>
        public Action ApprovedExtendedByChangedAction;
        #endregion

        /// <summary>
        /// Set once in OnInitialised from the global percentage and OriginalInterval. It is not
        /// recomputed when OriginalInterval changes later.
        /// </summary>
        protected decimal _maxInterval;
        /// <summary>
        /// Calendar cap in days, written only by CalculateMaximumIntervalDays. It starts at 0, so
        /// until that method runs, any positive calendar extension fails the cap check in
        /// ValidateExtendedBy and ValidateApprovedExtendedBy.
        /// </summary>
        protected int _maximumIntervalDays;
        /// <summary>
        /// Counter cap, written only by CalculateMaximumCounterExtension and only when the
        /// percentage is positive. Both extension validators compare against it for counter jobs.
        /// </summary>
        protected int _maximumCounterExtensionValue;
        private int? _maximumExtentionMonths;
        /// <summary>
        /// Backing value for MaxCounterExtentionPercentage. Both cap calculations use it, the
        /// calendar day cap as well as the counter cap.
        /// </summary>
        private int? _maxCounterExtensionPercentage;

        /// <summary>
        /// Text shown beside the extension field. CalculateMaximumIntervalDays rewrites it whenever
        /// the caps are recomputed.
        /// </summary>
        private string _extendedDaysNote;

        private bool _getCriticalRA;
        /// <summary>
        /// Passed on to the supporting work order dialog in both navigation dictionaries.
        /// </summary>
        private string _vesselName;

        #region Observable Collection
        /// <summary>
        /// May hold soft-deleted rows. Saved links that are removed stay here with IsDeleted set,
        /// so counts and GetLinkedJobs filter them out.
        /// </summary>
        private SpecialisedObservableCollection<RescheduleLinkedWorkOrderViewModel> _componentJobHistoryList;
        /// <summary>
        /// Holds saved entries marked IsDeleted as well as live ones.
        /// UpdateSupportingWorkOrderCount counts only the live ones.
        /// </summary>
        private SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel> _supportingWorkOrders;
        /// <summary>
        /// Filled by LoadSelectedHistoryDetails with up to two rows: requester first, then
        /// approver.
        /// </summary>
        private SpecialisedObservableCollection<RescheduleHistoryDetails> _rescheduleHistoryList;
        #endregion

        private int _interval;

        /// <summary>
        /// Set only by SetRescheduleStatusColor.
        /// </summary>
        private KPI _statusColour;

        #region Attachments
        /// <summary>
        /// Cleaned up and released in Cleanup.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        #endregion 

        /// <summary>
        /// The requester's reason. It is matched against ReasonsList by PwrId in OnPwrIdChanged and
        /// GetWorkOrderReasons.
        /// </summary>
        private WorkOrderReasonDetail _selectedReason;
        private string _reasonDescription;
        /// <summary>
        /// The current row in the linked job list. CanRemove depends on it, and Remove soft-deletes
        /// or removes it.
        /// </summary>
        private RescheduleLinkedWorkOrderViewModel _selectedComponentJobHistory;
        /// <summary>
        /// Count of linked jobs not marked deleted, kept current by UpdateCount.
        /// </summary>
        private int _jobHistoryCount;
        /// <summary>
        /// The current supporting work order. Removing and editing act on this entry.
        /// </summary>
        private UnplannedWorkOrderDetailViewModel _selectedSupportingWO;
        /// <summary>
        /// Count of supporting work orders not marked deleted, kept current by
        /// UpdateSupportingWorkOrderCount.
        /// </summary>
        private int _supportingWorkOrderCount;
        private KPI _riskColor;
        private string _riskDescription;
        /// <summary>
        /// True only for the three other-counter job interval types. It decides between interval
        /// arithmetic and day caps throughout.
        /// </summary>
        private bool _isCounterBased;
        /// <summary>
        /// True when the status is blank, Request or ReRequested. AddValidation, ExecuteSave and
        /// OnRescheduleReasonChangedAsync branch on it.
        /// </summary>
        private bool _isRescheduleRequest;

        #region Check Box
        /// <summary>
        /// The three decision boxes are independent fields here. When more than one is set,
        /// ExecuteSave honours the first of Approve, Reject, Revise.
        /// </summary>
        private bool _isApprove;
        private bool _isReject;
        private bool _isRevise;
        #endregion

        /// <summary>
        /// When set, it is sent to the supporting work order dialog in place of this request's own
        /// ComponentId.
        /// </summary>
        private string _parentComponentId;
        /// <summary>
        /// When set, it is sent as CategoryId in place of this request's own SystemAreaId.
        /// </summary>
        private string _parentSystemAreaId;
        /// <summary>
        /// Only read when AddValidation runs. In view mode that call adds no rules at all.
        /// </summary>
        private bool _isViewMode;
        private bool _showRevisedExtendedField;
        /// <summary>
        /// Day-based input for the requester. OnExtendedDaysChanged turns it into ExtendedBy.
        /// </summary>
        private int? _extendedDays;
        /// <summary>
        /// Day-based input for the approver. OnApprovedExtendedDaysChanged turns it into
        /// ApprovedExtendedBy.
        /// </summary>
        private int? _approvedExtendedDays;
        /// <summary>
        /// These three flags are always set together by OnRescheduleReasonChangedAsync: true,
        /// false, false for a normal reason, and the reverse for a reason that overrides the rules.
        /// </summary>
        private bool _extendCounterInterval;
        private bool _overwriteRescheduleRules;
        private bool _setNewDueDateDirectly;
        /// <summary>
        /// Copied from the loaded drydock detail's estimated end date. The due-date rules reject
        /// dates after it, compared by calendar day only.
        /// </summary>
        private DateTime? _drydockEndDate;
        /// <summary>
        /// The approver's reason object. The approver due-date rule reads its description for the
        /// message.
        /// </summary>
        private WorkOrderReasonDetail _selectedApproverReason;

        /// <summary>
        /// Changing this through its property overwrites the entity's PwrId and starts the
        /// reason-change logic.
        /// </summary>
        private string _approverReasonId;
        private List<WorkOrderReasonDetail> _reasonsList;
        /// <summary>
        /// Id of the linked survey. GetDryDockDetailsAsync needs it, together with VesselId, to
        /// fetch the drydock detail.
        /// </summary>
        private string _selectedVdiId;
        private DrydockDetailResponse _drydockDetail;
        private bool _showSurveyAndServiceDetail;
        /// <summary>
        /// True only when the last drydock lookup returned a detail.
        /// </summary>
        private bool _surveyAndServiceDetailAvailable;

        #endregion

        #region Properties
        /// <summary>
        /// Every entity-backed property below follows the same pattern. With no entity, the setter
        /// does nothing at all. With an entity, the value, the dirty mark and any side effect apply
        /// only on a real change, but the change notice is raised every time. Here the side effect
        /// is NewDueDateChangedAction.
        /// </summary>
        public DateTime? NewDueDate
        {
            get
            {
                return Entity?.NewDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewDueDate, value))
                    {
                        Entity.NewDueDate = value;
                        AddConditionalIsDirty();
                        OnNewDueDateChanged();
                    }
                    RaisePropertyChanged(() => NewDueDate);
                }
            }
        }

        /// <summary>
        /// Not nullable. With no entity the getter yields DateTime.MinValue.
        /// </summary>
        public DateTime OriginalDueDate
        {
            get
            {
                return Entity?.OriginalDueDate ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }

        /// <summary>
        /// OnRescheduleReasonChangedAsync clears this for requests on the normal path. That
        /// clearing also fires RequestedDueDateChangedAction, because it is a real change.
        /// </summary>
        public DateTime? RequestedDueDate
        {
            get
            {
                return Entity?.RequestedDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                        OnRequestedDueDateChanged();
                    }
                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }

        /// <summary>
        /// Feeds both caps and the derived counter intervals. Changing it later recomputes none of
        /// them by itself.
        /// </summary>
        public int? OriginalInterval
        {
            get
            {
                return Entity?.OriginalInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalInterval, value))
                    {
                        Entity.OriginalInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalInterval);
                }
            }
        }

        /// <summary>
        /// For counter jobs this holds the full new interval; for calendar jobs it holds only the
        /// extension. OnExtendedByChanged keeps it in step with ExtendedBy.
        /// </summary>
        public decimal? RequestedInterval
        {
            get
            {
                return Entity?.RequestedInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedInterval, value))
                    {
                        Entity.RequestedInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedInterval);
                }
            }
        }

        /// <summary>
        /// The approver's counterpart of RequestedInterval, kept in step with ApprovedExtendedBy by
        /// OnApprovedExtendedByChanged.
        /// </summary>
        public decimal? RescheduledInterval
        {
            get
            {
                return Entity?.RescheduledInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduledInterval, value))
                    {
                        Entity.RescheduledInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduledInterval);
                }
            }
        }

        /// <summary>
        /// Decimal equality compares by value, so setting 1.00 over 1.0 is no change:
        /// OnExtendedByChanged does not run and nothing is marked dirty.
        /// </summary>
        public decimal? ExtendedBy
        {
            get
            {
                return Entity?.ExtendedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExtendedBy, value))
                    {
                        Entity.ExtendedBy = value;
                        AddConditionalIsDirty();
                        OnExtendedByChanged();
                    }
                    RaisePropertyChanged(() => ExtendedBy);
                }
            }
        }

        /// <summary>
        /// A real change runs OnApprovedExtendedByChanged, which recomputes RescheduledInterval,
        /// calls the listener and revalidates.
        /// </summary>
        public decimal? ApprovedExtendedBy
        {
            get
            {
                return Entity?.ApprovedExtendedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedExtendedBy, value))
                    {
                        Entity.ApprovedExtendedBy = value;
                        AddConditionalIsDirty();
                        OnApprovedExtendedByChanged();
                    }
                    RaisePropertyChanged(() => ApprovedExtendedBy);
                }
            }
        }

        /// <summary>
        /// Not nullable. With no entity the getter yields DateTime.MinValue.
        /// </summary>
        public DateTime RequestedOn
        {
            get
            {
                return Entity?.RequestedOn ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedOn, value))
                    {
                        Entity.RequestedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedOn);
                }
            }
        }

        public DateTime? ApprovedOn
        {
            get
            {
                return Entity?.ApprovedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedOn, value))
                    {
                        Entity.ApprovedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedOn);
                }
            }
        }

        public decimal? RescheduleRequestSortIndex
        {
            get
            {
                return Entity?.RescheduleRequestSortIndex;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduleRequestSortIndex, value))
                    {
                        Entity.RescheduleRequestSortIndex = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleRequestSortIndex);
                }
            }
        }

        public string FrequencyTypeId
        {
            get
            {
                return Entity?.FrequencyTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FrequencyTypeId, value))
                    {
                        Entity.FrequencyTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyTypeId);
                }
            }
        }

        public int? FrequencyValue
        {
            get
            {
                return Entity?.FrequencyValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FrequencyValue, value))
                    {
                        Entity.FrequencyValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyValue);
                }
            }
        }

        /// <summary>
        /// The To-prefixed values are plain pass-throughs. Nothing in this class recomputes them
        /// when the From values or the extension change.
        /// </summary>
        public DateTime? NewToDueDate
        {
            get
            {
                return Entity?.NewToDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewToDueDate, value))
                    {
                        Entity.NewToDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewToDueDate);
                }
            }
        }

        /// <summary>
        /// Not nullable. With no entity the getter yields DateTime.MinValue.
        /// </summary>
        public DateTime OriginalToDueDate
        {
            get
            {
                return Entity?.OriginalToDueDate ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalToDueDate, value))
                    {
                        Entity.OriginalToDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalToDueDate);
                }
            }
        }

        public DateTime? RequestedToDueDate
        {
            get
            {
                return Entity?.RequestedToDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedToDueDate, value))
                    {
                        Entity.RequestedToDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedToDueDate);
                }
            }
        }

        public int? OriginalToInterval
        {
            get
            {
                return Entity?.OriginalToInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalToInterval, value))
                    {
                        Entity.OriginalToInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalToInterval);
                }
            }
        }

        public decimal? RequestedToInterval
        {
            get
            {
                return Entity?.RequestedToInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedToInterval, value))
                    {
                        Entity.RequestedToInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedToInterval);
                }
            }
        }

        public decimal? RescheduledToInterval
        {
            get
            {
                return Entity?.RescheduledToInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduledToInterval, value))
                    {
                        Entity.RescheduledToInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduledToInterval);
                }
            }
        }

        public int? FromFrequencyValue
        {
            get
            {
                return Entity?.FromFrequencyValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromFrequencyValue, value))
                    {
                        Entity.FromFrequencyValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromFrequencyValue);
                }
            }
        }

        public int? RescheduleCount
        {
            get
            {
                return Entity?.RescheduleCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets up the request or approval state from the loaded entity: mode, check boxes,
        /// interval caps, status colour and linked lists.
        /// </summary>
        private void OnInitialised()
        {
            // The token is this view model's ID, so only supporting work orders saved for this
            // request reach AddSupportingWorkOrders; Cleanup must unregister with the same token.
            Messenger.Default.Register<UnplannedWorkOrderDetail>(this, ID, AddSupportingWorkOrders);
            // Raised explicitly because no setter has run for this value, which is read straight
            // from the entity.
            RaisePropertyChanged(() => IsReopenCommentVisible);

            //Recommendation : 10
            int maxRescheduleIntervalPercentage = 10;
            // Either piece missing keeps the 10 percent fallback.
            if (VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null)
            {
                // A configured value of 0 is used as given and makes _maxInterval 0.
                maxRescheduleIntervalPercentage = VMService.ModuleService.GlobalSettings.PMCalendarMaxRescheduleInterval;
            }
            // With the default 10% and an original interval of 180, the cap is 18.00; a null
            // interval gives 0.
            _maxInterval = Math.Round(Convert.ToDecimal(OriginalInterval.GetValueOrDefault()) * maxRescheduleIntervalPercentage / 100, 2);

            // Only the three other-counter interval types are counter based; every other type,
            // including a blank one, is treated as calendar based.
            IsCounterBased = PjiId == EnumsHelper.GetKeyValue(JobIntervalType.OtherCounter) ||
                            PjiId == EnumsHelper.GetKeyValue(JobIntervalType.OtherCounter1) ||
                            PjiId == EnumsHelper.GetKeyValue(JobIntervalType.OtherCounter2);

            // A blank status means a new request, so it is handled as a request rather than as an
            // approval.
            IsRescheduleRequest = string.IsNullOrWhiteSpace(RescheduleStatusId) || RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Request) ||
                                RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ReRequested);

            // Rejected is checked first; an approved or other non-request status falls through to
            // IsApprove, so exactly one check box starts set for a decided request.
            if (!IsRescheduleRequest && !string.IsNullOrWhiteSpace(RescheduleStatusId) && RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Rejected))
            {
                IsReject = true;
            }
            else if (!string.IsNullOrWhiteSpace(RescheduleStatusId) && RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ReRequested))
            {
                // A ReRequested status already counts as a request, so the first branch is
                // skipped. This model therefore opens in request mode with IsRevise set and
                // IsApprove clear.
                IsRevise = true;
            }
            else if (!IsRescheduleRequest)
            {
                // Reached for Approved and for any other non-blank status that is not a request.
                IsApprove = true;
            }

            if (!IsCounterBased)
            {
                // Calendar jobs store the extension itself as the requested interval, so the two
                // must start equal before any edit.
                Entity.RequestedInterval = ExtendedBy;
            }

            // The revised field only shows when a re-requested request was approved with a
            // different extension than the crew asked for.
            ShowRevisedExtendedField = RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ReRequested) && ExtendedBy != ApprovedExtendedBy ? true : false;

            // This is the only caller, so a status written later by ExecuteSave does not change
            // the colour on this instance.
            SetRescheduleStatusColor();

            // Both lists are rebuilt from the entity here, so any unsaved links or supporting work
            // orders held in the view model are replaced.
            AddComponentJobHistoryList();
            // This parameterless overload rebuilds from the entity. The overload taking a work
            // order is the messenger handler.
            AddSupportingWorkOrders();

            // Raised last so listeners and command states see the lists and counts built above.
            RaiseExternalChanges();
        }

        /// <summary>
        /// Keeps SelectedReason and the shown description in line with PwrId; if no reason matches,
        /// the previous description stays.
        /// </summary>
        private void OnPwrIdChanged()
        {
            // If ReasonsList has not loaded yet, SelectedReason is left alone; GetWorkOrderReasons
            // matches it after loading.
            if (!string.IsNullOrWhiteSpace(PwrId) && ReasonsList != null && ReasonsList.Any())
            {
                // A PwrId with no match in the list sets SelectedReason to null.
                SelectedReason = ReasonsList.FirstOrDefault(x => x.PwrId == PwrId);
            }
            if (SelectedReason != null)
            {
                _reasonDescription = SelectedReason.PwrDescription;
                RaisePropertyChanged(() => ReasonDescription);
            }
        }

        /// <summary>
        /// Only reached from the NewDueDate setter after a real change.
        /// </summary>
        private void OnNewDueDateChanged()
        {
            if (NewDueDateChangedAction != null)
            {
                NewDueDateChangedAction();
            }
        }

        /// <summary>
        /// Only reached from the RequestedDueDate setter after a real change.
        /// </summary>
        private void OnRequestedDueDateChanged()
        {
            if (RequestedDueDateChangedAction != null)
            {
                RequestedDueDateChangedAction();
            }
        }

        /// <summary>
        /// Only the flag is refreshed. RequestedInterval and the caps keep their old values until
        /// the extension or the reason changes again.
        /// </summary>
        private void OnPjiIdChanged()
        {
            IsCounterBased = PjiId == EnumsHelper.GetKeyValue(JobIntervalType.OtherCounter) ||
                            PjiId == EnumsHelper.GetKeyValue(JobIntervalType.OtherCounter1) ||
                            PjiId == EnumsHelper.GetKeyValue(JobIntervalType.OtherCounter2);
        }

        /// <summary>
        /// Counter jobs store a full interval: original plus extension when extending, otherwise
        /// the original unchanged. Calendar jobs store only the extension.
        /// </summary>
        private void OnExtendedByChanged()
        {
            if (IsCounterBased)
            {
                // ExtendCounterInterval starts false and is set only by
                // OnRescheduleReasonChangedAsync. Before a reason is chosen, a counter job
                // therefore takes the branch that keeps the original interval.
                if (ExtendCounterInterval)
                {
                    // With an original interval of 500 and an extension of 50, the requested
                    // interval becomes 550.
                    RequestedInterval = OriginalInterval.GetValueOrDefault() + ExtendedBy.GetValueOrDefault();
                }
                else
                {
                    // With an original interval of 500 and ExtendCounterInterval false,
                    // RequestedInterval is 500 whatever the extension is, and null when there is
                    // no original interval.
                    RequestedInterval = OriginalInterval == null ? null : Convert.ToDecimal(OriginalInterval);
                }
            }
            else
            {
                // The RequestedInterval setter has no side effect of its own, so this write does
                // not loop back into this method.
                RequestedInterval = ExtendedBy;
            }

            // The listener runs before Validate, so anything it changes is included in the
            // validation pass.
            if (ExtendedByChangedAction != null)
            {
                ExtendedByChangedAction();
            }
            // Validate only reports on rules that AddValidation installed for the current step.
            // With no rules in place, it finds nothing.
            Validate();
        }

        /// <summary>
        /// Mirrors OnExtendedByChanged for the approver's extension, writing RescheduledInterval
        /// instead of RequestedInterval.
        /// </summary>
        private void OnApprovedExtendedByChanged()
        {
            if (IsCounterBased)
            {
                if (ExtendCounterInterval)
                {
                    // With an original interval of 500 and an approved extension of 40,
                    // RescheduledInterval becomes 540. A missing original counts as 0.
                    RescheduledInterval = OriginalInterval.GetValueOrDefault() + ApprovedExtendedBy.GetValueOrDefault();
                }
                else
                {
                    // Keeps the original interval unchanged, or null when there is none.
                    RescheduledInterval = OriginalInterval == null ? null : Convert.ToDecimal(OriginalInterval);
                }
            }
            else
            {
                // A null approved extension becomes 0 here, unlike the requester path, which keeps
                // null.
                RescheduledInterval = Convert.ToDecimal(ApprovedExtendedBy);
            }

            if (ApprovedExtendedByChangedAction != null)
            {
                ApprovedExtendedByChangedAction();
            }
            // Runs after the listener, so the approved-extension rule sees any values the listener
            // changed.
            Validate();
        }



        /// <summary>
        /// Every command below is created lazily on first read. Cleanup nulls the backing fields,
        /// so reading a property afterwards creates a fresh command.
        /// </summary>
        private RelayCommand _seletcedHistoryDetailsCommand;
        public RelayCommand SeletcedHistoryDetailsCommand
        {
            get
            {
                return _seletcedHistoryDetailsCommand ?? (_seletcedHistoryDetailsCommand = new RelayCommand(GetSelectedHistoryDetails));
            }
        }

        private RelayCommand _removeCommand;
        /// <summary>
        /// Enabled only while a linked job row is selected. RaiseExternalChanges refreshes that
        /// state.
        /// </summary>
        public RelayCommand RemoveCommand
        {
            get
            {
                return _removeCommand ?? (_removeCommand = new RelayCommand(Remove, CanRemove));
            }
        }

        private RelayCommand _viewJobHistoryCommand;
        /// <summary>
        /// Opens the work history of the selected linked job. RaiseExternalChanges refreshes its
        /// enabled state.
        /// </summary>
        public RelayCommand ViewJobHistoryCommand
        {
            get
            {
                return _viewJobHistoryCommand ?? (_viewJobHistoryCommand = new RelayCommand(ViewJobHistory, CanViewJobHistory));
            }
        }

        private RelayCommand _addWorkOrderCommand;
        /// <summary>
        /// Has no can-execute check, so adding a supporting work order is always offered.
        /// </summary>
        public RelayCommand AddWorkOrderCommand
        {
            get
            {
                return _addWorkOrderCommand ?? (_addWorkOrderCommand = new RelayCommand(NavigateToSupportingWorkOrder));
            }
        }

        private RelayCommand _editWorkOrderCommand;
        /// <summary>
        /// Passes a copy of the selected work order, so the dialog edits that copy and not the
        /// listed entry.
        /// </summary>
        public RelayCommand EditWorkOrderCommand
        {
            get
            {
                return _editWorkOrderCommand ?? (_editWorkOrderCommand = new RelayCommand(NavigateToEditSupportingWorkOrder, CanEditSupportingWorkOrder));
            }
        }

        private RelayCommand _removeWorkOrderCommand;
        /// <summary>
        /// Enabled only while a supporting work order is selected.
        /// </summary>
        public RelayCommand RemoveWorkOrderCommand
        {
            get
            {
                return _removeWorkOrderCommand ?? (_removeWorkOrderCommand = new RelayCommand(RemoveSupportingWorkOrder, CanRemoveSupportingWorkOrder));
            }
        }

        private RelayCommand _navigateDryDockCommand;
        /// <summary>
        /// Opens the survey edit dialog for SelectedVdiId and reloads the drydock details after
        /// saving there.
        /// </summary>
        public RelayCommand NavigateDryDockCommand
        {
            get
            {
                return _navigateDryDockCommand ?? (_navigateDryDockCommand = new RelayCommand(NavigateDryDock));
            }
        }

        private RelayCommand _addSurveysAndServicesCommand;
        /// <summary>
        /// Opens the dialog to pick a survey for this vessel; the chosen id arrives in
        /// SetSelectedSurveyServiceDetails.
        /// </summary>
        public RelayCommand AddSurveysAndServicesCommand
        {
            get
            {
                return _addSurveysAndServicesCommand ?? (_addSurveysAndServicesCommand = new RelayCommand(AddSurveysAndServices));
            }
        }

        /// <summary>
        /// Approval paths need an existing POR id; a new request is saved through a separate call.
        /// If neither applies, nothing is sent and null is returned.
        /// </summary>
        protected override async Task<UpdateResponse<RescheduleWorkOrderDetail>> ExecuteSave(RescheduleWorkOrderDetail entity, CancellationToken token)
        {
            // Stays null when neither branch runs, and is returned as null.
            UpdateResponse<RescheduleWorkOrderDetail> result = null;

            // An approval needs an existing POR id. In approval mode with a blank PorId, neither
            // branch runs.
            if (!IsRescheduleRequest && !string.IsNullOrWhiteSpace(PorId))
            {
                // Month and week interval ids are cleared on the entity before it is sent; the
                // view model's PjiId is cleared too when it wraps this same entity.
                SetFrequencyIdToNullForCalendarWO(entity);

                // The status written here follows the check box, and the comment belonging to the
                // other outcome is cleared so only the relevant one is saved.
                if (IsApprove)
                {
                    RescheduleStatusId = EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Approved);
                    RevisitComment = null;
                }
                else if (IsReject)
                {
                    RescheduleStatusId = EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Rejected);
                    RevisitComment = null;
                }
                else if (IsRevise)
                {
                    RescheduleStatusId = EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ReRequested);
                    ApproverComment = null;
                }

                // Nothing here catches exceptions, so a failed or cancelled service call
                // propagates out of ExecuteSave. In that case the ids are not copied and the dirty
                // flag stays.
                result = await VMService.DataService.VesselServiceCoreAPI.UpdateWORescheduleStatus(entity, true, token);
            }
            else if (IsRescheduleRequest)
            {
                SetFrequencyIdToNullForCalendarWO(entity);
                // The status is not changed on this path, so the request is sent with whatever
                // status the entity already holds.
                result = await VMService.DataService.VesselServiceCoreAPI.RescheduleWorkOrder(entity, true, token);
            }

            // The server ids are copied back so later saves update this request instead of
            // creating another; the dirty flag is cleared only after a result arrives.
            if (result != null && result.Result != null)
            {
                // This only rebinds the local parameter. Of the returned record, just the two ids
                // below reach the wrapped Entity; its other fields are not copied in.
                entity = result.Result;
                Entity.PorId = result.Result.PorId;
                Entity.PorRequestId = result.Result.PorRequestId;
                ClearIsDirty();
            }

            // Callers receive the raw response, or null when nothing was sent.
            return result;
        }

        /// <summary>
        /// PorRequestId is read from the wrapped Entity, which ExecuteSave has just filled, while
        /// the status comes from the entity argument. A new request returned with status Request
        /// and a request id therefore gets the saved message.
        /// </summary>
        protected override string GetSuccessSaveMessage(RescheduleWorkOrderDetail entity)
        {
            // A request counts as saved only once it has a request id and is still None or
            // Request; other statuses get the outcome message, and unknown ones get no message.
            if (!string.IsNullOrWhiteSpace(PorRequestId) && (entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.None)
                                || entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Request)))
            {
                return "Reschedule request saved successfully.";
            }
            else if (entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Approved))
            {
                return "Reschedule request approved successfully.";
            }
            else if (entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Rejected))
            {
                return "Reschedule request rejected successfully.";
            }
            else if (entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ReRequested))
            {
                return "Reschedule request revised successfully.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the same status-to-message mapping as GetSuccessSaveMessage, so creating and saving
        /// report identical text.
        /// </summary>
        protected override string GetSuccessCreateMessage(RescheduleWorkOrderDetail entity)
        {
            if (!string.IsNullOrWhiteSpace(PorRequestId) && (entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.None)
                                || entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Request)))
            {
                return "Reschedule request saved successfully.";
            }
            else if (entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Approved))
            {
                return "Reschedule request approved successfully.";
            }
            else if (entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Rejected))
            {
                return "Reschedule request rejected successfully.";
            }
            else if (entity.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ReRequested))
            {
                return "Reschedule request revised successfully.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Skipped when the due date is set directly; otherwise the value must be present, non-zero
        /// and within the cap for the job type.
        /// </summary>
        protected virtual string ValidateApprovedExtendedBy()
        {
            // Checks run in a fixed order: blank, then zero, then the cap for the job type. Only
            // the first failure is reported. With a calendar cap of 18, a value of 20 gives the
            // days message.
            if (!SetNewDueDateDirectly)
            {
                if (!ApprovedExtendedBy.HasValue)
                {
                    return "Extend by value cannot be blank.";
                }
                else if (ApprovedExtendedBy == 0)
                {
                    return "Extend by value should be greater than zero.";
                }
                else if (IsCounterBased && ApprovedExtendedBy > _maximumCounterExtensionValue)
                {
                    // With a counter interval of 250 and 10 percent, the cap is 25, so an approved
                    // extension of 30 fails here.
                    return $"You cannot extend by more than {_maxCounterExtensionPercentage}% of current interval.";
                }
                else if (!IsCounterBased && ApprovedExtendedBy > _maximumIntervalDays)
                {
                    // _maximumIntervalDays is still 0 if CalculateMaximumIntervalDays has not run,
                    // so any positive calendar extension fails this check.
                    return $"Extended days cannot be greater than {_maximumIntervalDays} (days).";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same rules as ValidateApprovedExtendedBy, for the requester's value.
        /// </summary>
        protected virtual string ValidateExtendedBy()
        {
            // With direct due-date entry, the extension is not checked at all; the due-date rule
            // in AddValidation applies instead.
            if (!SetNewDueDateDirectly)
            {
                if (!ExtendedBy.HasValue)
                {
                    return "Extend by value cannot be blank.";
                }
                else if (ExtendedBy == 0)
                {
                    return "Extend by value should be greater than zero.";
                }
                else if (IsCounterBased && ExtendedBy > _maximumCounterExtensionValue)
                {
                    return $"You cannot extend by more than {_maxCounterExtensionPercentage}% of current interval";
                }
                else if (!IsCounterBased && ExtendedBy > _maximumIntervalDays)
                {
                    return $"Extended days cannot be greater than {_maximumIntervalDays} (days).";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// AddValidation rebuilds the whole rule set for a step, so leaving the step clears it.
        /// </summary>
        public void RemoveValidation(int stepIndex)
        {
            // Every rule is cleared whatever step is given, including the checklist rules added on
            // step 4.
            ResetValidation();
        }

        /// <summary>
        /// Rules are added per wizard step: step 1 checks the dates and extension, step 4 the
        /// requester's checklist, step 5 the approver's comments. View mode adds none.
        /// </summary>
        public void AddValidation(int stepIndex)
        {
            // Any step other than 1, 4 or 5 adds nothing. Step 4 adds rules only in request mode,
            // and step 5 only in approval mode.
            if (!IsViewMode)
            {
                if (stepIndex == 1)
                {
                    if (IsRescheduleRequest)
                    {
                        // The requester must pick a reason before the extension rules mean
                        // anything.
                        AddPropertyValidation(() => PwrId, () =>
                        {
                            if (string.IsNullOrWhiteSpace(PwrId))
                            {
                                return "Reason cannot be blank.";
                            }
                            return string.Empty;
                        });

                        AddPropertyValidation(() => ExtendedBy, ValidateExtendedBy);
                        // The requester comment is checked on step 1 and checked again on step 4.
                        AddPropertyValidation(() => RequesterComment, ValidateRequesterComment);

                        // Only enforced when the due date is set directly; with extension entry
                        // this rule always passes.
                        AddPropertyValidation(() => RequestedDueDate, () =>
                        {
                            if (SetNewDueDateDirectly)
                            {
                                if (!RequestedDueDate.HasValue)
                                {
                                    return "Requested due date cannot be blank.";
                                }
                                else if (RequestedDueDate.HasValue && DrydockEndDate.HasValue && RequestedDueDate.Value.Date > DrydockEndDate.Value.Date)
                                {
                                    // This assumes a reason is selected whenever a drydock end
                                    // date is known.
                                    return $"Requested due date cannot be greater than {SelectedReason.PwrDescription} end date: {DrydockEndDate.Value.Date:dd MMM yyyy}.";
                                }
                            }
                            return string.Empty;
                        });
                    }
                    else
                    {
                        // The approver's extension follows the same blank, zero and cap checks as
                        // the requester's.
                        AddPropertyValidation(() => ApprovedExtendedBy, ValidateApprovedExtendedBy);

                        // Compared by calendar day: an approved date of 10 March at 18:00 passes
                        // against an end date of 10 March at 08:00.
                        AddPropertyValidation(() => NewDueDate, () =>
                        {
                            if (SetNewDueDateDirectly)
                            {
                                if (!NewDueDate.HasValue)
                                {
                                    return "Approved due date cannot be blank.";
                                }
                                else if (NewDueDate.HasValue && DrydockEndDate.HasValue && NewDueDate.Value.Date > DrydockEndDate.Value.Date)
                                {
                                    // The message takes the drydock or layup wording from the
                                    // approver's reason.
                                    return $"Approved due date cannot be greater than {SelectedApproverReason.PwrDescription} end date: {DrydockEndDate.Value.Date:dd MMM yyyy}.";
                                }
                            }
                            return string.Empty;
                        });
                    }
                }
                else if (stepIndex == 4 && IsRescheduleRequest)
                {
                    AddPropertyValidation(() => RequesterComment, ValidateRequesterComment);
                    // The checklist rules guard against being added twice, so repeated visits to
                    // step 4 do not stack them.
                    AddChecklistValidations();
                }
                else if (stepIndex == 5 && !IsRescheduleRequest)
                {
                    // Approver and revise comments are both registered, and each validator decides
                    // from IsRevise whether it applies.
                    AddPropertyValidation(() => ApproverComment, ValidateApproverComment);
                    AddPropertyValidation(() => RevisitComment, ValidateReviseComment);
                }
            }
        }

        /// <summary>
        /// Integer division truncates: an interval of 250 with 10% gives 25, and 255 also gives 25.
        /// A null or zero percentage leaves the previous cap in place.
        /// </summary>
        public void CalculateMaximumCounterExtension(int? intervalValue)
        {
            // A null or zero percentage leaves the previous cap untouched.
            if (_maxCounterExtensionPercentage != null && _maxCounterExtensionPercentage > 0)
            {
                // Convert.ToInt32 turns a null interval into 0, which gives a cap of 0.
                _maximumCounterExtensionValue = (Convert.ToInt32(intervalValue) * _maxCounterExtensionPercentage.GetValueOrDefault()) / 100;
            }
        }

        /// <summary>
        /// Only month and week types are cleared. Counter types and a blank PjiId are sent
        /// unchanged.
        /// </summary>
        protected void SetFrequencyIdToNullForCalendarWO(RescheduleWorkOrderDetail entity)
        {
            if (entity != null && !string.IsNullOrWhiteSpace(entity.PjiId) && IsCalendarBasedJob(entity.PjiId))
            {
                // When the entity passed in is the wrapped Entity, PjiId changes here without
                // passing through its setter, so IsCounterBased is not recomputed.
                entity.PjiId = null;
            }
        }

        /// <summary>
        /// A blank type is not counted as calendar here, unlike ConvertWeeksAndMonthsToDays, which
        /// treats blank as months.
        /// </summary>
        private bool IsCalendarBasedJob(string pjiId)
        {
            return pjiId == EnumsHelper.GetKeyValue(JobIntervalType.Months) ||
                   pjiId == EnumsHelper.GetKeyValue(JobIntervalType.Weeks);
        }

        /// <summary>
        /// When the due date is set directly there is no day cap, only a note; otherwise the
        /// calendar cap is recomputed and the note explains the limit.
        /// </summary>
        public virtual void CalculateMaximumIntervalDays(int? intervalValue)
        {
            // With direct entry, _maximumIntervalDays keeps its previous value; the extension
            // validators skip the cap in that mode anyway.
            if (SetNewDueDateDirectly)
            {
                ExtendedDaysNote = "The number of days is expected to be extended based on the planned drydock/Layup dates to reschedule the work order.";
            }
            else
            {
                if (!IsCounterBased)
                {
                    // A 6-month interval with 10% gives 180 days times 10 divided by 100, which is
                    // 18 days; any job type other than months, weeks or blank gives 0.
                    _maximumIntervalDays = (ConvertWeeksAndMonthsToDays(intervalValue) * _maxCounterExtensionPercentage.GetValueOrDefault()) / 100;
                    // With the 18-day example, the note reads 18 days beyond the due date.
                    ExtendedDaysNote = $"You can only reschedule a work order for {_maximumIntervalDays} days beyond its due date.";
                }
                else
                {
                    // The months limit appears only in this note. The counter cap computed in
                    // CalculateMaximumCounterExtension uses the percentage alone.
                    ExtendedDaysNote = $"Reschedule date is calculated based on {MaxCounterExtentionPercentage}% of the interval or {MaximumExtensionMonths } months max whichever is the lower.";
                }
            }
        }

        /// <summary>
        /// With a weekly interval of 4 the result is 28 days. Any counter type gives 0, which makes
        /// the calendar cap 0.
        /// </summary>
        protected int ConvertWeeksAndMonthsToDays(int? intervalValue)
        {
            // A blank interval type is treated as months, and every month counts as 30 days.
            if (PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Months) || string.IsNullOrWhiteSpace(PjiId))
            {
                return Convert.ToInt32(intervalValue) * 30;
            }
            else if (PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Weeks))
            {
                return Convert.ToInt32(intervalValue) * 7;
            }
            return 0;
        }

        /// <summary>
        /// Setting ExtendedBy here runs the full OnExtendedByChanged chain, including the listener
        /// and validation.
        /// </summary>
        private void OnExtendedDaysChanged()
        {
            if (ExtendedDays.HasValue)
            {
                // Days are turned into months at 30 days each: 45 days gives an ExtendedBy of 1.5.
                ExtendedBy = (decimal)((ExtendedDays / 30.0));
            }
            else
            {
                ExtendedBy = null;
            }
        }

        /// <summary>
        /// With 60 approved days, ApprovedExtendedBy becomes 2, which then runs
        /// OnApprovedExtendedByChanged.
        /// </summary>
        private void OnApprovedExtendedDaysChanged()
        {
            if (ApprovedExtendedDays.HasValue)
            {
                ApprovedExtendedBy = (decimal)((ApprovedExtendedDays / 30.0));
            }
            else
            {
                // Clearing the days clears the approved extension, which the approved-extension
                // rule then reports as blank.
                ApprovedExtendedBy = null;
            }
        }

        /// <summary>
        /// Unknown or blank statuses share the colour of an open request.
        /// </summary>
        private void SetRescheduleStatusColor()
        {
            // Request and any unrecognised status share the OffTrack colour with a blank status;
            // only ReRequested, Approved and Rejected get their own.
            if (!string.IsNullOrWhiteSpace(RescheduleStatusId))
            {
                StatusColour = RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Request) ? KPI.OffTrack :
                            RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ReRequested) ? KPI.Review :
                            RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Approved) ? KPI.OnTrack :
                            RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Rejected) ? KPI.Overdue : KPI.OffTrack;
            }
            else
            {
                StatusColour = KPI.OffTrack;
            }
        }

        /// <summary>
        /// Messenger handler for a saved supporting work order: adds it, or refreshes the existing
        /// entry with the same id, so each work order appears once.
        /// </summary>
        private void AddSupportingWorkOrders(UnplannedWorkOrderDetail workOrder)
        {
            // Creates the list if a message arrives while it is still null.
            if (SupportingWorkOrders == null)
            {
                SupportingWorkOrders = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext);
            }

            // A null message still refreshes the count and raises the change notices.
            if (workOrder != null)
            {
                // Entries without an id are never matched, so an incoming work order is compared
                // only against ones that already have an id.
                var selectedWO = SupportingWorkOrders.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.WorkOrderId) && workOrder.WorkOrderId == x.WorkOrderId);
                if (selectedWO == null)
                {
                    // A new entry is appended at the end of the list.
                    SupportingWorkOrders.Add(new UnplannedWorkOrderDetailViewModel(workOrder, NavigationContext));
                }
                else
                {
                    // Updating the existing wrapper keeps any selection or binding that points at
                    // it.
                    UpdateEntityDetails(workOrder, selectedWO);
                }
            }

            // The count is refreshed first so that listeners invoked by RaiseExternalChanges read
            // the new number.
            UpdateSupportingWorkOrderCount();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Copies the saved work order into the existing entry field by field, so bindings to that
        /// view model stay in place.
        /// </summary>
        private void UpdateEntityDetails(UnplannedWorkOrderDetail workOrder, UnplannedWorkOrderDetailViewModel selectedWO)
        {
            // Does nothing when either side is null.
            if (workOrder != null && selectedWO != null)
            {
                selectedWO.WorkOrderId = workOrder.WorkOrderId;
                selectedWO.ResponsibleRankShortCode = workOrder.ResponsibleRankShortCode;
                selectedWO.JobTypeShortCode = workOrder.JobTypeShortCode;
                selectedWO.JobTypeDescription = workOrder.JobTypeDescription;
                selectedWO.WorkOrderHistoryId = workOrder.WorkOrderHistoryId;
                selectedWO.ResponsibleRankDescription = workOrder.ResponsibleRankDescription;
                selectedWO.PorRequestId = workOrder.PorRequestId;
                selectedWO.RecurrenceIntervalId = workOrder.RecurrenceIntervalId;
                selectedWO.RecurrenceInterval = workOrder.RecurrenceInterval;
                selectedWO.RecurrenceIntervalShortCode = workOrder.RecurrenceIntervalShortCode;
                selectedWO.RecurrenceValue = workOrder.RecurrenceValue;
                selectedWO.NoOfWorkOrderToCreate = workOrder.NoOfWorkOrderToCreate;
                selectedWO.StatusShortCode = workOrder.StatusShortCode;
                selectedWO.IsDeleted = workOrder.IsDeleted;
                selectedWO.HasRescheduled = workOrder.HasRescheduled;
                selectedWO.WorkOrderStatus = workOrder.WorkOrderStatus;

                // An empty description object is created so the copy below has a target. If the
                // incoming one is null, that empty object stays.
                if (selectedWO.JobDescription == null)
                {
                    selectedWO.JobDescription = new JobDescription();
                }

                if (workOrder.JobDescription != null)
                {
                    selectedWO.JobDescription.PgtId = workOrder.JobDescription.PgtId;
                    selectedWO.JobDescription.PjdId = workOrder.JobDescription.PjdId;
                    selectedWO.JobDescription.Description = workOrder.JobDescription.Description;
                    selectedWO.JobDescription.GuidelineText = workOrder.JobDescription.GuidelineText;
                }

                selectedWO.WorkOrderTypeId = workOrder.WorkOrderTypeId;
                selectedWO.SystemAreaId = workOrder.SystemAreaId;
                selectedWO.ComponentId = workOrder.ComponentId;
                selectedWO.VesselId = workOrder.VesselId;
                selectedWO.JobTypeId = workOrder.JobTypeId;
                selectedWO.JobDescriptionId = workOrder.JobDescriptionId;
                selectedWO.ApproverId = workOrder.ApproverId;
                selectedWO.ResponsibleRankId = workOrder.ResponsibleRankId;
                selectedWO.ResponsibleDepartmentId = workOrder.ResponsibleDepartmentId;
                selectedWO.WorkOrderName = workOrder.WorkOrderName;
                selectedWO.DueDate = workOrder.DueDate;
                selectedWO.IsShoreStaffInvolved = workOrder.IsShoreStaffInvolved;
                selectedWO.IsOfficeApprovalRequired = workOrder.IsOfficeApprovalRequired;
                selectedWO.IsHODApprovalRequired = workOrder.IsHODApprovalRequired;
                selectedWO.StatusDescription = workOrder.StatusDescription;
                selectedWO.DoneDate = workOrder.DoneDate;

                // Associated jobs are merged only when the wrapper exposes an Entity.
                if (selectedWO.Entity != null)
                {
                    if (selectedWO.Entity.AssociatedJobs == null)
                    {
                        selectedWO.Entity.AssociatedJobs = new List<AssociatedJob>();
                    }

                    if (selectedWO.Entity.AssociatedJobs != null && selectedWO.Entity.AssociatedJobs.Any())
                    {
                        // All existing associated jobs are marked deleted first, then those still
                        // present in the incoming list are revived or added by PwoId, so removals
                        // are kept as soft deletes.
                        selectedWO.Entity.AssociatedJobs.ForEach(x => x.IsDeleted = true);
                    }

                    // If the incoming list is empty, every existing job stays marked deleted. With
                    // existing jobs A and B and incoming B and C, A ends deleted, B takes the
                    // incoming flag and C is appended.
                    if (workOrder.AssociatedJobs != null && workOrder.AssociatedJobs.Any())
                    {
                        foreach (var item in workOrder.AssociatedJobs)
                        {
                            // Jobs are matched by PwoId alone.
                            var associatedJob = selectedWO.Entity.AssociatedJobs.FirstOrDefault(x => x.PwoId == item.PwoId);
                            if (associatedJob != null)
                            {
                                // The incoming flag wins, so an incoming job already marked
                                // deleted stays deleted.
                                associatedJob.IsDeleted = item.IsDeleted;
                            }
                            else
                            {
                                // The incoming job object itself is added to the list, not a copy.
                                selectedWO.Entity.AssociatedJobs.Add(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a separate copy, including its job description and associated jobs, so edits in
        /// the supporting work order dialog do not touch this list until saved.
        /// </summary>
        private UnplannedWorkOrderDetail CreateShipsWoEntity(UnplannedWorkOrderDetail workOrder)
        {
            // A null input still yields an empty work order rather than null.
            UnplannedWorkOrderDetail shipsWorkOrder = new UnplannedWorkOrderDetail();
            if (workOrder != null)
            {
                shipsWorkOrder.WorkOrderId = workOrder.WorkOrderId;
                shipsWorkOrder.ResponsibleRankShortCode = workOrder.ResponsibleRankShortCode;
                shipsWorkOrder.JobTypeShortCode = workOrder.JobTypeShortCode;
                shipsWorkOrder.JobTypeDescription = workOrder.JobTypeDescription;
                shipsWorkOrder.WorkOrderHistoryId = workOrder.WorkOrderHistoryId;
                shipsWorkOrder.ResponsibleRankDescription = workOrder.ResponsibleRankDescription;
                shipsWorkOrder.PorRequestId = workOrder.PorRequestId;
                shipsWorkOrder.RecurrenceIntervalId = workOrder.RecurrenceIntervalId;
                shipsWorkOrder.RecurrenceInterval = workOrder.RecurrenceInterval;
                shipsWorkOrder.RecurrenceIntervalShortCode = workOrder.RecurrenceIntervalShortCode;
                shipsWorkOrder.RecurrenceValue = workOrder.RecurrenceValue;
                shipsWorkOrder.NoOfWorkOrderToCreate = workOrder.NoOfWorkOrderToCreate;
                shipsWorkOrder.StatusShortCode = workOrder.StatusShortCode;
                shipsWorkOrder.IsDeleted = workOrder.IsDeleted;
                shipsWorkOrder.HasRescheduled = workOrder.HasRescheduled;
                shipsWorkOrder.WorkOrderStatus = workOrder.WorkOrderStatus;

                if (workOrder.JobDescription != null)
                {
                    // A new description object, so edits in the dialog do not reach the listed
                    // entry's description.
                    shipsWorkOrder.JobDescription = new JobDescription
                    {
                        PgtId = workOrder.JobDescription.PgtId,
                        PjdId = workOrder.JobDescription.PjdId,
                        Description = workOrder.JobDescription.Description,
                        GuidelineText = workOrder.JobDescription.GuidelineText
                    };
                }

                shipsWorkOrder.WorkOrderTypeId = workOrder.WorkOrderTypeId;
                shipsWorkOrder.SystemAreaId = workOrder.SystemAreaId;
                shipsWorkOrder.ComponentId = workOrder.ComponentId;
                shipsWorkOrder.VesselId = workOrder.VesselId;
                shipsWorkOrder.JobTypeId = workOrder.JobTypeId;
                shipsWorkOrder.JobDescriptionId = workOrder.JobDescriptionId;
                shipsWorkOrder.ApproverId = workOrder.ApproverId;
                shipsWorkOrder.ResponsibleRankId = workOrder.ResponsibleRankId;
                shipsWorkOrder.ResponsibleDepartmentId = workOrder.ResponsibleDepartmentId;
                shipsWorkOrder.WorkOrderName = workOrder.WorkOrderName;
                shipsWorkOrder.DueDate = workOrder.DueDate;
                shipsWorkOrder.IsShoreStaffInvolved = workOrder.IsShoreStaffInvolved;
                shipsWorkOrder.IsOfficeApprovalRequired = workOrder.IsOfficeApprovalRequired;
                shipsWorkOrder.IsHODApprovalRequired = workOrder.IsHODApprovalRequired;
                shipsWorkOrder.StatusDescription = workOrder.StatusDescription;
                shipsWorkOrder.DoneDate = workOrder.DoneDate;

                if (shipsWorkOrder.AssociatedJobs == null)
                {
                    shipsWorkOrder.AssociatedJobs = new List<AssociatedJob>();
                }

                if (workOrder.AssociatedJobs != null && workOrder.AssociatedJobs.Any())
                {
                    foreach (var assJob in workOrder.AssociatedJobs)
                    {
                        // Each associated job is copied separately through
                        // CreateAssociatedJobEntity.
                        shipsWorkOrder.AssociatedJobs.Add(CreateAssociatedJobEntity(assJob));
                    }
                }
            }
            return shipsWorkOrder;
        }

        private AssociatedJob CreateAssociatedJobEntity(AssociatedJob item)
        {
            // A null input gives a blank job rather than null.
            AssociatedJob newItem = new AssociatedJob();
            if (item != null)
            {
                newItem.JobTypeShortCode = item.JobTypeShortCode;
                newItem.ResponsibleRank = item.ResponsibleRank;
                newItem.ResponsibleRankShortCode = item.ResponsibleRankShortCode;
                newItem.Status = item.Status;
                newItem.StatusShortCode = item.StatusShortCode;
                newItem.IntervalType = item.IntervalType;
                newItem.IntervalValue = item.IntervalValue;
                newItem.JobName = item.JobName;
                newItem.ComponentName = item.ComponentName;
                newItem.DueDate = item.DueDate;
                newItem.IsDeleted = item.IsDeleted;
                newItem.IsReported = item.IsReported;
                newItem.PwoId = item.PwoId;
                newItem.VesId = item.VesId;
                newItem.PajId = item.PajId;
                newItem.JobTypeDescription = item.JobTypeDescription;
                newItem.LastCompletedDate = item.LastCompletedDate;
            }
            return newItem;
        }

        private void RemoveSupportingWorkOrder()
        {
            // Rechecked here because the command may be invoked directly.
            if (CanRemoveSupportingWorkOrder())
            {
                DialogParameters dialog = new DialogParameters
                {
                    Content = "Are you sure you want to delete selected item?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = new Action<bool?>((value) =>
                    {
                        // Only an explicit Yes, passed as true, deletes. No and a dismissed dialog
                        // are ignored.
                        if (object.Equals(value, true))
                        {
                            if (SupportingWorkOrders != null && SupportingWorkOrders.Any())
                            {
                                // A saved work order is soft-deleted so the removal reaches the
                                // server; an unsaved one is dropped from the list.
                                if (!string.IsNullOrWhiteSpace(SelectedSupportingWO.WorkOrderId))
                                {
                                    // The entry stays in the list with IsDeleted set, so the count
                                    // drops while the entry can still be saved as a deletion.
                                    SelectedSupportingWO.IsDeleted = true;
                                    SelectedSupportingWO = null;
                                }
                                else
                                {
                                    // An entry without an id has never been saved, so it simply
                                    // leaves the list.
                                    SupportingWorkOrders.Remove(SelectedSupportingWO);
                                }
                            }
                            UpdateSupportingWorkOrderCount();
                        }
                    })
                };
                // The deletion happens inside the Closed callback, once the user answers.
                VMService.DialogService.Confirm(dialog);
            }
        }

        /// <summary>
        /// Soft-deleted entries are left out of the count.
        /// </summary>
        private void UpdateSupportingWorkOrderCount()
        {
            // With three entries of which one is soft-deleted, the count is 2. A null or empty
            // list gives 0.
            _supportingWorkOrderCount = SupportingWorkOrders != null && SupportingWorkOrders.Any() ? SupportingWorkOrders.Count(x => !x.IsDeleted) : 0;
            RaisePropertyChanged(() => SupportingWorkOrderCount);
        }

        private void NavigateToSupportingWorkOrder()
        {
            // Stays null when there are no work orders to reschedule.
            var estimateDueDate = default(DateTime?);
            // Numbering continues after the existing temporary ids: with two unsaved TempSWOId_
            // entries the next key count is 3.
            var count = 1;

            if (Entity.WorkOrdersToReschedule != null && Entity.WorkOrdersToReschedule.Any())
            {
                // Estimated date is the latest new due date among the jobs being rescheduled,
                // using the requested date where none is set.
                estimateDueDate = Entity.WorkOrdersToReschedule.Max(x => x.NewDueDate ?? x.RequestedDueDate);
            }

            if (SupportingWorkOrders != null && SupportingWorkOrders.Any(x => !string.IsNullOrWhiteSpace(x.WorkOrderId) && x.WorkOrderId.StartsWith("TempSWOId_")))
            {
                count = SupportingWorkOrders.Count(x => !string.IsNullOrWhiteSpace(x.WorkOrderId) && x.WorkOrderId.StartsWith("TempSWOId_"));
                count++;
            }
            // ParentId carries this view model's ID, the same value used as the messenger token in
            // OnInitialised.
            Dictionary<string, object> resultDict = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", VesselId },
                { "ComponentId", ParentComponentId ?? ComponentId },
                { "CategoryId", ParentSystemAreaId ?? SystemAreaId },
                { "WorkOrderId", null },
                { "VesselName", VesselName },
                { "ViewSWO", false },
                { "PrimaryKeyCount", count },
                { "ComponentListKey", null },
                { "SelectedWorkOrder", null },
                {"EstimatedRescheduleDate", estimateDueDate }
            };
            // The dialog is opened with the dictionary; new entries come back through the
            // messenger handler.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSupportingWorkOrder(NavigationContext, resultDict);
        }

        private void NavigateToEditSupportingWorkOrder()
        {
            // Without a selection, or with a selection that has no entity, nothing opens.
            if (SelectedSupportingWO != null && SelectedSupportingWO.Entity != null)
            {
                var estimateDueDate = default(DateTime?);

                if (Entity.WorkOrdersToReschedule != null && Entity.WorkOrdersToReschedule.Any())
                {
                    estimateDueDate = Entity.WorkOrdersToReschedule.Max(x => x.NewDueDate ?? x.RequestedDueDate);
                }

                // Unlike the add path, this passes the existing WorkOrderId and a copy of the
                // entry, and sends no PrimaryKeyCount.
                Dictionary<string, object> resultDict = new Dictionary<string, object>
                {
                    { "ParentId", ID },
                    { "VesselId", VesselId },
                    { "ComponentId", ParentComponentId ?? ComponentId },
                    { "CategoryId", ParentSystemAreaId ?? SystemAreaId },
                    { "WorkOrderId", SelectedSupportingWO?.WorkOrderId },
                    { "VesselName", VesselName },
                    { "ViewSWO", false },
                    { "ComponentListKey", null },
                    { "SelectedWorkOrder", CreateShipsWoEntity(SelectedSupportingWO.Entity) },
                    { "EstimatedRescheduleDate", estimateDueDate }
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSupportingWorkOrder(NavigationContext, resultDict);
            }
        }

        /// <summary>
        /// Opens the work history of the selected mapped job.
        /// </summary>
        private void ViewJobHistory()
        {
            // Does nothing without a selection; the row itself performs the navigation.
            if (SelectedComponentJobHistory != null)
            {
                SelectedComponentJobHistory.NavigateViewWorkOrder();
            }
        }

        private bool CanRemove()
        {
            return SelectedComponentJobHistory != null;
        }

        private bool CanRemoveSupportingWorkOrder()
        {
            return SelectedSupportingWO != null;
        }

        /// <summary>
        /// Loads the request and approval history of this reschedule.
        /// </summary>
        private void GetSelectedHistoryDetails()
        {
            // Fire and forget: the command returns at once and the history list appears when the
            // call completes.
            var task = LoadSelectedHistoryDetails();
        }

        private void Remove()
        {
            // Rechecked here because the command may be invoked directly.
            if (CanRemove())
            {
                DialogParameters dialog = new DialogParameters
                {
                    Content = "Are you sure you want to delete selected item?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = new Action<bool?>((value) =>
                    {
                        if (object.Equals(value, true))
                        {
                            // Linked history rows with an RlwId are already saved, so they are
                            // soft-deleted; new ones are removed outright.
                            if (!string.IsNullOrWhiteSpace(SelectedComponentJobHistory.RlwId))
                            {
                                // The field is written before the property is cleared, so the soft
                                // delete lands on the row that was selected.
                                _selectedComponentJobHistory.IsDeleted = true;
                                SelectedComponentJobHistory = null;
                            }
                            else
                            {
                                // A row without RlwId has never been saved, so it simply leaves
                                // the list.
                                ComponentJobHistoryList.Remove(_selectedComponentJobHistory);
                            }
                            UpdateCount();
                        }
                    })
                };
                VMService.DialogService.Confirm(dialog);
            }
        }

        /// <summary>
        /// Public so that code changing rows directly can refresh the visible count.
        /// </summary>
        public void UpdateCount()
        {
            _jobHistoryCount = ComponentJobHistoryList != null && ComponentJobHistoryList.Any() ? ComponentJobHistoryList.Count(x => !x.IsDeleted) : 0;
            RaisePropertyChanged(() => JobHistoryCount);
        }

        /// <summary>
        /// The approver's reason overwrites the entity's PwrId, so the saved reason is always the
        /// last one picked.
        /// </summary>
        private void OnSelectedApproverReasonIdChanged()
        {
            // Writing the entity field bypasses the PwrId setter, so OnPwrIdChanged and dirty
            // marking do not run for this change.
            Entity.PwrId = ApproverReasonId;
            RaisePropertyChanged(() => PwrId);

            // A blank id, or a list not loaded yet, leaves SelectedApproverReason at its previous
            // value; that previous value is then used below and passed to the async handler.
            if (!string.IsNullOrWhiteSpace(ApproverReasonId) && ReasonsList != null && ReasonsList.Any())
            {
                SelectedApproverReason = ReasonsList.FirstOrDefault(x => x.PwrId == ApproverReasonId);
            }

            if (SelectedApproverReason != null)
            {
                _reasonDescription = SelectedApproverReason.PwrDescription;
                RaisePropertyChanged(() => ReasonDescription);
            }

            // Started without awaiting; its effects on the drydock detail and extension fields
            // arrive after this setter returns.
            _ = OnRescheduleReasonChangedAsync(SelectedApproverReason);
        }

        /// <summary>
        /// True only when the entity holds at least one risk assessment; a null list counts as
        /// none.
        /// </summary>
        private bool HasRiskAssesmentMapped()
        {
            return Entity.RiskAssessment != null && Entity.RiskAssessment.Any();
        }

        /// <summary>
        /// Always returns a new list, which is empty when nothing is linked.
        /// </summary>
        public List<string> GetLinkedJobs()
        {
            var links = new List<string>();
            // Only rows still linked are returned; soft-deleted rows stay in the list for saving
            // but are not reported.
            if (_componentJobHistoryList != null && _componentJobHistoryList.Any())
            {
                links.AddRange(_componentJobHistoryList.Where(x => !x.IsDeleted)
                    .Select(history => history.WorkOrderHistoryId)
                    .ToList());
            }
            return links;
        }

        private void RaiseExternalChanges()
        {
            // The listener runs before the command states are refreshed.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }

            // A command that has not been created yet has no state to refresh.
            if (_removeCommand != null)
            {
                _removeCommand.RaiseCanExecuteChanged();
            }

            if (_viewJobHistoryCommand != null)
            {
                _viewJobHistoryCommand.RaiseCanExecuteChanged();
            }

            // Read through the property, so this command is created here if it does not exist yet.
            if (RemoveWorkOrderCommand != null)
            {
                RemoveWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (_editWorkOrderCommand != null)
            {
                _editWorkOrderCommand.RaiseCanExecuteChanged();
            }
        }

        private void AddComponentJobHistoryList()
        {
            // The collection is replaced as a whole, and each mapped work order gets its own
            // wrapper.
            if (Entity != null && Entity.MappedWorkOrder != null && Entity.MappedWorkOrder.Any())
            {
                ComponentJobHistoryList = new SpecialisedObservableCollection<RescheduleLinkedWorkOrderViewModel>(NavigationContext,
                                                                                                    Entity.MappedWorkOrder.Select(workOrder => new RescheduleLinkedWorkOrderViewModel(workOrder, NavigationContext)));
            }
            else
            {
                ComponentJobHistoryList = new SpecialisedObservableCollection<RescheduleLinkedWorkOrderViewModel>(NavigationContext);
            }
            // Recounted right after the rebuild so JobHistoryCount matches the new list.
            UpdateCount();
        }

        private void AddSupportingWorkOrders()
        {
            // Rebuilt from the entity's own list, so entries received earlier through the
            // messenger are dropped.
            if (Entity != null && Entity.SupportingWorkOrders != null && Entity.SupportingWorkOrders.Any())
            {
                SupportingWorkOrders = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext,
                                                                                                    Entity.SupportingWorkOrders.Select(swo => new UnplannedWorkOrderDetailViewModel(swo, NavigationContext)));
            }
            else
            {
                SupportingWorkOrders = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext);
            }
            // Unlike the messenger handler, this does not raise external changes; OnInitialised
            // raises them once at its end.
            UpdateSupportingWorkOrderCount();
        }

        public void LinkJobs(List<RescheduleLinkedWorkOrder> linkJobs)
        {
            // Does nothing when the list does not exist yet or the input is null or empty; in that
            // case nothing is marked dirty either.
            if (ComponentJobHistoryList != null && linkJobs != null && linkJobs.Any())
            {
                foreach (var item in linkJobs)
                {
                    // Relinking a job already in the list restores it instead of adding a
                    // duplicate row.
                    var existingJob = ComponentJobHistoryList.FirstOrDefault(x => x.WorkOrderId == item.WorkOrderId);
                    if (existingJob != null)
                    {
                        // Only the deleted flag is restored; the row keeps its earlier field
                        // values.
                        existingJob.IsDeleted = false;
                    }
                    else
                    {
                        ComponentJobHistoryList.Add(TransformToHistory(item));
                    }
                }
                UpdateCount();
                // The model is marked dirty directly, since linking does not pass through a
                // property setter.
                AddIsDirty();
                RaiseExternalChanges();
            }
        }

        private RescheduleLinkedWorkOrderViewModel TransformToHistory(RescheduleLinkedWorkOrder job)
        {
            // VesselId comes from this request, not from the job. A job without RlwId becomes a
            // row that Remove drops outright instead of soft-deleting.
            RescheduleLinkedWorkOrderViewModel history = new RescheduleLinkedWorkOrderViewModel(new RescheduleLinkedWorkOrder
            {
                ClosedDate = job.ClosedDate,
                ComponentId = job.ComponentId,
                Department = job.Department,
                DepartmentShortCode = job.DepartmentShortCode,
                DoneDate = job.DoneDate,
                IntervalId = job.IntervalId,
                JobId = job.JobId,
                JobName = job.JobName,
                JobTypeDescription = job.JobTypeDescription,
                JobTypeShortCode = job.JobTypeShortCode,
                RankDescription = job.RankDescription,
                RankShortCode = job.RankShortCode,
                ScheduleTaskId = job.ScheduleTaskId,
                VesselId = VesselId,
                WorkOrderHistoryId = job.WorkOrderHistoryId,
                WorkOrderId = job.WorkOrderId,
                ComponentName = job.ComponentName,
                IntervalType = job.IntervalType,
                IntervalValue = job.IntervalValue,
                IsCritical = job.IsCritical,
                IsDeleted = job.IsDeleted,
                RlwId = job.RlwId
            }, NavigationContext);

            // Interval is set from IntervalType after construction, so it matches even if the
            // constructor sets it differently.
            history.Interval = job.IntervalType;
            return history;
        }

        private async Task LoadSelectedHistoryDetails()
        {
            RescheduleWorkOrderDetail detail = null;
            // The busy mark is paired with the removal in finally, so it is lifted even when the
            // call is cancelled.
            AddIsBusy();
            try
            {
                // Looks up by the entity's PorId.
                detail = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderRescheduleDetail(Entity.PorId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // When the call is cancelled or returns nothing, the previous history list stays.
            if (detail != null)
            {
                RescheduleHistoryList = new SpecialisedObservableCollection<RescheduleHistoryDetails>();
                // The requester row goes first and is added only when a requester name is present.
                if (!string.IsNullOrWhiteSpace(detail.RequestedBy))
                {
                    RescheduleHistoryList.Add(new RescheduleHistoryDetails(NavigationContext)
                    {
                        ApproveOrRequestedBy = detail.RequestedBy,
                        ApproveOrRequestedDate = detail.RequestedOn,
                        NoteText = detail.RequesterComment,
                        IsRequester = true
                    });
                }

                // The approver row is shown only for plain reschedule requests or requests with no
                // type.
                if (!string.IsNullOrWhiteSpace(detail.ApprovedBy) && (string.IsNullOrWhiteSpace(RescheduleRequestTypeId) || RescheduleRequestTypeId == EnumsHelper.GetKeyValue(RescheduleType.Reschedule)))
                {
                    RescheduleHistoryList.Add(new RescheduleHistoryDetails(NavigationContext)
                    {
                        ApproveOrRequestedBy = detail.ApprovedBy,
                        ApproveOrRequestedDate = detail.ApprovedOn,
                        NoteText = detail.ApproverComment,
                        IsRequester = false
                    });
                }
            }
        }

        public void AddChecklistValidations()
        {
            // Each rule is keyed by property name; ContainsKey prevents a second registration for
            // the same name.
            var riskAssessmentCommentProperty = GetPropertyName(() => RiskAssessmentMappedComment);
            if (!ValidationRules.ContainsKey(riskAssessmentCommentProperty))
            {
                // A comment of at least 4 characters is needed only when the check box is clear;
                // rules are added once, so repeated calls do not duplicate them.
                AddPropertyValidation(() => RiskAssessmentMappedComment, () => !IsRiskAssessmentMapped ? string.IsNullOrWhiteSpace(RiskAssessmentMappedComment) ? "Please enter comments." :
                                                                                                                    RiskAssessmentMappedComment.Length < 4 ? "Comments should be of atleast 4 characters." : string.Empty : string.Empty);
            }

            var jobHistoryCommentProperty = GetPropertyName(() => JobHistoryLinkedComment);
            if (!ValidationRules.ContainsKey(jobHistoryCommentProperty))
            {
                // Same rule for job history links: a comment is required only when
                // IsJobHistoryLinked is false.
                AddPropertyValidation(() => JobHistoryLinkedComment, () => !IsJobHistoryLinked ? string.IsNullOrWhiteSpace(JobHistoryLinkedComment) ? "Please enter comments." :
                                                                                                                  JobHistoryLinkedComment.Length < 4 ? "Comments should be of atleast 4 characters." : string.Empty : string.Empty);
            }

            var supportingWOCommentProperty = GetPropertyName(() => SupportingWOCreatedComment);
            if (!ValidationRules.ContainsKey(supportingWOCommentProperty))
            {
                // Same rule for supporting work orders: a comment is required only when
                // IsSupportingWOCreated is false.
                AddPropertyValidation(() => SupportingWOCreatedComment, () => !IsSupportingWOCreated ? string.IsNullOrWhiteSpace(SupportingWOCreatedComment) ? "Please enter comments." :
                                                                                                                    SupportingWOCreatedComment.Length < 4 ? "Comments should be of atleast 4 characters." : string.Empty : string.Empty);
            }
        }

        /// <summary>
        /// Removes only the three checklist rules and leaves step 1 rules in place.
        /// </summary>
        public void RemoveChecklistValidations()
        {
            RemovePropertyValidation(() => RiskAssessmentMappedComment);
            RemovePropertyValidation(() => JobHistoryLinkedComment);
            RemovePropertyValidation(() => SupportingWOCreatedComment);
        }

        /// <summary>
        /// Approver comments are needed for approve and reject; when revising, only the revise
        /// comment is checked.
        /// </summary>
        private string ValidateApproverComment()
        {
            // The length check uses the trimmed text, so "  ok  " counts as 2 characters and
            // fails.
            if (!IsRevise)
            {
                if (string.IsNullOrWhiteSpace(ApproverComment))
                {
                    return "Approver comments cannot be blank.";
                }
                else if (ApproverComment != null && ApproverComment.Trim().Length < 4)
                {
                    return string.Format("{0} should be of atleast 4 characters.", "Approver comment");
                }
            }
            return String.Empty;
        }

        private string ValidateReviseComment()
        {
            // Applies only while revising; approve and reject accept any revise comment.
            if (IsRevise)
            {
                if (string.IsNullOrWhiteSpace(RevisitComment))
                {
                    return "Revise comments cannot be blank.";
                }
                else if (RevisitComment != null && RevisitComment.Trim().Length < 4)
                {
                    return string.Format("{0} should be of atleast 4 characters.", "Revise comment");
                }
            }
            return String.Empty;
        }

        private string ValidateRequesterComment()
        {
            // The trimmed length must be at least 4: " abc " fails, " abcd " passes.
            if (string.IsNullOrWhiteSpace(RequesterComment))
            {
                return "Please enter comments.";
            }
            else if (RequesterComment.Trim().Length < 4)
            {
                return string.Format("{0} should be of atleast 4 characters.", "Comments");
            }
            return string.Empty;
        }

        public async Task GetWorkOrderReasons()
        {
            // The busy mark is always lifted in finally.
            AddIsBusy();
            var token = new CancellationToken();
            try
            {
                // Written through the property so bound lists refresh.
                ReasonsList = await VMService.DataService.VesselServiceCoreAPI.GetReasonsToRescheduleWorkOrder(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Runs after loading. If the load was cancelled, ReasonsList keeps its previous value
            // and the matching below works on that.
            if (!string.IsNullOrWhiteSpace(PwrId) && ReasonsList != null && ReasonsList.Any())
            {
                // Set on the field, then announced, so the match is shown without going through
                // the setter.
                _selectedReason = ReasonsList.FirstOrDefault(x => x.PwrId == PwrId);
                RaisePropertyChanged(() => SelectedReason);
                if (SelectedReason != null)
                {
                    _reasonDescription = SelectedReason.PwrDescription;
                    RaisePropertyChanged(() => ReasonDescription);
                }

                // Outside the initial Request status, the stored reason is also the approver's
                // choice, so it is shown as selected. Fields are set directly to avoid the
                // setter's side effects.
                if (RescheduleStatusId != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Request))
                {
                    _approverReasonId = PwrId;
                    RaisePropertyChanged(() => ApproverReasonId);
                    _selectedApproverReason = ReasonsList.FirstOrDefault(x => x.PwrId == _approverReasonId);
                    RaisePropertyChanged(() => SelectedApproverReason);
                }
            }
        }

        /// <summary>
        /// Drydock and layup reasons load the linked survey and its end date. A reason that
        /// overrides the rules switches to setting the due date directly and clears the extension
        /// being entered.
        /// </summary>
        public async Task OnRescheduleReasonChangedAsync(WorkOrderReasonDetail selectedReason)
        {
            // Cleared first so a non-drydock reason leaves no stale detail. DrydockEndDate is
            // changed only by GetDryDockDetailsAsync.
            DrydockDetail = null;
            // The decision uses PwrId, which OnSelectedApproverReasonIdChanged has already set to
            // the approver's choice. The rule override further down reads the reason object passed
            // in.
            if (!string.IsNullOrWhiteSpace(PwrId) && (PwrId == EnumsHelper.GetKeyValue(PPMWorkOrderReason.DrydockSurvey) || PwrId == EnumsHelper.GetKeyValue(PPMWorkOrderReason.Layup)))
            {
                // Only a saved request can have a linked survey to look up.
                if (!string.IsNullOrWhiteSpace(PorRequestId ?? PorId))
                {
                    // The linked survey lookup sets SelectedVdiId, so it must finish before
                    // GetDryDockDetailsAsync, which needs that id.
                    await GetSurveyServiceVesModuleAssociationAsync();
                }

                // Set on the field and announced once after both branches.
                _showSurveyAndServiceDetail = true;
                await GetDryDockDetailsAsync();
            }
            else
            {
                _showSurveyAndServiceDetail = false;
            }
            RaisePropertyChanged(() => ShowSurveyAndServiceDetail);

            // A null reason, or one whose override flag is not true, takes the normal path.
            if (selectedReason != null && selectedReason.OverwriteRescheduleRules == true)
            {
                ExtendCounterInterval = false;
                OverwriteRescheduleRules = true;
                SetNewDueDateDirectly = true;
                if (IsRescheduleRequest)
                {
                    // Clearing the extension runs OnExtendedByChanged. For a calendar job
                    // RequestedInterval becomes null; for a counter job, with
                    // ExtendCounterInterval just set false, it becomes the original interval.
                    ExtendedBy = null;
                }
                else
                {
                    // Clearing the approved extension runs OnApprovedExtendedByChanged. For a
                    // calendar job that sets RescheduledInterval to 0.
                    ApprovedExtendedBy = null;
                }
            }
            else
            {
                // On the normal path, RequestedInterval is not recomputed here; it follows once
                // the extension is edited again.
                ExtendCounterInterval = true;
                OverwriteRescheduleRules = false;
                SetNewDueDateDirectly = false;

                if (IsRescheduleRequest)
                {
                    // Leaving direct entry clears a requested date picked under the previous
                    // reason, so it cannot get past the extension rules.
                    RequestedDueDate = null;
                }
            }
            // Caps are recomputed last because they depend on the SetNewDueDateDirectly value set
            // just above.
            CalculateMaximumIntervalDays(OriginalInterval);
            CalculateMaximumCounterExtension(OriginalInterval);
        }

        private async Task GetDryDockDetailsAsync()
        {
            // The busy mark is always lifted in finally.
            AddIsBusy();
            var token = new CancellationToken();
            try
            {
                // Both ids are needed; without either, the detail is cleared rather than fetched.
                if (!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(SelectedVdiId))
                {
                    var request = new DrydockDetailRequest
                    {
                        VesselId = VesselId,
                        VdiId = SelectedVdiId
                    };
                    DrydockDetail = await VMService.DataService.DrydockServiceAPI.GetDrydockDetailById(request, token);
                }
                else
                {
                    DrydockDetail = null;
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Without a selected survey the detail is null, which also clears DrydockEndDate and
            // so removes the end date limit.
            _surveyAndServiceDetailAvailable = DrydockDetail != null ? true : false;
            RaisePropertyChanged(() => SurveyAndServiceDetailAvailable);
            // A null detail clears the end date, which removes the drydock limit from both
            // due-date rules.
            DrydockEndDate = DrydockDetail?.EstimatedEndDate;
        }

        /// <summary>
        /// The survey was edited in its dialog: its dates are read again.
        /// </summary>
        private void UpdateDrydockDetails()
        {
            // Fire and forget, passed as the survey dialog's OnSaveRefresh callback.
            var task = GetDryDockDetailsAsync();
        }

        private void NavigateDryDock()
        {
            // Opens the survey currently linked through SelectedVdiId, in edit mode.
            VesselListParameter parameter = new VesselListParameter
            {
                VdiId = SelectedVdiId,
                VesselId = VesselId,
                IsEditMode = true,
                OnSaveRefresh = new Action(UpdateDrydockDetails)
            };
            VMService.ModuleNavigationService.Common.NavigateToAddEditSurveyServicesDialog(NavigationContext, parameter);
        }

        private void AddSurveysAndServices()
        {
            // Without a VesselId, no dialog opens.
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                VoyageListParameter parameter = new VoyageListParameter
                {
                    VesselId = VesselId,
                    SaveCommentAction = new Action<string>(SetSelectedSurveyServiceDetails)
                };
                VMService.ModuleNavigationService.VoyageReporting.NavigateToLinkSurveyAndServicesDialogView(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Picking a survey stores its id and reloads the drydock details, which updates the end
        /// date used in validation.
        /// </summary>
        private void SetSelectedSurveyServiceDetails(string vdiId)
        {
            // A blank id is still stored, but the detail is not reloaded, so the previous
            // DrydockDetail and end date stay.
            SelectedVdiId = vdiId;
            if (!string.IsNullOrWhiteSpace(vdiId))
            {
                _ = GetDryDockDetailsAsync();
            }
        }

        private async Task GetSurveyServiceVesModuleAssociationAsync()
        {
            // The busy mark is always lifted in finally.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = new CancellationToken();
            List<LinkedDryDockReponse> response = null;
            try
            {
                var request = new LinkedModuleDetailRequest
                {
                    SourceId = PorRequestId ?? PorId,
                    VesselId = VesselId,
                    IsSource = true,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.RescheduleWorkOrder),
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LinkedDrydockSurvey)
                };
                response = await VMService.DataService.DrydockServiceAPI.GetLinkedDryDockDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // An empty or missing response leaves the previous LinkedDrydockDetail and
            // SelectedVdiId in place.
            if (response != null && response.Any())
            {
                // Only the first linked survey is used.
                var item = response.FirstOrDefault();
                if (item != null)
                {
                    LinkedDrydockDetail = item;
                    SelectedVdiId = item.VdiId;
                }
            }
        }

        /// <summary>
        /// Unregisters with the same ID token used in OnInitialised and releases handlers, lists
        /// and commands before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<UnplannedWorkOrderDetail>(this, ID, AddSupportingWorkOrders);
            // Clearing the delegates stops outside owners from being called after cleanup.
            ExternalChanges = null;
            RequestedDueDateChangedAction = null;
            NewDueDateChangedAction = null;
            ExtendedByChangedAction = null;
            ApprovedExtendedByChangedAction = null;

            if (_rescheduleHistoryList != null)
            {
                // Each owned list and selection is cleaned up before its reference is dropped.
                _rescheduleHistoryList.Cleanup();
                _rescheduleHistoryList = null;
            }

            if (_componentJobHistoryList != null)
            {
                _componentJobHistoryList.Cleanup();
                _componentJobHistoryList = null;
            }

            if (_supportingWorkOrders != null)
            {
                _supportingWorkOrders.Cleanup();
                _supportingWorkOrders = null;
            }

            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }

            if (_selectedComponentJobHistory != null)
            {
                _selectedComponentJobHistory.Cleanup();
                _selectedComponentJobHistory = null;
            }

            if (_selectedSupportingWO != null)
            {
                _selectedSupportingWO.Cleanup();
                _selectedSupportingWO = null;
            }

            if (_selectedReason != null)
            {
                _selectedReason = null;
            }

            if (_selectedApproverReason != null)
            {
                _selectedApproverReason = null;
            }

            if (_reasonsList != null)
            {
                // Clear empties the list object itself, so anything still holding the list from
                // ReasonsList sees it emptied.
                _reasonsList.Clear();
                _reasonsList = null;
            }

            if (LinkedDrydockDetail != null)
            {
                LinkedDrydockDetail = null;
            }

            if (_drydockDetail != null)
            {
                _drydockDetail = null;
            }

            _addWorkOrderCommand = null;
            _editWorkOrderCommand = null;
            _removeWorkOrderCommand = null;
            _selectedReason = null;
            _removeCommand = null;
            _seletcedHistoryDetailsCommand = null;
            _viewJobHistoryCommand = null;
            _navigateDryDockCommand = null;
            _addSurveysAndServicesCommand = null;
            // Base cleanup runs last, after this class has released what it owns.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Written by CalculateMaximumIntervalDays each time the caps are recomputed.
        /// </summary>
        public string ExtendedDaysNote
        {
            get { return _extendedDaysNote; }
            set
            {
                _extendedDaysNote = value;
                RaisePropertyChanged(() => ExtendedDaysNote);
            }
        }

        /// <summary>
        /// Set from outside; used only for the supporting work order dialog.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        /// <summary>
        /// Replaced as a whole by AddComponentJobHistoryList, so bindings follow the property, not
        /// a single collection instance.
        /// </summary>
        public SpecialisedObservableCollection<RescheduleLinkedWorkOrderViewModel> ComponentJobHistoryList
        {
            get { return _componentJobHistoryList; }
            set
            {
                _componentJobHistoryList = value;
                RaisePropertyChanged(() => ComponentJobHistoryList);
            }
        }

        /// <summary>
        /// Replaced as a whole by the parameterless AddSupportingWorkOrders; the messenger handler
        /// adds to the current instance.
        /// </summary>
        public SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel> SupportingWorkOrders
        {
            get { return _supportingWorkOrders; }
            set
            {
                _supportingWorkOrders = value;
                RaisePropertyChanged(() => SupportingWorkOrders);
            }
        }

        public SpecialisedObservableCollection<RescheduleHistoryDetails> RescheduleHistoryList
        {
            get { return _rescheduleHistoryList; }
            set
            {
                _rescheduleHistoryList = value;
                RaisePropertyChanged(() => RescheduleHistoryList);
            }
        }

        public KPI StatusColour
        {
            get { return _statusColour; }
            set
            {
                _statusColour = value;
                RaisePropertyChanged(() => StatusColour);
            }
        }

        /// <summary>
        /// Has no side effects, unlike ApproverReasonId, whose setter drives the reason-change
        /// logic.
        /// </summary>
        public WorkOrderReasonDetail SelectedReason
        {
            get { return _selectedReason; }
            set
            {
                _selectedReason = value;
                RaisePropertyChanged(() => SelectedReason);
            }
        }

        public string ReasonDescription
        {
            get { return _reasonDescription; }
            set
            {
                _reasonDescription = value;
                RaisePropertyChanged(() => ReasonDescription);
            }
        }

        public RescheduleLinkedWorkOrderViewModel SelectedComponentJobHistory
        {
            get { return _selectedComponentJobHistory; }
            set
            {
                _selectedComponentJobHistory = value;
                RaisePropertyChanged(() => SelectedComponentJobHistory);
            }
        }

        /// <summary>
        /// UpdateCount writes the field and raises the notice itself, so this setter is not needed
        /// for normal updates.
        /// </summary>
        public int JobHistoryCount
        {
            get { return _jobHistoryCount; }
            set
            {
                _jobHistoryCount = value;
                RaisePropertyChanged(() => JobHistoryCount);
            }
        }

        public UnplannedWorkOrderDetailViewModel SelectedSupportingWO
        {
            get { return _selectedSupportingWO; }
            set
            {
                _selectedSupportingWO = value;
                RaisePropertyChanged(() => SelectedSupportingWO);
            }
        }

        public int SupportingWorkOrderCount
        {
            get { return _supportingWorkOrderCount; }
            set
            {
                _supportingWorkOrderCount = value;
                RaisePropertyChanged(() => SupportingWorkOrderCount);
            }
        }

        /// <summary>
        /// Kept in line with PjiId by OnInitialised and OnPjiIdChanged.
        /// </summary>
        public bool IsCounterBased
        {
            get { return _isCounterBased; }
            set
            {
                _isCounterBased = value;
                RaisePropertyChanged(() => IsCounterBased);
            }
        }

        /// <summary>
        /// Set once in OnInitialised. A later status change does not switch the mode.
        /// </summary>
        public bool IsRescheduleRequest
        {
            get { return _isRescheduleRequest; }
            set
            {
                _isRescheduleRequest = value;
                RaisePropertyChanged(() => IsRescheduleRequest);
            }
        }

        public bool IsApprove
        {
            get { return _isApprove; }
            set
            {
                _isApprove = value;
                RaisePropertyChanged(() => IsApprove);
            }
        }

        public bool IsReject
        {
            get { return _isReject; }
            set
            {
                _isReject = value;
                RaisePropertyChanged(() => IsReject);
            }
        }

        public bool IsRevise
        {
            get { return _isRevise; }
            set
            {
                _isRevise = value;
                RaisePropertyChanged(() => IsRevise);
            }
        }

        public string ParentComponentId
        {
            get { return _parentComponentId; }
            set
            {
                _parentComponentId = value;
                RaisePropertyChanged(() => ParentComponentId);
            }
        }

        public string ParentSystemAreaId
        {
            get { return _parentSystemAreaId; }
            set
            {
                _parentSystemAreaId = value;
                RaisePropertyChanged(() => ParentSystemAreaId);
            }
        }

        /// <summary>
        /// Read only when AddValidation runs. Switching it later neither adds nor removes rules.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }

        public bool ShowRevisedExtendedField
        {
            get { return _showRevisedExtendedField; }
            set
            {
                _showRevisedExtendedField = value;
                RaisePropertyChanged(() => ShowRevisedExtendedField);
            }
        }

        /// <summary>
        /// Setting this only raises a notice; ExtendedBy follows it only through
        /// OnExtendedDaysChanged.
        /// </summary>
        public int? ExtendedDays
        {
            get { return _extendedDays; }
            set
            {
                _extendedDays = value;
                RaisePropertyChanged(() => ExtendedDays);
            }
        }

        public int? ApprovedExtendedDays
        {
            get { return _approvedExtendedDays; }
            set
            {
                _approvedExtendedDays = value;
                RaisePropertyChanged(() => ApprovedExtendedDays);
            }
        }

        /// <summary>
        /// Read when an extension changes. Flipping it alone does not recompute either interval.
        /// </summary>
        public bool ExtendCounterInterval
        {
            get { return _extendCounterInterval; }
            set
            {
                _extendCounterInterval = value;
                RaisePropertyChanged(() => ExtendCounterInterval);
            }
        }

        public bool OverwriteRescheduleRules
        {
            get { return _overwriteRescheduleRules; }
            set
            {
                _overwriteRescheduleRules = value;
                RaisePropertyChanged(() => OverwriteRescheduleRules);
            }
        }

        /// <summary>
        /// Switches both extension validators and both due-date rules between the two modes, and
        /// selects which note CalculateMaximumIntervalDays writes.
        /// </summary>
        public bool SetNewDueDateDirectly
        {
            get { return _setNewDueDateDirectly; }
            set
            {
                _setNewDueDateDirectly = value;
                RaisePropertyChanged(() => SetNewDueDateDirectly);
            }
        }

        /// <summary>
        /// Both due-date rules compare against this end date by calendar day only.
        /// </summary>
        public DateTime? DrydockEndDate
        {
            get { return _drydockEndDate; }
            set
            {
                _drydockEndDate = value;
                RaisePropertyChanged(() => DrydockEndDate);
            }
        }

        public WorkOrderReasonDetail SelectedApproverReason
        {
            get { return _selectedApproverReason; }
            set
            {
                _selectedApproverReason = value;
                RaisePropertyChanged(() => SelectedApproverReason);
            }
        }

        /// <summary>
        /// Set returns true only for a new value, so choosing the same reason again does not re-run
        /// the reason logic.
        /// </summary>
        public string ApproverReasonId
        {
            get { return _approverReasonId; }
            set
            {
                if (Set(() => ApproverReasonId, ref _approverReasonId, value))
                {
                    OnSelectedApproverReasonIdChanged();
                }
            }
        }

        public List<WorkOrderReasonDetail> ReasonsList
        {
            get { return _reasonsList; }
            set
            {
                _reasonsList = value;
                RaisePropertyChanged(() => ReasonsList);
            }
        }

        public string SelectedVdiId
        {
            get { return _selectedVdiId; }
            set
            {
                _selectedVdiId = value;
                RaisePropertyChanged(() => SelectedVdiId);
            }
        }

        public DrydockDetailResponse DrydockDetail
        {
            get { return _drydockDetail; }
            set
            {
                _drydockDetail = value;
                RaisePropertyChanged(() => DrydockDetail);
            }
        }

        public bool ShowSurveyAndServiceDetail
        {
            get { return _showSurveyAndServiceDetail; }
            set
            {
                _showSurveyAndServiceDetail = value;
                RaisePropertyChanged(() => ShowSurveyAndServiceDetail);
            }
        }

        public bool SurveyAndServiceDetailAvailable
        {
            get { return _surveyAndServiceDetailAvailable; }
            set
            {
                _surveyAndServiceDetailAvailable = value;
                RaisePropertyChanged(() => SurveyAndServiceDetailAvailable);
            }
        }

        /// <summary>
        /// Writing it does not recompute IsRescheduleRequest, the check boxes or the colour; those
        /// come from OnInitialised.
        /// </summary>
        public string RescheduleStatusId
        {
            get { return Entity != null ? Entity.RescheduleStatusId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleStatusId, value))
                    {
                        Entity.RescheduleStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RescheduleStatusId);
                }
            }
        }

        /// <summary>
        /// A real change recomputes IsCounterBased. ExecuteSave may null the entity field for month
        /// and week jobs without going through this setter.
        /// </summary>
        public string PjiId
        {
            get { return Entity != null ? Entity.PjiId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PjiId, value))
                    {
                        Entity.PjiId = value;
                        AddConditionalIsDirty();
                        OnPjiIdChanged();
                    }
                    RaisePropertyChanged(() => this.PjiId);
                }
            }
        }

        /// <summary>
        /// Cleared by ExecuteSave when revising, so only the revise comment is saved.
        /// </summary>
        public string ApproverComment
        {
            get { return Entity != null ? Entity.ApproverComment : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverComment, value))
                    {
                        Entity.ApproverComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApproverComment);
                }
            }
        }

        public string RequesterComment
        {
            get { return Entity != null ? Entity.RequesterComment : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequesterComment, value))
                    {
                        Entity.RequesterComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequesterComment);
                }
            }
        }

        /// <summary>
        /// ExecuteSave writes the entity field directly after saving, so no change notice is raised
        /// for that update.
        /// </summary>
        public string PorId
        {
            get { return Entity != null ? Entity.PorId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PorId);
                }
            }
        }

        /// <summary>
        /// Cleared by ExecuteSave on approve and reject.
        /// </summary>
        public string RevisitComment
        {
            get { return Entity != null ? Entity.RevisitComment : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RevisitComment, value))
                    {
                        Entity.RevisitComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RevisitComment);
                }
            }
        }

        /// <summary>
        /// Like PorId, refreshed through the entity field after a save without a notice;
        /// GetSuccessSaveMessage reads it right after.
        /// </summary>
        public string PorRequestId
        {
            get { return Entity != null ? Entity.PorRequestId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PorRequestId, value))
                    {
                        Entity.PorRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PorRequestId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// A real change runs OnPwrIdChanged. It does not start OnRescheduleReasonChangedAsync, so
        /// the caps are not recomputed from here.
        /// </summary>
        public string PwrId
        {
            get { return Entity != null ? Entity.PwrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwrId, value))
                    {
                        Entity.PwrId = value;
                        AddConditionalIsDirty();
                        OnPwrIdChanged();
                    }
                    RaisePropertyChanged(() => this.PwrId);
                }
            }
        }
        private bool _canViewJobHistory;
        private bool _canEditSupportingWorkOrder;
        private LinkedDryDockReponse _linkedDrydockDetail;

        /// <summary>
        /// OnInitialised raises a notice for this value explicitly, since no setter has run for it.
        /// </summary>
        public bool IsReopenCommentVisible
        {
            get { return Entity != null ? Entity.IsReopenCommentVisible : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsReopenCommentVisible, value))
                    {
                        Entity.IsReopenCommentVisible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsReopenCommentVisible);
                }
            }
        }

        /// <summary>
        /// Gets or sets the share of the interval (in percent) a counter-based job may be extended by.
        /// </summary>
        public int? MaxCounterExtentionPercentage
        {
            get { return _maxCounterExtensionPercentage; }
            // Setting it does not recompute the caps. CalculateMaximumCounterExtension and
            // CalculateMaximumIntervalDays must run again, as OnRescheduleReasonChangedAsync does
            // at its end.
            set
            {
                _maxCounterExtensionPercentage = value;
                RaisePropertyChanged(() => MaxCounterExtentionPercentage);
            }
        }

        /// <summary>
        /// Gets or sets the most months a counter-based job may be extended by.
        /// </summary>
        public int? MaximumExtensionMonths
        {
            get { return _maximumExtentionMonths; }
            // Shown in the counter note; no cap calculation here reads it.
            set
            {
                _maximumExtentionMonths = value;
                RaisePropertyChanged(() => MaximumExtensionMonths);
            }
        }

        public bool CanViewJobHistory
        {
            get { return _canViewJobHistory; }
            set
            {
                _canViewJobHistory = value;
                RaisePropertyChanged(() => CanViewJobHistory);
            }
        }

        public bool CanEditSupportingWorkOrder
        {
            get { return _canEditSupportingWorkOrder; }
            set
            {
                _canEditSupportingWorkOrder = value;
                RaisePropertyChanged(() => CanEditSupportingWorkOrder);
            }
        }

        /// <summary>
        /// Sent to the supporting work order dialog only when ParentComponentId is null.
        /// </summary>
        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        /// <summary>
        /// Sent as CategoryId only when ParentSystemAreaId is null.
        /// </summary>
        public string SystemAreaId
        {
            get { return Entity != null ? Entity.SystemAreaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }

        /// <summary>
        /// When set to anything other than Reschedule, the approver row is left out of the loaded
        /// history.
        /// </summary>
        public string RescheduleRequestTypeId
        {
            get { return Entity != null ? Entity.RescheduleRequestTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleRequestTypeId, value))
                    {
                        Entity.RescheduleRequestTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RescheduleRequestTypeId);
                }
            }
        }

        public string RiskAssessmentMappedComment
        {
            get { return Entity != null ? Entity.RiskAssessmentMappedComment : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskAssessmentMappedComment, value))
                    {
                        Entity.RiskAssessmentMappedComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RiskAssessmentMappedComment);
                }
            }
        }

        /// <summary>
        /// When this is false, the checklist rule requires RiskAssessmentMappedComment.
        /// </summary>
        public bool IsRiskAssessmentMapped
        {
            get { return Entity != null ? Entity.IsRiskAssessmentMapped : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRiskAssessmentMapped, value))
                    {
                        Entity.IsRiskAssessmentMapped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsRiskAssessmentMapped);
                }
            }
        }

        public string JobHistoryLinkedComment
        {
            get { return Entity != null ? Entity.JobHistoryLinkedComment : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobHistoryLinkedComment, value))
                    {
                        Entity.JobHistoryLinkedComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobHistoryLinkedComment);
                }
            }
        }

        /// <summary>
        /// When this is false, the checklist rule requires JobHistoryLinkedComment.
        /// </summary>
        public bool IsJobHistoryLinked
        {
            get { return Entity != null ? Entity.IsJobHistoryLinked : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsJobHistoryLinked, value))
                    {
                        Entity.IsJobHistoryLinked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsJobHistoryLinked);
                }
            }
        }

        public string SupportingWOCreatedComment
        {
            get { return Entity != null ? Entity.SupportingWOCreatedComment : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupportingWOCreatedComment, value))
                    {
                        Entity.SupportingWOCreatedComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupportingWOCreatedComment);
                }
            }
        }

        /// <summary>
        /// When this is false, the checklist rule requires SupportingWOCreatedComment.
        /// </summary>
        public bool IsSupportingWOCreated
        {
            get { return Entity != null ? Entity.IsSupportingWOCreated : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSupportingWOCreated, value))
                    {
                        Entity.IsSupportingWOCreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsSupportingWOCreated);
                }
            }
        }

        /// <summary>
        /// Filled with the first linked survey found; Cleanup releases it.
        /// </summary>
        public LinkedDryDockReponse LinkedDrydockDetail
        {
            get { return _linkedDrydockDetail; }
            set
            {
                _linkedDrydockDetail = value;
                RaisePropertyChanged(() => LinkedDrydockDetail);
            }
        }

        public string ApprovedBy
        {
            get { return Entity != null ? Entity.ApprovedBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovedBy, value))
                    {
                        Entity.ApprovedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApprovedBy);
                }
            }
        }

        private string _approverRoleDescription;

        /// <summary>
        /// Set raises the notice only when the value actually changes.
        /// </summary>
        public string ApproverRoleDescription
        {
            get { return _approverRoleDescription; }
            set { Set(() => ApproverRoleDescription, ref _approverRoleDescription, value); }
        }

        /// <summary>
        /// Released through its own Cleanup in this class's Cleanup.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Attachments.DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        private bool _getCriticalRAValue;

        public bool GetCriticalRA
        {
            get { return _getCriticalRAValue; }
            set { Set(() => GetCriticalRA, ref _getCriticalRAValue, value); }
        }

        private int _intervalValue;

        public int Interval
        {
            get { return _intervalValue; }
            set { Set(() => Interval, ref _intervalValue, value); }
        }

        private bool _isCritical;

        public bool IsCritical
        {
            get { return _isCritical; }
            set { Set(() => IsCritical, ref _isCritical, value); }
        }

        private int _maxCounterExtentionPercentage;

        private int _maximumExtensionMonths;

        public string PstId
        {
            get { return Entity != null ? Entity.PstId : default(string); }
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

        public string PwoId
        {
            get { return Entity != null ? Entity.PwoId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwoId);
                }
            }
        }

        /// <summary>
        /// The history list takes its requester from freshly loaded detail, not from this value.
        /// </summary>
        public string RequestedBy
        {
            get { return Entity != null ? Entity.RequestedBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedBy, value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequestedBy);
                }
            }
        }

        private string _requesterRoleDescription;

        public string RequesterRoleDescription
        {
            get { return _requesterRoleDescription; }
            set { Set(() => RequesterRoleDescription, ref _requesterRoleDescription, value); }
        }

        public string RescheduleStatusShortCode
        {
            get { return Entity != null ? Entity.RescheduleStatusShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleStatusShortCode, value))
                    {
                        Entity.RescheduleStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RescheduleStatusShortCode);
                }
            }
        }

        private EvraTo.Framework.Common.Model.KPI _riskColorValue;

        public EvraTo.Framework.Common.Model.KPI RiskColor
        {
            get { return _riskColorValue; }
            set { Set(() => RiskColor, ref _riskColorValue, value); }
        }

        private string _riskDesription;

        public string RiskDesription
        {
            get { return _riskDesription; }
            set { Set(() => RiskDesription, ref _riskDesription, value); }
        }

        public string WorkOrderReasonDescription
        {
            get { return Entity != null ? Entity.WorkOrderReasonDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderReasonDescription, value))
                    {
                        Entity.WorkOrderReasonDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkOrderReasonDescription);
                }
            }
        }
    }
}
