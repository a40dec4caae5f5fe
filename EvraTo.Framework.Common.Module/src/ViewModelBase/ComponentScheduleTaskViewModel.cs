/*
 * Wraps a ComponentScheduleTask entity so a planned-maintenance job screen can bind to it, edit it
 * and validate it before saving. Entity-backed properties write straight through to the entity,
 * mark it dirty on a real change and raise PropertyChanged, while view-only flags, selections and
 * lookups live in fields. Choosing an interval type clears the old TaskIntervalValue rows,
 * recomputes the type flags and creates empty rows; the bound calendar, counter and range values
 * then write into those rows through their change handlers. Async loaders fill departments,
 * interval lookups, approvers, CBM conditions, trigger jobs and documents, then match the stored
 * ids against what arrived. Messenger handlers registered during initialisation react to component
 * counter changes and to edited standards, and Cleanup removes them together with child
 * collections and delegates.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Language;
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.DataServices.Shared.Contracts.Crew;
using MaintenanceSettings = EvraTo.DataServices.Shared.Enumerations.Vessel;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentScheduleTaskViewModel : BaseEntityWrapper<ComponentScheduleTask>
    {
        #region Global Variables

        /// <summary>
        /// Public delegate field rather than an event, so any owner can subscribe with += and
        /// Cleanup can drop every subscriber at once by setting it to null. It is raised through
        /// RaiseExternalChanges from attachment, standard, department, calendar and counter
        /// changes.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Invoked through RaiseOilExtraInfoChanged after the analysis company, oil grade, oil
        /// source or template changes, once ExtraInfo has been updated; nulled in Cleanup.
        /// </summary>
        public Action ExtraInfoPropertiesChanged;
        /// <summary>
        /// Starts true and is cleared by the first GetCbmImage run for a saved job, so the stored
        /// component image is fetched at most once per instance.
        /// </summary>
        private bool _isInitialLoad = true;
        /// <summary>
        /// The last non-null NextDueDate captured by SetNextDueDate; it is the date restored when
        /// the job leaves the external-event type.
        /// </summary>
        private DateTime? _previousNextDueDate;
        /// <summary>
        /// Written by SetPreviousStandardId and by OnSelectedStandardIdChanging when a different
        /// standard is picked, so it holds the standard that was selected before the current one.
        /// </summary>
        private string _previousStandardId;
        private bool _isDecriptionOfEventVisible = false;
        private bool _isValidJob = true;
        private bool _isAnOilJob;
        private bool _isComponentRunningHours;
        private bool _isComponentRevolutions;
        private bool _isComponentEvents;
        /// <summary>
        /// Read once from a module security key in OnInitialised; it gates interval editing in
        /// UpdateIntervalTypeEnability and every flag set in SetEditMaintenanceDetails.
        /// </summary>
        private bool _canEditMaintenanceDetails;
        /// <summary>
        /// True when the job's indication type is Certificate; SetJobIntervalTypeList then offers
        /// only Calendar and CalendarRange.
        /// </summary>
        private bool _isCertificateJob;
        /// <summary>
        /// Loaded from ExtraInfo by SetScheduleTaskExtraInfo and written back by SetExtraInfoValue.
        /// </summary>
        private string _jobSurveyCode;
        /// <summary>
        /// Radio-style pair with the next field. SetScheduleTaskExtraInfo sets them as opposites
        /// when ExtraInfo exists, and SetExtraInfoValue reads "not required" first.
        /// </summary>
        private bool _externalContractorRequired;
        private bool _externalContractorNotRequired;
        private bool _isNextIntervalTypeVisible;
        private bool _isLoaded;
        private bool _isApproversListLoaded;
        private bool _canUpdateIntervalType;
        private string _calendarType;
        private string _calendarTypeId;
        private int _maxIntervalValue;
        private int? _runningHoursForm;
        private int? _runningHoursTo;
        private int? _revolution;
        private int? _events;
        private bool _isMappedToMountingComponent;
        private bool _isApproverRequired;
        private int? _calenderValue;
        private int? _counterValue;
        /// <summary>
        /// The interval-type flags from here on are set at load by SetIntervalTypes and on every
        /// type change by SetIntervalVisibilities; CalendarOrMultipleCounters turns on both the
        /// calendar flag and the multiple-counter flag.
        /// </summary>
        private bool _isCounterBased;
        private bool _isCalendarBased;
        private bool _isCalendarVsSingleCounter;
        private bool _isMultipleCounter;
        private bool _isRunningHoursRange;
        private SpecialisedObservableCollection<Lookup> _approversList;
        private SpecialisedObservableCollection<JobsToTriggerViewModel> _jobsList;
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _cBMStandardList;
        /// <summary>
        /// Component id from the full constructor; GetJobList makes no request without it.
        /// </summary>
        private string _ptrId;
        private BaseViewModel _selectedJobType;
        private List<Lookup> _departmentList;
        private MarineRankLookupControlViewModel _rankLookup;
        /// <summary>
        /// Holds a standard id, null, or the "User Defined" sentinel. It is assigned directly in
        /// several places so that OnSelectedStandardIdChanged does not run.
        /// </summary>
        private string _selectedStandardId;
        private object _items;
        private DocumentDetailCollectionViewModel _attachments;
        private bool _isItemsAdded;
        private object _vibrationImage;
        private bool _isImageChanged;
        private string _imagePath;
        private string _previousImageId;
        private string _previousImageEttId;
        private object _thermographicImages;
        /// <summary>
        /// The bound interval values below mirror fields of TaskIntervalValue rows.
        /// SetIntervalValues loads them straight from the rows, and their change handlers write
        /// user edits back.
        /// </summary>
        private int? _counter;
        private int? _calendar;
        private int? _runningHoursFromValue;
        private int? _runningHoursToValue;
        private int? _runningHoursValue;
        private int? _revolutionValue;
        private int? _eventsValue;
        /// <summary>
        /// Filled by GetIntervalTypes from the counter-based and calendar-based interval lookups;
        /// SetIntervalValues matches each stored PjiId against them.
        /// </summary>
        private List<Lookup> _counterBasedList;
        private List<Lookup> _calendarBasedList;
        /// <summary>
        /// The selected counter and calendar units. SetIntervalValues assigns these fields
        /// directly, so loading a job does not run the change handlers that would clear its values.
        /// </summary>
        private Lookup _selectedCounter;
        private Lookup _selectedCalendar;
        /// <summary>
        /// Built by SetJobIntervalTypeList, which may filter it by job kind; SetJobIntervalType
        /// matches the saved JobIntervalTypeId against it.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        private string _descriptionOfEvent;
        private bool _isInViewMode;
        private bool _canUpdateIntervalValues;
        private bool _isCorrectData;
        private Lookup _selectedResponsibleDepartment;
        private MaintenanceAttributeLookup _selectedJobInterval;
        private Lookup _selectedApprover;
        private bool _isEvents;
        private bool _isRevolution;
        private bool _isRunningHours;
        /// <summary>
        /// Captured from Entity.IsCritical during initialisation, with null read as false by
        /// Convert.ToBoolean.
        /// </summary>
        private bool _isScheduleTaskCritical;
        private bool _isMessengerRegistered;
        private string _oilSourceId;
        private BaseScrollItem<Lookup> _selectedOilGrade;
        private string _analyseCompanyId;
        private object _parametersList;
        /// <summary>
        /// Set in OnInitialised for saved external-event jobs and by SetIntervalVisibilities
        /// whenever the type changes.
        /// </summary>
        private bool _isTriggeredJob;
        private BaseScrollItem<SearchCrewRankResponse> _selectedResponsibility;
        private bool _isNextDueDateVisible;
        /// <summary>
        /// The round-job, reschedule and range flags that follow are computed once in OnInitialised
        /// from the entity's indication type, reschedule status and interval type.
        /// </summary>
        private bool _isRoundJob;
        private bool _hasRescheduleRequest;
        private string _rescheduleImportantNote;
        private bool _isInRangeWorkOrder;
        private bool _isCalendarRange;
        private int? _calendarFromValue;
        private int? _calendarToValue;
        /// <summary>
        /// The CanEdit and CanMap flags that follow are recomputed together by
        /// SetEditMaintenanceDetails from _canEditMaintenanceDetails and the view mode.
        /// </summary>
        private bool _canEditStaffRequired;
        private bool _canEditCompletionDetails;
        private bool _canEditIntervalDetails;
        private bool _canEditLastCompletedDate;
        private bool _canMapSpares;
        private bool _canMapCertificate;
        private bool _canAddStaff;
        private bool _canEditRoundJobParameters;
        private bool _canEditThermographicJobDetails;
        private bool _canEditVibrationJobDetails;
        private bool _canEditFuelOilJobDetails;
        private bool _canEditLubeOilJobDetails;
        /// <summary>
        /// Template id for parameter-analysis jobs, copied into ExtraInfo.TtcId by the template
        /// handler and by SetScheduleTaskExtraInfoForSave.
        /// </summary>
        private string _parameterAnalysisTaskTemplateId;
        private bool _isViewRescheduleHistoryVisible;
        private bool _isThirdPartyListVisible;
        private bool _canLinkCertificates;
        private bool _applicableForControlOfWork;
        private bool _canUpdateApplicableForControlOfWork;
        private bool _canUpdateCriticalFlag;
        private bool _canUpdateLastScheduleTaskCounterReading;
        /// <summary>
        /// The first document GetCbmImage finds for the job; its ids are copied into the
        /// previous-image fields.
        /// </summary>
        private DocumentDetail _previousComponentImage;
        private StaffCollectionViewModel _staffList;
        private ThirdPartyCollectionViewModel _thirdPartyList;
        private bool _isNewJob;
        private object _vibrationList;
        /// <summary>
        /// The staff list is shown by default and the third-party list starts hidden; the two show
        /// commands swap them.
        /// </summary>
        private bool _isStaffListVisible = true;
        /// <summary>
        /// The commands are created lazily by their properties and nulled in Cleanup.
        /// </summary>
        private RelayCommand _editCBMStandardsCommand;
        private RelayCommand _navigateRescheduleHistoryCommand;
        private RelayCommand _showThirdPartyListCommand;
        private RelayCommand _showStaffListCommand;

        #region Entity Properties

        /// <summary>
        /// The entity-backed properties here share one shape. With no entity the getter returns
        /// null or the default and the setter does nothing at all. With an entity, the value is
        /// stored and the job marked dirty only when Equals reports a difference, while
        /// PropertyChanged is raised on every assignment, so re-setting the same value still
        /// refreshes bindings and validation.
        /// </summary>
        public bool? Criticality
        {
            get
            {
                return Entity?.Criticality;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Criticality, value))
                    {
                        Entity.Criticality = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Criticality);
                }
            }
        }

        public bool? HSEAssessment
        {
            get
            {
                return Entity?.HSEAssessment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HSEAssessment, value))
                    {
                        Entity.HSEAssessment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HSEAssessment);
                }
            }
        }

        public bool? RequiredOfficeApproval
        {
            get
            {
                return Entity?.RequiredOfficeApproval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequiredOfficeApproval, value))
                    {
                        Entity.RequiredOfficeApproval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequiredOfficeApproval);
                }
            }
        }

        /// <summary>
        /// Read by the approver validation rule and by OnResponsibleDepartmentIdChanged, which
        /// reloads approvers only when this is true; setting it does not load approvers by itself.
        /// </summary>
        public bool? RequiredHODApproval
        {
            get
            {
                return Entity?.RequiredHODApproval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequiredHODApproval, value))
                    {
                        Entity.RequiredHODApproval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequiredHODApproval);
                }
            }
        }

        /// <summary>
        /// This is a different flag from Criticality above. Its value at initialisation is also
        /// kept in _isScheduleTaskCritical.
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
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        // Only a real change triggers the critical-flag handler. PropertyChanged
                        // is raised either way, so the binding refreshes.
                        OnIsCriticalChanged();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Editing is governed by CanEditLastCompletedDate, which closes once the job has been
        /// completed.
        /// </summary>
        public DateTime LastCompleteDate
        {
            get
            {
                // With no entity, the default DateTime (MinValue) is returned. The constructor
                // treats that value as "not set".
                return Entity?.LastCompleteDate ?? new DateTime();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastCompleteDate, value))
                    {
                        Entity.LastCompleteDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCompleteDate);
                }
            }
        }

        /// <summary>
        /// Cleared to null when a component flag change hides the hours reading or the interval
        /// type changes; it is validated only while IsRunningHours is true.
        /// </summary>
        public int? LastRunningHours
        {
            get
            {
                return Entity?.LastRunningHours;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastRunningHours, value))
                    {
                        Entity.LastRunningHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastRunningHours);
                }
            }
        }

        public int? LastRevolution
        {
            get
            {
                return Entity?.LastRevolution;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastRevolution, value))
                    {
                        Entity.LastRevolution = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastRevolution);
                }
            }
        }

        /// <summary>
        /// Follows the same lifecycle as LastRunningHours, tied to IsEvents instead.
        /// </summary>
        public int? LastEvent
        {
            get
            {
                return Entity?.LastEvent;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastEvent, value))
                    {
                        Entity.LastEvent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastEvent);
                }
            }
        }

        public int? ToleranceValue
        {
            get
            {
                return Entity?.ToleranceValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToleranceValue, value))
                    {
                        Entity.ToleranceValue = value;
                        AddConditionalIsDirty();
                        // The tolerance handlers only run on a real change, after the entity is
                        // marked dirty.
                        OnToleranceValueChanged();
                    }

                    RaisePropertyChanged(() => ToleranceValue);
                }
            }
        }

        public int? ToleranceToValue
        {
            get
            {
                return Entity?.ToleranceToValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToleranceToValue, value))
                    {
                        Entity.ToleranceToValue = value;
                        AddConditionalIsDirty();
                        OnToleranceToValueChanged();
                    }

                    RaisePropertyChanged(() => ToleranceToValue);
                }
            }
        }

        /// <summary>
        /// SetNextDueDate captures the current value before it replaces it, so a date assigned here
        /// is the one restored after an external-event switch.
        /// </summary>
        public DateTime? NextDueDate
        {
            get
            {
                return Entity?.NextDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextDueDate);
                }
            }
        }

        public bool? ReportFormRequired
        {
            get
            {
                return Entity?.ReportFormRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportFormRequired, value))
                    {
                        Entity.ReportFormRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportFormRequired);
                }
            }
        }

        public DateTime? FromRangeDueDate
        {
            get
            {
                return Entity?.FromRangeDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromRangeDueDate, value))
                    {
                        Entity.FromRangeDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FromRangeDueDate);
                }
            }
        }

        /// <summary>
        /// Read once during initialisation to seed ApplicableForControlOfWork; later changes to
        /// either value do not update the other.
        /// </summary>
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
                    if (!Equals(Entity.GoThroughControlOfWork, value))
                    {
                        Entity.GoThroughControlOfWork = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GoThroughControlOfWork);
                }
            }
        }

        /// <summary>
        /// Most of the branching compares this against ScheduleJobIntervalType key values.
        /// OnSelectedJobIntervalChanged sets it from the selected lookup; assigning it directly
        /// changes none of the rows or type flags.
        /// </summary>
        public string JobIntervalTypeId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.JobIntervalTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.JobIntervalTypeId, value)))
                    {
                        Entity.JobIntervalTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        /// <summary>
        /// Interpolated into the validation alerts, so each alert names the job it belongs to.
        /// </summary>
        public string JobName
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.JobName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.JobName, value)))
                    {
                        Entity.JobName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public bool IsStaffListVisible
        {
            get
            {
                return _isStaffListVisible;
            }
            set
            {
                _isStaffListVisible = value;
                RaisePropertyChanged(() => IsStaffListVisible);
            }
        }

        public bool IsThirdPartyListVisible
        {
            get
            {
                return _isThirdPartyListVisible;
            }
            set
            {
                _isThirdPartyListVisible = value;
                RaisePropertyChanged(() => IsThirdPartyListVisible);
            }
        }

        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// The chained constructor runs completely before this body, so the component id and the
        /// three counter flags are stored only after it has finished.
        /// </summary>
        public ComponentScheduleTaskViewModel(ComponentScheduleTask entity, INavigationContext context, string componentId,
                                                bool isRunningHrs = false, bool isRevolutions = false, bool isEvents = false) : this(entity, context)
        {
            PtrId = componentId;
            _isComponentEvents = isEvents;
            _isComponentRevolutions = isRevolutions;
            _isComponentRunningHours = isRunningHrs;
            // The counter flags must be stored before this call, because visibility reads them.
            UpdateCompletionCountersVisibility();
            // This call is fire-and-forget, so the lookup lists fill after construction.
            // Selections are matched again once each list arrives.
            _ = GetDropDownValues();
        }

        /// <summary>
        /// The two shown constructors differ in the entity they pass and in the third base argument
        /// (false here, true for the new-entity constructor below); both end with OnInitialised.
        /// </summary>
        public ComponentScheduleTaskViewModel(ComponentScheduleTask entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates its own empty ComponentScheduleTask, so PstId is empty and OnInitialised takes
        /// the new-job path: today's completion date and a responsibility built from the entity's
        /// rank fields.
        /// </summary>
        public ComponentScheduleTaskViewModel(INavigationContext context, bool isStartMarkingDirty)
                                                : base(new ComponentScheduleTask(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Shared initialisation for the shown constructors. The order matters: the type flags come
        /// from the saved JobIntervalTypeId first, the status flags are computed before
        /// UpdateIntervalTypeEnability reads _isRoundJob and _hasRescheduleRequest, and the
        /// validation rules are registered last.
        /// </summary>
        private void OnInitialised()
        {
            // The messenger token is the job's PjbId. Only the edit-standards screen opened for
            // this same job (see EditCBMStandards) delivers edited conditions here. Cleanup must
            // unregister with the same token.
            Messenger.Default.Register<SpecialisedObservableCollection<CBMTaskConditionViewModel>>(this, PjbId, SetEditedStandards);
            // These three tokens are shared, not per job. Every live instance reacts when the
            // component's counter flags change. Cleanup removes the handlers so disposed instances
            // stop reacting.
            Messenger.Default.Register<bool?>(this, "IsRunningHoursChangedToken", OnIsRunningHoursChanged);
            Messenger.Default.Register<bool?>(this, "IsRevolutionsChangedToken", OnIsRevolutionsChanged);
            Messenger.Default.Register<bool?>(this, "IsEventsChangedToken", OnIsEventsChanged);

            // The permission is read once here; SetEditMaintenanceDetails and
            // UpdateIntervalTypeEnability reuse the stored value.
            _canEditMaintenanceDetails = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2B814130-FFFB-4D7B-B499-C0C332E5F0FB").Permission;

            // The load-time flags only switch on the saved type. They decide which values
            // SetIntervalValues reads once the lookups arrive.
            SetIntervalTypes();
            // Computed once from the CBM type; a later CBM type change does not update it.
            _isAnOilJob = CheckIfAnOilJob();

            // The callback is OnSelectedRankChanged, so picking a rank writes the rank id and
            // description back to the job. The lookup starts filtered by the current department.
            RankLookup = new MarineRankLookupControlViewModel(NavigationContext, OnSelectedRankChanged)
            {
                DepartmentId = ResponsibleDepartmentId
            };

            // An empty PstId marks a job that has not been saved yet.
            if (string.IsNullOrWhiteSpace(PstId))
            {
                // A new job with no completion date defaults to today.
                if (Entity.LastCompleteDate == DateTime.MinValue)
                {
                    Entity.LastCompleteDate = DateTime.Now.Date;
                }

                // A new job shows its preset rank in the responsibility field, built from the
                // entity's own rank id and description.
                SelectedResponsibility = new BaseScrollItem<SearchCrewRankResponse>
                {
                    Entity = new SearchCrewRankResponse
                    {
                        RankDescription = ResponsibleRank,
                        RankId = ResponsibleRankId
                    }
                };
            }

            // The next due date and its interval type are only shown for saved, approved jobs.
            // External-event jobs hide them below.
            IsNextDueDateVisible = IsNextIntervalTypeVisible = !string.IsNullOrWhiteSpace(PstId) && IsJobApproved;

            if (Entity != null)
            {
                // A null IsCritical is read as false.
                _isScheduleTaskCritical = Convert.ToBoolean(Entity.IsCritical);
            }

            // A saved job with no standard id is shown as "User Defined". A new job with no
            // standard keeps null, so the vibration "Standard cannot be blank" rule still fires
            // for it.
            _selectedStandardId = PttId == null && !string.IsNullOrWhiteSpace(PstId) ? "User Defined" : PttId;

            if (JobIntervalTypeId == MaintenanceSettings.ScheduleJobIntervalType.TriggerBased.GetKeyValue())
            {
                IsTriggeredJob = true;
                IsNextDueDateVisible = IsNextIntervalTypeVisible = false;
                // External-event jobs carry no next-due interval type, so it is cleared on load.
                Entity.NextDueDateIntervalType = null;
                RaisePropertyChanged(() => NextDueDateIntervalType);

            }

            // The field is assigned directly and then announced, like the other status flags
            // computed here.
            _isRoundJob = !string.IsNullOrWhiteSpace(MlaIndicationTypeId) && MlaIndicationTypeId == MaintenanceSettings.WorkOrderIndicationType.RoundJob.GetKeyValue();
            RaisePropertyChanged(() => IsRoundJob);

            // A certificate job limits the interval types offered in SetJobIntervalTypeList.
            _isCertificateJob = !string.IsNullOrWhiteSpace(MlaIndicationTypeId) && MlaIndicationTypeId == MaintenanceSettings.WorkOrderIndicationType.Certificate.GetKeyValue();

            // Reschedule
            _hasRescheduleRequest = !string.IsNullOrWhiteSpace(Entity.RescheduleStatusId) &&
                                                              (Entity.RescheduleStatusId == MaintenanceSettings.WorkOrderRescheduleStatus.Pending.GetKeyValue() ||
                                                              Entity.RescheduleStatusId == MaintenanceSettings.WorkOrderRescheduleStatus.Approved.GetKeyValue() ||
                                                              Entity.RescheduleStatusId == MaintenanceSettings.WorkOrderRescheduleStatus.Automatic.GetKeyValue() ||
                                                              Entity.RescheduleStatusId == MaintenanceSettings.WorkOrderRescheduleStatus.Requested.GetKeyValue());
            // Four statuses count as an open request: Pending, Approved, Automatic and Requested.
            // The flag locks interval editing through UpdateIntervalTypeEnability.
            RaisePropertyChanged(() => HasRescheduleRequest);

            _isCalendarRange = !string.IsNullOrWhiteSpace(Entity.JobIntervalTypeId) && Entity.JobIntervalTypeId == MaintenanceSettings.ScheduleJobIntervalType.CalendarRange.GetKeyValue();
            RaisePropertyChanged(() => IsCalendarRange);

            // A job is a range work order when it uses a running-hours range or a calendar range.
            _isInRangeWorkOrder = !string.IsNullOrWhiteSpace(Entity.JobIntervalTypeId) &&
                                                        (Entity.JobIntervalTypeId == MaintenanceSettings.ScheduleJobIntervalType.RunningHoursRange.GetKeyValue()
                                                        || _isCalendarRange);
            RaisePropertyChanged(() => IsInRangeWorkOrder);

            // The reschedule history is visible for Pending, Automatic and Approved statuses.
            // Requested blocks editing through _hasRescheduleRequest but shows no history.
            _isViewRescheduleHistoryVisible = !string.IsNullOrWhiteSpace(Entity.RescheduleStatusId) && (Entity.RescheduleStatusId == MaintenanceSettings.WorkOrderRescheduleStatus.Pending.GetKeyValue()
                                            || Entity.RescheduleStatusId == MaintenanceSettings.WorkOrderRescheduleStatus.Automatic.GetKeyValue() ||
                                            Entity.RescheduleStatusId == MaintenanceSettings.WorkOrderRescheduleStatus.Approved.GetKeyValue());
            RaisePropertyChanged(() => IsViewRescheduleHistoryVisible);

            // Fixed text shown alongside an open reschedule request.
            RescheduleImportantNote = "Selected Work order has a reschedule request. It will modify the reschedule request if you change the interval in setup.";

            // Copied once at load; it does not follow later changes to the entity flag.
            CanLinkCertificates = Entity.CertificationAndTrainingRequired;

            // A null GoThroughControlOfWork is read as not applicable.
            _applicableForControlOfWork = Convert.ToBoolean(GoThroughControlOfWork);
            RaisePropertyChanged(() => ApplicableForControlOfWork);

            // Both enability updates run after the flags above, which they read.
            UpdateIntervalTypeEnability();
            UpdateApplicableForControlOfWorkEnability();

            CreateValidations();
        }

        /// <summary>
        /// Keeps what depends on the department in step: the rank lookup filter, the responsibility
        /// selection and, with HOD approval on, the approver list. The approver reload is
        /// fire-and-forget, so the owner is notified before the new list arrives.
        /// </summary>
        private void OnResponsibleDepartmentIdChanged()
        {
            if (RankLookup != null)
            {
                // The responsibility rank belongs to a department, so it is cleared when the
                // department changes.
                SelectedResponsibility = null;
                RankLookup.DepartmentId = ResponsibleDepartmentId;
            }

            // Approvers depend on the department, so they are reloaded only when HOD approval is
            // on.
            if (RequiredHODApproval == true)
            {
                _ = GetApproversList();
            }

            RaiseExternalChanges();
        }
        #endregion

        #region Override

        protected override void RaiseCommandChanges()
        {
            // The standards command's CanExecute is refreshed together with the base commands.
            if (EditCBMStandardsCommand != null)
            {
                EditCBMStandardsCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // All checks are evaluated before combining the results, so every failing rule raises
            // its own alert rather than stopping at the first one.
            bool areImagesValid = CheckComponentImages();
            bool areCounterValuesValid = true;
            bool areJobIntervalTypesValid = true;
            // The two-counter rule only applies when the component has at least one counter.
            // Otherwise ValidateIntervalTypes reports the component mismatch instead.
            if (IsMultipleCounter && (_isComponentEvents || _isComponentRevolutions || _isComponentRunningHours))
            {
                areCounterValuesValid = CheckTwoCountersFilled();
            }
            // With no selected interval type, the component mismatch checks are skipped.
            if (SelectedJobInterval != null)
            {
                areJobIntervalTypesValid = ValidateIntervalTypes();
            }
            // base.Validate() runs the property rules from CreateValidations. The three local
            // checks have already run by this point, so their alerts appear even when the property
            // rules fail.
            return base.Validate() && areImagesValid && areCounterValuesValid && areJobIntervalTypesValid;
        }
        #endregion
        #region Interface Methods

        /// <summary>
        /// Copies the survey code and the contractor choice into ExtraInfo, creating ExtraInfo
        /// first when the job has none.
        /// </summary>
        private void SetExtraInfoValue()
        {
            if (Entity.ExtraInfo == null)
            {
                Entity.ExtraInfo = new ScheduleTaskExtraInfo();
            }

            Entity.ExtraInfo.JobSurveyCode = _jobSurveyCode;

            // "Not required" is checked first. If neither option is chosen, the stored value is
            // left unchanged.
            if (ExternalContractorNotRequired)
            {
                Entity.ExtraInfo.ExternalContractorRequired = false;
            }
            else if (ExternalContractorRequired)
            {
                Entity.ExtraInfo.ExternalContractorRequired = true;
            }
        }

        private void OnIsRevolutionsChanged(bool? isRevolutions)
        {
            // A null flag counts as false, and the matching last reading is then cleared.
            _isComponentRevolutions = Convert.ToBoolean(isRevolutions);
            UpdateCompletionCountersVisibility();
            if (IsRevolution == false)
            {
                LastRevolution = null;
            }
        }

        /// <summary>
        /// Handles the shared events message. The events reading is cleared only when the
        /// recomputed visibility leaves IsEvents false; a job with no interval type or rows keeps
        /// its flags as they were.
        /// </summary>
        private void OnIsEventsChanged(bool? isEvents)
        {
            _isComponentEvents = Convert.ToBoolean(isEvents);
            UpdateCompletionCountersVisibility();
            if (IsEvents == false)
            {
                LastEvent = null;
            }
        }

        /// <summary>
        /// The hours handler. For a running-hours range, the hours reading follows only the
        /// component flag.
        /// </summary>
        private void OnIsRunningHoursChanged(bool? isRunningHours)
        {
            _isComponentRunningHours = Convert.ToBoolean(isRunningHours);
            UpdateCompletionCountersVisibility();
            if (IsRunningHours == false)
            {
                LastRunningHours = null;
            }
        }

        private void OnSelectedCalendarChanged()
        {
            // Only the first active calendar interval is updated. Changing the unit clears the
            // value that was typed for the old unit.
            TaskIntervalValue calendarInterval = Entity.TaskIntervalValue.Where(interval => !interval.IsDeleted && interval.IsCalenderBased).FirstOrDefault();

            if (calendarInterval != null && _selectedCalendar != null)
            {
                calendarInterval.IntervalType = _selectedCalendar.LongDescription;
                calendarInterval.PjiId = _selectedCalendar.Identifier;
                Calendar = null;

                // For a calendar range, the From and To values that were already entered are
                // copied onto the interval, because the unit change does not touch them.
                if (SelectedJobInterval.AttributeId == MaintenanceSettings.ScheduleJobIntervalType.CalendarRange.GetKeyValue())
                {
                    calendarInterval.IntervalValue = CalendarFromValue;
                    calendarInterval.IntervalToValue = CalendarToValue;
                }

                AddIsDirty();
                RaiseExternalChanges();
            }
        }

        private void OnSelectedCounterChanged()
        {
            // The first live non-calendar row; for a CalendarOrSingleCounter job that is the
            // single counter row made by CreateNewTaskIntervalValues.
            TaskIntervalValue counterInterval = Entity.TaskIntervalValue.Where(interval => !interval.IsDeleted && !interval.IsCalenderBased).FirstOrDefault();

            if (counterInterval != null && _selectedCounter != null)
            {
                counterInterval.IntervalType = _selectedCounter.LongDescription;
                counterInterval.PjiId = _selectedCounter.Identifier;
                // The event description only applies to events counters. It is cleared for any
                // other counter.
                IsDecriptionOfEventVisible = _selectedCounter.Identifier == MaintenanceSettings.JobIntervalType.Events.GetKeyValue();

                if (!_isDecriptionOfEventVisible)
                {
                    DescriptionOfEvent = null;
                }

                Counter = null;
                UpdateCompletionCountersVisibility();
                // Changing the counter kind invalidates the last completion readings and the next
                // due date, so they are reset.
                SetCompletionDetailsValuesToNull();
                AddIsDirty();
                RaiseExternalChanges();
            }
        }

        private void OnSelectedJobIntervalChanged()
        {
            if (_selectedJobInterval == null)
            {
                return;
            }

            // The display name and id are copied onto the entity through their setters, which mark
            // it dirty only when they differ.
            JobIntervalType = _selectedJobInterval.AttributeName;
            JobIntervalTypeId = _selectedJobInterval.AttributeId;

            // The delete and create steps below read and change this list, so a job loaded without
            // intervals gets an empty one first.
            if (Entity != null && Entity.TaskIntervalValue == null)
            {
                Entity.TaskIntervalValue = new List<TaskIntervalValue>();
            }

            // The order matters. Old intervals are cleared, visibility flags are recomputed, new
            // empty intervals are created for the chosen type, and only then are the bound values
            // nulled. Nulling them earlier would write null into the old intervals through the
            // change handlers.
            DeleteOldTaskIntervalValues();
            SetIntervalVisibilities();
            CreateNewTaskIntervalValues();
            // Setting these bound values to null also fires their change handlers. Those handlers
            // mark the entity dirty and may add or remove counter intervals for multiple-counter
            // jobs.
            SetOldValuesToNull();
            // Runs after JobIntervalTypeId is set, because it reads it.
            SetIndicationTypeId();
            // The counter-reading flags are recomputed against the rows just created.
            UpdateCompletionCountersVisibility();
        }

        private void SetIndicationTypeId()
        {
            if (Entity != null)
            {
                // Only external-event jobs get an indication type here. Every other interval type
                // clears it, including any round or certificate type.
                Entity.MlaIndicationTypeId = JobIntervalTypeId == ScheduleJobIntervalType.TriggerBased.GetKeyValue() ? WorkOrderIndicationType.External.GetKeyValue() : null;
                RaisePropertyChanged(() => MlaIndicationTypeId);
            }
        }

        /// <summary>
        /// This runs in two passes. First, saved intervals (those with a PtvId) on a saved job are
        /// only flagged IsDeleted, so the deletion reaches the server. Then unsaved intervals (no
        /// PtvId) are removed outright.
        /// </summary>
        private void DeleteOldTaskIntervalValues()
        {
            // On an unsaved job the first pass is skipped and the second pass removes every row,
            // since none has a PtvId.
            if (!string.IsNullOrWhiteSpace(PstId) && Entity.TaskIntervalValue.Any(task => !task.IsDeleted && !string.IsNullOrWhiteSpace(task.PtvId)))
            {
                foreach (TaskIntervalValue oldTask in Entity.TaskIntervalValue.Where(task => !task.IsDeleted && !string.IsNullOrWhiteSpace(task.PtvId)))
                {
                    oldTask.IsDeleted = true;
                }
            }

            // This copies to a list first because removing items from Entity.TaskIntervalValue
            // while enumerating it would throw.
            List<TaskIntervalValue> newTaskIntervalValues = Entity.TaskIntervalValue.ToList();

            // Rows flagged IsDeleted that have a PtvId survive both passes, so earlier deletions
            // still reach the server. Example: a saved hours row and a new revolutions row leave
            // one flagged hours row and nothing else.
            foreach (TaskIntervalValue newItem in newTaskIntervalValues.Where(task => string.IsNullOrWhiteSpace(task.PtvId)))
            {
                Entity.TaskIntervalValue.Remove(newItem);
            }
        }

        private void CreateNewTaskIntervalValues()
        {
            // The rows created here have no PtvId and, apart from the running-hours range row, no
            // PjiId; the calendar and counter unit handlers fill PjiId and IntervalType later.
            string id = SelectedJobInterval.AttributeId;

            // A CalendarOrMultipleCounters job gets only the calendar interval here. Its counter intervals are
            // added one at a time by AddTaskIntervalToMultipleCounter as each counter value is
            // entered.
            if (id == MaintenanceSettings.ScheduleJobIntervalType.Calendar.GetKeyValue() || id == MaintenanceSettings.ScheduleJobIntervalType.CalendarOrSingleCounter.GetKeyValue() ||
                id == MaintenanceSettings.ScheduleJobIntervalType.CalendarOrMultipleCounters.GetKeyValue())
            {
                Entity.TaskIntervalValue.Add(new TaskIntervalValue { IsCalenderBased = true, PstId = PstId });
            }

            // CalendarOrSingleCounter matches both blocks and gets one calendar row and one
            // counter row. MultipleCounter and TriggerBased match none and start with no rows.
            if (id == MaintenanceSettings.ScheduleJobIntervalType.Counter.GetKeyValue() || id == MaintenanceSettings.ScheduleJobIntervalType.CalendarOrSingleCounter.GetKeyValue())
            {
                Entity.TaskIntervalValue.Add(new TaskIntervalValue { IsCalenderBased = false, PstId = PstId });
            }

            // A running-hours range always uses a single running-hours counter interval. From and
            // To live on that same row as IntervalValue and IntervalToValue.
            if (id == MaintenanceSettings.ScheduleJobIntervalType.RunningHoursRange.GetKeyValue())
            {
                Entity.TaskIntervalValue.Add(new TaskIntervalValue
                {
                    IsCalenderBased = false,
                    PstId = PstId,
                    PjiId = MaintenanceSettings.JobIntervalType.RunningHours.GetKeyValue(),
                    IntervalType = MaintenanceSettings.JobIntervalType.RunningHours.GetDescription()
                });
            }

            // One calendar row holds both ends of the range, From in IntervalValue and To in
            // IntervalToValue.
            if (id == MaintenanceSettings.ScheduleJobIntervalType.CalendarRange.GetKeyValue())
            {
                Entity.TaskIntervalValue.Add(new TaskIntervalValue { IsCalenderBased = true, PstId = PstId });
            }

            // An external-event job has no counter completion readings, so the flags and last
            // readings are cleared.
            if (SelectedJobInterval.AttributeId == MaintenanceSettings.ScheduleJobIntervalType.TriggerBased.GetKeyValue())
            {
                IsEvents = false;
                IsRevolution = false;
                IsRunningHours = false;
                LastEvent = null;
                LastRevolution = null;
                LastRunningHours = null;
            }
        }

        private void SetOldValuesToNull()
        {
            // The selections are cleared first. With _selectedCalendar and _selectedCounter null,
            // their change handlers find nothing to write onto the new rows.
            SelectedCalendar = null;
            SelectedCounter = null;
            Calendar = null;
            Counter = null;
            RunningHoursFromValue = null;
            RunningHoursToValue = null;
            DescriptionOfEvent = null;
            RunningHoursValue = null;
            RevolutionValue = null;
            EventsValue = null;
            CalendarFromValue = null;
            CalendarToValue = null;
            // Completion readings and the next due date are reset as part of the same clear.
            SetCompletionDetailsValuesToNull();
        }

        /// <summary>
        /// Shared with OnSelectedCounterChanged. It also hides the next due date and its interval
        /// type, and SetNextDueDate then keeps or clears the date according to the new type.
        /// </summary>
        private void SetCompletionDetailsValuesToNull()
        {
            LastEvent = null;
            LastRevolution = null;
            LastRunningHours = null;
            IsNextDueDateVisible = IsNextIntervalTypeVisible = false;
            NextDueDateIntervalType = null;
            SetNextDueDate();
        }

        private void SetNextDueDate()
        {
            // The value is only captured when non-null, so a second call after clearing keeps the
            // earlier date.
            if (NextDueDate != null)
            {
                // Example with a due date D: switching to external-event captures D and sets
                // NextDueDate to null. Switching on to Calendar finds NextDueDate null, captures
                // nothing, and restores D.
                _previousNextDueDate = NextDueDate;
            }

            // NextDueDate is remembered before it is cleared for an external-event job. Switching
            // back to another interval type restores the last non-null date instead of losing it.
            NextDueDate = JobIntervalTypeId == ScheduleJobIntervalType.TriggerBased.GetKeyValue() ? null : _previousNextDueDate;
        }

        private void SetIntervalVisibilities()
        {
            // Unlike SetIntervalTypes, this assigns every flag, so the flags of the previous type
            // are switched off. The event description is hidden until a counter or events value
            // shows it again.
            IsDecriptionOfEventVisible = false;
            IsCalendarBased = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.Calendar.GetKeyValue();
            IsCalendarVsSingleCounter = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarOrSingleCounter.GetKeyValue();
            IsCounterBased = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.Counter.GetKeyValue();
            IsMultipleCounter = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.MultipleCounter.GetKeyValue();
            IsRunningHoursRange = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.RunningHoursRange.GetKeyValue();
            IsCalendarRange = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarRange.GetKeyValue();
            IsTriggeredJob = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.TriggerBased.GetKeyValue();

            // CalendarOrMultipleCounters is calendar plus multiple counters. It sets both flags after
            // the individual equality checks above have cleared them.
            if (SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarOrMultipleCounters.GetKeyValue())
            {
                IsCalendarBased = true;
                IsMultipleCounter = true;
            }
        }

        /// <summary>
        /// This only runs once an interval type and at least one interval exist. Otherwise the
        /// current flags are left unchanged.
        /// </summary>
        private void UpdateCompletionCountersVisibility()
        {
            if (!string.IsNullOrWhiteSpace(JobIntervalTypeId) && Entity.TaskIntervalValue != null && Entity.TaskIntervalValue.Any())
            {
                // A counter flag is shown only when the component has that counter AND an active
                // interval of that counter type exists. Example: a component with hours but no
                // revolution interval shows only the hours reading.
                if (DoesIntervalTypeHasCounters())
                {
                    IsRunningHours = _isComponentRunningHours && Entity.TaskIntervalValue.Any(interval => !interval.IsDeleted &&
                                                                interval.PjiId == MaintenanceSettings.JobIntervalType.RunningHours.GetKeyValue());

                    IsEvents = _isComponentEvents && Entity.TaskIntervalValue.Any(interval => !interval.IsDeleted &&
                                                                interval.PjiId == MaintenanceSettings.JobIntervalType.Events.GetKeyValue());

                    IsRevolution = _isComponentRevolutions && Entity.TaskIntervalValue.Any(interval => !interval.IsDeleted &&
                                                                interval.PjiId == MaintenanceSettings.JobIntervalType.Revolutions.GetKeyValue());
                }
                else if (JobIntervalTypeId == MaintenanceSettings.ScheduleJobIntervalType.RunningHoursRange.GetKeyValue())
                {
                    // Range rows always carry the running-hours PjiId, so only the component flag
                    // decides the hours reading.
                    IsRunningHours = _isComponentRunningHours;
                    IsEvents = false;
                    IsRevolution = false;
                }
                else
                {
                    // Calendar, CalendarRange, external-event and any other type show no counter
                    // readings.
                    IsRunningHours = false;
                    IsRevolution = false;
                    IsEvents = false;
                }
            }
        }

        private bool CheckComponentImages()
        {
            // Only thermographic jobs are checked, and only once Attachments exists; before
            // GetDocuments has created it, the check passes.
            if (CbtId == ConditionBasedMonitoringParameters.ThermographicAnalysis.GetKeyValue())
            {
                // A thermographic job must keep at least one attachment that is not deleted. The
                // Any() test on the empty list is already covered by the first condition.
                if (Attachments != null && (!Attachments.Any(image => !image.IsDeleted) || !Attachments.Any()))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Atleast one image should be uploaded for the thermographic job.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The four checks run in order and the first failure returns false, so one call shows at
        /// most one of these alerts.
        /// </summary>
        private bool ValidateIntervalTypes()
        {
            // Counter and MultipleCounter jobs need the component to have at least one of hours,
            // revolutions or events.
            if (IsOnlyCounterBased() && !_isComponentEvents && !_isComponentRevolutions && !_isComponentRunningHours)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"'{JobName}' cannot be of counter type as the component is not counter based.");
                return false;
            }
            else if (SelectedJobInterval.AttributeId == ScheduleJobIntervalType.RunningHoursRange.GetKeyValue() && !_isComponentRunningHours)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"'{JobName}' cannot be of running hours range as the component does not have hours.");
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

        private bool ValidateMultipleCounters()
        {
            // IsMultipleCounter is also true for CalendarOrMultipleCounters. Examples: a
            // revolutions-only component with no revolutions value fails the second branch; an
            // hours-only component with hours and an events value passes the first three branches
            // and then fails the events branch.
            if (IsMultipleCounter)
            {
                // When the component has exactly one counter kind, that counter's value is
                // mandatory, because the other two can never be filled.
                if (_isComponentRunningHours && !_isComponentRevolutions && !_isComponentEvents && !RunningHoursValue.HasValue)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Hours must be filled for the job '{JobName}' as the component does not have Revolutions and Events.");

                    return false;
                }
                else if (!_isComponentRunningHours && _isComponentRevolutions && !_isComponentEvents && !RevolutionValue.HasValue)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Revolutions must be filled for the job '{JobName}' as the component does not have Hours and Events.");

                    return false;
                }
                else if (!_isComponentRunningHours && !_isComponentRevolutions && _isComponentEvents && !EventsValue.HasValue)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Events must be filled for the job '{JobName}' as the component does not have Hours and Revolutions.");

                    return false;
                }
                else if (!_isComponentRunningHours && RunningHoursValue.HasValue)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"{JobName} - Component does not have Running Hours counter.");
                    return false;
                }
                else if (!_isComponentRevolutions && RevolutionValue.HasValue)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"{JobName} - Component does not have Revolution counter.");
                    return false;
                }
                else if (!_isComponentEvents && EventsValue.HasValue)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"{JobName} - Component does not have Events counter.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A single selected counter must be a counter that the component actually records.
        /// </summary>
        private bool ValidateCounters()
        {
            // _selectedCounter is nulled on every interval-type change and is set again only for
            // Counter or CalendarOrSingleCounter jobs, so for other types this check has nothing
            // to compare.
            if (_selectedCounter != null)
            {
                if (_selectedCounter.Identifier == MaintenanceSettings.JobIntervalType.RunningHours.GetKeyValue() && !_isComponentRunningHours)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"'{JobName}' - Hours does not match with counter type of the component.");
                    return false;
                }
                else if (_selectedCounter.Identifier == MaintenanceSettings.JobIntervalType.Events.GetKeyValue() && !_isComponentEvents)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"'{JobName}' - Event does not match with counter type of the component.");
                    return false;
                }
                else if (_selectedCounter.Identifier == MaintenanceSettings.JobIntervalType.Revolutions.GetKeyValue() && !_isComponentRevolutions)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"'{JobName}' - Revolution does not match with counter type of the component.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only pure counter types are meant here. CalendarOrSingleCounter and CalendarOrMultipleCounters also use a calendar, so they
        /// are excluded.
        /// </summary>
        private bool IsOnlyCounterBased()
        {
            return SelectedJobInterval.AttributeId == ScheduleJobIntervalType.Counter.GetKeyValue()
                                        || SelectedJobInterval.AttributeId == ScheduleJobIntervalType.MultipleCounter.GetKeyValue();
        }

        /// <summary>
        /// The count is the number of empty counters. More than one empty counter fails. Example:
        /// only hours filled gives count 2, which is an error; hours and revolutions filled gives
        /// count 1, which is fine.
        /// </summary>
        private bool CheckTwoCountersFilled()
        {
            int count = 0;

            if (!RunningHoursValue.HasValue)
            {
                count += 1;
            }

            if (!RevolutionValue.HasValue)
            {
                count += 1;
            }

            if (!EventsValue.HasValue)
            {
                count += 1;
            }

            if (count > 1)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"At least two counter values should be filled");
                return false;
            }

            return true;
        }

        public async Task GetDropDownValues()
        {
            AddIsBusy();
            // Takes the current token without replacing it, unlike GetApproversList, which
            // releases and recreates the token first.
            CancellationToken cancelToken = GetCurrentCancellationToken();

            try
            {
                // Departments and interval types load in parallel under one shared cancellation
                // token. The busy flag is always released, even on failure.
                await Task.WhenAll(GetResponsibleDepartments(cancelToken), GetIntervalTypes(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public async Task GetDocuments(CancellationToken cancelToken)
        {
            // For vibration jobs the stored component image is fetched first; GetCbmImage itself
            // loads it only once.
            if (CbtId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue())
            {
                await GetCbmImage(cancelToken);
            }

            // The attachment collection is configured and refreshed only once per instance. Later
            // calls only raise ExternalChanges.
            if (!IsItemsAdded)
            {
                if (Attachments == null)
                {
                    Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
                    // This subscription is removed in Cleanup. Without that, the collection would
                    // keep this view model alive.
                    Attachments.OnDocumentCollectionChanged += RaiseExternalChanges;
                }

                // The attachment parameters are set before the first Refresh, so the initial load
                // uses this job's vessel, source id and category.
                if (Attachments != null && Attachments.Parameters != null)
                {
                    Attachments.Parameters.VesselId = VesId;
                    Attachments.Parameters.SourceId = PstId;

                    if (CbtId == ConditionBasedMonitoringParameters.ThermographicAnalysis.GetKeyValue())
                    {
                        // Thermographic jobs accept up to 3 image files (jpg, jpeg, png, gif).
                        // Vibration jobs get no upload slots here, because their image comes from
                        // GetCbmImage.
                        Attachments.Parameters.FileFilter = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png";
                        Attachments.Parameters.MaxUploadFileCount = 3;
                        Attachments.Parameters.DocumentSubModule = SubModule.ComponentScheduleTask;
                        Attachments.Parameters.Category = DocumentCategory.ComponentJobFiles;
                        Attachments.Parameters.EtxId = "GLAS00000085";
                    }
                    else if (CbtId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue())
                    {
                        Attachments.Parameters.FileFilter = null;
                        Attachments.Parameters.MaxUploadFileCount = 0;
                        Attachments.Parameters.DocumentSubModule = SubModule.CBMVRJob;
                        Attachments.Parameters.Category = DocumentCategory.CondistionBasedMonitoring;
                        Attachments.Parameters.EtxId = "GLAS00000093";
                    }
                }

                // Refresh runs once, after the parameters are set; later calls skip this whole
                // block.
                Attachments.Refresh();
                IsItemsAdded = true;
            }

            RaiseExternalChanges();
        }

        private async Task GetCbmImage(CancellationToken cancelToken)
        {
            // The stored component image is loaded only on the first call for a saved job. A new
            // job has no PstId to look up.
            if (!string.IsNullOrWhiteSpace(PstId) && _isInitialLoad)
            {
                AddIsBusy();

                // A cancelled lookup is swallowed and PreviousComponentImage keeps its value; the
                // busy count is released in every case.
                try
                {
                    // Documents are looked up by this job's PstId under the
                    // component-schedule-task sub-module, and only the first result is kept.
                    List<DocumentDetail> documents = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(new DocumentDetailRequest { SourceId = PstId, SsmId = SubModule.ComponentScheduleTask.GetKeyValue() }, cancelToken);

                    if (documents != null && documents.Any())
                    {
                        PreviousComponentImage = documents.FirstOrDefault();
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                ImageSource _componentImageSource = null;

                if (PreviousComponentImage != null)
                {
                    PreviousImageId = PreviousComponentImage.DatId;
                    PreviousImageEttId = PreviousComponentImage.EttId;

                    // The file type is found by comparing the cloud file name's extension, dot
                    // included, with each DocumentFileType key; no match leaves the enum's default
                    // value.
                    var request = new CloudDocumentDownloadRequest
                    {
                        Identifier = PreviousComponentImage.EttId,
                        DocumentCategory = DocumentCategory.ComponentJobFiles,
                        DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => x.GetKeyValue() == Path.GetExtension(PreviousComponentImage.CloudFileName)).FirstOrDefault()
                    };

                    AddIsBusy();

                    try
                    {
                        _componentImageSource = await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                // Assigned even when null, as after a cancelled download or when no document is
                // stored.
                VibrationImage = _componentImageSource;
                // This flag is cleared even when loading failed or was cancelled, so later calls
                // never retry the image load.
                _isInitialLoad = false;
            }
        }

        private async Task GetIntervalTypes(CancellationToken token)
        {
            // Each list starts empty, so a cancelled request publishes empty lookups rather than
            // null.
            List<Lookup> counterBasedList = new List<Lookup>();
            List<Lookup> calenderBasedList = new List<Lookup>();
            List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
            List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>
            {
                JobAttributeEnum.JobCategories
            };

            try
            {
                // The three lookups run one after another. A cancellation keeps whatever was
                // already fetched and leaves the rest empty. Example: if cancelled during the
                // calendar lookup, the counter list is published and the calendar list is empty.
                counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
                calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
                jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
            }
            catch (OperationCanceledException) { }
            _counterBasedList = counterBasedList;
            RaisePropertyChanged(() => CounterBasedList);
            _calendarBasedList = calenderBasedList;
            RaisePropertyChanged(() => CalendarBasedList);
            // The selected interval type is matched against the current list. Interval values are
            // only loaded when the job already has intervals.
            SetJobIntervalType();
            // Runs after both lookups are published, because SetIntervalValues matches the stored
            // units against them.
            if (Entity != null && Entity.TaskIntervalValue != null && Entity.TaskIntervalValue.Any())
            {
                SetIntervalValues();
            }
        }

        public async Task GetApproversList()
        {
            // With no department nothing is requested, and the current list and selection stay as
            // they are.
            if (!string.IsNullOrWhiteSpace(ResponsibleDepartmentId))
            {
                AddIsBusy();
                List<Lookup> approvers = null;
                // Each call cancels the previous approver request. When the department changes
                // quickly, only the last request's result is applied.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                try
                {
                    approvers = await VMService.DataService.VesselServiceCoreAPI.GetCrewRanks(ResponsibleDepartmentId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // The collection is reused and cleared rather than replaced, so existing bindings
                // keep pointing at it. On cancellation it ends up empty.
                if (ApproversList == null)
                {
                    ApproversList = new SpecialisedObservableCollection<Lookup>(NavigationContext);
                }
                else
                {
                    ApproversList.Clear();
                }

                if (approvers != null && approvers.Any())
                {
                    ApproversList.AddRange(approvers);
                }

                // The approver selection is matched again against the new list, and the loaded
                // flag is set even when the request was cancelled and the list is empty.
                SetApprover();
                _isApproversListLoaded = true;
            }
        }

        public async Task SetCBMStandardValues()
        {
            List<CBMTaskCondition> conditionList = null;
            AddIsBusy();

            try
            {
                // Without a CBM type or a selected standard no request is made, conditionList
                // stays null, and the else branch below resets every condition.
                if (!string.IsNullOrWhiteSpace(CbtId) && !string.IsNullOrWhiteSpace(_selectedStandardId))
                {
                    conditionList = await VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditionValues(
                                    new GetCbmTaskConditionValuesRequest { PttId = _selectedStandardId, CbtId = CbtId },
                                    GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (conditionList != null && conditionList.Any())
            {
                foreach (CBMTaskCondition condition in conditionList)
                {
                    // Only conditions already listed for the job's CBM type are updated.
                    // Conditions from the standard that are not in the list are ignored.
                    if (CBMStandardList != null && CBMStandardList.Any())
                    {
                        CBMTaskConditionViewModel cbmTaskCondition = CBMStandardList.Where(x => x.TcmId == condition.TcmId).FirstOrDefault();

                        if (cbmTaskCondition != null)
                        {
                            // SetFromAndToValue gets no TtvId here, while SetConditionValues and
                            // SetEditedStandards pass the stored one.
                            cbmTaskCondition.SetFromAndToValue(condition.FromValue, condition.ToValue);
                            cbmTaskCondition.IsReadOnly = true;
                        }
                    }
                }
            }
            else
            {
                // With no standard values, every condition is reset to 0/0 and opened for editing.
                // This assumes CBMStandardList has already been created.
                CBMStandardList.ToList().ForEach(x =>
                {
                    x.SetFromAndToValue(0, 0);
                    x.IsReadOnly = false;
                });
            }
        }

        public async Task GetSelectedStandardValues(CancellationToken cancelToken)
        {
            // Created on first use, so CanEditCBMStandards, SetCBMStandardValues and
            // SetConditionValues have a collection to work on.
            if (CBMStandardList == null)
            {
                CBMStandardList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext);
            }

            List<CBMTaskCondition> conditionList = null;
            AddIsBusy();

            try
            {
                // Fetches every condition defined for this job's CBM type, independent of any
                // standard.
                conditionList = await VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditions(CbtId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The list is emptied and refilled in place. Saved values for this job are then laid
            // over the fresh conditions and locked as read-only.
            CBMStandardList.Cleanup();

            if (conditionList != null && conditionList.Any())
            {
                CBMStandardList.AddRange(conditionList.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }

            // The saved values are applied after the refill, so a reload always ends with the
            // job's stored values on top.
            SetConditionValues();
        }

        private void SetConditionValues()
        {
            // Only conditions that belong to this job's PstId are applied. On a new job, PstId is
            // null and matches conditions whose PstId is null.
            if (Entity != null && Entity.CBMTaskConditions != null && Entity.CBMTaskConditions.Any(x => x.PstId == PstId))
            {
                // ToList snapshots the matching conditions before the loop updates the view
                // models.
                foreach (CBMTaskCondition condition in Entity.CBMTaskConditions.Where(x => x.PstId == PstId).ToList())
                {
                    if (CBMStandardList != null && CBMStandardList.Any())
                    {
                        CBMTaskConditionViewModel cbmTaskCondition = CBMStandardList.Where(x => x.TcmId == condition.TcmId).FirstOrDefault();

                        if (cbmTaskCondition != null)
                        {
                            cbmTaskCondition.SetFromAndToValue(condition.FromValue, condition.ToValue, condition.TtvId);
                            cbmTaskCondition.IsReadOnly = true;
                        }
                    }
                }
            }
        }

        public async Task GetJobList(CancellationToken cancelToken)
        {
            List<JobsToTrigger> result = null;

            // Created on the first call; later calls reuse the same collection, so bindings keep
            // the same instance.
            if (JobsList == null)
            {
                JobsList = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext);
            }

            // A component id is required. Without one, the list stays empty and no request is
            // made.
            if (!string.IsNullOrWhiteSpace(PtrId))
            {
                AddIsBusy();

                try
                {
                    // For a saved job, the job's own id is passed with the component. A new job
                    // passes null.
                    if (!string.IsNullOrWhiteSpace(PstId))
                    {
                        result = await VMService.DataService.VesselServiceCoreAPI.GetScheduleTaskByComponent(
                                            new GetScheduleTaskByComponentRequest{ ComponentId = PtrId, JobId = PstId }, cancelToken);
                    }
                    else
                    {
                        result = await VMService.DataService.VesselServiceCoreAPI.GetScheduleTaskByComponent(
                                            new GetScheduleTaskByComponentRequest { ComponentId = PtrId, JobId = null }, cancelToken);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Cleared after the request rather than before, so the old items stay visible
                // while loading; a cancelled request then leaves the list empty.
                JobsList.Cleanup();

                if (result != null)
                {
                    JobsList.AddRange(result.Select(x => new JobsToTriggerViewModel(x, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// ExternalChanges tells the owner that something outside the tracked entity properties
        /// changed. It does nothing when no one has subscribed.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Clearing the rank lookup also clears both the rank id and the description.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedRank)
        {
            if (selectedRank != null && selectedRank.Entity != null)
            {
                ResponsibleRankId = selectedRank.Entity.RankId;
                ResponsibleRank = selectedRank.Entity.RankDescription;
            }
            else
            {
                ResponsibleRankId = null;
                ResponsibleRank = null;
            }
        }

        private void OnAnalyseCompanyIdChanged()
        {
            // The entity is marked dirty on every change, then ExtraInfo is updated, and finally
            // the oil and external listeners are notified in that order.
            AddIsDirty();

            if (ExtraInfo != null)
            {
                ExtraInfo.CmpId = _analyseCompanyId;
            }

            RaiseOilExtraInfoChanged();
            RaiseExternalChanges();
        }

        private void OnSelectedOilGradeChanged()
        {
            AddIsDirty();

            // A null grade leaves the stored GrdId and GrdName as they were, but the job is still
            // marked dirty and both listeners are notified.
            if (ExtraInfo != null && _selectedOilGrade != null && _selectedOilGrade.Entity != null)
            {
                ExtraInfo.GrdId = _selectedOilGrade.Entity.Identifier;
                ExtraInfo.GrdName = _selectedOilGrade.Entity.Description;
            }

            RaiseOilExtraInfoChanged();
            RaiseExternalChanges();
        }

        private void OnOilSourceIdChanged()
        {
            AddIsDirty();

            if (ExtraInfo != null)
            {
                // Same dirty, update and notify sequence as the analysis company handler, applied
                // to the oil source.
                ExtraInfo.MlaSourceId = _oilSourceId;
            }

            RaiseOilExtraInfoChanged();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Also raised by OnSelectedTemplateChanged, so listeners hear about template changes
        /// through the same delegate.
        /// </summary>
        private void RaiseOilExtraInfoChanged()
        {
            if (ExtraInfoPropertiesChanged != null)
            {
                ExtraInfoPropertiesChanged();
            }
        }

        /// <summary>
        /// Restores the standard the job was saved with as its selected and previous standard, without
        /// looking up the standard's values (the caller loads them).
        /// </summary>
        public void SetPreviousStandardId(string standardId)
        {
            _previousStandardId = standardId;
            _selectedStandardId = standardId;
            RaisePropertyChanged(() => SelectedStandardId);
        }

        /// <summary>
        /// Gets or sets the vibration measuring points the job's editor keeps for it, so that a rebuilt
        /// editor for the same job finds them again.
        /// </summary>
        public object VibrationList { get; set; }

        /// <summary>
        /// Keeps the standard the job had before a different one is chosen.
        /// </summary>
        private void OnSelectedStandardIdChanging(string value)
        {
            // Picking the same standard again leaves the previous one untouched. Example: going
            // from A to B stores A; choosing B again keeps A.
            if (!Equals(_selectedStandardId, value))
            {
                _previousStandardId = _selectedStandardId;
            }
        }

        private void OnSelectedStandardIdChanged()
        {
            // "User Defined" is a sentinel standard id. It is stored as a null PttId, so a job
            // with custom condition values keeps no standard reference. The constructor and
            // SetEditedStandards map a null PttId on a saved job back to this sentinel.
            PttId = _selectedStandardId == "User Defined" ? null : _selectedStandardId;
            // This call is fire-and-forget, so the standard's condition values arrive after this
            // setter returns. If no values come back, every condition is reset to 0/0 and made
            // editable.
            _ = SetCBMStandardValues();
        }

        private async Task GetResponsibleDepartments(CancellationToken cancelToken)
        {
            List<Lookup> departments = null;
            // Only departments flagged for marine use are requested.
            DepartmentFilter deptFilter = new DepartmentFilter() { IsUsedInMarine = true };

            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException) { }

            // A null result, as after cancellation, keeps the previous list, but the selected
            // department is matched again either way.
            if (departments != null)
            {
                _departmentList = departments;
                RaisePropertyChanged(() => DepartmentList);
            }

            SetResponsibleDepartment();
        }

        public void SetResponsibleDepartment()
        {
            // Before the department list exists, the selection is left untouched.
            if (DepartmentList != null)
            {
                // If the department is not in the list, the selection becomes null and the "cannot
                // be blank" rule fires.
                _selectedResponsibleDepartment = DepartmentList.FirstOrDefault(dept => dept.Identifier == ResponsibleDepartmentId);
                RaisePropertyChanged(() => SelectedResponsibleDepartment);
            }
        }

        public void SetScheduleTaskExtraInfo()
        {
            // Fields are assigned directly, bypassing the property setters and their change
            // handlers, so loading ExtraInfo does not mark the job dirty or notify the oil
            // listeners.
            if (ExtraInfo != null)
            {
                _analyseCompanyId = ExtraInfo.CmpId;
                _oilSourceId = ExtraInfo.MlaSourceId;
                _parameterAnalysisTaskTemplateId = ExtraInfo.TtcId;
                _jobSurveyCode = ExtraInfo.JobSurveyCode;
                // A null contractor flag reads as not required. Both radio-style flags are set so
                // exactly one is true: null or false gives "not required", true gives "required".
                _externalContractorRequired = ExtraInfo.ExternalContractorRequired.HasValue && ExtraInfo.ExternalContractorRequired.Value;
                RaisePropertyChanged(() => AnalyseCompanyId);
                RaisePropertyChanged(() => OilSourceId);
                RaisePropertyChanged(() => ParameterAnalysisTaskTemplateId);
                RaisePropertyChanged(() => JobSurveyCode);
                RaisePropertyChanged(() => ExternalContractorRequired);
            }

            // With no ExtraInfo, only the not-required flag is set, to true, and the required flag
            // keeps whatever value it had.
            _externalContractorNotRequired =
                                ExtraInfo != null && ExtraInfo.ExternalContractorRequired.HasValue ? !ExtraInfo.ExternalContractorRequired.Value : true;
            RaisePropertyChanged(() => ExternalContractorNotRequired);
        }

        public void SetSelectedOilGrade()
        {
            // Builds the selection from the stored id and name instead of searching a loaded list.
            // The field is assigned directly, so OnSelectedOilGradeChanged does not mark the job
            // dirty while loading. With no ExtraInfo the selection is unchanged.
            if (ExtraInfo != null)
            {
                _selectedOilGrade = new BaseScrollItem<Lookup>(new Lookup
                {
                    Identifier = ExtraInfo.GrdId,
                    Description = ExtraInfo.GrdName
                });

                RaisePropertyChanged(() => SelectedOilGrade);
            }
        }

        public void SetScheduleTaskExtraInfoForSave()
        {
            if (Entity.ExtraInfo == null)
            {
                Entity.ExtraInfo = new ScheduleTaskExtraInfo();
            }

            if (SelectedOilGrade != null && SelectedOilGrade.Entity != null)
            {
                // GrdId goes through ExtraInfo and GrdName through Entity.ExtraInfo. This relies
                // on both referring to the same object, which is created just above.
                ExtraInfo.GrdId = SelectedOilGrade.Entity.Identifier;
                Entity.ExtraInfo.GrdName = SelectedOilGrade.Entity.Description;
            }

            // These four values are copied unconditionally, so a cleared view-model value is saved
            // as null over the stored one.
            ExtraInfo.CbtId = CbtId;
            ExtraInfo.MlaSourceId = OilSourceId;
            ExtraInfo.CmpId = AnalyseCompanyId;
            ExtraInfo.TtcId = ParameterAnalysisTaskTemplateId;
        }

        private void SetJobIntervalType()
        {
            // The field is assigned directly so OnSelectedJobIntervalChanged does not run, and
            // loading a saved job keeps its interval rows. An id missing from the list gives a
            // null selection, which also skips the type checks in Validate.
            if (JobIntervalTypeList != null)
            {
                _selectedJobInterval = JobIntervalTypeList.FirstOrDefault(interval => interval.AttributeId == JobIntervalTypeId);
                RaisePropertyChanged(() => SelectedJobInterval);
            }
        }

        public void SetApprover()
        {
            if (ApproversList != null)
            {
                // A rank id that is not in the loaded approvers leaves the approver null.
                _selectedApprover = ApproversList.FirstOrDefault(approver => approver.Identifier == ApproverRankId);
                RaisePropertyChanged(() => SelectedApprover);
            }
        }

        public void UpdateIntervalTypeEnability()
        {
            // Interval details are locked for users without the maintenance permission, in view
            // mode, for round jobs, for external-event jobs, and while a reschedule request is
            // pending, approved, automatic or requested.
            CanEditIntervalDetails = _canEditMaintenanceDetails && !_isInViewMode && !_isRoundJob
                                         && JobIntervalTypeId != ScheduleJobIntervalType.TriggerBased.GetKeyValue() && !_hasRescheduleRequest;
        }

        /// <summary>
        /// Uses its own permission key plus the view mode; unlike interval editing, it ignores
        /// round jobs and reschedule requests.
        /// </summary>
        private void UpdateApplicableForControlOfWorkEnability()
        {
            _canUpdateApplicableForControlOfWork = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D5C85C5B-1327-42E6-9DC6-9EA621233280").Permission && !_isInViewMode;
            RaisePropertyChanged(() => CanUpdateApplicableForControlOfWork);
        }

        private void CreateValidations()
        {
            // Each rule pairs a property with a function that returns an error text, with empty
            // meaning valid. The functions read the current flags each time they run, so they
            // follow interval-type changes without being registered again.
            AddPropertyValidation(() => SelectedResponsibleDepartment, () => SelectedResponsibleDepartment == null
                                        ? "Responsible department cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedResponsibility, () => SelectedResponsibility == null
                                                                ? "Responsiblity cannot be blank." : string.Empty);
            // An approver is only required when HOD approval is on.
            AddPropertyValidation(() => SelectedApprover, () => RequiredHODApproval == true && SelectedApprover == null
                                                                ? "Approver cannot be blank." : string.Empty);
            // This rule always passes. It registers the property with the validation framework
            // without adding a rule.
            AddPropertyValidation(() => LastCompleteDate, () => string.Empty);
            // Calendar and counter values are checked only for the calendar and single-counter
            // types, as the two methods below decide.
            AddPropertyValidation(() => Calendar, () => ValidateCalendar());
            AddPropertyValidation(() => Counter, () => ValidateCounter());
            // The calendar unit is required for Calendar, CalendarOrMultipleCounters (through
            // IsCalendarBased), CalendarOrSingleCounter and CalendarRange.
            AddPropertyValidation(() => SelectedCalendar, () => (IsCalendarBased || IsCalendarVsSingleCounter || IsCalendarRange) &&
                                                                SelectedCalendar == null ? "Calendar type cannot be blank." : string.Empty);
            // The counter unit is required only for Counter and CalendarOrSingleCounter;
            // multiple-counter jobs enter a value per counter instead.
            AddPropertyValidation(() => SelectedCounter, () => (IsCounterBased || IsCalendarVsSingleCounter) &&
                                                                SelectedCounter == null ? "Counter type cannot be blank." : string.Empty);
            // The three per-counter values are range-checked only for multiple-counter types;
            // whether enough of them are filled is decided in Validate.
            AddPropertyValidation(() => RunningHoursValue, () => ValidateRunningHrs());
            AddPropertyValidation(() => RevolutionValue, () => ValidateRevolutions());
            AddPropertyValidation(() => EventsValue, () => ValidateEvents());
            // The range From and To rules return nothing unless the type is RunningHoursRange.
            AddPropertyValidation(() => RunningHoursFromValue, () => ValidateRunningHoursRangeFrom());
            AddPropertyValidation(() => RunningHoursToValue, () => ValidateRunningHoursRangeTo());
            // Last readings are only validated when the matching counter is shown. Zero is allowed
            // but negative values are not.
            AddPropertyValidation(() => LastEvent, () => IsEvents ? ValidateLastEventsReading() : string.Empty);
            AddPropertyValidation(() => LastRevolution, () => IsRevolution ? ValidateLastRevolutionsReading() : string.Empty);
            AddPropertyValidation(() => LastRunningHours, () => IsRunningHours ? ValidateLastRunningHoursReading() : string.Empty);
            // The standard is only mandatory for vibration-analysis jobs.
            AddPropertyValidation(() => SelectedStandardId, () => CbtId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue()
                                                                    && SelectedStandardId == null ? "Standard cannot be blank." : string.Empty);
            // The calendar range rules run only while IsCalendarRange is true, because the two
            // methods do not check the type themselves.
            AddPropertyValidation(() => CalendarFromValue, () => IsCalendarRange ? CalendarFromValidation() : string.Empty);
            AddPropertyValidation(() => CalendarToValue, () => IsCalendarRange ? CalendarToValidaton() : string.Empty);
            AddPropertyValidation(() => ParameterAnalysisTaskTemplateId, () =>
            {
                // A template is only mandatory for parameter-analysis jobs.
                if (CbtId == ConditionBasedMonitoringParameters.ParameterAnalysis.GetKeyValue() && string.IsNullOrWhiteSpace(ParameterAnalysisTaskTemplateId))
                {
                    return "Template cannot be blank.";
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// The checks run in the order blank, positive, order against To, then unit limit, and the
        /// first failure is returned. Example with months: From 12 and To 6 gives the "less than"
        /// message; From 300 and To 360 passes the ordering check but fails the 240 limit.
        /// </summary>
        private string CalendarFromValidation()
        {
            if (!CalendarFromValue.HasValue)
            {
                return "Calendar from cannot be blank.";
            }
            else if (CalendarFromValue <= 0)
            {
                return "Calendar from value should be greater than zero.";
            }
            else if (CalendarToValue.HasValue && CalendarFromValue >= CalendarToValue)
            {
                return "Calendar from value should be less than Calendar to value.";
            }
            else if (SelectedCalendar != null)
            {
                // The upper limits depend on the unit: months 1–240, weeks 1–6. Other calendar
                // units have no upper limit here.
                if (SelectedCalendar.Identifier == MaintenanceSettings.JobIntervalType.Months.GetKeyValue() && CalendarFromValue > 240)
                {
                    return "Months should be between 1 to 240.";
                }
                else if (SelectedCalendar.Identifier == MaintenanceSettings.JobIntervalType.Weeks.GetKeyValue() && CalendarFromValue > 6)
                {
                    return "Weeks should be between 1 to 6.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Mirrors the From rule with its own messages. Example with weeks: From 2 and To 8 passes
        /// ordering and fails the six-week limit; From 5 and To 5 gives the "greater than Calendar
        /// from value" message.
        /// </summary>
        private string CalendarToValidaton()
        {
            if (!CalendarToValue.HasValue)
            {
                return "Calendar to cannot be blank.";
            }
            else if (CalendarToValue <= 0)
            {
                return "Calendar to value should be greater than zero.";
            }
            else if (CalendarFromValue.HasValue && CalendarToValue <= CalendarFromValue)
            {
                return "Calendar to value should be greater than Calendar from value.";
            }
            else if (SelectedCalendar != null)
            {
                if (SelectedCalendar.Identifier == MaintenanceSettings.JobIntervalType.Months.GetKeyValue() && CalendarToValue > 240)
                {
                    return "Months should be between 1 to 240.";
                }
                else if (SelectedCalendar.Identifier == MaintenanceSettings.JobIntervalType.Weeks.GetKeyValue() && CalendarToValue > 6)
                {
                    return "Weeks should be between 1 to 6.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// True for fuel-oil and lube-oil fluid analysis jobs only.
        /// </summary>
        private bool CheckIfAnOilJob()
        {
            return CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil.GetKeyValue()
                    || CbtId == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil.GetKeyValue();
        }
        
        /// <summary>
        /// Applies to Calendar, CalendarOrMultipleCounters (through IsCalendarBased) and
        /// CalendarOrSingleCounter; a calendar range uses the From and To rules instead. Example
        /// with weeks: 7 gives "Weeks cannot be greater than 6.", while 0 gives the
        /// greater-than-zero message before any unit check.
        /// </summary>
        private string ValidateCalendar()
        {
            if (IsCalendarBased || IsCalendarVsSingleCounter)
            {
                if (!Calendar.HasValue)
                {
                    return $"Calendar cannot be blank.";
                }
                else if (Calendar <= 0)
                {
                    return $"Calendar should be greater than zero.";
                }
                else if (SelectedCalendar != null)
                {
                    if (SelectedCalendar.Identifier == MaintenanceSettings.JobIntervalType.Months.GetKeyValue() && Calendar > 240)
                    {
                        return "Months cannot be greater than 240.";
                    }
                    else if (SelectedCalendar.Identifier == MaintenanceSettings.JobIntervalType.Weeks.GetKeyValue() && Calendar > 6)
                    {
                        return "Weeks cannot be greater than 6.";
                    }
                }
            }

            return string.Empty;
        }

        private string ValidateCounter()
        {
            // Applies to Counter and CalendarOrSingleCounter. Example with hours: 100000 gives
            // "Hours cannot be greater than 99,999."; without a selected unit only the blank and
            // positive checks apply.
            if (IsCounterBased || IsCalendarVsSingleCounter)
            {
                if (!Counter.HasValue)
                {
                    return "Counters cannot be blank.";
                }
                else if (Counter <= 0)
                {
                    return "Counter should be greater than zero.";
                }
                else if (SelectedCounter != null)
                {
                    // The upper limits depend on the unit: hours 99,999, revolutions 999,999,999,
                    // events 9,999. ValidateRunningHrs, ValidateRevolutions and ValidateEvents use
                    // the same limits for multiple-counter values.
                    if (SelectedCounter.Identifier == MaintenanceSettings.JobIntervalType.RunningHours.GetKeyValue() && Counter > 99999)
                    {
                        return $"Hours cannot be greater than 99,999.";
                    }
                    else if (SelectedCounter.Identifier == MaintenanceSettings.JobIntervalType.Revolutions.GetKeyValue() && Counter > 999999999)
                    {
                        return $"Revolution cannot be greater than 999,999,999.";
                    }
                    else if (SelectedCounter.Identifier == MaintenanceSettings.JobIntervalType.Events.GetKeyValue() && Counter > 9999)
                    {
                        return $"Events cannot be greater than 9,999.";
                    }
                }
            }

            return string.Empty;
        }

        private string ValidateRunningHrs()
        {
            if (IsMultipleCounter)
            {
                // A null value compares false with <= and >, so an empty multiple-counter value
                // passes here. Whether enough values are filled is checked in Validate.
                if (RunningHoursValue <= 0)
                {
                    return "Hours should be greater than zero.";
                }
                else if (RunningHoursValue > 99999)
                {
                    return "Hours cannot be greater than 99,999.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Multiple-counter revolutions follow the same empty-passes rule as hours. Example: 0
        /// gives the greater-than-zero message and 1,000,000,000 gives the upper-limit message.
        /// </summary>
        private string ValidateRevolutions()
        {
            if (IsMultipleCounter)
            {
                if (RevolutionValue <= 0)
                {
                    return "Revolutions should be greater than zero.";
                }
                else if (RevolutionValue > 999999999)
                {
                    return "Revolution cannot be greater than 999,999,999.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Events follow the same pattern with an upper limit of 9,999: 10000 fails, and an empty
        /// value passes.
        /// </summary>
        private string ValidateEvents()
        {
            if (IsMultipleCounter)
            {
                if (EventsValue <= 0)
                {
                    return "Event should be greater than zero.";
                }
                else if (EventsValue > 9999)
                {
                    return "Events cannot be greater than 9,999.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The From and To comparison applies only when To is positive, so From is checked alone
        /// while To is blank or zero. Example: From 500 and To 400 gives "smaller than to value";
        /// From 500 and To 0 passes here, and the To rule reports the zero.
        /// </summary>
        private string ValidateRunningHoursRangeFrom()
        {
            if (IsRunningHoursRange)
            {
                if (!RunningHoursFromValue.HasValue)
                {
                    return "Running hours from cannot be blank.";
                }
                else if (RunningHoursFromValue <= 0)
                {
                    return "From value should be greater than zero.";
                }
                else if (RunningHoursToValue.HasValue && RunningHoursToValue > 0 && RunningHoursFromValue >= RunningHoursToValue)
                {
                    return "From value should be smaller than to value.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// To must exceed 1 and is capped at 99,999, while From has no upper limit of its own; the
        /// ordering between them is reported only by the From rule. Example: To 1 gives "should be
        /// greater than 1".
        /// </summary>
        private string ValidateRunningHoursRangeTo()
        {
            if (IsRunningHoursRange)
            {
                if (!RunningHoursToValue.HasValue)
                {
                    return "Running hours to cannot be blank.";
                }
                else if (RunningHoursToValue <= 1)
                {
                    return "Running hours to should be greater than 1.";
                }
                else if (RunningHoursToValue > 99999)
                {
                    return "Running hour to cannot be greater than 99,999";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Blank is checked before sign; the revolutions and events readings below use the same
        /// order with their own messages.
        /// </summary>
        private string ValidateLastRunningHoursReading()
        {
            if (!LastRunningHours.HasValue)
            {
                return "Running hours cannot be blank.";
            }
            else if (LastRunningHours < 0)
            {
                return "Running hours cannot be less than zero.";
            }

            return string.Empty;
        }
        
        private string ValidateLastRevolutionsReading()
        {
            if (!LastRevolution.HasValue)
            {
                return "Revolutions cannot be blank.";
            }
            else if (LastRevolution < 0)
            {
                return "Revolutions cannot be less than zero.";
            }

            return string.Empty;
        }
     
        private string ValidateLastEventsReading()
        {
            if (!LastEvent.HasValue)
            {
                return "Events cannot be blank.";
            }
            else if (LastEvent < 0)
            {
                return "Event cannot be less than zero.";
            }

            return string.Empty;
        }
    
        /// <summary>
        /// Fills the bound values from the stored rows by assigning fields directly, so none of the
        /// change handlers run: loading neither marks the job dirty nor adds or removes rows. The
        /// calendar and counter lookups must already be loaded for the unit selections to match,
        /// which is why GetIntervalTypes calls this after publishing them.
        /// </summary>
        public void SetIntervalValues()
        {
            if (Entity != null && Entity.TaskIntervalValue != null)
            {
                if (IsCalendarBased || IsCalendarVsSingleCounter)
                {
                    // The calendar interval is found by its unit (months or weeks), not by
                    // IsCalenderBased. The flag is then set, so later handlers that filter on it
                    // find the row.
                    TaskIntervalValue calendarInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted &&
                                                    (interval.PjiId == MaintenanceSettings.JobIntervalType.Months.GetKeyValue() || interval.PjiId == MaintenanceSettings.JobIntervalType.Weeks.GetKeyValue()));

                    if (calendarInterval != null)
                    {
                        _calendar = calendarInterval.IntervalValue;
                        RaisePropertyChanged(() => Calendar);

                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            _selectedCalendar = CalendarBasedList.FirstOrDefault(x => x.Identifier == calendarInterval.PjiId);
                            RaisePropertyChanged(() => SelectedCalendar);
                        }

                        calendarInterval.IsCalenderBased = true;
                    }
                }

                // The single counter row is the first live row whose PjiId is hours, revolutions
                // or events.
                if (IsCalendarVsSingleCounter || IsCounterBased)
                {
                    TaskIntervalValue counterInterval = Entity.TaskIntervalValue.Where(interval => !interval.IsDeleted && (interval.PjiId == MaintenanceSettings.JobIntervalType.Revolutions.GetKeyValue() ||
                                                   interval.PjiId == MaintenanceSettings.JobIntervalType.RunningHours.GetKeyValue() || interval.PjiId == MaintenanceSettings.JobIntervalType.Events.GetKeyValue())).FirstOrDefault();

                    if (counterInterval != null)
                    {
                        _counter = counterInterval.IntervalValue;
                        RaisePropertyChanged(() => Counter);

                        if (CounterBasedList != null && CounterBasedList.Any())
                        {
                            _selectedCounter = CounterBasedList.FirstOrDefault(x => x.Identifier == counterInterval.PjiId);
                            RaisePropertyChanged(() => SelectedCounter);
                        }

                        if (counterInterval.PjiId == MaintenanceSettings.JobIntervalType.Events.GetKeyValue())
                        {
                            _descriptionOfEvent = counterInterval.EventDescription;
                            RaisePropertyChanged(() => DescriptionOfEvent);
                            _isDecriptionOfEventVisible = true;
                        }
                    }
                }

                // FirstOrDefault on an int? projection returns null when there is no matching row,
                // so a missing counter shows as blank.
                _runningHoursValue = Entity.TaskIntervalValue.Where(interval => !interval.IsDeleted && interval.PjiId == MaintenanceSettings.JobIntervalType.RunningHours.GetKeyValue()).Select(interval =>
                                interval.IntervalValue).FirstOrDefault();
                RaisePropertyChanged(() => RunningHoursValue);

                // The hours and revolutions values are read for every interval type, not only for
                // multiple counters; with no such row each stays null.
                _revolutionValue = Entity.TaskIntervalValue.Where(interval => !interval.IsDeleted && interval.PjiId == MaintenanceSettings.JobIntervalType.Revolutions.GetKeyValue()).Select(interval =>
                                    interval.IntervalValue).FirstOrDefault();
                RaisePropertyChanged(() => RevolutionValue);

                // For a range job this reads the same running-hours row as RunningHoursValue
                // above, so both show its IntervalValue; the To value comes from IntervalToValue.
                if (IsRunningHoursRange)
                {
                    _runningHoursFromValue = Entity.TaskIntervalValue.Where(interval => !interval.IsDeleted && interval.PjiId == MaintenanceSettings.JobIntervalType.RunningHours.GetKeyValue()).Select(interval =>
                                                    interval.IntervalValue).FirstOrDefault();
                    RaisePropertyChanged(() => RunningHoursFromValue);

                    _runningHoursToValue = Entity.TaskIntervalValue.Where(interval => !interval.IsDeleted && interval.PjiId == MaintenanceSettings.JobIntervalType.RunningHours.GetKeyValue()).Select(interval =>
                                                interval.IntervalToValue).FirstOrDefault();
                    RaisePropertyChanged(() => RunningHoursToValue);
                }

                if (IsCalendarRange)
                {
                    TaskIntervalValue intervalValue = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted &&
                                                                (interval.PjiId == MaintenanceSettings.JobIntervalType.Months.GetKeyValue() || interval.PjiId == MaintenanceSettings.JobIntervalType.Weeks.GetKeyValue()));
                    if (intervalValue != null)
                    {
                        _calendarFromValue = intervalValue.IntervalValue;
                        RaisePropertyChanged(() => CalendarFromValue);

                        _calendarToValue = intervalValue.IntervalToValue;
                        RaisePropertyChanged(() => CalendarToValue);

                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            _selectedCalendar = CalendarBasedList.FirstOrDefault(x => x.Identifier == intervalValue.PjiId);
                            RaisePropertyChanged(() => SelectedCalendar);
                        }

                        intervalValue.IsCalenderBased = true;
                    }
                }

                // The events value and description are restored for any type that has a live
                // events row, and the description field is made visible.
                TaskIntervalValue eventInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted &&
                                                                interval.PjiId == MaintenanceSettings.JobIntervalType.Events.GetKeyValue());

                if (eventInterval != null && eventInterval.PjiId == MaintenanceSettings.JobIntervalType.Events.GetKeyValue())
                {
                    _eventsValue = eventInterval.IntervalValue;
                    RaisePropertyChanged(() => EventsValue);

                    _descriptionOfEvent = eventInterval.EventDescription;
                    RaisePropertyChanged(() => DescriptionOfEvent);

                    _isDecriptionOfEventVisible = true;
                    RaisePropertyChanged(() => IsDecriptionOfEventVisible);
                }
            }
        }

        private void AddTaskIntervalToMultipleCounter(JobIntervalType counterType)
        {
            // Rows flagged IsDeleted are ignored here, so only a live row of this counter blocks a
            // new one.
            if (!Entity.TaskIntervalValue.Any(interval => !interval.IsDeleted && interval.PjiId == counterType.GetKeyValue()))
            {
                // New rows carry no PtvId, so RemoveTaskIntervalValue takes them out of the list
                // rather than flagging them.
                Entity.TaskIntervalValue.Add(new TaskIntervalValue
                {
                    IsCalenderBased = false,
                    PstId = PstId,
                    PjiId = counterType.GetKeyValue(),
                    IntervalType = counterType.GetDescription()
                });
            }
        }

        /// <summary>
        /// Load-time counterpart of SetIntervalVisibilities: it only switches on the flags of the
        /// saved type and leaves all others as they are. TriggerBased and unmatched ids set nothing
        /// here; OnInitialised handles TriggerBased separately.
        /// </summary>
        private void SetIntervalTypes()
        {
            if (JobIntervalTypeId == ScheduleJobIntervalType.Calendar.GetKeyValue())
            {
                IsCalendarBased = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.Counter.GetKeyValue())
            {
                IsCounterBased = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.MultipleCounter.GetKeyValue())
            {
                IsMultipleCounter = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.CalendarOrSingleCounter.GetKeyValue())
            {
                IsCalendarVsSingleCounter = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.CalendarOrMultipleCounters.GetKeyValue())
            {
                IsCalendarBased = true;
                IsMultipleCounter = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.RunningHoursRange.GetKeyValue())
            {
                IsRunningHoursRange = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.CalendarRange.GetKeyValue())
            {
                IsCalendarRange = true;
            }
        }

        private void SetEditedStandards(SpecialisedObservableCollection<CBMTaskConditionViewModel> editedStandrds)
        {
            // Any edit made on the standards screen turns the job into a user-defined standard.
            // The field is set directly, so OnSelectedStandardIdChanged does not run and the
            // edited values are not overwritten by a standard lookup.
            _selectedStandardId = "User Defined";
            RaisePropertyChanged(() => SelectedStandardId);

            if (CBMStandardList != null && CBMStandardList.Any())
            {
                if (editedStandrds != null && editedStandrds.Any())
                {
                    foreach (CBMTaskConditionViewModel item in editedStandrds)
                    {
                        CBMTaskConditionViewModel standard = CBMStandardList.FirstOrDefault(x => x.TcmId == item.TcmId);

                        if (standard != null)
                        {
                            standard.SetFromAndToValue(item.FromValue, item.ToValue, item.TtvId);
                        }
                    }
                }
            }

            RaiseExternalChanges();
        }

        /// <summary>
        /// Hands the current condition list and PjbId to the edit screen. The edited values come
        /// back later as a message to SetEditedStandards, not as a return value.
        /// </summary>
        private void EditCBMStandards()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateEditCBMStandards(NavigationContext, PjbId, CBMStandardList);
        }

        private void RemoveTaskIntervalValue(JobIntervalType counterType)
        {
            // Unsaved rows are removed from the list. Saved rows are kept and flagged IsDeleted,
            // so the server can delete them.
            TaskIntervalValue oldItem = Entity.TaskIntervalValue.Where(x => x.PjiId == counterType.GetKeyValue() && !x.IsDeleted && x.PtvId == null).FirstOrDefault();

            if (oldItem != null)
            {
                Entity.TaskIntervalValue.Remove(oldItem);
            }

            // The unsaved step runs first, then a saved row of the same counter, if any, is
            // flagged; each step touches at most one row.
            TaskIntervalValue deletedItem = Entity.TaskIntervalValue.Where(x => x.PjiId == counterType.GetKeyValue() && !x.IsDeleted && x.PtvId != null).FirstOrDefault();

            if (deletedItem != null)
            {
                deletedItem.IsDeleted = true;
            }
        }

        private void OnEventsValueChanged()
        {
            AddIsDirty();
            // The interval is added before the null check, so an emptied value adds a row and
            // RemoveTaskIntervalValue then discards it again.
            AddTaskIntervalToMultipleCounter(MaintenanceSettings.JobIntervalType.Events);
            // The description field shows only for a positive value; 0 or empty hides it.
            IsDecriptionOfEventVisible = EventsValue.HasValue && EventsValue.Value > 0;
            // The completion reading field follows whether an events value has been entered.
            UpdateCompletionCountersVisibility(MaintenanceSettings.JobIntervalType.Events);

            // An emptied events value removes its interval. It is removed outright if unsaved, or
            // flagged IsDeleted if it was already saved.
            if (!EventsValue.HasValue)
            {
                RemoveTaskIntervalValue(MaintenanceSettings.JobIntervalType.Events);
            }

            // The lookup skips deleted rows, so a value is never written into an interval that was
            // just flagged IsDeleted.
            TaskIntervalValue taskInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.PjiId == MaintenanceSettings.JobIntervalType.Events.GetKeyValue() && !interval.IsDeleted);

            if (taskInterval != null)
            {
                taskInterval.IntervalValue = EventsValue;
            }
        }

        /// <summary>
        /// Writes into the first live months or weeks row. A newly created calendar row has no
        /// PjiId until a unit is selected, so a value typed before that is not stored on any row.
        /// </summary>
        private void OnCalendarChanged()
        {
            AddIsDirty();
            TaskIntervalValue taskInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted && (interval.PjiId == MaintenanceSettings.JobIntervalType.Months.GetKeyValue()
                                    || interval.PjiId == MaintenanceSettings.JobIntervalType.Weeks.GetKeyValue()));
            if (taskInterval != null)
            {
                taskInterval.IntervalValue = Calendar;
            }
        }

        /// <summary>
        /// Writes into the first live hours, revolutions or events row. As with the calendar, a new
        /// counter row has no PjiId until a counter unit is chosen.
        /// </summary>
        private void OnCounterChanged()
        {
            AddIsDirty();
            TaskIntervalValue taskInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted && (interval.PjiId == MaintenanceSettings.JobIntervalType.Revolutions.GetKeyValue()
                                   || interval.PjiId == MaintenanceSettings.JobIntervalType.RunningHours.GetKeyValue() || interval.PjiId == MaintenanceSettings.JobIntervalType.Events.GetKeyValue()));
            if (taskInterval != null)
            {
                taskInterval.IntervalValue = Counter;
            }
        }

        private void OnRunningHoursFromValueChanged()
        {
            // The running-hours range From and To share one row. From writes IntervalValue and To
            // writes IntervalToValue.
            AddIsDirty();
            TaskIntervalValue taskInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.PjiId == MaintenanceSettings.JobIntervalType.RunningHours.GetKeyValue() && !interval.IsDeleted);

            if (taskInterval != null)
            {
                taskInterval.IntervalValue = RunningHoursFromValue;
            }
        }

        private void OnRunningHoursToValueChanged()
        {
            AddIsDirty();
            TaskIntervalValue taskInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.PjiId == MaintenanceSettings.JobIntervalType.RunningHours.GetKeyValue() && !interval.IsDeleted);

            if (taskInterval != null)
            {
                taskInterval.IntervalToValue = RunningHoursToValue;
            }
        }

        private void OnCalendarFromValueChanged()
        {
            // The calendar range row is found by unit and by the calendar flag. Changes before a
            // unit is chosen are not stored.
            TaskIntervalValue taskInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.IsCalenderBased && !interval.IsDeleted &&
                                            (interval.PjiId == MaintenanceSettings.JobIntervalType.Months.GetKeyValue()|| interval.PjiId == MaintenanceSettings.JobIntervalType.Weeks.GetKeyValue()));

            if (taskInterval != null)
            {
                taskInterval.IntervalValue = CalendarFromValue;
            }
        }

        private void OnCalendarToValueChanged()
        {
            TaskIntervalValue taskInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.IsCalenderBased && !interval.IsDeleted &&
                                            (interval.PjiId == MaintenanceSettings.JobIntervalType.Months.GetKeyValue() || interval.PjiId == MaintenanceSettings.JobIntervalType.Weeks.GetKeyValue()));

            if (taskInterval != null)
            {
                taskInterval.IntervalToValue = CalendarToValue;
            }
        }

        /// <summary>
        /// The hours version of the events handler: the row is added if missing, the hours reading
        /// visibility is refreshed, an empty value removes or flags the row, and any remaining live
        /// row receives the value. Example: changing 500 to empty on a saved row flags it IsDeleted
        /// and writes nothing.
        /// </summary>
        private void OnRunningHoursValueChanged()
        {
            AddIsDirty();
            AddTaskIntervalToMultipleCounter(MaintenanceSettings.JobIntervalType.RunningHours);
            UpdateCompletionCountersVisibility(MaintenanceSettings.JobIntervalType.RunningHours);

            if (!RunningHoursValue.HasValue)
            {
                RemoveTaskIntervalValue(MaintenanceSettings.JobIntervalType.RunningHours);
            }

            TaskIntervalValue taskInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.PjiId == MaintenanceSettings.JobIntervalType.RunningHours.GetKeyValue()
                                        && !interval.IsDeleted);

            if (taskInterval != null)
            {
                taskInterval.IntervalValue = RunningHoursValue;
            }
        }

        /// <summary>
        /// Same sequence for revolutions. Example: entering 2000 on a job with no revolutions row
        /// adds one, shows the revolutions reading if the component has that counter, and writes
        /// 2000 into the new row.
        /// </summary>
        private void OnRevolutionValueChanged()
        {
            AddIsDirty();
            AddTaskIntervalToMultipleCounter(MaintenanceSettings.JobIntervalType.Revolutions);
            UpdateCompletionCountersVisibility(MaintenanceSettings.JobIntervalType.Revolutions);

            if (!RevolutionValue.HasValue)
            {
                RemoveTaskIntervalValue(MaintenanceSettings.JobIntervalType.Revolutions);
            }

            TaskIntervalValue taskInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.PjiId == MaintenanceSettings.JobIntervalType.Revolutions.GetKeyValue() && !interval.IsDeleted);

            if (taskInterval != null)
            {
                taskInterval.IntervalValue = RevolutionValue;
            }
        }

        /// <summary>
        /// Writes into the first live events row; with no events row, the text stays only in the
        /// view model.
        /// </summary>
        private void OnEventDescriptionChanged()
        {
            AddIsDirty();
            TaskIntervalValue taskInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.PjiId == MaintenanceSettings.JobIntervalType.Events.GetKeyValue() && !interval.IsDeleted);

            if (taskInterval != null)
            {
                taskInterval.EventDescription = DescriptionOfEvent;
            }
        }

        /// <summary>
        /// This is the single-counter update used while a multiple-counter value is typed. The flag
        /// follows whether the value is filled, not whether an interval row exists.
        /// </summary>
        private void UpdateCompletionCountersVisibility(JobIntervalType counterType)
        {
            // Example: a component with revolutions and a RevolutionValue of 5000 gives
            // IsRevolution true, and clearing the value gives false. Only the flag of the given
            // counter type is touched.
            if (DoesIntervalTypeHasCounters() || JobIntervalTypeId == MaintenanceSettings.ScheduleJobIntervalType.RunningHoursRange.GetKeyValue())
            {
                if (counterType == MaintenanceSettings.JobIntervalType.Revolutions)
                {
                    IsRevolution = _isComponentRevolutions && RevolutionValue.HasValue;
                }
                else if (counterType == MaintenanceSettings.JobIntervalType.Events)
                {
                    IsEvents = _isComponentEvents && EventsValue.HasValue;
                }
                else if (counterType == MaintenanceSettings.JobIntervalType.RunningHours)
                {
                    IsRunningHours = _isComponentRunningHours && RunningHoursValue.HasValue;
                }
            }
        }

        /// <summary>
        /// These types use the per-counter flags. RunningHoursRange is handled separately.
        /// </summary>
        private bool DoesIntervalTypeHasCounters()
        {
            return JobIntervalTypeId == ScheduleJobIntervalType.Counter.GetKeyValue()
                                                || JobIntervalTypeId == ScheduleJobIntervalType.CalendarOrSingleCounter.GetKeyValue()
                                                || JobIntervalTypeId == ScheduleJobIntervalType.CalendarOrMultipleCounters.GetKeyValue()
                                                || JobIntervalTypeId == ScheduleJobIntervalType.MultipleCounter.GetKeyValue();
        }
      
        public void SetEditMaintenanceDetails()
        {
            // All these flags are stored rather than computed on read, so this must run again
            // after the view mode or completion state changes for them to follow.
            CanEditStaffRequired = _canEditMaintenanceDetails && !IsInViewMode;
            CanEditCompletionDetails = _canEditMaintenanceDetails && !IsInViewMode;
            // The last completed date can only be edited before the first completion.
            CanEditLastCompletedDate = _canEditMaintenanceDetails && !IsInViewMode && !IsCompletedOnce;
            CanMapSpares = _canEditMaintenanceDetails && !IsInViewMode;
            CanAddStaff = _canEditMaintenanceDetails && !IsInViewMode;
            CanEditRoundJobParameters = _canEditMaintenanceDetails && !IsInViewMode;
            CanEditThermographicJobDetails = _canEditMaintenanceDetails && !IsInViewMode;
            CanEditVibrationJobDetails = _canEditMaintenanceDetails && !IsInViewMode;
            CanEditFuelOilJobDetails = _canEditMaintenanceDetails && !IsInViewMode;
            CanEditLubeOilJobDetails = _canEditMaintenanceDetails && !IsInViewMode;
            CanMapCertificate = _canEditMaintenanceDetails && !IsInViewMode;
            UpdateIntervalTypeEnability();
            UpdateApplicableForControlOfWorkEnability();

            // The critical flag uses its own permission key and does not depend on the maintenance
            // permission.
            _canUpdateCriticalFlag = !IsInViewMode && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "15898BDF-FDA7-4FA6-9D4D-A53779489F77").Permission;
            RaisePropertyChanged(() => CanUpdateCriticalFlag);

            // Last counter readings are freely editable until the job has been completed once.
            // After that they need the extra permission.
            if (string.IsNullOrWhiteSpace(PstId) || !IsCompletedOnce)
            {
                _canUpdateLastScheduleTaskCounterReading = !IsInViewMode;
            }
            else
            {
                _canUpdateLastScheduleTaskCounterReading = !IsInViewMode &&
                            VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "C2933234-7D57-49A7-A90C-4351DDD6A8F2").Permission;
            }

            RaisePropertyChanged(() => CanUpdateLastScheduleTaskCounterReading);
        }

        public void SetJobIntervalTypeList(List<MaintenanceAttributeLookup> jobIntervalTypeList)
        {
            // Certificate jobs may only use Calendar or CalendarRange intervals. Fuel and lube
            // oil jobs may only use Counter and then Calendar, in that order.
            if (_isCertificateJob)
            {
                // Each branch replaces JobIntervalTypeList with a new collection. Example: an oil
                // job offered Calendar, Counter and MultipleCounter ends up with Counter then
                // Calendar.
                IEnumerable<MaintenanceAttributeLookup> certificateExpiryList = jobIntervalTypeList.Where(x => x.AttributeId == MaintenanceSettings.ScheduleJobIntervalType.Calendar.GetKeyValue() || x.AttributeId == MaintenanceSettings.ScheduleJobIntervalType.CalendarRange.GetKeyValue()).ToList();
                JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
                JobIntervalTypeList.AddRange(certificateExpiryList);
            }
            else if (CbtId == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil.GetKeyValue() || CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil.GetKeyValue())
            {
                IEnumerable<MaintenanceAttributeLookup> calendarList = jobIntervalTypeList.Where(x => x.AttributeId == MaintenanceSettings.ScheduleJobIntervalType.Calendar.GetKeyValue()).ToList();
                IEnumerable<MaintenanceAttributeLookup> counterList = jobIntervalTypeList.Where(x => x.AttributeId == MaintenanceSettings.ScheduleJobIntervalType.Counter.GetKeyValue()).ToList();
                JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
                JobIntervalTypeList.AddRange(counterList);
                JobIntervalTypeList.AddRange(calendarList);

            }
            else
            {
                JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobIntervalTypeList);
            }
        }

        /// <summary>
        /// Template counterpart of the oil handlers: it marks the job dirty, copies the id into
        /// ExtraInfo.TtcId, then notifies both listeners.
        /// </summary>
        private void OnSelectedTemplateChanged()
        {
            AddIsDirty();

            if (ExtraInfo != null)
            {
                ExtraInfo.TtcId = _parameterAnalysisTaskTemplateId;
            }

            RaiseOilExtraInfoChanged();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Enabled once conditions exist; RaiseCommandChanges asks the command to query this again.
        /// </summary>
        private bool CanEditCBMStandards()
        {
            return CBMStandardList != null && CBMStandardList.Any();
        }

        /// <summary>
        /// Follows the flag computed from the reschedule status in OnInitialised.
        /// </summary>
        private bool CanNavigateRescheduleHistory()
        {
            return _isViewRescheduleHistoryVisible;
        }

        /// <summary>
        /// The two lists are mutually exclusive: each command shows one and hides the other.
        /// </summary>
        private void ShowThirdPartyList()
        {
            IsStaffListVisible = false;
            IsThirdPartyListVisible = true;
        }

        private void ShowStaffList()
        {
            IsStaffListVisible = true;
            IsThirdPartyListVisible = false;
        }

        private void NavigateRescheduleHistory()
        {
            // Only Calendar and CalendarRange jobs count as not time-based for the reschedule
            // detail. Every other interval type, including counters, passes true.
            bool isTimeBased = !(JobIntervalTypeId == ScheduleJobIntervalType.Calendar.GetKeyValue() || JobIntervalTypeId == ScheduleJobIntervalType.CalendarRange.GetKeyValue());
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, PwoId, null, false, isTimeBased);
        }

        public override void Cleanup()
        {
            // Handlers are unregistered with the same tokens used in OnInitialised, so this
            // instance stops receiving messages after cleanup.
            Messenger.Default.Unregister<SpecialisedObservableCollection<CBMTaskConditionViewModel>>(this, PjbId, SetEditedStandards);
            Messenger.Default.Unregister<bool?>(this, "IsRunningHoursChangedToken", OnIsRunningHoursChanged);
            Messenger.Default.Unregister<bool?>(this, "IsRevolutionsChangedToken", OnIsRevolutionsChanged);
            Messenger.Default.Unregister<bool?>(this, "IsEventsChangedToken", OnIsEventsChanged);

            // Owned collections and child view models are cleaned and then nulled; plain lists and
            // references further down are only nulled.
            if (_approversList != null)
            {
                _approversList.Cleanup();
                _approversList = null;
            }

            // The responsibility item is cleaned, but the property keeps its reference.
            if (SelectedResponsibility != null)
            {
                SelectedResponsibility.Cleanup();
            }

            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }

            if (ExtraInfoPropertiesChanged != null)
            {
                ExtraInfoPropertiesChanged = null;
            }

            if (_cBMStandardList != null)
            {
                _cBMStandardList.Cleanup();
                _cBMStandardList = null;
            }

            if (_jobsList != null)
            {
                _jobsList.Cleanup();
                _jobsList = null;
            }

            if (SelectedJobType != null)
            {
                SelectedJobType = null;
            }

            if (_departmentList != null)
            {
                _departmentList = null;
            }

            if (_jobIntervalTypeList != null)
            {
                _jobIntervalTypeList.Cleanup();
                _jobIntervalTypeList = null;
            }

            if (_counterBasedList != null)
            {
                _counterBasedList = null;
            }

            if (_calendarBasedList != null)
            {
                _calendarBasedList = null;
            }

            if (_rankLookup != null)
            {
                _rankLookup.Cleanup();
                _rankLookup = null;
            }

            if (_items != null)
            {
                _items = null;
            }

            if (_vibrationImage != null)
            {
                _vibrationImage = null;
            }

            if (_thermographicImages != null)
            {
                _thermographicImages = null;
            }

            if (_selectedCalendar != null)
            {
                _selectedCalendar = null;
            }

            if (_selectedCounter != null)
            {
                _selectedCounter = null;
            }

            if (_staffList != null)
            {
                _staffList.Cleanup();
                _staffList = null;
            }

            if (_thirdPartyList != null)
            {
                _thirdPartyList.Cleanup();
                _thirdPartyList = null;
            }

            if (_attachments != null)
            {
                // The handler is detached before cleanup, so late collection changes do not call
                // into a disposed instance.
                _attachments.OnDocumentCollectionChanged -= RaiseExternalChanges;
                _attachments.Cleanup();
                _attachments = null;
            }

            // Commands are dropped so the next access after cleanup would create fresh instances.
            _editCBMStandardsCommand = null;
            _navigateRescheduleHistoryCommand = null;
            _showStaffListCommand = null;
            _showThirdPartyListCommand = null;

            // The base cleanup runs last, after this class has released its handlers and children.
            base.Cleanup();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Created on first access; CanExecute is true only while CBMStandardList has items.
        /// </summary>
        public RelayCommand EditCBMStandardsCommand
        {
            get
            {
                return _editCBMStandardsCommand ?? (_editCBMStandardsCommand = new RelayCommand(EditCBMStandards, () => CanEditCBMStandards()));
            }
        }

        /// <summary>
        /// Created on first access; CanExecute follows the reschedule-history flag.
        /// </summary>
        public RelayCommand NavigateRescheduleHistoryCommand
        {
            get
            {
                return _navigateRescheduleHistoryCommand ?? (_navigateRescheduleHistoryCommand = new RelayCommand(NavigateRescheduleHistory, () => CanNavigateRescheduleHistory()));
            }
        }

        public RelayCommand ShowThirdPartyListCommand
        {
            get
            {
                return _showThirdPartyListCommand ?? (_showThirdPartyListCommand = new RelayCommand(ShowThirdPartyList));
            }
        }

        public RelayCommand ShowStaffListCommand
        {
            get
            {
                return _showStaffListCommand ?? (_showStaffListCommand = new RelayCommand(ShowStaffList));
            }
        }
        #endregion
        /// <summary>
        /// These partial hooks return void. The first three run from the IsCritical, ToleranceValue
        /// and ToleranceToValue setters above, and only on a real change; a partial method without
        /// a body makes its call do nothing.
        /// </summary>
        partial void OnIsCriticalChanged();
        partial void OnToleranceValueChanged();
        partial void OnToleranceToValueChanged();
        partial void OnIsInViewModeChanged();
        partial void OnResponsibleRankIdChanged();
        partial void OnResponsibleRankChanged();
        partial void OnApproverRankIdChanged();

        /// <summary>
        /// Set together with IsNextIntervalTypeVisible in OnInitialised and
        /// SetCompletionDetailsValuesToNull; the setter raises PropertyChanged even when the value
        /// is unchanged.
        /// </summary>
        public bool IsNextDueDateVisible
        {
            get { return _isNextDueDateVisible; }
            set
            {
                _isNextDueDateVisible = value;
                RaisePropertyChanged(() => IsNextDueDateVisible);
            }
        }

        public bool IsRoundJob
        {
            get { return _isRoundJob; }
            set
            {
                _isRoundJob = value;
                RaisePropertyChanged(() => IsRoundJob);
            }
        }

        public bool HasRescheduleRequest
        {
            get { return _hasRescheduleRequest; }
            set
            {
                _hasRescheduleRequest = value;
                RaisePropertyChanged(() => HasRescheduleRequest);
            }
        }

        public string RescheduleImportantNote
        {
            get { return _rescheduleImportantNote; }
            set
            {
                _rescheduleImportantNote = value;
                RaisePropertyChanged(() => RescheduleImportantNote);
            }
        }

        public bool IsInRangeWorkOrder
        {
            get { return _isInRangeWorkOrder; }
            set
            {
                _isInRangeWorkOrder = value;
                RaisePropertyChanged(() => IsInRangeWorkOrder);
            }
        }

        /// <summary>
        /// Assigned by SetIntervalTypes and SetIntervalVisibilities, and through its field in
        /// OnInitialised; read by the calendar range rules and by SetIntervalValues.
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
        /// Set returns true only when the stored value actually changed, so the calendar range row
        /// is written only on a real change.
        /// </summary>
        public int? CalendarFromValue
        {
            get { return _calendarFromValue; }
            set
            {
                if (Set(() => CalendarFromValue, ref _calendarFromValue, value) == true)
                {
                    OnCalendarFromValueChanged();
                }
            }
        }

        public int? CalendarToValue
        {
            get { return _calendarToValue; }
            set
            {
                if (Set(() => CalendarToValue, ref _calendarToValue, value) == true)
                {
                    OnCalendarToValueChanged();
                }
            }
        }

        public bool CanEditStaffRequired
        {
            get { return _canEditStaffRequired; }
            set
            {
                _canEditStaffRequired = value;
                RaisePropertyChanged(() => CanEditStaffRequired);
            }
        }

        public bool CanEditCompletionDetails
        {
            get { return _canEditCompletionDetails; }
            set
            {
                _canEditCompletionDetails = value;
                RaisePropertyChanged(() => CanEditCompletionDetails);
            }
        }

        /// <summary>
        /// Holds the result of UpdateIntervalTypeEnability; a value set directly is overwritten the
        /// next time that method runs.
        /// </summary>
        public bool CanEditIntervalDetails
        {
            get { return _canEditIntervalDetails; }
            set
            {
                _canEditIntervalDetails = value;
                RaisePropertyChanged(() => CanEditIntervalDetails);
            }
        }

        public bool CanEditLastCompletedDate
        {
            get { return _canEditLastCompletedDate; }
            set
            {
                _canEditLastCompletedDate = value;
                RaisePropertyChanged(() => CanEditLastCompletedDate);
            }
        }

        public bool CanMapSpares
        {
            get { return _canMapSpares; }
            set
            {
                _canMapSpares = value;
                RaisePropertyChanged(() => CanMapSpares);
            }
        }

        public bool CanMapCertificate
        {
            get { return _canMapCertificate; }
            set
            {
                _canMapCertificate = value;
                RaisePropertyChanged(() => CanMapCertificate);
            }
        }

        public bool CanAddStaff
        {
            get { return _canAddStaff; }
            set
            {
                _canAddStaff = value;
                RaisePropertyChanged(() => CanAddStaff);
            }
        }

        public bool CanEditRoundJobParameters
        {
            get { return _canEditRoundJobParameters; }
            set
            {
                _canEditRoundJobParameters = value;
                RaisePropertyChanged(() => CanEditRoundJobParameters);
            }
        }

        public bool CanEditThermographicJobDetails
        {
            get { return _canEditThermographicJobDetails; }
            set
            {
                _canEditThermographicJobDetails = value;
                RaisePropertyChanged(() => CanEditThermographicJobDetails);
            }
        }

        public bool CanEditVibrationJobDetails
        {
            get { return _canEditVibrationJobDetails; }
            set
            {
                _canEditVibrationJobDetails = value;
                RaisePropertyChanged(() => CanEditVibrationJobDetails);
            }
        }

        public bool CanEditFuelOilJobDetails
        {
            get { return _canEditFuelOilJobDetails; }
            set
            {
                _canEditFuelOilJobDetails = value;
                RaisePropertyChanged(() => CanEditFuelOilJobDetails);
            }
        }

        public bool CanEditLubeOilJobDetails
        {
            get { return _canEditLubeOilJobDetails; }
            set
            {
                _canEditLubeOilJobDetails = value;
                RaisePropertyChanged(() => CanEditLubeOilJobDetails);
            }
        }

        /// <summary>
        /// Read by the template validation rule and copied into ExtraInfo.TtcId by
        /// SetScheduleTaskExtraInfoForSave.
        /// </summary>
        public string ParameterAnalysisTaskTemplateId
        {
            get { return _parameterAnalysisTaskTemplateId; }
            set
            {
                _parameterAnalysisTaskTemplateId = value;
                RaisePropertyChanged(() => ParameterAnalysisTaskTemplateId);
            }
        }

        public bool IsViewRescheduleHistoryVisible
        {
            get { return _isViewRescheduleHistoryVisible; }
            set
            {
                _isViewRescheduleHistoryVisible = value;
                RaisePropertyChanged(() => IsViewRescheduleHistoryVisible);
            }
        }

        public bool CanLinkCertificates
        {
            get { return _canLinkCertificates; }
            set
            {
                _canLinkCertificates = value;
                RaisePropertyChanged(() => CanLinkCertificates);
            }
        }

        /// <summary>
        /// Seeded from GoThroughControlOfWork in OnInitialised; this setter only stores the flag
        /// and raises PropertyChanged.
        /// </summary>
        public bool ApplicableForControlOfWork
        {
            get { return _applicableForControlOfWork; }
            set
            {
                _applicableForControlOfWork = value;
                RaisePropertyChanged(() => ApplicableForControlOfWork);
            }
        }

        public bool CanUpdateApplicableForControlOfWork
        {
            get { return _canUpdateApplicableForControlOfWork; }
            set
            {
                _canUpdateApplicableForControlOfWork = value;
                RaisePropertyChanged(() => CanUpdateApplicableForControlOfWork);
            }
        }

        public bool CanUpdateCriticalFlag
        {
            get { return _canUpdateCriticalFlag; }
            set
            {
                _canUpdateCriticalFlag = value;
                RaisePropertyChanged(() => CanUpdateCriticalFlag);
            }
        }

        public bool CanUpdateLastScheduleTaskCounterReading
        {
            get { return _canUpdateLastScheduleTaskCounterReading; }
            set
            {
                _canUpdateLastScheduleTaskCounterReading = value;
                RaisePropertyChanged(() => CanUpdateLastScheduleTaskCounterReading);
            }
        }

        public DocumentDetail PreviousComponentImage
        {
            get { return _previousComponentImage; }
            set
            {
                _previousComponentImage = value;
                RaisePropertyChanged(() => PreviousComponentImage);
            }
        }

        /// <summary>
        /// Display name of the selected interval type, copied from the lookup by
        /// OnSelectedJobIntervalChanged together with JobIntervalTypeId.
        /// </summary>
        public string JobIntervalType
        {
            get { return Entity != null ? Entity.JobIntervalType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobIntervalType, value))
                    {
                        Entity.JobIntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobIntervalType);
                }
            }
        }

        /// <summary>
        /// Used as the messenger token when registering in OnInitialised and when unregistering in
        /// Cleanup, so it must hold the same value at both times for the handler to be removed.
        /// </summary>
        public string PjbId
        {
            get { return Entity != null ? Entity.PjbId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PjbId);
                }
            }
        }

        /// <summary>
        /// Read by SetResponsibleDepartment, GetApproversList and the rank lookup's department
        /// filter; this setter refreshes none of them.
        /// </summary>
        public string ResponsibleDepartmentId
        {
            get { return Entity != null ? Entity.ResponsibleDepartmentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibleDepartmentId, value))
                    {
                        Entity.ResponsibleDepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ResponsibleDepartmentId);
                }
            }
        }

        /// <summary>
        /// Empty for an unsaved job. That drives the new-job defaults, the two-pass interval
        /// deletion, which document and job lookups run, and the editing rules for the last counter
        /// readings.
        /// </summary>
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

        private bool _isNewJobValue;

        /// <summary>
        /// Uses Set, which raises PropertyChanged only when the value changes; it does not touch
        /// the entity.
        /// </summary>
        public bool IsNewJob
        {
            get { return _isNewJobValue; }
            set { Set(() => IsNewJob, ref _isNewJobValue, value); }
        }

        public string JobTypeId
        {
            get { return Entity != null ? Entity.JobTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobTypeId);
                }
            }
        }

        public string JobTypeShortCode
        {
            get { return Entity != null ? Entity.JobTypeShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobTypeShortCode);
                }
            }
        }

        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PgrId);
                }
            }
        }

        /// <summary>
        /// StaffList and ThirdPartyList are cleaned and nulled in Cleanup.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModelBase.Vessel.StaffCollectionViewModel StaffList
        {
            get { return _staffList; }
            set { Set(() => StaffList, ref _staffList, value); }
        }

        public EvraTo.Framework.Common.Module.ViewModelBase.Vessel.ThirdPartyCollectionViewModel ThirdPartyList
        {
            get { return _thirdPartyList; }
            set { Set(() => ThirdPartyList, ref _thirdPartyList, value); }
        }
    }
}
