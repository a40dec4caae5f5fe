/*
 * Wraps one office hazard occurrence direct-cause record for editing. On start-up it splits the
 * record's DirectCauses questions by lookup code into a substandard-act list and a
 * substandard-condition list. Parent conditions are left out of the condition list, and each child
 * condition is given its parent's name. Ticked questions are copied into SelectedDirectCauses.
 * Each question view model calls RaiseDirectCauseAnswerChanged when it is ticked or unticked,
 * which keeps SelectedDirectCauses and the two "other" flags in step and then raises
 * ExternalChanges. SetSave rebuilds Entity.DirectCauses from the dirty questions only, and
 * ExecuteSave sends that entity with IncidentId to VesselHazoccService.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccDirectCauseContractViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeHazOccDirectCause>
    {
        /// <summary>
        /// Invoked after each tick or untick of a question, once SelectedDirectCauses has been
        /// updated; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Invoked whenever either "other" flag is recomputed or changed by a tick.
        /// </summary>
        public Action OtherSelectedChanged;

        private SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> _subStandardActs;
        private SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> _subStandardConditions;
        /// <summary>
        /// A flat list of ticked acts and conditions, each labelled with the group it came from; it
        /// is filled at start-up and kept in step by UpdateDirectCauses.
        /// </summary>
        private SpecialisedObservableCollection<DirectCauseItemViewModel> _selectedDirectCauses;
        /// <summary>
        /// Sent unchanged in the save request, so it should hold the incident before ExecuteSave
        /// runs.
        /// </summary>
        private string _incidentId;
        /// <summary>
        /// Mirrors whether the act whose IadId equals the ActOtherOption key is ticked; unticking
        /// that act also clears SubStandardActComment.
        /// </summary>
        private bool _isOtherActSelected;
        private bool _isOtherConditionSelected;

        public string SubStandardActComment
        {
            get
            {
                return Entity?.SubStandardActComment;
            }
            set
            {
                // With no Entity, the value is dropped and no change is raised.
                if (Entity != null)
                {
                    // The partial hook may replace the value by ref before it is compared.
                    OnSubStandardActCommentChanging(ref value);

                    // Only a real change marks the wrapper dirty, but PropertyChanged is raised
                    // even when the value is unchanged.
                    if (!Equals(Entity.SubStandardActComment, value))
                    {
                        Entity.SubStandardActComment = value;

                        AddConditionalIsDirty();
                        OnSubStandardActCommentChanged();
                    }

					RaisePropertyChanged(() => SubStandardActComment);
                }
            }
        }

        public string SubStandardConditionComment
        {
            get
            {
                return Entity?.SubStandardConditionComment;
            }
            set
            {
                if (Entity != null)
                {
                    // Same rules as SubStandardActComment: the hook may alter the value, only a
                    // real change marks the wrapper dirty, and the change is always raised while
                    // Entity exists.
                    OnSubStandardConditionCommentChanging(ref value);

                    if (!Equals(Entity.SubStandardConditionComment, value))
                    {
                        Entity.SubStandardConditionComment = value;

                        AddConditionalIsDirty();
                        OnSubStandardConditionCommentChanged();
                    }

					RaisePropertyChanged(() => SubStandardConditionComment);
                }
            }
        }

        /// <summary>
        /// Built only when the entity holds at least one OSBACT question; otherwise it stays null,
        /// and every reader in this class checks for that.
        /// </summary>
        public SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> SubStandardActs
        {
            get
            {
                return _subStandardActs;
            }
            set
            {
                Set(() => SubStandardActs, ref _subStandardActs, value);
            }
        }

        /// <summary>
        /// Built only from OSBCON questions that are not parents; it stays null when none qualify.
        /// </summary>
        public SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel> SubStandardConditions
        {
            get
            {
                return _subStandardConditions;
            }
            set
            {
                Set(() => SubStandardConditions, ref _subStandardConditions, value);
            }
        }

        public SpecialisedObservableCollection<DirectCauseItemViewModel> SelectedDirectCauses
        {
            get
            {
                return _selectedDirectCauses;
            }
            set
            {
                Set(() => SelectedDirectCauses, ref _selectedDirectCauses, value);
            }
        }

        public string IncidentId
        {
            get
            {
                return _incidentId;
            }
            set
            {
                Set(() => IncidentId, ref _incidentId, value);
            }
        }


        public bool IsOtherActSelected
        {
            get
            {
                return _isOtherActSelected;
            }
            set
            {
                Set(() => IsOtherActSelected, ref _isOtherActSelected, value);
            }
        }

        public bool IsOtherConditionSelected
        {
            get
            {
                return _isOtherConditionSelected;
            }
            set
            {
                Set(() => IsOtherConditionSelected, ref _isOtherConditionSelected, value);
            }
        }

        /// <summary>
        /// The base wrapper starts from a new, empty direct-cause entity, with the flags passed
        /// through unchanged. OnInitialised then builds the lists from whatever that entity holds.
        /// </summary>
        public OfficeHazOccDirectCauseContractViewModel(INavigationContext context, bool isStartMarkingDirty) 
            : base(new EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeHazOccDirectCause(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #region Helpers

        /// <summary>
        /// The order matters. Both question lists must exist before AddDirectCauses copies their
        /// ticked items, and SelectedDirectCauses must be created before it is added to. The
        /// "other" flags are computed last so they reflect the ticks just loaded.
        /// </summary>
        public void OnInitialised()
        {
            InitialiseSubStandardActs();
            InitialiseSubStandardConditions();
            InitialiseDirectCauses();
            AddDirectCauses();
            UpdateOtherCommentsEnability();
        }

        /// <summary>
        /// The entity passed in carries only the questions SetSave last placed in DirectCauses,
        /// together with the current _incidentId.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeHazOccDirectCause>> ExecuteSave(EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeHazOccDirectCause entity, CancellationToken token)
        {
            var saverequest = new EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.SaveOfficeHazOccCausesRequest
            {
                incidentId = _incidentId,
                directCauses = entity
            };

            return await VMService.DataService.VesselHazoccService.SaveOfficeHazOccDirectCauses(saverequest, token);
        }

        /// <summary>
        /// Acts are added before conditions, each in list order and labelled "Substandard Acts" or
        /// "Substandard Conditions", and unticked questions are skipped. Nothing is cleared first,
        /// so items already in SelectedDirectCauses stay.
        /// </summary>
        private void AddDirectCauses()
        {
            if (_subStandardActs != null && _subStandardActs.Any(act => act.IsChecked))
            {
                foreach (var subAct in _subStandardActs.Where(act => act.IsChecked))
                {
                    SelectedDirectCauses.Add(new DirectCauseItemViewModel(NavigationContext)
                    {
                        SubStandardName = "Substandard Acts",
                        IadId = subAct.IadId,
                        Cause = subAct.LongDescription
                    });
                }
            }

            if (_subStandardConditions != null && _subStandardConditions.Any(condition => condition.IsChecked))
            {
                foreach (var subCondition in _subStandardConditions.Where(condition => condition.IsChecked))
                {
                    SelectedDirectCauses.Add(new DirectCauseItemViewModel(NavigationContext)
                    {
                        SubStandardName = "Substandard Conditions",
                        IadId = subCondition.IadId,
                        Cause = subCondition.LongDescription
                    });
                }
            }
        }

        /// <summary>
        /// Creates SelectedDirectCauses only when it is missing, so an existing list and its items
        /// are kept.
        /// </summary>
        private void InitialiseDirectCauses()
        {
            if (_selectedDirectCauses == null)
            {
                SelectedDirectCauses = new SpecialisedObservableCollection<DirectCauseItemViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Rebuilds Entity.DirectCauses to hold just the dirty questions' entities, acts first and
        /// then conditions. Clearing before initialising leaves an empty list whether it was null
        /// or filled. For example, three acts with one dirty and two clean conditions give a list
        /// of one.
        /// </summary>
        public void SetSave()
        {
            ClearQuestions();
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
                Entity.DirectCauses = new List<EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeHazOccQuestions>();
            }
        }

        private void SetActsForSave()
        {
            // Skipped when no act is dirty, which leaves the list as ClearQuestions left it.
            if (_subStandardActs != null && _subStandardActs.Any(question => question.IsDirty) && Entity != null && Entity.DirectCauses != null)
            {
                _subStandardActs.Where(question => question.IsDirty)
                                .ToList()
                                .ForEach(question => Entity.DirectCauses.Add(question.Entity));
            }
        }

        private void SetConditionsSave()
        {
            if (_subStandardConditions != null && _subStandardConditions.Any(question => question.IsDirty) && Entity != null && Entity.DirectCauses != null)
            {
                _subStandardConditions.Where(question => question.IsDirty)
                                      .ToList()
                                      .ForEach(question => Entity.DirectCauses.Add(question.Entity));
            }
        }

        /// <summary>
        /// Picks questions whose LookupCode equals the OSBACT key, and gives each new view model
        /// RaiseDirectCauseAnswerChanged as its tick callback. Unlike conditions, parent rows are
        /// not filtered out here.
        /// </summary>
        private void InitialiseSubStandardActs()
        {
            if (Entity != null && Entity.DirectCauses != null && Entity.DirectCauses.Any(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OSBACT)))
            {
                SubStandardActs = new SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel>(
                    NavigationContext,
                    Entity.DirectCauses.Where(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OSBACT))
                                                       .Select(question => new OfficeHazOccQuestionsViewModel(question, NavigationContext)
                                                       {
                                                           DirectCauseActionChanged = RaiseDirectCauseAnswerChanged,
                                                       })
                );
            }
        }

        /// <summary>
        /// Keeps OSBCON questions for which IsParent is false, so only child and stand-alone
        /// conditions appear, each labelled with GetParentName.
        /// </summary>
        private void InitialiseSubStandardConditions()
        {
            if (Entity != null && Entity.DirectCauses != null && Entity.DirectCauses.Any(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OSBCON) && !IsParent(question)))
            {
                SubStandardConditions = new SpecialisedObservableCollection<OfficeHazOccQuestionsViewModel>(
                    NavigationContext,
                    Entity.DirectCauses.Where(question => question.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OSBCON) && !IsParent(question))
                                                       .Select(question => new OfficeHazOccQuestionsViewModel(question, NavigationContext)
                                                       {
                                                           ParentName = GetParentName(question),
                                                           DirectCauseActionChanged = RaiseDirectCauseAnswerChanged,
                                                       })
                );
            }
        }

        /// <summary>
        /// Finds an OSBCON root (blank ParentIadId) whose IadId equals the child's ParentIadId and
        /// returns its LongDescription. For example, a child with ParentIadId "A" and a root with
        /// IadId "A" and description "Equipment" give "Equipment"; with no such root the result is
        /// "Others".
        /// </summary>
        private string GetParentName(EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeHazOccQuestions child)
        {
            string name = null;
            if (Entity != null &&
                Entity.DirectCauses != null &&
                child != null &&
                Entity.DirectCauses.Any(parent => parent.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OSBCON) &&
                                                                        string.IsNullOrWhiteSpace(parent.ParentIadId) && parent.IadId == child.ParentIadId))
            {
                // FirstOrDefault finds a match here because the Any above tested the same
                // condition.
                name = Entity.DirectCauses.FirstOrDefault(parent => parent.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OSBCON) && string.IsNullOrWhiteSpace(parent.ParentIadId) && parent.IadId == child.ParentIadId).LongDescription;

            }
            else
            {
                name = "Others";
            }

            return name;
        }

        /// <summary>
        /// True only for a question with a blank ParentIadId that some other question names as its
        /// parent. For example, a root with IadId "A" is a parent once any question has ParentIadId
        /// "A".
        /// </summary>
        private bool IsParent(EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeHazOccQuestions source)
        {
            if (source != null && string.IsNullOrWhiteSpace(source.ParentIadId) && Entity != null && Entity.DirectCauses != null && Entity.DirectCauses.Any(child => child.ParentIadId == source.IadId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches on IadId. If a matching item exists and the cause is now unticked, it is
        /// removed; if it exists and is ticked, the list is left as it is. When no item matches, a
        /// new one is added.
        /// </summary>
        private void UpdateDirectCauses(OfficeHazOccQuestionsViewModel cause)
        {
            if (cause != null)
            {
                if (_selectedDirectCauses != null && _selectedDirectCauses.Any(directCause => directCause.IadId == cause.IadId))
                {
                    if (!cause.IsChecked)
                    {
                        var existingCause = _selectedDirectCauses.FirstOrDefault(directCause => directCause.IadId == cause.IadId);
                        if (existingCause != null)
                        {
                            SelectedDirectCauses.Remove(existingCause);
                        }
                    }
                }
                else
                {
                    // Ensures the list exists before adding, since it can be null here.
                    InitialiseDirectCauses();
                    // The label follows LookupCode: OSBCON gives "Substandard Conditions" and any
                    // other code gives "Substandard Acts".
                    SelectedDirectCauses.Add(new DirectCauseItemViewModel(NavigationContext)
                    {
                        IadId = cause.IadId,
                        Cause = cause.LongDescription,
                        SubStandardName = cause.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OSBCON) ? "Substandard Conditions" : "Substandard Acts",
                    });
                }

                // Runs on every callback but only changes anything when the cause is one of the
                // two "other" options.
                UpdateOtherCommentsEnability(cause);
            }
        }

        /// <summary>
        /// Recomputes both flags from the full lists, treating a null list as unticked. Unlike the
        /// overload taking a cause, it never clears a comment.
        /// </summary>
        private void UpdateOtherCommentsEnability()
        {
            IsOtherActSelected = _subStandardActs != null && _subStandardActs.Any(act => act.IadId == EnumsHelper.GetKeyValue(OtherStandards.ActOtherOption) && act.IsChecked);
            IsOtherConditionSelected = _subStandardConditions != null && _subStandardConditions.Any(condition => condition.IadId == EnumsHelper.GetKeyValue(OtherStandards.ConditionOtherOption) && condition.IsChecked);

            RaiseOtherSelectedChanged();
        }

        /// <summary>
        /// Reacts only to the ActOtherOption or ConditionOtherOption IadId. It sets the matching
        /// flag from IsChecked and clears that comment when the option is unticked.
        /// </summary>
        private void UpdateOtherCommentsEnability(OfficeHazOccQuestionsViewModel cause)
        {
            if (cause.IadId == EnumsHelper.GetKeyValue(OtherStandards.ActOtherOption))
            {
                IsOtherActSelected = cause.IsChecked;
                if (!_isOtherActSelected)
                {
                    // Going through the property setter marks the wrapper dirty if a comment was
                    // present and raises the change.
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

        /// <summary>
        /// A ticked or unticked act or condition updates the selected causes and "other" flags,
        /// then tells the owner that the contract changed.
        /// </summary>
        private void RaiseDirectCauseAnswerChanged(OfficeHazOccQuestionsViewModel cause)
        {
            UpdateDirectCauses(cause);
            // Raised after the list update, so the owner sees the new selection.
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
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
        /// Returns true if any act or condition question is dirty, checking acts first; it returns
        /// false when both lists are null.
        /// </summary>
        public bool IsAnyQuestionDirty()
        {
            if (_subStandardActs != null && _subStandardActs.Any(question => question.IsDirty))
            {
                return true;
            }
            else if(_subStandardConditions != null && _subStandardConditions.Any(question => question.IsDirty))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cleans up and releases all three collections, then detaches the callbacks before base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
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

            // Detaching the callbacks stops the owner from being notified after cleanup.
            ExternalChanges = null;
            OtherSelectedChanged = null;

            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// If no other part of this partial class implements these hooks, the language drops their
        /// calls from the comment setters.
        /// </summary>
        partial void OnSubStandardActCommentChanging(ref string value);
        partial void OnSubStandardActCommentChanged();
        partial void OnSubStandardConditionCommentChanging(ref string value);
        partial void OnSubStandardConditionCommentChanged();
    }
}
