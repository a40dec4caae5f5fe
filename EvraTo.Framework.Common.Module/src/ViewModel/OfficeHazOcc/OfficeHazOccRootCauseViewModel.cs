/*
 * Presents an office hazard-occurrence root-cause record as three question groups plus a list of
 * chosen causes, and sends the record through the data service on save. OnInitialised splits the
 * entity's RootCauses by lookup code into job, human and management groups. It wraps each
 * top-level question and gives it that code's child questions, and it seeds SelectedCauses from
 * questions whose Value is 1. Each top-level question reports answer changes back here, which
 * marks the model dirty, records the answer, adds or removes the matching chosen cause and fires
 * ExternalChanges. SetSave swaps RootCauses for just the recorded answers, so a save made after it
 * sends only those.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccRootCauseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeHazOccRootCause>
    {
        #region Fields
        /// <summary>
        /// Callback with no arguments, fired after each answer change once the dirty flag, the
        /// recorded answers and the chosen causes have been updated; null means no listener.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Answers changed since load, one entry per IadId: the first change to a question adds its
        /// entity, and later changes copy only the Value onto that entry. SetSave turns this list
        /// into the saved RootCauses.
        /// </summary>
        private List<OfficeHazOccQuestions> _updatedAnswers;

        /// <summary>
        /// Each of the three groups holds only top-level questions with its lookup code and keeps
        /// its previous value, null at first, when the entity has no question with that code.
        /// </summary>
        private SpecialisedObservableCollection<OfficeHazOccRootCauseQuestionsViewModel> _jobFactors;
        private SpecialisedObservableCollection<OfficeHazOccRootCauseQuestionsViewModel> _humanFactors;
        private SpecialisedObservableCollection<OfficeHazOccRootCauseQuestionsViewModel> _managementFactors;
        /// <summary>
        /// Sent along with the root causes by ExecuteSave; nothing in this class assigns it, so it
        /// must be set from outside before saving.
        /// </summary>
        private string _incidentId;
        /// <summary>
        /// Causes shown as chosen: seeded from questions whose Value is 1 and then kept in step
        /// with each answer change, matched by IadId.
        /// </summary>
        private SpecialisedObservableCollection<OfficeHazOccDirectCauseItemViewModel> _selectedCauses;
        #endregion
        #region Properties 

        public SpecialisedObservableCollection<OfficeHazOccRootCauseQuestionsViewModel> JobFactors
        {
            get { return _jobFactors; }
            set
            {
                Set(() => JobFactors, ref _jobFactors, value);

            }
        }

        public SpecialisedObservableCollection<OfficeHazOccRootCauseQuestionsViewModel> HumanFactors
        {
            get { return _humanFactors; }
            set
            {
                Set(() => HumanFactors, ref _humanFactors, value);

            }
        }

        public SpecialisedObservableCollection<OfficeHazOccRootCauseQuestionsViewModel> ManagementFactors
        {
            get { return _managementFactors; }
            set
            {
                Set(() => ManagementFactors, ref _managementFactors, value);

            }
        }

        public string IncidentId
        {
            get { return _incidentId; }
            set
            {
                Set(() => IncidentId, ref _incidentId, value);
            }
        }
        public SpecialisedObservableCollection<OfficeHazOccDirectCauseItemViewModel> SelectedCauses
        {
            get { return _selectedCauses; }
            set
            {
                Set(() => SelectedCauses, ref _selectedCauses, value);
            }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="context">Navigation context</param>
        /// <param name="isStartMarkingDirty">Boolean flag to indicate if the instance can be marked dirty</param>
        public OfficeHazOccRootCauseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeHazOccRootCause(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised reads Entity.RootCauses, which at this point belongs to the new
            // OfficeHazOccRootCause passed to the base constructor.
            OnCreated();
            OnInitialised();
        }

        public void OnInitialised()
        {

            // The answer list and the chosen-cause collection must exist before the groups are
            // built, because AddDirectCauses writes into SelectedCauses and every group's change
            // handler writes into both; each is created only when null, so existing contents are
            // kept.
            InitialiseUpdatedAnswers();
            InitialiseSelectedCauses();
            // AddDirectCauses appends without clearing, so items already in SelectedCauses from an
            // earlier run remain.
            AddDirectCauses(Entity.RootCauses);
            // A group is rebuilt only when at least one question carries its code; otherwise its
            // property is left as it was.
            InitialiseJobFactors();
            InitialiseHumanFactors();
            InitialiseManagementFactors();

        }

        /// <summary>
        /// Sends IncidentId together with the whole entity in one request and returns the service's
        /// response as is, passing the token through for cancellation.
        /// </summary>
        protected override async Task<UpdateResponse<EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeHazOccRootCause>> ExecuteSave(EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeHazOccRootCause entity, CancellationToken token)
        {
            var updateResult = await VMService.DataService.VesselHazoccService.SaveOfficeHazOccRootCauses(new EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.SaveOfficeHazOccRootCausesRequest { IncidentId = _incidentId, RootCauses = entity }, token);

            return updateResult;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds one chosen-cause item for each question whose Value is 1, labelled by
        /// GetSubStandardName; a null list, or one with no such question, adds nothing.
        /// </summary>
        private void AddDirectCauses(List<OfficeHazOccQuestions> rootCauses)
        {

            if (rootCauses != null && rootCauses.Any(cause => cause.Value == 1))
            {
                // Sorting reassigns only the local variable, so Entity.RootCauses keeps its order;
                // OrderBy is stable, so questions sharing a code keep their original relative
                // order.
                rootCauses = rootCauses.OrderBy(cause => cause.LookupCode).ToList();
                foreach (var cause in rootCauses.Where(cause => cause.Value == 1))
                {
                    SelectedCauses.Add(new OfficeHazOccDirectCauseItemViewModel(NavigationContext)
                    {
                        SubStandardName = GetSubStandardName(cause.LookupCode),
                        IadId = cause.IadId,
                        Cause = cause.LongDescription
                    });
                }
            }
        }

        /// <summary>
        /// Prepares the entity for saving by leaving RootCauses as a new list that holds only the
        /// answers changed since load, so untouched questions are left out. With no changes
        /// recorded the list is empty, not null.
        /// </summary>
        public void SetSave()
        {
            // The old list is emptied in place before it is replaced, so anything else holding
            // that same list object also sees it empty.
            ClearQuestions();
            InitialiseQuestions();
            InitialiseUpdatedAnswers();
            // Copying into a new list keeps later additions to _updatedAnswers out of the list the
            // entity holds; the answer objects inside are the same references.
            Entity.RootCauses = new List<OfficeHazOccQuestions>(_updatedAnswers);
        }

        /// <summary>
        /// Creates the collection only when it is absent, so existing chosen causes are never
        /// discarded here.
        /// </summary>
        private void InitialiseSelectedCauses()
        {
            if (_selectedCauses == null)
            {
                SelectedCauses = new SpecialisedObservableCollection<OfficeHazOccDirectCauseItemViewModel>(NavigationContext);
            }
        }

        private void InitialiseUpdatedAnswers()
        {
            if (_updatedAnswers == null)
            {
                _updatedAnswers = new List<OfficeHazOccQuestions>();
            }
        }

        /// <summary>
        /// A null RootCauses is left alone here; InitialiseQuestions then supplies an empty list.
        /// </summary>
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
                Entity.RootCauses = new List<OfficeHazOccQuestions>();
            }

        }



        /// <summary>
        /// Questions coded ORCMAN with a blank ParentIadId become the group's top-level view
        /// models, and each of them receives, through AddChildren, the full list of ORCMAN
        /// questions that do have a ParentIadId.
        /// </summary>
        private void InitialiseManagementFactors()
        {
            if (Entity != null && Entity.RootCauses != null && Entity.RootCauses.Any(question => question.LookupCode == OfficeHazOccLookupCodes.ORCMAN.GetKeyValue()))
            {
                ManagementFactors = new SpecialisedObservableCollection<OfficeHazOccRootCauseQuestionsViewModel>(
                    NavigationContext, (Entity.RootCauses.Where(rootCause => rootCause.LookupCode == OfficeHazOccLookupCodes.ORCMAN.GetKeyValue() && string.IsNullOrWhiteSpace(rootCause.ParentIadId)).Select(rootCause => new OfficeHazOccRootCauseQuestionsViewModel(rootCause, NavigationContext))));

                if (ManagementFactors != null && ManagementFactors.Any())
                {
                    ManagementFactors.ToList().ForEach(factor =>
                    {
                        factor.AddChildren(Entity.RootCauses.Where(rootCause => rootCause.LookupCode == OfficeHazOccLookupCodes.ORCMAN.GetKeyValue() && !string.IsNullOrWhiteSpace(rootCause.ParentIadId)).ToList());
                        // Only the top-level view models are given the change handler here.
                        factor.RootCauseAnswerChanged = RaiseRootCauseAnswerChanged;

                    });
                }


            }

        }

        /// <summary>
        /// Human-factor counterpart of InitialiseManagementFactors, selecting questions with the
        /// ORCHUM code.
        /// </summary>
        private void InitialiseHumanFactors()
        {
            if (Entity != null && Entity.RootCauses != null && Entity.RootCauses.Any(question => question.LookupCode == OfficeHazOccLookupCodes.ORCHUM.GetKeyValue()))
            {
                HumanFactors = new SpecialisedObservableCollection<OfficeHazOccRootCauseQuestionsViewModel>(
                    NavigationContext, (Entity.RootCauses.Where(rootCause => rootCause.LookupCode == OfficeHazOccLookupCodes.ORCHUM.GetKeyValue() && string.IsNullOrWhiteSpace(rootCause.ParentIadId)).Select(rootCause => new OfficeHazOccRootCauseQuestionsViewModel(rootCause, NavigationContext))));

                if (HumanFactors != null && HumanFactors.Any())
                {
                    HumanFactors.ToList().ForEach(factor =>
                    {
                        factor.AddChildren(Entity.RootCauses.Where(rootCause => rootCause.LookupCode == OfficeHazOccLookupCodes.ORCHUM.GetKeyValue() && !string.IsNullOrWhiteSpace(rootCause.ParentIadId)).ToList());
                        factor.RootCauseAnswerChanged = RaiseRootCauseAnswerChanged;

                    });
                }


            }

        }

        /// <summary>
        /// Order matters: the model is marked dirty and the answer and the chosen causes are
        /// updated before ExternalChanges fires, so a listener reading this view model sees the new
        /// state.
        /// </summary>
        private void RaiseRootCauseAnswerChanged(OfficeHazOccRootCauseQuestionsViewModel child)
        {
            AddIsDirty();
            UpdateAnswer(child);
            UpdateSelectedCauses(child);
            RaiseExternalChanges();
        }


        /// <summary>
        /// Looks the question up by IadId. For example, a first change to question X adds X's
        /// entity, and a second change finds that entry and copies X's current Value onto it, so
        /// the list never holds X twice.
        /// </summary>
        private void UpdateAnswer(OfficeHazOccRootCauseQuestionsViewModel child)
        {
            if (child != null)
            {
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

        /// <summary>
        /// There are three outcomes by IadId: present and unchecked removes the item, present and
        /// checked leaves it alone, and absent adds a new item whatever IsChecked says.
        /// </summary>
        private void UpdateSelectedCauses(OfficeHazOccRootCauseQuestionsViewModel cause)
        {


            if (cause != null)
            {
                if (_selectedCauses != null && _selectedCauses.Any(rootCause => rootCause.IadId == cause.IadId))
                {
                    if (!cause.IsChecked)
                    {
                        var selectedCause = _selectedCauses.FirstOrDefault(rootCause => rootCause.IadId == cause.IadId);
                        if (selectedCause != null)
                        {
                            _selectedCauses.Remove(selectedCause);
                        }
                    }

                }
                else
                {
                    // Recreates the collection if it was null, so the Add below has a target.
                    InitialiseSelectedCauses();
                    _selectedCauses.Add(new OfficeHazOccDirectCauseItemViewModel(NavigationContext)
                    {
                        IadId = cause.IadId,
                        Cause = cause.LongDescription,
                        SubStandardName = GetSubStandardName(cause.LookupCode)
                    });
                }
            }
        }

        /// <summary>
        /// Maps a lookup code to the label used for chosen causes; any other code, including null,
        /// yields null.
        /// </summary>
        private string GetSubStandardName(string lookupCode)
        {
            if (lookupCode == OfficeHazOccLookupCodes.ORCHUM.GetKeyValue()) { return "Human Factors"; }
            if (lookupCode == OfficeHazOccLookupCodes.ORCJOB.GetKeyValue()) { return "Job Factors"; }
            if (lookupCode == OfficeHazOccLookupCodes.ORCMAN.GetKeyValue()) { return "Management Failure"; }
            return null;

        }
        /// <summary>
        /// Job-factor counterpart of InitialiseManagementFactors, selecting questions with the
        /// ORCJOB code.
        /// </summary>
        private void InitialiseJobFactors()
        {
            if (Entity != null && Entity.RootCauses != null && Entity.RootCauses.Any(question => question.LookupCode == OfficeHazOccLookupCodes.ORCJOB.GetKeyValue()))
            {
                JobFactors = new SpecialisedObservableCollection<OfficeHazOccRootCauseQuestionsViewModel>(
                    NavigationContext, Entity.RootCauses.Where(rootCause => rootCause.LookupCode == OfficeHazOccLookupCodes.ORCJOB.GetKeyValue() && string.IsNullOrWhiteSpace(rootCause.ParentIadId)).Select(rootCause => new OfficeHazOccRootCauseQuestionsViewModel(rootCause, NavigationContext)));

                if (JobFactors != null && JobFactors.Any())
                {
                    JobFactors.ToList().ForEach(factor =>
                    {
                        factor.AddChildren(Entity.RootCauses.Where(rootCause => rootCause.LookupCode == OfficeHazOccLookupCodes.ORCJOB.GetKeyValue() && !string.IsNullOrWhiteSpace(rootCause.ParentIadId)).ToList());
                        factor.RootCauseAnswerChanged = RaiseRootCauseAnswerChanged;

                    });
                }

            }

        }

        /// <summary>
        /// Invokes the callback only when one is attached.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Detaches the callback, cleans up and nulls each owned collection and the answer list,
        /// and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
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
    }
}
