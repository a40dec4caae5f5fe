/*
 * A view model over one hazardous-occurrence direct-cause record. It splits the record's
 * DirectCauses questions into substandard acts and substandard conditions, wrapping each question
 * in a view model whose DirectCauseActionChanged callback is wired back here. From those questions
 * it builds a SelectedDirectCauses list of ticked causes and keeps it in step with later tick
 * changes, together with flags for the two "other" options. Before saving, SetSave rebuilds the
 * entity's question list from the dirty questions only. ExecuteSave then sends the entity keyed by
 * IncidentId, and the ExternalChanges and OtherSelectedChanged actions tell the owning view of
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazOccDirectCauseViewModel : BaseEntityWrapper<HazOccDirectCause>
    {
        /// <summary>
        /// Stays null when the entity has no act questions, so every reader checks for null first.
        /// </summary>
        private SpecialisedObservableCollection<HazOccQuestionsViewModel> _subStandardActs;
        /// <summary>
        /// Holds only condition questions that are not parents of another question, and stays null
        /// when there are none.
        /// </summary>
        private SpecialisedObservableCollection<HazOccQuestionsViewModel> _subStandardConditions;
        private SpecialisedObservableCollection<DirectCauseItemViewModel> _selectedDirectCauses;
        /// <summary>
        /// Passed as-is to the save call, so it is null if IncidentId was never set.
        /// </summary>
        private string _incidentId;

        /// <summary>
        /// Backing fields for the "other" flags, read directly after their setters run to decide
        /// whether to clear a comment.
        /// </summary>
        private bool _isOtherActSelected;
        private bool _isOtherConditionSelected;

        /// <summary>
        /// Invoked after every tick change reported by a question; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Invoked whenever an "other" flag is recomputed or changed.
        /// </summary>
        public Action OtherSelectedChanged;

        /// <summary>
        /// Wraps an existing entity and builds the question collections from its DirectCauses.
        /// </summary>
        public HazOccDirectCauseViewModel(HazOccDirectCause entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a fresh, empty entity and differs from the first constructor only in the first
        /// flag passed to the base class.
        /// </summary>
        public HazOccDirectCauseViewModel(INavigationContext context)
            : base(new HazOccDirectCause(), context, true, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// The selected-cause list must exist before the ticked acts and conditions are added to it.
        /// </summary>
        private void OnInitialised()
        {
            InitialiseDirectCauses();
            // Acts and conditions must be built before AddDirectCauses reads their ticked items.
            InitialiseSubStandardActs();
            InitialiseSubStandardConditions();
            AddDirectCauses();
            // Runs last because it reads both question collections, and it raises
            // OtherSelectedChanged once for the initial state.
            UpdateOtherCommentsEnability();
        }

        public string SubStandardActComment
        {
            get => Entity?.SubStandardActComment;
            // A null Entity returns without raising PropertyChanged, and an unchanged value raises
            // the event without calling AddConditionalIsDirty.
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SubStandardActComment, value))
                {
                    Entity.SubStandardActComment = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SubStandardActComment);
            }
        }

        public string SubStandardConditionComment
        {
            get => Entity?.SubStandardConditionComment;
            set
            {
                // Same rules as the act comment: no entity means nothing happens, and only a real
                // change calls AddConditionalIsDirty.
                if (Entity == null) return;
                if (!Equals(Entity.SubStandardConditionComment, value))
                {
                    Entity.SubStandardConditionComment = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SubStandardConditionComment);
            }
        }

        /// <summary>
        /// Sends whatever IncidentId holds together with the entity, so SetSave should run first
        /// for the entity to carry the changed answers.
        /// </summary>
        protected override async Task<UpdateResponse<HazOccDirectCause>> ExecuteSave(HazOccDirectCause entity, CancellationToken token)
            => await VMService.DataService.VesselHazoccService.SaveHazOccDirectCauses(_incidentId, entity, token);

        /// <summary>
        /// Ticked acts are added before ticked conditions; for example, two ticked acts and one
        /// ticked condition give three items in that order, labelled by group.
        /// </summary>
        private void AddDirectCauses()
        {
            if (_subStandardActs != null && _subStandardActs.Any(act => act.IsChecked))
            {
                foreach (var act in _subStandardActs.Where(act => act.IsChecked))
                {
                    SelectedDirectCauses.Add(new DirectCauseItemViewModel(NavigationContext)
                    {
                        SubStandardName = "Substandard Acts",
                        IadId = act.IadId,
                        Cause = act.LongDescription
                    });
                }
            }
            if (_subStandardConditions != null && _subStandardConditions.Any(condition => condition.IsChecked))
            {
                foreach (var condition in _subStandardConditions.Where(condition => condition.IsChecked))
                {
                    SelectedDirectCauses.Add(new DirectCauseItemViewModel(NavigationContext)
                    {
                        SubStandardName = "Substandard Conditions",
                        IadId = condition.IadId,
                        Cause = condition.LongDescription
                    });
                }
            }
        }

        private void InitialiseDirectCauses()
        {
            // An existing list is kept, so later calls from UpdateDirectCauses do not discard
            // items already selected.
            if (_selectedDirectCauses == null)
            {
                SelectedDirectCauses = new SpecialisedObservableCollection<DirectCauseItemViewModel>(NavigationContext);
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
        /// Before the save, the stored direct causes are replaced by the changed act and condition
        /// answers.
        /// </summary>
        public void SetSave()
        {
            // Clearing first and then adding only dirty questions leaves just changed answers on
            // the entity; for example, five questions with two dirty leave two entries.
            ClearQuestions();
            // Covers an entity whose DirectCauses was null, so the add steps below have a list to
            // fill.
            InitialiseQuestions();
            SetActsForSave();
            SetConditionsSave();
        }

        private void ClearQuestions()
        {
            if (Entity != null && Entity.DirectCauses != null && Entity.DirectCauses.Any())
            {
                Entity.DirectCauses.Clear();
            }
        }

        private void InitialiseQuestions()
        {
            if (Entity != null && Entity.DirectCauses == null)
            {
                Entity.DirectCauses = new List<HazOccQuestions>();
            }
        }

        private void SetActsForSave()
        {
            // Does nothing if the entity or its list is null, which InitialiseQuestions avoids for
            // a non-null entity.
            if (_subStandardActs != null && _subStandardActs.Any(question => question.IsDirty)
                && Entity != null && Entity.DirectCauses != null)
            {
                // Adds the wrapped entity objects themselves, so the saved list holds the same
                // instances the view models edit.
                _subStandardActs.Where(question => question.IsDirty).ToList().ForEach(question =>
                    Entity.DirectCauses.Add(question.Entity));
            }
        }

        private void SetConditionsSave()
        {
            if (_subStandardConditions != null && _subStandardConditions.Any(question => question.IsDirty)
                && Entity != null && Entity.DirectCauses != null)
            {
                // Conditions follow acts in the rebuilt list; parent conditions, which were never
                // wrapped, are not added back.
                _subStandardConditions.Where(question => question.IsDirty).ToList().ForEach(question =>
                    Entity.DirectCauses.Add(question.Entity));
            }
        }

        private void InitialiseSubStandardActs()
        {
            // The Any check means SubStandardActs is assigned only when at least one act question
            // exists.
            if (Entity != null && Entity.DirectCauses != null && Entity.DirectCauses.Any(question =>
                question.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.SubStandardAct)))
            {
                SubStandardActs = new SpecialisedObservableCollection<HazOccQuestionsViewModel>(NavigationContext,
                    Entity.DirectCauses.Where(question =>
                        question.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.SubStandardAct))
                    .Select(question => new HazOccQuestionsViewModel(question, NavigationContext)
                    {
                        DirectCauseActionChanged = RaiseDirectCauseAnswerChanged
                    }));
            }
        }

        private void InitialiseSubStandardConditions()
        {
            if (Entity != null && Entity.DirectCauses != null && Entity.DirectCauses.Any(question =>
                question.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.SubStandardCondition) && !IsParent(question)))
            {
                // Each wrapped condition gets the description of its parent as ParentName, so the
                // view can group children under it.
                SubStandardConditions = new SpecialisedObservableCollection<HazOccQuestionsViewModel>(NavigationContext,
                    Entity.DirectCauses.Where(question =>
                        question.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.SubStandardCondition) && !IsParent(question))
                    .Select(question => new HazOccQuestionsViewModel(question, NavigationContext)
                    {
                        ParentName = GetParentName(question),
                        DirectCauseActionChanged = RaiseDirectCauseAnswerChanged
                    }));
            }
        }

        private string GetParentName(HazOccQuestions child)
        {
            string parentName = null;
            // A parent must be a condition with a blank ParentIadId whose IadId equals the child's
            // ParentIadId; for example, a child with ParentIadId "X" takes the description of the
            // condition whose IadId is "X".
            if (Entity != null && Entity.DirectCauses != null && child != null && Entity.DirectCauses.Any(parent =>
                parent.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.SubStandardCondition) && string.IsNullOrWhiteSpace(parent.ParentIadId)
                && parent.IadId == child.ParentIadId))
            {
                parentName = Entity.DirectCauses.FirstOrDefault(parent =>
                parent.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.SubStandardCondition) && string.IsNullOrWhiteSpace(parent.ParentIadId)
                    && parent.IadId == child.ParentIadId).LongDescription;
            }
            else
            {
                // Used when no matching parent exists, including when the child or the entity's
                // list is null.
                parentName = "Others";
            }
            return parentName;
        }

        private bool IsParent(HazOccQuestions source)
        {
            // A question is a parent when its own ParentIadId is blank and any question in
            // DirectCauses, of any lookup code, names its IadId as ParentIadId.
            if (source != null && string.IsNullOrWhiteSpace(source.ParentIadId)
                && Entity != null && Entity.DirectCauses != null && Entity.DirectCauses.Any(child => child.ParentIadId == source.IadId))
            {
                return true;
            }
            return false;
        }

        private void UpdateDirectCauses(HazOccQuestionsViewModel cause)
        {
            if (cause != null)
            {
                // Items are matched by IadId, so a cause already in the list is removed when
                // unticked and left alone when still ticked.
                if (_selectedDirectCauses != null && _selectedDirectCauses.Any(directCause => directCause.IadId == cause.IadId))
                {
                    if (!cause.IsChecked)
                    {
                        var directCause = _selectedDirectCauses.FirstOrDefault(item => item.IadId == cause.IadId);
                        if (directCause != null)
                        {
                            SelectedDirectCauses.Remove(directCause);
                        }
                    }
                }
                else
                {
                    // Recreates the list if it is null, for example after Cleanup, before adding
                    // to it.
                    InitialiseDirectCauses();
                    SelectedDirectCauses.Add(new DirectCauseItemViewModel(NavigationContext)
                    {
                        IadId = cause.IadId,
                        Cause = cause.LongDescription,
                        SubStandardName = cause.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.SubStandardCondition) ?
                            "Substandard Conditions" : "Substandard Acts"
                    });
                }
                // The cause is known to be non-null here, as the overload below requires.
                UpdateOtherCommentsEnability(cause);
            }
        }

        private void UpdateOtherCommentsEnability()
        {
            // A null collection counts as no "other" option being ticked.
            IsOtherActSelected = _subStandardActs != null && _subStandardActs.Any(act => act.IadId == EnumsHelper.GetKeyValue(OtherStandards.ActOtherOption) && act.IsChecked);
            IsOtherConditionSelected = _subStandardConditions != null && _subStandardConditions.Any(condition =>
                condition.IadId == EnumsHelper.GetKeyValue(OtherStandards.ConditionOtherOption) && condition.IsChecked);
            RaiseOtherSelectedChanged();
        }

        private void UpdateOtherCommentsEnability(HazOccQuestionsViewModel cause)
        {
            // Only the two "other" options affect the flags; any other cause returns without
            // raising OtherSelectedChanged.
            if (cause.IadId == EnumsHelper.GetKeyValue(OtherStandards.ActOtherOption))
            {
                IsOtherActSelected = cause.IsChecked;
                if (!_isOtherActSelected)
                {
                    // Unticking "other" clears its comment through the property, which calls
                    // AddConditionalIsDirty if a comment was there.
                    SubStandardActComment = null;
                }
                RaiseOtherSelectedChanged();
            }
            else if (cause.IadId == EnumsHelper.GetKeyValue(OtherStandards.ConditionOtherOption))
            {
                IsOtherConditionSelected = cause.IsChecked;
                if (!_isOtherConditionSelected)
                {
                    SubStandardConditionComment = null;
                }
                RaiseOtherSelectedChanged();
            }
        }

        private void RaiseExternalChanges()
        {
            // The null check lets the view model run with no owner subscribed, such as after
            // Cleanup.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        private void RaiseOtherSelectedChanged()
        {
            if (OtherSelectedChanged != null)
            {
                OtherSelectedChanged();
            }
        }

        /// <summary>
        /// Only the question view models are checked; edits to the two comment properties are not
        /// counted here.
        /// </summary>
        public bool IsAnyQuestionDirty()
        {
            if (_subStandardActs != null && _subStandardActs.Any(question => question.IsDirty))
            {
                return true;
            }
            else if (_subStandardConditions != null && _subStandardConditions.Any(question => question.IsDirty))
            {
                return true;
            }
            return false;
        }

        public override void Cleanup()
        {
            // Each collection is cleaned up and set to null, so the properties return null
            // afterwards.
            if (_subStandardActs != null)
            {
                _subStandardActs.Cleanup();
                _subStandardActs = null;
            }
            if (_subStandardConditions != null)
            {
                _subStandardConditions.Cleanup();
                _subStandardConditions = null;
            }
            if (_selectedDirectCauses != null)
            {
                _selectedDirectCauses.Cleanup();
                _selectedDirectCauses = null;
            }
            // Dropping the owner's callbacks stops further notifications after cleanup.
            ExternalChanges = null;
            OtherSelectedChanged = null;
            base.Cleanup();
        }

        public SpecialisedObservableCollection<HazOccQuestionsViewModel> SubStandardActs
        {
            get { return _subStandardActs; }
            set
            {
                // Raises PropertyChanged even when the same collection is assigned again.
                _subStandardActs = value;
                RaisePropertyChanged(() => SubStandardActs);
            }
        }

        public SpecialisedObservableCollection<HazOccQuestionsViewModel> SubStandardConditions
        {
            get { return _subStandardConditions; }
            set
            {
                _subStandardConditions = value;
                RaisePropertyChanged(() => SubStandardConditions);
            }
        }

        public SpecialisedObservableCollection<DirectCauseItemViewModel> SelectedDirectCauses
        {
            get { return _selectedDirectCauses; }
            set
            {
                _selectedDirectCauses = value;
                RaisePropertyChanged(() => SelectedDirectCauses);
            }
        }

        public bool IsOtherActSelected
        {
            get { return _isOtherActSelected; }
            set
            {
                // The value is stored and announced without comparing it to the old value.
                _isOtherActSelected = value;
                RaisePropertyChanged(() => IsOtherActSelected);
            }
        }

        public bool IsOtherConditionSelected
        {
            get { return _isOtherConditionSelected; }
            set
            {
                _isOtherConditionSelected = value;
                RaisePropertyChanged(() => IsOtherConditionSelected);
            }
        }

        /// <summary>
        /// A ticked or unticked cause updates the selected causes and tells the owner.
        /// </summary>
        private void RaiseDirectCauseAnswerChanged(HazOccQuestionsViewModel cause)
        {
            // The list and "other" flags are updated before the owner is told, so the owner sees
            // the new state when ExternalChanges runs.
            UpdateDirectCauses(cause);
            RaiseExternalChanges();
        }
    }
}
