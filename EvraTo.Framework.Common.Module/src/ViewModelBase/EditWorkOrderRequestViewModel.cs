/*
 * Backs an edit form for a maintenance job change request: it holds the job's current name, type
 * and interval values next to requested ones, keeps the requested interval rows in
 * Entity.NewInterval in step with the requested fields, and validates them. Setup goes through
 * SetJobDetails, which copies the current values into the requested fields, or
 * SetProcessRequestDetails, which loads both sides from the entity and then works out which
 * changes need an approve or reject choice. Requested-field setters run change handlers that
 * rewrite the matching interval row, mark the wrapper dirty, invoke ExternalChanges and refresh
 * the CanUpdate flags. Visibility flags derived from the interval type decide which fields show
 * and which validations apply, and SetSave gathers selected other components and approval statuses
 * into the entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.CommandWpf;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Telerik.Windows.Controls;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ViewModel;
    using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;

    /// <summary>
    /// EditWorkOrderRequestViewModel class.
    /// </summary>
    public partial class EditWorkOrderRequestViewModel : BaseEntityWrapper<EditWorkOrderRequest>
    {
        /// <summary>
        /// Wraps a freshly created, empty request and passes true as the base constructor's third
        /// argument; the body then registers the field validation rules through OnInitialised.
        /// </summary>
        public EditWorkOrderRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new EditWorkOrderRequest(), context, true)
        {
            // Registers the field rules only; the approve or reject rules are added separately
            // through AddApproveRejectValidation.
            OnInitialised();
        }

        /// <summary>
        /// Uses the base's parameterless construction and skips OnInitialised, so an instance built
        /// this way has no validation rules registered and no navigation context passed in.
        /// </summary>
        public EditWorkOrderRequestViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing request instead of a new one; the base is called without the third
        /// argument used by the other context-taking constructor.
        /// </summary>
        public EditWorkOrderRequestViewModel(EditWorkOrderRequest entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Same rule registration as the other context-taking constructor, so both produce the
            // same set of field checks.
            OnInitialised();
        }

        /// <summary>
        /// External changes action.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Indicates whether Is running hours job.
        /// </summary>
        private bool _isRunningHoursJob;

        /// <summary>
        /// Indicates whether Is select all components.
        /// </summary>
        private bool _isSelectAllComponents;

        /// <summary>
        /// Indicates whether Is in history mode.
        /// </summary>
        private bool _isInHistoryMode = false;

        /// <summary>
        /// Name approval button values.
        /// </summary>
        private ApprovedJobDetailsButtonsViewModel _nameApproval;

        /// <summary>
        /// Type approval button values.
        /// </summary>
        private ApprovedJobDetailsButtonsViewModel _typeApproval;

        /// <summary>
        /// Interval approval button values.
        /// </summary>
        private ApprovedJobDetailsButtonsViewModel _intervalApproval;

        /// <summary>
        /// Description approval button values.
        /// </summary>
        private ApprovedJobDetailsButtonsViewModel _descriptionApproval;

        /// <summary> 
        /// Indicates whether it can update name.
        /// </summary>
        private bool _canUpdatedName;

        /// <summary>
        /// Indicates whether it can update type.
        /// </summary>
        private bool _canUpdateType;

        /// <summary>
        /// Indicates whether it can update interval.
        /// </summary>
        private bool _canUpdateInterval;

        /// <summary>
        /// Other components.
        /// </summary>
        private SpecialisedObservableCollection<MappedWorkOrderViewModel> _otherComponents;

        /// <summary>
        /// Planning maintenance schedule template job Id.
        /// </summary>
        private string _pstId;

        /// <summary>
        /// Job type list.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _jobTypeList;

        /// <summary>
        /// Calendar based list.
        /// </summary>
        private List<Lookup> _calendarBasedList;

        /// <summary>
        /// Counter based list.
        /// </summary>
        private List<Lookup> _counterBasedList;

        /// <summary>
        /// Job interval type list.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;

        /// <summary>
        /// Is interval type enabled.
        /// </summary>
        private bool _isIntervalTypeEnabled;

        /// <summary>
        /// Is counter type enabled.
        /// </summary>
        private bool _isCounterTypeEnabled;

        /// <summary>
        /// selected type.
        /// </summary>
        private Lookup _selectedJobType;

        /// <summary>
        /// Selected Job Interval type.
        /// </summary>
        private MaintenanceAttributeLookup _selectedJobIntervalType;

        /// <summary>
        /// Selected Calendar type.
        /// </summary>
        private Lookup _selectedCalendarType;

        /// <summary>
        /// Selected counter type.
        /// </summary>
        private Lookup _selectedCounterType;

        /// <summary>
        /// Calendar.
        /// </summary>
        private int? _calendar;

        /// <summary>
        /// Counter.
        /// </summary>
        private int? _counter;

        /// <summary>
        /// From hours.
        /// </summary>
        private int? _fromHours;

        /// <summary>
        /// To hours.
        /// </summary>
        private int? _toHours;

        /// <summary>
        /// Hours.
        /// </summary>
        private int? _hours;

        /// <summary>
        /// Revolutions.
        /// </summary>
        private int? _revolutions;

        /// <summary>
        /// Events.
        /// </summary>
        private int? _events;

        /// <summary>
        /// Is calendar intervals visible.
        /// </summary>
        private bool _isCalendarIntervalsVisible;

        /// <summary>
        /// Is counter intervals visible.
        /// </summary>
        private bool _isCounterIntervalsVisible;

        /// <summary>
        /// Is multiple counters visible.
        /// </summary>
        private bool _isMultipleCountersVisible;

        /// <summary>
        /// Is running hours range visible.
        /// </summary>
        private bool _isRunningHoursRangeVisible;

        /// <summary>
        /// Is description of events visible.
        /// </summary>
        private bool _isDescriptionOfEventsVisible;

        /// <summary>
        /// Is requested calendar intervals visible.
        /// </summary>
        private bool _isRequestedCalendarIntervalsVisible;

        /// <summary>
        /// Is requested counter intervals visible.
        /// </summary>
        private bool _isRequestedCounterIntervalsVisible;

        /// <summary>
        /// Is requested multiple counters visible.
        /// </summary>
        private bool _isRequestedMultipleCountersVisible;

        /// <summary>
        /// Is requested running hours range visible.
        /// </summary>
        private bool _isRequestedRunningHoursRangeVisible;

        /// <summary>
        /// Is requested description of events visible.
        /// </summary>
        private bool _isRequestedDescriptionOfEventsVisible;

        /// <summary>
        /// Requested job type.
        /// </summary>
        private Lookup _requestedJobType;

        /// <summary>
        /// Requested calendar type.
        /// </summary>
        private Lookup _requestedCalendarType;

        /// <summary>
        /// Requested counter type.
        /// </summary>
        private Lookup _requestedCounterType;

        /// <summary>
        /// Requested job interval type.
        /// </summary>
        private MaintenanceAttributeLookup _requestedJobIntervalType;

        /// <summary>
        /// Requested counter.
        /// </summary>
        private int? _requestedCounter;

        /// <summary>
        /// Requested calendar.
        /// </summary>
        private int? _requestedCalendar;

        /// <summary>
        /// Requested hours.
        /// </summary>
        private int? _requestedHours;

        /// <summary>
        /// Requested revolutions.
        /// </summary>
        private int? _requestedRevolutions;

        /// <summary>
        /// Requested events.
        /// </summary>
        private int? _requestedEvents;

        /// <summary>
        /// Requested description.
        /// </summary>
        private string _requestedDescription;

        /// <summary>
        /// Description of events.
        /// </summary>
        private string _descriptionOfEvents;

        /// <summary>
        /// Requested from hours.
        /// </summary>
        private int? _requestedFromHours;

        /// <summary>
        /// Requested to hours.
        /// </summary>
        private int? _requestedToHours;

        /// <summary>
        /// Is calendar range intervals visible.
        /// </summary>
        private bool _isCalendarRangeIntervalsVisible;

        /// <summary>
        /// Is requested calendar range intervals visible.
        /// </summary>
        private bool _isRequestedCalendarRangeIntervalsVisible;

        /// <summary>
        /// Calendar from.
        /// </summary>
        private int? _calendarFrom;

        /// <summary>
        /// Calendar to.
        /// </summary>
        private int? _calendarTo;

        /// <summary>
        /// Requested calendar from.
        /// </summary>
        private int? _requestedCalendarFrom;

        /// <summary>
        /// Requested calendar to.
        /// </summary>
        private int? _requestedCalendarTo;

        /// <summary>
        /// Initialises the approval buttons.
        /// </summary>
        private void InitialseApprovalButtons()
        {
            // Builds one approve/reject button model per changeable detail from the status already
            // stored on the request, so a request decided earlier opens with its choices
            // preselected. Each run replaces the four button models with new instances rather than
            // updating the old ones, and each setter raises PropertyChanged so bound controls pick
            // up the new models.
            NameApproval = CreateRadioButtonValues(JobNameChangedStatus);
            TypeApproval = CreateRadioButtonValues(JobTypeChangedStatus);
            IntervalApproval = CreateRadioButtonValues(IntervalChangedStatus);
            DescriptionApproval = CreateRadioButtonValues(JobDescriptionChangedStatus);
        }

        /// <summary>
        /// The stored status preselects the approve or reject button, with the keys the buttons
        /// themselves report.
        /// </summary>
        private bool CheckApprovedStatus(string status)
        {
            // Plain string equality against the approved key, so a null, blank or differently
            // cased stored status does not preselect the approve button.
            return status == EnumsHelper.GetKeyValue(PMSRequestStatus.APPROVED);
        }

        /// <summary>
        /// Counterpart check for the reject button; a status that matches neither key leaves both
        /// buttons clear.
        /// </summary>
        private bool CheckRejectedStatus(string status)
        {
            // Same comparison style as CheckApprovedStatus, against the rejected key.
            return status == EnumsHelper.GetKeyValue(PMSRequestStatus.REJECTED);
        }

        /// <summary>
        /// Any approve or reject choice is a change of the request.
        /// </summary>
        private void OnRadioButtonChanged()
        {
            // Marks the wrapper dirty before telling the host through ExternalChanges, so a host
            // that reads the dirty state inside its callback already sees this choice.
            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// The message shown when a changed field has neither approve nor reject chosen.
        /// </summary>
        private string ValidatationMsg(string fieldName)
        {
            // Example: for "Interval" the text reads "Kindly choose an action for Interval:
            // Approve or Reject."; the field name is inserted as given.
            return $"Kindly choose an action for {fieldName}: Approve or Reject.";
        }

        /// <summary>
        /// Re-evaluates which changed fields need an approve or reject choice.
        /// </summary>
        private void CheckUpdateButtonsEnabilities()
        {
            // Recomputes the name, type and interval flags from the old and requested values;
            // these flags decide whether the approval rules from AddApproveRejectValidation demand
            // a choice. Description has no flag of its own here; an event description change feeds
            // into the interval flag instead.
            CheckCanUpdateName();
            CheckCanUpdateType();
            CheckCanUpdateInterval();
        }

        /// <summary>
        /// Creates the radio button values.
        /// </summary>
        /// <param name="status">Status.</param>
        private ApprovedJobDetailsButtonsViewModel CreateRadioButtonValues(string status)
        {
            // The third argument is true when no status was stored yet. The child's
            // OnRadioButtonChanged hook is wired back to this view model, so clicking approve or
            // reject in any of the four models marks the request dirty and notifies the host.
            return new ApprovedJobDetailsButtonsViewModel(NavigationContext, CheckApprovedStatus(status), CheckRejectedStatus(status), string.IsNullOrWhiteSpace(status))
            {
                OnRadioButtonChanged = OnRadioButtonChanged
            };
        }

        /// <summary>
        /// Called when is select all components changed.
        /// </summary>
        private void OnIsSelectAllComponentsChanged()
        {
            // Pushes the select-all value down to the components; nothing happens while the list
            // is null or empty.
            if (_otherComponents != null && _otherComponents.Any())
            {
                // ToList iterates a copy of the observable collection, and each component applies
                // the value through its own UpdateComponentSelection.
                _otherComponents.ToList().ForEach(component => component.UpdateComponentSelection(_isSelectAllComponents));
            }
        }

        /// <summary>
        /// Raises the external property change.
        /// </summary>
        private void RaiseExternalPropertyChange()
        {
            // Re-raises PropertyChanged for the name, interval and type approval models so
            // bindings and the rules registered on those properties re-run; DescriptionApproval is
            // not part of this set.
            RaisePropertyChanged(() => NameApproval);
            RaisePropertyChanged(() => IntervalApproval);
            RaisePropertyChanged(() => TypeApproval);
        }

        /// <summary>
        /// Sets the other components.
        /// </summary>
        /// <param name="otherComponents">Other components.</param>
        public void SetOtherComponents(List<MappedWorkOrder> otherComponents)
        {
            // A null or empty input still replaces OtherComponents with an empty collection rather
            // than leaving the previous list in place.
            if (otherComponents != null && otherComponents.Any())
            {
                // Each wrapped component gets CheckIsSelectAllComponents as its OnSelected
                // callback, so ticking or unticking one keeps the select-all box in step; every
                // wrapper is built with false as its third constructor argument.
                OtherComponents = new SpecialisedObservableCollection<MappedWorkOrderViewModel>(NavigationContext, otherComponents.Select(component => new MappedWorkOrderViewModel(component, NavigationContext, false) { OnSelected = CheckIsSelectAllComponents }));
            }
            else
            {
                OtherComponents = new SpecialisedObservableCollection<MappedWorkOrderViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Sets the default component: listed first, selected and locked.
        /// </summary>
        /// <param name="workOrderId">Work order Id.</param>
        public void SetDefaultComponent(string workOrderId)
        {
            // Moves the component to index 0 first, then locks and selects it and refreshes the
            // select-all flag; both steps do nothing when no component carries that work order Id.
            PutDefaultComponentOnTop(workOrderId);
            SelectAndDisableDefaultComponent(workOrderId);
        }

        /// <summary>
        /// Puts the default component on top.
        /// </summary>
        /// <param name="workOrderId">Work order Id.</param>
        private void PutDefaultComponentOnTop(string workOrderId)
        {
            // HasComponent also covers a null list, so the lookup below runs only on a populated
            // collection.
            if (HasComponent(workOrderId))
            {
                // The first component with the Id is taken; if several share the Id, the later
                // ones stay where they are.
                MappedWorkOrderViewModel defaultComponent = _otherComponents.FirstOrDefault(component => component.WorkOrderId == workOrderId);

                if (defaultComponent != null)
                {
                    // Remove then Insert at 0 moves the same instance, so its selection state and
                    // callback survive. Example: [A, B, C] with C as default becomes [C, A, B].
                    _otherComponents.Remove(defaultComponent);
                    _otherComponents.Insert(0, defaultComponent);
                }
            }
        }

        /// <summary>
        /// Selects the and disable default component.
        /// </summary>
        /// <param name="workOrderId">Work order Id.</param>
        private void SelectAndDisableDefaultComponent(string workOrderId)
        {
            // Disabling the default component also keeps it out of the list SetSave builds, which
            // takes components that are both enabled and selected.
            if (HasComponent(workOrderId))
            {
                // Locks the default component first so the user cannot untick it afterwards.
                OtherComponents.FirstOrDefault(component => component.WorkOrderId == workOrderId).IsEnabled = false;
                // SetDefaultSelected is called on the default component after it is locked.
                OtherComponents.FirstOrDefault(component => component.WorkOrderId == workOrderId).SetDefaultSelected();
                // The select-all flag is recomputed because the default is now selected. Example:
                // with [default, B] and B unselected the flag stays false; once B is ticked it
                // becomes true.
                CheckIsSelectAllComponents();
            }
        }

        /// <summary>
        /// Determines whether has component.
        /// </summary>
        /// <param name="workOrderId">Work order Id.</param>
        private bool HasComponent(string workOrderId)
        {
            // True when the list exists and at least one component carries the Id; comparison is
            // plain string equality, so a null Id matches components whose WorkOrderId is null.
            return _otherComponents != null && _otherComponents.Any(component => component.WorkOrderId == workOrderId);
        }

        /// <summary>
        /// Check is select all components.
        /// </summary>
        private void CheckIsSelectAllComponents()
        {
            // With no components the flag keeps its previous value instead of becoming true for an
            // empty set.
            if (_otherComponents != null && _otherComponents.Any())
            {
                // Writes the field instead of going through the IsSelectAllComponents setter, so
                // OnIsSelectAllComponentsChanged does not fire and push the computed value back
                // onto the components. Example: three components with two selected give false;
                // selecting the third gives true.
                _isSelectAllComponents = _otherComponents.ToList().All(component => component.IsSelected);
                RaisePropertyChanged(() => IsSelectAllComponents);
            }
        }

        /// <summary>
        /// Sets the view and history mode enability.
        /// </summary>
        /// <param name="canSelectComponents">Can select components.</param>
        public void SetViewAndHistoryModeEnability(bool canSelectComponents)
        {
            // A null or empty component list is skipped; otherwise each component receives the
            // flag.
            if (_otherComponents != null && _otherComponents.Any())
            {
                // Each component decides for itself how the flag affects its selectability.
                _otherComponents.ToList().ForEach(component => component.SetViewAndHistoryModeEnability(canSelectComponents));
            }
        }

        /// <summary>
        /// Sets the save.
        /// </summary>
        public void SetSave()
        {
            // Ensures the target list exists before components are copied into it.
            if (Entity != null && Entity.OtherWorkOrderToUpdate == null)
            {
                Entity.OtherWorkOrderToUpdate = new List<string>();
            }

            // The list is cleared and refilled when some component is both enabled and selected;
            // otherwise whatever it already held is kept. Disabled components such as the locked
            // default are left out. Example: default (disabled, selected), B (selected) and C
            // (unselected) give [B's Id].
            if (_otherComponents != null && _otherComponents.Any(component => component.IsEnabled && component.IsSelected))
            {
                Entity.OtherWorkOrderToUpdate.Clear();
                Entity.OtherWorkOrderToUpdate.AddRange(_otherComponents.Where(component => component.IsEnabled && component.IsSelected).Select(component => component.WorkOrderId));
            }

            // Takes the first interval flagged IsDeleted out of NewInterval.
            if (Entity != null && Entity.NewInterval != null && Entity.NewInterval.Any(interval => interval.IsDeleted))
            {
                TaskIntervalValue intervalToDelete = Entity.NewInterval.FirstOrDefault(interval => interval.IsDeleted);
                Entity.NewInterval.Remove(intervalToDelete);
            }

            if (Entity != null)
            {
                // Copies the approve or reject choice of each button model into the entity; a
                // missing button model writes null for that status.
                Entity.IntervalChangedStatus = IntervalApproval?.Status;
                Entity.JobNameChangedStatus = NameApproval?.Status;
                Entity.JobTypeChangedStatus = TypeApproval?.Status;
                Entity.JobDescriptionChangedStatus = DescriptionApproval?.Status;
            }
        }

        /// <summary>
        /// Deletes the old task interval values.
        /// </summary>
        private void DeleteOldTaskIntervalValues()
        {
            // Rows that carry a PtvId are kept but flagged IsDeleted, while rows without one are
            // dropped in the loop below. Example: [A with a PtvId, B without] ends as [A flagged
            // deleted].
            if (Entity.NewInterval.Any(task => !task.IsDeleted && !string.IsNullOrWhiteSpace(task.PtvId)))
            {
                foreach (TaskIntervalValue newTaskInterval in Entity.NewInterval.Where(task => !task.IsDeleted && !string.IsNullOrWhiteSpace(task.PtvId)))
                {
                    newTaskInterval.IsDeleted = true;
                }
            }

            // Iterates a copy so that rows can be removed from NewInterval inside the loop; rows
            // already flagged deleted but carrying a PtvId are left untouched.
            List<TaskIntervalValue> tasks = Entity.NewInterval.ToList();
            foreach (TaskIntervalValue intervalToDelete in tasks.Where(task => string.IsNullOrWhiteSpace(task.PtvId)))
            {
                Entity.NewInterval.Remove(intervalToDelete);
            }
        }

        /// <summary>
        /// Called when requested job type changed.
        /// </summary>
        private void OnRequestedJobTypeChanged()
        {
            // A null selection leaves NewJobType and NewJobTypeId as they were, yet the edit is
            // still recorded as dirty, reported to the host and the type flag is recomputed.
            if (_requestedJobType != null)
            {
                NewJobType = _requestedJobType.Description;
                NewJobTypeId = _requestedJobType.Identifier;
            }

            AddIsDirty();
            RaiseExternalChanges();
            CheckCanUpdateType();
        }

        /// <summary>
        /// Creates the new task interval values.
        /// </summary>
        private void CreateNewTaskIntervalValues()
        {
            // Adds fresh rows to NewInterval for the requested interval type, each carrying PstId
            // and no PtvId, so a later type change removes them outright in
            // DeleteOldTaskIntervalValues instead of flagging them.
            string intervalType = null;

            if (_requestedJobIntervalType != null)
            {
                intervalType = _requestedJobIntervalType.AttributeId;
            }

            // Calendar row for the three interval types that show a calendar interval.
            // TimebasedandCountbased also matches the next check, so it gets two rows: calendar
            // first, then counter.
            if (intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.TimebasedIntervalOnly) || intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ClaendarBasedAndRunningHours) || intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.TimebasedandCountbased))
            {
                Entity.NewInterval.Add(new TaskIntervalValue() { IsCalenderBased = true, PstId = PstId });
            }

            // Counter row whose PjiId and IntervalType come from the requested counter type; with
            // no counter type chosen both stay null until RequestedCounterType is set.
            if (intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CountbasedIntervalOnly) || intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.TimebasedandCountbased))
            {
                Entity.NewInterval.Add(new TaskIntervalValue() { IsCalenderBased = false, PstId = PstId, PjiId = _requestedCounterType?.Identifier, IntervalType = _requestedCounterType?.Description });
            }

            // A running hours range uses one non-calendar row fixed to the Hours interval,
            // whatever counter type was selected before.
            if (intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange))
            {
                Entity.NewInterval.Add(new TaskIntervalValue() { IsCalenderBased = false, PstId = PstId, PjiId = EnumsHelper.GetKeyValue(JobIntervalType.Hours), IntervalType = EnumsHelper.GetDescription(JobIntervalType.Hours) });
            }

            // Calendar range gets a calendar row whose unit is filled in when
            // RequestedCalendarType changes. A null type or one not listed in these checks, such
            // as RunningHoursJobs, adds no row.
            if (intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBasedRange))
            {
                Entity.NewInterval.Add(new TaskIntervalValue() { IsCalenderBased = true, PstId = PstId });
            }
        }

        /// <summary>
        /// Checks the enabilities.
        /// </summary>
        private void CheckEnabilities()
        {
            // The counter type picker is disabled for a running hours job and when the current
            // interval type is counter-only. Example: current type CountbasedIntervalOnly gives
            // false; TimebasedandCountbased with the running hours flag clear gives true.
            IsCounterTypeEnabled = !_isRunningHoursJob && _selectedJobIntervalType?.AttributeId != EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CountbasedIntervalOnly);
        }

        /// <summary>
        /// Called when is job intervals requested changed.
        /// </summary>
        private void OnIsJobIntervalsRequestedChanged()
        {
            // Clears the requested values through their setters, so each value that was set fires
            // its handler and writes null into the matching interval row; the counter type is
            // cleared too, calendar from and to are not.
            RequestedCalendar = null;
            RequestedCalendarType = null;
            RequestedCounter = null;
            RequestedCounterType = null;
            RequestedHours = null;
            RequestedRevolutions = null;
            RequestedEvents = null;
            RequestedDescription = null;
            RequestedFromHours = null;
            RequestedToHours = null;
        }

        /// <summary>
        /// Called when requested job interval type changing.
        /// </summary>
        /// <param name="value">Job interval type value.</param>
        private void OnRequestedJobIntervalTypeChanging(ref MaintenanceAttributeLookup value)
        {
            // Guards only a change between two non-null types; picking a first type or clearing
            // the type passes straight through.
            if (_requestedJobIntervalType != null && value != null)
            {
                string oldIntervalType = _requestedJobIntervalType.AttributeId;
                string newIntervalType = value.AttributeId;
                // True when no requested counter type is chosen or it is Hours, the counter a
                // running hours range row is fixed to.
                bool hoursCounterListContainsHours = _requestedCounterType == null || _requestedCounterType.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Hours);

                // Counter-only to running hours range is refused unless the counter is Hours.
                // Writing the old type back into value makes the setter see no change, skip the
                // changed handler and still raise PropertyChanged, which snaps the picker back.
                if (oldIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CountbasedIntervalOnly) && newIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange) && !hoursCounterListContainsHours)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot change to running hours as the job does not contains hours counter.");
                    value = _requestedJobIntervalType;
                }

                // A calendar type, plain or range, cannot become counter-only or running hours
                // range. Example: old CalendarBasedRange to new CountbasedIntervalOnly shows the
                // alert and keeps CalendarBasedRange; moves between calendar types are allowed.
                if ((oldIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.TimebasedIntervalOnly) || oldIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBasedRange)) && (newIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CountbasedIntervalOnly) || newIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange)))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot change calendar type to counter interval type.");
                    value = _requestedJobIntervalType;
                }
            }
        }

        /// <summary>
        /// Called when requested job interval type changed.
        /// </summary>
        private void OnRequestedJobIntervalTypeChanged()
        {
            // Stores the new type on the entity, then recomputes the requested visibilities before
            // rebuilding rows, because the later steps and validations read those flags.
            NewIntervalTypeId = _requestedJobIntervalType?.AttributeId;
            NewIntervalType = _requestedJobIntervalType?.AttributeName;
            UpdateRequestedVisibilities();
            // Old rows are retired before new rows are built so the handlers, which look up the
            // first non-deleted row of a kind, find the new ones.
            DeleteOldTaskIntervalValues();
            CreateNewTaskIntervalValues();
            // Clears the requested numbers after the new rows exist; each cleared setter writes
            // null into the fresh rows. The requested counter type is left as it was, so it keeps
            // matching the counter row built from it.
            SetOldValuesToNull();
            CheckDescriptionOfEvents();
            // Uses the running hours flag as last computed by a setup path; this handler does not
            // recompute it from the new type.
            if (_isRunningHoursJob)
            {
                SetDefaultHoursCounter();
            }

            // Marking dirty and notifying the host come last, after rows and visibilities are
            // settled, so the host sees the finished state.
            AddIsDirty();
            RaiseExternalChanges();
            // Interval type Ids differ after most changes, which alone makes CanUpdateInterval
            // true outside history mode.
            CheckCanUpdateInterval();
        }

        /// <summary>
        /// Called when requested from hours changed.
        /// </summary>
        private void OnRequestedFromHoursChanged()
        {
            // From hours lives in IntervalValue of the first non-deleted non-calendar row, the
            // same row and field the counter handler writes.
            TaskIntervalValue requestedFromHours = Entity.NewInterval.FirstOrDefault(interval => !interval.IsDeleted && !interval.IsCalenderBased);
            if (requestedFromHours != null)
            {
                requestedFromHours.IntervalValue = _requestedFromHours;
            }

            // The request counts as changed even when no row was found to hold the value.
            AddIsDirty();
            RaiseExternalChanges();
            CheckCanUpdateInterval();
        }

        /// <summary>
        /// Called when requested to hours changed.
        /// </summary>
        private void OnRequestedToHoursChanged()
        {
            // To hours goes into IntervalToValue of that same non-calendar row, so one row carries
            // the whole range.
            TaskIntervalValue requestedToHours = Entity.NewInterval.FirstOrDefault(interval => !interval.IsDeleted && !interval.IsCalenderBased);
            if (requestedToHours != null)
            {
                requestedToHours.IntervalToValue = _requestedToHours;
            }

            AddIsDirty();
            RaiseExternalChanges();
            CheckCanUpdateInterval();
        }

        /// <summary>
        /// Called when requested calendar changed.
        /// </summary>
        private void OnRequestedCalendarChanged()
        {
            // Picks the first non-deleted row flagged IsCalenderBased, the same row the calendar
            // range handlers use.
            TaskIntervalValue requestedCalendar = Entity.NewInterval.FirstOrDefault(interval => !interval.IsDeleted && interval.IsCalenderBased);
            if (requestedCalendar != null)
            {
                requestedCalendar.IntervalValue = _requestedCalendar;
            }

            AddIsDirty();
            RaiseExternalChanges();
            CheckCanUpdateInterval();
        }

        /// <summary>
        /// Called when requested counter changed.
        /// </summary>
        private void OnRequestedCounterChanged()
        {
            // The counter value shares IntervalValue of the first non-deleted non-calendar row
            // with running hours from.
            TaskIntervalValue requestedCounter = Entity.NewInterval.FirstOrDefault(interval => !interval.IsDeleted && !interval.IsCalenderBased);
            if (requestedCounter != null)
            {
                requestedCounter.IntervalValue = _requestedCounter;
            }

            AddIsDirty();
            RaiseExternalChanges();
            CheckCanUpdateInterval();
        }

        /// <summary>
        /// Sets the old values to null.
        /// </summary>
        private void SetOldValuesToNull()
        {
            // Goes through the setters so the cleared values reach the interval rows and
            // validation; RequestedCounterType and RequestedJobType are left untouched here.
            RequestedCalendar = null;
            RequestedCounter = null;
            RequestedCalendarType = null;
            RequestedFromHours = null;
            RequestedToHours = null;
            RequestedRevolutions = null;
            RequestedHours = null;
            RequestedEvents = null;
            RequestedDescription = null;
            RequestedCalendarFrom = null;
            RequestedCalendarTo = null;
        }

        /// <summary>
        /// Checks is requested running hours job.
        /// </summary>
        private void CheckIsRequestedRunningHoursJob()
        {
            // Leaves the flag unchanged when no requested type is set, so its value may come from
            // an earlier CheckIsRunningHoursJob call.
            if (_requestedJobIntervalType != null)
            {
                string intervalType = _requestedJobIntervalType.AttributeId;
                _isRunningHoursJob = intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
            }
        }

        /// <summary>
        /// Checks is running hours job.
        /// </summary>
        private void CheckIsRunningHoursJob()
        {
            // Same test on the current interval type; both checks share _isRunningHoursJob, so
            // whichever runs last decides.
            if (_selectedJobIntervalType != null)
            {
                string intervalType = SelectedJobIntervalType.AttributeId;
                _isRunningHoursJob = intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
            }
        }

        /// <summary>
        /// Updates the visibilities.
        /// </summary>
        private void UpdateVisibilities()
        {
            // With no current type the visibility flags keep their old values.
            if (_selectedJobIntervalType != null)
            {
                string intervalType = SelectedJobIntervalType.AttributeId;
                // Maps the current interval type onto field groups. Example:
                // TimebasedandCountbased shows calendar and counter; ClaendarBasedAndRunningHours
                // shows calendar and multiple counters; RunningHoursJobs shows only multiple
                // counters.
                IsCalendarIntervalsVisible = intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.TimebasedandCountbased) || intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.TimebasedIntervalOnly) || intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ClaendarBasedAndRunningHours);
                IsCounterIntervalsVisible = intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.TimebasedandCountbased) || intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CountbasedIntervalOnly);
                IsMultipleCountersVisible = intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursJobs) || intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ClaendarBasedAndRunningHours);
                // Running hours range and calendar range each show their own pair of from and to
                // fields and nothing else.
                IsRunningHoursRangeVisible = intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
                IsCalendarRangeIntervalsVisible = intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBasedRange);
            }
        }

        /// <summary>
        /// Updates the requested visibilities.
        /// </summary>
        private void UpdateRequestedVisibilities()
        {
            if (_requestedJobIntervalType != null)
            {
                // Same mapping as UpdateVisibilities, applied to the requested type and the
                // requested flags that drive validation and row lookups.
                string intervalType = _requestedJobIntervalType.AttributeId;
                IsRequestedCalendarIntervalsVisible = intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.TimebasedandCountbased) || intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.TimebasedIntervalOnly) || intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ClaendarBasedAndRunningHours);
                IsRequestedCounterIntervalsVisible = intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.TimebasedandCountbased) || intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CountbasedIntervalOnly);
                IsRequestedMultipleCountersVisible = intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursJobs) || intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ClaendarBasedAndRunningHours);
                IsRequestedRunningHoursRangeVisible = intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
                IsRequestedCalendarRangeIntervalsVisible = intervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBasedRange);
            }
        }

        /// <summary>
        /// Sets the default hours counter.
        /// </summary>
        private void SetDefaultHoursCounter()
        {
            // Acts only when the requested counter fields are shown and the counter list holds an
            // Hours entry. Assigning through the setter runs the counter type handler, which
            // writes Hours into the counter row and clears the requested counter.
            if (_isRequestedCounterIntervalsVisible && _counterBasedList != null && _counterBasedList.Any(counter => counter.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Hours)))
            {
                RequestedCounterType = _counterBasedList.FirstOrDefault(counter => counter.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Hours));
            }
        }

        /// <summary>
        /// Sets the default requested values.
        /// </summary>
        private void SetDefaultRequestedValues()
        {
            // Copies each current value into its requested twin by writing fields and raising
            // PropertyChanged directly, bypassing the setters so no change handler runs: nothing
            // is marked dirty, no interval row is rewritten and the interval type guard is
            // skipped. Afterwards each copied pair is equal, so none of them counts as a change
            // yet.
            _requestedCalendar = _calendar;
            RaisePropertyChanged(() => RequestedCalendar);
            _requestedCalendarType = _selectedCalendarType;
            RaisePropertyChanged(() => RequestedCalendarType);
            _requestedJobType = _selectedJobType;
            RaisePropertyChanged(() => RequestedJobType);
            // The interval type is copied by reference, so the requested picker shows the same
            // list entry as the current one.
            _requestedJobIntervalType = _selectedJobIntervalType;
            RaisePropertyChanged(() => RequestedJobIntervalType);
            _requestedCounter = _counter;
            RaisePropertyChanged(() => RequestedCounter);
            _requestedCounterType = _selectedCounterType;
            RaisePropertyChanged(() => RequestedCounterType);
            _requestedHours = _hours;
            RaisePropertyChanged(() => RequestedHours);
            _requestedEvents = _events;
            RaisePropertyChanged(() => RequestedEvents);
            _requestedRevolutions = _revolutions;
            RaisePropertyChanged(() => RequestedRevolutions);
            _requestedFromHours = _fromHours;
            RaisePropertyChanged(() => RequestedFromHours);
            _requestedToHours = _toHours;
            RaisePropertyChanged(() => RequestedToHours);
            _requestedCalendarFrom = _calendarFrom;
            RaisePropertyChanged(() => RequestedCalendarFrom);
            _requestedCalendarTo = _calendarTo;
            RaisePropertyChanged(() => RequestedCalendarTo);
        }

        /// <summary>
        /// Validates the running hours range from.
        /// </summary>
        private string ValidateRunningHoursRangeFrom()
        {
            // Applies only while the requested running hours range is shown. Example: from 500
            // with to 300 fails the ordering check; with to null or 0 the ordering check is
            // skipped.
            if (_isRequestedRunningHoursRangeVisible)
            {
                if (RequestedFromHours == null)
                {
                    return "Running hours from cannot be blank.";
                }

                // Zero and negative values fail here before any comparison with to.
                if (RequestedFromHours <= 0)
                {
                    return "From value should be greater than zero.";
                }

                // Equal values fail too: from 300 with to 300 reports that from should be smaller.
                if (RequestedToHours != null && RequestedToHours > 0 && RequestedFromHours >= RequestedToHours)
                {
                    return "From value should be smaller than to value.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates the running hours range to.
        /// </summary>
        private string ValidateRunningHoursRangeTo()
        {
            // Example: to 1 fails, to 2 passes, to 100000 fails the 99,999 ceiling; ordering
            // against from is left to the from rule.
            if (_isRequestedRunningHoursRangeVisible)
            {
                if (RequestedToHours == null)
                {
                    return "Running hours to cannot be blank.";
                }

                if (RequestedToHours <= 1)
                {
                    return "Running hours to should be greater than 1.";
                }

                if (RequestedToHours > 99999)
                {
                    return "Running hour to cannot be greater than 99,999";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Called when requested description changed.
        /// </summary>
        private void OnRequestedDescriptionChanged()
        {
            // This picks the first non-deleted interval that is not calendar based, as the other
            // handlers do.
            TaskIntervalValue requestedDescriptionOfEvents = Entity.NewInterval.FirstOrDefault(interval => !interval.IsDeleted && !interval.IsCalenderBased);
            if (requestedDescriptionOfEvents != null)
            {
                // The description goes into EventDescription of that row; with no such row only
                // the dirty state and flags change.
                requestedDescriptionOfEvents.EventDescription = _requestedDescription;
            }

            AddIsDirty();
            RaiseExternalChanges();
            CheckCanUpdateInterval();
        }

        private void OnInitialised()
        {
            // Runs once per constructor that calls it; the rules stay registered for the lifetime
            // of the instance.
            CreateValidations();
        }

        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            // Each rule is a lambda evaluated at validation time, so it reads the visibility flags
            // and values current at that moment rather than at registration.
            AddPropertyValidation(() => NewJobName, () => string.IsNullOrWhiteSpace(NewJobName) ? "Job name cannot be blank." : string.Empty);
            AddPropertyValidation(() => RequestedJobType, () => RequestedJobType == null ? "Job type cannot be blank." : string.Empty);
            AddPropertyValidation(() => RequestedJobIntervalType, () => RequestedJobIntervalType == null ? "Job interval type cannot be blank." : string.Empty);

            // The numeric interval rules check the requested visibility flags themselves, so
            // hidden fields do not report errors.
            AddPropertyValidation(() => RequestedCalendar, ValidateCalendar);
            // Calendar type is required for both plain calendar and calendar range intervals.
            AddPropertyValidation(() => RequestedCalendarType, () => (IsRequestedCalendarIntervalsVisible || IsRequestedCalendarRangeIntervalsVisible) && RequestedCalendarType == null ? "Calendar type cannot be blank." : string.Empty);
            AddPropertyValidation(() => RequestedCounter, ValidateCounter);
            // The event description is required only while the requested counter type is Events.
            AddPropertyValidation(() => RequestedDescription, () => IsRequestedDescriptionOfEventsVisible && string.IsNullOrWhiteSpace(RequestedDescription) ? "Description of event cannot be blank." : string.Empty);
            AddPropertyValidation(() => RequestedCounterType, () => IsRequestedCounterIntervalsVisible && RequestedCounterType == null ? "Counter type cannot be blank." : string.Empty);
            AddPropertyValidation(() => RequestedFromHours, ValidateRunningHoursRangeFrom);
            AddPropertyValidation(() => RequestedToHours, ValidateRunningHoursRangeTo);
            AddPropertyValidation(() => RequestedCalendarFrom, ValidateCalendarFrom);
            AddPropertyValidation(() => RequestedCalendarTo, ValidateCalendarTo);
        }

        /// <summary>
        /// Adds the approve reject validation.
        /// </summary>
        public void AddApproveRejectValidation()
        {
            // Approval rules are registered here rather than in CreateValidations, so they apply
            // only after this is called. Each requires a status while the matching CanUpdate flag
            // is true and a button model exists; DescriptionApproval has no rule. Example:
            // CanUpdateName true and no choice gives the Name message.
            AddPropertyValidation(() => NameApproval, () => CanUpdateName && NameApproval != null && string.IsNullOrWhiteSpace(NameApproval.Status) ? ValidatationMsg("Name") : string.Empty);
            AddPropertyValidation(() => IntervalApproval, () => CanUpdateInterval && IntervalApproval != null && string.IsNullOrWhiteSpace(IntervalApproval.Status) ? ValidatationMsg("Interval") : string.Empty);
            AddPropertyValidation(() => TypeApproval, () => CanUpdateType && TypeApproval != null && string.IsNullOrWhiteSpace(TypeApproval.Status) ? ValidatationMsg("Type") : string.Empty);
        }

        /// <summary>
        /// Validates the counter.
        /// </summary>
        private string ValidateCounter()
        {
            // Applies only while requested counter fields are shown. Example: an Hours counter of
            // 100000 fails and 99999 passes; Events at 10000 fails; Revolutions may go up to
            // 999,999,999.
            if (IsRequestedCounterIntervalsVisible)
            {
                if (RequestedCounter == null)
                {
                    return "Counters cannot be blank.";
                }

                if (RequestedCounter <= 0)
                {
                    return "Counter should be greater than zero.";
                }

                // With no counter type chosen only the blank and positive checks run.
                if (RequestedCounterType != null)
                {
                    if (RequestedCounterType.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Hours) && RequestedCounter > 99999)
                    {
                        return "Hours cannot be greater than 99,999.";
                    }

                    if (RequestedCounterType.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions) && RequestedCounter > 999999999)
                    {
                        return "Revolution cannot be greater than 999,999,999.";
                    }

                    if (RequestedCounterType.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Events) && RequestedCounter > 9999)
                    {
                        return "Events cannot be greater than 9,999.";
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates the calendar.
        /// </summary>
        private string ValidateCalendar()
        {
            // Example: 12 months passes, 241 months fails, 7 weeks fails. Other unit identifiers
            // get only the blank and positive checks.
            if (IsRequestedCalendarIntervalsVisible)
            {
                if (RequestedCalendar == null)
                {
                    return "Calendar cannot be blank.";
                }

                if (RequestedCalendar <= 0)
                {
                    return "Calendar should be greater than zero.";
                }

                if (RequestedCalendarType != null)
                {
                    if (RequestedCalendarType.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Months) && RequestedCalendar > 240)
                    {
                        return "Months cannot be greater than 240.";
                    }

                    if (RequestedCalendarType.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Weeks) && RequestedCalendar > 6)
                    {
                        return "Weeks cannot be greater than 6.";
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates the calendar from.
        /// </summary>
        private string ValidateCalendarFrom()
        {
            // From must be positive, below To when To is set, and within 240 for months or 6 for
            // weeks. Example: from 6 with to 6 fails here and also in ValidateCalendarTo.
            if (_isRequestedCalendarRangeIntervalsVisible)
            {
                if (RequestedCalendarFrom == null)
                {
                    return "Calendar from cannot be blank.";
                }

                if (RequestedCalendarFrom <= 0)
                {
                    return "Calendar from value should be greater than zero.";
                }

                // Unlike the running hours rule, a zero To still takes part in this comparison
                // once it is non-null.
                if (RequestedCalendarTo != null && RequestedCalendarFrom >= RequestedCalendarTo)
                {
                    return "Calendar from value should be less than Calendar to value.";
                }

                if (RequestedCalendarType != null)
                {
                    if (RequestedCalendarType.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Months) && RequestedCalendarFrom > 240)
                    {
                        return "Months should be between 1 to 240.";
                    }

                    if (RequestedCalendarType.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Weeks) && RequestedCalendarFrom > 6)
                    {
                        return "Weeks should be between 1 to 6.";
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates the calendar to.
        /// </summary>
        private string ValidateCalendarTo()
        {
            // To must be positive, above From when From is set, and within the same unit limits as
            // From.
            if (_isRequestedCalendarRangeIntervalsVisible)
            {
                if (RequestedCalendarTo == null)
                {
                    return "Calendar to cannot be blank.";
                }

                if (RequestedCalendarTo <= 0)
                {
                    return "Calendar to value should be greater than zero.";
                }

                if (RequestedCalendarFrom != null && RequestedCalendarTo <= RequestedCalendarFrom)
                {
                    return "Calendar to value should be greater than Calendar from value.";
                }

                if (RequestedCalendarType != null)
                {
                    if (RequestedCalendarType.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Months) && RequestedCalendarTo > 240)
                    {
                        return "Months should be between 1 to 240.";
                    }

                    if (RequestedCalendarType.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Weeks) && RequestedCalendarTo > 6)
                    {
                        return "Weeks should be between 1 to 6.";
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Sets the old job dropdowns.
        /// </summary>
        private void SetOldJobDropdowns()
        {
            // Matches the old interval type by AttributeId and the old job type by Identifier;
            // with no list or no match the current selection is kept. These setters only raise
            // PropertyChanged.
            if (_jobIntervalTypeList != null && _jobIntervalTypeList.Any(type => type.AttributeId == OldIntervalTypeId))
            {
                SelectedJobIntervalType = _jobIntervalTypeList.FirstOrDefault(type => type.AttributeId == OldIntervalTypeId);
            }

            if (_jobTypeList != null && _jobTypeList.Any(type => type.Identifier == OldJobTypeId))
            {
                SelectedJobType = _jobTypeList.FirstOrDefault(type => type.Identifier == OldJobTypeId);
            }
        }

        /// <summary>
        /// Sets the requested job drop downs.
        /// </summary>
        private void SetRequestedJobDropDowns()
        {
            // Writes the requested field directly: going through RequestedJobIntervalType would
            // run the type guard and the changed handler, which retires and rebuilds the
            // NewInterval rows being loaded.
            if (_jobIntervalTypeList != null && _jobIntervalTypeList.Any(type => type.AttributeId == NewIntervalTypeId))
            {
                _requestedJobIntervalType = _jobIntervalTypeList.FirstOrDefault(type => type.AttributeId == NewIntervalTypeId);
                RaisePropertyChanged(() => RequestedJobIntervalType);
            }

            if (_jobTypeList != null && _jobTypeList.Any(type => type.Identifier == NewJobTypeId))
            {
                // The job type field is also set directly, so loading does not mark the request
                // dirty or overwrite NewJobType.
                _requestedJobType = _jobTypeList.FirstOrDefault(type => type.Identifier == NewJobTypeId);
                RaisePropertyChanged(() => RequestedJobType);
            }
        }

        /// <summary>
        /// Sets the sub intervals.
        /// </summary>
        private void SetSubIntervals()
        {
            // Fills the current values from OldInterval according to the current visibility flags,
            // which UpdateVisibilities must have set first. Rows are classed by
            // IsCalendarBasedInterval, that is by a Months or Weeks PjiId, not by the
            // IsCalenderBased flag.
            if (Entity != null && Entity.OldInterval != null && Entity.OldInterval.Any())
            {
                if (_isCalendarIntervalsVisible)
                {
                    TaskIntervalValue oldCalendarInterval = Entity.OldInterval.FirstOrDefault(interval => IsCalendarBasedInterval(interval));
                    if (oldCalendarInterval != null)
                    {
                        Calendar = oldCalendarInterval.IntervalValue;
                        // The unit is selected only when the list holds an entry with the row's
                        // PjiId; otherwise the previous selection stays.
                        if (_calendarBasedList != null && _calendarBasedList.Any(interval => interval.Identifier == oldCalendarInterval.PjiId))
                        {
                            SelectedCalendarType = _calendarBasedList.FirstOrDefault(interval => interval.Identifier == oldCalendarInterval.PjiId);
                        }
                    }
                }

                if (_isCounterIntervalsVisible)
                {
                    // Counter and running hours range both read the first non-calendar old row;
                    // only one of the two groups is shown for a given type.
                    TaskIntervalValue oldCounterInterval = Entity.OldInterval.FirstOrDefault(interval => !IsCalendarBasedInterval(interval));
                    if (oldCounterInterval != null)
                    {
                        Counter = oldCounterInterval.IntervalValue;
                        if (_counterBasedList != null && _counterBasedList.Any(interval => interval.Identifier == oldCounterInterval.PjiId))
                        {
                            SelectedCounterType = _counterBasedList.FirstOrDefault(interval => interval.Identifier == oldCounterInterval.PjiId);
                        }
                    }
                }

                if (_isRunningHoursRangeVisible)
                {
                    TaskIntervalValue runningHoursRangeInterval = Entity.OldInterval.FirstOrDefault(interval => !IsCalendarBasedInterval(interval));
                    if (runningHoursRangeInterval != null)
                    {
                        FromHours = runningHoursRangeInterval.IntervalValue;
                        ToHours = runningHoursRangeInterval.IntervalToValue;
                    }
                }

                if (_isCalendarRangeIntervalsVisible)
                {
                    TaskIntervalValue oldCalendarRangeInterval = Entity.OldInterval.FirstOrDefault(interval => IsCalendarBasedInterval(interval));
                    if (oldCalendarRangeInterval != null)
                    {
                        CalendarFrom = oldCalendarRangeInterval.IntervalValue;
                        CalendarTo = oldCalendarRangeInterval.IntervalToValue;
                        if (_calendarBasedList != null && _calendarBasedList.Any(interval => interval.Identifier == oldCalendarRangeInterval.PjiId))
                        {
                            SelectedCalendarType = _calendarBasedList.FirstOrDefault(interval => interval.Identifier == oldCalendarRangeInterval.PjiId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the requested sub intervals.
        /// </summary>
        private void SetRequestedSubIntervals()
        {
            // Same loading for the requested side from NewInterval, writing fields directly so the
            // row handlers neither write the values back nor mark the request dirty. Rows flagged
            // deleted are not filtered out here.
            if (Entity != null && Entity.NewInterval != null && Entity.NewInterval.Any())
            {
                if (_isRequestedCalendarIntervalsVisible)
                {
                    TaskIntervalValue newCalendarInterval = Entity.NewInterval.FirstOrDefault(interval => IsCalendarBasedInterval(interval));
                    if (newCalendarInterval != null)
                    {
                        _requestedCalendar = newCalendarInterval.IntervalValue;
                        RaisePropertyChanged(() => RequestedCalendar);
                        if (_calendarBasedList != null && _calendarBasedList.Any(interval => interval.Identifier == newCalendarInterval.PjiId))
                        {
                            _requestedCalendarType = _calendarBasedList.FirstOrDefault(interval => interval.Identifier == newCalendarInterval.PjiId);
                            RaisePropertyChanged(() => RequestedCalendarType);
                        }
                    }
                }

                if (_isRequestedCounterIntervalsVisible)
                {
                    TaskIntervalValue newCounterInterval = Entity.NewInterval.FirstOrDefault(interval => !IsCalendarBasedInterval(interval));
                    if (newCounterInterval != null)
                    {
                        _requestedCounter = newCounterInterval.IntervalValue;
                        RaisePropertyChanged(() => RequestedCounter);
                        if (_counterBasedList != null && _counterBasedList.Any(interval => interval.Identifier == newCounterInterval.PjiId))
                        {
                            _requestedCounterType = _counterBasedList.FirstOrDefault(interval => interval.Identifier == newCounterInterval.PjiId);
                            RaisePropertyChanged(() => RequestedCounterType);
                        }
                    }
                }

                if (_isRequestedRunningHoursRangeVisible)
                {
                    TaskIntervalValue requestedRunningHoursRange = Entity.NewInterval.FirstOrDefault(interval => !IsCalendarBasedInterval(interval));
                    if (requestedRunningHoursRange != null)
                    {
                        _requestedFromHours = requestedRunningHoursRange.IntervalValue;
                        _requestedToHours = requestedRunningHoursRange.IntervalToValue;
                        RaisePropertyChanged(() => RequestedFromHours);
                        RaisePropertyChanged(() => RequestedToHours);
                    }
                }

                if (_isRequestedCalendarRangeIntervalsVisible)
                {
                    TaskIntervalValue newCalendarRangeInterval = Entity.NewInterval.FirstOrDefault(interval => IsCalendarBasedInterval(interval));
                    if (newCalendarRangeInterval != null)
                    {
                        _requestedCalendarFrom = newCalendarRangeInterval.IntervalValue;
                        RaisePropertyChanged(() => RequestedCalendarFrom);
                        _requestedCalendarTo = newCalendarRangeInterval.IntervalToValue;
                        RaisePropertyChanged(() => RequestedCalendarTo);
                        if (_calendarBasedList != null && _calendarBasedList.Any(interval => interval.Identifier == newCalendarRangeInterval.PjiId))
                        {
                            _requestedCalendarType = _calendarBasedList.FirstOrDefault(interval => interval.Identifier == newCalendarRangeInterval.PjiId);
                            RaisePropertyChanged(() => RequestedCalendarType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether is calendar based interval.
        /// </summary>
        /// <param name="interval">Interval.</param>
        private bool IsCalendarBasedInterval(TaskIntervalValue interval)
        {
            // Example: a row whose PjiId is the Months or Weeks key counts as calendar based;
            // Hours, Revolutions, Events or a null PjiId do not.
            return interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Months) || interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Weeks);
        }

        /// <summary>
        /// Sets the job details.
        /// </summary>
        public void SetJobDetails()
        {
            // Starting path for a request being created: current values load first and are then
            // mirrored into the requested fields, so the requested visibilities computed next
            // match the current ones.
            SetDetails();
            SetDefaultRequestedValues();
            UpdateRequestedVisibilities();
            // Event description visibility is computed before SetDefaultDescriptionOfEvents reads
            // it.
            CheckDescriptionOfEvents();
            SetDefaultDescriptionOfEvents();
            // The running hours flag here comes from CheckIsRunningHoursJob inside SetDetails.
            if (_isRunningHoursJob)
            {
                SetDefaultHoursCounter();
            }
        }

        /// <summary>
        /// Sets the job's current details: its dropdowns, the fields its interval type shows and
        /// its sub intervals.
        /// </summary>
        private void SetDetails()
        {
            // Dropdowns first, because UpdateVisibilities and CheckIsRunningHoursJob read
            // SelectedJobIntervalType and SetSubIntervals reads the visibility flags.
            SetOldJobDropdowns();
            UpdateVisibilities();
            CheckIsRunningHoursJob();
            SetSubIntervals();
            // Counter picker enablement depends on the running hours flag, so it is checked after
            // that flag is set.
            CheckEnabilities();
        }

        /// <summary>
        /// Sets the process request details.
        /// </summary>
        public void SetProcessRequestDetails()
        {
            // Loading path for an existing request: current side, then requested side, each with
            // dropdowns before visibilities before sub intervals. Here the running hours flag
            // comes from the requested type, and CheckEnabilities runs after it because it reads
            // that flag.
            SetOldJobDropdowns();
            UpdateVisibilities();
            SetSubIntervals();
            SetRequestedJobDropDowns();
            UpdateRequestedVisibilities();
            CheckIsRequestedRunningHoursJob();
            CheckEnabilities();
            SetRequestedSubIntervals();
            // Description visibility must be settled before SetDescriptionOfEvents, which reads
            // the visibility flags.
            CheckDescriptionOfEvents();
            SetDescriptionOfEvents();
            // Runs last because it compares the fully loaded current and requested values.
            CheckUpdateButtonsEnabilities();
        }

        /// <summary>
        /// Sets the default description of events.
        /// </summary>
        private void SetDefaultDescriptionOfEvents()
        {
            // Seeds both the current and the requested description from the first non-deleted,
            // non-calendar old row, so the two start equal and do not count as an interval change.
            if (_isDescriptionOfEventsVisible && Entity != null && Entity.OldInterval != null && Entity.OldInterval.Any(interval => !interval.IsDeleted && !IsCalendarBasedInterval(interval)))
            {
                TaskIntervalValue oldInterval = Entity.OldInterval.FirstOrDefault(interval => !interval.IsDeleted && !IsCalendarBasedInterval(interval));
                if (oldInterval != null)
                {
                    // Fields are written directly, so the description handler does not run and the
                    // request stays clean.
                    _requestedDescription = oldInterval.EventDescription;
                    _descriptionOfEvents = oldInterval.EventDescription;
                    RaisePropertyChanged(() => RequestedDescription);
                    RaisePropertyChanged(() => DescriptionOfEvents);
                }
            }
        }

        /// <summary>
        /// Sets the description of events.
        /// </summary>
        private void SetDescriptionOfEvents()
        {
            // Current description comes from the old rows, requested description from the new
            // rows; each side loads only while its event description is visible.
            if (_isDescriptionOfEventsVisible && Entity != null && Entity.OldInterval != null && Entity.OldInterval.Any(interval => !interval.IsDeleted && !IsCalendarBasedInterval(interval)))
            {
                TaskIntervalValue oldInterval = Entity.OldInterval.FirstOrDefault(interval => !interval.IsDeleted && !IsCalendarBasedInterval(interval));
                if (oldInterval != null)
                {
                    _descriptionOfEvents = oldInterval.EventDescription;
                    RaisePropertyChanged(() => DescriptionOfEvents);
                }
            }

            if (_isRequestedDescriptionOfEventsVisible && Entity != null && Entity.NewInterval != null && Entity.NewInterval.Any(interval => !interval.IsDeleted && !IsCalendarBasedInterval(interval)))
            {
                TaskIntervalValue newInterval = Entity.NewInterval.FirstOrDefault(interval => !interval.IsDeleted && !IsCalendarBasedInterval(interval));
                if (newInterval != null)
                {
                    _requestedDescription = newInterval.EventDescription;
                    RaisePropertyChanged(() => RequestedDescription);
                }
            }
        }

        /// <summary>
        /// Called when requested calendar type changed.
        /// </summary>
        private void OnRequestedCalendarTypeChanged()
        {
            // A unit change rewrites the calendar row's unit and clears RequestedCalendar so the
            // number is entered again; for example 12 kept after a switch from months to weeks
            // would fail the limit of 6. Without a calendar row, or when the unit is set to null,
            // nothing is marked dirty.
            TaskIntervalValue requestedCalendarTypeInterval = Entity.NewInterval.FirstOrDefault(interval => !interval.IsDeleted && interval.IsCalenderBased);
            if (requestedCalendarTypeInterval != null && _requestedCalendarType != null)
            {
                requestedCalendarTypeInterval.IntervalType = _requestedCalendarType.LongDescription;
                requestedCalendarTypeInterval.PjiId = _requestedCalendarType.Identifier;
                RequestedCalendar = null;
                AddIsDirty();
                RaiseExternalChanges();
                CheckCanUpdateInterval();
            }
        }

        /// <summary>
        /// Called when requested counter type changed.
        /// </summary>
        private void OnRequestedCounterTypeChanged()
        {
            // Same for the counter row; event description visibility is recomputed and the
            // requested description cleared once the counter type is no longer Events, then the
            // counter is cleared for re-entry.
            TaskIntervalValue requestCounterTypeInterval = Entity.NewInterval.FirstOrDefault(interval => !interval.IsDeleted && !interval.IsCalenderBased);
            if (requestCounterTypeInterval != null && _requestedCounterType != null)
            {
                requestCounterTypeInterval.IntervalType = _requestedCounterType.LongDescription;
                requestCounterTypeInterval.PjiId = _requestedCounterType.Identifier;
                CheckDescriptionOfEvents();
                if (!IsRequestedDescriptionOfEventsVisible)
                {
                    RequestedDescription = null;
                }

                RequestedCounter = null;
                AddIsDirty();
                RaiseExternalChanges();
                CheckCanUpdateInterval();
            }
        }

        /// <summary>
        /// Checks the description of events.
        /// </summary>
        private void CheckDescriptionOfEvents()
        {
            // Event descriptions show only for a shown counter interval whose type is Events,
            // computed separately for the requested and current sides.
            IsRequestedDescriptionOfEventsVisible = _isRequestedCounterIntervalsVisible && _requestedCounterType != null && _requestedCounterType.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Events);
            IsDescriptionOfEventsVisible = _isCounterIntervalsVisible && _selectedCounterType != null && _selectedCounterType.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Events);
        }

        /// <summary>
        /// Raises the external changes.
        /// </summary>
        private void RaiseExternalChanges()
        {
            // With no host callback attached, the edit is only recorded as dirty.
            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// Checks can update name.
        /// </summary>
        private void CheckCanUpdateName()
        {
            // Both names must be non-blank, otherwise the flag keeps its previous value. The
            // comparison is case sensitive, so "Pump" against "pump" counts as a change; history
            // mode forces false.
            if (!string.IsNullOrWhiteSpace(OldJobName) && !string.IsNullOrWhiteSpace(NewJobName))
            {
                _canUpdatedName = !OldJobName.Equals(NewJobName) && !_isInHistoryMode;
                RaisePropertyChanged(() => CanUpdateName);
            }
        }

        /// <summary>
        /// Checks can update type.
        /// </summary>
        private void CheckCanUpdateType()
        {
            // Compares type Ids rather than names, under the same blank and history mode rules as
            // the name check.
            if (!string.IsNullOrWhiteSpace(OldJobTypeId) && !string.IsNullOrWhiteSpace(NewJobTypeId))
            {
                _canUpdateType = !OldJobTypeId.Equals(NewJobTypeId) && !_isInHistoryMode;
                RaisePropertyChanged(() => CanUpdateType);
            }
        }

        /// <summary>
        /// Checks can update interval.
        /// </summary>
        private void CheckCanUpdateInterval()
        {
            // Checks run in turn and later ones are skipped once a difference is found; each pair
            // is compared only when both sides are set, so clearing a requested value does not by
            // itself count as a change.
            bool canUpdateIntervals = false;

            if (!string.IsNullOrWhiteSpace(OldIntervalTypeId) && !string.IsNullOrWhiteSpace(NewIntervalTypeId))
            {
                // A different interval type Id is enough on its own to require an interval
                // decision.
                canUpdateIntervals = !OldIntervalTypeId.Equals(NewIntervalTypeId);
            }

            if (!canUpdateIntervals && _selectedCalendarType != null && _requestedCalendarType != null)
            {
                // Units are compared by reference, so choosing a different list entry counts as a
                // change.
                canUpdateIntervals = !ReferenceEquals(_selectedCalendarType, _requestedCalendarType);
            }

            if (!canUpdateIntervals && _selectedCounterType != null && _requestedCounterType != null)
            {
                canUpdateIntervals = !ReferenceEquals(_selectedCounterType, _requestedCounterType);
            }

            if (!canUpdateIntervals && _calendar != null && _requestedCalendar != null)
            {
                // Example: current calendar 6 against requested 12 gives true; requested null
                // leaves the flag false.
                canUpdateIntervals = !(_calendar == _requestedCalendar);
            }

            if (!canUpdateIntervals && _counter != null && _requestedCounter != null)
            {
                canUpdateIntervals = !(_counter == _requestedCounter);
            }

            if (!canUpdateIntervals && _toHours != null && _requestedToHours != null)
            {
                canUpdateIntervals = !(_toHours == _requestedToHours);
            }

            if (!canUpdateIntervals && _fromHours != null && _requestedFromHours != null)
            {
                canUpdateIntervals = !(_fromHours == _requestedFromHours);
            }

            if (!canUpdateIntervals && _calendarTo != null && _requestedCalendarTo != null)
            {
                canUpdateIntervals = !(_calendarTo == _requestedCalendarTo);
            }

            if (!canUpdateIntervals && _calendarFrom != null && _requestedCalendarFrom != null)
            {
                canUpdateIntervals = !(_calendarFrom == _requestedCalendarFrom);
            }

            if (!canUpdateIntervals && !string.IsNullOrWhiteSpace(_descriptionOfEvents) && !string.IsNullOrWhiteSpace(_requestedDescription))
            {
                // Descriptions are compared case sensitively and only when both sides are
                // non-blank.
                canUpdateIntervals = !_descriptionOfEvents.Equals(_requestedDescription);
            }

            // History mode overrides the result: while it is set the interval flag is false
            // whatever changed.
            _canUpdateInterval = canUpdateIntervals && !_isInHistoryMode;
            RaisePropertyChanged(() => CanUpdateInterval);
        }

        /// <summary>
        /// Called when requested calendar from changed.
        /// </summary>
        private void OnRequestedCalendarFromChanged()
        {
            // Calendar range from goes into IntervalValue of the first non-deleted calendar row,
            // the same field the plain calendar handler writes.
            TaskIntervalValue requestedCalendarFrom = Entity.NewInterval.FirstOrDefault(interval => !interval.IsDeleted && interval.IsCalenderBased);
            if (requestedCalendarFrom != null)
            {
                requestedCalendarFrom.IntervalValue = _requestedCalendarFrom;
            }

            AddIsDirty();
            RaiseExternalChanges();
            CheckCanUpdateInterval();
        }

        /// <summary>
        /// Called when requested calendar to changed.
        /// </summary>
        private void OnRequestedCalendarToChanged()
        {
            // Calendar range to goes into IntervalToValue of that calendar row.
            TaskIntervalValue requestedCalendarTo = Entity.NewInterval.FirstOrDefault(interval => !interval.IsDeleted && interval.IsCalenderBased);
            if (requestedCalendarTo != null)
            {
                requestedCalendarTo.IntervalToValue = _requestedCalendarTo;
            }

            AddIsDirty();
            RaiseExternalChanges();
            CheckCanUpdateInterval();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Child collections and approval models are given their own Cleanup before their
            // references are dropped; base.Cleanup runs after all of them.
            if (_jobTypeList != null)
            {
                _jobTypeList.Cleanup();
                _jobTypeList = null;
            }

            if (_calendarBasedList != null)
            {
                // The plain lookup lists are cleared, while the observable collections get their
                // own Cleanup.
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

            if (_selectedJobType != null)
            {
                _selectedJobType = null;
            }

            if (_selectedJobIntervalType != null)
            {
                _selectedJobIntervalType = null;
            }

            if (_selectedCalendarType != null)
            {
                _selectedCalendarType = null;
            }

            if (_selectedCounterType != null)
            {
                _selectedCounterType = null;
            }

            if (_otherComponents != null)
            {
                _otherComponents.Cleanup();
                _otherComponents = null;
            }

            if (_nameApproval != null)
            {
                _nameApproval.Cleanup();
                _nameApproval = null;
            }

            if (_typeApproval != null)
            {
                _typeApproval.Cleanup();
                _typeApproval = null;
            }

            if (_intervalApproval != null)
            {
                _intervalApproval.Cleanup();
                _intervalApproval = null;
            }

            if (_descriptionApproval != null)
            {
                _descriptionApproval.Cleanup();
                _descriptionApproval = null;
            }

            base.Cleanup();
        }

        public bool IsSelectAllComponents
        {
            get { return _isSelectAllComponents; }
            set
            {
                // Set returns true only on a real change, so assigning the current value does not
                // re-push selection to the components.
                if (Set(() => IsSelectAllComponents, ref _isSelectAllComponents, value))
                {
                    OnIsSelectAllComponentsChanged();
                }
            }
        }

        public ApprovedJobDetailsButtonsViewModel NameApproval
        {
            get { return _nameApproval; }
            set
            {
                // Replacing a button model raises PropertyChanged, so bindings and the approval
                // rule on this property re-read it.
                _nameApproval = value;
                RaisePropertyChanged(() => NameApproval);
            }
        }

        public ApprovedJobDetailsButtonsViewModel TypeApproval
        {
            get { return _typeApproval; }
            set
            {
                _typeApproval = value;
                RaisePropertyChanged(() => TypeApproval);
            }
        }

        public ApprovedJobDetailsButtonsViewModel IntervalApproval
        {
            get { return _intervalApproval; }
            set
            {
                _intervalApproval = value;
                RaisePropertyChanged(() => IntervalApproval);
            }
        }

        public ApprovedJobDetailsButtonsViewModel DescriptionApproval
        {
            get { return _descriptionApproval; }
            set
            {
                _descriptionApproval = value;
                RaisePropertyChanged(() => DescriptionApproval);
            }
        }

        public bool CanUpdateName
        {
            get { return _canUpdatedName; }
            set
            {
                // A direct assignment bypasses the old/new comparison in CheckCanUpdateName until
                // that check runs again.
                _canUpdatedName = value;
                RaisePropertyChanged(() => CanUpdateName);
            }
        }

        public bool CanUpdateType
        {
            get { return _canUpdateType; }
            set
            {
                _canUpdateType = value;
                RaisePropertyChanged(() => CanUpdateType);
            }
        }

        public bool CanUpdateInterval
        {
            get { return _canUpdateInterval; }
            set
            {
                // A direct assignment is overwritten by the next CheckCanUpdateInterval, which
                // runs on every requested interval edit.
                _canUpdateInterval = value;
                RaisePropertyChanged(() => CanUpdateInterval);
            }
        }

        public SpecialisedObservableCollection<MappedWorkOrderViewModel> OtherComponents
        {
            get { return _otherComponents; }
            set
            {
                _otherComponents = value;
                RaisePropertyChanged(() => OtherComponents);
            }
        }

        public string PstId
        {
            get { return _pstId; }
            set
            {
                // Read when new interval rows are built, so it must be set before the requested
                // interval type changes.
                _pstId = value;
                RaisePropertyChanged(() => PstId);
            }
        }

        public bool IsCounterTypeEnabled
        {
            get { return _isCounterTypeEnabled; }
            set
            {
                // Bound to the counter type picker; CheckEnabilities recomputes it during setup.
                _isCounterTypeEnabled = value;
                RaisePropertyChanged(() => IsCounterTypeEnabled);
            }
        }

        public Lookup SelectedJobType
        {
            get { return _selectedJobType; }
            set
            {
                _selectedJobType = value;
                RaisePropertyChanged(() => SelectedJobType);
            }
        }

        public MaintenanceAttributeLookup SelectedJobIntervalType
        {
            get { return _selectedJobIntervalType; }
            set
            {
                // Plain setter without a handler; changing it does not refresh the current
                // visibility flags.
                _selectedJobIntervalType = value;
                RaisePropertyChanged(() => SelectedJobIntervalType);
            }
        }

        public Lookup SelectedCalendarType
        {
            get { return _selectedCalendarType; }
            set
            {
                _selectedCalendarType = value;
                RaisePropertyChanged(() => SelectedCalendarType);
            }
        }

        public Lookup SelectedCounterType
        {
            get { return _selectedCounterType; }
            set
            {
                _selectedCounterType = value;
                RaisePropertyChanged(() => SelectedCounterType);
            }
        }

        public int? Calendar
        {
            get { return _calendar; }
            set
            {
                _calendar = value;
                RaisePropertyChanged(() => Calendar);
            }
        }

        public int? Counter
        {
            get { return _counter; }
            set
            {
                _counter = value;
                RaisePropertyChanged(() => Counter);
            }
        }

        public int? FromHours
        {
            get { return _fromHours; }
            set
            {
                _fromHours = value;
                RaisePropertyChanged(() => FromHours);
            }
        }

        public int? ToHours
        {
            get { return _toHours; }
            set
            {
                _toHours = value;
                RaisePropertyChanged(() => ToHours);
            }
        }

        public bool IsCalendarIntervalsVisible
        {
            get { return _isCalendarIntervalsVisible; }
            set
            {
                _isCalendarIntervalsVisible = value;
                RaisePropertyChanged(() => IsCalendarIntervalsVisible);
            }
        }

        public bool IsCounterIntervalsVisible
        {
            get { return _isCounterIntervalsVisible; }
            set
            {
                _isCounterIntervalsVisible = value;
                RaisePropertyChanged(() => IsCounterIntervalsVisible);
            }
        }

        public bool IsMultipleCountersVisible
        {
            get { return _isMultipleCountersVisible; }
            set
            {
                _isMultipleCountersVisible = value;
                RaisePropertyChanged(() => IsMultipleCountersVisible);
            }
        }

        public bool IsRunningHoursRangeVisible
        {
            get { return _isRunningHoursRangeVisible; }
            set
            {
                _isRunningHoursRangeVisible = value;
                RaisePropertyChanged(() => IsRunningHoursRangeVisible);
            }
        }

        public bool IsDescriptionOfEventsVisible
        {
            get { return _isDescriptionOfEventsVisible; }
            set
            {
                _isDescriptionOfEventsVisible = value;
                RaisePropertyChanged(() => IsDescriptionOfEventsVisible);
            }
        }

        public bool IsRequestedCalendarIntervalsVisible
        {
            get { return _isRequestedCalendarIntervalsVisible; }
            set
            {
                _isRequestedCalendarIntervalsVisible = value;
                RaisePropertyChanged(() => IsRequestedCalendarIntervalsVisible);
            }
        }

        public bool IsRequestedCounterIntervalsVisible
        {
            get { return _isRequestedCounterIntervalsVisible; }
            set
            {
                _isRequestedCounterIntervalsVisible = value;
                RaisePropertyChanged(() => IsRequestedCounterIntervalsVisible);
            }
        }

        public bool IsRequestedMultipleCountersVisible
        {
            get { return _isRequestedMultipleCountersVisible; }
            set
            {
                _isRequestedMultipleCountersVisible = value;
                RaisePropertyChanged(() => IsRequestedMultipleCountersVisible);
            }
        }

        public bool IsRequestedRunningHoursRangeVisible
        {
            get { return _isRequestedRunningHoursRangeVisible; }
            set
            {
                _isRequestedRunningHoursRangeVisible = value;
                RaisePropertyChanged(() => IsRequestedRunningHoursRangeVisible);
            }
        }

        public bool IsRequestedDescriptionOfEventsVisible
        {
            get { return _isRequestedDescriptionOfEventsVisible; }
            set
            {
                _isRequestedDescriptionOfEventsVisible = value;
                RaisePropertyChanged(() => IsRequestedDescriptionOfEventsVisible);
            }
        }

        public Lookup RequestedCalendarType
        {
            get { return _requestedCalendarType; }
            set
            {
                // Set guards the handler, so re-selecting the current unit keeps the entered
                // number.
                if (Set(() => RequestedCalendarType, ref _requestedCalendarType, value))
                {
                    OnRequestedCalendarTypeChanged();
                }
            }
        }

        public Lookup RequestedCounterType
        {
            get { return _requestedCounterType; }
            set
            {
                // Re-selecting the current counter type keeps the counter and description; a
                // different one clears them.
                if (Set(() => RequestedCounterType, ref _requestedCounterType, value))
                {
                    OnRequestedCounterTypeChanged();
                }
            }
        }

        public int? RequestedCounter
        {
            get { return _requestedCounter; }
            set
            {
                // The handler runs only when the value really changes, writing it into the counter
                // row.
                if (Set(() => RequestedCounter, ref _requestedCounter, value))
                {
                    OnRequestedCounterChanged();
                }
            }
        }

        public int? RequestedCalendar
        {
            get { return _requestedCalendar; }
            set
            {
                if (Set(() => RequestedCalendar, ref _requestedCalendar, value))
                {
                    OnRequestedCalendarChanged();
                }
            }
        }

        public int? RequestedHours
        {
            get { return _requestedHours; }
            set
            {
                // No handler: this value is not written into an interval row and does not affect
                // the interval flag.
                _requestedHours = value;
                RaisePropertyChanged(() => RequestedHours);
            }
        }

        public int? RequestedRevolutions
        {
            get { return _requestedRevolutions; }
            set
            {
                _requestedRevolutions = value;
                RaisePropertyChanged(() => RequestedRevolutions);
            }
        }

        public int? RequestedEvents
        {
            get { return _requestedEvents; }
            set
            {
                _requestedEvents = value;
                RaisePropertyChanged(() => RequestedEvents);
            }
        }

        public string RequestedDescription
        {
            get { return _requestedDescription; }
            set
            {
                // A real change writes the text into the counter row's EventDescription.
                if (Set(() => RequestedDescription, ref _requestedDescription, value))
                {
                    OnRequestedDescriptionChanged();
                }
            }
        }

        public string DescriptionOfEvents
        {
            get { return _descriptionOfEvents; }
            set
            {
                _descriptionOfEvents = value;
                RaisePropertyChanged(() => DescriptionOfEvents);
            }
        }

        public int? RequestedFromHours
        {
            get { return _requestedFromHours; }
            set
            {
                // Changes go into the running hours row through OnRequestedFromHoursChanged.
                if (Set(() => RequestedFromHours, ref _requestedFromHours, value))
                {
                    OnRequestedFromHoursChanged();
                }
            }
        }

        public int? RequestedToHours
        {
            get { return _requestedToHours; }
            set
            {
                if (Set(() => RequestedToHours, ref _requestedToHours, value))
                {
                    OnRequestedToHoursChanged();
                }
            }
        }

        public bool IsCalendarRangeIntervalsVisible
        {
            get { return _isCalendarRangeIntervalsVisible; }
            set
            {
                _isCalendarRangeIntervalsVisible = value;
                RaisePropertyChanged(() => IsCalendarRangeIntervalsVisible);
            }
        }

        public bool IsRequestedCalendarRangeIntervalsVisible
        {
            get { return _isRequestedCalendarRangeIntervalsVisible; }
            set
            {
                _isRequestedCalendarRangeIntervalsVisible = value;
                RaisePropertyChanged(() => IsRequestedCalendarRangeIntervalsVisible);
            }
        }

        public int? CalendarFrom
        {
            get { return _calendarFrom; }
            set
            {
                _calendarFrom = value;
                RaisePropertyChanged(() => CalendarFrom);
            }
        }

        public int? CalendarTo
        {
            get { return _calendarTo; }
            set
            {
                _calendarTo = value;
                RaisePropertyChanged(() => CalendarTo);
            }
        }

        public int? RequestedCalendarFrom
        {
            get { return _requestedCalendarFrom; }
            set
            {
                if (Set(() => RequestedCalendarFrom, ref _requestedCalendarFrom, value))
                {
                    OnRequestedCalendarFromChanged();
                }
            }
        }

        public int? RequestedCalendarTo
        {
            get { return _requestedCalendarTo; }
            set
            {
                if (Set(() => RequestedCalendarTo, ref _requestedCalendarTo, value))
                {
                    OnRequestedCalendarToChanged();
                }
            }
        }

        public string IntervalChangedStatus
        {
            get { return Entity != null ? Entity.IntervalChangedStatus : default(string); }
            set
            {
                // With no entity the assignment is ignored and the getter returns null. The dirty
                // state is recorded only on a real change, but PropertyChanged is raised on every
                // assignment.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalChangedStatus, value))
                    {
                        Entity.IntervalChangedStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalChangedStatus);
                }
            }
        }

        public string JobNameChangedStatus
        {
            get { return Entity != null ? Entity.JobNameChangedStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobNameChangedStatus, value))
                    {
                        Entity.JobNameChangedStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobNameChangedStatus);
                }
            }
        }

        public string JobTypeChangedStatus
        {
            get { return Entity != null ? Entity.JobTypeChangedStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeChangedStatus, value))
                    {
                        Entity.JobTypeChangedStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobTypeChangedStatus);
                }
            }
        }

        public string NewJobName
        {
            get { return Entity != null ? Entity.NewJobName : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Name edits do not refresh CanUpdateName; that flag changes when
                    // CheckUpdateButtonsEnabilities runs.
                    if (!object.Equals(Entity.NewJobName, value))
                    {
                        Entity.NewJobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NewJobName);
                }
            }
        }

        public string NewIntervalTypeId
        {
            get { return Entity != null ? Entity.NewIntervalTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Read by CheckCanUpdateInterval and SetRequestedJobDropDowns; the interval
                    // type handler writes it from the requested type.
                    if (!object.Equals(Entity.NewIntervalTypeId, value))
                    {
                        Entity.NewIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NewIntervalTypeId);
                }
            }
        }

        public string NewJobTypeId
        {
            get { return Entity != null ? Entity.NewJobTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewJobTypeId, value))
                    {
                        Entity.NewJobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NewJobTypeId);
                }
            }
        }

        public string OldIntervalTypeId
        {
            get { return Entity != null ? Entity.OldIntervalTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Supplies the current interval type; SetOldJobDropdowns selects the list
                    // entry with this AttributeId.
                    if (!object.Equals(Entity.OldIntervalTypeId, value))
                    {
                        Entity.OldIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OldIntervalTypeId);
                }
            }
        }

        public string OldJobName
        {
            get { return Entity != null ? Entity.OldJobName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OldJobName, value))
                    {
                        Entity.OldJobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OldJobName);
                }
            }
        }

        public string OldJobTypeId
        {
            get { return Entity != null ? Entity.OldJobTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OldJobTypeId, value))
                    {
                        Entity.OldJobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OldJobTypeId);
                }
            }
        }

        public string NewIntervalType
        {
            get { return Entity == null ? default(string) : Entity.NewIntervalType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewIntervalType, value))
                    {
                        Entity.NewIntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewIntervalType);
                }
            }
        }

        public MaintenanceAttributeLookup RequestedJobIntervalType
        {
            get { return _requestedJobIntervalType; }
            set
            {
                // The guard may rewrite value back to the current type; Equals then sees no change
                // and the changed handler is skipped, but PropertyChanged is still raised so the
                // picker shows the kept type.
                OnRequestedJobIntervalTypeChanging(ref value);
                if (!Equals(_requestedJobIntervalType, value))
                {
                    _requestedJobIntervalType = value;
                    OnRequestedJobIntervalTypeChanged();
                }
                RaisePropertyChanged(() => RequestedJobIntervalType);
            }
        }

        public Lookup RequestedJobType
        {
            get { return _requestedJobType; }
            set
            {
                // A real change copies the type's description and Identifier onto the entity
                // through OnRequestedJobTypeChanged.
                if (Set(() => RequestedJobType, ref _requestedJobType, value))
                {
                    OnRequestedJobTypeChanged();
                }
            }
        }

        public string JobDescriptionChangedStatus
        {
            get { return Entity == null ? default(string) : Entity.JobDescriptionChangedStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescriptionChangedStatus, value))
                    {
                        Entity.JobDescriptionChangedStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobDescriptionChangedStatus);
                }
            }
        }

        public string NewJobType
        {
            get { return Entity == null ? default(string) : Entity.NewJobType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewJobType, value))
                    {
                        Entity.NewJobType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewJobType);
                }
            }
        }

        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> CalendarBasedList
        {
            get { return _calendarBasedList; }
            // Set raises PropertyChanged only for a different list reference; its entries are
            // matched by Identifier against each interval row's PjiId.
            set { Set(() => CalendarBasedList, ref _calendarBasedList, value); }
        }

        private bool _canUpdateName;

        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> CounterBasedList
        {
            get { return _counterBasedList; }
            // Supplies the counter units, including the Hours entry that SetDefaultHoursCounter
            // looks for.
            set { Set(() => CounterBasedList, ref _counterBasedList, value); }
        }

        public bool IsInHistoryMode
        {
            get { return _isInHistoryMode; }
            // Changing it does not recompute the CanUpdate flags; they take it into account at
            // their next check.
            set { Set(() => IsInHistoryMode, ref _isInHistoryMode, value); }
        }

        private bool _isIntervalTypeEnabledValue;

        public bool IsIntervalTypeEnabled
        {
            get { return _isIntervalTypeEnabledValue; }
            // Set raises PropertyChanged only when the value actually changes.
            set { Set(() => IsIntervalTypeEnabled, ref _isIntervalTypeEnabledValue, value); }
        }

        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            // Interval types are matched by AttributeId against OldIntervalTypeId and
            // NewIntervalTypeId during setup.
            set { Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value); }
        }

        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.DataServices.Shared.Contracts.Common.Lookup> JobTypeList
        {
            get { return _jobTypeList; }
            // Job types are matched by Identifier against OldJobTypeId and NewJobTypeId during
            // setup.
            set { Set(() => JobTypeList, ref _jobTypeList, value); }
        }

        private string _requesterComment;

        public string RequesterComment
        {
            get { return _requesterComment; }
            // Held only on this view model; SetSave does not copy it into the entity.
            set { Set(() => RequesterComment, ref _requesterComment, value); }
        }
    }
}
