/*
 * Wraps a defect work order reschedule entity for editing in one of two modes, chosen by whether
 * DorId is set: a requester mode that creates a new request and an approver mode that updates an
 * existing one. Entity-backed properties forward to the wrapped entity, mark it dirty only when
 * the value really changes, and raise change notification even when it does not. Validation rules
 * are built once during construction. The date rules compare against a drydock end date and a
 * maximum extension date, and GetDrydockDetailsAndRescheduleRules refreshes both from the drydock
 * and defect services. Saving, the success message, history loading and drydock navigation all go
 * through VMService.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.Drydock;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.Drydock;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RescheduleDefectWorkOrderViewModel : BaseEntityWrapper<RescheduleDefectWorkOrder>
    {
        /// <summary>
        /// Invoked only when NewDueDate actually changes, not on every set.
        /// </summary>
        public Action NewDueDateChange;

        /// <summary>
        /// Upper bound for the requested or new due date, set to PreviousDueDate plus
        /// _numberOfDays; null means no rule limit is checked.
        /// </summary>
        private DateTime? _maxExtensionDate;
        /// <summary>
        /// Taken from the first reschedule rule. It is not reset when the rules are empty, but
        /// _maxExtensionDate is cleared in that case, so a stale count has no effect.
        /// </summary>
        private int _numberOfDays;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Set by the due date validators the first time they run. OnResheculeReasonChangedAsync
        /// re-validates only once this is true, so errors do not appear before the user has been
        /// validated once.
        /// </summary>
        private bool _isValidationApplied;
        private SpecialisedObservableCollection<RescheduleHistoryDetails> _rescheduleHistoryList;
        private KPI _statusColour;
        private string _dueDateDescription;
        /// <summary>
        /// Controls both whether rules are fetched and whether the extension-date check runs in the
        /// validators.
        /// </summary>
        private bool _canCheckRescheduleRules;
        private RelayCommand _seletcedHistoryDetailsCommand;
        private RelayCommand _navigateDryDockCommand;
        private System.Collections.Generic.List<DefectRescheduleRulesResponse> _rescheduleRules;
        private DrydockDetailResponse _drydockDetail;

        public DateTime? NewDueDate
        {
            // Reads as null when there is no wrapped entity.
            get => Entity?.NewDueDate;
            set
            {
                // With no entity the value is dropped and no notification is raised; the same
                // holds for the other entity-backed setters above the constructors.
                if (Entity != null)
                {
                    if (!Equals(Entity.NewDueDate, value))
                    {
                        Entity.NewDueDate = value;
                        AddConditionalIsDirty();
                        // The callback runs after the entity holds the new value, so listeners
                        // read the updated date.
                        OnNewDueDateChanged();
                    }

                    // Raised even when the value is unchanged, so bindings refresh on every
                    // assignment.
                    RaisePropertyChanged(() => NewDueDate);
                }
            }
        }

        /// <summary>
        /// Base date for the extension limit. Changing it does not recompute _maxExtensionDate
        /// until the rules are reloaded.
        /// </summary>
        public DateTime PreviousDueDate
        {
            // A missing entity reads as DateTime.MinValue rather than null.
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

        /// <summary>
        /// Date checked by the requester-mode validator against the drydock end date and the
        /// extension limit.
        /// </summary>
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

        /// <summary>
        /// Non-nullable, so a missing entity reads as DateTime.MinValue.
        /// </summary>
        public DateTime RequestedOn
        {
            get => Entity?.RequestedOn ?? default;
            set {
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
        
        /// <summary>
        /// Shown as the approver's date in the history list when an approver name exists.
        /// </summary>
        public DateTime? ApprovedOn
        {
            get => Entity?.ApprovedOn;
            set {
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

        /// <summary>
        /// This constructor skips OnInitialised, so no validations are registered and no status
        /// colour is set.
        /// </summary>
        public RescheduleDefectWorkOrderViewModel()
        {
        }

        /// <summary>
        /// Treats the entity as existing rather than new.
        /// </summary>
        public RescheduleDefectWorkOrderViewModel(RescheduleDefectWorkOrder entity, INavigationContext context)
            : this(entity, context, false)
        {
        }

        public RescheduleDefectWorkOrderViewModel(RescheduleDefectWorkOrder entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            // Vessel id and name stay null here. The drydock and rule lookups then skip their
            // service calls, because both require a non-blank vessel id.
            OnInitialised();
        }

        /// <summary>
        /// A reschedule of a work order of the vessel <paramref name="vesselId"/>, whose rules and
        /// dry-dock details are looked up for that vessel.
        /// </summary>
        public RescheduleDefectWorkOrderViewModel(RescheduleDefectWorkOrder entity, INavigationContext context, string vesselId, string vesselName, bool isNew)
            : base(entity, context, isNew)
        {
            // Assigned to the fields directly, so no change notification fires during
            // construction.
            _vesselId = vesselId;
            _vesselName = vesselName;
            OnInitialised();
        }

        /// <summary>
        /// Status colour is only set when a status text exists; validations are built once here
        /// based on whether DorId is present.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(RescheduleWorkOrderStatus))
            {
                // Otherwise StatusColour keeps its default KPI value.
                StatusColour = GetStatusColor(RescheduleWorkOrderStatus);
            }
            // DorId is read once inside CreateValidations, so setting DorId later does not switch
            // between the requester and approver rule sets.
            CreateValidations();
        }

        private void OnNewDueDateChanged()
        {
            // The null-conditional call makes a missing subscriber harmless.
            NewDueDateChange?.Invoke();
        }
        
        /// <summary>
        /// Created on first access and cached. Cleanup clears the field, so the next access builds
        /// a new command.
        /// </summary>
        public RelayCommand SeletcedHistoryDetailsCommand => _seletcedHistoryDetailsCommand ?? (_seletcedHistoryDetailsCommand = new RelayCommand(GetSelectedHistoryDetails));

        /// <summary>
        /// Cached the same way as the history command.
        /// </summary>
        public RelayCommand NavigateDryDockCommand => _navigateDryDockCommand ?? (_navigateDryDockCommand = new RelayCommand(NavigateDryDock));


        /// <summary>
        /// A present DorId means an existing request is being approved or rejected, so it is
        /// updated; otherwise a new request is created.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<RescheduleDefectWorkOrder>> ExecuteSave(RescheduleDefectWorkOrder entity, System.Threading.CancellationToken token)
        {
            // The mode comes from this wrapper's DorId, not from the entity argument.
            if(!string.IsNullOrWhiteSpace(DorId))
            {
                return await VMService.DataService.VesselServiceCoreAPI.UpdateRescheduleDefectWO(entity,true, token);
            }
            else
            {
                return await VMService.DataService.VesselServiceCoreAPI.RescheduleDefectWorkOrder(entity, true, token);
            }
        }

        /// <summary>
        /// For an existing request that is neither approved nor rejected, the method falls through
        /// and returns null.
        /// </summary>
        protected override string GetSuccessSaveMessage(RescheduleDefectWorkOrder entity)
        {
            // A null entity takes the else branch even when DorId is set, so it gets the saved
            // message. With DorId set and a PENDING status, neither inner branch matches.
            if(!string.IsNullOrWhiteSpace(DorId) && entity != null)
            {
                if(entity.RescheduleStatus == DefectWorkOrderRescheduleStatus.APPROVED)
                {
                   return "Defect reschedule request approved successfully.";
                }
                else if(entity.RescheduleStatus == DefectWorkOrderRescheduleStatus.REJECTED)
                {
                    return "Defect reschedule request rejected successfully.";
                }
            }
            else
            {
                return "Defect reschedule request saved successfully.";
            }
            return null;
        }

        /// <summary>
        /// Matches on the enum descriptions; an unknown status text shows green, the same as
        /// approved.
        /// </summary>
        private KPI GetStatusColor(string rescheduleWorkOrderStatus)
        {
            // String.Equals here is ordinal and case-sensitive, so "approved" does not match a
            // description written as "Approved".
            if(rescheduleWorkOrderStatus.Equals(DefectWorkOrderRescheduleStatus.APPROVED.GetDescription()))
            {
                return KPI.Green;
            }
            else if(rescheduleWorkOrderStatus.Equals(DefectWorkOrderRescheduleStatus.PENDING.GetDescription()))
            {
                return KPI.Orange;
            }
            else if(rescheduleWorkOrderStatus.Equals(DefectWorkOrderRescheduleStatus.REJECTED.GetDescription()))
            {
                return KPI.Red;
            }
            return KPI.Green;
        }
        /// <summary>
        /// Requester mode, with no DorId, validates the requested date, reason and comment;
        /// approver mode validates the reason, new date and approver comment instead.
        /// </summary>
        private void CreateValidations()
        {
            // Requester mode applies to a request that has no DorId yet.
            if(string.IsNullOrWhiteSpace(DorId))
            {
                AddPropertyValidation(() => RequestedDueDate, () =>
                {
                    // Marks that validation has run once, so a later reason change re-validates
                    // with the fresh rules.
                    _isValidationApplied = true;

                    // A blank date stops here, before the drydock and rule checks.
                    if(RequestedDueDate == null)
                    {
                        return "Requested due date cannot be blank.";
                    }
                    else if (!string.IsNullOrWhiteSpace(PwrId) && PwrId == EnumsHelper.GetKeyValue(PPMWorkOrderReason.DRYDOCK) && DrydockDetail != null && DrydockDetail.EstimatedEndDate.HasValue && RequestedDueDate != null && RequestedDueDate > DrydockDetail.EstimatedEndDate)
                    {
                        // The message comes from the reschedule rule, so the drydock check and the
                        // rule check show the same text.
                        return DueDateDescription;
                    }
                    else if (_canCheckRescheduleRules && RequestedDueDate != null && _maxExtensionDate != null && RequestedDueDate > _maxExtensionDate)
                    {
                        return DueDateDescription;
                    }
                    return string.Empty;
                });

                // The same reason rule is registered in both modes.
                AddPropertyValidation(() => PwrId, () => string.IsNullOrWhiteSpace(PwrId) ? "Reason cannot be blank." : string.Empty);
                // The length check uses the trimmed text, so "  ab  " fails with 2 characters.
                AddPropertyValidation(() => RequesterComment, () => string.IsNullOrWhiteSpace(RequesterComment) ? "Comment cannot be blank." : RequesterComment.Trim().Length < 4 ? "Comment should be of atleast 4 characters." : string.Empty);
            }
            else
            {
                // Approver mode applies when a DorId identifies an existing request.
                AddPropertyValidation(() => PwrId, () => string.IsNullOrWhiteSpace(PwrId) ? "Reason cannot be blank." : string.Empty);
                // Mirrors the requester date rules, but is applied to NewDueDate.
                AddPropertyValidation(() => NewDueDate, () =>
                {
                    _isValidationApplied = true;

                    // A blank new date is an error only when approving; a rejection may leave it
                    // empty.
                    if(NewDueDate == null && RescheduleStatus == DefectWorkOrderRescheduleStatus.APPROVED)
                    {
                        return "New due date cannot be blank.";
                    }
                    else if (!string.IsNullOrWhiteSpace(PwrId) && PwrId == EnumsHelper.GetKeyValue(PPMWorkOrderReason.DRYDOCK) && DrydockDetail != null && DrydockDetail.EstimatedEndDate.HasValue && NewDueDate != null && NewDueDate > DrydockDetail.EstimatedEndDate)
                    {
                        return DueDateDescription;
                    }
                    else if (_canCheckRescheduleRules && NewDueDate != null && _maxExtensionDate != null && NewDueDate > _maxExtensionDate)
                    {
                        return DueDateDescription;
                    }
                    return string.Empty;
                });
                // Passed as a method group, so the rule reads RescheduleStatus and ApproverComment
                // each time it runs.
                AddPropertyValidation(() => ApproverComment, ValidateApproverComment);
            }
        }

        /// <summary>
        /// Examples: REJECTED with a blank comment fails; APPROVED with a blank comment passes; any
        /// status with "ok" fails the length check.
        /// </summary>
        private string ValidateApproverComment()
        {
            // A rejection needs a comment, and any comment that is given must be at least 4
            // characters once trimmed.
            if(RescheduleStatus == DefectWorkOrderRescheduleStatus.REJECTED && string.IsNullOrWhiteSpace(ApproverComment))
            {
                return "Please enter comments.";
            }
            else if(!string.IsNullOrWhiteSpace(ApproverComment) && ApproverComment.Trim().Length < 4)
            {
                return "Comments should be of atleast 4 characters.";
            }
            return string.Empty;
        }


        /// <summary>
        /// Loads the request and approval history of this reschedule.
        /// </summary>
        private void GetSelectedHistoryDetails()
        {
            // The task is kept in a local and not awaited, so the command returns at once while
            // the load continues.
            var task = LoadSelectedHistoryDetails();
        }

        private async Task LoadSelectedHistoryDetails()
        {
            RescheduleDefectWorkOrder result = null;

            // Paired with RemoveIsBusy in the finally block, so the busy state is released even
            // when the call throws.
            AddIsBusy();
            // A cancelled call leaves result null, so the existing history list is kept unchanged.
            try
            {
                // Reads DorId from the entity directly, so this needs a wrapped entity.
                result = await VMService.DataService.VesselServiceCoreAPI.GetDefectWORescheduleComment(Entity.DorId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A history entry is added only for the side that has a name: requester first, then
            // approver.
            if(result != null)
            {
                // Each successful load replaces the previous collection, so entries do not build
                // up across calls.
                RescheduleHistoryList = new SpecialisedObservableCollection<RescheduleHistoryDetails>();
                if (!string.IsNullOrWhiteSpace(result.RequestedBy))
                {
                    RescheduleHistoryList.Add(new RescheduleHistoryDetails(NavigationContext)
                    {
                        ApproveOrRequestedBy = result.RequestedBy,
                        ApproveOrRequestedDate = result.RequestedOn,
                        NoteText = result.RequesterComment,
                        IsRequester = true
                    });
                }
                if (!string.IsNullOrWhiteSpace(result.ApprovedBy))
                {
                    RescheduleHistoryList.Add(new RescheduleHistoryDetails(NavigationContext)
                    {
                        ApproveOrRequestedBy = result.ApprovedBy,
                        ApproveOrRequestedDate = result.ApprovedOn,
                        NoteText = result.ApproverComment,
                        IsRequester = false
                    });
                }
            }
        }

        /// <summary>
        /// The limit counts from the previous due date, not from today: 2024-03-01 plus 30 days
        /// gives 2024-03-31.
        /// </summary>
        private void SetMaximumDueDateValue()
        {
            // With no entity this is DateTime.MinValue, and the limit then counts from that.
            var currentDueDate = PreviousDueDate;
            // Only called when _numberOfDays is positive.
            _maxExtensionDate = currentDueDate.AddDays(_numberOfDays);
        }

        /// <summary>
        /// Rules and drydock data are reloaded first so re-validation sees the new limits.
        /// </summary>
        private async Task OnResheculeReasonChangedAsync()
        {
            // Awaited so that the validation below sees the refreshed drydock end date and
            // extension limit.
            await GetDrydockDetailsAndRescheduleRules();
            // Validate runs all registered rules, not only the due date rule.
            if (_isValidationApplied) this.Validate();
        }

        /// <summary>
        /// Drydock data is cleared for other reasons so the drydock check stops applying.
        /// </summary>
        public async Task GetDrydockDetailsAndRescheduleRules()
        {
            // The reason is compared as a key string against the drydock reason's enum key.
            if (PwrId == EnumsHelper.GetKeyValue(PPMWorkOrderReason.DRYDOCK))
            {
                // The drydock lookup runs before the rules are fetched.
                await GetDryDockDetailsAsync();
            }
            else
            {
                DrydockDetail = null;
            }
            // When rule checking is off, RescheduleRules keeps whatever it already held, and the
            // code below still applies it.
            if (_canCheckRescheduleRules)
            {
                await GetDefectRescheduleRulesAsync();
            }
            if (RescheduleRules != null && RescheduleRules.Any())
            {
                // Only the first returned rule is used.
                var applicableRule = RescheduleRules.FirstOrDefault();
                if (applicableRule != null)
                {
                    _numberOfDays = applicableRule.NumberOfdays;
                    DueDateDescription = applicableRule.ValidationMessage;
                }
                // Zero or negative days means no upper limit is enforced.
                if (_numberOfDays > 0)
                {
                    SetMaximumDueDateValue();
                }
                else
                {
                    _maxExtensionDate = null;
                }
            }
            else
            {
                // With no rules both the message and the limit are cleared, so the rule check
                // passes.
                DueDateDescription = null;
                _maxExtensionDate = null;
            }
        }


        private async Task GetDryDockDetailsAsync()
        {
            // This releases the current token and then reads it instead of creating a new one.
            ReleaseCurrentCancelationToken();
            // The token is obtained through the base class and shared with other calls that use
            // the current token.
            var token = GetCurrentCancellationToken();
            // The drydock search starts from today's local date.
            var request = new DrydockDetailRequest()
            {
                VesselId = _vesselId,
                FromDate = DateTime.Now.Date
            };
            // Busy is set before the vessel id check, so it is raised and cleared even when no
            // call is made.
            AddIsBusy();

            try
            {
                // Without a vessel id no lookup runs and the previous DrydockDetail stays as it
                // was.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    DrydockDetail = await VMService.DataService.DrydockServiceAPI.GetLatestDrydockOnVessel(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // For a new request, the requested date defaults to the drydock's estimated start.
            if (DrydockDetail != null && string.IsNullOrWhiteSpace(DorId) && DrydockDetail.EstimatedStartDate.HasValue)
            {
                // Goes through the RequestedDueDate setter, so the entity is marked dirty and the
                // property is notified.
                RequestedDueDate = DrydockDetail.EstimatedStartDate.Value;
            }
        }

        private async Task GetDefectRescheduleRulesAsync()
        {
            // Cleared first so a skipped or cancelled lookup leaves no stale rules behind.
            RescheduleRules = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // This method creates a fresh token, whereas the drydock lookup reads the current one.
            var cancellationtoken = CreateCurrentCancelationToken();
            var request = new DefectRescheduleRulesRequest()
            {
                VesselId = _vesselId,
                DwoId = DwoId,
                IsPlannedForDryDock = (PwrId == EnumsHelper.GetKeyValue(PPMWorkOrderReason.DRYDOCK))

            };
            try
            {
                // Without a vessel id, RescheduleRules stays null from the line above.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    RescheduleRules = await VMService.DataService.SSDefectManagerAPI.GetDefectRescheduleRules(request, cancellationtoken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Opens the drydock view for this vessel; with no drydock loaded, id and dates go through
        /// as null.
        /// </summary>
        private void NavigateDryDock()
        {
            // Builds a vessel menu item from the stored vessel id and name, so the drydock view
            // opens scoped to this vessel.
            var drydockNavigationParameter = new DrydockNavigationParameter
            {
                SelectedUserMenuItem = new UserMenuItem
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                },
                DrydockId = DrydockDetail?.VdiId,
                StartDate = DrydockDetail?.EstimatedStartDate,
                EndDate = DrydockDetail?.EstimatedEndDate,
            };
            // Navigation runs in this view model's navigation context.
            VMService.ModuleNavigationService.DrydockNavigation.NavigateDrydockStartView(NavigationContext, drydockNavigationParameter);
        }
        /// <summary>
        /// Releases the history list, the cached commands and the fetched data, then calls the base
        /// Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (RescheduleHistoryList != null)
            {
                // The collection is cleaned up before the property is nulled, and the property
                // setter raises a notification.
                RescheduleHistoryList.Cleanup();
                RescheduleHistoryList = null;
            }
            if (_seletcedHistoryDetailsCommand != null)
            {
                _seletcedHistoryDetailsCommand = null;
            }
            // Backing fields are cleared directly here, so no change notification fires for them.
            if (_drydockDetail != null)
            {
                _drydockDetail = null;
            }
            if (_rescheduleRules != null)
            {
                // Clearing before nulling also empties the list for any other holder of the same
                // reference.
                _rescheduleRules.Clear();
                _rescheduleRules = null;
            }
            _navigateDryDockCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Changing this does not rerun any lookup; the new id is used by the next drydock or rule
        /// lookup and by navigation.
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
        /// Replaced as a whole on each history load, and nulled by Cleanup.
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

        /// <summary>
        /// Set once during initialisation from the status text.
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

        /// <summary>
        /// Only the first entry is read by GetDrydockDetailsAndRescheduleRules.
        /// </summary>
        public System.Collections.Generic.List<DefectRescheduleRulesResponse> RescheduleRules
        {
            get { return _rescheduleRules; }
            set
            {
                _rescheduleRules = value;
                RaisePropertyChanged(() => RescheduleRules);
            }
        }

        /// <summary>
        /// Set to null for non-drydock reasons, which turns off the drydock date check in both
        /// validators.
        /// </summary>
        public DrydockDetailResponse DrydockDetail
        {
            get { return _drydockDetail; }
            set
            {
                _drydockDetail = value;
                RaisePropertyChanged(() => DrydockDetail);
            }
        }

        /// <summary>
        /// Checked by ValidateApproverComment, which requires it only for rejections.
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

        /// <summary>
        /// Must be non-blank and at least 4 trimmed characters in requester mode.
        /// </summary>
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
        /// Read by the new due date and approver comment rules. Changing it does not re-validate by
        /// itself.
        /// </summary>
        public DefectWorkOrderRescheduleStatus? RescheduleStatus
        {
            get { return Entity != null ? Entity.RescheduleStatus : default(DefectWorkOrderRescheduleStatus?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleStatus, value))
                    {
                        Entity.RescheduleStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RescheduleStatus);
                }
            }
        }

        /// <summary>
        /// Sent with the vessel id when fetching reschedule rules.
        /// </summary>
        public string DwoId
        {
            get { return Entity != null ? Entity.DwoId : default(string); }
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
        /// Save and the success message read this live, while the validation mode was fixed at
        /// construction.
        /// </summary>
        public string DorId
        {
            get { return Entity != null ? Entity.DorId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DorId, value))
                    {
                        Entity.DorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DorId);
                }
            }
        }
        /// <summary>
        /// Returned as the error text by both date checks. It is null when no rules are loaded.
        /// </summary>
        public string DueDateDescription
        {
            get { return _dueDateDescription; }
            set
            {
                _dueDateDescription = value;
                RaisePropertyChanged(() => DueDateDescription);
            }
        }

        /// <summary>
        /// Setting this later does not recompute StatusColour, which is derived only in
        /// OnInitialised.
        /// </summary>
        public string RescheduleWorkOrderStatus
        {
            get { return Entity != null ? Entity.RescheduleWorkOrderStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleWorkOrderStatus, value))
                    {
                        Entity.RescheduleWorkOrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RescheduleWorkOrderStatus);
                }
            }
        }

        /// <summary>
        /// The setter itself does not reload rules or re-validate; OnResheculeReasonChangedAsync
        /// does both.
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
                    }
                    RaisePropertyChanged(() => this.PwrId);
                }
            }
        }

        /// <summary>
        /// Turning this on does not fetch rules by itself; they load on the next
        /// GetDrydockDetailsAndRescheduleRules call.
        /// </summary>
        public bool CanCheckRescheduleRules
        {
            get { return _canCheckRescheduleRules; }
            set { Set(() => CanCheckRescheduleRules, ref _canCheckRescheduleRules, value); }
        }

        public string ApprovedBy
        {
            get { return Entity != null ? Entity.ApprovedBy : default(string); }
            set
            {
                // Unlike the properties above, this setter and the ones below raise a notification
                // even when there is no entity.
                if (Entity != null && !object.Equals(Entity.ApprovedBy, value))
                {
                    Entity.ApprovedBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ApprovedBy);
            }
        }

        public string ApproverRole
        {
            get { return Entity != null ? Entity.ApproverRole : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.ApproverRole, value))
                {
                    Entity.ApproverRole = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ApproverRole);
            }
        }

        public string RequestedBy
        {
            get { return Entity != null ? Entity.RequestedBy : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.RequestedBy, value))
                {
                    Entity.RequestedBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RequestedBy);
            }
        }

        public string RequesterRole
        {
            get { return Entity != null ? Entity.RequesterRole : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.RequesterRole, value))
                {
                    Entity.RequesterRole = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RequesterRole);
            }
        }

        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.StatusShortCode, value))
                {
                    Entity.StatusShortCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        public string WorkOrderReasonDescription
        {
            get { return Entity != null ? Entity.WorkOrderReasonDescription : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.WorkOrderReasonDescription, value))
                {
                    Entity.WorkOrderReasonDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WorkOrderReasonDescription);
            }
        }

        public string DwoSiteTypeId
        {
            get { return Entity != null ? Entity.DwoSiteTypeId : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.DwoSiteTypeId, value))
                {
                    Entity.DwoSiteTypeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DwoSiteTypeId);
            }
        }
    }
}
