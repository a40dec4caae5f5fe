/*
 * Wraps a hazardous-occurrence questionnaire response entity for binding. It exposes the entity's
 * comment, authorisation and supervision fields, and splits its flat Questions list into five
 * groups of question view models by lookup code. Construction runs OnInitialised, which derives
 * the three supervision flags from SupervisionLevel, builds each group, and then picks the
 * selected task type from the built task types. Every question view model reports answer edits
 * through RaiseExternalChanges to the ExternalChanges action. Before saving, SetSave rebuilds
 * Entity.Questions from the dirty questions, and ExecuteSave sends the entity under IncidentId;
 * Cleanup tears down the groups and detaches the listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The view model for a single Hazardous Occurence Questionnaire Response
    /// </summary>
    public partial class HazOccQuestionnaireResponseViewModel : BaseEntityWrapper<HazOccQuestionnaireResponse>
    {
        #region Constructor

        /// <summary>
        /// Wraps a newly created HazOccQuestionnaireResponse and forwards isStartMarkingDirty to
        /// the base unchanged; any group whose lookup code has no matching question stays null.
        /// </summary>
        public HazOccQuestionnaireResponseViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new HazOccQuestionnaireResponse(), context, true, isStartMarkingDirty)
        {
            // Runs after the base constructor, so Entity is already set when the groups and
            // supervision flags are read from it.
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing response; which of the five groups get built depends on the lookup
        /// codes present in its Questions list.
        /// </summary>
        public HazOccQuestionnaireResponseViewModel(HazOccQuestionnaireResponse entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Occurs when the external changes are to be raised
        /// </summary>
        public Action ExternalChanges;
        #region Private Fields

        /// <summary>
        /// Mirror SupervisionLevel values 1, 2 and 3; after SetLevelOfSupervision at most one is
        /// true, because each flag compares against a different value.
        /// </summary>
        private bool _levelOfSecNone;
        private bool _levelOfSecDirect;
        private bool _levelOfSecIndirect;
        /// <summary>
        /// Incident key passed to SaveHazOccQuestionnaires; it is not stored on the entity, so it
        /// must be assigned through IncidentId before a save runs.
        /// </summary>
        private string _incidentId;

        /// <summary>
        /// Backing field for Planning and Practice
        /// </summary>
        private SpecialisedObservableCollection<HazOccQuestionsViewModel> _planningAndPractice;
        /// <summary>
        /// Backing field for Job Factors
        /// </summary>
        private SpecialisedObservableCollection<HazOccQuestionsViewModel> _jobFactors;
        /// <summary>
        /// Backing field for Tools And Equipment
        /// </summary>
        private SpecialisedObservableCollection<HazOccQuestionsViewModel> _toolsAndEquipment;
        /// <summary>
        /// Backing field for Training and Supervision
        /// </summary>
        private SpecialisedObservableCollection<HazOccQuestionsViewModel> _trainingAndSupervision;
        /// <summary>
        /// Backing field for Task Types
        /// </summary>
        private SpecialisedObservableCollection<HazOccQuestionsViewModel> _taskTypes;
        /// <summary>
        /// Backing field for Selected Task Type
        /// </summary>
        private HazOccQuestionsViewModel _selectedTaskType;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets / Sets the Planning Comments
        /// </summary>
        public string PlanningComments
        {
            // Reads through to the wrapped entity and yields null when no entity is present.
            get => Entity?.PlanningComments;
            set
            {
                // With no entity the setter returns before raising PropertyChanged, so bindings
                // receive no notification at all.
                if (Entity == null) return;
                // The entity is written and marked dirty only on a real change, but
                // PropertyChanged below is raised even when the value is equal.
                if (!Equals(Entity.PlanningComments, value))
                {
                    Entity.PlanningComments = value;
                    AddConditionalIsDirty();

                    // Partial method; when no body is declared for it in the partial class, C#
                    // drops the call entirely.
                    OnPlanningCommentsChanged();
                }
                RaisePropertyChanged(() => PlanningComments);
            }
        }

        /// <summary>
        /// Gets / Sets the Planning Authorised By
        /// </summary>
        public string PlanningAuthorisedBy
        {
            // Same write-through pattern as PlanningComments, but without a change hook.
            get => Entity?.PlanningAuthorisedBy;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PlanningAuthorisedBy, value))
                {
                    Entity.PlanningAuthorisedBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlanningAuthorisedBy);
            }
        }

        /// <summary>
        /// Gets / Sets the Job Comments
        /// </summary>
        public string JobComments
        {
            get => Entity?.JobComments;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobComments, value))
                {
                    Entity.JobComments = value;
                    AddConditionalIsDirty();

                    OnJobCommentsChanged();
                }
                RaisePropertyChanged(() => JobComments);
            }
        }

        /// <summary>
        /// Gets / Sets the Job Factor
        /// </summary>
        public string JobFactor
        {
            // Write-through with dirty marking on change only and no change hook.
            get => Entity?.JobFactor;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobFactor, value))
                {
                    Entity.JobFactor = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobFactor);
            }
        }

        /// <summary>
        /// Gets / Sets the Training Comments
        /// </summary>
        public string TrainingComments
        {
            get => Entity?.TrainingComments;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TrainingComments, value))
                {
                    Entity.TrainingComments = value;
                    AddConditionalIsDirty();

                    // Partial hook, called only after the entity value has actually changed.
                    OnTrainingCommentsChanged();
                }
                RaisePropertyChanged(() => TrainingComments);
            }
        }

        /// <summary>
        /// Gets / Sets the Supervision Level /// 1 = none. 2 = direct. 3 = indirect
        /// </summary>
        public byte? SupervisionLevel
        {
            // Holds 1, 2 or 3 for none, direct or indirect supervision, or null when unset; the
            // LevelOfSec setters write these values back here.
            get => Entity?.SupervisionLevel;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SupervisionLevel, value))
                {
                    Entity.SupervisionLevel = value;
                    AddConditionalIsDirty();

                    // This setter does not itself recompute the LevelOfSec flags; they are derived
                    // from this value in SetLevelOfSupervision.
                    OnSupervisionLevelChanged();
                }
                RaisePropertyChanged(() => SupervisionLevel);
            }
        }

        /// <summary>
        /// Identifier of the authoriser, kept alongside the first and last name properties below;
        /// all three follow the write-through pattern without a change hook.
        /// </summary>
        public string PlanningAuthorisedByCrwIdTp
        {
            get => Entity?.PlanningAuthorisedByCrwIdTp;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PlanningAuthorisedByCrwIdTp, value))
                {
                    Entity.PlanningAuthorisedByCrwIdTp = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlanningAuthorisedByCrwIdTp);
            }
        }

        public string PlanningAuthorisedByFirstName
        {
            get => Entity?.PlanningAuthorisedByFirstName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PlanningAuthorisedByFirstName, value))
                {
                    Entity.PlanningAuthorisedByFirstName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlanningAuthorisedByFirstName);
            }
        }

        public string PlanningAuthorisedByLastName
        {
            get => Entity?.PlanningAuthorisedByLastName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PlanningAuthorisedByLastName, value))
                {
                    Entity.PlanningAuthorisedByLastName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlanningAuthorisedByLastName);
            }
        }

        #endregion

        #region Initialisation

        /// <summary>
        /// Order matters: the groups must exist before SetSelectedTaskType searches the task types.
        /// </summary>
        private void OnInitialised()
        {
            // A null SupervisionLevel leaves all three flags false, since null equals none of 1, 2
            // or 3.
            SetLevelOfSupervision();
            InitialisePlanningAndPractice();
            InitialiseJobFactors();
            InitialiseTaskTypes();
            InitialiseToolsAndEquipment();
            InitialiseTrainingAndSupervision();

            // Must follow InitialiseTaskTypes, because it reads _taskTypes, which is still null
            // before that call.
            SetSelectedTaskType();
        }

        /// <summary>
        /// The incident the save is keyed by.
        /// </summary>
        public string IncidentId
        {
            // Plain accessor with no change notification; ExecuteSave reads the backing field, so
            // a null value here is passed to the service as is.
            get { return _incidentId; }
            set { _incidentId = value; }
        }

        /// <summary>
        /// Saves the Entity
        /// </summary>
        /// <param name="entity">Questionnaire Response</param>
        /// <param name="token">
        /// Cancellation token created to cancel service
        /// operation when process gets cancelled.
        /// </param>
        /// <returns>The operation response</returns>
        protected override async Task<UpdateResponse<HazOccQuestionnaireResponse>> ExecuteSave(
            HazOccQuestionnaireResponse entity,
            CancellationToken token) => await VMService.DataService.VesselHazoccService
                                                       .SaveHazOccQuestionnaires(_incidentId, entity, token);
        private void OnSelectedTaskTypeChanged()
        {
            if (_selectedTaskType == null ||
                _taskTypes == null ||
                !_taskTypes.Any(taskType => taskType.IadId == _selectedTaskType.IadId)) return;

            _taskTypes.ToList()
                      .ForEach(taskType => taskType.Value = 0);
            _taskTypes.FirstOrDefault(
                    taskType => taskType.IadId == _selectedTaskType.IadId).IsYes = true;
        }

        private void SetLevelOfSupervision()
        {
            // Example: SupervisionLevel 2 sets only _levelOfSecDirect. The fields are written
            // directly, so the LevelOfSec setters and their write-back to SupervisionLevel do not
            // run.
            _levelOfSecNone = SupervisionLevel == 1;
            _levelOfSecDirect = SupervisionLevel == 2;
            _levelOfSecIndirect = SupervisionLevel == 3;

            // Notifications are raised by hand because the fields were assigned without Set.
            RaisePropertyChanged(() => LevelOfSecNone);
            RaisePropertyChanged(() => LevelOfSecDirect);
            RaisePropertyChanged(() => LevelOfSecIndirect);
        }

        private void OnLevelOfSecNoneChanged()
        {
            // Only a true value writes back; clearing a flag leaves SupervisionLevel as it was, so
            // unticking Direct keeps level 2.
            if (LevelOfSecNone)
            {
                SupervisionLevel = 1;
            }
        }
        private void OnLevelOfSecDirectChanged()
        {
            if (LevelOfSecDirect)
            {
                SupervisionLevel = 2;
            }
        }
        private void OnLevelOfSecIndirectChanged()
        {
            if (LevelOfSecIndirect)
            {
                SupervisionLevel = 3;
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Prepares the entity for saving. Entity.Questions is replaced by the dirty questions of
        /// each group, except task types, which go in whole whenever any one is dirty. Call it
        /// before the save so the entity carries the current answers.
        /// </summary>
        public void SetSave()
        {
            // Clearing first keeps repeated SetSave calls from adding the same question entities
            // twice.
            ClearQuestions();
            // Creates the list only when it is null; after ClearQuestions an existing list is
            // reused empty.
            InitialiseQuestions();

            SetPlanningAndPracticeForSave();
            SetJobFactorsForSave();
            SetTaskTypesForSave();
            SetToolsAndEquipmentsForSave();
            SetTrainingAndSupervisionForSave();
        }
        private void ClearQuestions()
        {
            // Does nothing when the entity, its list, or the list's contents are absent.
            if (Entity == null || Entity.Questions == null ||
                !Entity.Questions.Any()) return;
            Entity.Questions.Clear();
        }
        private void InitialiseQuestions()
        {
            if (Entity == null || Entity.Questions != null) return;
            Entity.Questions = new List<HazOccQuestions>();
        }
        private void SetPlanningAndPracticeForSave()
        {
            // Skips when the group was never built, has no dirty question, or there is no list to
            // add to.
            if (_planningAndPractice == null ||
                !_planningAndPractice.Any(question => question.IsDirty)
                || Entity == null || Entity.Questions == null) return;
            // Adds the wrapped question entities themselves. Example: five planning questions with
            // two edited add just those two.
            _planningAndPractice.Where(question => question.IsDirty)
                                .ToList()
                                .ForEach(question => Entity.Questions
                                                           .Add(question.Entity));
        }
        private void SetJobFactorsForSave()
        {
            if (_jobFactors == null ||
                !_jobFactors.Any(question => question.IsDirty)
                || Entity == null || Entity.Questions == null) return;
            _jobFactors.Where(question => question.IsDirty)
                       .ToList()
                       .ForEach(question => Entity.Questions
                                                  .Add(question.Entity));
        }
        private void SetTaskTypesForSave()
        {
            // Any single dirty task type triggers the whole group.
            if (_taskTypes == null ||
                !_taskTypes.Any(question => question.IsDirty)
                || Entity == null || Entity.Questions == null) return;
            // Unlike the other groups there is no IsDirty filter; for example, four task types
            // with one edited add all four entities.
            _taskTypes.ToList()
                      .ForEach(question => Entity.Questions
                                                 .Add(question.Entity));
        }
        private void SetToolsAndEquipmentsForSave()
        {
            if (_toolsAndEquipment == null ||
                !_toolsAndEquipment.Any(question => question.IsDirty)
                || Entity == null || Entity.Questions == null) return;
            _toolsAndEquipment.Where(question => question.IsDirty)
                              .ToList()
                              .ForEach(question => Entity.Questions
                                                         .Add(question.Entity));
        }
        private void SetTrainingAndSupervisionForSave()
        {
            if (_trainingAndSupervision == null ||
                !_trainingAndSupervision.Any(question => question.IsDirty)
                || Entity == null || Entity.Questions == null) return;
            _trainingAndSupervision.Where(question => question.IsDirty)
                                   .ToList()
                                   .ForEach(question => Entity.Questions
                                                              .Add(question.Entity));
        }

        #endregion
        #region Other Helpers
        private void InitialiseTaskTypes()
        {
            // Returns early, leaving TaskTypes null, when no question carries the
            // HazardousWorkActivities lookup code.
            if (Entity == null || Entity.Questions == null ||
                !Entity.Questions.Any(question =>
                                      question.LookupCode ==
                                      EnumsHelper
                                         .GetKeyValue(HazOccStatCodes.HazardousWorkActivities)))
                return;
            // Task types get no SrNo; each wraps its question entity and forwards answer edits to
            // RaiseExternalChanges.
            TaskTypes = new SpecialisedObservableCollection<HazOccQuestionsViewModel>(
                NavigationContext,
                Entity.Questions.Where(question =>
                                       question.LookupCode ==
                                       EnumsHelper
                                          .GetKeyValue(HazOccStatCodes
                                                          .HazardousWorkActivities))
                      .Select(question => new HazOccQuestionsViewModel(question, NavigationContext)
                      {AnswerChanged = RaiseExternalChanges}));
        }
        private void InitialisePlanningAndPractice()
        {
            if (Entity == null || Entity.Questions == null ||
                !Entity.Questions.Any(question =>
                                      question.LookupCode ==
                                      EnumsHelper
                                         .GetKeyValue(HazOccStatCodes.HazOccPlanningPractices)))
                return;
            // The Select lambda captures srNo and increments it as the sequence is enumerated,
            // numbering matching questions 1, 2, 3 in list order.
            int srNo = 0;
            PlanningAndPractice = new SpecialisedObservableCollection<HazOccQuestionsViewModel>(
                NavigationContext,
                Entity.Questions
                      .Where(question =>
                                 question.LookupCode ==
                                 EnumsHelper
                                    .GetKeyValue(HazOccStatCodes
                                                    .HazOccPlanningPractices))
                      .Select(question => new HazOccQuestionsViewModel(question, NavigationContext)
                      {SrNo = ++srNo, AnswerChanged = RaiseExternalChanges}));
        }

        private void InitialiseJobFactors()
        {
            if (Entity == null || Entity.Questions == null ||
                !Entity.Questions.Any(question =>
                                      question.LookupCode ==
                                      EnumsHelper
                                         .GetKeyValue(HazOccStatCodes.HazOccJobFactors)))
                return;
            // Same numbering scheme as PlanningAndPractice, restarted at 1 for job factors.
            int srNo = 0;
            JobFactors = new SpecialisedObservableCollection<HazOccQuestionsViewModel>(
                NavigationContext,
                Entity.Questions
                      .Where(question =>
                                 question.LookupCode ==
                                 EnumsHelper
                                    .GetKeyValue(HazOccStatCodes
                                                    .HazOccJobFactors))
                      .Select(question => new HazOccQuestionsViewModel(question, NavigationContext)
                      {SrNo = ++srNo, AnswerChanged = RaiseExternalChanges}));
        }

        private void InitialiseToolsAndEquipment()
        {
            if (Entity == null || Entity.Questions == null ||
                !Entity.Questions.Any(question =>
                                      question.LookupCode ==
                                      EnumsHelper
                                         .GetKeyValue(HazOccStatCodes.HazOccToolsEquipment)))
                return;
            // Counter restarts at 1, so each group numbers its questions independently.
            int srNo = 0;
            ToolsAndEquipment = new SpecialisedObservableCollection<HazOccQuestionsViewModel>(
                NavigationContext,
                Entity.Questions
                      .Where(question =>
                                 question.LookupCode ==
                                 EnumsHelper
                                    .GetKeyValue(HazOccStatCodes
                                                    .HazOccToolsEquipment))
                      .Select(question => new HazOccQuestionsViewModel(question, NavigationContext)
                      {SrNo = ++srNo, AnswerChanged = RaiseExternalChanges}));
        }

        private void InitialiseTrainingAndSupervision()
        {
            if (Entity == null || Entity.Questions == null ||
                !Entity.Questions.Any(question =>
                                      question.LookupCode ==
                                      EnumsHelper
                                         .GetKeyValue(HazOccStatCodes.HazOccTrainingSupervision)))
                return;
            // Numbering for training and supervision also starts at 1 in list order.
            int srNo = 0;
            TrainingAndSupervision = new SpecialisedObservableCollection<HazOccQuestionsViewModel>(
                NavigationContext,
                Entity.Questions
                      .Where(question =>
                                 question.LookupCode ==
                                 EnumsHelper
                                    .GetKeyValue(HazOccStatCodes
                                                    .HazOccTrainingSupervision))
                      .Select(question => new HazOccQuestionsViewModel(question, NavigationContext)
                      {SrNo = ++srNo, AnswerChanged = RaiseExternalChanges}));
        }

        private void SetSelectedTaskType()
        {
            // When no task type has Value 1, any existing selection is left untouched.
            if (_taskTypes == null ||
                !_taskTypes.Any(taskType => taskType.Value == 1)) return;
            // The first match wins if several have Value 1. The field is set directly, bypassing
            // the SelectedTaskType setter, with notification raised next.
            _selectedTaskType = _taskTypes.FirstOrDefault(taskType => taskType.Value == 1);
            RaisePropertyChanged(() => SelectedTaskType);
        }
        private void RaiseExternalChanges()
        {
            // Null-conditional, so edits reported before anyone subscribes, or after Cleanup nulls
            // the action, are ignored.
            ExternalChanges?.Invoke();
        }
        #endregion
        #region IDisposable implementation

        /// <summary>
        /// Determines whether any question is dirty
        /// </summary>
        public bool IsAnyQuestionDirty()
        {
            // Groups are checked in order and the first dirty question returns true. Groups never
            // built count as clean, so a response without questions returns false.
            if (_planningAndPractice != null && _planningAndPractice.Any(question => question.IsDirty == true))
            {
                return true;
            }
            else if (_jobFactors != null && _jobFactors.Any(question => question.IsDirty == true))
            {
                return true;
            }
            else if (_toolsAndEquipment != null && _toolsAndEquipment.Any(question => question.IsDirty == true))
            {
                return true;
            }
            else if (_trainingAndSupervision != null && _trainingAndSupervision.Any(question => question.IsDirty == true))
            {
                return true;
            }
            else if (_taskTypes != null && _taskTypes.Any(taskType => taskType.IsDirty == true))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Releases resources before the process of Garbage Collection
        /// </summary>
        public override void Cleanup()
        {
            // Each collection is cleaned and then nulled, so IsAnyQuestionDirty and the save
            // helpers treat it as absent afterwards.
            if (_planningAndPractice != null)
            {
                _planningAndPractice.Cleanup();
                _planningAndPractice = null;
            }
            if (_jobFactors != null)
            {
                _jobFactors.Cleanup();
                _jobFactors = null;
            }

            if (_toolsAndEquipment != null)
            {
                _toolsAndEquipment.Cleanup();
                _toolsAndEquipment = null;
            }

            if (_trainingAndSupervision != null)
            {
                _trainingAndSupervision.Cleanup();
                _trainingAndSupervision = null;
            }

            if (_taskTypes != null)
            {
                _taskTypes.Cleanup();
                _taskTypes = null;
            }

            if (_selectedTaskType != null)
            {
                _selectedTaskType.Cleanup();
                _selectedTaskType = null;
            }
            // Dropping the action stops question callbacks from reaching the listener after
            // teardown.
            ExternalChanges = null;
            // Base cleanup runs last, after this class's own state is released.
            base.Cleanup();
        }
        #endregion
        partial void OnPlanningCommentsChanged();
        partial void OnJobCommentsChanged();
        partial void OnTrainingCommentsChanged();
        partial void OnSupervisionLevelChanged();

        public bool LevelOfSecNone
        {
            get { return _levelOfSecNone; }
            set
            {
                // OnLevelOfSecNoneChanged runs only when Set reports a change, so assigning the
                // same value does not touch SupervisionLevel.
                if (Set(() => LevelOfSecNone, ref _levelOfSecNone, value))
                {
                    OnLevelOfSecNoneChanged();
                }
            }
        }

        public bool LevelOfSecDirect
        {
            get { return _levelOfSecDirect; }
            set
            {
                // Ticking Direct leads to SupervisionLevel 2 through OnLevelOfSecDirectChanged;
                // the other two flags are not cleared here.
                if (Set(() => LevelOfSecDirect, ref _levelOfSecDirect, value))
                {
                    OnLevelOfSecDirectChanged();
                }
            }
        }

        public bool LevelOfSecIndirect
        {
            get { return _levelOfSecIndirect; }
            set
            {
                // Ticking Indirect writes SupervisionLevel 3, which marks the entity dirty if the
                // level differed.
                if (Set(() => LevelOfSecIndirect, ref _levelOfSecIndirect, value))
                {
                    OnLevelOfSecIndirectChanged();
                }
            }
        }

        public SpecialisedObservableCollection<HazOccQuestionsViewModel> PlanningAndPractice
        {
            get { return _planningAndPractice; }
            set
            {
                // Raises PropertyChanged on every assignment, even for the same reference; the
                // Initialise methods assign through these setters so bindings refresh.
                _planningAndPractice = value;
                RaisePropertyChanged(() => PlanningAndPractice);
            }
        }

        public SpecialisedObservableCollection<HazOccQuestionsViewModel> JobFactors
        {
            get { return _jobFactors; }
            set
            {
                _jobFactors = value;
                RaisePropertyChanged(() => JobFactors);
            }
        }

        public SpecialisedObservableCollection<HazOccQuestionsViewModel> ToolsAndEquipment
        {
            get { return _toolsAndEquipment; }
            set
            {
                _toolsAndEquipment = value;
                RaisePropertyChanged(() => ToolsAndEquipment);
            }
        }

        public SpecialisedObservableCollection<HazOccQuestionsViewModel> TrainingAndSupervision
        {
            get { return _trainingAndSupervision; }
            set
            {
                _trainingAndSupervision = value;
                RaisePropertyChanged(() => TrainingAndSupervision);
            }
        }

        public SpecialisedObservableCollection<HazOccQuestionsViewModel> TaskTypes
        {
            get { return _taskTypes; }
            set
            {
                // Assigned by InitialiseTaskTypes; SetSelectedTaskType reads the backing field
                // afterwards.
                _taskTypes = value;
                RaisePropertyChanged(() => TaskTypes);
            }
        }

        public HazOccQuestionsViewModel SelectedTaskType
        {
            get { return _selectedTaskType; }
            set
            {
                // Assigning here does not change any task type's Value; only the reference and its
                // notification are updated.
                _selectedTaskType = value;
                RaisePropertyChanged(() => SelectedTaskType);
            }
        }
    }
}
