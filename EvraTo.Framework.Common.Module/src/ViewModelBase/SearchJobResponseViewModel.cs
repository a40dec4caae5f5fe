/*
 * Wraps one planned-maintenance job search result (a SearchJobResponse) as a bindable row. It
 * exposes the entity's fields as change-notifying properties, adds display-only values, and offers
 * two commands that open dialogs for the job's mapped tools and jigs or its certificates and
 * training. Each constructor hands the entity to the base class and then calls OnInitialised,
 * which works out the JSA tooltip, the mapped-component flag, the calendar counter text, the two
 * range flags and the round-job flag once, from the entity's values at that moment. The
 * entity-backed setters write straight into the entity, while the flags, texts, selection and
 * VesselId live only in fields of this wrapper. Cleanup clears the selection callback and both
 * commands before handing over to the base cleanup.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SearchJobResponseViewModel : BaseEntityWrapper<SearchJobResponse>
    {
        #region Event
        /// <summary>
        /// Selection callback that RaiseOnIsSelectedChanged invokes and Cleanup sets to null.
        /// SetIsSelected changes the selection without calling it.
        /// </summary>
        public Action OnIsSelectedChanged;
        #endregion
        #region Field
        /// <summary>
        /// Backing field for the selection state. SetIsSelected writes it directly and raises
        /// notification for IsSelected.
        /// </summary>
        private bool _isSelected = false;
        /// <summary>
        /// Starts false and is only switched to true by OnInitialised, when the entity reports more
        /// than one mapped component.
        /// </summary>
        private bool _isMappedComponents = false;
        /// <summary>
        /// Stays null until OnInitialised builds the counter text. It is not stored on the entity.
        /// </summary>
        private string _calendarCounterValue = null;
        /// <summary>
        /// Stays null unless SetJsaTooltip finds that a JSA is required.
        /// </summary>
        private string _jsaTooltip = null;
        /// <summary>
        /// The three flags below are written directly in OnInitialised, bypassing their setters,
        /// and each is then followed by an explicit change notification.
        /// </summary>
        private bool _isCalendarRange;
        private bool _isRunningHrsRange;
        private bool _isRoundJob;
        /// <summary>
        /// Lives only on the wrapper, not on the entity. Nothing in this constructor path sets it,
        /// so it is null until a caller assigns VesselId, and a null value is passed on in both
        /// navigation parameters.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Both command fields start null and are created on first read of their properties.
        /// </summary>
        private RelayCommand _requiredCertificatesAndTrainingCommand;
        private RelayCommand _requiredToolsAndJigsCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Each wrapper property below follows the same rule. With no entity the setter does
        /// nothing. When the value changes, the entity is updated and the dirty tracking is asked
        /// to react. Change notification is raised even when the value is unchanged.
        /// </summary>
        public string JobId
        {
            get
            {
                // With no entity this returns null. The string getters below behave the same way.
                return Entity?.JobId;
            }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals compares safely when either side is null, and
                    // strings compare by value. Setting null over null therefore skips
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.JobId, value))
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
            get
            {
                return Entity?.JobName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobName, value))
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
            get
            {
                return Entity?.JobType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobType, value))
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
            get
            {
                return Entity?.JobIntervalType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobIntervalType, value))
                    {
                        Entity.JobIntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalType);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        
        /// <summary>
        /// For this nullable DateTime, object.Equals boxes both sides and compares the values. Two
        /// nulls count as equal, and so do two equal dates.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get
            {
                return Entity?.UpdatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        public string SystemArea
        {
            get
            {
                return Entity?.SystemArea;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemArea, value))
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
            get
            {
                return Entity?.SystemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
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
            get
            {
                return Entity?.JobCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobCode, value))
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
            get
            {
                return Entity?.CalendarBasedCounter;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CalendarBasedCounter, value))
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
            get
            {
                return Entity?.CalenderType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CalenderType, value))
                    {
                        Entity.CalenderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CalenderType);
                }
            }
        }
        /// <summary>
        /// For a running-hours range job, OnInitialised has already rewritten the entity's value.
        /// This getter then returns the combined text, for example "500-750", instead of the stored
        /// lower bound alone.
        /// </summary>
        public string RunningHoursCounter
        {
            get
            {
                return Entity?.RunningHoursCounter;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RunningHoursCounter, value))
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
            get
            {
                return Entity?.RevolutionCounter;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RevolutionCounter, value))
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
            get
            {
                return Entity?.EventCounter;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventCounter, value))
                    {
                        Entity.EventCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventCounter);
                }
            }
        }
        /// <summary>
        /// Three states: null when there is no entity or the flag is unset, otherwise true or
        /// false.
        /// </summary>
        public bool? IsCritical
        {
            get
            {
                return Entity?.IsCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        /// <summary>
        /// Read only once, by OnInitialised. Setting it later does not update IsMappedComponents.
        /// </summary>
        public int? MappedComponentCount
        {
            get
            {
                return Entity?.MappedComponentCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedComponentCount, value))
                    {
                        Entity.MappedComponentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedComponentCount);
                }
            }
        }
        /// <summary>
        /// Value-type properties return a default when there is no entity: 0 here, and false for
        /// the bool flags below.
        /// </summary>
        public int TotalRecords
        {
            get
            {
                return Entity != null ? Entity.TotalRecords : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for object.Equals, which compares them by value, so
                    // writing the same number does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.TotalRecords, value))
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
            get
            {
                return Entity?.IndicationTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndicationTypeId, value))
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
            get
            {
                return Entity?.IndicationType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndicationType, value))
                    {
                        Entity.IndicationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndicationType);
                }
            }
        }
        /// <summary>
        /// SetJsaTooltip reads this and JsaPermit only at construction. Changing either one later
        /// leaves JsaTooltip as it was.
        /// </summary>
        public bool JsaRequired
        {
            get
            {
                return Entity != null ? Entity.JsaRequired : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JsaRequired, value))
                    {
                        Entity.JsaRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaRequired);
                }
            }
        }
        public bool JsaPermit
        {
            get
            {
                return Entity != null ? Entity.JsaPermit : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JsaPermit, value))
                    {
                        Entity.JsaPermit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaPermit);
                }
            }
        }
        /// <summary>
        /// Used only when the job is a calendar range. A null value here produces text such as "30-
        /// Days".
        /// </summary>
        public string CalendarToRangeValue
        {
            get
            {
                return Entity?.CalendarToRangeValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CalendarToRangeValue, value))
                    {
                        Entity.CalendarToRangeValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CalendarToRangeValue);
                }
            }
        }
        /// <summary>
        /// Joined onto RunningHoursCounter only for running-hours range jobs. A null value gives
        /// "500-".
        /// </summary>
        public string RunningHrsToRangeValue
        {
            get
            {
                return Entity?.RunningHrsToRangeValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RunningHrsToRangeValue, value))
                    {
                        Entity.RunningHrsToRangeValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningHrsToRangeValue);
                }
            }
        }
        /// <summary>
        /// OnInitialised compares this id against two different enum keys to set IsCalendarRange
        /// and IsRunningHrsRange. Changing it afterwards updates neither flag.
        /// </summary>
        public string JobIntervalTypeId
        {
            get
            {
                return Entity?.JobIntervalTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        public string JobClassId
        {
            get
            {
                return Entity?.JobClassId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobClassId, value))
                    {
                        Entity.JobClassId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobClassId);
                }
            }
        }        

        public string ScheduleBasedOnName
        {
            get
            {
                return Entity?.ScheduleBasedOnName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ScheduleBasedOnName, value))
                    {
                        Entity.ScheduleBasedOnName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScheduleBasedOnName);
                }
            }
        }
        public string ScheduleBasedOnId
        {
            get
            {
                return Entity?.ScheduleBasedOnId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ScheduleBasedOnId, value))
                    {
                        Entity.ScheduleBasedOnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScheduleBasedOnId);
                }
            }
        }

        /// <summary>
        /// Neither command checks this flag. RelayCommand built from an Action alone has no
        /// CanExecute condition, so the tools and jigs command can always run.
        /// </summary>
        public bool ToolsAndJigsRequired
        {
            get
            {
                return Entity != null ? Entity.ToolsAndJigsRequired : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToolsAndJigsRequired, value))
                    {
                        Entity.ToolsAndJigsRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToolsAndJigsRequired);
                }
            }
        }

        /// <summary>
        /// As with ToolsAndJigsRequired, the certificates command runs whatever this flag holds.
        /// </summary>
        public bool CertificationAndTrainingRequired
        {
            get
            {
                return Entity != null ? Entity.CertificationAndTrainingRequired : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertificationAndTrainingRequired, value))
                    {
                        Entity.CertificationAndTrainingRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificationAndTrainingRequired);
                }
            }
        }

        public bool? GoThroughControlOfWork
        {
            get
            {
                return Entity?.GoThroughControlOfWork;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GoThroughControlOfWork, value))
                    {
                        Entity.GoThroughControlOfWork = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GoThroughControlOfWork);
                }
            }
        }

        public bool? ExternalContractorRequired
        {
            get
            {
                return Entity?.ExternalContractorRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExternalContractorRequired, value))
                    {
                        Entity.ExternalContractorRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExternalContractorRequired);
                }
            }
        }
        #endregion

        #region Constructor & Overrides
        /// <summary>
        /// Chains to the two-argument constructor with isStartMarkingDirty set to true, so the row
        /// wraps a newly created, empty entity.
        /// </summary>
        public SearchJobResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true, keeping
        /// the entity the caller supplied.
        /// </summary>
        public SearchJobResponseViewModel(SearchJobResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here but true in the constructor that creates its own
        /// entity. The other arguments are passed the same way in both.
        /// </summary>
        public SearchJobResponseViewModel(SearchJobResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has taken the entity, because every property it
            // reads goes through Entity.
            OnInitialised();
        }

        /// <summary>
        /// Always wraps a fresh, empty SearchJobResponse, so every Entity getter is non-null from
        /// here on and OnInitialised reads default values unless the base constructor fills the
        /// entity first.
        /// </summary>
        public SearchJobResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SearchJobResponse(), context, true, isStartMarkingDirty, true)
        {
            // Values derived from an empty entity come out as defaults: no tooltip, no range, and
            // counter text of a single space.
            OnInitialised();
        }

        /// <summary>
        /// Builds the display-only values once from the entity as it stands at construction. Later
        /// changes to the counters, range values or interval type do not rebuild
        /// CalendarCounterValue, the range flags, IsRoundJob or the tooltip.
        /// </summary>
        void OnInitialised()
        {
            // The tooltip is worked out first and depends only on JsaRequired and JsaPermit.
            SetJsaTooltip();
            // Only more than one mapped component sets the flag. A null count, or a count of 0 or
            // 1, leaves it at its default of false, and nothing here ever sets it back to false.
            if (MappedComponentCount != null && MappedComponentCount > 1)
            {
                // Going through the setter raises change notification for IsMappedComponents. The
                // entity and dirty tracking are not touched.
                IsMappedComponents = true;
            }

            // Plain text join, so a null CalendarBasedCounter or CalenderType becomes an empty
            // part: with both null the result is a single space, with "30" and "Days" it is "30
            // Days".
            CalendarCounterValue = CalendarBasedCounter + " " + CalenderType;
            // The range flags compare the interval type id as a string against the enum's key
            // value, so an id that differs in case or spacing does not count as a range.
            _isCalendarRange = JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
            // Needed because the field was written directly, so the setter's notification never
            // ran.
            RaisePropertyChanged(() => IsCalendarRange);

            // A calendar range replaces the single value, for example "30", "45" and "Days" give
            // "30-45 Days". This must run after the range flag is set above, because
            // IsCalendarRange reads that flag.
            if (IsCalendarRange)
            {
                // The whole text is rebuilt rather than appended to, so the single-value text from
                // the line above is thrown away. A null upper bound gives "30- Days".
                CalendarCounterValue = CalendarBasedCounter + "-" + CalendarToRangeValue + " " + CalenderType;
            }

            // The same exact string comparison as for the calendar range, against the
            // running-hours range key.
            _isRunningHrsRange = JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
            // Raised by hand for the same reason as IsCalendarRange above.
            RaisePropertyChanged(() => IsRunningHrsRange);

            // This writes straight into the entity rather than through the RunningHoursCounter
            // setter, so no change notification is raised and the row is not marked dirty. For
            // example, "500" and "750" become "500-750".
            if (IsRunningHrsRange)
            {
                // The range text is appended to the stored counter itself, so running
                // OnInitialised again on the same entity would append a second range.
                Entity.RunningHoursCounter = RunningHoursCounter + "-" + RunningHrsToRangeValue;
            }
            // A job counts as a round job only when its indication type id matches the Round key.
            // A null id never matches.
            _isRoundJob = IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Round);
            // Raised by hand because the field bypasses the IsRoundJob setter.
            RaisePropertyChanged(() => IsRoundJob);
        }
        #endregion

        #region Commands
        
        public RelayCommand RequiredCertificatesAndTrainingCommand
        {
            // Created lazily on first binding and then reused. Cleanup nulls the field, so a
            // binding that reads the property after Cleanup gets a new command.
            get { return _requiredCertificatesAndTrainingCommand ?? (_requiredCertificatesAndTrainingCommand = new RelayCommand(RequiredCertificatesAndTraining)); }
        }

        /// <summary>
        /// Built lazily in the same way as the certificates command. Cleanup nulls it, so a later
        /// read creates a new command.
        /// </summary>
        public RelayCommand RequiredToolsAndJigsCommand
        {
            get { return _requiredToolsAndJigsCommand ?? (_requiredToolsAndJigsCommand = new RelayCommand(RequiredToolsAndJigs)); }
        }

        #endregion

        #region Methods
        /// <summary>
        /// The tooltip is only set when a JSA is required. Otherwise the field is left null, so the
        /// view gets no tooltip text at all rather than an empty one.
        /// </summary>
        void SetJsaTooltip()
        {
            // JsaPermit is only looked at inside this branch. A permit flag without a JSA
            // requirement therefore produces no tooltip.
            if (JsaRequired)
            {
                _jsaTooltip = JsaPermit ? "JSA required with permit." : "JSA required.";
                // Notification has to be raised here because the field is assigned directly
                // instead of through the JsaTooltip setter.
                RaisePropertyChanged(() => JsaTooltip);
            }
        }
        /// <summary>
        /// Invokes the single subscriber delegate. Assigning OnIsSelectedChanged replaces any
        /// earlier handler, because it is a public field rather than an event.
        /// </summary>
        void RaiseOnIsSelectedChanged()
        {
            // With no handler assigned, or after Cleanup has cleared it, the call does nothing.
            if (OnIsSelectedChanged != null)
            {
                OnIsSelectedChanged();
            }
        }
        /// <summary>
        /// Sets the backing field directly, so OnIsSelectedChanged is not raised. Use this when
        /// selection is driven from outside and listeners must not react to it again.
        /// </summary>
        public void SetIsSelected(bool isSelected)
        {
            _isSelected = isSelected;
            // Notification is still raised, so bindings refresh even though the callback is
            // skipped.
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Opens the mapped tools and jigs dialog for this job. The parameter carries the
        /// identifying values as they are at the moment of the click.
        /// </summary>
        private void RequiredToolsAndJigs()
        {
            // The values are read at click time, so a change to JobId, JobType or the others after
            // construction is reflected here. VesselId comes from the wrapper field, not from the
            // entity.
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter
            {
                JobId = JobId,
                JobType = JobType,
                SystemAreaId = SystemAreaId,
                VesselId = VesselId,
                JobName = JobName
            };

            // NavigationContext is the context passed to the constructor and held by the base
            // class. It is handed on unchanged together with the parameter.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMappedToolsAndJigsDialog(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Opens the mapped certificates dialog with the same parameter set that
        /// RequiredToolsAndJigs uses. Keep the two in step if fields are added.
        /// </summary>
        private void RequiredCertificatesAndTraining()
        {
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter
            {
                JobId = JobId,
                JobType = JobType,
                SystemAreaId = SystemAreaId,
                VesselId = VesselId,
                JobName = JobName
            };

            // Only the dialog differs from RequiredToolsAndJigs. The parameter is built the same
            // way.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMappedCertificatesDialog(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Drops the selection callback and both commands before the base cleanup, so that the row
        /// releases its handler and command objects.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing this first means a selection callback raised during or after base cleanup
            // has no handler to reach.
            OnIsSelectedChanged = null;
            _requiredCertificatesAndTrainingCommand = null;
            _requiredToolsAndJigsCommand = null;
            // The base cleanup runs last, after this class has dropped its own references.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Like the other wrapper-only properties below, the setter has no equality check and
        /// always raises notification. It does not write to the entity or call
        /// AddConditionalIsDirty.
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

        /// <summary>
        /// A value assigned here is replaced only if OnInitialised runs again. Nothing else
        /// rebuilds it.
        /// </summary>
        public string CalendarCounterValue
        {
            get { return _calendarCounterValue; }
            set
            {
                _calendarCounterValue = value;
                RaisePropertyChanged(() => CalendarCounterValue);
            }
        }

        /// <summary>
        /// Assigning this overrides the text chosen by SetJsaTooltip, which does not run again
        /// after construction.
        /// </summary>
        public string JsaTooltip
        {
            get { return _jsaTooltip; }
            set
            {
                _jsaTooltip = value;
                RaisePropertyChanged(() => JsaTooltip);
            }
        }

        /// <summary>
        /// Setting this flag afterwards does not rebuild CalendarCounterValue. The range text is
        /// only composed in OnInitialised.
        /// </summary>
        public bool IsCalendarRange
        {
            get { return _isCalendarRange; }
            set
            {
                _isCalendarRange = value;
                RaisePropertyChanged(() => IsCalendarRange);
            }
        }

        /// <summary>
        /// Changing this flag does not add or remove the range text already written into
        /// RunningHoursCounter.
        /// </summary>
        public bool IsRunningHrsRange
        {
            get { return _isRunningHrsRange; }
            set
            {
                _isRunningHrsRange = value;
                RaisePropertyChanged(() => IsRunningHrsRange);
            }
        }

        /// <summary>
        /// Set from IndicationTypeId only at construction. Later changes to the indication type id
        /// leave it as it was.
        /// </summary>
        public bool IsRoundJob
        {
            get { return _isRoundJob; }
            set
            {
                _isRoundJob = value;
                RaisePropertyChanged(() => IsRoundJob);
            }
        }

        /// <summary>
        /// This id is not copied from the entity. It must be assigned before either command runs if
        /// the dialogs are to receive a vessel id.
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
    }
}
