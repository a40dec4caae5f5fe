/*
 * Wraps a RescheduleCounterWODetail entity for rescheduling a counter-based work order, in one of
 * two modes chosen by IsRequestedInterval: request mode, where a requested interval, reason and
 * justification are entered, and approval mode, where a new interval and an approver comment are
 * entered. Scalar properties write through to the entity, mark the wrapper dirty only on a real
 * change, and raise notifications. Three child lists (mapped components, linked job history and
 * supporting work orders) are wrapped in view models from the entity and written back into the
 * entity's lists by SetSave or SetSaveForApproval before a save. Validation rules and interval
 * warnings switch on the mode, and removals soft-delete rows that were already saved so that the
 * save carries the deletion.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RescheduleCounterWODetailViewModel : BaseEntityWrapper<RescheduleCounterWODetail>
    {
        /// <summary>
        /// Backing value for CanViewJobHistory, which ViewJobHistoryCommand uses to decide whether
        /// it is enabled.
        /// </summary>
        private bool _canViewJobHistory;
        /// <summary>
        /// Optional callback run by RaiseExternalChanges. Cleanup sets it to null so outside
        /// handlers are released.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Id of the work order the screen was opened for. SelectAndDisableDefaultComponent or the
        /// WorkOrderId setter sets it, and SetSave copies it onto the entity.
        /// </summary>
        private string _workOrderId;
        private DocumentDetailCollectionViewModel _attachments;
        private bool _showRescheduledIntervalWarning;
        private bool _showApprovedIntervalWarning;
        private SpecialisedObservableCollection<RescheduleMappedWODetailViewModel> _mappedComponents;
        private SpecialisedObservableCollection<RescheduleLinkedWorkOrderViewModel> _componentJobHistoryList;
        private RescheduleLinkedWorkOrderViewModel _selectedComponentJobHistory;
        private List<Lookup> _reasonsList;
        private Lookup _selectedReason;
        /// <summary>
        /// Baseline interval. Both interval validators and the 20 percent warning compare against
        /// it, and a null value switches those comparisons off.
        /// </summary>
        private int? _currentInterval;
        private bool _isSelectAllComponents;
        /// <summary>
        /// Mode flag: true for request mode and false for approval mode. Validators, warnings and
        /// Validate all branch on it.
        /// </summary>
        private bool _isRequestedInterval;
        private SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel> _supportingWorkOrders;
        /// <summary>
        /// Count of job history rows not marked deleted. UpdateCount sets this field directly and
        /// then raises the notification itself.
        /// </summary>
        private int _jobHistoryCount;
        private string _maxRiskDescription;
        private KPI _maxRiskColor;
        private int _supportingWorkOrderCount;
        private UnplannedWorkOrderDetailViewModel _selectedSupportingWO;

        public DateTime? RequestedOn
        {
            get { return Entity?.RequestedOn; }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook gets the value by ref and may change it. The notification
                    // is raised even when nothing was stored, so the view rereads the value.
                    OnRequestedOnChanging(ref value);
                    if (!Equals(Entity.RequestedOn, value))
                    {
                        Entity.RequestedOn = value;
                        // Marks the wrapper dirty only when the stored value actually changed.
                        AddConditionalIsDirty();
                        OnRequestedOnChanged();
                    }
                    RaisePropertyChanged(() => RequestedOn);
                }
            }
        }
        /// <summary>
        /// Interval asked for in request mode. ValidateRequestInterval checks it,
        /// CheckShowRescheduledIntervalWarning compares it with the baseline, and
        /// UpdateMappedComponents pushes it to each component.
        /// </summary>
        public int? RequestedInterval
        {
            get { return Entity?.RequestedInterval; }
            set
            {
                if (Entity != null)
                {
                    OnRequestedIntervalChanging(ref value);
                    if (!Equals(Entity.RequestedInterval, value))
                    {
                        Entity.RequestedInterval = value;
                        AddConditionalIsDirty();
                        OnRequestedIntervalChanged();
                    }
                    RaisePropertyChanged(() => RequestedInterval);
                }
            }
        }
        /// <summary>
        /// Approval-mode counterpart of RequestedInterval, checked by ValidateNewInterval and
        /// pushed to components by UpdateMappedComponentsForApproval.
        /// </summary>
        public int? NewInterval
        {
            get { return Entity?.NewInterval; }
            set
            {
                if (Entity != null)
                {
                    OnNewIntervalChanging(ref value);
                    if (!Equals(Entity.NewInterval, value))
                    {
                        Entity.NewInterval = value;
                        AddConditionalIsDirty();
                        OnNewIntervalChanged();
                    }
                    RaisePropertyChanged(() => NewInterval);
                }
            }
        }
        public DateTime? ApprovedOn
        {
            get { return Entity?.ApprovedOn; }
            set
            {
                if (Entity != null)
                {
                    OnApprovedOnChanging(ref value);
                    if (!Equals(Entity.ApprovedOn, value))
                    {
                        Entity.ApprovedOn = value;
                        AddConditionalIsDirty();
                        OnApprovedOnChanged();
                    }
                    RaisePropertyChanged(() => ApprovedOn);
                }
            }
        }
        /// <summary>
        /// A blank value passes ValidateExtendedBy, because a null compared with 1 is false.
        /// </summary>
        public int? ExtendedBy
        {
            get { return Entity?.ExtendedBy; }
            set
            {
                if (Entity != null)
                {
                    OnExtendedByChanging(ref value);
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
        public int? ApprovedExtendedBy
        {
            get { return Entity?.ApprovedExtendedBy; }
            set
            {
                if (Entity != null)
                {
                    OnApprovedExtendedByChanging(ref value);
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


        private RelayCommand _removeCommand;
        private RelayCommand _viewJobHistoryCommand;
        private RelayCommand _removeWorkOrderCommand;

        public RelayCommand RemoveCommand
        {
            get
            {
                // The command is created on first read and the same instance is then reused.
                // CanRemove controls whether it is enabled.
                return _removeCommand ?? (_removeCommand = new RelayCommand(Remove, CanRemove));
            }
        }

        public RelayCommand ViewJobHistoryCommand
        {
            get
            {
                // Created lazily like the other commands. Running it opens the selected history
                // row, and nothing happens when no row is selected.
                return _viewJobHistoryCommand ?? (_viewJobHistoryCommand = new RelayCommand(ViewJobHistory, CanViewJobHistory));
            }
        }

        public RelayCommand RemoveWorkOrderCommand
        {
            get
            {
                // Lazily created command for removing the selected supporting work order after the
                // user confirms.
                return _removeWorkOrderCommand ?? (_removeWorkOrderCommand = new RelayCommand(RemoveSupportingWorkOrder, CanRemoveSupportingWorkOrder));
            }
        }

        protected override string GetSuccessSaveMessage(RescheduleCounterWODetail entity)
        {
            // An existing request saved while pending either approval status reports as saved.
            // Approved and rejected statuses get their own messages, and any other case gets an
            // empty message.
            if (!string.IsNullOrWhiteSpace(RequestId)
                && (entity.RescheduleStatus == WorkOrderRescheduleStatus.PendingRHApproval.GetKeyValue()
                || entity.RescheduleStatus == WorkOrderRescheduleStatus.PendingMLApproval.GetKeyValue()))
            {
                return "Reschedule request saved successfully.";
            }
            else if (entity.RescheduleStatus == WorkOrderRescheduleStatus.Approved.GetKeyValue())
            {
                return "Reschedule request approved successfully.";
            }
            else if (entity.RescheduleStatus == WorkOrderRescheduleStatus.Rejected.GetKeyValue())
            {
                return "Reschedule request rejected successfully.";
            }
            return string.Empty;
        }

        protected override string GetSuccessCreateMessage(RescheduleCounterWODetail entity)
        {
            // A create with no RequestId is a new request and always reports as saved, whatever
            // the status.
            if (string.IsNullOrWhiteSpace(RequestId))
            {
                return "Reschedule request saved successfully.";
            }
            else if (entity.RescheduleStatus == WorkOrderRescheduleStatus.Approved.GetKeyValue())
            {
                return "Reschedule request approved successfully.";
            }
            else if (entity.RescheduleStatus == WorkOrderRescheduleStatus.Rejected.GetKeyValue())
            {
                return "Reschedule request rejected successfully.";
            }
            return string.Empty;
        }

        public override bool Validate()
        {
            var isValidHistory = true;
            // Only a request needs supporting evidence: at least one linked job, risk assessment
            // or supporting work order. The alert is shown, but base.Validate still runs so field
            // errors are also reported.
            if (IsRequestedInterval && !HasMappedJob() && !HasRiskAssesmentMapped() && !HasSupportingWOCreated())
            {
                isValidHistory = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "The request should have atleast one supporting job history mapped or risk assessment mapped or supporting work order mapped.");
            }
            // base.Validate runs even after the evidence check has failed, so field errors and the
            // evidence alert can be shown together.
            return base.Validate() && isValidHistory;
        }


        /// <summary>
        /// Opens the work history of the selected mapped job.
        /// </summary>
        private void ViewJobHistory()
        {
            // Guards against the command being run while no row is selected.
            if (SelectedComponentJobHistory != null)
            {
                SelectedComponentJobHistory.NavigateViewWorkOrder();
            }
        }

        /// <summary>
        /// Used both as the command's enabled test and as the re-check inside Remove.
        /// </summary>
        private bool CanRemove()
        {
            return SelectedComponentJobHistory != null;
        }

        private bool CanRemoveSupportingWorkOrder()
        {
            return SelectedSupportingWO != null;
        }

        /// <summary>
        /// Whether a job history is mapped (rows marked deleted do not count).
        /// </summary>
        private bool HasMappedJob()
        {
            return ComponentJobHistoryList != null && ComponentJobHistoryList.Any(history => !history.IsDeleted);
        }

        /// <summary>
        /// Whether a supporting work order is mapped (rows marked deleted do not count).
        /// </summary>
        private bool HasSupportingWOCreated()
        {
            return SupportingWorkOrders != null && SupportingWorkOrders.Any(workOrder => !workOrder.IsDeleted);
        }

        /// <summary>
        /// A component was selected or cleared: select-all follows.
        /// </summary>
        private void OnComponentSelected()
        {
            // The component's own selection has already changed by the time this runs, so the
            // recomputed select-all reflects the new state.
            CheckIsSelectAllComponents();
        }

        /// <summary>
        /// Shared popup for both interval warnings. It only informs the user and blocks nothing.
        /// </summary>
        private void ShowMoreThanTwentyPercentWarning()
        {
            VMService.DialogService.AlertOnUI(MessageType.Warning, "The interval is more than 20% above the current interval.");
        }
        
        private void Remove()
        {
            if (CanRemove())
            {
                // The Closed delegate reads SelectedComponentJobHistory when the dialog closes,
                // not when it opens, so it acts on the selection at that moment.
                var parameter = new DialogParameters()
                {
                    Content = "Are you sure you want to delete selected item?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = delegate (bool? value)
                    {
                        // Only an explicit Yes (true) goes ahead. No, or a null result from
                        // closing the dialog, leaves the list unchanged.
                        if (Equals(value, true))
                        {
                            // A row with an RlwId is kept and marked deleted, so the save can
                            // carry the deletion. A row never saved is just dropped from the list.
                            if (!string.IsNullOrWhiteSpace(SelectedComponentJobHistory.RlwId))
                            {
                                _selectedComponentJobHistory.IsDeleted = true;
                                SelectedComponentJobHistory = null;
                            }
                            else
                            {
                                ComponentJobHistoryList.Remove(_selectedComponentJobHistory);
                            }
                            // The count ignores soft-deleted rows, so it must be refreshed after
                            // either kind of removal.
                            UpdateCount();
                        }
                    }
                };

                // Nothing is removed until the user answers, because all the work happens in the
                // Closed callback.
                VMService.DialogService.Confirm(parameter);
            }
        }

        public void UpdateCount()
        {
            // Counts only rows not marked deleted. An empty or null list gives 0.
            _jobHistoryCount = ComponentJobHistoryList != null && ComponentJobHistoryList.Any() ? ComponentJobHistoryList.Count(x=>!x.IsDeleted) : 0;
            // Raising the notification here is needed because the field is written directly,
            // bypassing the JobHistoryCount setter.
            RaisePropertyChanged(() => JobHistoryCount);
        }

        private bool HasRiskAssesmentMapped()
        {
            // Reads Entity without a null check, so an entity must be present. Any item in
            // RiskAssessment counts as mapped.
            return Entity.RiskAssessment != null && Entity.RiskAssessment.Any();
        }


        /// <summary>
        /// The flag is always set so the screen can show it. The popup only appears in approval
        /// mode (not a requested interval).
        /// </summary>
        private void CheckShowApprovedIntervalWarning()
        {
            // For example, with a current interval of 500 the fifth is 100, so a NewInterval of
            // 601 sets the flag and 600 does not.
            ShowApprovedIntervalWarning = CheckIsIntervalMoreThanTwentyPercent(NewInterval);
            if (!_isRequestedInterval && ShowApprovedIntervalWarning)
            {
                ShowMoreThanTwentyPercentWarning();
            }
        }


        /// <summary>
        /// Same rule as the approval check, but the popup only appears when the user is entering a
        /// requested interval.
        /// </summary>
        private void CheckShowRescheduledIntervalWarning()
        {
            // For example, with a current interval of 750 the fifth is 150, so a RequestedInterval
            // of 901 sets the flag and 900 clears it.
            ShowRescheduledIntervalWarning = CheckIsIntervalMoreThanTwentyPercent(RequestedInterval);
            if (IsRequestedInterval && ShowRescheduledIntervalWarning)
            {
                ShowMoreThanTwentyPercentWarning();
            }
        }

        /// <summary>
        /// Shared test behind both warning flags. It compares the given interval against the
        /// current interval plus the truncated fifth.
        /// </summary>
        private bool CheckIsIntervalMoreThanTwentyPercent(int? interval)
        {
            if (interval.HasValue && CurrentInterval.HasValue)
            {
                // Strictly greater than current plus a fifth. With current 1000, 1200 raises no
                // warning and 1201 does. If either value is null there is never a warning.
                return interval > CurrentInterval + GetTwentyPercentOfCurrentInterval();
            }
            return false;
        }

        private int GetTwentyPercentOfCurrentInterval()
        {
            // Integer division truncates the fifth. For example, 1000 gives 200 and 1004 gives 200
            // (200.8 cut down). With no current interval this returns 0.
            return CurrentInterval.HasValue ? (CurrentInterval * 20 / 100).Value : 0;
        }


        /// <summary>
        /// Returns WorkOrderHistoryId values in list order. The list is new on each call and empty
        /// when no rows remain.
        /// </summary>
        public List<string> GetLinkedJobs()
        {
            List<string> linkedJobs = new List<string>();
            if (_componentJobHistoryList != null && _componentJobHistoryList.Any())
            {
                // Soft-deleted rows are left out, so callers see only jobs still linked.
                linkedJobs.AddRange(_componentJobHistoryList.Where(x=>!x.IsDeleted).Select(history => history.WorkOrderHistoryId).ToList());
            }
            return linkedJobs;
        }

        /// <summary>
        /// Copies the view-model state back into the entity for a request-mode save: the default
        /// work order id, the selected components, every history row and every supporting work
        /// order.
        /// </summary>
        public void SetSave()
        {
            if (Entity != null)
            {
                // Overwrites any WorkOrderId the entity held with the stored field, which may be
                // null if no default component was set.
                Entity.WorkOrderId = _workOrderId;
                // The lists are cleared and refilled from the view models on each call, so
                // repeated saves do not add duplicates.
                if (Entity.WorkOrdersToReschedule != null)
                {
                    Entity.WorkOrdersToReschedule.Clear();
                }
                else
                {
                    Entity.WorkOrdersToReschedule = new List<RescheduleMappedWODetail>();
                }
                // Only selected components are sent with a request. If none are selected the list
                // is left empty.
                if (_mappedComponents != null && _mappedComponents.Any(component => component.IsSelected))
                {
                    _mappedComponents.Where(component => component.IsSelected).ToList().ForEach(component => Entity.WorkOrdersToReschedule.Add(component.Entity));
                }

                // Reuses the existing list when there is one, so the same list object stays on the
                // entity across saves.
                if (Entity.MappedWorkOrder != null)
                {
                    Entity.MappedWorkOrder.Clear();
                }
                else
                {
                    Entity.MappedWorkOrder = new List<RescheduleLinkedWorkOrder>();
                }
                if (_componentJobHistoryList != null && _componentJobHistoryList.Any())
                {
                    // All rows go in, including ones marked deleted, so the save carries those
                    // deletions too.
                    _componentJobHistoryList.ToList().ForEach(history => Entity.MappedWorkOrder.Add(history.Entity));
                }

                // Supporting work orders are copied whole, soft-deleted ones included, just like
                // the history rows.
                if (Entity.SupportingWorkOrders != null)
                {
                    Entity.SupportingWorkOrders.Clear();
                }
                else
                {
                    Entity.SupportingWorkOrders = new List<UnplannedWorkOrderDetail>();
                }
                // Reads through the property. A null or empty collection leaves the entity list
                // empty but not null.
                if (SupportingWorkOrders != null && SupportingWorkOrders.Any())
                {
                    Entity.SupportingWorkOrders.AddRange(SupportingWorkOrders.Select(x => x.Entity));
                }
            }
        }

        /// <summary>
        /// Unlike SetSave, this sends every mapped component whether selected or not. It also
        /// leaves WorkOrderId as it is.
        /// </summary>
        public void SetSaveForApproval()
        {
            if (Entity != null)
            {
                if (Entity.WorkOrdersToReschedule != null)
                {
                    Entity.WorkOrdersToReschedule.Clear();
                }
                else
                {
                    Entity.WorkOrdersToReschedule = new List<RescheduleMappedWODetail>();
                }
                // All components go in, because the approved interval is applied to each of them
                // through UpdateMappedComponentsForApproval.
                if (_mappedComponents != null && _mappedComponents.Any())
                {
                    _mappedComponents.ToList().ForEach(component => Entity.WorkOrdersToReschedule.Add(component.Entity));
                }
                // History rows are handled exactly as in SetSave: all rows go in, and rows marked
                // deleted carry their deletion.
                if (Entity.MappedWorkOrder != null)
                {
                    Entity.MappedWorkOrder.Clear();
                }
                else
                {
                    Entity.MappedWorkOrder = new List<RescheduleLinkedWorkOrder>();
                }
                if (_componentJobHistoryList != null && _componentJobHistoryList.Any())
                {
                    _componentJobHistoryList.ToList().ForEach(history => Entity.MappedWorkOrder.Add(history.Entity));
                }

                // Supporting work orders are also rebuilt the same way as in SetSave.
                if (Entity.SupportingWorkOrders != null)
                {
                    Entity.SupportingWorkOrders.Clear();
                }
                else
                {
                    Entity.SupportingWorkOrders = new List<UnplannedWorkOrderDetail>();
                }
                if (SupportingWorkOrders != null && SupportingWorkOrders.Any())
                {
                    Entity.SupportingWorkOrders.AddRange(SupportingWorkOrders.Select(x => x.Entity));
                }
            }
        }

        /// <summary>
        /// Matches by Identifier. If the list holds several entries with the same Identifier, the
        /// first one wins.
        /// </summary>
        public void SetDetails()
        {
            // Assigns the field rather than the property, so loading a saved ReasonId does not go
            // through the SelectedReason setter. An unknown ReasonId leaves the selection
            // unchanged.
            if (_reasonsList != null && _reasonsList.Any(reason => reason.Identifier == ReasonId))
            {
                _selectedReason = _reasonsList.FirstOrDefault(reason => reason.Identifier == ReasonId);
                RaisePropertyChanged(()=>SelectedReason);
            }
        }

        /// <summary>
        /// Copies the chosen Lookup into the two entity-backed properties, each of which marks the
        /// wrapper dirty only when its value changes.
        /// </summary>
        private void OnSelectedReasonChanged()
        {
            // Clearing the selection also clears both stored values, so no old reason stays on the
            // record.
            if (_selectedReason != null)
            {
                ReasonId = _selectedReason.Identifier;
                ReasonDescription = _selectedReason.Description;
            }
            else
            {
                ReasonId = ReasonDescription = null;
            }
        }

        /// <summary>
        /// Applies the select-all flag to every component through UpdateComponentSelection. ToList
        /// takes a snapshot, so the loop works on a copy of the list.
        /// </summary>
        private void OnIsSelectAllComponentsChanged()
        {
            if (_mappedComponents != null && _mappedComponents.Any())
            {
                _mappedComponents.ToList().ForEach(component => component.UpdateComponentSelection(_isSelectAllComponents));
            }
        }

        /// <summary>
        /// The work order this screen was opened for is always selected and locked against
        /// deselection. Select-all is then recomputed to match.
        /// </summary>
        public void SelectAndDisableDefaultComponent(string workOrderId)
        {
            _workOrderId = workOrderId;
            // If the id is not among the mapped components, only the stored id changes.
            if (_mappedComponents != null && _mappedComponents.Any(component => component.PwoId == _workOrderId))
            {
                // FirstOrDefault cannot return null here because Any has just checked the same
                // condition. If several components share the id, only the first is selected and
                // locked.
                _mappedComponents.FirstOrDefault(component => component.PwoId == _workOrderId).SelectComponent();
                _mappedComponents.FirstOrDefault(component => component.PwoId == _workOrderId).IsEnabled = false;
            }
            // Recomputed whether or not a component matched, so select-all always reflects the
            // current selections.
            CheckIsSelectAllComponents();
        }

        /// <summary>
        /// Registers one rule per property. Each rule returns an empty string when the value is
        /// valid and a message otherwise, and most rules switch on the mode flag.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => RequestedInterval, ValidateRequestInterval);
            AddPropertyValidation(() => ExtendedBy, ValidateExtendedBy);
            AddPropertyValidation(() => NewInterval, ValidateNewInterval);
            // Reason and justification are required only in request mode. Approver fields apply
            // only in approval mode.
            AddPropertyValidation(() => SelectedReason, () => _isRequestedInterval && SelectedReason == null ? "Reason cannot be blank." : string.Empty);
            // The justification is trimmed before its length is counted. For example, "  abc "
            // trims to "abc", which has length 3 and fails, while "abcd" passes.
            AddPropertyValidation(() => RequesterComment, () =>
                !_isRequestedInterval ? string.Empty : (string.IsNullOrWhiteSpace(RequesterComment)) ? "Justification for Reschedule cannot be blank." :
                RequesterComment.Trim().Length < 4 ? string.Format("{0} should be of atleast 4 characters.", "Justification for Reschedule") : string.Empty);
            // Approver comment checks live in ValidateApproverComment, which returns empty in
            // request mode.
            AddPropertyValidation(() => ApproverComment, () =>  ValidateApproverComment());
        }

        /// <summary>
        /// Each checklist rule applies only when its flag is false: an item not ticked must carry a
        /// comment explaining why.
        /// </summary>
        public void AddChecklistValidations()
        {
            string riskAssessmentMappedCommentPropertyName = ObservableObject.GetPropertyName(() => RiskAssessmentMappedComment);
            // Rules are keyed by property name, so this guard lets the method be called again
            // without adding a rule twice.
            if (!ValidationRules.ContainsKey(riskAssessmentMappedCommentPropertyName))
            {
                AddPropertyValidation(() => RiskAssessmentMappedComment, () =>
                    !IsRiskAssessmentMapped ? (string.IsNullOrWhiteSpace(RiskAssessmentMappedComment) ? "Please enter comments." :
                    RiskAssessmentMappedComment.Length < 5 ? "Comments should be of atleast 4 characters." : string.Empty) : string.Empty);
            }

            // Same guard as above, keyed on the job history comment's property name.
            string jobHistoryLinkedCommentPropertyName = ObservableObject.GetPropertyName(() => JobHistoryLinkedComment);
            if (!ValidationRules.ContainsKey(jobHistoryLinkedCommentPropertyName))
            {
                AddPropertyValidation(() => JobHistoryLinkedComment, () =>
                    !IsJobHistoryLinked ? (string.IsNullOrWhiteSpace(JobHistoryLinkedComment) ? "Please enter comments." :
                    JobHistoryLinkedComment.Length < 5 ? "Comments should be of atleast 4 characters." : string.Empty) : string.Empty);
            }

            // Same guard for the supporting work order comment.
            string supportingWOCreatedCommentPropertyName = ObservableObject.GetPropertyName(() => SupportingWOCreatedComment);
            if (!ValidationRules.ContainsKey(supportingWOCreatedCommentPropertyName))
            {
                AddPropertyValidation(() => SupportingWOCreatedComment, () =>
                    !IsSupportingWOCreated ? (string.IsNullOrWhiteSpace(SupportingWOCreatedComment) ? "Please enter comments." :
                    SupportingWOCreatedComment.Length < 5 ? "Comments should be of atleast 4 characters." : string.Empty) : string.Empty);
            }
        }

        /// <summary>
        /// Counterpart of AddChecklistValidations. It drops the three comment rules so those
        /// comments are no longer required.
        /// </summary>
        public void RemoveChecklistValidations()
        {
            RemovePropertyValidation(() => RiskAssessmentMappedComment);
            RemovePropertyValidation(() => JobHistoryLinkedComment);
            RemovePropertyValidation(() => SupportingWOCreatedComment);
        }

        private string ValidateExtendedBy()
        {
            if (!_isRequestedInterval)
            {
                return string.Empty;
            }
            // A null ExtendedBy makes the comparison false, so a blank value passes this rule.
            if(ExtendedBy < 1)
            {
                // For example, 0 or -3 fails here, while 1 or more passes.
                return "Extend by value should be greater than zero.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Applies only in approval mode. A blank or whitespace comment fails first, and the length
        /// is then measured after trimming.
        /// </summary>
        private string ValidateApproverComment()
        {
            if (_isRequestedInterval)
            {
                return string.Empty;
            }
            if (string.IsNullOrWhiteSpace(ApproverComment))
            {
                return "Approver comments cannot be blank.";
            }
            else if (ApproverComment != null && ApproverComment.Trim().Length < 4)
            {
                return string.Format("{0} should be of atleast 4 characters.", "Approver comment");
            }
            return string.Empty;
        }

        private string ValidateNewInterval()
        {
            if (_isRequestedInterval)
            {
                return string.Empty;
            }
            // Checks run in order: blank, then below 1, then not above current, then over 99,999.
            // Only the first failing message is shown.
            if (!NewInterval.HasValue)
            {
                return string.Format("{0} interval cannot be blank.", "Approval");
            }
            if (NewInterval < 1)
            {
                return string.Format("{0} interval should be greater than zero.", "Approval");
            }
            // The new interval must be strictly longer than the current one when a current
            // interval is known. An equal value is rejected.
            if (CurrentInterval != null && NewInterval <= CurrentInterval)
            {
                return string.Format("{0} interval should be greater than current interval.", "Approval");
            }
            // 99999 itself is allowed and 100000 fails.
            if (NewInterval > 99999)
            {
                return string.Format("{0} interval cannot be greater than 99,999.", "Approval");
            }
            return string.Empty;
        }

        private string ValidateRequestInterval()
        {
            if (!_isRequestedInterval)
            {
                return string.Empty;
            }
            // Mirror of ValidateNewInterval for request mode, with the same order and limits.
            if (!RequestedInterval.HasValue)
            {
                return string.Format("{0} interval cannot be blank.", "Reschedule");
            }
            if (RequestedInterval < 1)
            {
                return string.Format("{0} interval should be greater than zero.", "Reschedule");
            }
            // Same strict rule as approval mode: the requested interval must exceed the current
            // one, so an equal value is rejected.
            if (CurrentInterval != null && RequestedInterval <= CurrentInterval)
            {
                return string.Format("{0} interval should be greater than current interval.", "Reschedule");
            }
            if (RequestedInterval > 99999)
            {
                return string.Format("{0} interval cannot be greater than 99,999.", "Reschedule");
            }
            return string.Empty;
        }

        public void LinkJobs(List<WorkHistoryResponse> linkJobs)
        {
            // Nothing is added if the list is not yet built or no jobs are given. The count is
            // still refreshed either way.
            if (ComponentJobHistoryList != null && linkJobs != null && linkJobs.Any())
            {
                // Each job is appended as a new row, with no check for a job that is already
                // linked.
                linkJobs.ForEach(job => ComponentJobHistoryList.Add(TransFormToHistory(job)));
            }
            UpdateCount();
        }

        /// <summary>
        /// Builds a new linked work order entity from a history response. VesselId comes from this
        /// request, not from the job.
        /// </summary>
        private RescheduleLinkedWorkOrderViewModel TransFormToHistory(WorkHistoryResponse job)
        {
            var rescheduleLinkedWorkOrder = new RescheduleLinkedWorkOrderViewModel(new RescheduleLinkedWorkOrder
            {
                ClosedDate = job.WOClosedDate,
                ComponentId = job.ComponentId,
                Department = job.DepartmentDescription,
                DepartmentShortCode = job.DepartmentShortCode,
                DoneDate = job.WOCompletedDate,
                IntervalId = job.IntervalId,
                JobId = job.JobId,
                JobName = job.JobName,
                JobTypeDescription = job.JobTypeDescription,
                JobTypeShortCode = job.JobTypeShortCode,
                RankDescription = job.ResponsibleRankDescription,
                RankShortCode = job.ResponsibleRankShortCode,
                ScheduleTaskId = job.ScheduleTaskId,
                VesselId = VesselId,
                WorkOrderHistoryId = job.WorkOrderHistoryId,
                WorkOrderId = job.WorkOrderId
            }, NavigationContext);
            // Interval is set on the view model after construction rather than in the entity
            // initializer.
            rescheduleLinkedWorkOrder.Interval = job.Interval;
            return rescheduleLinkedWorkOrder;
        }

        

        /// <summary>
        /// Replaces the whole collection on each call, and the setter raises the change so bindings
        /// pick up the new instance.
        /// </summary>
        private void AddComponentJobHistoryList()
        {
            if (Entity != null && Entity.MappedWorkOrder != null && Entity.MappedWorkOrder.Any())
            {
                // Wraps each stored linked work order in a view model. An empty or missing list
                // still yields an empty collection, so later code can add to it.
                ComponentJobHistoryList = new SpecialisedObservableCollection<RescheduleLinkedWorkOrderViewModel>(NavigationContext, Entity.MappedWorkOrder.Select(workOrder => new RescheduleLinkedWorkOrderViewModel(workOrder,NavigationContext)));
            }
            else
            {
                ComponentJobHistoryList = new SpecialisedObservableCollection<RescheduleLinkedWorkOrderViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Builds the component collection from the entity in the same way, but also wires each
        /// component's OnSelected callback.
        /// </summary>
        private void AddMappedComponents()
        {
            if (Entity != null && Entity.WorkOrdersToReschedule != null && Entity.WorkOrdersToReschedule.Any())
            {
                // Each component reports selection changes through OnComponentSelected, which
                // keeps select-all in step.
                MappedComponents = new SpecialisedObservableCollection<RescheduleMappedWODetailViewModel>(NavigationContext, Entity.WorkOrdersToReschedule.Select(component => 
                            new RescheduleMappedWODetailViewModel(component, NavigationContext)
                            { 
                                OnSelected = OnComponentSelected 
                            }));
            }
            else
            {
                MappedComponents = new SpecialisedObservableCollection<RescheduleMappedWODetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Wraps the stored supporting work orders without attaching any callback. As with the
        /// other lists, an empty or missing source gives an empty collection.
        /// </summary>
        private void AddSupportingWorkOrders()
        {
            if (Entity!=null && Entity.SupportingWorkOrders!=null && Entity.SupportingWorkOrders.Any())
            {
                SupportingWorkOrders = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext, Entity.SupportingWorkOrders.Select(swo=>new UnplannedWorkOrderDetailViewModel(swo,NavigationContext)));
            }
            else
            {
                SupportingWorkOrders = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Writes the field directly and raises the notification, so the select-all handler does
        /// not push the value back onto every component.
        /// </summary>
        private void CheckIsSelectAllComponents()
        {
            if (_mappedComponents != null && _mappedComponents.Any())
            {
                // Select-all is true only when every component is selected. An empty list leaves
                // the flag as it was.
                _isSelectAllComponents = _mappedComponents.ToList().All(component => component.IsSelected);
                RaisePropertyChanged(() => IsSelectAllComponents);
            }
        }

        /// <summary>
        /// A null NewInterval is passed through to each component unchanged.
        /// </summary>
        public void UpdateMappedComponentsForApproval()
        {
            if (_mappedComponents != null && _mappedComponents.Any())
            {
                // Pushes the approved interval to every mapped component so each one can
                // recalculate its own interval and date.
                _mappedComponents.ToList().ForEach(component => component.UpdateApprovedIntervalAndDate(NewInterval));
            }
        }

        /// <summary>
        /// A null RequestedInterval is passed through to each component unchanged.
        /// </summary>
        public void UpdateMappedComponents()
        {
            if (_mappedComponents != null && _mappedComponents.Any())
            {
                // Request-mode counterpart, which uses the requested interval instead.
                _mappedComponents.ToList().ForEach(component => component.UpdateIntervalAndDate(RequestedInterval));
            }
        }

        /// <summary>
        /// Runs the ExternalChanges callback only when one is attached.
        /// </summary>
        private void RaiseExternalChanges()
        {
            // Listeners are optional, so nothing happens when none is attached.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        private void RemoveSupportingWorkOrder()
        {
            if (CanRemoveSupportingWorkOrder())
            {
                // As in Remove, the callback reads SelectedSupportingWO when the dialog closes, so
                // it acts on the selection at that moment.
                var parameter = new DialogParameters()
                {
                    Content = "Are you sure you want to delete selected item?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = delegate (bool? value)
                    {
                        if (Equals(value, true))
                        {
                            // With an empty or null collection nothing is removed, but the count
                            // is still refreshed.
                            if (SupportingWorkOrders != null && SupportingWorkOrders.Any())
                            {
                                // Same rule as for job history: a supporting work order that
                                // already has a WorkOrderId is marked deleted, while a new one is
                                // removed outright.
                                if (!string.IsNullOrWhiteSpace(SelectedSupportingWO.WorkOrderId))
                                {
                                    SelectedSupportingWO.IsDeleted = true;
                                    SelectedSupportingWO = null;
                                }
                                else
                                {
                                    SupportingWorkOrders.Remove(SelectedSupportingWO);
                                }
                            }
                            // The count is refreshed after either kind of removal, because
                            // soft-deleted rows are excluded from it.
                            UpdateSupportingWorkOrderCount();
                        }
                    }
                };

                VMService.DialogService.Confirm(parameter);
            }
        }

        /// <summary>
        /// For example, three supporting work orders with one marked deleted give a count of 2. A
        /// null or empty collection gives 0.
        /// </summary>
        private void UpdateSupportingWorkOrderCount()
        {
            // Counts only supporting work orders not marked deleted.
            _supportingWorkOrderCount = SupportingWorkOrders != null && SupportingWorkOrders.Any() ? SupportingWorkOrders.Count(x => !x.IsDeleted) : 0;
            RaisePropertyChanged(() => SupportingWorkOrderCount);
        }

        /// <summary>
        /// Child collections and the selected history row are cleaned up and released.
        /// ExternalChanges is cleared so outside handlers are no longer held.
        /// </summary>
        public override void Cleanup()
        {
            if (_mappedComponents != null)
            {
                _mappedComponents.Cleanup();
                _mappedComponents = null;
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
            if (_selectedComponentJobHistory != null)
            {
                _selectedComponentJobHistory.Cleanup();
                _selectedComponentJobHistory = null;
            }

            ExternalChanges = null;
            _removeCommand = null;
            _viewJobHistoryCommand = null;
            // The base cleanup runs last, after the child collections have been cleaned up and
            // released.
            base.Cleanup();
        }
        /// <summary>
        /// Change hooks for the write-through properties. A Changing hook can adjust the value by
        /// ref before it is compared. If no part of the class implements a hook, C# drops the call
        /// and the value passes through unchanged.
        /// </summary>
        partial void OnRequestedOnChanging(ref DateTime? value);
        partial void OnRequestedOnChanged();
        partial void OnRequestedIntervalChanging(ref int? value);
        partial void OnRequestedIntervalChanged();
        partial void OnNewIntervalChanging(ref int? value);
        partial void OnNewIntervalChanged();
        partial void OnApprovedOnChanging(ref DateTime? value);
        partial void OnApprovedOnChanged();
        partial void OnExtendedByChanging(ref int? value);
        partial void OnExtendedByChanged();
        partial void OnApprovedExtendedByChanging(ref int? value);
        partial void OnApprovedExtendedByChanged();

        /// <summary>
        /// Only the field changes here. The entity's WorkOrderId is updated when SetSave runs.
        /// </summary>
        public string WorkOrderId
        {
            get { return _workOrderId; }
            set
            {
                _workOrderId = value;
                RaisePropertyChanged(() => WorkOrderId);
            }
        }

        /// <summary>
        /// Set by CheckShowRescheduledIntervalWarning whatever the mode, so the screen can show the
        /// flag even when no popup appears.
        /// </summary>
        public bool ShowRescheduledIntervalWarning
        {
            get { return _showRescheduledIntervalWarning; }
            set
            {
                _showRescheduledIntervalWarning = value;
                RaisePropertyChanged(() => ShowRescheduledIntervalWarning);
            }
        }

        /// <summary>
        /// Set by CheckShowApprovedIntervalWarning on every check, independent of the popup.
        /// </summary>
        public bool ShowApprovedIntervalWarning
        {
            get { return _showApprovedIntervalWarning; }
            set
            {
                _showApprovedIntervalWarning = value;
                RaisePropertyChanged(() => ShowApprovedIntervalWarning);
            }
        }

        public SpecialisedObservableCollection<RescheduleMappedWODetailViewModel> MappedComponents
        {
            get { return _mappedComponents; }
            set
            {
                _mappedComponents = value;
                RaisePropertyChanged(() => MappedComponents);
            }
        }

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
        /// Drives CanRemove and ViewJobHistory. Remove sets it to null after soft-deleting a saved
        /// row.
        /// </summary>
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
        /// This setter only stores the value and notifies. OnSelectedReasonChanged is what copies
        /// the choice into ReasonId and ReasonDescription.
        /// </summary>
        public Lookup SelectedReason
        {
            get { return _selectedReason; }
            set
            {
                _selectedReason = value;
                RaisePropertyChanged(() => SelectedReason);
            }
        }

        /// <summary>
        /// Changing the baseline only notifies. The warnings and validators read it again the next
        /// time they run.
        /// </summary>
        public int? CurrentInterval
        {
            get { return _currentInterval; }
            set
            {
                _currentInterval = value;
                RaisePropertyChanged(() => CurrentInterval);
            }
        }

        /// <summary>
        /// This setter does not push the flag to the components. OnIsSelectAllComponentsChanged
        /// does that work.
        /// </summary>
        public bool IsSelectAllComponents
        {
            get { return _isSelectAllComponents; }
            set
            {
                _isSelectAllComponents = value;
                RaisePropertyChanged(() => IsSelectAllComponents);
            }
        }

        /// <summary>
        /// Switching modes changes which validation rules return messages and which warning popups
        /// can appear.
        /// </summary>
        public bool IsRequestedInterval
        {
            get { return _isRequestedInterval; }
            set
            {
                _isRequestedInterval = value;
                RaisePropertyChanged(() => IsRequestedInterval);
            }
        }

        public SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel> SupportingWorkOrders
        {
            get { return _supportingWorkOrders; }
            set
            {
                _supportingWorkOrders = value;
                RaisePropertyChanged(() => SupportingWorkOrders);
            }
        }

        public int JobHistoryCount
        {
            get { return _jobHistoryCount; }
            set
            {
                _jobHistoryCount = value;
                RaisePropertyChanged(() => JobHistoryCount);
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

        public UnplannedWorkOrderDetailViewModel SelectedSupportingWO
        {
            get { return _selectedSupportingWO; }
            set
            {
                _selectedSupportingWO = value;
                RaisePropertyChanged(() => SelectedSupportingWO);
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

        /// <summary>
        /// A blank RequestId marks a new request in the success-message logic.
        /// </summary>
        public string RequestId
        {
            get { return Entity != null ? Entity.RequestId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestId, value))
                    {
                        Entity.RequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequestId);
                }
            }
        }

        public string ReasonId
        {
            get { return Entity != null ? Entity.ReasonId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReasonId, value))
                    {
                        Entity.ReasonId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReasonId);
                }
            }
        }

        public string ReasonDescription
        {
            get { return Entity != null ? Entity.ReasonDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReasonDescription, value))
                    {
                        Entity.ReasonDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReasonDescription);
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
        /// When false, AddChecklistValidations requires RiskAssessmentMappedComment to be filled
        /// in.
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
        /// When false, the job history comment rule applies.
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
        /// When false, the supporting work order comment rule applies.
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
        /// Stamped onto each job linked through LinkJobs.
        /// </summary>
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

        private EvraTo.Framework.Common.Module.ViewModel.Attachments.DocumentDetailCollectionViewModel _attachmentsValue;

        public EvraTo.Framework.Common.Module.ViewModel.Attachments.DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachmentsValue; }
            // MvvmLight Set stores the value and raises the notification only when the value
            // differs from the current one.
            set { Set(() => Attachments, ref _attachmentsValue, value); }
        }

        private EvraTo.Framework.Common.Model.KPI _maxRiskColorValue;

        public EvraTo.Framework.Common.Model.KPI MaxRiskColor
        {
            get { return _maxRiskColorValue; }
            set { Set(() => MaxRiskColor, ref _maxRiskColorValue, value); }
        }

        private string _maxRiskDescriptionValue;

        public string MaxRiskDescription
        {
            get { return _maxRiskDescriptionValue; }
            set { Set(() => MaxRiskDescription, ref _maxRiskDescriptionValue, value); }
        }

        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> ReasonsList
        {
            get { return _reasonsList; }
            set { Set(() => ReasonsList, ref _reasonsList, value); }
        }

        /// <summary>
        /// Compared against the WorkOrderRescheduleStatus key values to pick the success message
        /// after a save or create.
        /// </summary>
        public string RescheduleStatus
        {
            get { return Entity != null ? Entity.RescheduleStatus : default(string); }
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
    }
}
