/*
 * Wraps one imported planned-maintenance job row (ImportJobDetail) so it can be edited in a view.
 * Most properties read and write straight through to the entity, calling AddConditionalIsDirty
 * only when a value actually changes. The guideline template, the description and the criticality
 * choice stay in fields until SetSave copies them, together with the interval values, onto the
 * entity. OnInitialised, which every constructor taking an entity runs, creates the Intervals
 * object, two Messenger subscriptions keyed on the row's ID and the validation rules. The
 * subscriptions bring results back from the system-area hierarchy popup and the job description
 * dialog. Cleanup must be called to drop those subscriptions and the owned collections.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

using JobType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ImportJobDetailViewModel : BaseEntityWrapper<ImportJobDetail>
    {
        /// <summary>
        /// Does not run OnInitialised, so there is no Intervals object, no Messenger subscription
        /// and no validation rule for a row built this way.
        /// </summary>
        public ImportJobDetailViewModel()
        {
        }

        public ImportJobDetailViewModel(ImportJobDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Every constructor that takes an entity ends up here, so each such row gets its
            // Intervals object, both Messenger subscriptions and its validation rules.
            OnInitialised();
        }

        /// <summary>
        /// Wraps an imported job row whose interval type is chosen from the given types.
        /// </summary>
        public ImportJobDetailViewModel(List<MaintenanceAttributeLookup> intervalTypes, ImportJobDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context)
        {
            // The chained constructor has already run OnInitialised, so the list is stored
            // afterwards. The field holds the caller's own list object, not a copy, which matters
            // because Cleanup clears it.
            _localIntervalTypes = intervalTypes;
            // Builds IntervalTypes from the stored list using the entity's current PjcId, so the
            // job type decides whether the list is narrowed.
            SetIntervalTypes();
        }

        /// <summary>
        /// Wraps a new, empty imported job row whose interval type is chosen from the given types.
        /// </summary>
        public ImportJobDetailViewModel(List<MaintenanceAttributeLookup> intervalTypes, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(intervalTypes, new ImportJobDetail(), context)
        {
        }

        /// <summary>
        /// Callbacks set by the owner. RaiseOnIsSelected and RaiseExternalChanges invoke them only
        /// when they are set, and Cleanup clears both.
        /// </summary>
        public Action OnIsSelected;
        /// <summary>
        /// Raised after a system area arrives from the popup and, through InitialiseIntervals, when
        /// the Intervals object reports changes.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Full list of interval types given at construction; IntervalTypes is rebuilt from it each
        /// time SetIntervalTypes runs.
        /// </summary>
        private List<MaintenanceAttributeLookup> _localIntervalTypes;
        /// <summary>
        /// Template and description are kept here rather than on the entity until SetSave wraps
        /// them into a new JobDescription.
        /// </summary>
        private string _guidelineTemplateId;
        private string _guidelineDescription;
        /// <summary>
        /// Passed with VesId to the hierarchy explorer popup.
        /// </summary>
        private string _vesselName;
        private string _systemAreaName;
        private bool _pgrIdDoesNotExist;
        private bool _isInvalid;
        private bool _isSelected;
        /// <summary>
        /// Holds a YesNo key; SetSave turns it into the entity's boolean Criticality.
        /// </summary>
        private string _criticalityId;
        private string _roundId;
        private string _hseAssessmentRequiredId;
        private string _approverRequiredId;
        private string _officeApprovalRequiredId;
        /// <summary>
        /// Created once in InitialiseIntervals; its values and interval type reach the entity only
        /// in SetSave.
        /// </summary>
        private ImportJobIntervalDetails _intervals;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _intervalTypes;
        private RelayCommand _hierarchyExplorerCommand;
        private RelayCommand _updateJobDescriptionCommand;
        /// <summary>
        /// Created on first access. CanExecute follows CanOpenHierarchyExplorer, so the command is
        /// disabled until VesId has text.
        /// </summary>
        public RelayCommand HierarchyExplorerCommand => _hierarchyExplorerCommand ?? (_hierarchyExplorerCommand = new RelayCommand(HierarchyExplorer, CanOpenHierarchyExplorer));
        public RelayCommand UpdateJobDescriptionCommand => _updateJobDescriptionCommand ?? (_updateJobDescriptionCommand = new RelayCommand(UpdateJobDescription));

        /// <summary>
        /// Every entity-backed property follows one pattern. With no Entity, the getter returns the
        /// type's default and the setter does nothing. The value is written and
        /// AddConditionalIsDirty called only when Equals reports a change, but PropertyChanged is
        /// raised on every set, even an unchanged one.
        /// </summary>
        public int SrNo
        {
            get => Entity != null ? Entity.SrNo : default(int);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SrNo, value))
                    {
                        Entity.SrNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SrNo);
                }
            }
        }

        /// <summary>
        /// Also set by RecieveObject when a system area is picked in the hierarchy popup.
        /// Validation requires it to be non-blank and also checks PgrIdDoesNotExist.
        /// </summary>
        public string PgrId
        {
            get => Entity != null ? Entity.PgrId : default(string);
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
            get => Entity != null ? Entity.JobName : default(string);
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

        public string PjbId
        {
            get => Entity != null ? Entity.PjbId : default(string);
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

        public string CbtId
        {
            get => Entity != null ? Entity.CbtId : default(string);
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

        public bool ReportFormRequired
        {
            get => Entity != null ? Entity.ReportFormRequired : default(bool);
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

        /// <summary>
        /// SetSave overwrites this with the IntervalTypeId of the Intervals object whenever that
        /// object exists.
        /// </summary>
        public string JobIntervalTypeId
        {
            get => Entity != null ? Entity.JobIntervalTypeId : default(string);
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

        public bool RequiredHODApproval
        {
            get => Entity != null ? Entity.RequiredHODApproval : default(bool);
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

        public bool RequiredOfficeApproval
        {
            get => Entity != null ? Entity.RequiredOfficeApproval : default(bool);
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

        public bool HSEAssessment
        {
            get => Entity != null ? Entity.HSEAssessment : default(bool);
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

        /// <summary>
        /// SetSave recomputes this from CriticalityId whenever the Intervals object exists.
        /// </summary>
        public bool Criticality
        {
            get => Entity != null ? Entity.Criticality : default(bool);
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

        /// <summary>
        /// UpdateScheduleBaseOnEnabilities forces this to the ScheduleDueDate key when the job type
        /// is AMCR.
        /// </summary>
        public string ScheduleBasedOnId
        {
            get => Entity != null ? Entity.ScheduleBasedOnId : default(string);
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

        public string JobScheduleId
        {
            get => Entity != null ? Entity.JobScheduleId : default(string);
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

        public string JobClassId
        {
            get => Entity != null ? Entity.JobClassId : default(string);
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

        public string VesId
        {
            get => Entity != null ? Entity.VesId : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public bool IsDeleted
        {
            get => Entity != null ? Entity.IsDeleted : default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Job type. Unlike the other setters, an actual change also runs the OnPjcIdChanged hook,
        /// after the value is stored and the row marked, so the hook sees the new type.
        /// </summary>
        public string PjcId
        {
            get => Entity != null ? Entity.PjcId : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjcId, value))
                    {
                        Entity.PjcId = value;
                        AddConditionalIsDirty();
                        OnPjcIdChanged();
                    }
                    RaisePropertyChanged(() => PjcId);
                }
            }
        }

        public string PjdId
        {
            get => Entity != null ? Entity.PjdId : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjdId, value))
                    {
                        Entity.PjdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjdId);
                }
            }
        }

        public string IndicationtypeId
        {
            get => Entity != null ? Entity.IndicationtypeId : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndicationtypeId, value))
                    {
                        Entity.IndicationtypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndicationtypeId);
                }
            }
        }

        public string PjlId
        {
            get => Entity != null ? Entity.PjlId : default(string);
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


        /// <summary>
        /// SetSave replaces this with a new instance built from GuidelineDescription and
        /// GuidelineTemplateId whenever the Intervals object exists.
        /// </summary>
        public JobDescription JobDescription
        {
            get => Entity != null ? Entity.JobDescription : default(JobDescription);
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

        #region Actions

        /// <summary>
        /// The local hasError starts true and is ANDed with the Intervals result, so it ends true
        /// only when the intervals pass or there is no Intervals object. IsInvalid is set from that
        /// interval result alone. The return value also needs base.Validate. Example: the intervals
        /// fail, so hasError is false, IsInvalid becomes true and false is returned whatever the
        /// base rules say.
        /// </summary>
        public override bool Validate()
        {
            var hasError = true;
            if (_intervals != null)
            {
                hasError = _intervals.Validate() & hasError;
            }

            IsInvalid = !hasError;
            return base.Validate() && hasError;
        }

        /// <summary>
        /// Job type AMCR locks the schedule basis. CanUpdateScheduleBasedOn becomes false and
        /// ScheduleBasedOnId is set to the ScheduleDueDate key through its setter, which marks the
        /// row only if the value differed. Any other type re-enables the choice without touching
        /// the current value.
        /// </summary>
        private void UpdateScheduleBaseOnEnabilities()
        {
            CanUpdateScheduleBasedOn = PjcId != EnumsHelper.GetKeyValue(JobType.AMCR);

            if (!CanUpdateScheduleBasedOn)
            {
                ScheduleBasedOnId =
                    EnumsHelper.GetKeyValue(JobScheduleBasedOn.ScheduleDueDate);
            }
        }
        /// <summary>
        /// The hierarchy of a vessel can be explored once the vessel is known.
        /// </summary>
        private bool CanOpenHierarchyExplorer()
        {
            return !string.IsNullOrWhiteSpace(VesId);
        }


        /// <summary>
        /// Opens the system-area picker for this row's vessel. The parameter carries ID and
        /// HierarchySelection.SystemArea, the same two values OnInitialised joins into the
        /// Messenger token that RecieveObject listens on, so the pick can be routed back to this
        /// row.
        /// </summary>
        private void HierarchyExplorer()
        {
            var param = new HierarchyExplorerParameter(VesId, _vesselName, ID, HierarchySelection.SystemArea)
            { IsVcalloutVisible = false, PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.ImportJobMatrix), Title = "Select System Area" };

            VMService.ModuleNavigationService.Common.NavigateHierarchySystemArea(NavigationContext, param);
        }

        /// <summary>
        /// Ignores any message that is not a ComponentCategoryTreeResponseViewModel. A match writes
        /// the category id through the PgrId setter, so the row is marked when the value changed.
        /// It then fills SystemAreaName and tells the owner through ExternalChanges.
        /// </summary>
        private void RecieveObject(object recievedObject)
        {
            if (recievedObject is ComponentCategoryTreeResponseViewModel)
            {
                var pgrIdResponse =
                    recievedObject as ComponentCategoryTreeResponseViewModel;
                if (pgrIdResponse != null)
                {
                    PgrId = pgrIdResponse.CategoryId;
                    SystemAreaName = pgrIdResponse.Name;
                    RaiseExternalChanges();
                }
            }
        }

        /// <summary>
        /// Each rule returns an empty string when the value passes and a message otherwise. The
        /// template and description rules read the fields that SetSave later copies, not the
        /// entity.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => PgrId, () =>
            {
                if (string.IsNullOrWhiteSpace(PgrId))
                    return "System area id cannot be blank.";
                // PgrIdDoesNotExist is set by other code. This rule only reads it, and only after
                // the blank check passes.
                if (PgrIdDoesNotExist)
                    return "System area id does not exist in database.";

                return string.Empty;
            });

            AddPropertyValidation(() => JobName, () =>
            {
                if (string.IsNullOrWhiteSpace(JobName))
                    return "Job name cannot be blank.";

                return string.Empty;
            });

            AddPropertyValidation(() => PjcId, () =>
            {
                if (string.IsNullOrWhiteSpace(PjcId))
                    return "Job type cannot be blank.";

                return string.Empty;
            });

            AddPropertyValidation(() => ScheduleBasedOnId, () =>
            {
                if (string.IsNullOrWhiteSpace(ScheduleBasedOnId))
                    return "Schedule based on cannot be blank.";

                return string.Empty;
            });

            AddPropertyValidation(() => GuidelineTemplateId, () => string.IsNullOrWhiteSpace(_guidelineTemplateId)
                ? "Guideline template cannot be blank."
                : string.Empty);
            AddPropertyValidation(() => GuidelineDescription, () => IsJobDescriptionBlank()
                ? "Job Description cannot be blank."
                : string.Empty);
        }

        /// <summary>
        /// The description is HTML. It is imported with Telerik's HtmlFormatProvider and exported
        /// as plain text with TxtFormatProvider, so markup with no visible text, such as an empty
        /// paragraph, counts as blank even though the raw string is not. A null or whitespace
        /// string returns before any parsing.
        /// </summary>
        private bool IsJobDescriptionBlank()
        {
            if (string.IsNullOrWhiteSpace(GuidelineDescription))
            {
                return true;
            }

            ITextBasedDocumentFormatProvider textFormat = new Telerik.Windows.Documents.FormatProviders.Txt.TxtFormatProvider();
            HtmlFormatProvider htmlFormat = new HtmlFormatProvider();
            var htmlText = textFormat.Export(htmlFormat.Import(GuidelineDescription));

            return string.IsNullOrWhiteSpace(htmlText);
        }

        private void RaiseOnIsSelected()
        {
            OnIsSelected?.Invoke();
        }

        /// <summary>
        /// Creates the object only once, so a repeated call keeps the existing one. Its
        /// ExternalChanges is routed through RaiseExternalChanges, so the owner hears about
        /// interval edits through this row's callback.
        /// </summary>
        private void InitialiseIntervals()
        {
            if (_intervals == null)
            {
                Intervals = new ImportJobIntervalDetails(NavigationContext) { ExternalChanges = RaiseExternalChanges };
            }
        }

        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// The &amp;&amp; binds tighter than ||. The row counts as dirty when its own flag is set,
        /// or when an Intervals object exists and is dirty.
        /// </summary>
        public bool CheckIsDirty()
        {
            return IsDirty || _intervals != null && _intervals.IsDirty;
        }

        /// <summary>
        /// Copies the pending values onto the entity before a save. Nothing is copied unless both
        /// Entity and the Intervals object exist. The writes go straight to Entity and bypass the
        /// property setters, so no AddConditionalIsDirty call and no PropertyChanged follow.
        /// </summary>
        public void SetSave()
        {
            if (Entity != null && _intervals != null)
            {
                Entity.JobIntervalValue = _intervals.GetIntervalValues();
                Entity.JobDescription = new JobDescription
                {
                    Description = _guidelineDescription,
                    PgtId = _guidelineTemplateId
                };
                Entity.JobIntervalTypeId = _intervals?.IntervalTypeId;

                // Only an exact match with the YesNo.Yes key gives true; null, blank or any other
                // key gives false.
                Entity.Criticality = !string.IsNullOrWhiteSpace(CriticalityId) &&
                                     CriticalityId == EnumsHelper.GetKeyValue(YesNo.Yes);
            }
        }

        /// <summary>
        /// The description dialog sends the edited description back under this row's ID.
        /// </summary>
        private void OnJobDescriptionUpdated(string description)
        {
            GuidelineDescription = description;
        }

        /// <summary>
        /// Sends the current description, and this row's ID as ParentId; the same ID is the
        /// Messenger token under which the reply is registered.
        /// </summary>
        private void UpdateJobDescription()
        {
            var pmsNavigationParameter = new PMSNavigationParameter
            {
                JobDescription = _guidelineDescription,
                ParentId = ID
            };
            VMService.ModuleNavigationService.Common.NavigateUpdateJobDescriptionDialog(NavigationContext,
                pmsNavigationParameter);
        }

        /// <summary>
        /// Releases the previous collection through its Cleanup before a new one replaces it.
        /// </summary>
        private void SetIntervalTypes()
        {
            if (_intervalTypes != null)
            {
                _intervalTypes.Cleanup();
                _intervalTypes = null;
            }

            // For the AMCR job type only the Calendar and Running interval types are offered;
            // every other type gets the whole list. Example: a list of Calendar, Running and one
            // other type yields two entries for AMCR and three otherwise. A null list passed to
            // the constructor makes Where throw ArgumentNullException in the AMCR branch.
            if (PjcId == EnumsHelper.GetKeyValue(JobType.AMCR))
            {
                IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext,
                     _localIntervalTypes.Where(x =>
                        x.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar) ||
                        x.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Running)));
            }
            else
            {
                IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext,
                    _localIntervalTypes);
            }
        }

        #endregion

        #region Misc

        /// <summary>
        /// The Intervals object is created first, because Validate, CheckIsDirty and SetSave skip
        /// their interval work without it. Both Messenger tokens are built from ID at this moment,
        /// and Cleanup unregisters with tokens built the same way.
        /// </summary>
        private void OnInitialised()
        {
            InitialiseIntervals();

            Messenger.Default.Register<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.SystemArea),
                RecieveObject);
            Messenger.Default.Register<string>(this, ID, OnJobDescriptionUpdated);
            CreateValidations();
        }

        /// <summary>
        /// Cleans up the Intervals object and the interval type collection. It then clears the
        /// constructor's list, which is the caller's own list object, and unregisters both
        /// Messenger handlers with the tokens used in OnInitialised. Callbacks and commands are
        /// dropped before the base cleanup. Because the command fields are nulled, a later access
        /// to either command property builds a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_intervals != null)
            {
                _intervals.Cleanup();
                _intervals = null;
            }
            if (_localIntervalTypes != null)
            {
                _localIntervalTypes.Clear();
                _localIntervalTypes = null;
            }
            if (_intervalTypes != null)
            {
                _intervalTypes.Cleanup();
                _intervalTypes = null;
            }

            Messenger.Default.Unregister<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.SystemArea), RecieveObject);
            Messenger.Default.Unregister<string>(this, ID, OnJobDescriptionUpdated);

            OnIsSelected = null;
            ExternalChanges = null;
            _updateJobDescriptionCommand = null;
            _hierarchyExplorerCommand = null;
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Hook called from the PjcId setter after an actual change of job type.
        /// </summary>
        partial void OnPjcIdChanged();

        /// <summary>
        /// These field-backed properties raise PropertyChanged on every set, even when the value is
        /// unchanged, and never touch Entity or the dirty flag.
        /// </summary>
        public string GuidelineTemplateId
        {
            get { return _guidelineTemplateId; }
            set
            {
                _guidelineTemplateId = value;
                RaisePropertyChanged(() => GuidelineTemplateId);
            }
        }

        public string GuidelineDescription
        {
            get { return _guidelineDescription; }
            set
            {
                _guidelineDescription = value;
                RaisePropertyChanged(() => GuidelineDescription);
            }
        }

        public string SystemAreaName
        {
            get { return _systemAreaName; }
            set
            {
                _systemAreaName = value;
                RaisePropertyChanged(() => SystemAreaName);
            }
        }

        /// <summary>
        /// Read by the PgrId validation rule; setting it does not re-run validation here.
        /// </summary>
        public bool PgrIdDoesNotExist
        {
            get { return _pgrIdDoesNotExist; }
            set
            {
                _pgrIdDoesNotExist = value;
                RaisePropertyChanged(() => PgrIdDoesNotExist);
            }
        }

        /// <summary>
        /// Set by Validate from the interval result only.
        /// </summary>
        public bool IsInvalid
        {
            get { return _isInvalid; }
            set
            {
                _isInvalid = value;
                RaisePropertyChanged(() => IsInvalid);
            }
        }

        public string CriticalityId
        {
            get { return _criticalityId; }
            set
            {
                _criticalityId = value;
                RaisePropertyChanged(() => CriticalityId);
            }
        }

        public ImportJobIntervalDetails Intervals
        {
            get { return _intervals; }
            set
            {
                _intervals = value;
                RaisePropertyChanged(() => Intervals);
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> IntervalTypes
        {
            get { return _intervalTypes; }
            set
            {
                _intervalTypes = value;
                RaisePropertyChanged(() => IntervalTypes);
            }
        }

        private bool _canUpdateScheduleBasedOn;

        /// <summary>
        /// Kept in step with the job type by UpdateScheduleBaseOnEnabilities.
        /// </summary>
        public bool CanUpdateScheduleBasedOn
        {
            get { return _canUpdateScheduleBasedOn; }
            set
            {
                _canUpdateScheduleBasedOn = value;
                RaisePropertyChanged(() => CanUpdateScheduleBasedOn);
            }
        }


        /// <summary>
        /// Unlike the properties above, MvvmLight's Set raises PropertyChanged only when the value
        /// actually changes. The name is passed into the hierarchy popup's parameter.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }
    }
}
