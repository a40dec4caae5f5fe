/*
 * Wraps one GenericSearchJobResponse row as a bindable view model. Entity-backed properties pass
 * straight through to the row, and a set of display-only values is derived from it once, during
 * construction. Every constructor chain ends in OnInitialised. That method reads the counters, the
 * JSA flags and the interval type to build a tooltip, a mapped-components flag, a combined
 * calendar text and two range flags. For a running-hours range it also rewrites the entity's own
 * counter. A lazily built command opens the accident-reports dialog with the job's identifiers,
 * and Cleanup drops the selection callback and that command before calling the base cleanup.
 */
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericSearchJobResponseViewModel : BaseEntityWrapper<GenericSearchJobResponse>
    {
        /// <summary>
        /// This is a public delegate field rather than an event, so any holder can replace or clear
        /// it with a plain assignment. RaiseSelectionChanged calls it, and Cleanup sets it to null.
        /// </summary>
        public Action SelectionChanged;

        /// <summary>
        /// Gets or sets whether the job is already linked, so it is shown as mapped rather than offered again.
        /// </summary>
        public bool IsAlreadyMapped
        {
            get { return _isAlreadyMapped; }
            set { Set(() => IsAlreadyMapped, ref _isAlreadyMapped, value); }
        }
        private bool _isSelected;
        private bool _isJobSelectable;
        private bool _isCalendar;
        private bool _isRunningHours;
        private bool _isRevolution;
        private bool _isEvents;
        private bool _isMappedComponents;
        /// <summary>
        /// OnInitialised writes this field directly and then raises JsaTooltip by hand. When JSA is
        /// not required the field stays null.
        /// </summary>
        private string _jsaTooltip;
        private string _calendarCounterValue;
        /// <summary>
        /// OnInitialised assigns these two range fields directly, bypassing their property setters,
        /// and then raises their notifications itself.
        /// </summary>
        private bool _isCalendarRange;
        private bool _isRunningHrsRange;
        private bool _isAlreadyMapped;
        private bool _isDeleted;
        private RelayCommand _viewAccidentReportsCommand;
        public string JobId
        {
            // Like every entity-backed property in this class, the getter falls back to a default
            // when there is no entity. The setter drops writes when Entity is null, calls
            // AddConditionalIsDirty only when Equals reports a change, and raises PropertyChanged
            // regardless.
            get { return (Entity != null) ? Entity.JobId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobId, value))
                    {

                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string JobName
        {
            get { return (Entity != null) ? Entity.JobName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {

                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string JobType
        {
            get { return (Entity != null) ? Entity.JobType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobType, value))
                    {

                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        public string JobIntervalType
        {
            get { return (Entity != null) ? Entity.JobIntervalType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalType, value))
                    {

                        Entity.JobIntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalType);
                }
            }
        }

        public string SystemArea
        {
            get { return (Entity != null) ? Entity.SystemArea : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemArea, value))
                    {

                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        public string SystemAreaId
        {
            get { return (Entity != null) ? Entity.SystemAreaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {

                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string JobCode
        {
            get { return (Entity != null) ? Entity.JobCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobCode, value))
                    {

                        Entity.JobCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobCode);
                }
            }
        }

        public string CalendarBasedCounter
        {
            get { return (Entity != null) ? Entity.CalendarBasedCounter : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CalendarBasedCounter, value))
                    {

                        Entity.CalendarBasedCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CalendarBasedCounter);
                }
            }
        }

        public string CalenderType
        {
            get { return (Entity != null) ? Entity.CalenderType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CalenderType, value))
                    {

                        Entity.CalenderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CalenderType);
                }
            }
        }

        public string RunningHoursCounter
        {
            get { return (Entity != null) ? Entity.RunningHoursCounter : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RunningHoursCounter, value))
                    {

                        Entity.RunningHoursCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningHoursCounter);
                }
            }
        }

        public string RevolutionCounter
        {
            get { return (Entity != null) ? Entity.RevolutionCounter : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RevolutionCounter, value))
                    {

                        Entity.RevolutionCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RevolutionCounter);
                }
            }
        }

        public string EventCounter
        {
            get { return (Entity != null) ? Entity.EventCounter : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventCounter, value))
                    {

                        Entity.EventCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventCounter);
                }
            }
        }

        public bool IsCritical
        {
            // Criticality is a bool here, unlike the int used on the request view model, and the
            // getter returns false without an entity.
            get { return (Entity != null) ? Entity.IsCritical : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {

                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// OnInitialised treats null and 1 the same way: neither turns on IsMappedComponents.
        /// </summary>
        public int? MappedComponentCount
        {
            get { return (Entity != null) ? Entity.MappedComponentCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MappedComponentCount, value))
                    {

                        Entity.MappedComponentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedComponentCount);
                }
            }
        }

        public int TotalRecords
        {
            get { return (Entity != null) ? Entity.TotalRecords : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalRecords, value))
                    {

                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }

        public string IndicationTypeId
        {
            get { return (Entity != null) ? Entity.IndicationTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndicationTypeId, value))
                    {

                        Entity.IndicationTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndicationTypeId);
                }
            }
        }

        public string IndicationType
        {
            get { return (Entity != null) ? Entity.IndicationType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndicationType, value))
                    {

                        Entity.IndicationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndicationType);
                }
            }
        }

        public bool JsaRequired
        {
            get { return (Entity != null) ? Entity.JsaRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JsaRequired, value))
                    {

                        Entity.JsaRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaRequired);
                }
            }
        }

        /// <summary>
        /// The permit flag only affects the tooltip when JsaRequired is true, and only chooses
        /// between the two tooltip texts.
        /// </summary>
        public bool JsaPermit
        {
            get { return (Entity != null) ? Entity.JsaPermit : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JsaPermit, value))
                    {

                        Entity.JsaPermit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaPermit);
                }
            }
        }

        /// <summary>
        /// Used only as the upper end of the calendar text when the interval type is a calendar
        /// range.
        /// </summary>
        public string CalendarToRangeValue
        {
            get { return (Entity != null) ? Entity.CalendarToRangeValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CalendarToRangeValue, value))
                    {

                        Entity.CalendarToRangeValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CalendarToRangeValue);
                }
            }
        }

        /// <summary>
        /// Used only as the upper end that OnInitialised appends to RunningHoursCounter for a
        /// running-hours range.
        /// </summary>
        public string RunningHrsToRangeValue
        {
            get { return (Entity != null) ? Entity.RunningHrsToRangeValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RunningHrsToRangeValue, value))
                    {

                        Entity.RunningHrsToRangeValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningHrsToRangeValue);
                }
            }
        }

        /// <summary>
        /// OnInitialised compares this id against the range keys. Setting it afterwards does not
        /// recompute IsCalendarRange or IsRunningHrsRange.
        /// </summary>
        public string JobIntervalTypeId
        {
            get { return (Entity != null) ? Entity.JobIntervalTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalTypeId, value))
                    {

                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        public int LinkedHazoccCount
        {
            get { return (Entity != null) ? Entity.LinkedHazoccCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedHazoccCount, value))
                    {

                        Entity.LinkedHazoccCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedHazoccCount);
                }
            }
        }

        /// <summary>
        /// Runs exactly once per construction, after the base constructor has supplied Entity. The
        /// values it derives are not refreshed when entity properties change later. For example,
        /// setting CalendarBasedCounter afterwards leaves CalendarCounterValue showing the old
        /// text.
        /// </summary>
        private void OnInitialised()
        {
            // The interval flags are taken first, from the counters as loaded, before the
            // running-hours range step below rewrites RunningHoursCounter.
            SetIntervalTypes();
            if (JsaRequired)
            {
                _jsaTooltip = JsaPermit ? "JSA required with permit." : "JSA required.";
                RaisePropertyChanged(() => JsaTooltip);
            }
            // The count must be strictly greater than one. A count of 2 sets the flag through its
            // setter, which raises the notification.
            if (MappedComponentCount != null && MappedComponentCount > 1)
            {
                IsMappedComponents = true;
            }
            // Either part being present is enough. "3" and "Months" give "3 Months", while a lone
            // "Months" gives " Months" with a leading space. A null part concatenates as empty.
            if (!string.IsNullOrWhiteSpace(CalendarBasedCounter) || !string.IsNullOrWhiteSpace(CalenderType))
            {
                CalendarCounterValue = CalendarBasedCounter + " " + CalenderType;
            }

            //Range

            _isCalendarRange = JobIntervalTypeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.CalendarRange);
            // The test above is plain string equality between JobIntervalTypeId and the key
            // EnumsHelper returns for CalendarRange. The field was written directly, so the
            // notification is raised here.
            RaisePropertyChanged(() => IsCalendarRange);

            // For a calendar range, the text built above is overwritten with a lower-upper form.
            // For example, "3", "6" and "Months" give "3-6 Months".
            if (IsCalendarRange)
            {
                CalendarCounterValue = CalendarBasedCounter + "-" + CalendarToRangeValue + " " + CalenderType;
            }

            _isRunningHrsRange = JobIntervalTypeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.RunningHoursRange);
            RaisePropertyChanged(() => IsRunningHrsRange);

            if (IsRunningHrsRange)
            {
                // Writes into the entity directly, bypassing the RunningHoursCounter setter, so
                // neither AddConditionalIsDirty nor PropertyChanged runs. For example, "500" and
                // "1000" become "500-1000". The entity itself now carries the combined text, not
                // just the view.
                Entity.RunningHoursCounter = RunningHoursCounter + "-" + RunningHrsToRangeValue;
            }
        }


        #region View Acciednt Reports
        /// <summary>
        /// The command is created on first read and then cached. Once Cleanup clears the field, the
        /// next read builds a fresh one.
        /// </summary>
        public RelayCommand ViewAccidentReportsCommand
        {
            get
            {
                return _viewAccidentReportsCommand ??
                    (_viewAccidentReportsCommand = new RelayCommand(ViewAccidentReports));
            }
        }
        #endregion

        /// <summary>
        /// A counter counts as present when it holds any non-whitespace text, so "  " leaves its
        /// flag false. Each flag is written to its field without any notification.
        /// </summary>
        private void SetIntervalTypes()
        {
            _isCalendar = !String.IsNullOrWhiteSpace(CalendarBasedCounter);
            _isEvents = !String.IsNullOrWhiteSpace(EventCounter);
            _isRevolution = !String.IsNullOrWhiteSpace(RevolutionCounter);
            _isRunningHours = !String.IsNullOrWhiteSpace(RunningHoursCounter);
        }
        private void RaiseSelectionChanged()
        {
            // The null-conditional call makes this a no-op when no callback is assigned.
            SelectionChanged?.Invoke();
        }
        private void ViewAccidentReports()
        {
            // The parameter carries the row's current job id, system area, name and type, together
            // with the IsFromJobMaintaince flag, to the dialog.
            var navparam = new PMSNavigationParameter
            {
                IsFromJobMaintaince = true,
                PmsLibraryJobId = JobId,
                SystemAreaId = SystemAreaId,
                JobName = JobName,
                JobType = JobType
            };
            // The dialog is opened through the shared navigation service, using this view model's
            // NavigationContext.
            VMService.ModuleNavigationService.Common.NavigateToViewAccidentReportsDialog(NavigationContext, navparam);
        }

        public override void Cleanup()
        {
            // Clearing the delegate and the cached command before the base cleanup releases this
            // row's references to its owner's callback and to the command.
            SelectionChanged = null;
            if (_viewAccidentReportsCommand != null)
            {
                _viewAccidentReportsCommand = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// The setter raises the notification on every assignment, even an unchanged one.
        /// IsAlreadyMapped and IsDeleted instead go through the base Set helper.
        /// </summary>
        public bool IsMappedComponents
        {
            get { return _isMappedComponents; }
            set
            {
                _isMappedComponents = value;
                RaisePropertyChanged(() => IsMappedComponents);
            }
        }

        public string JsaTooltip
        {
            get { return _jsaTooltip; }
            set
            {
                _jsaTooltip = value;
                RaisePropertyChanged(() => JsaTooltip);
            }
        }

        public string CalendarCounterValue
        {
            get { return _calendarCounterValue; }
            set
            {
                _calendarCounterValue = value;
                RaisePropertyChanged(() => CalendarCounterValue);
            }
        }

        public bool IsCalendarRange
        {
            get { return _isCalendarRange; }
            set
            {
                _isCalendarRange = value;
                RaisePropertyChanged(() => IsCalendarRange);
            }
        }

        public bool IsRunningHrsRange
        {
            get { return _isRunningHrsRange; }
            set
            {
                _isRunningHrsRange = value;
                RaisePropertyChanged(() => IsRunningHrsRange);
            }
        }

        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { Set(() => IsDeleted, ref _isDeleted, value); }
        }

        /// <summary>
        /// Convenience overload that passes true for isStartMarkingDirty.
        /// </summary>
        public GenericSearchJobResponseViewModel(GenericSearchJobResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The base constructor runs first, so Entity is in place when OnInitialised reads from it.
        /// </summary>
        public GenericSearchJobResponseViewModel(GenericSearchJobResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public GenericSearchJobResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// A new GenericSearchJobResponse is handed to the base in place of a caller's entity.
        /// OnInitialised then derives its display values from that new object.
        /// </summary>
        public GenericSearchJobResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GenericSearchJobResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
