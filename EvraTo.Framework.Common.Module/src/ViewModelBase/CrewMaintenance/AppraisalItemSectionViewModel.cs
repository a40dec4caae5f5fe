/*
 * Wraps an appraisal section with its question view models, scale columns and knowledge and skill
 * descriptions. NavigateSkillsCommand runs only when a knowledge or skill description exists and
 * passes the raw entity to the owner's NavigateToKnowledgeSkills callback. HasknowledgeOrSkills is
 * computed on each read, and RaiseHasknowledgeOrSkills sends its change notice. Cleanup clears the
 * callbacks and lists and cleans up each question view model.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{
    public partial class AppraisalItemSectionViewModel : BaseEntityWrapper<AppraisalItemSection>
    {
        #region Events
        public Action IsCompleteChecked;
        /// <summary>
        /// Gets the wrapped entity, not this view model.
        /// </summary>
        public Action<AppraisalItemSection> NavigateToKnowledgeSkills;
        #endregion
        #region Fields

        private RelayCommand _navigateSkillsCommand;
        private string _sequenceNumber;
        private decimal _srNo;
        private SpecialisedObservableCollection<ScaleGenericColumn> _columns;
        private string _comments;
        private int _MappedRankcount;
        private List<AppraisalItemQuestionViewModel> _appraisalItemQuestions;
        private bool _isCompleted;
        private bool _isExpanded;
        private bool _canShowSelectedScaleType;
        #endregion

        #region Properties Only
        public int? SortOrder
        {
            get
            {
                return Entity?.SortOrder;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SortOrder, value))
                {
                    Entity.SortOrder = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SortOrder);
            }
        }

        /// <summary>
        /// Unlike the question and detail wrappers, there are no changing or changed hooks here;
        /// only the dirty mark and the notice run.
        /// </summary>
        public bool? IsDeleted
        {
            get { return Entity?.IsDeleted; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }
        #endregion

        public RelayCommand NavigateSkillsCommand
        {
            // Created on first access with CanGetKnowledgeSkills as its can-execute test.
            get { return _navigateSkillsCommand ?? (_navigateSkillsCommand = new RelayCommand(GetKnowledgeSkills, CanGetKnowledgeSkills)); }
        }

        /// <summary>
        /// Computed on each read, so the UI learns of a change only through
        /// RaiseHasknowledgeOrSkills.
        /// </summary>
        public bool HasknowledgeOrSkills
        {
            get
            {
                return !string.IsNullOrWhiteSpace(KnowledgeDescription) || !string.IsNullOrWhiteSpace(SkillDescription);
            }
        }

        #region Event methods
        private void OnInitialised()
        {
            AddPropertyValidation(() => Title, () => string.IsNullOrWhiteSpace(Title) ? "Title cannot be blank." : string.Empty);

            // The getter always creates the command when needed, so this mainly makes the UI
            // re-check whether navigation is allowed once the entity is loaded.
            if (NavigateSkillsCommand != null)
            {
                NavigateSkillsCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        private void GetKnowledgeSkills()
        {
            if (NavigateToKnowledgeSkills != null)
            {
                NavigateToKnowledgeSkills(Entity);
            }
        }

        private bool CanGetKnowledgeSkills()
        {
            // Returns false when there is no entity; otherwise at least one non-blank description
            // is needed.
            return Entity != null && (!string.IsNullOrWhiteSpace(Entity.KnowledgeDescription) || !string.IsNullOrWhiteSpace(Entity.SkillDescription));
        }

        public void RaiseHasknowledgeOrSkills()
        {
            RaisePropertyChanged(() => HasknowledgeOrSkills);
        }

        public override void Cleanup()
        {
            if (IsCompleteChecked != null)
            {
                IsCompleteChecked = null;
            }
            if (AppraisalItemQuestionList != null)
            {
                AppraisalItemQuestionList.Clear();
                AppraisalItemQuestionList = null;
            }
            if (_columns != null)
            {
                _columns.Clear();
                _columns = null;
            }
            if (_appraisalItemQuestions != null)
            {
                // Each question's own Cleanup runs first so its column handlers are detached
                // before the list is dropped.
                _appraisalItemQuestions.ForEach(x => x.Cleanup());
                _appraisalItemQuestions.Clear();
                _appraisalItemQuestions = null;
            }
            base.Cleanup();
        }

    }
}
