/*
 * Exposes an AppraisalItemSection to bindings through a wrapper. Entity-backed properties read
 * from and write to the wrapped Entity, and view-only state is kept in backing fields through Set.
 * Entity-backed setters mark the wrapper dirty only when the value actually differs, but raise
 * PropertyChanged on every write while an entity exists. Changes to the knowledge or skill
 * description also call RaiseHasknowledgeOrSkills. Constructors either wrap a supplied entity or
 * create a new one, and both then call OnInitialised.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{
    public partial class AppraisalItemSectionViewModel : BaseEntityWrapper<AppraisalItemSection>
    {

        #region Events & Actions
        #endregion Events & Actions
        #region Commands

        #endregion Commands

        #region Wrapper Properties

        public string AihId
        {
            get
            {
                // With no entity, the getter yields null instead of throwing, and the setter below
                // drops the value without raising any notification.
                return Entity != null ? Entity.AihId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals tolerates null on either side, so assigning null over null
                    // counts as unchanged and leaves the dirty state alone.
                    if (!object.Equals(Entity.AihId, value))
                    {
                        Entity.AihId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value is unchanged, so bound views refresh on
                    // every assignment while an entity is present.
                    RaisePropertyChanged(() => AihId);
                }
            }
        }

        public string AfmId
        {
            get
            {
                return Entity != null ? Entity.AfmId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AfmId, value))
                    {
                        Entity.AfmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AfmId);
                }
            }
        }

        public string Title
        {
            get
            {
                return Entity != null ? Entity.Title : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string KnowledgeDescription
        {
            get
            {
                return Entity != null ? Entity.KnowledgeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.KnowledgeDescription, value))
                    {
                        Entity.KnowledgeDescription = value;
                        AddConditionalIsDirty();
                        // This runs after the entity holds the new text and has been marked dirty,
                        // so RaiseHasknowledgeOrSkills works from the updated value. It runs only
                        // on an actual change.
                        OnKnowledgeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => KnowledgeDescription);
                }
            }
        }

        public string SkillDescription
        {
            get
            {
                return Entity != null ? Entity.SkillDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SkillDescription, value))
                    {
                        Entity.SkillDescription = value;
                        AddConditionalIsDirty();
                        // This mirrors the knowledge description path, so an edit to either text
                        // goes through the same refresh.
                        OnSkillDescriptionChanged();
                    }
                    RaisePropertyChanged(() => SkillDescription);
                }
            }
        }

        public List<AppraisalItemQuestion> AppraisalItemQuestionList
        {
            get
            {
                return Entity != null ? Entity.AppraisalItemQuestionList : null;
            }
            set
            {
                if (Entity != null)
                {
                    // List<T> does not override Equals, so this is a reference comparison. A
                    // different list with identical items counts as a change, while adding to or
                    // removing from the current list never passes through this setter.
                    if (!object.Equals(Entity.AppraisalItemQuestionList, value))
                    {
                        Entity.AppraisalItemQuestionList = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisalItemQuestionList);
                }
            }
        }

        public string SequenceNumber
        {
            // This value is kept on the view model, not the entity. Set raises a notification only
            // when the value changes and never marks the wrapper dirty.
            get { return _sequenceNumber; }
            set
            {
                Set(() => SequenceNumber, ref _sequenceNumber, value);
            }
        }

        public decimal SrNo
        {
            get { return _srNo; }
            set
            {
                Set(() => SrNo, ref _srNo, value);
            }
        }

        /// <summary>
        /// These plain auto-properties raise no change notification, so a binding will not see a
        /// later update made from code.
        /// </summary>
        public string Name { get; set; }

        public string SectionsCode { get; set; }

        public string ChdParent { get; set; }

        public string ChhId { get; set; }

        public int? ChdLevel { get; set; }

        public bool? IsRollMapped { get; set; }
        public SpecialisedObservableCollection<ScaleGenericColumn> Columns
        {
            get { return _columns; }
            set
            {
                Set(() => Columns, ref _columns, value);
            }
        }

        public bool IsEnabled { get; set; }
        public string Comments
        {
            get { return _comments; }
            set
            {
                // Set returns true only when the value changed. Unlike the other view-only
                // properties, Comments marks the wrapper dirty, and it does so through AddIsDirty
                // rather than AddConditionalIsDirty.
                if (Set(() => Comments, ref _comments, value))
                {
                    AddIsDirty();
                }
            }
        }
        public int MappedRankCount
        {
            get { return _MappedRankcount; }
            set
            {
                Set(() => MappedRankCount, ref _MappedRankcount, value);
            }
        }
        /// <summary>
        /// This holds question view models, separate from the entity's AppraisalItemQuestionList.
        /// Nothing here keeps the two lists in step.
        /// </summary>
        public List<AppraisalItemQuestionViewModel> AppraisalItemQuestions
        {
            get { return _appraisalItemQuestions; }
            set
            {
                Set(() => AppraisalItemQuestions, ref _appraisalItemQuestions, value);
            }
        }
        public bool IsCompleted
        {
            get { return _isCompleted; }
            set
            {
                Set(() => IsCompleted, ref _isCompleted, value);
            }
        }
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                Set(() => IsExpanded, ref _isExpanded, value);
            }
        }
        public bool CanShowSelectedScaleType
        {
            get { return _canShowSelectedScaleType; }
            set
            {
                Set(() => CanShowSelectedScaleType, ref _canShowSelectedScaleType, value);
            }
        }

        #endregion Wrapper Properties

        #region Constructor/Destructor

        /// <summary>
        /// This overload passes true as isStartMarkingDirty.
        /// </summary>
        public AppraisalItemSectionViewModel(AppraisalItemSection entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here. The constructor that creates a new
        /// AppraisalItemSection passes true instead.
        /// </summary>
        public AppraisalItemSectionViewModel(AppraisalItemSection entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public AppraisalItemSectionViewModel(INavigationContext context) : this(context, true)
        { }

        /// <summary>
        /// The wrapper starts on a freshly constructed AppraisalItemSection, so the entity-backed
        /// getters return that object's default values rather than null.
        /// </summary>
        public AppraisalItemSectionViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new AppraisalItemSection(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// No entity is passed to the base and OnInitialised is not called. Unless Entity is
        /// assigned later, the entity-backed properties return null and ignore writes.
        /// </summary>
        public AppraisalItemSectionViewModel() { }

        #endregion Constructor/Destructor
        #region Methods

        /// <summary>
        /// The knowledge and skill handlers both route to the same call, so a change to either
        /// description re-evaluates the combined state.
        /// </summary>
        private void OnKnowledgeDescriptionChanged()
        {
            RaiseHasknowledgeOrSkills();
        }

        private void OnSkillDescriptionChanged()
        {
            RaiseHasknowledgeOrSkills();
        }

        #endregion Methods
    }
}
