/*
 * Edits one scheduled maintenance task held as the wrapped entity. The entity-backed properties
 * copy edits straight into the entity, mark it dirty and raise change notification. OnInitialised
 * reads the monitoring type and the indication type into job-kind flags. It then builds the spare,
 * crew, third-party and round-reading collections, registers the validation rules and starts
 * loading approvers. Choosing an interval type rebuilds the entity's interval entries, and the
 * On...Changed handlers keep single calendar and counter values in step with those entries.
 * Validate combines the property rules with the counter, spare and man-hour checks, and SetSave
 * folds screen state back into the entity by job kind before it is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PMSLibrary;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PMSLibrary;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
using JobIntervalType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class GenericScheduleTaskViewModel : BaseEntityWrapper<GenericScheduleTask>
    {
        #region Action Delegates

        /// <summary>
        /// Invoked through RaiseExternalChanges whenever the task or one of its child rows becomes
        /// dirty, so that an owning screen can react; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Invoked only through RaiseExtraInfoValuesChanged when a handler is attached; Cleanup
        /// sets it to null along with ExternalChanges.
        /// </summary>
        public Action ExtraInfoValueChanged;
        #endregion

        #region Private Attributes

        private bool _isInitialIntervalLoad = true;
        /// <summary>
        /// True when CbtId equals the fuel oil or lube oil fluid analysis key. OnInitialised sets
        /// it once. It chooses the fluid-analysis branch of SetSave, turns on the oil source, grade
        /// and company validations and gates CanGetParameterList.
        /// </summary>
        private bool _isAnOilJob;
        /// <summary>
        /// Set by OnCertificatesJobChanged and cleared by OnRoundsJobChanged and
        /// OnSelectedJobIntervalChanged. GetIndicationTypeId reads it, and SetIntervalTypes uses it
        /// to limit the offered interval types.
        /// </summary>
        private bool _isCertificatesJob;
        private bool _isCompletionRunningHours;
        private bool _isCompletionRevolution;
        private bool _isCompletionEvents;
        /// <summary>
        /// Together with the two fields below, read by Validate, ValidateMultipleCounters and
        /// ValidateCounters to decide which counter values the component may or must have.
        /// </summary>
        private bool _isComponentRunningHours;
        private bool _isComponentRevolutions;
        private bool _isComponentEvents;
        /// <summary>
        /// Set in OnInitialised from the stored indication type; it is a separate field from
        /// _isCertificatesJob, which the certificate message handler drives.
        /// </summary>
        private bool _isCertificateJob;
        /// <summary>
        /// Crew rows that have a rank. The entity-level rank list is rebuilt from it by
        /// SetSaveForNonCBM, and its hours feed IsAnyManHourZero.
        /// </summary>
        private GenericStaffEditableCollection _staffList;
		/// <summary>
		/// Third-party rows, which are mapped ranks without an RnkId; appended or updated in the
		/// entity by SetSaveForNonCBM.
		/// </summary>
		private GenericThirdPartyStaffCollectionViewModel _thirdPartyList;
		/// <summary>
		/// Spare rows shown on screen; SetSaveForNonCBM matches them to stored parts by PartId.
		/// </summary>
		private LinkGenericSpareCollection _sparesList;
        /// <summary>
        /// True for round jobs. It locks the interval type in UpdateIntervalTypeEnability and takes
        /// top priority in GetIndicationTypeId.
        /// </summary>
        private bool _isRoundJob;
		/// <summary>
		/// One wrapper per stored round-job parameter; each one marks the task dirty on any
		/// property change.
		/// </summary>
		private List<GenericRoundJobParameterViewModel> _roundJobParameters;
        /// <summary>
        /// Grid columns built by SetColumns; SetSaveForNonCBM writes their values back as round-job
        /// parameters.
        /// </summary>
        private SpecialisedObservableCollection<ParameterGenericColumn> _columns;
        private bool _hasExtraInfoChanged;
        /// <summary>
        /// The interval types offered for selection; SetIntervalTypes rebuilds it from
        /// JobIntervalTypeList each time.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _intervalTypes;
        /// <summary>
        /// Selected interval type. SetIntervalTypes writes it directly when reselecting the stored
        /// type; OnSelectedJobIntervalChanged reads it and ignores null.
        /// </summary>
        private MaintenanceAttributeLookup _selectedJobInterval;
        private bool _canUpdateIntervalValues;
        /// <summary>
        /// Read by OnIsApproverRequiredChanged to choose between loading approvers and clearing the
        /// approver.
        /// </summary>
        private bool _isApproverRequired;
        private bool _isCbmEdit;
        /// <summary>
        /// When true, UpdateIntervalTypeEnability disables interval type changes.
        /// </summary>
        private bool _isInViewMode;
        private bool _canUpdateIntervalType;
        private bool _isRunningHoursVisible;
        private bool _isRevolutionVisible;
        private bool _isEventsVisible;
        private bool _isLoaded;
        /// <summary>
        /// True when no monitoring type id is set; OnInitialised computes it once.
        /// </summary>
        private bool _isNonCMTJob;
        private bool? _isValidScheduleTask;
        private List<Lookup> _departmentList;
        private RankLookupControlViewModel _rankLookup;
        private BaseScrollItem<SearchCrewRankResponse> _selectedResponsibility;
        private SpecialisedObservableCollection<Lookup> _approversList;
        /// <summary>
        /// Staff list starts visible and the third-party list hidden; ShowStaffList and
        /// ShowThirdPartyList swap them.
        /// </summary>
        private bool _isStaffListVisible = true;
        private bool _isThirdPartyListVisible;
        /// <summary>
        /// Full list of interval types; SetIntervalTypes copies it, or filters it for certificate
        /// jobs.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        /// <summary>
        /// The interval-kind flags below are set by SetIntervalVisibilities and SetJobIntervalType.
        /// They decide which inputs are validated and which interval entries are read on load.
        /// </summary>
        private bool _isCounterBased;
        private bool _isCalendarBased;
        private bool _isCalendarVsSingleCounter;
        /// <summary>
        /// Also set for calendar-or-multiple-counter, together with _isCalendarBased, so both input
        /// groups apply.
        /// </summary>
        private bool _isMultipleCounter;
        private bool _isRunningHoursRange;
        private bool _isCalendarRange;
        /// <summary>
        /// Value of the single counter for counter and calendar-versus-single-counter intervals;
        /// OnCounterChanged copies it into the counter entry.
        /// </summary>
        private int? _counter;
        private Lookup _selectedCounter;
        private List<Lookup> _counterBasedList;
        /// <summary>
        /// Value of the single calendar interval; OnCalendarChanged copies it into the first live
        /// Months or Weeks entry.
        /// </summary>
        private int? _calendar;
        private Lookup _selectedCalendar;
        private List<Lookup> _calendarBasedList;
        /// <summary>
        /// From and To of a running-hours range. Both are stored in one Hours entry, as
        /// IntervalValue and IntervalToValue.
        /// </summary>
        private int? _runningHoursFromValue;
        private int? _runningHoursToValue;
        /// <summary>
        /// The three multiple-counter values; each has its own interval entry, keyed by PjiId.
        /// </summary>
        private int? _runningHoursValue;
        private int? _revolutionValue;
        private int? _eventsValue;
        /// <summary>
        /// From and To of a calendar range, stored in the calendar entry as IntervalValue and
        /// IntervalToValue.
        /// </summary>
        private int? _calendarFromValue;
        private int? _calendarToValue;
        private bool _isDecriptionOfEventVisible;
        private string _descriptionOfEvent;
        private bool _isParamaterAnalysis;
        private bool _showCMTParameters;
        /// <summary>
        /// Parameter rows for fluid analysis, parameter analysis and vibration; created by
        /// SetOilsParameterList with this view model's ID.
        /// </summary>
        private OilSourceParametersCollection _oilParameterList;
        /// <summary>
        /// Chosen oil grade. Its Identifier is the grade id that GetCMTParameters and
        /// CanGetParameterList need.
        /// </summary>
        private BaseScrollItem<Lookup> _selectedOilGrade;
        private string _parameterAnalysisTaskTemplateId;
        private SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> _oilSourceList;
		private OilGradeTypeLookupControlViewModel _oilGradeTypeLookup;
		private List<Lookup> _analyseByCompanyList;
		private List<Lookup> _cbmTaskTemplates;
		/// <summary>
		/// Command fields are created lazily by their properties and set to null again in Cleanup.
		/// </summary>
		private RelayCommand _getParameterListCommand;
		private RelayCommand _addResourceMappingCommand;
		private RelayCommand _showThirdPartyListCommand;
		private RelayCommand _showStaffListCommand;
		private RelayCommand _addThirdPartyStaffCommand;
		private RelayCommand _viewJobCommand;

		#endregion

		#region Public Properties

		/// <summary>
		/// Every entity-backed property follows the same pattern. Without an entity the getter
		/// returns null (or false) and the setter does nothing at all, not even notify. With an
		/// entity, a differing value is stored and dirty is marked; notification is raised even
		/// when the value is the same.
		/// </summary>
		public string PjbId
        {
            get { return Entity != null ? Entity.PjbId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PjbId);
                }
            }
        }

        /// <summary>
        /// A non-blank PstId marks a stored task. OnInitialised, DeleteOldTaskIntervalValues and
        /// SetSaveForNonCBM branch on it, and each new interval entry copies it.
        /// </summary>
        public string PstId
        {
            get { return Entity != null ? Entity.PstId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        /// <summary>
        /// Passed to the spare collection and used as ComponentId for every grid column built by
        /// SetColumns.
        /// </summary>
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// Needed with PjbId by CanViewJob and passed to the job navigation in ViewJob.
        /// </summary>
        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string JobName
        {
            get { return Entity != null ? Entity.JobName : null; }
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

        public string JobTypeId
        {
            get { return Entity != null ? Entity.JobTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        public string JobTypeShortCode
        {
            get { return Entity != null ? Entity.JobTypeShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

		/// <summary>
		/// The OnJobIntervalTypeIdChanged hook runs only after a real change, after the value is
		/// stored and dirty marked. OnSelectedJobIntervalChanged sets this through the setter, so
		/// picking an interval type reaches the hook too.
		/// </summary>
		public string JobIntervalTypeId
		{
			get { return Entity != null ? Entity.JobIntervalTypeId : null; }
			set
			{
				if (Entity != null)
				{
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
		/// Same pattern as JobIntervalTypeId: OnJobIntervalTypeChanged runs only when the stored
		/// text actually changes.
		/// </summary>
		public string JobIntervalType
		{
			get { return Entity != null ? Entity.JobIntervalType : null; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.JobIntervalType, value))
					{
						Entity.JobIntervalType = value;
						AddConditionalIsDirty();
						OnJobIntervalTypeChanged();
                    }

					RaisePropertyChanged(() => JobIntervalType);
				}
			}
		}

        public string JobClassId
        {
            get { return Entity != null ? Entity.JobClassId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobClassId, value))
                    {
                        Entity.JobClassId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobClassId);
                }
            }
        }

        public string JobScheduleId
        {
            get { return Entity != null ? Entity.JobScheduleId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobScheduleId, value))
                    {
                        Entity.JobScheduleId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobScheduleId);
                }
            }
        }

        public string ScheduleBasedOnId
        {
            get { return Entity != null ? Entity.ScheduleBasedOnId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScheduleBasedOnId, value))
                    {
                        Entity.ScheduleBasedOnId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ScheduleBasedOnId);
                }
            }
        }

		public bool HSEAssessment
        {
            get { return Entity != null ? Entity.HSEAssessment : false; }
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

		public bool RequiredOfficeApproval
        {
            get { return Entity != null ? Entity.RequiredOfficeApproval : false; }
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
		/// OnInitialised copies this into IsApproverRequired once. Later changes reach
		/// IsApproverRequired through the HOD approver message instead.
		/// </summary>
		public bool RequiredHODApproval
        {
            get { return Entity != null ? Entity.RequiredHODApproval : false; }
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
        /// OnIsCriticalChanged runs only on an actual change, after the entity is updated.
        /// </summary>
        public bool IsCritical
        {
            get { return Entity != null ? Entity.IsCritical : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
						OnIsCriticalChanged();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// A change runs OnResponsibleDepartmentIdChanged, which clears the chosen responsibility,
        /// refilters the rank lookup and reloads approvers for the new department.
        /// </summary>
        public string ResponsibleDepartmentId
        {
            get { return Entity != null ? Entity.ResponsibleDepartmentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleDepartmentId, value))
                    {
                        Entity.ResponsibleDepartmentId = value;
                        AddConditionalIsDirty();
						OnResponsibleDepartmentIdChanged();
                    }

                    RaisePropertyChanged(() => ResponsibleDepartmentId);
                }
            }
        }

        public string ResponsibleDepartment
        {
            get { return Entity != null ? Entity.ResponsibleDepartment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleDepartment, value))
                    {
                        Entity.ResponsibleDepartment = value;
                        AddConditionalIsDirty();
						OnResponsibleDepartmentChanged();
                    }

                    RaisePropertyChanged(() => ResponsibleDepartment);
                }
            }
        }

        /// <summary>
        /// OnSelectedRankChanged sets this together with ResponsibleRank; a real change also runs
        /// the OnResponsibleRankIdChanged hook.
        /// </summary>
        public string ResponsibleRankId
        {
            get { return Entity != null ? Entity.ResponsibleRankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleRankId, value))
                    {
                        Entity.ResponsibleRankId = value;
						AddConditionalIsDirty();
						OnResponsibleRankIdChanged();
                    }

                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }

        public string ResponsibleRank
        {
            get { return Entity != null ? Entity.ResponsibleRank : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleRank, value))
                    {
                        Entity.ResponsibleRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ResponsibleRank);
                }
            }
        }

        public string ResponsibleRankShortCode
        {
            get { return Entity != null ? Entity.ResponsibleRankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        Entity.ResponsibleRankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }

        /// <summary>
        /// Validated as required while IsApproverRequired is true. OnIsApproverRequiredChanged
        /// clears it on the entity directly, so that path skips this setter and its hook.
        /// </summary>
        public string ApproverRankId
        {
            get { return Entity != null ? Entity.ApproverRankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRankId, value))
                    {
                        Entity.ApproverRankId = value;
                        AddConditionalIsDirty();
						OnApproverRankIdChanged();
                    }

                    RaisePropertyChanged(() => ApproverRankId);
                }
            }
        }

        public string ApproverRank
        {
            get { return Entity != null ? Entity.ApproverRank : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRank, value))
                    {
                        Entity.ApproverRank = value;
                        AddConditionalIsDirty();
						OnApproverRankChanged();
                    }

                    RaisePropertyChanged(() => ApproverRank);
                }
            }
        }

        public string ApproverRankShortCode
        {
            get { return Entity != null ? Entity.ApproverRankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRankShortCode, value))
                    {
                        Entity.ApproverRankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApproverRankShortCode);
                }
            }
        }

        /// <summary>
        /// OnIsDeletedChanged runs only when the flag actually flips.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
						OnIsDeletedChanged();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string SystemArea
        {
            get { return Entity != null ? Entity.SystemArea : null; }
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

        public string JobType
        {
            get { return Entity != null ? Entity.JobType : null; }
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

        /// <summary>
        /// The monitoring type id. It picks the job kind: blank for an ordinary job, or a fluid
        /// analysis or parameter analysis key. The second constructor assigns it before
        /// OnInitialised reads it.
        /// </summary>
        public string CbtId
        {
             get { return Entity != null ? Entity.CbtId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CbtId, value))
                    {
                        Entity.CbtId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CbtId);
                }
            }
        }

        public string PjcId
        {
            get { return Entity != null ? Entity.PjcId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjcId, value))
                    {
                        Entity.PjcId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PjcId);
                }
            }
        }

        public string PjlId
        {
            get { return Entity != null ? Entity.PjlId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjlId, value))
                    {
                        Entity.PjlId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PjlId);
                }
            }
        }

        public bool? ReportFormRequired
        {
            get { return Entity != null ? Entity.ReportFormRequired : null; }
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

        public bool ReportFormDataMigrationRequired
        {
            get { return Entity != null ? Entity.ReportFormDataMigrationRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportFormDataMigrationRequired, value))
                    {
                        Entity.ReportFormDataMigrationRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportFormDataMigrationRequired);
                }
            }
        }

        public JobDescription JobDescription
        {
            get { return Entity != null ? Entity.JobDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        /// <summary>
        /// Oil source id. GetCMTParameters needs it before loading oil parameters, and
        /// CanGetParameterList needs it to enable the command.
        /// </summary>
        public string MlaSourceId
        {
            get { return Entity != null ? Entity.MlaSourceId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaSourceId, value))
                    {
                        Entity.MlaSourceId = value;
                        AddConditionalIsDirty();
						OnMlaSourceIdChanged();
                    }

                    RaisePropertyChanged(() => MlaSourceId);
                }
            }
        }

        /// <summary>
        /// Set from the grade lookup by OnSelectedOilGradeType. On save it is overwritten from the
        /// selected grade when one exists.
        /// </summary>
        public string GrdId
        {
            get { return Entity != null ? Entity.GrdId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GrdId, value))
                    {
                        Entity.GrdId = value;
                        AddConditionalIsDirty();
						OnGrdIdChanged();
                    }

                    RaisePropertyChanged(() => GrdId);
                }
            }
        }

        public string GrdName
        {
            get { return Entity != null ? Entity.GrdName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GrdName, value))
                    {
                        Entity.GrdName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdName);
                }
            }
        }

        /// <summary>
        /// Analysing company id, required for oil jobs. OnCmpIdChanged runs after a real change.
        /// </summary>
        public string CmpId
        {
            get { return Entity != null ? Entity.CmpId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
						OnCmpIdChanged();
                    }

                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        /// <summary>
        /// Template id for parameter analysis. GetParametersToAnalyse copies it into the parameter
        /// list and loads nothing while it is blank.
        /// </summary>
        public string TtcId
        {
            get { return Entity != null ? Entity.TtcId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TtcId, value))
                    {
                        Entity.TtcId = value;
                        AddConditionalIsDirty();
						OnTtcIdChanged();
                    }

                    RaisePropertyChanged(() => TtcId);
                }
            }
        }


        public string TemplateName
        {
            get { return Entity != null ? Entity.TemplateName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateName, value))
                    {
                        Entity.TemplateName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateName);
                }
            }
        }

        public string CBMType
        {
            get { return Entity != null ? Entity.CBMType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CBMType, value))
                    {
                        Entity.CBMType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CBMType);
                }
            }
        }

		/// <summary>
		/// SetIndicationTypeId writes this on the entity directly and raises notification. That
		/// path bypasses the dirty marking here.
		/// </summary>
		public string MlaIndicationTypeId
        {
            get { return Entity != null ? Entity.MlaIndicationTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIndicationTypeId, value))
                    {
                        Entity.MlaIndicationTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaIndicationTypeId);
                }
            }
        }

        public bool JsaRequired
        {
            get { return Entity != null ? Entity.JsaRequired : false; }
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

        public bool JsaPermitRequired
        {
            get { return Entity != null ? Entity.JsaPermitRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JsaPermitRequired, value))
                    {
                        Entity.JsaPermitRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JsaPermitRequired);
                }
            }
        }

        public string MappedJsaId
        {
            get { return Entity != null ? Entity.MappedJsaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MappedJsaId, value))
                    {
                        Entity.MappedJsaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MappedJsaId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string MakerName
        {
            get { return Entity != null ? Entity.MakerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MakerName);
                }
            }
        }

		#endregion

		#region Constructor
		/// <summary>
		/// Screen model for one scheduled task: its interval rules, crew and third-party hours,
		/// spares, round readings and condition-monitoring setup, all written into the entity by
		/// SetSave.
		/// </summary>
		public GenericScheduleTaskViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new GenericScheduleTask(), context, true, isStartMarkingDirty, true)
        {
			// With the first constructor the entity is new and empty, so every id is blank.
			// Initialisation then takes the ordinary-job path: empty spare, staff and third-party
			// lists, and no stored rank, intervals or parameters.
			OnInitialised();
		}

        /// <summary>
        /// The order matters: job-kind flags are set from CbtId and the indication type before the
        /// child lists, interval lock and validations that depend on them are built.
        /// </summary>
        private void OnInitialised()
        {
			// Staff chosen in the rank mapping dialog come back through the messenger under this
			// view model's ID. AddResourceMapping passes that ID as ParentId.
			Messenger.Default.Register<List<GenericScheduleTaskMappedRank>>(this, ID, UpdateStaffDetails);

			// In the second constructor CbtId is assigned before this runs, so these flags reflect
			// the monitoring type that was passed in.
			_isNonCMTJob = string.IsNullOrWhiteSpace(CbtId);
			// Written to the field and raised by hand, so no setter logic runs during
			// initialisation.
			RaisePropertyChanged(() => IsNonCMTJob);

			if (!string.IsNullOrWhiteSpace(CbtId))
			{
				// Fuel oil and lube oil analysis both count as oil jobs; parameter analysis is a
				// separate kind. ShowCMTParameters is true for either kind.
				_isAnOilJob = CbtId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) || CbtId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters.FluidAnalysisLubeOil);
				_isParamaterAnalysis = CbtId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters.ParameterAnalysis);
				RaisePropertyChanged(() => IsParamaterAnalysis);
				_showCMTParameters = _isParamaterAnalysis || _isAnOilJob;
				RaisePropertyChanged(() => ShowCMTParameters);

				if (!string.IsNullOrWhiteSpace(GrdId))
				{
					// Rebuilds the oil grade selection from the stored id and name, so validation
					// and CanGetParameterList see a grade on load.
					_selectedOilGrade = new BaseScrollItem<Lookup>(new Lookup() { Identifier = GrdId, Description = GrdName });
					RaisePropertyChanged(() => SelectedOilGrade);
				}

				// Started without awaiting. The parameter list fills in after construction
				// finishes.
				var parameterTask = SetOilsParameterList();
			}


			// The rank lookup reports selections through OnSelectedRankChanged and starts filtered
			// by the stored department.
			RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged)
			{
				DepartmentId = ResponsibleDepartmentId
			};

			if (!string.IsNullOrWhiteSpace(PstId))
			{
				// An existing task gets its stored rank as the responsibility, which satisfies the
				// responsibility validation.
				SelectedResponsibility = new BaseScrollItem<SearchCrewRankResponse>()
				{
					Entity = new SearchCrewRankResponse { RankDescription = ResponsibleRank, RankId = ResponsibleRankId }
				};
			}

			if (!string.IsNullOrWhiteSpace(MlaIndicationTypeId))
			{
				// The indication type decides whether this is a round job, which loads the round
				// readings below and locks the interval type.
				_isRoundJob = MlaIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Round);
				RaisePropertyChanged(() => IsRoundJob);
				_isCertificateJob = MlaIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Certificates);
			}

			// Only the two range flags are set here; the other interval flags wait for
			// SetIntervalDetails.
			if (!string.IsNullOrWhiteSpace(Entity.JobIntervalTypeId))
			{
				_isCalendarRange = JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
				RaisePropertyChanged(() => IsCalendarRange);
				_isRunningHoursRange = JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
				RaisePropertyChanged(() => IsRunningHoursRange);
			}

			// Staff, third-party staff and spares exist only for jobs without condition
			// monitoring.
			if (string.IsNullOrWhiteSpace(CbtId))
            {
				// Children are created only if they are missing, and their deletions or updates
				// mark the whole task dirty.
				if (SparesList == null)
				{
					SparesList = new LinkGenericSpareCollection(NavigationContext, PtrId)
					{
						OnSpareDeleted = MakeScheduleTaskDirty,
						OnSparesCollectionUpdated = MakeScheduleTaskDirty
					};
				}

                if (Entity != null && Entity.TaskSparePart != null && Entity.TaskSparePart.Any())
                {
					var spares = new List<GenericScheduleTaskSparePartViewModel>();

					// Spares flagged deleted in the entity are skipped, so they never appear on
					// screen.
					foreach (var spare in Entity.TaskSparePart.Where(x => !x.IsDeleted))
					{
						// Each spare view model wraps a new part object built from the stored
						// fields, not the stored part itself.
						var sp = new GenericScheduleTaskSparePartViewModel(new GenericScheduleTaskSparePart { PartId = spare.PartId, PartName = spare.PartName, MakerReferenceNo = spare.MakerReferenceNo, PartNo = spare.PartNo, QuantityNeeded = spare.QuantityNeeded, VivId = spare.VivId, MeasurUnit = spare.MeasurUnit, NumberFitted = spare.NumberFitted, IsRenewSpares = spare.IsRenewSpares }, NavigationContext, true);
						// An edit to a single spare row also marks the task dirty and notifies the
						// owner.
						sp.ExternalChanges += MakeScheduleTaskDirty;
						spares.Add(sp);
					}

					SparesList.AddRequiredSpares(spares);
				}

				if (StaffList == null)
				{
					StaffList = new GenericStaffEditableCollection(NavigationContext);
				}
                // Stored ranks load only for a stored task. Each row reports hour and cost edits
                // through OnManHoursAndCostValueChanged.
                if (!string.IsNullOrWhiteSpace(PstId) && Entity != null && Entity.TaskMappedRanks != null && Entity.TaskMappedRanks.Any())
				{
					// Mapped ranks with an RnkId are crew. Those without one are third-party
					// staff, listed below.
					StaffList.AddMappedRankList(Entity.TaskMappedRanks
						.Where(x => !x.IsDeleted && !string.IsNullOrWhiteSpace(x.RnkId))
						.Select(x => new GenericScheduleTaskMappedRankViewModel(x, NavigationContext)
						{
							ExternalChanges = OnManHoursAndCostValueChanged
						})
						.ToList());
				}

				if (ThirdPartyList == null)
				{
					ThirdPartyList = new GenericThirdPartyStaffCollectionViewModel(NavigationContext);
				}
				if (!string.IsNullOrWhiteSpace(PstId) && Entity != null && Entity.TaskMappedRanks != null && Entity.TaskMappedRanks.Any())
				{
					ThirdPartyList.AddMappedThirdPartyList(Entity.TaskMappedRanks
						.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.RnkId))
						.Select(x => new GenericScheduleTaskMappedRankViewModel(x, NavigationContext)
						{
							ExternalChanges = OnManHoursAndCostValueChanged
						})
						.ToList());
				}
			}

			// Round readings are loaded only for round jobs that have stored parameters.
			if (_isRoundJob)
			{
				if (Entity.RoundJobParameters != null && Entity.RoundJobParameters.Any())
				{
					if (RoundJobParameters == null)
					{
						RoundJobParameters = new List<GenericRoundJobParameterViewModel>();
					}

					Entity.RoundJobParameters.ForEach(parameter =>
					{
						var gen = new GenericRoundJobParameterViewModel(parameter, NavigationContext);
						// Any edit to a round-job reading marks the task dirty.
						gen.PropertyChanged += (sender, e) =>
						{
							MakeScheduleTaskDirty();
						};
						RoundJobParameters.Add(gen);
					});
				}

			}

			// Runs after _isRoundJob is known, since a round job locks the interval type.
			UpdateIntervalTypeEnability();

			// An approver is required exactly when HOD approval is required.
			IsApproverRequired = RequiredHODApproval;
			// The rules are lambdas that read the flags each time validation runs, so later flag
			// changes still take effect.
			CreateValidations();
			// Started without awaiting. It returns straight away when no department is set.
			var task = GetApproverList();
		}

		/// <summary>
		/// Runs only on a real department change, from the ResponsibleDepartmentId setter.
		/// </summary>
		private void OnResponsibleDepartmentIdChanged()
		{
			// Before OnInitialised creates the lookup, only the approvers are reloaded.
			if (RankLookup != null)
			{
				// Changing department clears the chosen rank, since the rank list is filtered by
				// department.
				SelectedResponsibility = null;
				RankLookup.DepartmentId = ResponsibleDepartmentId;
			}


			// Approvers depend on the department, so they are reloaded.
			var task = GetApproverList();
		}

		#region Commands

		public RelayCommand GetParametersCommand
		{
			get
			{
				// Can-execute is evaluated again whenever RaiseCommandChanges runs, for example
				// after the oil grade changes.
				return _getParameterListCommand ?? (_getParameterListCommand = new RelayCommand(GetParameterList, CanGetParameterList));
			}
		}

		public RelayCommand AddResourceMappingCommand
		{
			get
			{
				// Opens the rank mapping dialog; the result comes back through the messenger to
				// UpdateStaffDetails.
				return _addResourceMappingCommand ?? (_addResourceMappingCommand = new RelayCommand(AddResourceMapping));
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

		public RelayCommand AddThirdPartyStaffCommand
		{
			get
			{
				// Opens the third-party dialog with UpdateThirdPartyStaffDetails as its callback.
				return _addThirdPartyStaffCommand ?? (_addThirdPartyStaffCommand = new RelayCommand(AddThirdPartyStaff));
			}
		}

		public RelayCommand ViewJobCommand
		{
			get
			{
				// Enabled only while both PjbId and PgrId are set.
				return _viewJobCommand ?? (_viewJobCommand = new RelayCommand(ViewJob, CanViewJob));
			}
		}
		#endregion

		/// <summary>
		/// Wraps an existing task for a given monitoring type and indication type.
		/// </summary>
		public GenericScheduleTaskViewModel(GenericScheduleTask entity, INavigationContext context, string cmtTaskId, string mldIndicationTypeId) : base(entity, context, false, true)
        {
            // Only this constructor registers these three tokens. They carry HOD approval,
            // round-job and certificate-job switches from other views.
            Messenger.Default.Register<bool>(this, "GenericApproverRequired", HODApproverRequired);
            Messenger.Default.Register<bool>(this, "RoundsJobChangedToken", OnRoundsJobChanged);
            Messenger.Default.Register<bool>(this, "CertificateJobChangedToken", OnCertificatesJobChanged);
            

            // A stored task already has a PstId, so its presence marks an edit of an existing
            // condition-monitoring task.
            IsCbmEdit = !string.IsNullOrWhiteSpace(PstId);
            // Must be set before OnInitialised, which branches on CbtId and the indication type.
            CbtId = cmtTaskId;
            // Written straight to the entity. Unlike CbtId above, this skips the setter's dirty
            // marking and notification.
            Entity.MlaIndicationTypeId = mldIndicationTypeId;

            // Example: a stored fluid analysis task with a lube oil CbtId becomes an oil job. It
            // skips the staff and spare lists and starts loading oil parameters.
            OnInitialised();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Builds one result from four checks: the two-counter rule, each live spare's own
        /// validation, positive man-hours, and the registered property rules. IsValidScheduleTask
        /// holds the same result for binding.
        /// </summary>
        public override bool Validate()
        {
			// Starts true, so the check passes whenever the multiple-counter rule does not apply.
			var isTwoCountersEntered = true;

            var areIntervalsValid = true;

            // Reset to true first, so a stale false from an earlier run is not kept while
            // validation is running.
            IsValidScheduleTask = true;

            // The two-counter rule applies only to multiple-counter intervals on a component that
            // has at least one counter type. Otherwise every counter being empty is allowed here.
            if (IsMultipleCounter && ((_isComponentEvents || _isComponentRevolutions) || _isComponentRunningHours))
                isTwoCountersEntered = CheckTwoCountersFilled();

            var isSparesValid = true;

            // Spares are checked only when at least one is not deleted; deleted ones are left out.
            if (_sparesList != null && _sparesList.Any(spare => !spare.IsDeleted))
			{
				// Validate runs before the && with the running result, so every remaining spare is
				// checked and shows its own errors, not just the first invalid one.
				_sparesList.Where(spare => !spare.IsDeleted).ToList().ForEach(spare => isSparesValid = spare.Validate() && isSparesValid);
			}

			// Runs before the combined result, so the hours alert shows even when other checks
			// fail.
			var isManHourValid = !IsAnyManHourZero();

            // base.Validate() is evaluated first, so property validations always run even when a
            // counter or spare check already failed.
            IsValidScheduleTask = base.Validate() && isTwoCountersEntered && areIntervalsValid && isSparesValid && isManHourValid;
			// Example: multiple-counter interval on a component with running hours, only hours
			// filled. CheckTwoCountersFilled counts two empty counters and returns false, so the
			// result is false whatever the other checks give.
			return IsValidScheduleTask.Value;
		}

		/// <summary>
		/// Refreshes the parameter command first, then lets the base refresh its own commands.
		/// </summary>
		protected override void RaiseCommandChanges()
		{
			if (GetParametersCommand != null)
			{
				GetParametersCommand.RaiseCanExecuteChanged();
			}
			base.RaiseCommandChanges();
		}

		/// <summary>
		/// Returns true when any staff row not deleted, or any third-party row, has hours of zero or below. Negative
		/// hours count too. The alert is shown here, so Validate needs no message of its own for
		/// this case.
		/// </summary>
		private bool IsAnyManHourZero()
		{
			if ((StaffList != null && StaffList.Any(rank => !rank.IsDeleted && rank.ManHours <= 0)) || (ThirdPartyList != null && ThirdPartyList.Any(rank => rank.ManHours <= 0)))
			{
				VMService.DialogService.AlertOnUI(MessageType.Error, "Hours should be greater than 0.");
				return true;
			}

			return false;
		}

        /// <summary>
        /// Sends the dialog the live crew rows only, as their entities together with the department
        /// and this view model's ID.
        /// </summary>
        private void AddResourceMapping()
        {
            List<GenericScheduleTaskMappedRankViewModel> staffs=null;
			if (StaffList != null && StaffList.Any(staff => !staff.IsDeleted))
			{
				// Deleted rows are left out, so the dialog shows only current staff.
				staffs = new List<GenericScheduleTaskMappedRankViewModel>(StaffList.Where(staff => !staff.IsDeleted));
			}
            else
            {
				staffs = new List<GenericScheduleTaskMappedRankViewModel>();
			}

            // The dialog receives copies of the live staff entities and returns its result under
            // ParentId.
            var objectDic = new Dictionary<string, object>
            {
                {"StaffList", staffs.Select(x=>x.Entity).ToList() },
                {"DeparementId",ResponsibleDepartmentId },
                { "ParentId", ID }
		    };
			// The dialog is expected to send its list back on the ID channel registered in
			// OnInitialised.
			VMService.ModuleNavigationService.Common.NavigateMapGenericRanksDialog(NavigationContext,objectDic);
        }

		private void AddThirdPartyStaff()
		{
			VMService.ModuleNavigationService.Common.NavigateGenericScheduleTaskAddThirdPartyDialog(NavigationContext, UpdateThirdPartyStaffDetails);
		}


		/// <summary>
		/// Messenger handler for the rank mapping dialog. A null or empty list deletes all staff;
		/// any other list is merged row by row.
		/// </summary>
		private void UpdateStaffDetails(List<GenericScheduleTaskMappedRank> addedStaff)
		{
			// Guards the case where the list was never built, for example for a monitoring job.
			if (StaffList == null)
			{
				StaffList = new GenericStaffEditableCollection(NavigationContext);
			}

			// An empty or null result means every staff row was removed in the dialog.
			if (addedStaff == null || !addedStaff.Any())
			{
				DeleteAllStaff();
			}
			else if (addedStaff.Any())
            {
                AddNewStaff(addedStaff);
			}

			// Staff changes always end with the task marked dirty and the owner notified.
			OnManHoursAndCostValueChanged();
        }

		/// <summary>
		/// Callback of the third-party dialog. A null result adds no row, but the counts, totals
		/// and select-all state are still refreshed.
		/// </summary>
		private void UpdateThirdPartyStaffDetails(GenericScheduleTaskMappedRank addedThirdStaff)
		{
			if (ThirdPartyList == null)
			{
				ThirdPartyList = new GenericThirdPartyStaffCollectionViewModel(NavigationContext);
			}

			if(addedThirdStaff != null)
			{
				// Each added person becomes a mapped-rank row without an RnkId, which marks it as
				// third-party when saving.
				ThirdPartyList.AddMappedRank(new GenericScheduleTaskMappedRankViewModel(addedThirdStaff, NavigationContext));
			}

			// Row counts and total hours are recomputed after every add, as is the select-all
			// state.
			ThirdPartyList.UpdateRowCounts();
			ThirdPartyList.UpdateTotalManHours();
			ThirdPartyList.IsSelectAllThirdParty = false;

			OnManHoursAndCostValueChanged();
		}

		/// <summary>
		/// Merges the dialog's rows into StaffList. A row that matches a live row updates it; any
		/// other row is added.
		/// </summary>
		private void AddNewStaff(List<GenericScheduleTaskMappedRank> addedStaff)
		{
			foreach (var staff in addedStaff)
			{
                if (StaffList.Any())
                {
					// Returned staff are matched by TmrId and rank. New rows have a null TmrId, so
					// they match on rank alone.
					var mappedStaff = StaffList.FirstOrDefault(x => x.TmrId == staff.TmrId && x.RnkId == staff.RnkId && !x.IsDeleted);
                    if (mappedStaff != null)
                    {
						// A returned row marked deleted only flags the match. Otherwise only its
						// hours are copied, so other fields of the matched row stay as they were.
						if (staff.IsDeleted)
                        {
							mappedStaff.IsDeleted = staff.IsDeleted;
                        }
                        else
                        {
							mappedStaff.ManHours = staff.ManHours;
                        }

						// Counts and total hours are refreshed after each update to a matched row.
						StaffList.UpdateRowCounts();
						StaffList.UpdateTotalManHours();
                    }
                    else
                    {
						// An unmatched row is added as a new wrapper around the returned entity.
						StaffList.AddMappedRank(new GenericScheduleTaskMappedRankViewModel(staff, NavigationContext));
					}
				}
                else
                {
					StaffList.AddMappedRank(new GenericScheduleTaskMappedRankViewModel(staff, NavigationContext));
				}

				// Select-all is reset after every returned row, so the grid does not keep a stale
				// select-all tick.
				StaffList.IsSelectAllStaff = false;
			}
		}

		/// <summary>
		/// Does nothing when the list is empty, so an empty dialog result on a task without staff
		/// does not mark it dirty.
		/// </summary>
		private void DeleteAllStaff()
		{
            if (StaffList.Any())
            {
				// Rows are flagged deleted rather than removed, so persisted mappings can be
				// deleted on save.
				StaffList.ToList().ForEach(staff => staff.IsDeleted = true);
				// Both the staff list and the task are marked dirty; MakeScheduleTaskDirty also
				// notifies the owner.
				StaffList.AddIsDirty();
				AddIsDirty();
				MakeScheduleTaskDirty();
			}
        }

		/// <summary>
		/// Builds the grade lookup for the three grade types listed, then loads the oil source,
		/// company and template dropdowns.
		/// </summary>
		public async Task SetUpFluidAnalysisData()
		{
			var oilGradeTypes = new List<OillGradeTypeSpecification>
			{
				OillGradeTypeSpecification.CrankHousOil,
				OillGradeTypeSpecification.HydraulicOil,
				OillGradeTypeSpecification.SystemOil
			};
			OilGradeTypeLookup = new OilGradeTypeLookupControlViewModel(NavigationContext, oilGradeTypes, null);
			await GetFluidAnalysisDropdowns();
		}

		/// <summary>
		/// Copies the chosen grade's Identifier into GrdId, or clears GrdId when nothing is chosen.
		/// It then refreshes command state so GetParametersCommand follows the grade.
		/// </summary>
		private void OnSelectedOilGradeType(BaseScrollItem<Lookup> selectedOilGradeType)
		{
			if (selectedOilGradeType != null && selectedOilGradeType.Entity != null)
			{
				GrdId = selectedOilGradeType.Entity.Identifier;
			}
			else
			{
				GrdId = null;
			}
			RaiseCommandChanges();
		}

		/// <summary>
		/// Marks the screen busy for the whole load. The finally block removes the busy mark even
		/// when a lookup throws.
		/// </summary>
		private async Task GetFluidAnalysisDropdowns()
		{
			AddIsBusy();
			// The previous token is released before a new one is created, so an earlier dropdown
			// load cannot overwrite a newer one.
			ReleaseCurrentCancelationToken();
			// The same token is passed to all three lookups, so one cancellation stops them
			// together.
			var token = CreateCurrentCancelationToken();

			try
			{
				// The three lookups load in parallel. A cancelled call is swallowed, so its list
				// just stays unset.
				await Task.WhenAll(GetFuelOilSourceList(token), GetAnalyseByCompanyList(token), GetParameterTaskTemplates(token));
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// Loads the oil sources for the job's oil type into OilSourceList.
		/// </summary>
		private async Task GetFuelOilSourceList(CancellationToken token)
		{
			List<MaintenanceAttributeLookup> oilSourceList = null;
			// The fuel oil job type reads fuel oil sources. Every other job reaching here reads
			// lube oil sources.
			var lookupCodes = new List<MaintenanceAttributeLookupCode>
			{
				CbtId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) ? MaintenanceAttributeLookupCode.FuelOilSource : MaintenanceAttributeLookupCode.LubeOilSource
			};

			try
			{
				// Cancellation leaves the local list null, so the check below keeps the previous
				// OilSourceList.
				oilSourceList = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCodes, token);
			}
			catch (OperationCanceledException)
			{ }

			// OilSourceList is replaced only when the lookup returns items, so an empty or
			// cancelled result keeps the previous list.
			if (oilSourceList != null && oilSourceList.Any())
			{
				OilSourceList = new SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel>(NavigationContext, oilSourceList.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)));
			}
		}

		/// <summary>
		/// Unlike the oil source list, whatever the service returns is assigned, even an empty
		/// result. Only cancellation keeps the old value.
		/// </summary>
		private async Task GetAnalyseByCompanyList(CancellationToken token)
		{
			try
			{
				AnalyseByCompanyList = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisCompanies(token);
			}
			catch (OperationCanceledException)
			{ }
		}


		/// <summary>
		/// Skips the call when no monitoring type is set, leaving CbmTaskTemplates as it was.
		/// </summary>
		public async Task GetParameterTaskTemplates(CancellationToken token)
		{
			try
			{
                if (!string.IsNullOrWhiteSpace(CbtId))
                {
					CbmTaskTemplates = await VMService.DataService.VesselServiceCoreAPI.GetCBMTaskTemplate(CbtId, token);
				}
			}
			catch (OperationCanceledException)
			{ }
		}

		/// <summary>
		/// The interval flags are set first, then the offered types, then the stored values are
		/// loaded into the inputs.
		/// </summary>
		public void SetIntervalDetails()
		{
			SetJobIntervalType();
			SetIntervalTypes();
			
			// Stored values load only when the entity has interval entries; otherwise the inputs
			// keep whatever they hold.
			if (Entity != null && Entity.TaskIntervalValue != null && Entity.TaskIntervalValue.Any())
			{
				SetScheduleTaskIntervalValues();
			}
		}

		/// <summary>
		/// Builds one grid column per parameter definition and fills in any saved reading. A null
		/// or empty list leaves Columns empty.
		/// </summary>
		public void SetColumns(List<ParameterGenericColumn> parameters)
		{
			if (Columns == null)
			{
				Columns = new SpecialisedObservableCollection<ParameterGenericColumn>(NavigationContext);
			}

			// Columns are rebuilt each time, so a repeated call does not duplicate them.
			Columns.Clear();

			if (parameters != null && parameters.Any())
            {
                parameters.ForEach(parameter =>
                {
					// Each column copies the definition's settings but always takes this task's
					// PtrId as ComponentId.
					var col = new ParameterGenericColumn(NavigationContext)
					{
						RjpId = parameter.RjpId,
						SequenceNumber = parameter.SequenceNumber,
						IsReadOnly = parameter.IsReadOnly,
						Header = parameter.Header,
						JobId = parameter.JobId,
						ComponentId = PtrId,
						ScheduleTaskId = parameter.ScheduleTaskId,
						Identifier = parameter.Identifier,
						IsColumnVisible = parameter.IsColumnVisible,
						DataTypeId = parameter.DataTypeId,
						TextAlignment = parameter.TextAlignment,
						OnParameterValueChanged = parameter.OnParameterValueChanged,
					};

                    if (Entity.RoundJobParameters != null && Entity.RoundJobParameters.Any())
                    {
						// A saved reading is restored into the column by matching RjpId.
						var rjp = Entity.RoundJobParameters.FirstOrDefault(x => x.RjpId == parameter.RjpId);
						if(rjp != null)
						{
							// The saved text goes into both the value and the bound member, so the
							// grid shows it at once.
							col.ParameterValue = rjp.ParameterValue;
							col.DataMemberBinding = rjp.ParameterValue;
						}

					}

					Columns.Add(col);
				});
            }
		}

		/// <summary>
		/// Applies a new interval type to the entity. It sets the type id and recomputes the range
		/// flags and indication type. Then it replaces the interval entries, updates the input
		/// flags and clears the inputs.
		/// </summary>
		private void OnSelectedJobIntervalChanged()
		{
			// A null selection leaves the entity and inputs untouched.
			if (_selectedJobInterval == null)
			{ 
                return; 
            }

			// Goes through the setter, so a different id marks dirty and runs the type id hook.
			JobIntervalTypeId = _selectedJobInterval.AttributeId;

            // Ensures the entry list exists before the steps below add to it or remove from it.
            if (Entity != null && Entity.TaskIntervalValue == null)
            {
				Entity.TaskIntervalValue = new List<GenericScheduleTaskIntervalValue>();
			}
			
			// With this flag cleared, GetIndicationTypeId below cannot return the certificate
			// type; a round job still keeps its type.
			_isCertificatesJob = false;


			if (!string.IsNullOrWhiteSpace(Entity.JobIntervalTypeId))
			{
				_isCalendarRange = Entity.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
				RaisePropertyChanged(() => IsCalendarRange);

				_isRunningHoursRange = JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
				RaisePropertyChanged(() => IsRunningHoursRange);
			}
            // Example: a stored task goes from Calendar to Counter. Its saved calendar entry is
            // flagged deleted and one blank counter entry is added; the counter type is filled in
            // later when a counter is chosen.
            SetIndicationTypeId();
            DeleteOldTaskIntervalValues();
            SetIntervalVisibilities();
            CreateNewTaskIntervalValues();
            SetOldValuesToNull();
			UpdateCompletionCountersVisibility();

            // Broadcast so other views can recheck whether all components are calendar based.
            Messenger.Default.Send<bool>(true,"IsAllComponentsCalendarBasedToken");
		}
        /// <summary>
        /// Turns the selected interval type into input flags. Each flag is true only for its own
        /// type, except for the combined type handled below.
        /// </summary>
        private void SetIntervalVisibilities()
		{
			// Hidden until an events counter or event type is chosen again.
			IsDecriptionOfEventVisible = false;

			IsCalendarBased = SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar);
			IsCalendarVsSingleCounter = SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarVsSingleCounter);
			IsCounterBased = SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Counter);
			IsMultipleCounter = SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounter);
			IsRunningHoursRange = SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
			IsCalendarRange = SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);

			// Calendar-or-multiple-counter shows both the calendar inputs and the three counter
			// inputs.
			if (SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounter))
			{
				IsCalendarBased = true;
				IsMultipleCounter = true;
			}
		}
		/// <summary>
		/// Stores the computed indication type straight on the entity, then raises notification so
		/// bindings update.
		/// </summary>
		private void SetIndicationTypeId()
		{
			if (Entity != null)
			{
				Entity.MlaIndicationTypeId = GetIndicationTypeId();
				RaisePropertyChanged(() => MlaIndicationTypeId);
			}
		}
		/// <summary>
		/// The order sets priority: round, then certificates, then condition-based, then fluid
		/// analysis. Any other job gets no indication type (null).
		/// </summary>
		private string GetIndicationTypeId()
		{
			if (_isRoundJob)
			{
				return EnumsHelper.GetKeyValue(WorkOrderIndicationType.Round);
			}
			if (_isCertificatesJob)
			{
				return EnumsHelper.GetKeyValue(WorkOrderIndicationType.Certificates);
			}
			if (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ConditionBased))
			{
				return EnumsHelper.GetKeyValue(WorkOrderIndicationType.ConditionBased);
			}
			if(CbtId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) || CbtId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters.FluidAnalysisLubeOil))
			{
				return EnumsHelper.GetKeyValue(WorkOrderIndicationType.FluidAnalysis);
			}

			return null;
		}
		/// <summary>
		/// Clears the entry list before CreateNewTaskIntervalValues adds entries for the new
		/// interval type.
		/// </summary>
		private void DeleteOldTaskIntervalValues()
		{
			// Saved interval values, identified by PtvId, are only flagged deleted on a saved task
			// so the deletion can be persisted. Unsaved entries without PtvId are simply dropped
			// below.
			if (!string.IsNullOrWhiteSpace(PstId) && Entity.TaskIntervalValue.Any(task => !task.IsDeleted && !string.IsNullOrWhiteSpace(task.PtvId)))
			{
				// Example: on a stored task, an entry with PtvId p1 is flagged deleted and kept,
				// and an entry without PtvId is removed. On a task without PstId, entries with a
				// PtvId are left live.
				foreach (var interval in Entity.TaskIntervalValue.Where(task => !task.IsDeleted && !string.IsNullOrWhiteSpace(task.PtvId)))
				{
					interval.IsDeleted = true;
				}
			}

			// Iterates over a copy because entries are removed from the list being looped.
			var newTaskIntervalValues = Entity.TaskIntervalValue.ToList();

			foreach (var interval in newTaskIntervalValues.Where(task => string.IsNullOrWhiteSpace(task.PtvId)))
            {
				Entity.TaskIntervalValue.Remove(interval);
			}
        }

        /// <summary>
        /// Adds the empty entries the new interval type needs. Each one carries PstId to tie it to
        /// this task.
        /// </summary>
        private void CreateNewTaskIntervalValues()
		{
			var selectedJobInterval = SelectedJobInterval.AttributeId;

			// Calendar, calendar-or-multiple-counter, calendar-versus-single-counter and calendar
			// range each get one calendar entry. Its unit is filled in later when a calendar type
			// is chosen.
			if (selectedJobInterval == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar) || selectedJobInterval == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounter) || selectedJobInterval == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarVsSingleCounter) || selectedJobInterval == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange))
			{
				Entity.TaskIntervalValue.Add(new GenericScheduleTaskIntervalValue { IsCalenderBased = true, PstId = PstId });
			}

			// Calendar-versus-single-counter reaches both blocks, so it ends up with one calendar
			// and one counter entry. Multiple-counter types get no entry here; they are added per
			// counter by AddTaskIntervalToMultipleCounter.
			if (selectedJobInterval == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Counter) || selectedJobInterval == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarVsSingleCounter))
			{
				Entity.TaskIntervalValue.Add(new GenericScheduleTaskIntervalValue { IsCalenderBased = false, PstId = PstId });
			}

			if (selectedJobInterval == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange))
			{
				// A running-hours range is stored as a single Hours entry. It holds From in
				// IntervalValue and To in IntervalToValue.
				Entity.TaskIntervalValue.Add(new GenericScheduleTaskIntervalValue { IsCalenderBased = false, PjiId = EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours), IntervalType = EnumsHelper.GetDescription(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours), PstId = PstId });
			}

			// Condition-based intervals get no entry and hide all three counter inputs.
			if (SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ConditionBased))
			{
				IsEventsVisible = false;
                IsRevolutionVisible = false;
                IsRunningHoursVisible = false;
			}
		}
		/// <summary>
		/// Goes through the public setters, so each cleared input raises its own change
		/// notification.
		/// </summary>
		private void SetOldValuesToNull()
		{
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
		}
		/// <summary>
		/// Offers interval types that depend on the job kind and reselects the stored type.
		/// JobIntervalTypeList must be loaded first, because the certificate branch filters it.
		/// </summary>
		private void SetIntervalTypes()
		{
            if (IntervalTypes == null)
			{
				IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
            }
            else
            {
				// The old collection is emptied and dropped before a fresh one is built from the
				// current job flags.
				IntervalTypes.Clear();
				IntervalTypes = null;
            }
			

			if (_isCertificatesJob)
			{
				// Certificate jobs may use only calendar or calendar-range intervals.
				var certiIntervals = JobIntervalTypeList.Where(x => x.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar) || x.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange));
				IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
				IntervalTypes.AddRange(certiIntervals);
			}
			else
			{
				// Other jobs are offered the full list.
				IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, JobIntervalTypeList);
			}

			// Written to the field so the stored interval is reselected without going through the
			// property setter. Null when the stored type is not in the offered list.
			_selectedJobInterval = IntervalTypes.FirstOrDefault(x => x.AttributeId == JobIntervalTypeId);
			RaisePropertyChanged(() => SelectedJobInterval);
		}

		/// <summary>
		/// Copies screen state into the entity by job kind: no monitoring type, fluid analysis, or
		/// parameter analysis.
		/// </summary>
		public void SetSave()
		{
			// Empty multiple counters are pruned first, for every job kind, before the
			// kind-specific save.
			SetTaskIntervalValuesForSave();

			// Any other monitoring type gets only the interval pruning above; SetSaveForVibration
			// is a separate public entry point.
			if (string.IsNullOrWhiteSpace(CbtId))
			{
				// save data when its non cmt
				SetSaveForNonCBM();
			}
			else if (_isAnOilJob)
			{
				// save data for fluid analysis
				SetSaveForFluidAnalysis();
			}
			else if (CbtId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters.ParameterAnalysis))
			{
				// save data for parameter analysis
				SaveParameterAnalysisList();
			}
		}

		/// <summary>
		/// Merges the screen parameters into the entity. Example: the entity has c1 and c2, and the
		/// screen has c1 plus one new row. Then c2 is flagged deleted, c1 is updated, and the new
		/// row's entity is added.
		/// </summary>
		private void SaveParameterAnalysisList()
		{
			// An empty or missing screen list leaves the stored parameters untouched.
			if (OilParameterList != null && OilParameterList.Any())
			{
				if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any())
				{
					DeleteOldParameters(OilParameterList.ToList());

					foreach (var parameter in OilParameterList)
					{
						if (!string.IsNullOrWhiteSpace(parameter.CtvId))
						{
							UpdateExistingParameter(parameter);
						}
						else
						{
							Entity.CBMTaskParameterValue.Add(parameter.Entity);
						}
					}
				}
				else
				{
					// With no stored parameters, the list is replaced by the screen rows' own
					// entity objects.
					Entity.CBMTaskParameterValue = new List<CBMTaskParameterValue>();
					Entity.CBMTaskParameterValue.AddRange(OilParameterList.Select(x => x.Entity));
				}
			}
		}

		/// <summary>
		/// Saves the grade and the parameters first, then recomputes the indication type. This
		/// gives fluid analysis unless a round, certificate or condition-based type comes first.
		/// </summary>
		private void SetSaveForFluidAnalysis()
		{
			if (Entity != null)
			{
				SaveFuelAndLubeOilAnalysisExtraInfo();
				SaveFuelAndLubeOilParameterList();
				SetIndicationTypeId();
			}
		}

		/// <summary>
		/// The grade id and name are copied only when a grade is selected. Otherwise the stored
		/// values remain.
		/// </summary>
		private void SaveFuelAndLubeOilAnalysisExtraInfo()
		{
			if (_selectedOilGrade != null && _selectedOilGrade.Entity != null)
			{
				Entity.GrdId = _selectedOilGrade.Entity.Identifier;
				Entity.GrdName = _selectedOilGrade.Entity.Description;
			}
		}
		/// <summary>
		/// Uses the same merge as parameter analysis. Only the empty-entity branch is delegated to
		/// InitialiseFuelAndLubeOilParameterList.
		/// </summary>
		private void SaveFuelAndLubeOilParameterList()
		{
			if (OilParameterList != null && OilParameterList.Any())
			{
				if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any())
				{
					DeleteOldParameters(OilParameterList.ToList());

					foreach (var parameter in OilParameterList)
					{
						if (!string.IsNullOrWhiteSpace(parameter.CtvId))
						{
							UpdateExistingParameter(parameter);
						}
						else
						{
							Entity.CBMTaskParameterValue.Add(parameter.Entity);
                        }
                    }
				}
				else
				{
					InitialiseFuelAndLubeOilParameterList();
				}

			}
		}

		/// <summary>
		/// A CtvId is treated as missing from the screen when no row in the list has it. An entity
		/// row with a null CtvId is kept whenever the screen has a new row, which also has a null
		/// CtvId.
		/// </summary>
		private void DeleteOldParameters(List<CBMTaskParameterValueViewModel> parameterList)
		{
			// Entity parameters whose CtvId no longer appears in the screen list are flagged
			// deleted rather than removed, so the deletion can be persisted.
			var parametersNotInList = Entity.CBMTaskParameterValue.Where(x => !parameterList.Select(y => y.CtvId).Contains(x.CtvId));
			if (parametersNotInList != null && parametersNotInList.Any())
			{
				parametersNotInList.ToList().ForEach(x => x.IsDeleted = true);
            }
        }

		/// <summary>
		/// Copies the editable fields and the deleted flag from the screen row onto the first live
		/// entity row found.
		/// </summary>
		private void UpdateExistingParameter(CBMTaskParameterValueViewModel parameter)
		{
			// An existing parameter is matched by CtvId or by CjpId, skipping entries already
			// flagged deleted.
			var cbmInEntity = Entity.CBMTaskParameterValue.FirstOrDefault(x => (x.CtvId == parameter.CtvId || x.CjpId == parameter.CjpId) && !x.IsDeleted);
			if (cbmInEntity != null)
			{
				cbmInEntity.ParameterName = parameter.ParameterName;
				cbmInEntity.ParameterUnit = parameter.ParameterUnit;
				cbmInEntity.MaximumRange = parameter.MaximumRange;
				cbmInEntity.MinimumRange = parameter.MinimumRange;
				cbmInEntity.IsDeleted = parameter.IsDeleted;
			}
		}

		/// <summary>
		/// Replaces any existing list with the screen rows' entities.
		/// </summary>
		private void InitialiseFuelAndLubeOilParameterList()
		{
			Entity.CBMTaskParameterValue = new List<CBMTaskParameterValue>();
			Entity.CBMTaskParameterValue.AddRange(OilParameterList.Select(x => x.Entity));
		}

		/// <summary>
		/// Writes crew, third-party staff, spares and round readings into the entity. Saved rows
		/// are flagged deleted, and unsaved rows are removed and added again.
		/// </summary>
		private void SetSaveForNonCBM()
		{
			if (Entity != null && Entity.TaskMappedRanks != null && Entity.TaskMappedRanks.Any())
			{
				// Persisted crew ranks (with TmrId and RnkId) that are no longer in the staff list
				// are flagged deleted.
				var rankIds = Entity.TaskMappedRanks.Where(x => x.TmrId != null && !string.IsNullOrWhiteSpace(x.RnkId)).Select(y => y.TmrId).ToList();
				// Example: stored ranks with TmrIds t1 and t2, and only t1 still in StaffList.
				// Then t2 is flagged deleted.
				foreach (var id in rankIds)
				{
                    // StaffList must exist here; OnInitialised creates it for jobs without a
                    // monitoring type.
                    if (!StaffList.Any(x=>x.Entity.TmrId == id && !string.IsNullOrWhiteSpace(x.RnkId)))
					{
						var rankToDelete = Entity.TaskMappedRanks.FirstOrDefault(x => x.TmrId == id && !string.IsNullOrWhiteSpace(x.RnkId));
						if (rankToDelete != null)
						{
                            rankToDelete.IsDeleted = true;
                        }
                    }
				}
			}

            if(Entity != null && Entity.TaskMappedRanks == null)
            {
				Entity.TaskMappedRanks = new List<GenericScheduleTaskMappedRank>();
            }

			// Unsaved crew ranks are removed and re-added from the staff list. Calling SetSave
			// more than once therefore does not duplicate them.
			var ranksToRemoveFromEntity = Entity.TaskMappedRanks.Where(x => x.TmrId == null && !string.IsNullOrWhiteSpace(x.RnkId)).ToList();
			foreach (var rank in ranksToRemoveFromEntity)
			{
				Entity.TaskMappedRanks.Remove(rank);
			}

			// Every staff row without a TmrId goes into the entity as its own entity object.
			Entity.TaskMappedRanks.AddRange(StaffList.Where(y => y.Entity.TmrId == null).Select(x => x.Entity).ToList());

			foreach (var item in StaffList.Where(x=>!string.IsNullOrWhiteSpace(x.Entity.TmrId)).ToList())
			{
                var rank = Entity.TaskMappedRanks.FirstOrDefault(x => x.TmrId == item.Entity.TmrId);
                if (rank != null)
                {
					rank = item.Entity;
                }
			}

			// Third-party rows are handled after the crew rows, so the removal above, which looks
			// only at rows with an RnkId, leaves them alone.
			if (Entity != null && Entity.TaskMappedRanks != null)
			{
				if (ThirdPartyList != null && ThirdPartyList.Any())
				{
					foreach (var thirdParty in ThirdPartyList)
					{
						// Third-party rows have no RnkId. New ones are appended, and persisted
						// ones get position and hours copied in.
						if (string.IsNullOrWhiteSpace(thirdParty.TmrId))
						{
							Entity.TaskMappedRanks.Add(thirdParty.Entity);
						}
						else
						{
							var staffInEntity = Entity.TaskMappedRanks.FirstOrDefault(x => x.TmrId == thirdParty.TmrId);
							if (staffInEntity != null)
							{
								staffInEntity.ThirdPartyPosition = thirdParty.ThirdPartyPosition;
								staffInEntity.ManHours = thirdParty.ManHours;
							}
						}
					}
				}
			}

			// Each spare on screen is flagged, updated or added by its PartId.
			if (SparesList != null && SparesList.Any())
			{
				foreach (var spare in SparesList)
				{
					// Spares are matched to the entity by PartId only.
					var spareInEntity = Entity.TaskSparePart != null && Entity.TaskSparePart.Any() ? Entity.TaskSparePart.FirstOrDefault(x => x.PartId == spare.PartId) : null;

					if (spare.IsDeleted)
					{
						if (spareInEntity != null)
						{
							spareInEntity.IsDeleted = true;
						}
					}
					else
					{
						if (spareInEntity != null)
						{
							spareInEntity.QuantityNeeded = Convert.ToInt32(spare.QuantityNeeded);
							spareInEntity.IsRenewSpares = spare.IsRenewSpares;
						}
						else
						{
							// A new stored part is built from the row's fields and marked live and
							// not from store.
							var sp = new GenericScheduleTaskSparePart
							{
								IsStore = false,
								MakerReferenceNo = spare.MakerReferenceNo,
								PartName = spare.PartName,
								PartId = spare.PartId,
								VivId = spare.VivId,
								QuantityNeeded = Convert.ToInt32(spare.QuantityNeeded),
								MeasurUnit = spare.MeasurUnit,
								NumberFitted = spare.NumberFitted,
								IsDeleted = false,
								IsRenewSpares = spare.IsRenewSpares
							};
							// The list is created on first use, so a task without stored spares
							// can still gain one.
							if (Entity != null && Entity.TaskSparePart == null)
							{
								Entity.TaskSparePart = new List<GenericScheduleTaskSparePart>();
							}

							Entity.TaskSparePart.Add(sp);
						}
					}
				}
			}
			else
			{
				// An empty or missing spares list flags every stored spare as deleted.
				if (Entity.TaskSparePart != null && Entity.TaskSparePart.Any())
				{
					foreach (var sp in Entity.TaskSparePart)
					{
						sp.IsDeleted = true;
					}
				}
			}

			// Columns become round-job parameters: matched ones by RjpId within this task, and the
			// others as new entries.
			if (Columns != null && Columns.Any())
			{
				if (Entity.RoundJobParameters == null)
				{
					Entity.RoundJobParameters = new List<GenericRoundJobParameter>();
				}

				Columns.ToList().ForEach(parameter =>
				{
					// If parameter exist - Update
					var rjpInEntity = !string.IsNullOrWhiteSpace(parameter.RjpId) ? Entity.RoundJobParameters.FirstOrDefault(x => x.RjpId == parameter.RjpId && x.PstId == PstId) : null;
					if (rjpInEntity != null)
					{
						// The value is saved as text, or null when the cell is empty.
						rjpInEntity.ParameterValue = parameter.ParameterValue != null ? parameter.ParameterValue.ToString(): null;
						rjpInEntity.SequenceNumber = parameter.SequenceNumber;
						// A hidden column is saved as a deleted round-job parameter.
						rjpInEntity.IsDeleted = !Convert.ToBoolean(parameter.IsColumnVisible);
					}
					// If parameter does not exist
					else
					{
						// A new parameter gets only its value and sequence number.
						Entity.RoundJobParameters.Add(new GenericRoundJobParameter
						{
							ParameterValue = parameter.ParameterValue != null ? parameter.ParameterValue.ToString() : null,
							SequenceNumber = parameter.SequenceNumber
						});
					}
				});
			}
		}

		/// <summary>
		/// Example: calendar-or-multiple-counter with hours 500, revolutions empty and events 10.
		/// The revolution entry is removed, or flagged when saved, and the hours and events entries
		/// stay.
		/// </summary>
		private void SetTaskIntervalValuesForSave()
		{
			// For multiple-counter types, each counter left empty loses its interval entry on
			// save.
			if (SelectedJobInterval != null && (SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounter) || SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounter)))
			{
				if (RevolutionValue == null)
				{
					RemoveTaskIntervalValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.RevolutionCount);
				}

				if (EventsValue == null)
				{
					RemoveTaskIntervalValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event);
				}

				if (RunningHoursValue == null)
				{
					RemoveTaskIntervalValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours);
				}
			}
		}

		/// <summary>
		/// Only the first matching unsaved entry and the first matching saved entry are handled on
		/// each call.
		/// </summary>
		private void RemoveTaskIntervalValue(JobIntervalType counterType)
		{
			// An unsaved entry (null PtvId) is removed outright. A persisted one is only flagged
			// deleted so the server can remove it.
			var existingCounter = Entity.TaskIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(counterType) && !x.IsDeleted && x.PtvId == null).FirstOrDefault();
			if (existingCounter != null)
			{
				Entity.TaskIntervalValue.Remove(existingCounter);
			}

			var existingCounterInDb = Entity.TaskIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(counterType) && !x.IsDeleted && x.PtvId != null).FirstOrDefault();
			if (existingCounterInDb != null)
			{
				existingCounterInDb.IsDeleted = true;
			}
		}

		/// <summary>
		/// Public save step for vibration parameters. It creates the list if it is missing, drops
		/// unsaved rows, then adds the screen rows back.
		/// </summary>
		public void SetSaveForVibration()
		{
			if (Entity != null && Entity.CBMTaskParameterValue == null)
			{
				Entity.CBMTaskParameterValue = new List<CBMTaskParameterValue>();
			}

			// Unsaved vibration parameters are discarded before they are rebuilt, so only
			// persisted ones (with CtvId) carry over.
			if (Entity.CBMTaskParameterValue.Any(x => string.IsNullOrWhiteSpace(x.CtvId)))
			{
				var parametersToRemove = Entity.CBMTaskParameterValue.Where(x => string.IsNullOrWhiteSpace(x.CtvId)).ToList();
				foreach (var parameter in parametersToRemove)
				{
					Entity.CBMTaskParameterValue.Remove(parameter);
				}
			}

			// Runs after the unsaved rows are gone, so new rows from the screen are added just
			// once.
			SetVibrationAnalysisParameters();
		}

		/// <summary>
		/// Rebuilds the vibration parameters from the list on screen: saved ones are updated in
		/// place, new ones are added to the entity.
		/// </summary>
		private void SetVibrationAnalysisParameters()
		{
			// No DeleteOldParameters step here, so saved rows missing from the screen stay as they
			// are.
			if (OilParameterList != null && OilParameterList.Any())
			{
				foreach (var parameter in OilParameterList)
				{
					if (!string.IsNullOrWhiteSpace(parameter.CtvId))
					{
						UpdateExistingParameter(parameter);
					}
					else
					{
						Entity.CBMTaskParameterValue.Add(parameter.Entity);
					}
				}
			}
		}

		/// <summary>
		/// Creates the parameter collection on first use, keyed by this view model's ID, then loads
		/// the parameters for the job kind.
		/// </summary>
		private async Task SetOilsParameterList()
		{
			if (OilParameterList == null)
			{
				OilParameterList = new OilSourceParametersCollection(NavigationContext, ID);
			}

			await GetCMTParameters();
		}

		/// <summary>
		/// Parameter analysis loads by template. Every other kind loads by oil source and grade and
		/// shows the busy mark while it does.
		/// </summary>
		public async Task GetCMTParameters()
		{
			if (CbtId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters.ParameterAnalysis))
			{
				await GetParametersToAnalyse();
			}
			else
			{
				AddIsBusy();

				// The grade id comes from the selected grade, not from GrdId, so a grade not yet
				// saved still counts.
				var oilGradeId = _selectedOilGrade != null && _selectedOilGrade.Entity != null ? _selectedOilGrade.Entity.Identifier : null;

				// The collection gets the current source and grade even when the guard below skips
				// the load.
				OilParameterList.FuelOilSourceId = MlaSourceId;
				OilParameterList.FuelOilGradeId = oilGradeId;

				try
				{
					// Fluid analysis parameters load only once the job type, oil source and oil
					// grade are all known.
					if (!string.IsNullOrWhiteSpace(CbtId) && !string.IsNullOrWhiteSpace(MlaSourceId) && !string.IsNullOrWhiteSpace(oilGradeId))
					{
						await OilParameterList.GetParameterList(CbtId, GetCbmTaskParameterValues());
					}
				}
				catch (OperationCanceledException)
				{ }
				finally
				{
					RemoveIsBusy();
				}
			}
		}

		/// <summary>
		/// Copies TtcId into the collection before loading, so it holds the current template even
		/// when nothing is fetched.
		/// </summary>
		public async Task GetParametersToAnalyse()
		{
			AddIsBusy();
			OilParameterList.TaskTemplateId = TtcId;
			try
			{
				// Parameter analysis loads only when a template is chosen.
				if (!string.IsNullOrWhiteSpace(TtcId))
				{
					await OilParameterList.GetParameterList(CbtId, GetCbmTaskParameterValues());
				}
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
			}
		}

		private List<CBMTaskParameterValue> GetCbmTaskParameterValues()
		{
			// Once the extra info has changed, saved values are not passed on, so the parameter
			// list is rebuilt from scratch rather than merged with old values.
			return !HasExtraInfoChanged ? Entity.CBMTaskParameterValue : null;
		}

		/// <summary>
		/// Raises only the flag for the stored type; flags set earlier are never reset here.
		/// Example: calendar-or-multiple-counter sets both IsCalendarBased and IsMultipleCounter. A
		/// blank or unknown id sets nothing.
		/// </summary>
		public void SetJobIntervalType()
		{
			if (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar))
			{
				IsCalendarBased = true;
			}
			else if (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Counter))
			{
				IsCounterBased = true;
			}
			else if (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounter))
			{
				IsMultipleCounter = true;
			}
			else if (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarVsSingleCounter))
			{
				IsCalendarVsSingleCounter = true;
			}
			else if (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounter))
			{
				IsCalendarBased = true;
				IsMultipleCounter = true;
			}
			else if (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange))
			{
				IsRunningHoursRange = true;
			}
			else if (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange))
			{
				IsCalendarRange = true;
			}
		}

		/// <summary>
		/// Loads stored entries into the inputs according to the interval flags, so
		/// SetJobIntervalType must run first.
		/// </summary>
		public void SetScheduleTaskIntervalValues()
		{
			if (IsCalendarBased || IsCalendarVsSingleCounter)
			{
				// Takes the first live Months or Weeks entry as the calendar value.
				var calendarInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted && (interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Months) || interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Weeks)));

				if (calendarInterval != null)
				{
					// Loaded values go to fields and are raised by hand, so loading does not go
					// through the setters.
					_calendar = calendarInterval.IntervalValue;
					RaisePropertyChanged(() => Calendar);


					// The unit is reselected only when the calendar list is loaded; otherwise
					// SelectedCalendar keeps its value.
					if (CalendarBasedList != null && CalendarBasedList.Any())
					{
						_selectedCalendar = CalendarBasedList.FirstOrDefault(x => x.Identifier == calendarInterval.PjiId);
						RaisePropertyChanged(() => SelectedCalendar);
					}

					// Marking the entry calendar-based lets OnSelectedCalendarChanged, which looks
					// for that flag, find it later.
					calendarInterval.IsCalenderBased = true;
				}
			}

			if (IsCalendarVsSingleCounter || IsCounterBased)
			{
				// Takes the first live revolution, hours or event entry as the single counter.
				var counterInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted && ((interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.RevolutionCount)) || (interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours)) || (interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event))));

				if (counterInterval != null)
				{
					_counter = counterInterval.IntervalValue;
					RaisePropertyChanged(() => Counter);


					if (CounterBasedList != null && CounterBasedList.Any())
					{
						_selectedCounter = CounterBasedList.FirstOrDefault(x => x.Identifier == counterInterval.PjiId);
						RaisePropertyChanged(() => SelectedCounter);
					}

					// For an events counter, the stored description is shown as well.
					if (counterInterval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event))
					{
						_descriptionOfEvent = counterInterval.EventDescription;
						RaisePropertyChanged(() => DescriptionOfEvent);

						// The event description is shown only when one was stored.
						_isDecriptionOfEventVisible = !string.IsNullOrWhiteSpace(_descriptionOfEvent);
					}
				}
			}

			// FirstOrDefault over int? yields null when no live Hours entry exists, which leaves
			// the field empty.
			_runningHoursValue = Entity.TaskIntervalValue.Where(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours)).Select(interval => interval.IntervalValue).FirstOrDefault();
			RaisePropertyChanged(() => RunningHoursValue);
			// Loaded no matter which flags are set, so multiple-counter inputs show their stored
			// values.
			_revolutionValue = Entity.TaskIntervalValue.Where(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.RevolutionCount)).Select(interval => interval.IntervalValue).FirstOrDefault();
			RaisePropertyChanged(() => RevolutionValue);

			if (IsRunningHoursRange)
			{
				// From and To come from the same Hours entry: IntervalValue and IntervalToValue.
				_runningHoursFromValue = Entity.TaskIntervalValue.Where(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours)).Select(interval => interval.IntervalValue).FirstOrDefault();
				RaisePropertyChanged(() => RunningHoursFromValue);
				_runningHoursToValue = Entity.TaskIntervalValue.Where(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours)).Select(interval => interval.IntervalToValue).FirstOrDefault();
				RaisePropertyChanged(() => RunningHoursToValue);
			}

			// A calendar range stores From and To in one Months or Weeks entry.
			if (IsCalendarRange)
			{
				var intervalValue = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted && (interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Months) || interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Weeks)));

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

					// Flagged calendar-based here too, so the unit handler finds it.
					intervalValue.IsCalenderBased = true;
				}
			}

			// A multiple-counter events entry loads both the value and the description.
			var eventValue = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event));

			if (eventValue != null && eventValue.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event))
			{
				_eventsValue = eventValue.IntervalValue;
				RaisePropertyChanged(() => EventsValue);
				_descriptionOfEvent = eventValue.EventDescription;
				RaisePropertyChanged(() => DescriptionOfEvent);

				// Here the description field is shown whenever an events value exists, even when
				// the description is empty.
				_isDecriptionOfEventVisible = _eventsValue.HasValue;
				RaisePropertyChanged(() => IsDecriptionOfEventVisible);
			}

			// Runs last, after the values are loaded, to hide counter inputs that do not apply to
			// the interval type.
			UpdateCompletionCountersVisibility();
		}

        /// <summary>
        /// Invokes the handler only when one is attached.
        /// </summary>
        private void RaiseExtraInfoValuesChanged()
        {
            if (ExtraInfoValueChanged != null)
            {
                ExtraInfoValueChanged();
            }
        }

		/// <summary>
		/// Forwards the request to each child list that exists.
		/// </summary>
		public void UpdateListingCommandsEnabilities()
		{
			if (_sparesList != null)
			{
				_sparesList.UpdateButtonEnabilities();
			}

			if (_staffList != null)
			{
				_staffList.UpdateButtonEnabilities();
			}

			if (_thirdPartyList != null)
			{
				_thirdPartyList.UpdateButtonEnabilities();
			}
		}

		private void UpdateIntervalTypeEnability()
		{
			// The interval type is locked for round jobs, condition-based jobs and view mode.
			CanUpdateIntervalType = !_isRoundJob && JobIntervalTypeId != EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ConditionBased) && !_isInViewMode;
		}

		/// <summary>
		/// True for interval types that use one counter input.
		/// </summary>
		private bool DoesIntervalTypeHasCounters()
		{
			return JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Counter) || JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarVsSingleCounter);
		}

		/// <summary>
		/// True for interval types that use the three counter inputs.
		/// </summary>
		private bool DoesIntervalTypeHasMultipleCounters()
		{
			return JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounter) || JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounter);
		}

        /// <summary>
        /// Hides counter inputs by interval type. Example: Calendar hides all three, while a
        /// running-hours range hides only events and revolutions.
        /// </summary>
        private void UpdateCompletionCountersVisibility()
		{
			// Does nothing without an interval type or stored entries, so the visibilities stay as
			// they were.
			if (!string.IsNullOrWhiteSpace(JobIntervalTypeId) && Entity != null && Entity.TaskIntervalValue != null && Entity.TaskIntervalValue.Any())
			{
				// Multiple-counter types keep all counter visibilities as they are.
				if (DoesIntervalTypeHasMultipleCounters())
				{
				}
				else if (JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange))
				{
					IsEventsVisible = false;
					IsRevolutionVisible = false;
				}
				else if (!DoesIntervalTypeHasCounters())
				{
					IsRunningHoursVisible = false;
					IsRevolutionVisible = false;
					IsEventsVisible = false;
				}
			}
		}


		private void OnIsApproverRequiredChanged()
		{
			// Turning the approver off clears the chosen approver and the list.
			if (_isApproverRequired)
			{
				var task = GetApproverList();
			}
			else
			{
				// Cleared on the entity directly, so neither the ApproverRankId setter nor its
				// hook runs here.
				Entity.ApproverRankId = null;

				if (ApproversList != null)
				{
					ApproversList.Clear();
				}
			}
		}

		/// <summary>
		/// Approvers are loaded only when a department is chosen. A cancelled load leaves them
		/// unset.
		/// </summary>
		public async Task GetApproverList()
		{
			if (!string.IsNullOrWhiteSpace(ResponsibleDepartmentId))
			{
			    List<Lookup> approvers = null;
				// Uses the current token rather than a new one, so anything that cancels that
				// token also stops this load.
				var cancelToken = GetCurrentCancellationToken();

				AddIsBusy();
				try
				{
					approvers = await VMService.DataService.VesselServiceCoreAPI.GetCrewRanks(ResponsibleDepartmentId, cancelToken);
				}
				catch (OperationCanceledException)
				{ }
                finally { RemoveIsBusy(); }

				// The approver list is replaced after every load attempt.
				ApproversList = new SpecialisedObservableCollection<Lookup>(NavigationContext,approvers);
			}
		}

		private void RaiseExternalChanges()
		{
			if (ExternalChanges != null)
			{
				ExternalChanges();
			}
		}

		/// <summary>
		/// Used as a callback by child rows and lists, so any of their edits marks this task dirty
		/// and notifies the owner.
		/// </summary>
		private void MakeScheduleTaskDirty()
		{
			AddIsDirty();
			RaiseExternalChanges();
		}

		/// <summary>
		/// Callback from the rank lookup. It goes through the setters, so each real change marks
		/// dirty and ResponsibleRankId runs its hook.
		/// </summary>
		private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedRank)
		{
            if(selectedRank != null && selectedRank.Entity != null)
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

        private void CreateValidations()
		{
			// An empty string means valid. Each rule checks only the flags for the interval kind
			// in use, so fields for other kinds never block saving.
			AddPropertyValidation(() => ResponsibleDepartmentId, () => string.IsNullOrWhiteSpace(ResponsibleDepartmentId) ? "Responsible department cannot be blank." : string.Empty);
			// Satisfied by the stored rank that OnInitialised builds for an existing task, or by a
			// selection made in the lookup.
			AddPropertyValidation(() => SelectedResponsibility, () => SelectedResponsibility == null ? "Responsiblity cannot be blank." : string.Empty);
			// The approver is required only while IsApproverRequired is true, which follows HOD
			// approval.
			AddPropertyValidation(() => ApproverRankId, () => IsApproverRequired && string.IsNullOrWhiteSpace(ApproverRankId) ? "Approver cannot be blank." : string.Empty);

			AddPropertyValidation(() => Calendar, ValidateCalendar);
			AddPropertyValidation(() => Counter, ValidateCounter);
			// A calendar unit is required for calendar, calendar-versus-single-counter and
			// calendar-range intervals.
			AddPropertyValidation(() => SelectedCalendar, () => (IsCalendarBased || IsCalendarVsSingleCounter || IsCalendarRange) && SelectedCalendar == null ? "Calendar type cannot be blank." : string.Empty);
			AddPropertyValidation(() => SelectedCounter, () => (IsCounterBased || IsCalendarVsSingleCounter) && SelectedCounter == null ? "Counter type cannot be blank." : string.Empty);
			AddPropertyValidation(() => RunningHoursValue, ValidateRunningHrs);
			AddPropertyValidation(() => RevolutionValue, ValidateRevolutions);
			AddPropertyValidation(() => EventsValue, ValidateEvents);
			AddPropertyValidation(() => RunningHoursFromValue, ValidateRunningHoursRangeFrom);
			AddPropertyValidation(() => RunningHoursToValue, ValidateRunningHoursRangeTo);
			AddPropertyValidation(() => CalendarFromValue, () => IsCalendarRange ? CalendarFromValidation() : string.Empty);
			AddPropertyValidation(() => CalendarToValue, () => IsCalendarRange ? CalendarToValidaton() : string.Empty);

			// Oil source, grade and analysing company are required only for fuel or lube oil jobs.
			// A template is required only for parameter analysis.
			AddPropertyValidation(() => MlaSourceId, () => _isAnOilJob && MlaSourceId == null ? "Oil source cannot be blank." : string.Empty);
			AddPropertyValidation(() => SelectedOilGrade, () => _isAnOilJob && SelectedOilGrade == null ? "Oil Grade cannot be blank." : string.Empty);
			AddPropertyValidation(() => CmpId, () => _isAnOilJob && CmpId == null ? "Analyse by company cannot be blank." : string.Empty);
			AddPropertyValidation(() => TtcId, () =>
			{
				if (_isParamaterAnalysis && string.IsNullOrWhiteSpace(TtcId))
				{
					return "Template cannot be blank.";
				}
				return string.Empty;
			});
		}

		/// <summary>
		/// The multiple-counter rules run first; the single-counter check runs only when they pass.
		/// </summary>
		private bool ValidateIntervalTypes()
		{
			if (!ValidateMultipleCounters())
			{
				return false;
			}
			else if (!ValidateCounters())
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Rules for a multiple-counter interval. When the component has exactly one counter type,
		/// that counter must be filled. A value for a counter type the component lacks is an error.
		/// Only the first failing rule is reported.
		/// </summary>
		private bool ValidateMultipleCounters()
		{
			if (IsMultipleCounter)
			{
				// Example: the component has only running hours and hours is empty, so the first
				// alert is shown.
				if (_isComponentRunningHours && !_isComponentRevolutions && !_isComponentEvents && !RunningHoursValue.HasValue)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, $"{"Hours"} must be filled for the job '{JobName}' as the component does not have {"Revolutions"} and {"Events"}.");
					return false;
				}
				else if (!_isComponentRunningHours && _isComponentRevolutions && !_isComponentEvents && !RevolutionValue.HasValue)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, $"{"Revolutions"} must be filled for the job '{JobName}' as the component does not have {"Hours"} and {"Events"}.");
					return false;
				}
				else if (!_isComponentRunningHours && !_isComponentRevolutions && _isComponentEvents && !EventsValue.HasValue)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, $"{"Events"} must be filled for the job '{JobName}' as the component does not have {"Hours"} and {"Revolutions"}.");
					return false;
				}
				else if (!_isComponentRunningHours && RunningHoursValue.HasValue)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, $"{JobName} - Component does not have {"Running Hours"} counter.");
					return false;
				}
				else if (!_isComponentRevolutions && RevolutionValue.HasValue)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, $"{JobName} - Component does not have {"Revolution"} counter.");
					return false;
				}
				else if (!_isComponentEvents && EventsValue.HasValue)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, $"{JobName} - Component does not have {"Events"} counter.");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The single counter chosen must match a counter type the component actually has.
		/// </summary>
		private bool ValidateCounters()
		{
			// Nothing is checked until a counter type is chosen.
			if (_selectedCounter != null)
			{
				if (_selectedCounter.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours) && !_isComponentRunningHours)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, $"'{JobName}' - {"Hours"} does not match with counter type of the component.");
					return false;
				}
				else if (_selectedCounter.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event) && !_isComponentEvents)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, $"'{JobName}' - {"Event"} does not match with counter type of the component.");
					return false;
				}
				else if (_selectedCounter.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.RevolutionCount) && !_isComponentRevolutions)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, $"'{JobName}' - {"Revolution"} does not match with counter type of the component.");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Example: unit Months with 300 returns the 240 limit message, and unit Weeks with 7
		/// returns the 6 limit message. Zero or less fails before the unit is checked.
		/// </summary>
		private string ValidateCalendar()
		{
			if (IsCalendarBased || IsCalendarVsSingleCounter)
			{
				if (Calendar == null)
				{
					return "Calendar cannot be blank.";
				}

				if (Calendar <= 0)
				{
					return "Calendar should be greater than zero.";
				}

				if (SelectedCalendar != null)
				{
					// Calendar limits depend on the unit: months up to 240, weeks up to 6. With no
					// unit chosen, only the "greater than zero" rule applies.
					if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Months) && Calendar > 240)
					{
						return "Months cannot be greater than 240.";
					}
					if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Weeks) && Calendar > 6)
					{
						return "Weeks cannot be greater than 6.";
					}
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Example: type Hours with 100000 fails the 99,999 limit, and Event with 10000 fails the
		/// 9,999 limit.
		/// </summary>
		private string ValidateCounter()
		{
			if (IsCounterBased || IsCalendarVsSingleCounter)
			{
				if (Counter == null)
				{
					return "Counters cannot be blank.";
				}

				if (Counter <= 0)
				{
					return "Counter should be greater than zero.";
				}

				if (SelectedCounter != null)
				{
					// Counter limits depend on the type: hours 99,999, revolutions 999,999,999,
					// events 9,999.
					if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours) && Counter > 99999)
					{
						return "Hours cannot be greater than 99,999.";
                    }
					if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.RevolutionCount) && Counter > 999999999)
					{
						return "Revolution cannot be greater than 999,999,999.";
					}
					if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event) && Counter > 9999)
					{
						return "Events cannot be greater than 9,999.";
					}
				}
			}

			return string.Empty;
		}

		private string ValidateRunningHrs()
		{
			if (IsMultipleCounter)
			{
				// A null RunningHoursValue passes, because a lifted comparison with null is false.
				// Emptiness is judged by CheckTwoCountersFilled, not here.
				if (RunningHoursValue <= 0)
				{
					return "Hours should be greater than zero.";
				}

				if (RunningHoursValue > 99999)
				{
					return "Hours cannot be greater than 99,999.";
                }
			}

			return string.Empty;
		}

		private string ValidateRevolutions()
		{
			if (IsMultipleCounter)
			{
				// Null passes here as it does for hours. Only a value that is given must lie in 1
				// to 999,999,999.
				if (RevolutionValue <= 0)
				{
					return "Revolutions should be greater than zero.";
				}

				if (RevolutionValue > 999999999)
				{
					return "Revolution cannot be greater than 999,999,999.";
				}
			}

			return string.Empty;
		}

		private string ValidateEvents()
		{
			if (IsMultipleCounter)
			{
				// Null passes here too. A given events value must lie in 1 to 9,999.
				if (EventsValue <= 0)
				{
					return "Event should be greater than zero.";
				}

				if (EventsValue > 9999)
				{
					return "Events cannot be greater than 9,999.";
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Example: From 50 with To 40 fails the ordering check. From 50 with To 0 passes here, and
		/// the To rule reports the error.
		/// </summary>
		private string ValidateRunningHoursRangeFrom()
		{
			if (IsRunningHoursRange)
			{
				if (RunningHoursFromValue == null)
				{
					return "Running hours from cannot be blank.";
				}

				if (RunningHoursFromValue <= 0)
				{
					return "From value should be greater than zero.";
				}

				// From is compared with To only when To is positive. An empty or zero To leaves
				// the ordering check to ValidateRunningHoursRangeTo.
				if (RunningHoursToValue != null && RunningHoursToValue > 0 && RunningHoursFromValue >= RunningHoursToValue)
				{
					return "From value should be smaller than to value.";
				}
			}

			return string.Empty;
		}

		private string ValidateRunningHoursRangeTo()
		{
			if (IsRunningHoursRange)
			{
				if (RunningHoursToValue == null)
				{
					return "Running hours to cannot be blank.";
				}

				// To must be at least 2, so that a From of at least 1 can still be smaller. For
				// example, From 1 and To 2 is the narrowest valid range.
				if (RunningHoursToValue <= 1)
				{
					return "Running hours to should be greater than 1.";
				}

				// Upper bound matches the single hours counter limit of 99,999.
				if (RunningHoursToValue > 99999)
				{
					return "Running hour to cannot be greater than 99,999";
                }
			}

			return string.Empty;
		}

		/// <summary>
		/// Checks are ordered: blank, then not positive, then From not below To, and only then the
		/// unit limits. Example: From 5, To 5 reports the ordering error.
		/// </summary>
		private string CalendarFromValidation()
		{
			if (CalendarFromValue == null)
			{
				return "Calendar from cannot be blank.";
			}
			else if (CalendarFromValue <= 0)
			{
				return "Calendar from value should be greater than zero.";
			}
			else if (CalendarToValue != null && CalendarFromValue >= CalendarToValue)
			{
				return "Calendar from value should be less than Calendar to value.";
			}
			else
			{
				// Unit limits apply only once the ordering checks pass: months 1–240, weeks 1–6.
				if (SelectedCalendar != null)
				{
					if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Months) && CalendarFromValue > 240)
					{
						return "Months should be between 1 to 240.";
					}
					if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Weeks) && CalendarFromValue > 6)
					{
						return "Weeks should be between 1 to 6.";
					}
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Mirrors CalendarFromValidation for To. Example: From 3, To 2 reports that To must be
		/// greater.
		/// </summary>
		private string CalendarToValidaton()
		{
			if (CalendarToValue == null)
			{
				return "Calendar to cannot be blank.";
			}
			else if (CalendarToValue <= 0)
			{
				return "Calendar to value should be greater than zero.";
			}
			else if (CalendarFromValue != null && CalendarToValue <= CalendarFromValue)
			{
				return "Calendar to value should be greater than Calendar from value.";
			}
			else
			{
				if (SelectedCalendar != null)
				{
					if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Months) && CalendarToValue > 240)
					{
						return "Months should be between 1 to 240.";
					}
					if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Weeks) && CalendarToValue > 6)
					{
						return "Weeks should be between 1 to 6.";
					}
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Counts how many of the three counters are empty. Example: hours 500 with revolutions and
		/// events empty gives emptyCount 2, which fails. Hours 500 and events 10 gives 1, which
		/// passes.
		/// </summary>
		private bool CheckTwoCountersFilled()
		{
			int emptyCount = 0;
			if (!RunningHoursValue.HasValue) emptyCount++;
			if (!RevolutionValue.HasValue) emptyCount++;
			if (!EventsValue.HasValue) emptyCount++;

			if (emptyCount > 1)
			{
				VMService.DialogService.AlertOnUI(MessageType.Error, "At least two counter values should be filled");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Example: a stored 12 with Months becomes an empty value once Weeks is chosen.
		/// </summary>
		private void OnSelectedCalendarChanged()
		{
			// The first live calendar entry gets the new unit. Its value is cleared because the
			// number meant the old unit, for example 12 months is not 12 weeks.
			var calendarInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted && interval.IsCalenderBased);

			// A null selection or a missing calendar entry changes nothing and marks nothing
			// dirty.
			if (calendarInterval != null && _selectedCalendar != null)
			{
                calendarInterval.IntervalType = _selectedCalendar.LongDescription;
				calendarInterval.PjiId = _selectedCalendar.Identifier;
				Calendar = null;
				AddIsDirty();
				RaiseExternalChanges();
			}
		}

		private void OnSelectedCounterChanged()
		{
			// Changing the counter type clears the value for the same reason. It also hides and
			// empties the event description unless Events was chosen.
			var counterInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted && !interval.IsCalenderBased);

			// Does nothing without a live non-calendar entry or a selection.
			if (counterInterval != null && _selectedCounter != null)
			{
				counterInterval.IntervalType = _selectedCounter.LongDescription;
				counterInterval.PjiId = _selectedCounter.Identifier;

				IsDecriptionOfEventVisible = _selectedCounter.Identifier == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event);

				if (!_isDecriptionOfEventVisible)
				{
					DescriptionOfEvent = null;
				}
				Counter = null;
				AddIsDirty();
				RaiseExternalChanges();
			}
		}

		/// <summary>
		/// Marks dirty first, so the task is dirty even when no calendar entry exists yet.
		/// </summary>
		private void OnCalendarChanged()
		{
			AddIsDirty();

			// The entry is found by unit, so a value typed before any unit is chosen is not
			// stored.
			var calendarInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted && (interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Months) || interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Weeks)));

			if (calendarInterval != null)
			{
				calendarInterval.IntervalValue = Calendar;
			}

			RaiseExternalChanges();
		}

		/// <summary>
		/// Copies Counter into the first live revolution, hours or event entry. Before a counter
		/// type is chosen, the entry has no such PjiId and gets nothing.
		/// </summary>
		private void OnCounterChanged()
		{
			AddIsDirty();

			var counterInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => !interval.IsDeleted && ((interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.RevolutionCount)) || (interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours)) || (interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event))));

			if (counterInterval != null)
			{
				counterInterval.IntervalValue = Counter;
			}

			RaiseExternalChanges();
		}

		/// <summary>
		/// Writes into the running-hours range entry, the first live Hours entry.
		/// </summary>
		private void OnRunningHoursFromValueChanged()
		{
			AddIsDirty();

			var counterInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours) && !interval.IsDeleted);

			if (counterInterval != null)
			{
				counterInterval.IntervalValue = RunningHoursFromValue;
			}

			RaiseExternalChanges();
		}

		/// <summary>
		/// The To value goes into the same Hours entry, as IntervalToValue.
		/// </summary>
		private void OnRunningHoursToValueChanged()
		{
			AddIsDirty();

			var counterInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours) && !interval.IsDeleted);

			if (counterInterval != null)
			{
				counterInterval.IntervalToValue = RunningHoursToValue;
			}

			RaiseExternalChanges();
		}

		/// <summary>
		/// Needs an entry that is both calendar-based and already has a Months or Weeks unit, so a
		/// From typed before a unit is chosen stays on screen only.
		/// </summary>
		private void OnCalendarFromValueChanged()
		{
			AddIsDirty();

			var calendarInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.IsCalenderBased && !interval.IsDeleted && (interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Months) || interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Weeks)));

			if (calendarInterval != null)
			{
				calendarInterval.IntervalValue = CalendarFromValue;
			}

			RaiseExternalChanges();
		}

		/// <summary>
		/// Same rule as the From handler, written to IntervalToValue.
		/// </summary>
		private void OnCalendarToValueChanged()
		{
			AddIsDirty();

			var calendarInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.IsCalenderBased && !interval.IsDeleted && (interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Months) || interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Weeks)));

			if (calendarInterval != null)
			{
				calendarInterval.IntervalToValue = CalendarToValue;
			}

			RaiseExternalChanges();
		}

		/// <summary>
		/// Example: entering 500 creates the Hours entry if it is missing and stores 500. Clearing
		/// the value removes that entry, or flags it when saved, so nothing is written afterwards.
		/// </summary>
		private void OnRunningHoursValueChanged()
		{
			AddIsDirty();

			// Add a new TaskIntervalValue if there is none for this counter
			AddTaskIntervalToMultipleCounter(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours);
			// The entry is ensured first and then removed again when the value is cleared, so a
			// null value never leaves an empty entry behind.
			if (RunningHoursValue == null)
			{
				RemoveTaskIntervalValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours);
			}
			var counterInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Hours) && !interval.IsDeleted);

			if (counterInterval != null)
			{
				counterInterval.IntervalValue = RunningHoursValue;
			}

			RaiseExternalChanges();
		}

		/// <summary>
		/// Same steps as the hours handler, for the revolution counter entry.
		/// </summary>
		private void OnRevolutionValueChanged()
		{
			AddIsDirty();

			// Add a new TaskIntervalValue if there is none for this counter
			AddTaskIntervalToMultipleCounter(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.RevolutionCount);
			if (RevolutionValue == null)
			{
				RemoveTaskIntervalValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.RevolutionCount);
			}

			var counterInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.RevolutionCount) && !interval.IsDeleted);

			if (counterInterval != null)
			{
				counterInterval.IntervalValue = RevolutionValue;
			}

			RaiseExternalChanges();
		}

		/// <summary>
		/// Same steps for the events entry. The description input is also shown only while the
		/// value is positive.
		/// </summary>
		private void OnEventsValueChanged()
		{
			AddIsDirty();

			// Add a new TaskIntervalValue if there is none for this counter
			AddTaskIntervalToMultipleCounter(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event);

			// The event description is offered only for a positive events value.
			IsDecriptionOfEventVisible = EventsValue.HasValue && EventsValue.Value > 0;

			if (EventsValue == null)
			{
				RemoveTaskIntervalValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event);
			}

			var counterInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event) && !interval.IsDeleted);

			if (counterInterval != null)
			{
				counterInterval.IntervalValue = EventsValue;
			}

			RaiseExternalChanges();
		}

		/// <summary>
		/// Writes the description into the live events entry; without one it is only kept on
		/// screen.
		/// </summary>
		private void OnEventDescriptionChanged()
		{
			AddIsDirty();

			var counterInterval = Entity.TaskIntervalValue.FirstOrDefault(interval => interval.PjiId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.JobIntervalType.Event) && !interval.IsDeleted);

			if (counterInterval != null)
			{
				counterInterval.EventDescription = DescriptionOfEvent;
			}

			RaiseExternalChanges();
		}

		private void AddTaskIntervalToMultipleCounter(JobIntervalType counterType)
		{
			// A counter entry is added only when no live one of that type exists, so repeated edits
			// reuse one entry.
			if (!Entity.TaskIntervalValue.Any(interval => !interval.IsDeleted && interval.PjiId == EnumsHelper.GetKeyValue(counterType)))
			{
				// The new entry is keyed by PjiId and carries the counter's description as
				// IntervalType.
				Entity.TaskIntervalValue.Add(new GenericScheduleTaskIntervalValue { IsCalenderBased = false, PstId = PstId, PjiId = EnumsHelper.GetKeyValue(counterType), IntervalType = EnumsHelper.GetDescription(counterType) });
			}
		}


		/// <summary>
		/// Messenger handler for the round-job switch. It recomputes the interval lock and
		/// indication type and marks the task dirty.
		/// </summary>
		private void OnRoundsJobChanged(bool isRoundsJob)
		{
			_isRoundJob = isRoundsJob;
			RaisePropertyChanged(() => IsRoundJob);
			// Round and certificate flags exclude each other. Setting one clears the other before
			// the indication type is recomputed.
			_isCertificatesJob = false;

			UpdateIntervalTypeEnability();
			SetIndicationTypeId();
			AddIsDirty();
		}


		/// <summary>
		/// Messenger handler for the certificate switch. The offered interval types change only
		/// when SetIntervalTypes runs again.
		/// </summary>
		private void OnCertificatesJobChanged(bool isCertificatesJob)
		{
			_isCertificatesJob = isCertificatesJob;
			// The reverse of OnRoundsJobChanged: a certificate job is never also a round job.
			_isRoundJob = false;
			RaisePropertyChanged(() => IsRoundJob);

			UpdateIntervalTypeEnability();
			SetIndicationTypeId();
			AddIsDirty();
		}

		private bool CanGetParameterList()
		{
			// Parameters can be fetched for oil jobs with grade and source set, or for parameter
			// analysis with a template set.
			return ((_isAnOilJob && SelectedOilGrade != null && SelectedOilGrade.Entity != null && !string.IsNullOrWhiteSpace(SelectedOilGrade.Entity.Identifier) && !string.IsNullOrWhiteSpace(MlaSourceId)) || (_isParamaterAnalysis && !string.IsNullOrWhiteSpace(TtcId)));
		}

		/// <summary>
		/// Shows the crew staff of the task; the third-party staff list is hidden meanwhile.
		/// </summary>
		private void ShowStaffList()
		{
			SetRequiredStaffVisibility(true);
			SetRequiredThirdPartyVisibility(false);
		}

		/// <summary>
		/// Shows the third-party staff of the task; the crew staff list is hidden meanwhile.
		/// </summary>
		private void ShowThirdPartyList()
		{
			SetRequiredStaffVisibility(false);
			SetRequiredThirdPartyVisibility(true);
		}

		/// <summary>
		/// Loads the parameters of the chosen oil grade and source, or of the analysis template.
		/// </summary>
		private void GetParameterList()
		{
			// Starts the load without awaiting it, since a command action cannot be awaited.
			_ = GetCMTParameters();
		}

		/// <summary>
		/// The task's approval by the head of department was switched on or off.
		/// </summary>
		private void HODApproverRequired(bool isRequired)
		{
			IsApproverRequired = isRequired;
		}

		/// <summary>
		/// Writes the field and raises notification, bypassing any setter logic.
		/// </summary>
		private void SetRequiredStaffVisibility(bool showRequiredStaff)
		{
			_isStaffListVisible = showRequiredStaff;
			RaisePropertyChanged(() => IsStaffListVisible);
		}

		private void SetRequiredThirdPartyVisibility(bool showRequiredThirdParty)
		{
			_isThirdPartyListVisible = showRequiredThirdParty;
			RaisePropertyChanged(() => IsThirdPartyListVisible);
		}

		private bool CanViewJob()
		{
			// Viewing the job needs both the job id and the group id.
			return !string.IsNullOrWhiteSpace(PjbId) && !string.IsNullOrWhiteSpace(PgrId);
		}

		private void ViewJob()
		{
			// Passes this view model's ID along with the job and group ids when opening the job
			// screen.
			VMService.ModuleNavigationService.MarineMaintenance.NavigateAddEditJobsMaintainer(PjbId, PgrId, ID, false, true, NavigationContext);
		}

		#endregion

		#region Cleanup

		/// <summary>
		/// Every messenger registration is removed so the messenger no longer holds this instance.
		/// </summary>
		public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "GenericApproverRequired", HODApproverRequired);
            Messenger.Default.Unregister<bool>(this, "RoundsJobChangedToken", OnRoundsJobChanged);
            Messenger.Default.Unregister<bool>(this, "CertificateJobChangedToken", OnCertificatesJobChanged);
			Messenger.Default.Unregister<List<GenericScheduleTaskMappedRank>>(this, ID, UpdateStaffDetails);

			// Owners are detached first, so later child events no longer reach them.
			ExternalChanges = null;
			ExtraInfoValueChanged = null;
			_addResourceMappingCommand = null;

			// Each child that exists gets its own cleanup before the reference is dropped.
			if (_sparesList != null)
			{
				_sparesList.Cleanup();
				_sparesList = null;
			}

			if (_staffList != null)
			{
				_staffList.Cleanup();
				_staffList = null;
			}

			if (_columns != null)
			{
				_columns.Cleanup();
				_columns = null;
			}

			if (_intervalTypes != null)
			{
				_intervalTypes.Cleanup();
				_intervalTypes = null;
			}
			_selectedJobInterval = null;

			if (_departmentList != null)
			{
				_departmentList.Clear();
				_departmentList = null;
			}

			if (_rankLookup != null)
			{
				_rankLookup.Cleanup();
				_rankLookup = null;
			}

			if (_selectedResponsibility != null)
			{
				_selectedResponsibility.Cleanup();
				_selectedResponsibility = null;
			}

			if (_approversList != null)
			{
				_approversList.Cleanup();
				_approversList = null;
			}

			if (_jobIntervalTypeList != null)
			{
				_jobIntervalTypeList.Cleanup();
				_jobIntervalTypeList = null;
			}

			if (_counterBasedList != null)
			{
				_counterBasedList.Clear();
				_counterBasedList = null;
			}
			_selectedCalendar = null;

			if (_calendarBasedList != null)
			{
				_calendarBasedList.Clear();
				_calendarBasedList = null;
			}

			if (_oilParameterList != null)
			{
				_oilParameterList.Cleanup();
				_oilParameterList = null;
			}

			if (_selectedOilGrade != null)
			{
				_selectedOilGrade.Cleanup();
				_selectedOilGrade = null;
			}

			_getParameterListCommand = null;
			_showStaffListCommand = null;
			_showThirdPartyListCommand = null;
			// The base cleanup runs last, after this class has released its own children.
			base.Cleanup();
		}

		#endregion
		partial void OnManHoursAndCostValueChanged();

		/// <summary>
		/// A change in the staff's man-hours or costs makes the task dirty and tells its owner.
		/// </summary>
		partial void OnManHoursAndCostValueChanged()
		{
			// Crew and third-party rows call this on hour or cost edits, and so do the staff
			// update paths after a dialog.
			MakeScheduleTaskDirty();
		}

        /// <summary>
        /// The setters from here on store the value and raise notification only. They mark nothing
        /// dirty and call no change handler themselves.
        /// </summary>
        public int? RevolutionValue
        {
            get { return _revolutionValue; }
            set
            {
                _revolutionValue = value;
                RaisePropertyChanged(() => RevolutionValue);
            }
        }

        public int? EventsValue
        {
            get { return _eventsValue; }
            set
            {
                _eventsValue = value;
                RaisePropertyChanged(() => EventsValue);
            }
        }

        public int? CalendarFromValue
        {
            get { return _calendarFromValue; }
            set
            {
                _calendarFromValue = value;
                RaisePropertyChanged(() => CalendarFromValue);
            }
        }

        public int? CalendarToValue
        {
            get { return _calendarToValue; }
            set
            {
                _calendarToValue = value;
                RaisePropertyChanged(() => CalendarToValue);
            }
        }

        /// <summary>
        /// The interval and counter handlers set this to show or hide the event description input.
        /// </summary>
        public bool IsDecriptionOfEventVisible
        {
            get { return _isDecriptionOfEventVisible; }
            set
            {
                _isDecriptionOfEventVisible = value;
                RaisePropertyChanged(() => IsDecriptionOfEventVisible);
            }
        }

        public string DescriptionOfEvent
        {
            get { return _descriptionOfEvent; }
            set
            {
                _descriptionOfEvent = value;
                RaisePropertyChanged(() => DescriptionOfEvent);
            }
        }

        /// <summary>
        /// OnInitialised fills the field directly. This setter does not recompute
        /// ShowCMTParameters.
        /// </summary>
        public bool IsParamaterAnalysis
        {
            get { return _isParamaterAnalysis; }
            set
            {
                _isParamaterAnalysis = value;
                RaisePropertyChanged(() => IsParamaterAnalysis);
            }
        }

        public bool ShowCMTParameters
        {
            get { return _showCMTParameters; }
            set
            {
                _showCMTParameters = value;
                RaisePropertyChanged(() => ShowCMTParameters);
            }
        }

        /// <summary>
        /// Replacing the collection only notifies; GetCMTParameters reads whatever instance is
        /// current.
        /// </summary>
        public OilSourceParametersCollection OilParameterList
        {
            get { return _oilParameterList; }
            set
            {
                _oilParameterList = value;
                RaisePropertyChanged(() => OilParameterList);
            }
        }

        /// <summary>
        /// The setter does not touch GrdId; the grade is copied to the entity by
        /// SaveFuelAndLubeOilAnalysisExtraInfo on save.
        /// </summary>
        public BaseScrollItem<Lookup> SelectedOilGrade
        {
            get { return _selectedOilGrade; }
            set
            {
                _selectedOilGrade = value;
                RaisePropertyChanged(() => SelectedOilGrade);
            }
        }

        /// <summary>
        /// Filled by GetFuelOilSourceList only when the lookup returns items.
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> OilSourceList
        {
            get { return _oilSourceList; }
            set
            {
                _oilSourceList = value;
                RaisePropertyChanged(() => OilSourceList);
            }
        }

        public OilGradeTypeLookupControlViewModel OilGradeTypeLookup
        {
            get { return _oilGradeTypeLookup; }
            set
            {
                _oilGradeTypeLookup = value;
                RaisePropertyChanged(() => OilGradeTypeLookup);
            }
        }

        public List<Lookup> AnalyseByCompanyList
        {
            get { return _analyseByCompanyList; }
            set
            {
                _analyseByCompanyList = value;
                RaisePropertyChanged(() => AnalyseByCompanyList);
            }
        }

        /// <summary>
        /// Filled by GetParameterTaskTemplates for the current monitoring type.
        /// </summary>
        public List<Lookup> CbmTaskTemplates
        {
            get { return _cbmTaskTemplates; }
            set
            {
                _cbmTaskTemplates = value;
                RaisePropertyChanged(() => CbmTaskTemplates);
            }
        }
	}
}
