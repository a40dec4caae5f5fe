using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Media.Resources.LocalizationResources;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalSystem;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{
    /// <summary>
    /// Wraps an AppraisalCommentsHeader. It adds screen state, crew details, the child comment
    /// collection and the rules for blank and duplicate entries.
    /// </summary>
    public class AppraisalCommentsHeaderViewModel : BaseEntityWrapper<AppraisalCommentsHeader>
    {
        public string ActId
        {
            get { return Entity == null ? null : Entity.ActId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActId, value))
                    {
                        Entity.ActId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActId);
                }
            }
        }
        public string Name
        {
            get { return Entity == null ? null : Entity.Name; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string AfmId
        {
            get { return Entity == null ? null : Entity.AfmId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AfmId, value))
                    {
                        Entity.AfmId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AfmId);
                }
            }
        }
        public string Description
        {
            get { return Entity == null ? null : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string CategoryId
        {
            get { return Entity == null ? null : Entity.CategoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        public bool? IsMandatory
        {
            get { return Entity == null ? null : Entity.IsMandatory; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMandatory, value))
                    {
                        Entity.IsMandatory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsMandatory);
                }
            }
        }
        public string CommentTypeId
        {
            get { return Entity == null ? null : Entity.CommentTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CommentTypeId, value))
                    {
                        Entity.CommentTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CommentTypeId);
                }
            }
        }
        public string FilledById
        {
            get { return Entity == null ? null : Entity.FilledById; }
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison and can rewrite value by ref, so its
                    // result decides whether the entity is updated. OnFilledByIdChanged runs only
                    // on an actual change.
                    OnFilledByIdChanging(ref value);
                    if (!Equals(Entity.FilledById, value))
                    {
                        Entity.FilledById = value;
                        AddConditionalIsDirty();
                        OnFilledByIdChanged();
                    }

                    RaisePropertyChanged(() => FilledById);
                }
            }
        }

        public bool? IsDeleted
        {
            get { return Entity == null ? null : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    // Same order as FilledById: the changing hook, then the comparison, then the
                    // changed hook only when the value differs.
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
        }

        private bool _hasRecommendationCheckbox;
        public bool HasRecommendationCheckbox
        {
            get
            {
                return this._hasRecommendationCheckbox;
            }
            set
            {
                Set(() => this.HasRecommendationCheckbox, ref this._hasRecommendationCheckbox, value);
            }
        }

        private bool _canEditComment;
        public bool CanEditComment
        {
            get
            {
                return this._canEditComment;
            }
            set
            {
                Set(() => this.CanEditComment, ref this._canEditComment, value);
            }
        }

        private bool _isDeleteVisible;
        public bool IsDeleteVisible
        {
            get
            {
                return this._isDeleteVisible;
            }
            set
            {
                Set(() => IsDeleteVisible, ref this._isDeleteVisible, value);
            }
        }

        private bool _isCrewMaintainer;
        public bool IsCrewMaintainer
        {
            get
            {
                return this._isCrewMaintainer;
            }
            set
            {
                Set(() => IsCrewMaintainer, ref this._isCrewMaintainer, value);
            }
        }

        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>> _filledByList;
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>> FilledByList
        {
            get
            {
                return this._filledByList;
            }
            set
            {
                Set(() => this.FilledByList, ref this._filledByList, value);
            }
        }

        private int _filledByCount;
        public int FilledByCount
        {
            get
            {
                return this._filledByCount;
            }
            set
            {
                Set(() => FilledByCount, ref this._filledByCount, value);
            }
        }
        
        private Lookup _selectedCategory;
        public Lookup SelectedCategory
        {
            get
            {
                return _selectedCategory;
            }
            set
            {
                Set(() => SelectedCategory, ref _selectedCategory, value);
            }
        }

        private Lookup _selectedCommentType;
        public Lookup SelectedCommentType
        {
            get
            {
                return _selectedCommentType;
            }
            set
            {
                Set(() => SelectedCommentType, ref _selectedCommentType, value);
            }
        }

        /// <summary>
        /// Set by the owner. It is invoked when the text box comment changes and when the child
        /// comment collection reports a change. Cleanup clears it.
        /// </summary>
        public Action OnCommentsCollectionChanged;

        private CrewAppraisalCommentEditableCollection _crewAppraisalComments;
        public CrewAppraisalCommentEditableCollection CrewAppraisalComments
        {
            get
            {
                return this._crewAppraisalComments;
            }
            set
            {
                Set(() => CrewAppraisalComments, ref this._crewAppraisalComments, value);
            }
        }

        private string _textBoxTypeAppraisalComment;
        public string TextBoxTypeAppraisalComment
        {
            get
            {
                return this._textBoxTypeAppraisalComment;
            }
            set
            {
                // Set returns true only when the text differs, so typing the same value again
                // neither marks dirty nor notifies the owner.
                if (Set(() => TextBoxTypeAppraisalComment, ref this._textBoxTypeAppraisalComment, value))
                {
                    AddConditionalIsDirty();
                    if (OnCommentsCollectionChanged != null)
                    {
                        OnCommentsCollectionChanged();
                    }
                }
            }
        }

        public bool IsTextBoxCommentType
        {
            get
            {
                // Evaluated on every read. No change notification is raised for it when
                // CommentTypeId changes.
                return CommentTypeId == EnumsHelper.GetKeyValue(AppraisalCommentType.TextBoxComment);
            }
        }

        private string _cadId;
        public string CadId
        {
            get
            {
                return this._cadId;
            }
            set
            {
                Set(() => CadId, ref this._cadId, value);
            }
        }

        /// <summary>
        /// Supplied by the owner and called with this header.
        /// </summary>
        public Func<AppraisalCommentsHeaderViewModel, bool> CheckForDuplicateCategory;
        private bool IsDuplicateCategory => CheckForDuplicateCategory == null || CheckForDuplicateCategory(this);

        private bool _hasMasterCommentTextBox;
        public bool HasMasterCommentTextBox
        {
            get
            {
                return this._hasMasterCommentTextBox;
            }
            set
            {
                Set(() => HasMasterCommentTextBox, ref this._hasMasterCommentTextBox, value);
            }
        }

        private string _crewFirstName;
        public string CrewFirstName
        {
            get
            {
                return this._crewFirstName;
            }
            set
            {
                Set(() => CrewFirstName, ref this._crewFirstName, value);
            }
        }

        private string _crewLastName;
        public string CrewLastName
        {
            get
            {
                return this._crewLastName;
            }
            set
            {
                Set(() => CrewLastName, ref this._crewLastName, value);
            }
        }
        private string _crewRankDescription;
        public string CrewRankDescription
        {
            get
            {
                return this._crewRankDescription;
            }
            set
            {
                Set(() => CrewRankDescription, ref this._crewRankDescription, value);
            }
        }

        private string _crewId;
        public string CrewId
        {
            get
            {
                return this._crewId;
            }
            set
            {
                Set(() => CrewId, ref this._crewId, value);
            }
        }

        private string _crewIdTemp;
        public string CrewIdTemp
        {
            get
            {
                return this._crewIdTemp;
            }
            set
            {
                Set(() => CrewIdTemp, ref this._crewIdTemp, value);
            }
        }

        private string _rnkId;
        public string RnkId
        {
            get
            {
                return this._rnkId;
            }
            set
            {
                Set(() => RnkId, ref this._rnkId, value);
            }
        }
        #region Constructor

        public AppraisalCommentsHeaderViewModel(AppraisalCommentsHeader entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public AppraisalCommentsHeaderViewModel(AppraisalCommentsHeader entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public AppraisalCommentsHeaderViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public AppraisalCommentsHeaderViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AppraisalCommentsHeader(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so no validations are registered and CrewAppraisalComments stays
        /// null. Cleanup handles the null.
        /// </summary>
        public AppraisalCommentsHeaderViewModel()
            : base()
        {
        }

        #endregion

        #region OnInitialised

        private void OnInitialised()
        {
            // The collection gets IsMandatory as it is at construction, with null treated as
            // false. Later changes to IsMandatory are not passed on.
            CrewAppraisalComments = new CrewAppraisalCommentEditableCollection(NavigationContext, IsMandatory.GetValueOrDefault());
            // Forwards changes in the child collection to this header's
            // OnCommentsCollectionChanged.
            CrewAppraisalComments.OnCommentsCollectionChanged = CommentsCollectionChanged;

            // The blank-comment message appears only when all of these hold: the user is not a
            // crew maintainer, the comment is editable, it is mandatory, it is a text box type,
            // and the text is null or whitespace.
            AddPropertyValidation(() => TextBoxTypeAppraisalComment, () =>
            {
                return IsCrewMaintainer == false && CanEditComment == true && IsMandatory.GetValueOrDefault() == true && IsTextBoxCommentType && string.IsNullOrWhiteSpace(TextBoxTypeAppraisalComment) ?
                Messages.CommentBlankMessage :
                string.Empty;
            });

            CreateValidations();
        }

        #endregion

        private void OnFilledByIdChanged()
        {
        }

        private void OnFilledByIdChanging(ref string value)
        {
        }

        private void OnIsDeletedChanged()
        {
        }

        private void OnIsDeletedChanging(ref bool? value)
        {
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => Name, () => string.IsNullOrWhiteSpace(Name) ? "Name cannot be blank." : null);
            // The blank check comes first, so an empty category shows only the blank message and
            // never reaches the duplicate check.
            AddPropertyValidation(() => CategoryId, () =>
                string.IsNullOrWhiteSpace(CategoryId) ? "Category cannot be blank." :
                IsDuplicateCategory || CheckForDuplicateCategory != null && CheckForDuplicateCategory(this) ? "Cannot add comment with same category already added." :
                null);
            // FilledByCount is updated by FilledBySelection. Zero means no filler is selected.
            AddPropertyValidation(() => FilledByCount, () => FilledByCount == 0 ? "Filled by cannot be blank." : null);
            AddPropertyValidation(() => CommentTypeId, () => string.IsNullOrWhiteSpace(CommentTypeId) ? "Comment type cannot be blank" : null);
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _filledBySelectionCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand FilledBySelectionCommand
        {
            get
            {
                // Created on first read. Cleanup nulls the field, so a later read builds a new
                // command.
                return _filledBySelectionCommand ?? (_filledBySelectionCommand = new GalaSoft.MvvmLight.Command.RelayCommand(FilledBySelection));
            }
        }

        private void FilledBySelection()
        {
            if (FilledByList != null)
            {
                // Items with a null Entity are not counted. Example: three items with two selected
                // gives 2. Writing FilledByCount re-runs its validation. When FilledByList is
                // null, the previous count is kept.
                FilledByList.SelectedItemCount = FilledByCount = FilledByList.Where(x => x.Entity is not null && x.Entity.IsSelected).Count();
            }
        }

        private void CommentsCollectionChanged()
        {
            if (OnCommentsCollectionChanged != null)
            {
                OnCommentsCollectionChanged();
            }
        }

        /// <summary>
        /// Releases lookups, dropdown items and child comments before base cleanup, so nothing is
        /// still bound when the base tears down.
        /// </summary>
        public override void Cleanup()
        {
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
                if (FilledByList.Any())
                {
                    // Iterates over a copied list, and each item's Entity is cleaned up before
                    // being detached.
                    FilledByList.ToList().ForEach(x =>
                    {
                        x.Entity.Cleanup();
                        x.Entity = null;
                    });
                }
                FilledByList.Cleanup();
                FilledByList = null;
            }

            if (_crewAppraisalComments != null)
            {
                ((SpecialisedObservableCollection<CrewAppraisalCommentViewModel>)_crewAppraisalComments).Cleanup(); 
                _crewAppraisalComments = null;
            }

            // Detaching the callback stops this header from keeping its owner's handler reachable.
            if (OnCommentsCollectionChanged is not null) OnCommentsCollectionChanged = null;

            base.Cleanup();
        }
    }
}
