/*
 * Presents a questionnaire response entity for editing and saves it through the hazard-occurrence
 * data service. At construction it splits the entity's Questions by lookup code into five question
 * collections. It also mirrors SupervisionLevel into three boolean flags and picks the task type
 * whose Value is 1 as the selection. Before saving, SetSave must run: it rebuilds Entity.Questions
 * from the edited question view models, and ExecuteSave then sends that entity together with
 * IncidentId. Each question's answer change is forwarded to the ExternalChanges callback.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using HazOccQuestionnaireResponse = EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeHazOccQuestionnaireResponse;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccQuestionnaireResponseViewModel
        : BaseEntityWrapper<HazOccQuestionnaireResponse>
    {
        #region Members

        /// <summary>
        /// Callback run by RaiseExternalChanges, which every question view model built here
        /// receives as its AnswerChanged; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// These three flags mirror SupervisionLevel values 1, 2 and 3. SetLevelOfSupervision
        /// writes them directly, skipping the setters, so loading them does not write back to
        /// SupervisionLevel.
        /// </summary>
        private bool _levelOfSecNone;
        private bool _levelOfSecDirect;
        private bool _levelOfSecIndirect;

        /// <summary>
        /// Kept only on the view model, not on the entity; ExecuteSave places it beside the entity
        /// in the save request.
        /// </summary>
        private string _incidentId;

        /// <summary>
        /// Each collection holds the view models for the questions of one lookup code. A collection
        /// stays null when the entity has no question with that code, so every reader checks for
        /// null first.
        /// </summary>
        private SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> _planningAndPractice;
        private SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> _jobFactors;
        private SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> _toolsAndEquipment;
        private SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> _trainingAndSupervision;
        private SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> _taskTypes;

        /// <summary>
        /// Task type chosen by the user. Its IadId is matched against TaskTypes when the selection
        /// changes.
        /// </summary>
        private OfficeHazOccQuestionsViewModel _selectedTaskType;

        #endregion

        #region Public Properties

        public bool LevelOfSecNone
        {
            get { return _levelOfSecNone; }
            set
            {
                // Set returns true only when the value actually differs, so the change handler
                // runs once per real change.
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
                if (Set(() => LevelOfSecIndirect, ref _levelOfSecIndirect, value))
                {
                    OnLevelOfSecIndirectChanged();
                }
            }
        }

        public string IncidentId
        {
            get { return _incidentId; }
            set { Set(() => IncidentId, ref _incidentId, value); }
        }

        public SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> PlanningAndPractice
        {
            get { return _planningAndPractice; }
            set { Set(() => PlanningAndPractice, ref _planningAndPractice, value); }
        }

        public SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> JobFactors
        {
            get { return _jobFactors; }
            set { Set(() => JobFactors, ref _jobFactors, value); }
        }

        public SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> ToolsAndEquipment
        {
            get { return _toolsAndEquipment; }
            set { Set(() => ToolsAndEquipment, ref _toolsAndEquipment, value); }
        }

        public SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> TrainingAndSupervision
        {
            get { return _trainingAndSupervision; }
            set { Set(() => TrainingAndSupervision, ref _trainingAndSupervision, value); }
        }

        public SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> TaskTypes
        {
            get { return _taskTypes; }
            set { Set(() => TaskTypes, ref _taskTypes, value); }
        }

        public OfficeHazOccQuestionsViewModel SelectedTaskType
        {
            get { return _selectedTaskType; }
            set
            {
                // Reacts only to a real change; assigning the same item again leaves the task type
                // answers untouched.
                if (Set(() => SelectedTaskType, ref _selectedTaskType, value))
                {
                    OnSelectedTaskTypeChanged();
                }
            }
        }

        #region Entity

        #region PlanningComments

        /// <summary>
        /// Sets and gets the PlanningComments property.
        /// </summary>
        public string PlanningComments
        {
            get { return Entity == null ? null : Entity.PlanningComments; }
            set
            {
                // Without an entity, the value is dropped and no notification is raised.
                if (Entity == null) return;
                // The partial hook receives the value by ref and may replace it before the
                // comparison. With no implementing part, the call is compiled away.
                OnPlanningCommentsChanging(ref value);
                if (!object.Equals(Entity.PlanningComments, value))
                {
                    Entity.PlanningComments = value;
                    // Dirty marking and the Changed hook happen only on a real change. The
                    // notification below is raised even when nothing changed, so a value rewritten
                    // by the Changing hook still reaches bindings.
                    AddConditionalIsDirty();
                    OnPlanningCommentsChanged();
                }
                this.RaisePropertyChanged(() => PlanningComments);
            }
        }

        #endregion

        #region PlanningAuthorisedByUserId

        /// <summary>
        /// Sets and gets the PlanningAuthorisedByUserId property.
        /// </summary>
        public string PlanningAuthorisedByUserId
        {
            get { return Entity == null ? null : Entity.PlanningAuthorisedByUserId; }
            set
            {
                if (Entity == null) return;
                OnPlanningAuthorisedByUserIdChanging(ref value);
                if (!object.Equals(Entity.PlanningAuthorisedByUserId, value))
                {
                    Entity.PlanningAuthorisedByUserId = value;
                    AddConditionalIsDirty();
                    OnPlanningAuthorisedByUserIdChanged();
                }
                this.RaisePropertyChanged(() => PlanningAuthorisedByUserId);
            }
        }

        #endregion

        #region JobComments

        /// <summary>
        /// Sets and gets the JobComments property.
        /// </summary>
        public string JobComments
        {
            get { return Entity == null ? null : Entity.JobComments; }
            set
            {
                if (Entity == null) return;
                OnJobCommentsChanging(ref value);
                if (!object.Equals(Entity.JobComments, value))
                {
                    Entity.JobComments = value;
                    AddConditionalIsDirty();
                    OnJobCommentsChanged();
                }
                this.RaisePropertyChanged(() => JobComments);
            }
        }

        #endregion

        #region JobFactor

        /// <summary>
        /// Sets and gets the JobFactor property.
        /// </summary>
        public string JobFactor
        {
            get { return Entity == null ? null : Entity.JobFactor; }
            set
            {
                if (Entity == null) return;
                OnJobFactorChanging(ref value);
                if (!object.Equals(Entity.JobFactor, value))
                {
                    Entity.JobFactor = value;
                    AddConditionalIsDirty();
                    OnJobFactorChanged();
                }
                this.RaisePropertyChanged(() => JobFactor);
            }
        }

        #endregion

        #region TrainingComments

        /// <summary>
        /// Sets and gets the TrainingComments property.
        /// </summary>
        public string TrainingComments
        {
            get { return Entity == null ? null : Entity.TrainingComments; }
            set
            {
                if (Entity == null) return;
                OnTrainingCommentsChanging(ref value);
                if (!object.Equals(Entity.TrainingComments, value))
                {
                    Entity.TrainingComments = value;
                    AddConditionalIsDirty();
                    OnTrainingCommentsChanged();
                }
                this.RaisePropertyChanged(() => TrainingComments);
            }
        }

        #endregion

        #region SupervisionLevel

        /// <summary>
        /// Sets and gets the SupervisionLevel property.
        /// </summary>
        public Byte? SupervisionLevel
        {
            // new Byte?() is null, so with no entity the level reads as no value and none of the
            // LevelOfSec flags can match.
            get { return Entity == null ? new Byte?() : Entity.SupervisionLevel; }
            set
            {
                if (Entity == null) return;
                OnSupervisionLevelChanging(ref value);
                // object.Equals boxes both sides. Two nulls count as equal, and so do equal
                // numbers, so for example rewriting 2 over 2 does not mark the entity dirty.
                if (!object.Equals(Entity.SupervisionLevel, value))
                {
                    Entity.SupervisionLevel = value;
                    AddConditionalIsDirty();
                    OnSupervisionLevelChanged();
                }
                this.RaisePropertyChanged(() => SupervisionLevel);
            }
        }

        #endregion

        #region PlanningAuthorisedByUserName

        /// <summary>
        /// Sets and gets the PlanningAuthorisedByUserName property.
        /// </summary>
        public string PlanningAuthorisedByUserName
        {
            get { return Entity == null ? null : Entity.PlanningAuthorisedByUserName; }
            set
            {
                if (Entity == null) return;
                OnPlanningAuthorisedByUserNameChanging(ref value);
                if (!object.Equals(Entity.PlanningAuthorisedByUserName, value))
                {
                    Entity.PlanningAuthorisedByUserName = value;
                    AddConditionalIsDirty();
                    OnPlanningAuthorisedByUserNameChanged();
                }
                this.RaisePropertyChanged(() => PlanningAuthorisedByUserName);
            }
        }

        #endregion

        #region PlanningAuthorisedByFirstName

        /// <summary>
        /// Sets and gets the PlanningAuthorisedByFirstName property.
        /// </summary>
        public string PlanningAuthorisedByFirstName
        {
            get { return Entity == null ? null : Entity.PlanningAuthorisedByFirstName; }
            set
            {
                if (Entity == null) return;
                OnPlanningAuthorisedByFirstNameChanging(ref value);
                if (!object.Equals(Entity.PlanningAuthorisedByFirstName, value))
                {
                    Entity.PlanningAuthorisedByFirstName = value;
                    AddConditionalIsDirty();
                    OnPlanningAuthorisedByFirstNameChanged();
                }
                this.RaisePropertyChanged(() => PlanningAuthorisedByFirstName);
            }
        }

        #endregion

        #region PlanningAuthorisedByLastName

        /// <summary>
        /// Sets and gets the PlanningAuthorisedByLastName property.
        /// </summary>
        public string PlanningAuthorisedByLastName
        {
            get { return Entity == null ? null : Entity.PlanningAuthorisedByLastName; }
            set
            {
                if (Entity == null) return;
                OnPlanningAuthorisedByLastNameChanging(ref value);
                if (!object.Equals(Entity.PlanningAuthorisedByLastName, value))
                {
                    Entity.PlanningAuthorisedByLastName = value;
                    AddConditionalIsDirty();
                    OnPlanningAuthorisedByLastNameChanged();
                }
                this.RaisePropertyChanged(() => PlanningAuthorisedByLastName);
            }
        }

        #endregion
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// The base receives a fresh entity. OnCreated runs before OnInitialised, so anything it
        /// sets on the entity is seen when the collections are built.
        /// </summary>
        public OfficeHazOccQuestionnaireResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HazOccQuestionnaireResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region Methods

        #region Initialisation

        private void OnInitialised()
        {
            // Order matters: InitialiseTaskTypes must run before SetSelectedTaskType, which reads
            // _taskTypes to find the preselected item.
            SetLevelOfSupervision();
            InitialisePlanningAndPractice();
            InitialiseJobFactors();
            InitialiseTaskTypes();
            InitialiseToolsAndEquipment();
            InitialiseTrainingAndSupervision();

            SetSelectedTaskType();
        }

        /// <summary>
        /// Sends whatever Entity.Questions holds at this moment, so SetSave must be called first
        /// for question edits to be included.
        /// </summary>
        protected async override Task<UpdateResponse<HazOccQuestionnaireResponse>> ExecuteSave(HazOccQuestionnaireResponse entity, CancellationToken token)
        {
            var request = new HazOccQuestionnaireRequest
            {
                IncidentId = IncidentId,
                QuestionDetails = entity
            };

            return await VMService.DataService.VesselHazoccService.SaveOfficeHazOccQuestionnaires(request, token);
        }

        #endregion

        #region Event handler

        private void OnSelectedTaskTypeChanged()
        {
            // Nothing changes unless the selected item is present in TaskTypes by IadId; a
            // selection of null is ignored too.
            if(_selectedTaskType != null && _taskTypes != null && _taskTypes.Any(taskType => taskType.IadId == _selectedTaskType.IadId))
            {
                // Every task type's Value is reset to 0 first, so at most the newly selected one
                // is marked afterwards.
                _taskTypes.ToList().ForEach(taskType => taskType.Value = 0);

                // This cannot return null here, because the Any check above used the same IadId
                // predicate.
                _taskTypes.FirstOrDefault(taskType => taskType.IadId == _selectedTaskType.IadId).IsYes = true;
            }
        }

        #endregion

        #region Private Methods

        private void SetLevelOfSupervision()
        {
            // Example: a SupervisionLevel of 2 gives None false, Direct true and Indirect false. A
            // null level or any value outside 1 to 3 leaves all three false.
            _levelOfSecNone = SupervisionLevel == 1;
            _levelOfSecDirect = SupervisionLevel == 2;
            _levelOfSecIndirect = SupervisionLevel == 3;

            RaisePropertyChanged(() => LevelOfSecNone);
            RaisePropertyChanged(() => LevelOfSecDirect);
            RaisePropertyChanged(() => LevelOfSecIndirect);
        }

        private void OnLevelOfSecNoneChanged()
        {
            // Only a true value writes the level. Setting the flag to false leaves
            // SupervisionLevel as it is, and the other two flags are not updated here.
            if(LevelOfSecNone == true)
            {
                SupervisionLevel = 1;
            }
        }

        private void OnLevelOfSecDirectChanged()
        {
            if(LevelOfSecDirect == true)
            {
                SupervisionLevel = 2;
            }
        }

        private void OnLevelOfSecIndirectChanged()
        {
            if (LevelOfSecIndirect == true)
            {
                SupervisionLevel = 3;
            }
        }

        /// <summary>
        /// Rebuilds Entity.Questions from scratch on each call: it empties or creates the list,
        /// then appends the edited questions section by section. Calling it twice therefore gives
        /// no duplicates.
        /// </summary>
        public void SetSave()
        {
            ClearQuestions();
            InitialiseQuestions();

            SetPlanningAndPracticeForSave();

            SetJobFactorsForSave();

            SetTaskTypesForSave();

            SetToolsAndEquipmentsForSave();

            SetTrainingAndSupervisionForSave();
        }

        private void ClearQuestions()
        {
            // Only a non-empty list is cleared. A null list is left for InitialiseQuestions to
            // create.
            if (Entity != null && Entity.Questions != null && Entity.Questions.Any())
            {
                Entity.Questions.Clear();
            }
        }

        private void InitialiseQuestions()
        {
            if (Entity != null && Entity.Questions == null)
            {
                Entity.Questions = new System.Collections.Generic.List<OfficeHazOccQuestions>();
            }
        }

        private void SetPlanningAndPracticeForSave()
        {
            if(_planningAndPractice != null && _planningAndPractice.Any(question => question.IsDirty) && Entity != null && Entity.Questions != null)
            {
                // Only dirty questions are added, and each one is added as its view model's own
                // Entity. For example, five planning questions with two edited add two items.
                _planningAndPractice.Where(question => question.IsDirty).ToList().ForEach(question => Entity.Questions.Add(question.Entity));
            }
        }

        private void SetJobFactorsForSave()
        {
            if (_jobFactors != null && _jobFactors.Any(question => question.IsDirty) && Entity != null && Entity.Questions != null)
            {
                _jobFactors.Where(question => question.IsDirty).ToList().ForEach(question => Entity.Questions.Add(question.Entity));
            }
        }

        private void SetTaskTypesForSave()
        {
            if (_taskTypes != null && _taskTypes.Any(question => question.IsDirty) && Entity != null && Entity.Questions != null)
            {
                // Unlike the other sections, every task type is added once any one is dirty.
                // OnSelectedTaskTypeChanged rewrites Value on all of them, not just the selected
                // one.
                _taskTypes.ToList().ForEach(question => Entity.Questions.Add(question.Entity));
            }
        }

        private void SetToolsAndEquipmentsForSave()
        {
            if (_toolsAndEquipment != null && _toolsAndEquipment.Any(question => question.IsDirty) && Entity != null && Entity.Questions != null)
            {
                _toolsAndEquipment.Where(question => question.IsDirty).ToList().ForEach(question => Entity.Questions.Add(question.Entity));
            }
        }

        private void SetTrainingAndSupervisionForSave()
        {
            if (_trainingAndSupervision != null && _trainingAndSupervision.Any(question => question.IsDirty) && Entity != null && Entity.Questions != null)
            {
                _trainingAndSupervision.Where(question => question.IsDirty).ToList().ForEach(question => Entity.Questions.Add(question.Entity));
            }
        }

        private void InitialisePlanningAndPractice()
        {
            if(Entity != null && Entity.Questions != null && Entity.Questions.Any(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OPLPR)))
            {
                // srNo is incremented inside Select as the collection reads the sequence, so the
                // matching questions are numbered 1, 2, 3 in their order within Questions.
                var srNo = 0;
                PlanningAndPractice = new SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel>(NavigationContext, Entity.Questions.Where(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OPLPR)).Select(question => new OfficeHazOccQuestionsViewModel(question, NavigationContext) { SrNo = ++srNo, AnswerChanged = RaiseExternalChanges}));
            }
        }

        private void InitialiseJobFactors()
        {
            if (Entity != null && Entity.Questions != null && Entity.Questions.Any(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OPEFA)))
            {
                // Same numbering as PlanningAndPractice: it restarts at 1 for this section.
                var srNo = 0;
                JobFactors = new SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel>(NavigationContext, Entity.Questions.Where(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OPEFA)).Select(question => new OfficeHazOccQuestionsViewModel(question, NavigationContext) { SrNo = ++srNo, AnswerChanged = RaiseExternalChanges }));
            }
        }

        private void InitialiseToolsAndEquipment()
        {
            if (Entity != null && Entity.Questions != null && Entity.Questions.Any(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OVEEQ)))
            {
                // Numbering restarts at 1 for this section as well.
                var srNo = 0;
                ToolsAndEquipment = new SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel>(NavigationContext, Entity.Questions.Where(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OVEEQ)).Select(question => new OfficeHazOccQuestionsViewModel(question, NavigationContext) { SrNo = ++srNo, AnswerChanged = RaiseExternalChanges}));
            }
        }

        private void InitialiseTrainingAndSupervision()
        {
            if(Entity != null && Entity.Questions != null && Entity.Questions.Any(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OTRSK)))
            {
                // Numbering restarts at 1 here too.
                var srNo = 0;
                TrainingAndSupervision = new SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel>(NavigationContext, Entity.Questions.Where(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OTRSK)).Select(question => new OfficeHazOccQuestionsViewModel(question, NavigationContext) { SrNo = ++srNo, AnswerChanged = RaiseExternalChanges}));
            }
        }

        private void InitialiseTaskTypes()
        {
            if (Entity != null && Entity.Questions != null && Entity.Questions.Any(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OJFTS)))
            {
                // Task types get no SrNo, unlike the other four sections.
                TaskTypes = new SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel>(NavigationContext, Entity.Questions.Where(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OJFTS)).Select(question => new OfficeHazOccQuestionsViewModel(question, NavigationContext) { AnswerChanged = RaiseExternalChanges }));
            }
        }

        private void SetSelectedTaskType()
        {
            if (_taskTypes != null && _taskTypes.Any(taskType => taskType.Value == 1))
            {
                // The first task type with Value 1 wins. Writing the field directly skips
                // OnSelectedTaskTypeChanged, so the loaded answers are not reset.
                _selectedTaskType = _taskTypes.FirstOrDefault(taskType => taskType.Value == 1);
                RaisePropertyChanged(() => SelectedTaskType);
            }
        }

        private void RaiseExternalChanges()
        {
            // Does nothing when no callback is attached, including after Cleanup.
            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// Checks the sections in a fixed order and returns at the first dirty question. Null or
        /// fully clean sections give false. The entity's own fields, such as the comments, are not
        /// checked.
        /// </summary>
        public bool IsAnyQuestionDirty()
        {
            if(_planningAndPractice != null && _planningAndPractice.Any(question => question.IsDirty))
            {
                return true;
            }
            else if(_jobFactors != null && _jobFactors.Any(question => question.IsDirty))
            {
                return true;
            }
            else if(_toolsAndEquipment != null && _toolsAndEquipment.Any(question => question.IsDirty))
            {
                return true;
            }
            else if(_trainingAndSupervision != null && _trainingAndSupervision.Any(question => question.IsDirty))
            {
                return true;
            }
            else if(_taskTypes != null && _taskTypes.Any(taskType => taskType.IsDirty))
            {
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Each collection is cleaned up and set to null. After this, IsAnyQuestionDirty returns
        /// false and SetSave adds no questions. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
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

            ExternalChanges = null;

            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Partial hooks called from the entity-backed setters. The Changing hooks receive the
        /// value by ref, and any hook with no implementation is removed by the compiler.
        /// </summary>
        partial void OnPlanningCommentsChanging(ref string value);
        partial void OnPlanningCommentsChanged();
        partial void OnPlanningAuthorisedByUserIdChanging(ref string value);
        partial void OnPlanningAuthorisedByUserIdChanged();
        partial void OnJobCommentsChanging(ref string value);
        partial void OnJobCommentsChanged();
        partial void OnJobFactorChanging(ref string value);
        partial void OnJobFactorChanged();
        partial void OnTrainingCommentsChanging(ref string value);
        partial void OnTrainingCommentsChanged();
        partial void OnSupervisionLevelChanging(ref Byte? value);
        partial void OnSupervisionLevelChanged();
        partial void OnPlanningAuthorisedByUserNameChanging(ref string value);
        partial void OnPlanningAuthorisedByUserNameChanged();
        partial void OnPlanningAuthorisedByFirstNameChanging(ref string value);
        partial void OnPlanningAuthorisedByFirstNameChanged();
        partial void OnPlanningAuthorisedByLastNameChanging(ref string value);
        partial void OnPlanningAuthorisedByLastNameChanged();
    }
}
