/*
 * Presents a GenericJobDetail entity to the UI as bindable properties, records edits as dirty
 * changes and saves through the PMS library data service. Each entity-backed setter writes through
 * to the entity and marks it dirty only on a real change. A few fields then run a hook that
 * updates other state. The indication type is derived rather than entered: the rounds flag, the
 * certificates flag, the CbtId and the interval type feed it in a fixed order of precedence. A
 * separate set of plain flags, seeded from the entity by OnInitialised, drives the rounds,
 * approval and JSA options. Rounds changes go out through Messenger tokens, a confirmation dialog
 * and Action callbacks that Cleanup releases.
 */
using CefSharp;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Documents;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
using System.Windows;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericJobDetailViewModel : BaseEntityWrapper<GenericJobDetail>
    {
        /// <summary>
        /// Wraps an existing entity with dirty tracking switched on from the start. It is the same
        /// as passing true for isStartMarkingDirty to the three-argument form.
        /// </summary>
        public GenericJobDetailViewModel(GenericJobDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Creates a new blank job with dirty tracking on from the start, by way of the
        /// two-argument constructor below.
        /// </summary>
        public GenericJobDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        #region PJB_ID

        /// <summary>
        /// Every entity-backed property here follows one pattern. With no Entity, the getter yields
        /// null or false and the setter does nothing at all. Otherwise the setter writes the
        /// entity, and AddConditionalIsDirty runs only when object.Equals finds a different value.
        /// RaisePropertyChanged fires on every assignment, even an equal one, so bindings always
        /// refresh.
        /// </summary>
        public string PjbId
        {
            get
            {
                return this.Entity != null ? this.Entity.PjbId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PjbId, value))
                    {
                        this.Entity.PjbId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => PjbId);
                }
            }
        }

        #endregion PJB_ID

        #region JOB_NAME

        public string JobName
        {
            get
            {
                return this.Entity != null ? this.Entity.JobName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.JobName, value))
                    {
                        this.Entity.JobName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => JobName);
                }
            }
        }

        #endregion JOB_NAME

        #region PGR_ID

        public string PgrId
        {
            get
            {
                return this.Entity != null ? this.Entity.PgrId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PgrId, value))
                    {
                        this.Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => PgrId);
                }
            }
        }

        #endregion PGR_ID

        #region PJD_ID

        public string PjdId
        {
            get
            {
                return this.Entity != null ? this.Entity.PjdId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PjdId, value))
                    {
                        this.Entity.PjdId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => PjdId);
                }
            }
        }

        #endregion PJD_ID

        #region PJC_ID

        public string PjcId
        {
            get
            {
                return this.Entity != null ? this.Entity.PjcId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PjcId, value))
                    {
                        this.Entity.PjcId = value;
                        this.AddConditionalIsDirty();
                        // The hook runs after the entity already holds the new value, and only on
                        // a real change. OnPjcIdChanged is a partial method, so if no part of the
                        // class gives it a body, the C# compiler removes this call.
                        this.OnPjcIdChanged();
                    }
                    this.RaisePropertyChanged<string>(() => PjcId);
                }
            }
        }

        #endregion PJC_ID

        #region IS_DELETED

        /// <summary>
        /// Boolean properties read false when there is no Entity.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this.Entity != null ? this.Entity.IsDeleted : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<bool>(() => IsDeleted);
                }
            }
        }

        #endregion IS_DELETED

        #region JOB_CLASS_ID

        public string JobClassId
        {
            get
            {
                return this.Entity != null ? this.Entity.JobClassId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.JobClassId, value))
                    {
                        this.Entity.JobClassId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => JobClassId);
                }
            }
        }

        #endregion JOB_CLASS_ID

        #region JOB_SCHEDULE_ID

        public string JobScheduleId
        {
            get
            {
                return this.Entity != null ? this.Entity.JobScheduleId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.JobScheduleId, value))
                    {
                        this.Entity.JobScheduleId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => JobScheduleId);
                }
            }
        }

        #endregion JOB_SCHEDULE_ID

        #region SCHEDULE_BASED_ON_ID

        public string ScheduleBasedOnId
        {
            get
            {
                return this.Entity != null ? this.Entity.ScheduleBasedOnId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ScheduleBasedOnId, value))
                    {
                        this.Entity.ScheduleBasedOnId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => ScheduleBasedOnId);
                }
            }
        }

        #endregion SCHEDULE_BASED_ON_ID

        #region CBT_ID

        public string CbtId
        {
            get
            {
                return this.Entity != null ? this.Entity.CbtId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CbtId, value))
                    {
                        this.Entity.CbtId = value;
                        this.AddConditionalIsDirty();
                        // OnCbtIdChanged reads this.CbtId, so it must run after the entity is
                        // updated. It may in turn assign IndicationtypeId, which goes through that
                        // property's own setter and equality check.
                        this.OnCbtIdChanged();
                    }
                    this.RaisePropertyChanged<string>(() => CbtId);
                }
            }
        }

        #endregion CBT_ID

        #region CRITICALITY

        public bool Criticality
        {
            get
            {
                return this.Entity != null ? this.Entity.Criticality : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Criticality, value))
                    {
                        this.Entity.Criticality = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<bool>(() => Criticality);
                }
            }
        }

        #endregion CRITICALITY

        #region HSE_ASSESSMENT

        public bool HSEAssessment
        {
            get
            {
                return this.Entity != null ? this.Entity.HSEAssessment : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HSEAssessment, value))
                    {
                        this.Entity.HSEAssessment = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<bool>(() => HSEAssessment);
                }
            }
        }

        #endregion HSE_ASSESSMENT

        #region REQUIRED_OFFICE_APPROVAL

        public bool RequiredOfficeApproval
        {
            get
            {
                return this.Entity != null ? this.Entity.RequiredOfficeApproval : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequiredOfficeApproval, value))
                    {
                        this.Entity.RequiredOfficeApproval = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<bool>(() => RequiredOfficeApproval);
                }
            }
        }

        #endregion REQUIRED_OFFICE_APPROVAL

        #region REQUIRED_HOD_APPROVAL

        public bool RequiredHODApproval
        {
            get
            {
                return this.Entity != null ? this.Entity.RequiredHODApproval : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequiredHODApproval, value))
                    {
                        this.Entity.RequiredHODApproval = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<bool>(() => RequiredHODApproval);
                }
            }
        }

        #endregion REQUIRED_HOD_APPROVAL

        #region JOB_INTERVALTYPE_ID

        public string JobIntervalTypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.JobIntervalTypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.JobIntervalTypeId, value))
                    {
                        this.Entity.JobIntervalTypeId = value;
                        this.AddConditionalIsDirty();
                        // Re-derives IndicationtypeId from the new interval type. If the derived
                        // value equals the current one, that setter's comparison leaves the dirty
                        // state alone.
                        this.OnJobIntervalTypeIdChanged();
                    }
                    this.RaisePropertyChanged<string>(() => JobIntervalTypeId);
                }
            }
        }

        #endregion JOB_INTERVALTYPE_ID

        #region REPORTFORM_REQUIRED

        public bool ReportFormRequired
        {
            get
            {
                return this.Entity != null ? this.Entity.ReportFormRequired : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportFormRequired, value))
                    {
                        this.Entity.ReportFormRequired = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<bool>(() => ReportFormRequired);
                }
            }
        }

        #endregion REPORTFORM_REQUIRED

        #region REPORTFORM_DATA_MIGRATION_REQUIRED

        public bool ReportFormDataMigrationRequired
        {
            get
            {
                return this.Entity != null ? this.Entity.ReportFormDataMigrationRequired : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportFormDataMigrationRequired, value))
                    {
                        this.Entity.ReportFormDataMigrationRequired = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<bool>(() => ReportFormDataMigrationRequired);
                }
            }
        }

        #endregion REPORTFORM_DATA_MIGRATION_REQUIRED

        #region PJL_ID

        public string PjlId
        {
            get
            {
                return this.Entity != null ? this.Entity.PjlId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PjlId, value))
                    {
                        this.Entity.PjlId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => PjlId);
                }
            }
        }

        #endregion PJL_ID

        #region FORM_ID

        public string FormId
        {
            get
            {
                return this.Entity != null ? this.Entity.FormId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FormId, value))
                    {
                        this.Entity.FormId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => FormId);
                }
            }
        }

        #endregion FORM_ID

        #region INDICATIONTYPE_ID
        /// <summary>
        /// Usually not typed in: SetIndicationTypeId, OnCbtIdChanged and OnJobIntervalTypeIdChanged
        /// write it, and OnInitialised reads it to decide whether the job is a rounds job. Because
        /// those writes use this setter, a derived change also marks the view model dirty.
        /// </summary>
        public string IndicationtypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.IndicationtypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IndicationtypeId, value))
                    {
                        this.Entity.IndicationtypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => IndicationtypeId);
                }
            }
        }
        #endregion

        #region IS_JSA_REQUIRED

        public bool IsJsaRequired
        {
            get
            {
                return this.Entity != null ? this.Entity.IsJsaRequired : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsJsaRequired, value))
                    {
                        this.Entity.IsJsaRequired = value;
                        this.AddConditionalIsDirty();
                        // Runs only on a real change. Setting false when the value is already
                        // false neither clears IsJsaPermitYes nor invokes IsJsaRequiredChanged.
                        this.OnIsJsaRequiredChanged();
                    }
                    this.RaisePropertyChanged<bool>(() => IsJsaRequired);
                }
            }
        }

        #endregion IS_JSA_REQUIRED

        #region IS_JSA_PERMIT

        public bool IsJsaPermit
        {
            get
            {
                return this.Entity != null ? this.Entity.IsJsaPermit : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsJsaPermit, value))
                    {
                        this.Entity.IsJsaPermit = value;
                        this.AddConditionalIsDirty();
                        // Like OnPjcIdChanged, this is a partial method: it has an effect only if
                        // some part of the class implements it.
                        this.OnIsJsaPermitChanged();
                    }
                    this.RaisePropertyChanged<bool>(() => IsJsaPermit);
                }
            }
        }

        #endregion IS_JSA_PERMIT

        #region ROUND_JOB_COMPONENTTITLE

        public string RoundJobComponentTitle
        {
            get
            {
                return this.Entity != null ? this.Entity.RoundJobComponentTitle : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RoundJobComponentTitle, value))
                    {
                        this.Entity.RoundJobComponentTitle = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => RoundJobComponentTitle);
                }
            }
        }

        #endregion ROUND_JOB_COMPONENTTITLE

        #region JOB_DESCRIPTION

        public JobDescription JobDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.JobDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // For this reference-typed property, object.Equals falls back to
                    // JobDescription's own Equals. A different instance therefore counts as a
                    // change unless that type defines value equality.
                    if (!object.Equals(this.Entity.JobDescription, value))
                    {
                        this.Entity.JobDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<JobDescription>(() => JobDescription);
                }
            }
        }


        #endregion JOB_DESCRIPTION

        #region PJB_EFOM_REQUIRED

        public bool PJBEFomRequired
        {
            get
            {
                return this.Entity != null ? this.Entity.PJBEFomRequired : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PJBEFomRequired, value))
                    {
                        this.Entity.PJBEFomRequired = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<bool>(() => PJBEFomRequired);
                }
            }
        }

        #endregion PJB_EFOM_REQUIRED

        #region PJB_ORIGIN_SOURCE

        public string PJBOriginSource
        {
            get
            {
                return this.Entity != null ? this.Entity.PJBOriginSource : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PJBOriginSource, value))
                    {
                        this.Entity.PJBOriginSource = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => PJBOriginSource);
                }
            }
        }
        #endregion PJB_ORIGIN_SOURCE


        /// <summary>
        /// Text for a successful save.
        /// </summary>
        private string _saveMessage = "Job saved successfully.";
        /// <summary>
        /// The ...Yes flags mirror entity booleans as they stood when OnInitialised last ran.
        /// Setting a flag does not write back to the entity, and changing the entity does not
        /// update the flag.
        /// </summary>
        private bool _isCriticalityYes = false;
        private bool _isHseAssessmentYes = false;
        private bool _isHeadofDepartmentYes = false;
        private bool _isOfficeApprovalRequiredYes = false;
        /// <summary>
        /// Set through IsAllComponentsCalendarBased. OnIsRoundsJobChanged reads it together with
        /// _isComponentMapped to decide whether switching the rounds flag must first clear mapped
        /// components.
        /// </summary>
        private bool _isAllComponentsCalendarBased;
        private bool _isComponentMapped;
        private bool _isJsaRequiredYes = false;
        private bool _isJsaPermitYes = false;
        private string _jobTypeName;
        private string _jobSubTypeName;
        private string _jobCode;
        private List<ConditionBasedMonitoringParameters> _cbmTestParameters;
        private string _selectedCbmTestParameters;
        /// <summary>
        /// _isRoundsJob and _isCertificatesSelected outrank CbtId and interval type when the
        /// indication type is derived. OnInitialised seeds _isRoundsJob from IndicationtypeId.
        /// </summary>
        private bool _isRoundsJob;
        private bool _isCertificatesSelected;
        /// <summary>
        /// Zero turns off the job name length check in CreateValidationRules. OnInitialised sets it
        /// from global settings, or to 0 when none are loaded.
        /// </summary>
        private int _jobNameMaxLength;
        private bool _isAdditionalParameterEnable;

        /// <summary>
        /// isNew false tells the base class the entity already exists. OnInitialised runs after the
        /// base constructor, so Entity is set by the time the mirror flags are seeded.
        /// </summary>
        public GenericJobDetailViewModel(GenericJobDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a fresh GenericJobDetail flagged as new, then seeds mirror flags and
        /// validation the same way as for an existing entity.
        /// </summary>
        public GenericJobDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GenericJobDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so no validation rules are registered and every mirror flag keeps
        /// its field default.
        /// </summary>
        public GenericJobDetailViewModel()
        {
        }

        /// <summary>
        /// Seeds the mirror flags from the entity and raises a change for each so bindings pick up
        /// the values, then registers validation. SetCopyDetails calls it again to reseed the flags
        /// from the copied entity.
        /// </summary>
        private void OnInitialised()
        {
            if (this.Entity != null)
            {
                _isCriticalityYes = this.Entity.Criticality;
                RaisePropertyChanged(() => this.IsCriticalityYes);

                _isHseAssessmentYes = this.Entity.HSEAssessment;
                RaisePropertyChanged(() => this.IsHseAssessmentYes);

                _isHeadofDepartmentYes = this.Entity.RequiredHODApproval;
                RaisePropertyChanged(() => this.IsHeadofDepartmentYes);

                _isOfficeApprovalRequiredYes = this.Entity.RequiredOfficeApproval;
                RaisePropertyChanged(() => this.IsOfficeApprovalRequiredYes);

                // A job counts as a rounds job purely by its stored indication type. For example,
                // an entity saved with the Rounds key starts with IsRoundsJob true, and so needs a
                // component title to validate.
                _isRoundsJob = this.Entity.IndicationtypeId == WorkOrderIndicationType.Rounds.GetKeyValue();
                RaisePropertyChanged(() => this.IsRoundsJob);

                _isJsaRequiredYes = this.Entity.IsJsaRequired;
                RaisePropertyChanged(() => this.IsJsaRequiredYes);

                _isJsaPermitYes = this.Entity.IsJsaPermit;
                RaisePropertyChanged(() => this.IsJsaPermitYes);

                // GlobalSettings may be null; the limit is then 0 and job names of any length
                // pass.
                this.JobNameMaxLength = VMService.ModuleService.GlobalSettings != null ?VMService.ModuleService.GlobalSettings.JobNameMaxLength : 0;
            }

            // Runs even with no Entity. The rules read the wrapper properties, which give null
            // without an entity, so JobName would then fail as blank.
            CreateValidationRules();
        }     

        /// <summary>
        /// A fuel-oil or lube-oil fluid-analysis CbtId sets the FluidAnalysis type. Any other
        /// value, including empty, sets the indication type to null. A rounds or certificates job
        /// keeps the order of precedence of SetIndicationTypeId.
        /// </summary>
        private void OnCbtIdChanged()
        {
            // Rounds and certificates outrank the CbtId, so the full precedence is re-applied
            // rather than overwriting their type.
            if (_isRoundsJob || _isCertificatesSelected)
            {
                SetIndicationTypeId();
            }
            else if (!string.IsNullOrWhiteSpace(this.CbtId) && (this.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil.GetKeyValue() || this.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil.GetKeyValue()))
            {
                // Fluid analysis applies only for the two fluid-analysis parameter keys, compared
                // as exact strings.
                IndicationtypeId = WorkOrderIndicationType.FluidAnalysis.GetKeyValue();
            }            
            else
            {
                IndicationtypeId = null;
            }


        }
        /// <summary>
        /// Derives the indication type from the schedule interval. With a non-empty interval and
        /// neither rounds nor certificates selected, by-port-stay wins over fluid analysis, which
        /// wins over null. A rounds or certificates job with a non-empty interval keeps its
        /// indication type untouched. An empty or whitespace interval clears the type whatever
        /// flags are set.
        /// </summary>
        private void OnJobIntervalTypeIdChanged()
        {
            if (!string.IsNullOrWhiteSpace(this.JobIntervalTypeId))
            {
                // Reads the IsRoundsJob property where the other methods read the field; both
                // return the same value.
                if (!IsRoundsJob && !_isCertificatesSelected)
                {
                    if (this.JobIntervalTypeId == ScheduleJobIntervalType.ByPortStay.GetKeyValue())
                    {
                        // Port stay takes priority: a fuel-oil CbtId combined with a by-port-stay
                        // interval still yields ByPortStay.
                        IndicationtypeId = WorkOrderIndicationType.ByPortStay.GetKeyValue();
                    }
                    else if (!string.IsNullOrWhiteSpace(this.CbtId) && (this.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil.GetKeyValue() || this.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil.GetKeyValue()))
                    {
                        IndicationtypeId = WorkOrderIndicationType.FluidAnalysis.GetKeyValue();
                    }
                    else
                    {
                        IndicationtypeId = null;
                    }
                }
            }
            else
            {
                // This branch runs for rounds and certificates jobs too. Clearing the interval
                // therefore also clears a Rounds or Certificates indication type until
                // SetIndicationTypeId runs again.
                IndicationtypeId = null;
            }
           
        }

        /// <summary>
        /// Turning JSA off clears IsJsaPermitYes, while turning it on leaves the permit flag as it
        /// was. Listeners are told after the permit flag is cleared, so they see both values
        /// settled.
        /// </summary>
        private void OnIsJsaRequiredChanged()
        {
            if(!this.IsJsaRequired)
            {
                // Only the mirror flag is cleared; the entity's IsJsaPermit keeps its value.
                IsJsaPermitYes = false;
            }
            this.RaiseIsJsaRequiredChanged();
        }

        /// <summary>
        /// Registers the rules that validate JobName and RoundJobComponentTitle. Each rule returns
        /// an error message, or an empty string when the value is valid.
        /// </summary>
        private void CreateValidationRules()
        {
            // The lookup key is only the member name, here JobName, taken from a
            // MaintenanceJobViewModel expression.
            var jobNamePropertyName = PropertyName<MaintenanceJobViewModel>(x => x.JobName);
            // The guard keeps a second OnInitialised run, such as the one from SetCopyDetails,
            // from registering the job name rule twice.
            if (!this.ValidationRules.ContainsKey(jobNamePropertyName))
            {
                AddPropertyValidation(() => this.JobName, () =>
                {
                    if (string.IsNullOrWhiteSpace(JobName))
                    {
                        return "Job name cannot be blank.";
                    }
                    else if (!string.IsNullOrWhiteSpace(JobName) && this.JobNameMaxLength > 0 && JobName.Length > (JobNameMaxLength))
                    {
                        return string.Format("The job name has a maximum character limit of {0}.", JobNameMaxLength);
                    }
                    return string.Empty;
                });
            }

                // The component title is required only while the job is a rounds job. The rule
                // reads IsRoundsJob each time it is evaluated, so toggling the flag changes the
                // outcome without re-registering.
                AddPropertyValidation(() => this.RoundJobComponentTitle, () =>
                {
                    if (IsRoundsJob && string.IsNullOrWhiteSpace(RoundJobComponentTitle))
                    {
                        return "Component title cannot be blank.";
                    }
                    return string.Empty;
                });
        }

        #region IS_ROUNDS_JOB

        /// <summary>
        /// Invokes ApproverRequiredChanged if a subscriber has assigned it.
        /// </summary>
        private void RaiseApprovalRequiredChanged()
        {
            if (this.ApproverRequiredChanged != null)
            {
                this.ApproverRequiredChanged();
            }
        }

        /// <summary>
        /// These are public Action fields, not events: assigning with = replaces any earlier
        /// handler. Each one is invoked through a null-checked Raise helper.
        /// </summary>
        public Action ApproverRequiredChanged;
        public Action IsRoundsJobChanged;
        public Action IsJsaRequiredChanged;
        public Action IsPermitRequiredChanged;

        /// <summary>
        /// Prepares the entity for use as a copy. It reseeds the mirror flags and clears the keys
        /// of nested schedule tasks, their rank mappings, spare parts and interval values, and of
        /// the job interval values. The copy then does not carry the source record's identifiers.
        /// Entity must be set; a nested collection that is null or empty is skipped.
        /// </summary>
        public void SetCopyDetails()
        {
            OnInitialised();
            if (this.Entity.ScheduleTask != null && this.Entity.ScheduleTask.Any())
            {
                foreach (var scheduleTaskItem in this.Entity.ScheduleTask)
                {
                    scheduleTaskItem.PstId = null;
                    if (scheduleTaskItem.TaskMappedRanks != null && scheduleTaskItem.TaskMappedRanks.Any())
                    {
                        foreach (var mappedRankItem in scheduleTaskItem.TaskMappedRanks)
                        {
                            mappedRankItem.TmrId = null;
                        }
                    }
                    if (scheduleTaskItem.TaskSparePart != null && scheduleTaskItem.TaskSparePart.Any())
                    {
                        foreach (var sparePartItem in scheduleTaskItem.TaskSparePart)
                        {
                            sparePartItem.PtsId = null;
                        }
                    }
                    if (scheduleTaskItem.TaskIntervalValue != null && scheduleTaskItem.TaskIntervalValue.Any())
                    {
                        foreach (var IntervalItem in scheduleTaskItem.TaskIntervalValue)
                        {
                            // Interval values drop their parent task key as well as their own.
                            IntervalItem.PstId = null;
                            IntervalItem.PtvId = null;
                        }
                    }

                }
            }
            if (this.Entity.JobIntervalValue != null && this.Entity.JobIntervalValue.Any())
            {
                foreach (var jobInterval in this.Entity.JobIntervalValue)
                {
                    // Job intervals lose both their own key and the job key they pointed to.
                    jobInterval.PjvId = null;
                    jobInterval.PjbId = null;
                }
            }
        }

        /// <summary>
        /// Returns the member name from a lambda such as x =&gt; x.JobName. A value-typed member
        /// like x =&gt; x.IsDeleted is wrapped in a Convert node to fit Func&lt;T, object&gt;, so
        /// the member is then taken from the UnaryExpression operand. Any other body, such as a
        /// method call, ends in an exception rather than a name.
        /// </summary>
        public static string PropertyName<T>(System.Linq.Expressions.Expression<Func<T, object>> expression)
        {
            var body = expression.Body as System.Linq.Expressions.MemberExpression;
            if (body == null) body = ((System.Linq.Expressions.UnaryExpression)expression.Body).Operand as System.Linq.Expressions.MemberExpression;
            return body.Member.Name;
        }

        /// <summary>
        /// Notifies the IsJsaRequiredChanged subscriber, if any. Called from
        /// OnIsJsaRequiredChanged.
        /// </summary>
        private void RaiseIsJsaRequiredChanged()
        {
            if (IsJsaRequiredChanged != null)
            {
                IsJsaRequiredChanged();
            }
        }

        /// <summary>
        /// Invokes IsPermitRequiredChanged when a handler is assigned; Cleanup removes that
        /// handler.
        /// </summary>
        private void RaiseIsPermitRequiredChanged()
        {
            if (this.IsPermitRequiredChanged != null)
            {
                this.IsPermitRequiredChanged();
            }
        }

        /// <summary>
        /// Invokes IsRoundsJobChanged when assigned. It is called only once a rounds change is
        /// accepted, either directly or after the user confirms clearing components.
        /// </summary>
        private void RaiseIsRoundsJobChanged()
        {
            if (this.IsRoundsJobChanged != null)
            {
                this.IsRoundsJobChanged();
            }
        }

        /// <summary>
        /// Handles a switch of the rounds flag, which must already hold the new value. It
        /// re-derives the indication type, then either asks to clear mapped components or announces
        /// the change at once. Messenger.Default.Send calls registered recipients synchronously, so
        /// a recipient of the calendar-based token can update IsAllComponentsCalendarBased before
        /// the check below reads it.
        /// </summary>
        private void OnIsRoundsJobChanged()
        {
            SetIndicationTypeId();
            Messenger.Default.Send(true, "IsAllComponentsCalendarBasedToken");

            // Confirmation is needed only when components are mapped and they are not all calendar
            // based. The answer arrives in OnClearMappedComponentsDialogClosed, so the change is
            // not announced here.
            if (_isComponentMapped && !this.IsAllComponentsCalendarBased)
            {
                VMService.DialogService.Confirm(GetClearMapComponentsDialog());
            }
            else
            {
                // Broadcasts the new flag value to other view models before invoking the local
                // callback.
                Messenger.Default.Send(_isRoundsJob, "RoundsJobChangedToken");
                RaiseIsRoundsJobChanged();
            }
        }

        /// <summary>
        /// Holds the indication type precedence: Rounds, then Certificates, then FluidAnalysis for
        /// a fuel-oil or lube-oil CbtId, else null. Example: a rounds job with a lube-oil CbtId
        /// gets Rounds; turning the rounds flag off with certificates unset then gives
        /// FluidAnalysis. By-port-stay is not part of this order; only OnJobIntervalTypeIdChanged
        /// sets it.
        /// </summary>
        private void SetIndicationTypeId()
        {
            if (_isRoundsJob)
            {
                IndicationtypeId = WorkOrderIndicationType.Rounds.GetKeyValue();
            }
            else if (_isCertificatesSelected)
            {
                IndicationtypeId = WorkOrderIndicationType.Certificates.GetKeyValue();
            }
            else if (!string.IsNullOrWhiteSpace(this.CbtId) && (this.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil.GetKeyValue() || this.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil.GetKeyValue()))
            {
                IndicationtypeId = WorkOrderIndicationType.FluidAnalysis.GetKeyValue();
            }
            else
            {
                IndicationtypeId = null;
            }
        }

        /// <summary>
        /// Builds a Yes/No confirmation whose result goes to OnClearMappedComponentsDialogClosed.
        /// </summary>
        private DialogParameters GetClearMapComponentsDialog()
        {
            return new DialogParameters
            {
                Content = "Mapped Components will get cleared, Do you still want to continue?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnClearMappedComponentsDialogClosed
            };
        }

        /// <summary>
        /// Only an explicit true counts as Yes: comparing the nullable result with object.Equals
        /// means No and a dialog closed without an answer both revert. On Yes, all components are
        /// removed by message and the callback fires. Otherwise the flag returns to its value
        /// before the switch. Either way, the indication type is derived again from the final flag.
        /// </summary>
        private void OnClearMappedComponentsDialogClosed(bool? shouldUnmapAllComponents)
        {
            if (object.Equals(shouldUnmapAllComponents, true))
            {
                Messenger.Default.Send(true, "RemoveAllComponentsToken");
                RaiseIsRoundsJobChanged();
            }
            else
            {
                // Inverting undoes the switch because OnIsRoundsJobChanged ran with the flag
                // already changed; for example, true becomes false again.
                _isRoundsJob = !_isRoundsJob;
                RaisePropertyChanged(() => this.IsRoundsJob);
            }
            SetIndicationTypeId();
        }

        /// <summary>
        /// Turns the rounds flag off quietly: no Messenger tokens, callbacks or confirmation, only
        /// a property change and a fresh indication type. Does nothing when the flag is already
        /// false.
        /// </summary>
        public void SetRoundsJobToNo()
        {
            if (_isRoundsJob)
            {
                _isRoundsJob = false;
                RaisePropertyChanged(() => this.IsRoundsJob);
                SetIndicationTypeId();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns false as soon as any non-deleted schedule task has an interval type other than
        /// ByCalendarMonths; deleted tasks are ignored. A missing entity or task list, or a list
        /// with no live tasks, counts as all calendar based. Example: one live calendar-month task
        /// plus one deleted task of another interval type gives true.
        /// </summary>
        private bool AreAllScheduleTasksCalendarBased()
        {
            if (this.Entity != null && this.Entity.ScheduleTask != null && this.Entity.ScheduleTask.Any(task => !task.IsDeleted && task.JobIntervalTypeId != ScheduleJobIntervalType.ByCalendarMonths.GetKeyValue()))
            {
                return false;
            }
            return true;
        }

        #endregion Private Methods

        /// <summary>
        /// Delegates persistence to SaveGenericJobDetails, passing the entity handed in by the base
        /// class and the caller's cancellation token. The service response is returned as is.
        /// </summary>
        protected override async Task<UpdateResponse<GenericJobDetail>> ExecuteSave(GenericJobDetail entity, CancellationToken token)
        {
            return await base.VMService.DataService.PMSLibraryService.SaveGenericJobDetails(entity, true, token);
        }
        /// <summary>
        /// Empties and drops the test parameter list and detaches three of the callbacks before the
        /// base cleanup. The delegates held in those fields are then no longer called or kept alive
        /// by this view model.
        /// </summary>
        public override void Cleanup()
        {
            if (CbmTestParameters != null)
            {
                CbmTestParameters.Clear();
                CbmTestParameters = null;
            }

            this.IsRoundsJobChanged = null;
            this.IsJsaRequiredChanged = null;
            this.IsPermitRequiredChanged = null;
            base.Cleanup();
        }
        partial void OnPjcIdChanged();
        partial void OnIsJsaPermitChanged();

        /// <summary>
        /// Plain backing-field properties follow from here. Their setters store the value and raise
        /// PropertyChanged, with no equality check, no dirty mark and no write to the entity.
        /// </summary>
        public bool IsCriticalityYes
        {
            get { return _isCriticalityYes; }
            set
            {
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

        /// <summary>
        /// Read by OnIsRoundsJobChanged, together with IsComponentMapped, to decide whether mapped
        /// components must be cleared first.
        /// </summary>
        public bool IsAllComponentsCalendarBased
        {
            get { return _isAllComponentsCalendarBased; }
            set
            {
                _isAllComponentsCalendarBased = value;
                RaisePropertyChanged(() => IsAllComponentsCalendarBased);
            }
        }

        public bool IsJsaRequiredYes
        {
            get { return _isJsaRequiredYes; }
            set
            {
                _isJsaRequiredYes = value;
                RaisePropertyChanged(() => IsJsaRequiredYes);
            }
        }

        public bool IsJsaPermitYes
        {
            get { return _isJsaPermitYes; }
            set
            {
                _isJsaPermitYes = value;
                RaisePropertyChanged(() => IsJsaPermitYes);
            }
        }

        /// <summary>
        /// Cleanup clears this list in place before dropping it, so any other holder of the same
        /// list instance sees it empty.
        /// </summary>
        public List<ConditionBasedMonitoringParameters> CbmTestParameters
        {
            get { return _cbmTestParameters; }
            set
            {
                _cbmTestParameters = value;
                RaisePropertyChanged(() => CbmTestParameters);
            }
        }

        /// <summary>
        /// Stores the flag only. It does not re-derive IndicationtypeId, send messages or ask for
        /// confirmation; OnIsRoundsJobChanged does that.
        /// </summary>
        public bool IsRoundsJob
        {
            get { return _isRoundsJob; }
            set
            {
                _isRoundsJob = value;
                RaisePropertyChanged(() => IsRoundsJob);
            }
        }

        public int JobNameMaxLength
        {
            get { return _jobNameMaxLength; }
            set
            {
                _jobNameMaxLength = value;
                RaisePropertyChanged(() => JobNameMaxLength);
            }
        }

        /// <summary>
        /// Together with IsAllComponentsCalendarBased, this decides whether switching the rounds
        /// flag asks before clearing components.
        /// </summary>
        public bool IsComponentMapped
        {
            get { return _isComponentMapped; }
            set
            {
                _isComponentMapped = value;
                RaisePropertyChanged(() => IsComponentMapped);
            }
        }

        public string JobSubTypeName
        {
            get { return _jobSubTypeName; }
            set
            {
                _jobSubTypeName = value;
                RaisePropertyChanged(() => JobSubTypeName);
            }
        }

        /// <summary>
        /// Changing this does not itself update IndicationtypeId. The new value takes effect the
        /// next time SetIndicationTypeId, OnCbtIdChanged or OnJobIntervalTypeIdChanged runs.
        /// </summary>
        public bool IsCertificatesSelected
        {
            get { return _isCertificatesSelected; }
            set
            {
                _isCertificatesSelected = value;
                RaisePropertyChanged(() => IsCertificatesSelected);
            }
        }

        public string JobTypeName
        {
            get { return _jobTypeName; }
            set
            {
                _jobTypeName = value;
                RaisePropertyChanged(() => JobTypeName);
            }
        }

        public string JobCode
        {
            get { return _jobCode; }
            set
            {
                _jobCode = value;
                RaisePropertyChanged(() => JobCode);
            }
        }

    }
}
