/*
 * Wraps a planned-maintenance job entity for editing, exposing its nullable fields as bindable
 * properties that write through to the entity, mark it dirty on real changes and notify the view.
 * Separate plain bool "Yes" mirrors are filled from the nullable flags by OnInitialised, and
 * several setters chain into handlers that keep derived state consistent: CbtId, JobIntervalTypeId
 * and IsRoundsJob each recompute IndicationtypeId, while PJBEFomRequired and EtpId keep the eform
 * selection in step. Switching rounds mode asks the component view, through messenger tokens,
 * whether mapped components fit, and may ask the user to confirm before the change is announced.
 * SetCopyDetails strips record keys before a copied job is saved, ExecuteSave stores the new job
 * id after the first save, and Cleanup releases the parameter list and most subscriber delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MaintenanceJobViewModel : BaseEntityWrapper<MaintenanceJob>
    {
        /// <summary>
        /// View-only flag with no entity column behind it; every assignment, even of an equal
        /// value, runs OnPJBEFomRequiredChanged.
        /// </summary>
        private bool _pjbeFomRequired;
        /// <summary>
        /// Held only on the view model, not the entity; its validation rule applies only while
        /// IsRoundsJob is true.
        /// </summary>
        private string _roundJobComponentTitle;
        #region Events

        /// <summary>
        /// Plain delegate fields rather than events, so subscribers assign them directly; Cleanup
        /// nulls most of them to drop subscriber references.
        /// </summary>
        public Action ApproverRequiredChanged;
        /// <summary>
        /// Invoked by RaiseIsRoundsJobChanged, either straight away when rounds mode flips or later
        /// from the confirmation dialog when the user accepts clearing mapped components.
        /// </summary>
        public Action IsRoundsJobChanged;
        /// <summary>
        /// Invoked by OnIsJsaRequiredChanged after the permit toggle has already been forced off,
        /// so subscribers see the final state.
        /// </summary>
        public Action IsJsaRequiredChanged;
        public Action IsPermitRequiredChanged;
        /// <summary>
        /// Receives the current value of the IsCertificationRequiredYes mirror rather than the
        /// nullable entity flag.
        /// </summary>
        public Action<bool> OnCertificationRequiredChanged;
        public Action OnApplicableForControlOfWork;
        /// <summary>
        /// Invoked after OnPJBEFomRequiredChanged has cleared EtpId if needed, so subscribers see
        /// the selection already dropped.
        /// </summary>
        public Action OnReportEformRequiredChanged;

        #endregion

        #region Properties

        private string _saveMessage = "Job saved successfully.";
        /// <summary>
        /// Filled by whichever component view answers the calendar-status token;
        /// OnIsRoundsJobChanged reads it right after sending that token.
        /// </summary>
        private bool _isAllComponentsCalendarBased;
        /// <summary>
        /// Set through IsComponentMapped; together with the calendar flag it decides whether a
        /// rounds switch needs confirmation.
        /// </summary>
        private bool _isComponentMapped;
        private bool _isCriticalityYes = false;
        private bool _isHseAssessmentYes = false;
        private bool _isHeadofDepartmentYes = false;
        private bool _isOfficeApprovalRequiredYes = false;
        private bool _isJsaRequiredYes = false;
        private bool _isJsaPermitYes = false;
        private bool _isCertificationRequiredYes = false;
        private bool _isToolsJigsRequiredYes = false;
        private bool _applicableForControlOfWork = false;
        private string _jobTypeName;
        private string _jobSubTypeName;
        private string _jobCode;
        private List<ConditionBasedMonitoringParameters> _cbmTestParameters;
        private string _selectedCbmTestParameters;
        /// <summary>
        /// Shared state read by the indication-type logic, the validation rule and the dialog
        /// callback; those paths write this field directly so the change handler is not re-entered.
        /// </summary>
        private bool _isRoundsJob;
        /// <summary>
        /// Gives certificate jobs their own indication type and makes the CBT and interval handlers
        /// leave the type untouched.
        /// </summary>
        private bool _isCertificatesSelected;
        private bool _showCertificationTrainingGrid;
        private int _jobNameMaxLength;
        private bool _isAdditionalParameterEnable;
        private bool _isReportEformSelected;


        /// <summary>
        /// Every flag property below follows one pattern: the setter is ignored while Entity is
        /// null, dirty marking happens only when the value really changes, and PropertyChanged is
        /// raised even when it does not, so a binding that pushed an equal value is refreshed.
        /// </summary>
        public bool? Criticality
        {
            get { return Entity?.Criticality; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on nullable bools compares values, so null and false differ:
                    // changing an unset flag to No marks the entity dirty, while re-sending No
                    // does not.
                    if (!object.Equals(Entity.Criticality, value))
                    {
                        Entity.Criticality = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Criticality);
                }
            }
        } //Business Critical y/n

        public bool? HSEAssessment
        {
            get { return Entity?.HSEAssessment; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HSEAssessment, value))
                    {
                        Entity.HSEAssessment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HSEAssessment);
                }
            }
        } //HSE Assessment Required y/n

        public bool? RequiredOfficeApproval
        {
            get { return Entity?.RequiredOfficeApproval; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequiredOfficeApproval, value))
                    {
                        Entity.RequiredOfficeApproval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequiredOfficeApproval);
                }
            }
        } //Office Approval Required

        public bool? RequiredHODApproval
        {
            get { return Entity?.RequiredHODApproval; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequiredHODApproval, value))
                    {
                        Entity.RequiredHODApproval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequiredHODApproval);
                }
            }
        } //Head of Department Approval Required
        public bool? ReportFormRequired
        {
            get { return Entity?.ReportFormRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportFormRequired, value))
                    {
                        Entity.ReportFormRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportFormRequired);
                }
            }
        }
        /// <summary>
        /// Changing this flag runs OnIsJsaRequiredChanged, which can clear the permit flag; setting
        /// it to the value it already has triggers no cascade.
        /// </summary>
        public bool? IsJsaRequired
        {
            get { return Entity?.IsJsaRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsJsaRequired, value))
                    {
                        Entity.IsJsaRequired = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new value, so the handler's
                        // IsJsaRequired check reads the updated flag.
                        OnIsJsaRequiredChanged();
                    }

                    RaisePropertyChanged(() => IsJsaRequired);
                }
            }
        }

        public bool? IsJsaPermit
        {
            get { return Entity?.IsJsaPermit; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsJsaPermit, value))
                    {
                        Entity.IsJsaPermit = value;
                        AddConditionalIsDirty();
                        // Called only on a real change, after the dirty mark, as with the JSA
                        // cascade above.
                        OnIsJsaPermitChanged();
                    }

                    RaisePropertyChanged(() => IsJsaPermit);
                }
            }
        }

        public bool? ToolsAndJigsRequired //Tools and Jigs yes/No option
        {
            get { return Entity?.ToolsAndJigsRequired; }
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

        public bool? CertificationAndTrainingRequired
        {
            get { return Entity?.CertificationAndTrainingRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertificationAndTrainingRequired, value))
                    {
                        Entity.CertificationAndTrainingRequired = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is updated, so the grid visibility is computed
                        // from the new value.
                        OnCertificationAndTrainingRequiredChanged();
                    }

                    RaisePropertyChanged(() => CertificationAndTrainingRequired);
                }
            }
        }
        public bool? GoThroughControlOfWork
        {
            get { return Entity?.GoThroughControlOfWork; }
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




        #endregion

        #region Constructors

        /// <summary>
        /// Starts dirty tracking straight away for an existing job, by passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public MaintenanceJobViewModel(MaintenanceJob entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Creates a new empty job with dirty tracking on from the start.
        /// </summary>
        public MaintenanceJobViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing job; the third base argument is false here and true for a new job, so
        /// it appears to mark whether the entity is new.
        /// </summary>
        public MaintenanceJobViewModel(MaintenanceJob entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, so the mirrors read the
            // wrapped job's values.
            OnInitialised();
        }

        public MaintenanceJobViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MaintenanceJob(), context, true, isStartMarkingDirty, true)
        {
            // Runs against the freshly created entity, so every nullable flag is null and each
            // mirror starts as false.
            OnInitialised();
        }

        /// <summary>
        /// OnInitialised is not called here, so neither the mirrors nor the validation rules are
        /// set up by this constructor.
        /// </summary>
        public MaintenanceJobViewModel()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies each nullable flag into its bool backing field, with null read as false, so "Yes"
        /// toggles start unchecked for unset values. It is called again by SetCopyDetails to resync
        /// after a copy.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null)
            {
                // For example Criticality null gives false, true gives true; the later
                // IsCriticalityYes setter does not write back to the entity.
                _isCriticalityYes = Entity.Criticality.HasValue ? Entity.Criticality.Value : false;
                RaisePropertyChanged(() => IsCriticalityYes);
                _isHseAssessmentYes = Entity.HSEAssessment.HasValue ? Entity.HSEAssessment.Value : false;
                RaisePropertyChanged(() => IsHseAssessmentYes);
                _isHeadofDepartmentYes = Entity.RequiredHODApproval.HasValue ? Entity.RequiredHODApproval.Value : false;
                RaisePropertyChanged(() => IsHeadofDepartmentYes);
                _isOfficeApprovalRequiredYes = Entity.RequiredOfficeApproval.HasValue ? Entity.RequiredOfficeApproval.Value : false;
                RaisePropertyChanged(() => IsOfficeApprovalRequiredYes);
                // Rounds mode is derived from the stored indication type, not kept as its own
                // column.
                _isRoundsJob = Entity.IndicationtypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Round);
                RaisePropertyChanged(() => IsRoundsJob);
                _isJsaRequiredYes = Entity.IsJsaRequired.HasValue ? Entity.IsJsaRequired.Value : false;
                RaisePropertyChanged(() => IsJsaRequiredYes);
                _isJsaPermitYes = Entity.IsJsaPermit.HasValue ? Entity.IsJsaPermit.Value : false;
                RaisePropertyChanged(() => IsJsaPermitYes);
                _isCertificationRequiredYes = Entity.CertificationAndTrainingRequired.HasValue ? Entity.CertificationAndTrainingRequired.Value : false;
                RaisePropertyChanged(() => IsCertificationRequiredYes);
                _isToolsJigsRequiredYes = Entity.ToolsAndJigsRequired.HasValue ? Entity.ToolsAndJigsRequired.Value : false;
                RaisePropertyChanged(() => IsToolsJigsRequiredYes);
                _applicableForControlOfWork = Entity.GoThroughControlOfWork.HasValue ? Entity.GoThroughControlOfWork.Value : false;
                RaisePropertyChanged(() => ApplicableForControlOfWork);
                // Read through the EtpId property, which returns null when Entity is null; inside
                // this block it reflects the stored eform id.
                _isReportEformSelected = !string.IsNullOrWhiteSpace(EtpId);
                RaisePropertyChanged(() => IsReportEformSelected);
                // Zero, also used when global settings are absent, turns off the job-name length
                // check.
                JobNameMaxLength = VMService.ModuleService.GlobalSettings != null ? VMService.ModuleService.GlobalSettings.JobNameMaxLength : 0;
            }

            // Runs even when Entity is null, so the validation rules exist for every view model
            // built by the entity-aware constructors.
            CreateValidationRules();
        }

        /// <summary>
        /// Only the two fluid-analysis monitoring parameters imply an indication type; any other
        /// value, including empty, clears it. Rounds and certificate jobs keep their own type.
        /// </summary>
        private void OnCbtIdChanged()
        {
            // Rounds and certificate jobs return early with their indication type unchanged,
            // whatever CbtId becomes.
            if (_isRoundsJob || _isCertificatesSelected)
            {
                return;
            }

            // Unlike OnJobIntervalTypeIdChanged, the interval type is not consulted here, so a
            // running-hours job whose parameter changes to anything other than fluid analysis ends
            // up with no indication type.
            if (!string.IsNullOrWhiteSpace(CbtId) && (CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) ||
                CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil)))
            {
                IndicationtypeId = EnumsHelper.GetKeyValue(WorkOrderIndicationType.FluidAnalysis);
            }
            else
            {
                // Null rather than an empty string, matching the null that SetIndicationTypeId and
                // the interval handler use for no type.
                IndicationtypeId = null;
            }
        }

        /// <summary>
        /// Rounds and certificate jobs keep their own indication type, so interval changes leave it
        /// alone for them. Running hours takes precedence over a fluid-analysis parameter, and an
        /// empty interval always clears the type.
        /// </summary>
        private void OnJobIntervalTypeIdChanged()
        {
            if (!string.IsNullOrWhiteSpace(JobIntervalTypeId))
            {
                // Rounds and certificate jobs skip the whole recomputation when the interval is
                // filled in, so their type survives an interval change.
                if (!(IsRoundsJob || _isCertificatesSelected))
                {
                    // Example: a running-hours interval with a lube-oil fluid-analysis parameter
                    // gives RunningHour, because this branch is tested first.
                    if (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHours))
                    {
                        IndicationtypeId = EnumsHelper.GetKeyValue(WorkOrderIndicationType.RunningHour);
                    }
                    else if (!string.IsNullOrWhiteSpace(CbtId) && (CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) 
                            || CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil)))
                    {
                        IndicationtypeId = EnumsHelper.GetKeyValue(WorkOrderIndicationType.FluidAnalysis);
                    }
                    else
                    {
                        IndicationtypeId = null;
                    }
                }
            }
            else
            {
                // Reached for a null, empty or whitespace interval, including on rounds and
                // certificate jobs.
                IndicationtypeId = null;
            }
        }

        /// <summary>
        /// Anything other than true, including null, counts as no JSA and forces the permit toggle
        /// off, since a permit depends on a JSA.
        /// </summary>
        private void OnIsJsaRequiredChanged()
        {
            // Example: IsJsaRequired changing from true to null or false sets IsJsaPermitYes to
            // false; changing to true leaves the permit toggle as it was.
            if (IsJsaRequired != true)
            {
                // Only the bool mirror is written here; the nullable IsJsaPermit on the entity is
                // not assigned by this line.
                IsJsaPermitYes = false;
            }

            // Raised on every real change, whether or not the permit toggle was reset.
            RaiseIsJsaRequiredChanged();
        }

        private void OnCertificationAndTrainingRequiredChanged()
        {
            // Null and false both hide the grid; only an explicit true shows it.
            ShowCertificationTrainingGrid = CertificationAndTrainingRequired == true ? true : false;
        }
        /// <summary>
        /// When the report form is no longer required, the linked eform id is dropped, so a hidden
        /// selection is not saved.
        /// </summary>
        private void OnPJBEFomRequiredChanged()
        {
            // Example: switching the flag off while EtpId holds an id sets EtpId to null, which in
            // turn runs OnEtpIdChanged and sets IsReportEformSelected to false before the callback
            // below.
            if(!PJBEFomRequired && !string.IsNullOrWhiteSpace(EtpId))
            {
                EtpId = null;
            }

            // Invoked on every assignment of PJBEFomRequired, because that setter has no change
            // check.
            if (OnReportEformRequiredChanged != null)
            {
                OnReportEformRequiredChanged();
            }

        }
        /// <summary>
        /// Keeps the derived selected flag in step with the id; an empty or whitespace id counts as
        /// not selected.
        /// </summary>
        private void OnEtpIdChanged()
        {
                // Runs only from the EtpId setter on a real change, and from OnInitialised at
                // start-up; assigning IsReportEformSelected directly does not touch EtpId.
                _isReportEformSelected = !string.IsNullOrWhiteSpace(EtpId);
                RaisePropertyChanged(() => IsReportEformSelected);
        }
        #region Validation

        /// <summary>
        /// The job-name rule is guarded because OnInitialised runs again on copy and the rule must
        /// not be added twice; the component-title rule has no such guard, and adding it again
        /// replaces the earlier rule, since the rules are keyed by property name.
        /// </summary>
        private void CreateValidationRules()
        {
            // For x => x.JobName the lambda body is already a member access, so PropertyName
            // returns "JobName" without unwrapping.
            string jobNameProperty = PropertyName<MaintenanceJobViewModel>(x => x.JobName);
            if (!ValidationRules.ContainsKey(jobNameProperty))
            {
                // The rule body is a closure evaluated at validation time, so it reads the current
                // JobName and JobNameMaxLength rather than the values at registration.
                AddPropertyValidation(() => JobName, () =>
                {
                    // Null, empty and whitespace-only names all count as blank.
                    if (string.IsNullOrWhiteSpace(JobName))
                    {
                        return "Job name cannot be blank.";
                    }                        
                    else if( !string.IsNullOrWhiteSpace(JobName) && JobNameMaxLength > 0 &&  JobName.Length > JobNameMaxLength)
                    {
                        return string.Format("The job name has a maximum character limit of {0}.", JobNameMaxLength);
                    }

                    // An empty string means the property is valid.
                    return string.Empty;
                });
            }

            // Reads IsRoundsJob when validating, so for non-rounds jobs the title is never
            // required, and turning rounds on makes a blank title invalid at the next validation.
            AddPropertyValidation(() => RoundJobComponentTitle, () =>
            {
                if (IsRoundsJob && string.IsNullOrWhiteSpace(RoundJobComponentTitle))
                {
                    return "Component title cannot be blank.";
                }
                return string.Empty;
            });
        }

        #endregion

        #region RaiseEvents

        /// <summary>
        /// Invokes the delegate only when a subscriber is assigned; a null field means no one is
        /// listening.
        /// </summary>
        private void RaiseApprovalRequiredChanged()
        {
            if (ApproverRequiredChanged != null)
                ApproverRequiredChanged();
        }

        /// <summary>
        /// Prepares a copied job to be saved as new. Re-initialising resyncs the toggles, then
        /// every child record key and parent link is nulled so saving inserts fresh rows instead of
        /// overwriting the source job's rows. Entity must not be null.
        /// </summary>
        public void SetCopyDetails()
        {
            // Re-initialising first also registers the component-title rule again, replacing the
            // earlier one, while the job-name rule is kept.
            OnInitialised();

            // Both null and empty task lists are skipped, so a job without tasks is copied with no
            // task changes.
            if (Entity.ScheduleTask != null && Entity.ScheduleTask.Any())
            {
                foreach (ScheduleTask item in Entity.ScheduleTask)
                {
                    // Clearing the task key makes the save treat each copied task as a new row.
                    item.PstId = null;

                    if (item.TaskMappedRanks != null && item.TaskMappedRanks.Any())
                    {
                        foreach (var rank in item.TaskMappedRanks)
                        {
                            // Rank mappings lose their own key so they are inserted for the new
                            // task rather than moved from the source task.
                            rank.TmrId = null;
                        }
                    }

                    if (item.TaskSparePart != null && item.TaskSparePart.Any())
                    {
                        foreach (var sp in item.TaskSparePart)
                        {
                            // Spare-part rows lose their key so the source task's spare parts stay
                            // attached to it.
                            sp.PtsId = null;
                        }
                    }

                    if (item.TaskIntervalValues != null && item.TaskIntervalValues.Any())
                    {
                        foreach (var tiv in item.TaskIntervalValues)
                        {
                            // Both the parent task link and the value's own key are cleared.
                            tiv.PstId = null;
                            tiv.PtvId = null;
                        }
                    }
                }
            }

            if (Entity.JobIntervalValue != null && Entity.JobIntervalValue.Any())
            {
                foreach (var jiv in Entity.JobIntervalValue)
                {
                    // Both the interval value's own key and its link to the job are cleared, so
                    // the save creates new interval rows for the copy.
                    jiv.PjvId = null;
                    jiv.PjbId = null;
                }
            }
        }

        /// <summary>
        /// Extracts a member name from a lambda. Value-type members are boxed to object, which
        /// wraps the body in a Convert node, so the operand is unwrapped. A body that is neither
        /// form throws.
        /// </summary>
        public static string PropertyName<T>(Expression<Func<T, object>> expression)
        {
            // A reference-typed member such as a string produces a MemberExpression directly, so
            // this cast succeeds without the unwrapping step.
            var body = expression.Body as MemberExpression;

            if (body == null)
            {
                // Example: x => x.IsDeleted boxes a bool, giving Convert(x.IsDeleted); the operand
                // of that UnaryExpression is the member access, and its name "IsDeleted" is
                // returned.
                body = ((UnaryExpression)expression.Body).Operand as MemberExpression;
            }

            return body.Member.Name;
        }

        private void RaiseIsJsaRequiredChanged()
        {
            if (IsJsaRequiredChanged != null)
                IsJsaRequiredChanged();
        }

        /// <summary>
        /// Invokes the permit delegate only when a subscriber is assigned.
        /// </summary>
        private void RaiseIsPermitRequiredChanged()
        {
            if (IsPermitRequiredChanged != null)
                IsPermitRequiredChanged();
        }

        /// <summary>
        /// Shared by the immediate rounds-change path and the dialog's Yes branch, so subscribers
        /// hear about the change once it is committed.
        /// </summary>
        private void RaiseIsRoundsJobChanged()
        {
            if (IsRoundsJobChanged != null)
                IsRoundsJobChanged();
        }

        /// <summary>
        /// Runs after the rounds flag has already flipped. The indication type is recomputed first;
        /// then the component view is asked to report calendar status before deciding. Mapped
        /// components that are not all calendar-based require confirmation, so the change
        /// notification is deferred until the dialog closes.
        /// </summary>
        private void OnIsRoundsJobChanged()
        {
            // The type is recomputed from the new flag before any dialog, so while the dialog is
            // open IndicationtypeId already matches the new mode.
            SetIndicationTypeId();

            // MvvmLight's Messenger.Default.Send delivers to registered recipients synchronously,
            // so a recipient that updates IsAllComponentsCalendarBased does so before the check
            // below reads it.
            Messenger.Default.Send(true, "IsAllComponentsCalendarBasedToken");

            // With no mapped components, or with all of them calendar-based, the switch goes
            // through straight away without a dialog.
            if (_isComponentMapped && !IsAllComponentsCalendarBased)
            {
                // The dialog result is handled in OnClearMappedComponentsDialogClosed, which
                // either commits or reverts the rounds flag.
                VMService.DialogService.Confirm(GetClearMapComponentsDialog());
            }
            else
            {
                // Listeners receive the new rounds value, true or false, before the delegate
                // subscribers are notified.
                Messenger.Default.Send(_isRoundsJob, "RoundsJobChangedToken");
                RaiseIsRoundsJobChanged();
            }

            // Rounds jobs never need certification or tools, so both are turned off whatever the
            // dialog outcome.
            if (_isRoundsJob)
            {
                // Set through the mirror properties, so only the bool toggles change here; the
                // nullable entity flags are not written by these lines.
                IsCertificationRequiredYes = false;
                IsToolsJigsRequiredYes = false;
            }
        }

        /// <summary>
        /// Precedence is rounds, then certificate, then fluid analysis, then none.
        /// </summary>
        private void SetIndicationTypeId()
        {
            // Example: a job that is both rounds and has a fuel-oil parameter gets Round, since
            // the rounds test comes first.
            if (_isRoundsJob)
            {
                IndicationtypeId = EnumsHelper.GetKeyValue(WorkOrderIndicationType.Round);
            }
            else if (_isCertificatesSelected)
            {
                IndicationtypeId = EnumsHelper.GetKeyValue(WorkOrderIndicationType.Certificate);
            }
            else if (!string.IsNullOrWhiteSpace(CbtId) && (CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) ||
                CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil)))
            {
                IndicationtypeId = EnumsHelper.GetKeyValue(WorkOrderIndicationType.FluidAnalysis);
            }
            else
            {
                // Reached when none of the three cases apply, including a null or whitespace
                // CbtId.
                IndicationtypeId = null;
            }
        }

        private DialogParameters GetClearMapComponentsDialog()
        {
            // Yes maps to true and No to false in the callback; closing the dialog any other way
            // can pass null.
            return new DialogParameters
            {
                Content = "Mapped Components will get cleared, Do you still want to continue?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnClearMappedComponentsDialogClosed
            };
        }

        /// <summary>
        /// Yes removes all mapped components and commits the change. No or dismiss, including null,
        /// reverts the rounds flag through the field so the change handler is not run again.
        /// </summary>
        private void OnClearMappedComponentsDialogClosed(bool? shouldUnmapAllComponents)
        {
            // Equals on a boxed bool? treats both null and false as not confirmed.
            if (Equals(shouldUnmapAllComponents, true))
            {
                // Asks the component view to remove every mapped component; the rounds change is
                // announced only after that request.
                Messenger.Default.Send(true, "RemoveAllComponentsToken");
                RaiseIsRoundsJobChanged();
            }
            else
            {
                // This callback only follows a real change of the flag, so negating it restores
                // the value it had before the user toggled it.
                _isRoundsJob = !(_isRoundsJob);
                // Raised so the bound toggle shows the restored value; no messenger token or
                // delegate is sent for the revert.
                RaisePropertyChanged(() => IsRoundsJob);
            }

            // In the Yes branch this gives the same type as before; in the No branch it restores
            // the type that matches the reverted flag.
            SetIndicationTypeId();
        }

        /// <summary>
        /// Resets through the field, so neither the confirmation dialog nor the change
        /// notifications run; it does nothing when already off.
        /// </summary>
        public void SetRoundsJobToNo()
        {
            // Does nothing when rounds mode is already off, so no property change is raised
            // needlessly.
            if (_isRoundsJob)
            {
                _isRoundsJob = false;
                RaisePropertyChanged(() => IsRoundsJob);
                // Recomputes from the certificate flag and CbtId now that rounds mode is off,
                // falling back to fluid analysis or null.
                SetIndicationTypeId();
            }
        }

        /// <summary>
        /// Deleted tasks are ignored, and a null or empty task list counts as all calendar-based.
        /// </summary>
        private bool AreAllScheduleTasksCalendarBased()
        {
            // Example: tasks [calendar-based, running-hours marked deleted] give true; tasks
            // [calendar-based, running-hours] give false.
            if (Entity != null && Entity.ScheduleTask != null &&
                Entity.ScheduleTask.Any(task => !task.IsDeleted && task.JobIntervalTypeId != EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased)))
            {
                return false;
            }
            return true;
        }

        private void OnIsCertificationAndTrainingRequiredChanges()
        {
            // Passes the bool mirror, not the nullable entity flag, so an unset flag arrives as
            // false.
            if (OnCertificationRequiredChanged != null)
                OnCertificationRequiredChanged(_isCertificationRequiredYes);
        }

        #endregion

        #region Save Instructons

        /// <summary>
        /// The id is copied back only on the first save of a new job, so later saves update the
        /// same record. Dirty state is cleared only in that case.
        /// </summary>
        protected override async Task<UpdateResponse<MaintenanceJob>> ExecuteSave(MaintenanceJob entity, CancellationToken token)
        {
            // Await resumes before the id check, so a result from the data service is inspected as
            // soon as the save completes.
            UpdateResponse<MaintenanceJob> result = await VMService.DataService.VesselPMSService.SaveJobDetail(entity, true, token);

            // A null response or a response without a job leaves both the id and the dirty state
            // unchanged; the response is still returned to the caller.
            if (result != null && result.Result != null && Entity.PjbId == null)
            {
                // Written to the wrapped Entity, so later reads of PjbId on this view model return
                // the saved id.
                Entity.PjbId = result.Result.PjbId;
                ClearIsDirty();
            }

            return result;
        }

        #endregion

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Clear empties the list object itself, so any other holder of the same list instance
            // also sees it empty afterwards.
            if (CbmTestParameters != null)
            {
                CbmTestParameters.Clear();
                CbmTestParameters = null;
            }

            // Dropping the delegates stops this view model from keeping subscriber objects
            // reachable after cleanup.
            IsRoundsJobChanged = null;
            IsJsaRequiredChanged = null;
            IsPermitRequiredChanged = null;
            OnCertificationRequiredChanged = null;
            OnApplicableForControlOfWork = null;

            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Declared without a body; by C# partial-method rules the call in the IsJsaPermit setter
        /// does nothing unless an implementing declaration exists.
        /// </summary>
        partial void OnIsJsaPermitChanged();

        public string PjbId
        {
            get { return Entity != null ? Entity.PjbId : null; }
            set
            {
                if (Entity != null)
                {
                    // The id is compared and written like the other entity fields, so assigning
                    // the same id neither marks dirty nor skips the change notification.
                    if (!object.Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PjbId);
                }
            }
        }

        public bool IsAllComponentsCalendarBased
        {
            get { return _isAllComponentsCalendarBased; }
            set
            {
                // No comparison is made; each assignment raises PropertyChanged, and the value is
                // only read when a rounds switch is being decided.
                _isAllComponentsCalendarBased = value;
                RaisePropertyChanged(() => IsAllComponentsCalendarBased);
            }
        }

        public bool IsCriticalityYes
        {
            get { return _isCriticalityYes; }
            set
            {
                // Writes only the mirror field; the nullable Criticality on the entity is not
                // changed by this setter.
                _isCriticalityYes = value;
                RaisePropertyChanged(() => IsCriticalityYes);
            }
        }

        public bool IsHseAssessmentYes
        {
            get { return _isHseAssessmentYes; }
            set
            {
                _isHseAssessmentYes = value;
                RaisePropertyChanged(() => IsHseAssessmentYes);
            }
        }

        public bool IsHeadofDepartmentYes
        {
            get { return _isHeadofDepartmentYes; }
            set
            {
                _isHeadofDepartmentYes = value;
                RaisePropertyChanged(() => IsHeadofDepartmentYes);
            }
        }

        public bool IsOfficeApprovalRequiredYes
        {
            get { return _isOfficeApprovalRequiredYes; }
            set
            {
                _isOfficeApprovalRequiredYes = value;
                RaisePropertyChanged(() => IsOfficeApprovalRequiredYes);
            }
        }

        public bool IsJsaRequiredYes
        {
            get { return _isJsaRequiredYes; }
            set
            {
                // Writes only the mirror; the JSA cascade in OnIsJsaRequiredChanged runs only from
                // the nullable IsJsaRequired setter.
                _isJsaRequiredYes = value;
                RaisePropertyChanged(() => IsJsaRequiredYes);
            }
        }

        public bool IsJsaPermitYes
        {
            get { return _isJsaPermitYes; }
            set
            {
                // Writes only the mirror, so OnIsJsaPermitChanged is not called from here.
                _isJsaPermitYes = value;
                RaisePropertyChanged(() => IsJsaPermitYes);
            }
        }

        public bool IsCertificationRequiredYes
        {
            get { return _isCertificationRequiredYes; }
            set
            {
                // Raises no certification delegate; OnCertificationRequiredChanged is invoked only
                // through OnIsCertificationAndTrainingRequiredChanges.
                _isCertificationRequiredYes = value;
                RaisePropertyChanged(() => IsCertificationRequiredYes);
            }
        }

        public bool IsToolsJigsRequiredYes
        {
            get { return _isToolsJigsRequiredYes; }
            set
            {
                _isToolsJigsRequiredYes = value;
                RaisePropertyChanged(() => IsToolsJigsRequiredYes);
            }
        }

        public bool ApplicableForControlOfWork
        {
            get { return _applicableForControlOfWork; }
            set
            {
                // Mirror of GoThroughControlOfWork, copied from the entity only in OnInitialised;
                // this setter does not write back.
                _applicableForControlOfWork = value;
                RaisePropertyChanged(() => ApplicableForControlOfWork);
            }
        }

        public List<ConditionBasedMonitoringParameters> CbmTestParameters
        {
            get { return _cbmTestParameters; }
            set
            {
                // Replacing the list does not clear the previous one; only Cleanup clears a list
                // before dropping it.
                _cbmTestParameters = value;
                RaisePropertyChanged(() => CbmTestParameters);
            }
        }

        public bool IsRoundsJob
        {
            get { return _isRoundsJob; }
            set
            {
                // Set returns whether the value changed, so OnIsRoundsJobChanged runs only on a
                // real flip; re-sending the same value skips the dialog and messages.
                if (Set(() => IsRoundsJob, ref _isRoundsJob, value))
                {
                    OnIsRoundsJobChanged();
                }
            }
        }

        public bool ShowCertificationTrainingGrid
        {
            get { return _showCertificationTrainingGrid; }
            set
            {
                // Set by OnCertificationAndTrainingRequiredChanged from the nullable flag, and can
                // also be assigned directly.
                _showCertificationTrainingGrid = value;
                RaisePropertyChanged(() => ShowCertificationTrainingGrid);
            }
        }

        public int JobNameMaxLength
        {
            get { return _jobNameMaxLength; }
            set
            {
                // The validation closure reads this at validation time, so a new limit applies
                // from the next validation onwards.
                _jobNameMaxLength = value;
                RaisePropertyChanged(() => JobNameMaxLength);
            }
        }

        public bool IsReportEformSelected
        {
            get { return _isReportEformSelected; }
            set
            {
                // Assigning this directly does not change EtpId; only EtpId changes keep the two
                // in step.
                _isReportEformSelected = value;
                RaisePropertyChanged(() => IsReportEformSelected);
            }
        }

        public string PjlId
        {
            get { return Entity != null ? Entity.PjlId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PjlId, value))
                    {
                        Entity.PjlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PjlId);
                }
            }
        }

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string EtpId
        {
            get { return Entity != null ? Entity.EtpId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EtpId, value))
                    {
                        // On a real change the id is stored and the selected flag recomputed;
                        // assigning null or whitespace clears the selection.
                        Entity.EtpId = value;
                        AddConditionalIsDirty();
                        OnEtpIdChanged();
                    }
                    RaisePropertyChanged(() => this.EtpId);
                }
            }
        }

        public List<ScheduleTask> ScheduleTask
        {
            get { return Entity != null ? Entity.ScheduleTask : default(List<ScheduleTask>); }
            set
            {
                if (Entity != null)
                {
                    // List does not override Equals, so this is a reference check: assigning the
                    // same list instance, even with changed contents, does not mark dirty.
                    if (!object.Equals(Entity.ScheduleTask, value))
                    {
                        Entity.ScheduleTask = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ScheduleTask);
                }
            }
        }
        public string IndicationtypeId
        {
            get { return Entity != null ? Entity.IndicationtypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // No handler runs on this setter, so the derived-type handlers can assign it
                    // without recursion.
                    if (!object.Equals(Entity.IndicationtypeId, value))
                    {
                        Entity.IndicationtypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IndicationtypeId);
                }
            }
        }

        public string CbtId
        {
            get { return Entity != null ? Entity.CbtId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CbtId, value))
                    {
                        Entity.CbtId = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, so re-selecting the same parameter leaves
                        // the indication type alone.
                        OnCbtIdChanged();
                    }
                    RaisePropertyChanged(() => this.CbtId);
                }
            }
        }

        public string JobIntervalTypeId
        {
            get { return Entity != null ? Entity.JobIntervalTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new interval, so the handler reads the
                        // updated JobIntervalTypeId.
                        OnJobIntervalTypeIdChanged();
                    }
                    RaisePropertyChanged(() => this.JobIntervalTypeId);
                }
            }
        }

        public bool PJBEFomRequired
        {
            get { return _pjbeFomRequired; }
            set
            {
                // Stored and announced before the handler runs, so the handler and its subscriber
                // read the new value.
                _pjbeFomRequired = value;
                RaisePropertyChanged(() => PJBEFomRequired);
                OnPJBEFomRequiredChanged();
            }
        }

        public string RoundJobComponentTitle
        {
            get { return _roundJobComponentTitle; }
            set
            {
                _roundJobComponentTitle = value;
                RaisePropertyChanged(() => RoundJobComponentTitle);
            }
        }

        public string JobName
        {
            get { return Entity != null ? Entity.JobName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobName);
                }
            }
        }

        private bool _isAdditionalParameterEnableValue;

        public bool IsAdditionalParameterEnable
        {
            get { return _isAdditionalParameterEnableValue; }
            set { Set(() => IsAdditionalParameterEnable, ref _isAdditionalParameterEnableValue, value); }
        }

        public bool IsCertificatesSelected
        {
            get { return _isCertificatesSelected; }
            // Changing this flag does not recompute IndicationtypeId; the new value is used the
            // next time CbtId, the interval type or rounds mode changes.
            set { Set(() => IsCertificatesSelected, ref _isCertificatesSelected, value); }
        }

        public bool IsComponentMapped
        {
            get { return _isComponentMapped; }
            // Read by OnIsRoundsJobChanged to decide whether switching rounds mode needs
            // confirmation.
            set { Set(() => IsComponentMapped, ref _isComponentMapped, value); }
        }

        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // IsDeleted on schedule tasks is what AreAllScheduleTasksCalendarBased checks;
                    // this property marks the job itself.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        private string _jobCodeValue;

        public string JobCode
        {
            get { return _jobCodeValue; }
            set { Set(() => JobCode, ref _jobCodeValue, value); }
        }

        private EvraTo.Contracts.Custom.PlannedMaintenance.JobDescription _jobDescription;

        public EvraTo.Contracts.Custom.PlannedMaintenance.JobDescription JobDescription
        {
            get { return _jobDescription; }
            set { Set(() => JobDescription, ref _jobDescription, value); }
        }

        private string _jobScheduleId;

        public string JobScheduleId
        {
            get { return _jobScheduleId; }
            set { Set(() => JobScheduleId, ref _jobScheduleId, value); }
        }

        private string _jobSubTypeNameValue;

        public string JobSubTypeName
        {
            get { return _jobSubTypeNameValue; }
            set { Set(() => JobSubTypeName, ref _jobSubTypeNameValue, value); }
        }

        private string _jobTypeNameValue;

        public string JobTypeName
        {
            get { return _jobTypeNameValue; }
            set { Set(() => JobTypeName, ref _jobTypeNameValue, value); }
        }

        private string _pJBOriginSource;

        public string PJBOriginSource
        {
            get { return _pJBOriginSource; }
            set { Set(() => PJBOriginSource, ref _pJBOriginSource, value); }
        }

        private string _pgrId;

        public string PgrId
        {
            get { return _pgrId; }
            set { Set(() => PgrId, ref _pgrId, value); }
        }

        public string PjcId
        {
            get { return Entity != null ? Entity.PjcId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PjcId, value))
                    {
                        Entity.PjcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PjcId);
                }
            }
        }

        private string _pjdId;

        public string PjdId
        {
            get { return _pjdId; }
            set { Set(() => PjdId, ref _pjdId, value); }
        }

        public string RequestStatus
        {
            get { return Entity != null ? Entity.RequestStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestStatus, value))
                    {
                        Entity.RequestStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequestStatus);
                }
            }
        }

        private string _saveMessageValue;

        public string SaveMessage
        {
            get { return _saveMessageValue; }
            // Holds its own value, independent of the _saveMessage field with the default text,
            // and starts as null.
            set { Set(() => SaveMessage, ref _saveMessageValue, value); }
        }

        private string _scheduleBasedOnId;

        public string ScheduleBasedOnId
        {
            get { return _scheduleBasedOnId; }
            set { Set(() => ScheduleBasedOnId, ref _scheduleBasedOnId, value); }
        }

        private bool _updateScheduleTask;

        public bool UpdateScheduleTask
        {
            get { return _updateScheduleTask; }
            // A plain view-model flag; setting it changes neither ScheduleTask nor the entity.
            set { Set(() => UpdateScheduleTask, ref _updateScheduleTask, value); }
        }
    }
}
