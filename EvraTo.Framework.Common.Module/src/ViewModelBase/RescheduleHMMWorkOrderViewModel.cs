/*
 * Wraps a work-order reschedule request as a bindable view model that works in one of two modes,
 * chosen by whether HdrId is blank. With a blank HdrId it is a new request: it validates the
 * requested date, reason and requester comment, and saves through RescheduleHMMWorkOrder. With an
 * existing HdrId it is an approval: it validates NewDueDate and the approver comment, and saves
 * through UpdateRescheduleHMMWorkOrder. Both constructors set the status colour and register
 * validation rules once. Due dates are capped relative to PreviousDueDate, using the
 * view-model-only Interval and IntervalType values, and a command loads the request and approval
 * history into RescheduleHistoryList.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RescheduleHMMWorkOrderViewModel : BaseEntityWrapper<RescheduleHMMWorkOrder>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public RescheduleHMMWorkOrderViewModel(RescheduleHMMWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // The validation mode is fixed here from HdrId as it is at construction. Later changes
            // to HdrId alter the save path and messages, but not which rules were registered.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public RescheduleHMMWorkOrderViewModel(RescheduleHMMWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region Fields

        private SpecialisedObservableCollection<RescheduleHistoryDetails> _rescheduleHistoryList;
        /// <summary>
        /// IntervalType and Interval live only in the view model: they are never written to the
        /// entity and never mark it dirty. ValidateDueDate reads them each time it runs, and
        /// Interval is 0 until someone sets it.
        /// </summary>
        private string _intervalType;
        private int _interval;
        private KPI _statusColour;
        private RelayCommand _seletcedHistoryDetailsCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property below follows this pattern. With no Entity the set is
        /// ignored. Otherwise the field is written and marked dirty only if the value differs, and
        /// the notification is always raised.
        /// </summary>
        public string HdrId
        {
            get => Entity?.HdrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HdrId, value))
                    {
                        Entity.HdrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HdrId);
                }
            }
        }
        public string HdwId
        {
            get => Entity?.HdwId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HdwId);
                }
            }
        }
        public string PwrId
        {
            get => Entity?.PwrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwrId, value))
                    {
                        Entity.PwrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PwrId);
                }
            }
        }
        public string RescheduleWorkOrderStatus
        {
            get => Entity?.RescheduleWorkOrderStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduleWorkOrderStatus, value))
                    {
                        Entity.RescheduleWorkOrderStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RescheduleWorkOrderStatus);
                }
            }
        }
        public string RequesterComment
        {
            get => Entity?.RequesterComment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequesterComment, value))
                    {
                        Entity.RequesterComment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequesterComment);
                }
            }
        }
        public string ApproverComment
        {
            get => Entity?.ApproverComment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverComment, value))
                    {
                        Entity.ApproverComment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApproverComment);
                }
            }
        }
        public string WorkOrderReasonDescription
        {
            get => Entity?.WorkOrderReasonDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderReasonDescription, value))
                    {
                        Entity.WorkOrderReasonDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderReasonDescription);
                }
            }
        }
        public DateTime? NewDueDate
        {
            get => Entity?.NewDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewDueDate, value))
                    {
                        Entity.NewDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NewDueDate);
                }
            }
        }
        public DateTime PreviousDueDate
        {
            // Returns DateTime's default when there is no Entity. ValidateDueDate adds months and
            // days to this value to compute its limits.
            get => Entity?.PreviousDueDate ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousDueDate, value))
                    {
                        Entity.PreviousDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousDueDate);
                }
            }
        }
        public DateTime? RequestedDueDate
        {
            get => Entity?.RequestedDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }
        public string RequestedBy
        {
            get => Entity?.RequestedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedBy, value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedBy);
                }
            }
        }
        public DateTime RequestedOn
        {
            get => Entity?.RequestedOn ?? default;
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
        public string ApprovedBy
        {
            get => Entity?.ApprovedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedBy, value))
                    {
                        Entity.ApprovedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApprovedBy);
                }
            }
        }
        public DateTime? ApprovedOn
        {
            get => Entity?.ApprovedOn;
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
        public string RequesterRoleDescription
        {
            get => Entity?.RequesterRoleDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequesterRoleDescription, value))
                    {
                        Entity.RequesterRoleDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequesterRoleDescription);
                }
            }
        }
        public string ApproverRoleDescription
        {
            get => Entity?.ApproverRoleDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRoleDescription, value))
                    {
                        Entity.ApproverRoleDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApproverRoleDescription);
                }
            }
        }
        public string StatusShortCode
        {
            get => Entity?.StatusShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public WorkOrderRescheduleStatus RescheduleStatus
        {
            // Falls back to the enum's default member when there is no Entity. The validation
            // rules and success messages compare this against Approved and Rejected.
            get => Entity?.RescheduleStatus ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduleStatus, value))
                    {
                        Entity.RescheduleStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RescheduleStatus);
                }
            }
        }
        public bool IsActive
        {
            get => Entity?.IsActive ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        public string ScheduleJobIntervalTypeId
        {
            get => Entity?.ScheduleJobIntervalTypeId;
            // ValidateDueDate compares this against the Preventive key; any other value turns off
            // the due-date limits.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScheduleJobIntervalTypeId, value))
                    {
                        Entity.ScheduleJobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ScheduleJobIntervalTypeId);
                }
            }
        }

        private void OnInitialised()
        {
            #region Set status colour

            // The status text is matched by exact string equality against each enum description. A
            // blank status, or one matching none of the three, leaves StatusColour at its default.
            if (!string.IsNullOrWhiteSpace(RescheduleWorkOrderStatus))
            {
                if (RescheduleWorkOrderStatus == EnumsHelper.GetDescription(WorkOrderRescheduleStatus.Approved))
                {
                    StatusColour = KPI.Green;
                }
                else if (RescheduleWorkOrderStatus == EnumsHelper.GetDescription(WorkOrderRescheduleStatus.Pending))
                {
                    StatusColour = KPI.Amber;
                }
                else if (RescheduleWorkOrderStatus == EnumsHelper.GetDescription(WorkOrderRescheduleStatus.Rejected))
                {
                    StatusColour = KPI.Red;
                }
            }

            #endregion

            // Runs after the status colour is set; it depends only on HdrId, not on the colour.
            CreateValidations();
        }
        public RelayCommand SeletcedHistoryDetailsCommand
        {
            get
            {
                // Created lazily on first access and reused after that. No can-execute predicate
                // is given, so the command is always enabled.
                return _seletcedHistoryDetailsCommand ?? (_seletcedHistoryDetailsCommand = new RelayCommand(GetSelectedHistoryDetails));
            }
        }
        /// <summary>
        /// Loads the request and approval history of this reschedule.
        /// </summary>
        private void GetSelectedHistoryDetails()
        {
            LoadSelectedHistoryDetails();
        }

        /// <summary>
        /// Runs as async void from the command, so the caller does not wait for it. The history is
        /// fetched by this record's HdrId using the base class's current cancellation token.
        /// </summary>
        private async void LoadSelectedHistoryDetails()
        {
            RescheduleHMMWorkOrder rescheduleHistory = null;
            // The busy count is raised before the call and lowered in finally, so the indicator
            // clears even if the request fails or is cancelled.
            AddIsBusy();
            try
            {
                // A cancelled request is swallowed and leaves rescheduleHistory null, so the
                // existing list is kept unchanged.
                rescheduleHistory = await VMService.DataService.VesselHDMService.GetHMMWORescheduleDetail(Entity.HdrId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (rescheduleHistory != null)
            {
                // A fresh collection replaces the old one, so repeated loads do not append
                // duplicates, and the setter notifies the view of the swap.
                RescheduleHistoryList = new SpecialisedObservableCollection<RescheduleHistoryDetails>();

                // The requester entry always comes first. Each entry is added only when its
                // person's name is non-blank, so the list holds zero, one or two items.
                if (!string.IsNullOrWhiteSpace(rescheduleHistory.RequestedBy))
                {
                    RescheduleHistoryList.Add(new RescheduleHistoryDetails(NavigationContext)
                    {
                        ApproveOrRequestedBy = rescheduleHistory.RequestedBy,
                        ApproveOrRequestedDate = rescheduleHistory.RequestedOn,
                        NoteText = rescheduleHistory.RequesterComment,
                        IsRequester = true
                    });
                }
                // The approver entry carries IsRequester false and the nullable ApprovedOn, so the
                // view can tell the two rows apart.
                if (!string.IsNullOrWhiteSpace(rescheduleHistory.ApprovedBy))
                {
                    RescheduleHistoryList.Add(new RescheduleHistoryDetails(NavigationContext)
                    {
                        ApproveOrRequestedBy = rescheduleHistory.ApprovedBy,
                        ApproveOrRequestedDate = rescheduleHistory.ApprovedOn,
                        NoteText = rescheduleHistory.ApproverComment,
                        IsRequester = false
                    });
                }
            }
        }

        #endregion

        #region Methods

        protected override async Task<UpdateResponse<RescheduleHMMWorkOrder>> ExecuteSave(RescheduleHMMWorkOrder entity, System.Threading.CancellationToken token)
        {
            // A non-blank HdrId means the request already exists and is updated. Otherwise a new
            // reschedule request is created. Both calls pass false for the same flag.
            if (!string.IsNullOrWhiteSpace(HdrId))
            {
                return await VMService.DataService.VesselHDMService.UpdateRescheduleHMMWorkOrder(entity, false, token);
            }
            return await VMService.DataService.VesselHDMService.RescheduleHMMWorkOrder(entity, false, token);
        }

        protected override string GetSuccessSaveMessage(RescheduleHMMWorkOrder entity)
        {
            // For an existing request, the message follows the decision: Approved and Rejected get
            // their own text, and any other status returns an empty string. A new request always
            // gets the saved message.
            if (!string.IsNullOrWhiteSpace(HdrId))
            {
                if (entity.RescheduleStatus == WorkOrderRescheduleStatus.Approved)
                {
                    return "Reschedule request approved successfully.";
                }
                else if (entity.RescheduleStatus == WorkOrderRescheduleStatus.Rejected)
                {
                    return "Reschedule request rejected successfully.";
                }
                else
                {
                    return string.Empty;
                }
            }

            return "Reschedule request saved successfully.";
        }

        protected override string GetSuccessCreateMessage(RescheduleHMMWorkOrder entity)
        {
            // Uses exactly the same rules as GetSuccessSaveMessage, so create and save report
            // identically.
            if (!string.IsNullOrWhiteSpace(HdrId))
            {
                if (entity.RescheduleStatus == WorkOrderRescheduleStatus.Approved)
                {
                    return "Reschedule request approved successfully.";
                }
                else if (entity.RescheduleStatus == WorkOrderRescheduleStatus.Rejected)
                {
                    return "Reschedule request rejected successfully.";
                }
                else
                {
                    return string.Empty;
                }
            }

            return "Reschedule request saved successfully.";
        }

        private void CreateValidations()
        {
            // New-request rules: RequestedDueDate is required and then checked by ValidateDueDate,
            // a reason (PwrId) must be chosen, and a requester comment must be given.
            if (string.IsNullOrWhiteSpace(HdrId))
            {
                AddPropertyValidation(() => RequestedDueDate,
                               () => !RequestedDueDate.HasValue ? "Requested due date cannot be blank." : ValidateDueDate(RequestedDueDate.Value));

                AddPropertyValidation(() => PwrId,
                                () => string.IsNullOrWhiteSpace(PwrId) ? "Reason cannot be blank." : string.Empty);

                // The length is checked after trimming. For example, "  ab " trims to "ab", length
                // 2, and fails; "abcd" passes.
                AddPropertyValidation(() => RequesterComment,
                                () =>
                                string.IsNullOrWhiteSpace(RequesterComment) ? "Please enter comments."
                               : RequesterComment.Trim().Length < 4 ? string.Format("{0} should be of atleast 4 characters.", "Comments")
                               : string.Empty);
            }
            else
            {
                // NewDueDate is required only when approving. Whenever it has a value, it is still
                // checked against the reschedule limits, whatever the status.
                AddPropertyValidation(() => NewDueDate,
                               () => RescheduleStatus == WorkOrderRescheduleStatus.Approved && !NewDueDate.HasValue ? "New due date cannot be blank."
                               : NewDueDate.HasValue ? ValidateDueDate(NewDueDate.Value) : string.Empty);

                AddPropertyValidation(() => ApproverComment,
                               ValidateApproverComment);
            }
        }

        /// <summary>
        /// A comment is required only when rejecting; any comment that is entered, approved or not,
        /// must be at least 4 characters after trimming. An empty or whitespace-only comment on
        /// approval counts as no comment and passes.
        /// </summary>
        private string ValidateApproverComment()
        {
            if (RescheduleStatus == WorkOrderRescheduleStatus.Rejected && string.IsNullOrWhiteSpace(ApproverComment))
            {
                return "Please enter comments.";
            }
            else if (!string.IsNullOrWhiteSpace(ApproverComment) && ApproverComment.Trim().Length < 4)
            {
                return string.Format("{0} should be of atleast 4 characters.", "Comments");
            }

            return string.Empty;
        }

        private string ValidateDueDate(DateTime dueDate)
        {
            // Limits apply only to preventive jobs. Any other interval type returns an empty
            // string, meaning no error.
            if (ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Preventive))
            {
                // This is the global maximum, in months, that a monthly preventive job can be
                // pushed past its previous due date.
                int maxPrevIntervalMonths = VMService.ModuleService.GlobalSettings.PMWORescheduleMaxIntervalValueMonths;
                if (IntervalType == EnumsHelper.GetKeyValue(JobIntervalType.Month))
                {
                    // The monthly limit is PreviousDueDate plus the smaller of Interval and the
                    // global maximum. For example, with a maximum of 6, an Interval of 12 and a
                    // previous date of 15 Jan, the limit is 15 Jul, and 16 Jul fails.
                    if (Interval >= maxPrevIntervalMonths)
                    {
                        if (dueDate > PreviousDueDate.AddMonths(maxPrevIntervalMonths))
                        {
                            return $"Reschedule can be done till {PreviousDueDate.AddMonths(maxPrevIntervalMonths):dd MMM yyyy}";
                        }
                    }
                    else
                    {
                        // Here Interval is below the maximum, so the job's own interval caps the
                        // move. For example, Interval 3 from 15 Jan allows up to 15 Apr. An unset
                        // Interval of 0 allows no later date at all.
                        if (dueDate > PreviousDueDate.AddMonths(Interval))
                        {
                            return $"Reschedule can be done till {PreviousDueDate.AddMonths(Interval):dd MMM yyyy}";
                        }
                    }
                }
                else if (IntervalType == EnumsHelper.GetKeyValue(JobIntervalType.Week))
                {
                    // Weekly intervals under 4 weeks have no limit. From 4 weeks up, the date must
                    // stay within both Interval weeks and three months of PreviousDueDate.
                    if (Interval >= 4)
                    {
                        // The week limit is checked first. For example, Interval 20 from 1 Jan
                        // gives 21 May, so 15 May passes this check but then fails the three-month
                        // cap of 1 Apr.
                        DateTime weekDueDate = PreviousDueDate.AddDays(Interval * 7);
                        if (dueDate > weekDueDate)
                        {
                            return $"Reschedule can be done till {weekDueDate:dd MMM yyyy}";
                        }
                        else if (dueDate > PreviousDueDate.AddMonths(3))
                        {
                            // This is reached only when the week limit lies beyond three months,
                            // so the three-month cap is the one that binds.
                            return $"Reschedule can be done till {PreviousDueDate.AddMonths(3):dd MMM yyyy}";
                        }
                    }
                }
            }

            // An empty string is the no-error result the validation rules treat as valid.
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// The setter replaces the collection and notifies the view without any equality check.
        /// </summary>
        public SpecialisedObservableCollection<RescheduleHistoryDetails> RescheduleHistoryList
        {
            get { return _rescheduleHistoryList; }
            set
            {
                _rescheduleHistoryList = value;
                RaisePropertyChanged(() => RescheduleHistoryList);
            }
        }

        public string IntervalType
        {
            get { return _intervalType; }
            set
            {
                _intervalType = value;
                RaisePropertyChanged(() => IntervalType);
            }
        }

        public int Interval
        {
            get { return _interval; }
            set
            {
                _interval = value;
                RaisePropertyChanged(() => Interval);
            }
        }

        /// <summary>
        /// Set from the status text in OnInitialised, using Green for Approved, Amber for Pending
        /// and Red for Rejected.
        /// </summary>
        public KPI StatusColour
        {
            get { return _statusColour; }
            set
            {
                _statusColour = value;
                RaisePropertyChanged(() => StatusColour);
            }
        }
    }
}
