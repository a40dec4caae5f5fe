/*
 * Wraps an appraisal comments header: its mandatory and deleted flags, category, comment type, a
 * "filled by" multi-select list and a child collection of crew comments. OnInitialised creates
 * that child collection and routes its change notice through CommentsCollectionChanged to the
 * owner's OnCommentsCollectionChanged callback. Validations read shared state: FilledByCount is
 * written only by FilledBySelection, and the duplicate-category check asks the owner through
 * CheckForDuplicateCategory. Cleanup takes apart the lists, callbacks and selections before the
 * base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalSystem;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{
    public partial class AppraisalCommentsHeaderViewModel : BaseEntityWrapper<AppraisalCommentsHeader>
    {
        /// <summary>
        /// Set by the owner and called whenever the child comments collection reports a change.
        /// </summary>
        public Action OnCommentsCollectionChanged;
        /// <summary>
        /// Set by the owner; it gets this header and returns true when another header already uses
        /// the same category.
        /// </summary>
        public Func<AppraisalCommentsHeaderViewModel, bool> CheckForDuplicateCategory;

        #region fields

        private bool _hasRecommendationCheckbox;
        private bool _canEditComment;
        private bool _isDeleteVisible;
        private bool _isCrewMaintainer;

        //fields for filled by
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>> _filledByList;
        /// <summary>
        /// Number of ticked "filled by" items, kept in step by FilledBySelection; zero fails
        /// validation.
        /// </summary>
        private int _filledByCount;

        private Lookup _selectedCategory;
        private Lookup _selectedCommentType;

        private CrewAppraisalCommentEditableCollection _crewAppraisalComments;

        private string _textBoxTypeAppraisalComment;
        private string _cadId;
        private bool _hasMasterCommentTextBox;
        private string _crewFirstName;
        private string _crewLastName;
        private string _crewRankDescription;
        private string _crewId;
        private string _crewIdTemp;
        private string _rnkId;

        #endregion

        #region Properties only

        /// <summary>
        /// With no entity the setter returns without raising a change notice. PropertyChanged is
        /// raised even when the value is unchanged, but the entity is marked dirty only on a real
        /// change.
        /// </summary>
        public bool? IsMandatory
        {
            get { return Entity?.IsMandatory; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsMandatory, value))
                {
                    Entity.IsMandatory = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsMandatory);
            }
        }

        public bool? IsDeleted
        {
            get { return Entity?.IsDeleted; }
            set
            {
                if (Entity == null) return;
                // The changing hook may rewrite value by ref before the comparison, so the stored
                // value can differ from the one assigned.
                OnIsDeletedChanging(ref value);
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                    OnIsDeletedChanged();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }

        /// <summary>
        /// For checking that if there's any other model's category is same as this model's category or not.
        /// </summary>
        private bool IsDuplicateCategory => CheckForDuplicateCategory != null && CheckForDuplicateCategory(this);

        #endregion

        #region Commands

        private RelayCommand _filledBySelectionCommand;

        /// <summary>
        /// Created on first access and reused afterwards; Cleanup drops it.
        /// </summary>
        public RelayCommand FilledBySelectionCommand => _filledBySelectionCommand ?? (_filledBySelectionCommand = new RelayCommand(FilledBySelection));

        #endregion
        #region Events
        private void OnInitialised()
        {
            // The child collection takes the IsMandatory value at this moment, with null read as
            // false, so a later change to IsMandatory is not passed to it here.
            CrewAppraisalComments = new CrewAppraisalCommentEditableCollection(NavigationContext, IsMandatory.GetValueOrDefault());
            // Forwards changes in the child collection to the owner's callback.
            CrewAppraisalComments.OnCommentsCollectionChanged = CommentsCollectionChanged;
            // The comment text is needed only when all of these hold: not crew maintainer, comment
            // editable, mandatory, text-box comment type and blank text. Valid returns
            // string.Empty, not null.
            AddPropertyValidation(() => TextBoxTypeAppraisalComment, () => IsCrewMaintainer == false && CanEditComment && IsMandatory.GetValueOrDefault() && IsTextBoxCommentType && string.IsNullOrWhiteSpace(TextBoxTypeAppraisalComment) ? Messages.CommentBlankMessage : string.Empty);
            CreateValidations();
        }
        #endregion

        #region Methods

        private void CreateValidations()
        {
            AddPropertyValidation(() => Name, () => string.IsNullOrWhiteSpace(Name) ? "Name cannot be blank." : null);

            AddPropertyValidation(() => CategoryId, () =>
            {
                if (string.IsNullOrWhiteSpace(CategoryId)) return "Category cannot be blank.";
                // IsDuplicateCategory is false whenever CheckForDuplicateCategory is unset.
                // So with no callback a non-blank category is not reported as a duplicate. With a
                // callback, its answer decides the result.
                return IsDuplicateCategory || CheckForDuplicateCategory != null && CheckForDuplicateCategory(this) ? "Cannot add comment with same category already added." : null;
            });

            // Stays in error until FilledBySelection has counted at least one ticked item.
            AddPropertyValidation(() => FilledByCount, () => FilledByCount == 0 ? "Filled by cannot be blank." : null);

            AddPropertyValidation(() => CommentTypeId, () => string.IsNullOrWhiteSpace(CommentTypeId) ? "Comment type cannot be blank" : null);
        }

        private void FilledBySelection()
        {
            if (FilledByList != null)
            {
                // Counts items whose entity is present and ticked, and writes the result to both
                // the list and FilledByCount. For example, four items with two ticked set both to
                // 2.
                FilledByList.SelectedItemCount = FilledByCount = FilledByList.Count(x => x.Entity != null && x.Entity.IsSelected);
            }
        }

        private void CommentsCollectionChanged()
        {
            // The callback is optional, so a missing one is skipped.
            if (OnCommentsCollectionChanged != null)
            {
                OnCommentsCollectionChanged();
            }
        }

        #endregion

        /// <summary>
        /// Releases in order: the command, the selections, each "filled by" item's entity, then the
        /// list itself, the child comments collection and the owner callback, and last the base
        /// wrapper.
        /// </summary>
        public override void Cleanup()
        {
            //dispose all commands
            _filledBySelectionCommand = null;

            if (SelectedCategory != null)
            {
                SelectedCategory = null;
            }
            if (SelectedCommentType != null)
            {
                SelectedCommentType = null;
            }
            if (FilledByList != null)
            {
                //dispose filled by list's entities
                if (FilledByList.Any())
                {
                    // Each item's wrapped entity is cleaned up and detached before the list's own
                    // Cleanup runs.
                    FilledByList.ToList().ForEach(x =>
                    {
                        x.Entity.Cleanup();
                        x.Entity = null;
                    });
                }
                //dispose the collection itself
                FilledByList.Cleanup();
                FilledByList = null;
            }
            if (_crewAppraisalComments != null)
            {
                // The backing field is used, so no property-changed notice is raised while tearing
                // down.
                _crewAppraisalComments.Cleanup();
                _crewAppraisalComments = null;
            }
            if (OnCommentsCollectionChanged != null)
            {
                OnCommentsCollectionChanged = null;
            }

            // Base cleanup runs last, after everything this class owns has been released.
            base.Cleanup();
        }
    }
}
