/*
 * Wraps a ScheduleTask entity for editing. Most properties read and write straight through to the
 * entity, return default values when no entity is attached, flag the wrapper dirty only on a real
 * change, and call a per-property hook. A few values keep their own backing fields and report
 * edits through RaiseValuesChanged: the counter inputs, criticality, approver and contractor
 * flags. The main constructor registers messenger handlers keyed by the entity's PtrId and by ID,
 * so only image, part, standards and staff messages sent with those tokens reach this instance.
 * Commands are created on first read and then reused, except the download command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.Messages;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        private int _loadItemsCount = 0;
        bool _isCbmValuesInitialload = true;
        /// <summary>
        /// View-side counter input, not stored on the entity by this setter. Set returns true only
        /// when the value differs, and only then does the hook run, followed by RaiseValuesChanged.
        /// Reassigning the same number does neither.
        /// </summary>
        public int? RevolutionValue
        {
            get
            {
                return _revolutionValue;
            }
            set
            {
                if (Set(() => RevolutionValue, ref _revolutionValue, value))
                {
                    OnRevolutionValueChanged();
                    RaiseValuesChanged();
                }
            }
        }
        /// <summary>
        /// Mirrors RevolutionValue for the event counter. The OnEventsValueChanged hook runs first,
        /// then RaiseValuesChanged, and both run only on an actual change.
        /// </summary>
        public int? EventsValue
        {
            get
            {
                return _eventsValue;
            }
            set
            {
                if (Set(() => EventsValue, ref _eventsValue, value))
                {
                    OnEventsValueChanged();
                    RaiseValuesChanged();
                }
            }
        }
        /// <summary>
        /// On a change the entity's JobIntervalTypeId is written directly rather than through the
        /// JobIntervalTypeId property. That skips AddConditionalIsDirty, OnJobIntervalTypeIdChanged
        /// and that property's change notification; AddIsDirty is called instead. Selecting null
        /// marks the wrapper dirty but leaves the entity's stored id as it was.
        /// </summary>
        public MaintenanceAttributeLookup SelectedJobIntervalType
        {
            get
            {
                return _selectedJobIntervalType;
            }
            set
            {
                if (Set(() => SelectedJobIntervalType, ref _selectedJobIntervalType, value))
                {
                    AddIsDirty();

                    if (_selectedJobIntervalType != null)
                        Entity.JobIntervalTypeId = _selectedJobIntervalType.AttributeId;
                }
            }
        }

        private bool _isInitialImageLoad = true;
        private bool _isInitialLoad = true;
        private bool _isVibrationLoaded = true;
        /// <summary>
        /// The base constructor runs first, so Entity is attached before RegisterMessengers reads
        /// PtrId as its token. The CBM flag and id are stored before OnInitialised, so
        /// initialisation can read them. An entity whose PtrId is null at this point registers with
        /// a null token.
        /// </summary>
        public ScheduleTaskViewModel(ScheduleTask entity, INavigationContext context, bool isCbmTask = false, string isCbmTaskId = null) : base(entity, context, false, true)
        {
            RegisterMessengers();
            _isCbmTask = isCbmTask;
            _cbmTaskId = isCbmTaskId;
            OnInitialised();
        }

        /// <summary>
        /// Registers five handlers. Four are keyed by the PtrId value current at this moment, and
        /// staff rank lists are keyed by ID. A later change to PtrId does not move these
        /// registrations to the new token. A view model built with the context-only constructor
        /// never calls this and receives none of these messages.
        /// </summary>
        private void RegisterMessengers()
        {
            Messenger.Default.Register<string>(this, PtrId, SetImageLocation);
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, PtrId, AddAddtionalParts);
            Messenger.Default.Register<ImageSource>(this, PtrId, SetImage);
            Messenger.Default.Register<SpecialisedObservableCollection<CBMTaskConditionViewModel>>(this, PtrId, SetEditedStandards);
            Messenger.Default.Register<List<TaskMappedRanks>>(this, ID, UpdateStaffDetails);
        }

        /// <summary>
        /// Creates a new blank ScheduleTask and passes true as the first flag to the base, unlike
        /// the entity constructor, which passes false. OnCreated runs before OnInitialised, so
        /// creation defaults are in place when initialisation starts.
        /// </summary>
        public ScheduleTaskViewModel(INavigationContext context) : base(new ScheduleTask(), context, true, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Parameterless constructor: no entity is attached here, so the pass-through properties
        /// return defaults and their setters do nothing until Entity is set.
        /// </summary>
        public ScheduleTaskViewModel()
        {
        }

        /// <summary>
        /// Each call builds a new FuelOilSourceCollectionViewModel for this ID and routes its
        /// ValuesChanged into this wrapper's RaiseValuesChanged. The fluid-analysis validation is
        /// created whether or not ExtraInfo exists.
        /// </summary>
        private void SetFluidAnalysisData()
        {
            FuelOilParameterList = new FuelOilSourceCollectionViewModel(NavigationContext, ID);
            FuelOilParameterList.ValuesChanged += RaiseValuesChanged;

            // Backing fields are assigned directly, bypassing the property setters so that no
            // setter logic runs. PropertyChanged is then raised by hand for each of the three so
            // the bindings refresh. The oil grade is rebuilt as a scroll item around a Lookup made
            // from the stored grade id and name.
            if (Entity.ExtraInfo != null)
            {
                _selectedAnalyseCompanyId = Entity.ExtraInfo.CmpId;
                _selectedFuelOilSourceId = Entity.ExtraInfo.MlaSourceId;
                _selectedOilGrade = new BaseScrollItem<Lookup>(new Lookup() { Identifier = Entity.ExtraInfo.GrdId, Description = Entity.ExtraInfo.GrdName });
                RaisePropertyChanged(() => SelectedAnalyseCompanyId);
                RaisePropertyChanged(() => SelectedFuelOilSourceId);
                RaisePropertyChanged(() => SelectedOilGrade);
            }
            CreateValidationForFluidAnalysis();
        }

        #region ViewModelProperties
        /// <summary>
        /// Keeps a plain bool for the view and copies it into the nullable IsCritical. That copy
        /// writes Entity.IsCritical and marks the wrapper dirty there. RaiseValuesChanged follows,
        /// and both happen only when the bool actually changes.
        /// </summary>
        public bool IsScheduleTaskCritical
        {
            get => _isScheduleTaskCritical;
            set
            {
                if (Set(() => IsScheduleTaskCritical, ref _isScheduleTaskCritical, value))
                {
                    IsCritical = value;
                    RaiseValuesChanged();
                }
            }
        }

        #region Reference fields
        /// <summary>
        /// A value gets through only if it is non-null and differs from _previousApproverId, or if
        /// isApproverInitialReset is set. On a real change the entity and _previousApproverId are
        /// both updated and the reset flag is cleared. Example: with the flag false, a null from
        /// the binding is ignored and the entity keeps its approver. With the flag true, null
        /// replaces a current approver "A", and after that nulls are ignored again.
        /// </summary>
        public string ApproverRankId
        {
            get => _approverRankId;
            set
            {
                if ((value != null && _previousApproverId != value) || isApproverInitialReset)
                    if (Set(() => ApproverRankId, ref _approverRankId, value))
                    {
                        _previousApproverId = Entity.ApproverRankId = value;
                        RaiseValuesChanged();
                        isApproverInitialReset = false;
                    }
            }
        }
        /// <summary>
        /// Shares SetExtraInfoValue with ExternalContractorNotRequired. The two flags have separate
        /// backing fields and nothing in these setters makes them exclusive.
        /// </summary>
        public bool ExternalContractorRequired
        {
            get => _externalContractorRequired;
            set
            {
                if (Set(() => ExternalContractorRequired, ref _externalContractorRequired, value))
                {
                    SetExtraInfoValue();
                    RaiseValuesChanged();
                }
            }
        }
        /// <summary>
        /// The counterpart flag: on a real change it rebuilds extra info through SetExtraInfoValue
        /// and then signals RaiseValuesChanged.
        /// </summary>
        public bool ExternalContractorNotRequired
        {
            get => _externalContractorNotRequired;
            set
            {
                if (Set(() => ExternalContractorNotRequired, ref _externalContractorNotRequired, value))
                {
                    SetExtraInfoValue();
                    RaiseValuesChanged();
                }
            }
        }

        /// <summary>
        /// Pattern shared by the entity pass-through properties below. With no entity the getter
        /// returns the type's default and the setter does nothing. The Changing hook takes the
        /// value by ref, so it may replace it before Equals compares it with the stored one. Dirty
        /// marking and the Changed hook run only on a difference, but PropertyChanged is raised
        /// even when the value is unchanged.
        /// </summary>
        public string PstId
        {
            get { return Entity != null ? Entity.PstId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnPstIdChanging(ref value);
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddIsDirty();
                        OnPstIdChanged();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        #endregion Reference fields

        #region Data fields

        /// <summary>
        /// PtrId is also the messenger token used at construction. Assigning a new PtrId here
        /// updates the entity but leaves the earlier registrations under the old value.
        /// </summary>
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern: no entity means a null name is returned and assignments are
        /// dropped.
        /// </summary>
        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// Writes go through OnPositionChanging first, so the value compared and stored is whatever
        /// that hook leaves in value.
        /// </summary>
        public string Position
        {
            get { return Entity != null ? Entity.Position : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnPositionChanging(ref value);
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddIsDirty();
                        OnPositionChanged();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }

        /// <summary>
        /// Equals is used on the strings, so an unchanged class code assigned again neither marks
        /// the wrapper dirty nor calls OnClassCodeChanged.
        /// </summary>
        public string ClassCode
        {
            get { return Entity != null ? Entity.ClassCode : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnClassCodeChanging(ref value);
                    if (!Equals(Entity.ClassCode, value))
                    {
                        Entity.ClassCode = value;
                        AddIsDirty();
                        OnClassCodeChanged();
                    }
                    RaisePropertyChanged(() => ClassCode);
                }
            }
        }

        /// <summary>
        /// Pass-through to the entity's ComponentType, following the same rules as PstId.
        /// </summary>
        public string ComponentType
        {
            get { return Entity != null ? Entity.ComponentType : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnComponentTypeChanging(ref value);
                    if (!Equals(Entity.ComponentType, value))
                    {
                        Entity.ComponentType = value;
                        AddIsDirty();
                        OnComponentTypeChanged();
                    }
                    RaisePropertyChanged(() => ComponentType);
                }
            }
        }

        /// <summary>
        /// Pass-through to the entity's Maker, with the same null-entity and change-only rules.
        /// </summary>
        public string Maker
        {
            get { return Entity != null ? Entity.Maker : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnMakerChanging(ref value);
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddIsDirty();
                        OnMakerChanged();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        /// <summary>
        /// Nullable, so the view can hold null as well as true and false. IsScheduleTaskCritical
        /// writes here, and that is how the view's plain bool reaches the entity.
        /// </summary>
        public bool? IsCritical
        {
            get { return Entity != null ? Entity.IsCritical : default(System.Nullable<System.Boolean>); }
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Pass-through of the nullable running-hours counter flag; a null entity reads as null.
        /// </summary>
        public bool? IsRunningHoursCounter
        {
            get { return Entity != null ? Entity.IsRunningHoursCounter : default(System.Nullable<System.Boolean>); }
            set
            {
                if (Entity != null)
                {
                    OnIsRunningHoursCounterChanging(ref value);
                    if (!Equals(Entity.IsRunningHoursCounter, value))
                    {
                        Entity.IsRunningHoursCounter = value;
                        AddIsDirty();
                        OnIsRunningHoursCounterChanged();
                    }
                    RaisePropertyChanged(() => IsRunningHoursCounter);
                }
            }
        }

        /// <summary>
        /// Pass-through of the nullable revolution counter flag, kept separate from the
        /// RevolutionValue input above.
        /// </summary>
        public bool? IsRevolutionCounter
        {
            get { return Entity != null ? Entity.IsRevolutionCounter : default(System.Nullable<System.Boolean>); }
            set
            {
                if (Entity != null)
                {
                    OnIsRevolutionCounterChanging(ref value);
                    if (!Equals(Entity.IsRevolutionCounter, value))
                    {
                        Entity.IsRevolutionCounter = value;
                        AddIsDirty();
                        OnIsRevolutionCounterChanged();
                    }
                    RaisePropertyChanged(() => IsRevolutionCounter);
                }
            }
        }

        /// <summary>
        /// Pass-through of the nullable event counter flag, kept separate from the EventsValue
        /// input above.
        /// </summary>
        public bool? IsEventCounter
        {
            get { return Entity != null ? Entity.IsEventCounter : default(System.Nullable<System.Boolean>); }
            set
            {
                if (Entity != null)
                {
                    OnIsEventCounterChanging(ref value);
                    if (!Equals(Entity.IsEventCounter, value))
                    {
                        Entity.IsEventCounter = value;
                        AddIsDirty();
                        OnIsEventCounterChanged();
                    }
                    RaisePropertyChanged(() => IsEventCounter);
                }
            }
        }

        /// <summary>
        /// The department id and its display text are separate entity fields. Setting one does not
        /// update the other here.
        /// </summary>
        public string ResponsibleDepartmentId
        {
            get { return Entity != null ? Entity.ResponsibleDepartmentId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleDepartmentIdChanging(ref value);
                    if (!Equals(Entity.ResponsibleDepartmentId, value))
                    {
                        Entity.ResponsibleDepartmentId = value;
                        AddIsDirty();
                        OnResponsibleDepartmentIdChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleDepartmentId);
                }
            }
        }

        /// <summary>
        /// Display text for the department, stored independently of ResponsibleDepartmentId.
        /// </summary>
        public string ResponsibleDepartment
        {
            get { return Entity != null ? Entity.ResponsibleDepartment : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleDepartmentChanging(ref value);
                    if (!Equals(Entity.ResponsibleDepartment, value))
                    {
                        Entity.ResponsibleDepartment = value;
                        AddIsDirty();
                        OnResponsibleDepartmentChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleDepartment);
                }
            }
        }

        /// <summary>
        /// The rank id and the rank text are separate pass-throughs, each with its own dirty
        /// marking and hooks.
        /// </summary>
        public string ResponsibleRankId
        {
            get { return Entity != null ? Entity.ResponsibleRankId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankIdChanging(ref value);
                    if (!Equals(Entity.ResponsibleRankId, value))
                    {
                        Entity.ResponsibleRankId = value;
                        AddIsDirty();
                        OnResponsibleRankIdChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }

        /// <summary>
        /// Display text for the responsible rank, stored independently of ResponsibleRankId.
        /// </summary>
        public string ResponsibleRank
        {
            get { return Entity != null ? Entity.ResponsibleRank : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankChanging(ref value);
                    if (!Equals(Entity.ResponsibleRank, value))
                    {
                        Entity.ResponsibleRank = value;
                        AddIsDirty();
                        OnResponsibleRankChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRank);
                }
            }
        }

        /// <summary>
        /// Pass-through of the staff type id; StaffType holds its text separately.
        /// </summary>
        public string StaffTypeId
        {
            get { return Entity != null ? Entity.StaffTypeId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnStaffTypeIdChanging(ref value);
                    if (!Equals(Entity.StaffTypeId, value))
                    {
                        Entity.StaffTypeId = value;
                        AddIsDirty();
                        OnStaffTypeIdChanged();
                    }
                    RaisePropertyChanged(() => StaffTypeId);
                }
            }
        }

        /// <summary>
        /// Pass-through of the staff type text, with the same change-only dirty marking.
        /// </summary>
        public string StaffType
        {
            get { return Entity != null ? Entity.StaffType : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnStaffTypeChanging(ref value);
                    if (!Equals(Entity.StaffType, value))
                    {
                        Entity.StaffType = value;
                        AddIsDirty();
                        OnStaffTypeChanged();
                    }
                    RaisePropertyChanged(() => StaffType);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so a wrapper with no entity reads DateTime.MinValue rather than null.
        /// </summary>
        public DateTime LastCompleteDate
        {
            get { return Entity != null ? Entity.LastCompleteDate : default(System.DateTime); }
            set
            {
                if (Entity != null)
                {
                    OnLastCompleteDateChanging(ref value);
                    if (!Equals(Entity.LastCompleteDate, value))
                    {
                        Entity.LastCompleteDate = value;
                        AddIsDirty();
                        OnLastCompleteDateChanged();
                    }
                    RaisePropertyChanged(() => LastCompleteDate);
                }
            }
        }

        /// <summary>
        /// Nullable last reading; Equals treats null and 0 as different, so changing null to 0
        /// counts as a change.
        /// </summary>
        public int? LastRunningHours
        {
            get { return Entity != null ? Entity.LastRunningHours : default(System.Nullable<System.Int32>); }
            set
            {
                if (Entity != null)
                {
                    OnLastRunningHoursChanging(ref value);
                    if (!Equals(Entity.LastRunningHours, value))
                    {
                        Entity.LastRunningHours = value;
                        AddIsDirty();
                        OnLastRunningHoursChanged();
                    }
                    RaisePropertyChanged(() => LastRunningHours);
                }
            }
        }

        /// <summary>
        /// Nullable last revolution reading, following the same pass-through rules.
        /// </summary>
        public int? LastRevolution
        {
            get { return Entity != null ? Entity.LastRevolution : default(System.Nullable<System.Int32>); }
            set
            {
                if (Entity != null)
                {
                    OnLastRevolutionChanging(ref value);
                    if (!Equals(Entity.LastRevolution, value))
                    {
                        Entity.LastRevolution = value;
                        AddIsDirty();
                        OnLastRevolutionChanged();
                    }
                    RaisePropertyChanged(() => LastRevolution);
                }
            }
        }

        /// <summary>
        /// Nullable last event reading, following the same pass-through rules.
        /// </summary>
        public int? LastEvent
        {
            get { return Entity != null ? Entity.LastEvent : default(System.Nullable<System.Int32>); }
            set
            {
                if (Entity != null)
                {
                    OnLastEventChanging(ref value);
                    if (!Equals(Entity.LastEvent, value))
                    {
                        Entity.LastEvent = value;
                        AddIsDirty();
                        OnLastEventChanged();
                    }
                    RaisePropertyChanged(() => LastEvent);
                }
            }
        }

        /// <summary>
        /// Tolerance type id and text are separate entity fields with independent setters.
        /// </summary>
        public string ToleranceTypeId
        {
            get { return Entity != null ? Entity.ToleranceTypeId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnToleranceTypeIdChanging(ref value);
                    if (!Equals(Entity.ToleranceTypeId, value))
                    {
                        Entity.ToleranceTypeId = value;
                        AddIsDirty();
                        OnToleranceTypeIdChanged();
                    }
                    RaisePropertyChanged(() => ToleranceTypeId);
                }
            }
        }

        /// <summary>
        /// Display text of the tolerance type, stored independently of its id.
        /// </summary>
        public string ToleranceType
        {
            get { return Entity != null ? Entity.ToleranceType : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnToleranceTypeChanging(ref value);
                    if (!Equals(Entity.ToleranceType, value))
                    {
                        Entity.ToleranceType = value;
                        AddIsDirty();
                        OnToleranceTypeChanged();
                    }
                    RaisePropertyChanged(() => ToleranceType);
                }
            }
        }

        /// <summary>
        /// Lower tolerance figure; nothing in this setter checks it against ToleranceToValue.
        /// </summary>
        public int? ToleranceValue
        {
            get { return Entity != null ? Entity.ToleranceValue : default(System.Nullable<System.Int32>); }
            set
            {
                if (Entity != null)
                {
                    OnToleranceValueChanging(ref value);
                    if (!Equals(Entity.ToleranceValue, value))
                    {
                        Entity.ToleranceValue = value;
                        AddIsDirty();
                        OnToleranceValueChanged();
                    }
                    RaisePropertyChanged(() => ToleranceValue);
                }
            }
        }

        /// <summary>
        /// Upper tolerance figure, stored as given after OnToleranceToValueChanging.
        /// </summary>
        public int? ToleranceToValue
        {
            get { return Entity != null ? Entity.ToleranceToValue : default(System.Nullable<System.Int32>); }
            set
            {
                if (Entity != null)
                {
                    OnToleranceToValueChanging(ref value);
                    if (!Equals(Entity.ToleranceToValue, value))
                    {
                        Entity.ToleranceToValue = value;
                        AddIsDirty();
                        OnToleranceToValueChanged();
                    }
                    RaisePropertyChanged(() => ToleranceToValue);
                }
            }
        }

        /// <summary>
        /// Approver display text. Unlike ApproverRankId, it goes straight to the entity with no
        /// previous-value or reset checks.
        /// </summary>
        public string ApproverRank
        {
            get { return Entity != null ? Entity.ApproverRank : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnApproverRankChanging(ref value);
                    if (!Equals(Entity.ApproverRank, value))
                    {
                        Entity.ApproverRank = value;
                        AddIsDirty();
                        OnApproverRankChanged();
                    }
                    RaisePropertyChanged(() => ApproverRank);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so it reads false when no entity is attached.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        /// <summary>
        /// View-only flag: on a change it calls only its hook, neither marking the wrapper dirty
        /// nor calling RaiseValuesChanged.
        /// </summary>
        public bool IsJobCopied
        {
            get => _isJobCopied;
            set
            {
                if (Set(() => IsJobCopied, ref _isJobCopied, value))
                {
                    OnIsJobCopiedChanged();
                }
            }
        }

        #region ConditionalDirty Value

        /// <summary>
        /// The properties in this region call AddConditionalIsDirty instead of AddIsDirty when
        /// their value changes.
        /// </summary>
        public string PttId
        {
            get { return Entity != null ? Entity.PttId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnPttIdChanging(ref value);
                    if (!Equals(Entity.PttId, value))
                    {
                        Entity.PttId = value;
                        AddConditionalIsDirty();
                        OnPttIdChanged();
                    }
                    RaisePropertyChanged(() => PttId);
                }
            }
        }

        /// <summary>
        /// Writes made through SelectedJobIntervalType reach the same entity field but skip this
        /// setter and its conditional dirty marking.
        /// </summary>
        public string JobIntervalTypeId
        {
            get { return Entity != null ? Entity.JobIntervalTypeId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnJobIntervalTypeIdChanging(ref value);
                    if (!Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                        OnJobIntervalTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        /// <summary>
        /// Pass-through of the schedule id, marked with AddConditionalIsDirty on change.
        /// </summary>
        public string JobScheduleId
        {
            get { return Entity != null ? Entity.JobScheduleId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnJobScheduleIdChanging(ref value);
                    if (!Equals(Entity.JobScheduleId, value))
                    {
                        Entity.JobScheduleId = value;
                        AddConditionalIsDirty();
                        OnJobScheduleIdChanged();
                    }
                    RaisePropertyChanged(() => JobScheduleId);
                }
            }
        }

        /// <summary>
        /// Pass-through of the schedule basis id, marked with AddConditionalIsDirty on change.
        /// </summary>
        public string ScheduleBasedOnId
        {
            get { return Entity != null ? Entity.ScheduleBasedOnId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    OnScheduleBasedOnIdChanging(ref value);
                    if (!Equals(Entity.ScheduleBasedOnId, value))
                    {
                        Entity.ScheduleBasedOnId = value;
                        AddConditionalIsDirty();
                        OnScheduleBasedOnIdChanged();
                    }
                    RaisePropertyChanged(() => ScheduleBasedOnId);
                }
            }
        }

        /// <summary>
        /// Sits inside the conditional region but calls AddIsDirty, like the plain data fields.
        /// </summary>
        public bool IsCompletedOnce
        {
            get { return Entity != null ? Entity.IsCompletedOnce : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    OnIsCompletedOnceChanging(ref value);
                    if (!Equals(Entity.IsCompletedOnce, value))
                    {
                        Entity.IsCompletedOnce = value;
                        AddIsDirty();
                        OnIsCompletedOnceChanged();
                    }
                    RaisePropertyChanged(() => IsCompletedOnce);
                }
            }
        }

        #endregion ConditionalDirty Value
        #endregion Data Fields
        #endregion ViewModelProperties
        #region Commands
        /// <summary>
        /// Created on first read and cached, so every binding shares one command; CanViewImage
        /// decides whether it can run.
        /// </summary>
        public RelayCommand ViewImagesCommand
        {
            get
            {
                return _viewImagesCommand ?? (_viewImagesCommand = new RelayCommand(ViewImage, CanViewImage));
            }
        }
        /// <summary>
        /// Cached on first read; passes no can-execute check, so it is always enabled.
        /// </summary>
        public RelayCommand AddResourceMappingCommand
        {
            get
            {
                return _addResourceMappingCommand ?? (_addResourceMappingCommand = new RelayCommand(AddResourceMapping));
            }
        }
        /// <summary>
        /// Cached on first read; passes no can-execute check.
        /// </summary>
        public RelayCommand AddImageCommand
        {
            get
            {
                return _addImageCommand ?? (_addImageCommand = new RelayCommand(AddImage));
            }
        }
        /// <summary>
        /// Cached in _eddImageCommand on first read; passes no can-execute check.
        /// </summary>
        public RelayCommand EditImageCommand
        {
            get
            {
                return _eddImageCommand ?? (_eddImageCommand = new RelayCommand(EditImage));
            }
        }
        /// <summary>
        /// Cached on first read; enabled according to CanGetFuelParamterList.
        /// </summary>
        public RelayCommand GetFuelParamterListCommand
        {
            get
            {
                return _getFuelParamterListCommand ?? (_getFuelParamterListCommand = new RelayCommand(GetFuelParamterList, CanGetFuelParamterList));
            }
        }
        /// <summary>
        /// Cached on first read; enabled according to CanEditCBMStandards.
        /// </summary>
        public RelayCommand EditCBMStandardsCommand
        {
            get
            {
                return _editCBMStandardsCommand ?? (_editCBMStandardsCommand = new RelayCommand(EditCBMStandards, CanEditCBMStandards));
            }
        }
        /// <summary>
        /// Has no ?? guard, so each read builds a new RelayCommand with CanDownloadImage and
        /// overwrites the stored one.
        /// </summary>
        public RelayCommand DownloadImageCommand
        {
            get
            {
                return _downloadImageCommand = new RelayCommand(DownloadImage, CanDownloadImage);
            }
        }

        #endregion
    }
}
