/*
 * Backs the root-cause step of a hazardous-occurrence incident. On construction it splits the
 * wrapped entity's question list into job, human and management factor trees. It also builds a
 * list of direct causes from every question whose Value is 1. Each top-level factor question gets
 * a callback, so a reported answer change is recorded, the matching direct cause is added or
 * removed, and the owner is told through ExternalChanges. SetSave must run before saving so the
 * entity's question list is replaced with the recorded answers. IncidentId must be set first,
 * because the save is sent under it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazOccRootCauseViewModel : BaseEntityWrapper<HazOccRootCause>
    {
        /// <summary>
        /// Holds the single callback an owner assigns to learn that an answer changed. Cleanup
        /// clears it.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Holds the answers changed since construction, one entry per IadId. SetSave copies
        /// exactly these into the entity.
        /// </summary>
        private List<HazOccQuestions> _updatedAnswers;
        private SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel> _jobFactors;
        private SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel> _humanFactors;
        private SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel> _managementFactors;

        private string _incidentId;
        private SpecialisedObservableCollection<DirectCauseItemViewModel> _selectedCauses;

        public HazOccRootCauseViewModel(HazOccRootCause entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        public HazOccRootCauseViewModel(INavigationContext context)
            : base(new HazOccRootCause(), context, true, true, true)
        {
            OnInitialised();
        }

        #region Methods
        /// <summary>
        /// SelectedCauses must exist before AddDirectCauses adds to it, hence this order. The three
        /// factor builders read Entity.RootCauses directly, and each leaves its collection null
        /// when no question carries its lookup code.
        /// </summary>
        private void OnInitialised()
        {
            InitialiseUpdatedAnswers();
            InitialiseSelectedCauses();
            AddDirectCauses(Entity.RootCauses);
            InitialiseJobFactors();
            InitialiseHumanFactors();
            InitialiseManagementFactors();
        }

        protected override async Task<UpdateResponse<HazOccRootCause>> ExecuteSave(HazOccRootCause entity, CancellationToken token)
        {
            // Sends the current incident id with the entity, so IncidentId has to be assigned
            // before a save.
            return await VMService.DataService.VesselHazoccService.SaveHazOccRootCauses(_incidentId, entity, token);
        }

        private void AddDirectCauses(List<HazOccQuestions> rootCauses)
        {
            // Only questions answered with Value 1 become direct causes. A null list, or one with
            // no such answer, adds nothing.
            if (rootCauses != null && rootCauses.Any(cause => cause.Value == 1))
            {
                // Sorting by LookupCode keeps causes of the same category next to each other in
                // the selected list.
                rootCauses = rootCauses.OrderBy(cause => cause.LookupCode).ToList();
                foreach (HazOccQuestions cause in rootCauses.Where(cause => cause.Value == 1))
                {
                    SelectedCauses.Add(new DirectCauseItemViewModel(NavigationContext)
                    {
                        SubStandardName = GetSubStandardName(cause.LookupCode),
                        IadId = cause.IadId,
                        Cause = cause.LongDescription
                    });
                }
            }
        }

        /// <summary>
        /// The incident the save is keyed by.
        /// </summary>
        public string IncidentId
        {
            get { return _incidentId; }
            set { _incidentId = value; }
        }

        /// <summary>
        /// The existing list is emptied in place, so any other holder of that list object sees it
        /// empty. It is then replaced with a copy of _updatedAnswers. If two answers were changed
        /// since construction, RootCauses ends with exactly those two entries, whatever it held
        /// before.
        /// </summary>
        public void SetSave()
        {
            ClearQuestions();
            InitialiseQuestions();
            InitialiseUpdatedAnswers();
            Entity.RootCauses = new List<HazOccQuestions>(_updatedAnswers);
        }

        private void InitialiseSelectedCauses()
        {
            // Creates the collection only when it is missing, so existing entries are kept.
            // Assigning through the property raises a change notification.
            if (_selectedCauses == null)
            {
                SelectedCauses = new SpecialisedObservableCollection<DirectCauseItemViewModel>(NavigationContext);
            }
        }
        private void InitialiseUpdatedAnswers()
        {
            if (_updatedAnswers == null)
            {
                _updatedAnswers = new List<HazOccQuestions>();
            }
        }

        private void ClearQuestions()
        {
            if (Entity != null && Entity.RootCauses != null && Entity.RootCauses.Any())
            {
                Entity.RootCauses.Clear();
            }
        }

        private void InitialiseQuestions()
        {
            if (Entity != null && Entity.RootCauses == null)
            {
                Entity.RootCauses = new List<HazOccQuestions>();
            }
        }

        private void InitialiseManagementFactors()
        {
            if (Entity != null && Entity.RootCauses != null && Entity.RootCauses.Any(question => question.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Managementfailure)))
            {
                // Top-level factors are the questions of this category with no ParentIadId. Each
                // one is wrapped in its own question view model.
                ManagementFactors = new SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel>(NavigationContext, Entity.RootCauses.Where(rootCause => rootCause.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Managementfailure) && string.IsNullOrWhiteSpace(rootCause.ParentIadId)).Select(rootCause => new HazOccRootCauseQuestionsViewModel(rootCause, NavigationContext)));

                if (ManagementFactors != null && ManagementFactors.Any())
                {
                    ManagementFactors.ToList().ForEach(factor =>
                    {
                        // Every child question of the category (those with a ParentIadId) is
                        // handed to each top-level factor. The factor's answer callback is pointed
                        // at RaiseRootCauseAnswerChanged, replacing any earlier one.
                        factor.AddChildren(Entity.RootCauses.Where(rootCause => rootCause.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Managementfailure) && !string.IsNullOrWhiteSpace(rootCause.ParentIadId)).ToList());
                        factor.RootCauseAnswerChanged = RaiseRootCauseAnswerChanged;
                    });
                }
            }
        }

        private void InitialiseHumanFactors()
        {
            if (Entity != null && Entity.RootCauses != null && Entity.RootCauses.Any(question => question.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.HumanFactors)))
            {
                // Built the same way as the management factors: parentless human-factor questions
                // become top-level factors, and each is given all child questions of the category.
                HumanFactors = new SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel>(NavigationContext, Entity.RootCauses.Where(rootCause => rootCause.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.HumanFactors) && string.IsNullOrWhiteSpace(rootCause.ParentIadId)).Select(rootCause => new HazOccRootCauseQuestionsViewModel(rootCause, NavigationContext)));

                if (HumanFactors != null && HumanFactors.Any())
                {
                    HumanFactors.ToList().ForEach(factor =>
                    {
                        factor.AddChildren(Entity.RootCauses.Where(rootCause => rootCause.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.HumanFactors) && !string.IsNullOrWhiteSpace(rootCause.ParentIadId)).ToList());
                        factor.RootCauseAnswerChanged = RaiseRootCauseAnswerChanged;
                    });
                }
            }
        }

        private void UpdateAnswer(HazOccRootCauseQuestionsViewModel child)
        {
            if (child != null)
            {
                // Answers are matched by IadId. An existing entry only takes the new Value, while
                // a first change stores the question's entity itself. FirstOrDefault cannot return
                // null here because Any has just matched.
                if (_updatedAnswers != null && _updatedAnswers.Any(answer => answer.IadId == child.IadId))
                {
                    _updatedAnswers.FirstOrDefault(answer => answer.IadId == child.IadId).Value = child.Value;
                }
                else
                {
                    _updatedAnswers.Add(child.Entity);
                }
            }            
        }

        private void UpdateSelectedCauses(HazOccRootCauseQuestionsViewModel cause)
        {
            if (cause != null)
            {
                // A cause already in the list is removed only once it has been unchecked. A listed
                // cause that is still checked stays as it is.
                if (_selectedCauses != null && _selectedCauses.Any(rootCause => rootCause.IadId == cause.IadId))
                {
                    if (!cause.IsChecked)
                    {
                        DirectCauseItemViewModel directCause = _selectedCauses.FirstOrDefault(rootCause => rootCause.IadId == cause.IadId);
                        if (directCause != null)
                        {
                            _selectedCauses.Remove(directCause);
                        }
                    }
                }
                else
                {
                    // Guards against a null collection before the new direct cause is added with
                    // its category label.
                    InitialiseSelectedCauses();
                    _selectedCauses.Add(new DirectCauseItemViewModel(NavigationContext) { IadId = cause.IadId, Cause = cause.LongDescription, SubStandardName = GetSubStandardName(cause.LookupCode) });
                }
            }
        }

        /// <summary>
        /// Maps a lookup code to the category label shown beside a direct cause. Any other code
        /// gives null.
        /// </summary>
        private string GetSubStandardName(string lookupCode)
        {
            if (lookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.HumanFactors))
            {
                return "Human Factors";
            }
            else if (lookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.JobFactors))
            {
                return "Job Factors";
            }
            else if (lookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Managementfailure))
            {
                return "Management Failure";
            }
            return null;
        }

        private void InitialiseJobFactors()
        {
            if (Entity != null && Entity.RootCauses != null && Entity.RootCauses.Any(question => question.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.JobFactors)))
            {
                // Same pattern as the other two categories: parentless job-factor questions become
                // top-level factors, and each receives every job-factor child question.
                JobFactors = new SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel>(NavigationContext, Entity.RootCauses.Where(rootCause => rootCause.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.JobFactors) && string.IsNullOrWhiteSpace(rootCause.ParentIadId)).Select(rootCause => new HazOccRootCauseQuestionsViewModel(rootCause, NavigationContext)));

                if (JobFactors != null && JobFactors.Any())
                {
                    JobFactors.ToList().ForEach(factor =>
                    {
                        factor.AddChildren(Entity.RootCauses.Where(rootCause => rootCause.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.JobFactors) && !string.IsNullOrWhiteSpace(rootCause.ParentIadId)).ToList());
                        factor.RootCauseAnswerChanged = RaiseRootCauseAnswerChanged;
                    });
                }
            }
        }

        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }
        #endregion

        #region Housekeeping
        public override void Cleanup()
        {
            // Dropping the owner's callback releases this object's reference to the owner.
            // base.Cleanup runs last, after every field has been released.
            ExternalChanges = null;

            if (_jobFactors != null)
            {
                _jobFactors.Cleanup();
                _jobFactors = null;
            }

            if (_humanFactors != null)
            {
                _humanFactors.Cleanup();
                _humanFactors = null;
            }

            if (_managementFactors != null)
            {
                _managementFactors.Cleanup();
                _managementFactors = null;
            }

            if (_updatedAnswers != null)
            {
                _updatedAnswers.Clear();
                _updatedAnswers = null;
            }

            if (_selectedCauses != null)
            {
                _selectedCauses.Cleanup();
                _selectedCauses = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Stays null until construction finds a question with the job-factor lookup code.
        /// </summary>
        public SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel> JobFactors
        {
            get { return _jobFactors; }
            set
            {
                _jobFactors = value;
                RaisePropertyChanged(() => JobFactors);
            }
        }

        public SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel> HumanFactors
        {
            get { return _humanFactors; }
            set
            {
                _humanFactors = value;
                RaisePropertyChanged(() => HumanFactors);
            }
        }

        public SpecialisedObservableCollection<HazOccRootCauseQuestionsViewModel> ManagementFactors
        {
            get { return _managementFactors; }
            set
            {
                _managementFactors = value;
                RaisePropertyChanged(() => ManagementFactors);
            }
        }

        /// <summary>
        /// Filled on construction from answers with Value 1, then kept in step with checked changes
        /// by UpdateSelectedCauses.
        /// </summary>
        public SpecialisedObservableCollection<DirectCauseItemViewModel> SelectedCauses
        {
            get { return _selectedCauses; }
            set
            {
                _selectedCauses = value;
                RaisePropertyChanged(() => SelectedCauses);
            }
        }

        /// <summary>
        /// A changed answer is recorded, the selected causes follow it and the owner is told.
        /// </summary>
        private void RaiseRootCauseAnswerChanged(HazOccRootCauseQuestionsViewModel cause)
        {
            // The answer is recorded before the selected causes change and the owner is notified,
            // so an ExternalChanges handler already sees both updates.
            UpdateAnswer(cause);
            UpdateSelectedCauses(cause);
            RaiseExternalChanges();
        }
    }
}
