/*
 * Wraps an appraisal comment header entity for editing in a view. Each entity-backed property
 * reads and writes through Entity, calls AddConditionalIsDirty on a real change and raises a
 * change notice. Both constructors run OnCreated and then OnInitialised, which builds the inner
 * comments collection, links its change notice to this header's OnCommentsCollectionChanged, and
 * registers validation rules for the name, category, filled-by count, comment type and text box
 * comment. Duplicate categories are judged by a CheckForDuplicateCategory delegate supplied by the
 * owner, and the filled-by count comes from FilledBySelectionCommand counting the ticked items in
 * FilledByList. Cleanup releases the lookups, the filled-by list, the comments collection and the
 * outward delegate, and only then runs the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalSystem;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer
{
    public partial class AppraisalCommentsHeadersResponseViewModel : BaseEntityWrapper<AppraisalCommentsHeadersResponse>
    {
        /// <summary>
        /// Assigned by the owner and read only when CommentsCollectionChanged fires, so a delegate
        /// assigned after construction is still reached; if it is null, the notice is dropped.
        /// </summary>
        public Action OnCommentsCollectionChanged;
        /// <summary>
        /// Supplied by the owner, which can compare this header with its siblings; it receives this
        /// instance and returns true when the category is already taken, and both
        /// IsDuplicateCategory and the CategoryId rule call it.
        /// </summary>
        public Func<AppraisalCommentsHeadersResponseViewModel, bool> CheckForDuplicateCategory;
        private bool _hasRecommendationCheckbox;
        private bool _canEditComment;
        private bool _isDeleteVisible;
        private bool _isCrewMaintainer;
        /// <summary>
        /// Backs FilledByList; its items wrap lookups, and FilledBySelection counts those whose
        /// IsSelected flag is set.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>> _filledByList;
        private int _filledByCount;
        private Lookup _selectedCategory;
        private Lookup _selectedCommentType;
        private CrewAppraisalCommentEditableCollection _crewAppraisalComments;
        /// <summary>
        /// Backs TextBoxTypeAppraisalComment, which lives only on this view model and never on
        /// Entity.
        /// </summary>
        private string _textBoxTypeAppraisalComment;
        private string _cadId;
        private bool _hasMasterCommentTextBox;
        private string _crewFirstName;
        private string _crewLastName;
        private string _crewRankDescription;
        private string _crewId;
        private string _crewIdTemp;

        /// <summary>
        /// Every wrapped property follows one pattern: a null entity reads as default and ignores
        /// writes; the Changing hook may rewrite the value; dirty marking and the Changed hook run
        /// only on a real change; PropertyChanged is raised on every write.
        /// </summary>
        public string ActId
        {
            get
            {
                return Entity == null ? default(string) : Entity.ActId;
            }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook runs before the comparison, so if it rewrites the value to
                    // match the stored one, the write counts as no change and neither dirty
                    // marking nor the Changed hook runs.
                    OnActIdChanging(ref value);
                    if (!Equals(Entity.ActId, value))
                    {
                        Entity.ActId = value;
                        AddConditionalIsDirty();
                        OnActIdChanged();
                    }
                    RaisePropertyChanged(() => ActId);
                }
            }
        }

        public string Name
        {
            get
            {
                return Entity == null ? default(string) : Entity.Name;
            }
            set
            {
                if (Entity != null)
                {
                    OnNameChanging(ref value);
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                        OnNameChanged();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string AfmId
        {
            get
            {
                return Entity == null ? default(string) : Entity.AfmId;
            }
            set
            {
                if (Entity != null)
                {
                    OnAfmIdChanging(ref value);
                    if (!Equals(Entity.AfmId, value))
                    {
                        Entity.AfmId = value;
                        AddConditionalIsDirty();
                        OnAfmIdChanged();
                    }
                    RaisePropertyChanged(() => AfmId);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity == null ? default(string) : Entity.Description;
            }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string CategoryId
        {
            get
            {
                return Entity == null ? default(string) : Entity.CategoryId;
            }
            set
            {
                if (Entity != null)
                {
                    OnCategoryIdChanging(ref value);
                    if (!Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                        OnCategoryIdChanged();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        public string FilledById
        {
            get
            {
                return Entity == null ? default(string) : Entity.FilledById;
            }
            set
            {
                if (Entity != null)
                {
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

        public string CommentTypeId
        {
            get
            {
                return Entity == null ? default(string) : Entity.CommentTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnCommentTypeIdChanging(ref value);
                    if (!Equals(Entity.CommentTypeId, value))
                    {
                        Entity.CommentTypeId = value;
                        AddConditionalIsDirty();
                        OnCommentTypeIdChanged();
                    }
                    RaisePropertyChanged(() => CommentTypeId);
                }
            }
        }

        /// <summary>
        /// Nullable on the entity; every reader in this class uses GetValueOrDefault, so null is
        /// treated as not mandatory.
        /// </summary>
        public Nullable<bool> IsMandatory
        {
            get
            {
                return Entity == null ? default(Nullable<bool>) : Entity.IsMandatory;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsMandatoryChanging(ref value);
                    if (!Equals(Entity.IsMandatory, value))
                    {
                        Entity.IsMandatory = value;
                        AddConditionalIsDirty();
                        OnIsMandatoryChanged();
                    }
                    RaisePropertyChanged(() => IsMandatory);
                }
            }
        }

        public Nullable<bool> IsDeleted
        {
            get
            {
                return Entity == null ? default(Nullable<bool>) : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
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

        public string RnkId
        {
            get
            {
                return Entity == null ? default(string) : Entity.RnkId;
            }
            set
            {
                if (Entity != null)
                {
                    OnRnkIdChanging(ref value);
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                        OnRnkIdChanged();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public bool IsForOfficePurpose
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsForOfficePurpose;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsForOfficePurposeChanging(ref value);
                    if (!Equals(Entity.IsForOfficePurpose, value))
                    {
                        Entity.IsForOfficePurpose = value;
                        AddConditionalIsDirty();
                        OnIsForOfficePurposeChanged();
                    }
                    RaisePropertyChanged(() => IsForOfficePurpose);
                }
            }
        }

        /// <summary>
        /// True only when CommentTypeId equals the TextBox key exactly; a null type gives false.
        /// </summary>
        public bool IsTextBoxCommentType => CommentTypeId == EnumsHelper.GetKeyValue(AppraisalCommentType.TextBox);

        /// <summary>
        /// With no checker assigned this reports no duplicate.
        /// </summary>
        private bool IsDuplicateCategory => CheckForDuplicateCategory == null ? false : CheckForDuplicateCategory.Invoke(this);

        /// <summary>
        /// The entity is created here, so Entity is never null right after construction.
        /// </summary>
        public AppraisalCommentsHeadersResponseViewModel(INavigationContext context, bool isStartMarkingDirty = true, bool? isDirty = null) : base(new AppraisalCommentsHeadersResponse(), context, isNew: true,
            isStartMarkingDirty: isDirty ?? isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // The base call gives isDirty precedence over isStartMarkingDirty, so passing true and
            // false in that order starts with marking off; OnCreated then runs before
            // OnInitialised, so anything it sets is in place before the collection and rules are
            // built.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Called by both constructors right after OnCreated, so new and existing headers get the
        /// same comments collection and validation rules.
        /// </summary>
        private void OnInitialised()
        {
            // The comments collection takes IsMandatory as it stands at construction; a later
            // change to IsMandatory is not passed on to it.
            CrewAppraisalComments = new CrewAppraisalCommentEditableCollection(NavigationContext,
                IsMandatory.GetValueOrDefault());
            // Assigning a method here rather than copying OnCommentsCollectionChanged means the
            // outward delegate is read when the notice fires, not when the link is made.
            CrewAppraisalComments.OnCommentsCollectionChanged = CommentsCollectionChanged;
            // Crew maintainers and read-only comments are never validated; otherwise a mandatory
            // TextBox-type comment must hold non-blank text.
            AddPropertyValidation(() => TextBoxTypeAppraisalComment, () => IsCrewMaintainer || !CanEditComment ? string.Empty :
            IsMandatory.GetValueOrDefault() && IsTextBoxCommentType && string.IsNullOrWhiteSpace(TextBoxTypeAppraisalComment) ? Messages.CommentBlankMessage : string.Empty);
            // The rules are passed as lambdas, so each one reads the current property values
            // whenever it is evaluated, not the values held at registration.
            CreateValidations();
        }

        /// <summary>
        /// Each rule returns a message when its property is invalid and null when it passes.
        /// </summary>
        private void CreateValidations()
        {
            // Whitespace-only names count as blank, so a name of two spaces fails just like an
            // empty one.
            AddPropertyValidation(() => Name, () => string.IsNullOrWhiteSpace(Name) ? "Name cannot be blank." : null);
            // The duplicate message shows when either IsDuplicateCategory or the checker returns
            // true; with no checker assigned it never shows.
            AddPropertyValidation(() => CategoryId, () => string.IsNullOrWhiteSpace(CategoryId) ? "Category cannot be blank." :
                !(!IsDuplicateCategory && (CheckForDuplicateCategory == null || !CheckForDuplicateCategory.Invoke(this))) ? "Cannot add comment with same category already added." : null);
            // FilledByCount is only updated by FilledBySelection, so this stays at zero until the
            // command has run after a selection.
            AddPropertyValidation(() => FilledByCount, () => FilledByCount == 0 ? "Filled by cannot be blank." : null);
            // Setting this to the TextBox key also switches on the mandatory text rule from
            // OnInitialised, through IsTextBoxCommentType.
            AddPropertyValidation(() => CommentTypeId, () => string.IsNullOrWhiteSpace(CommentTypeId) ? "Comment type cannot be blank" : null);
        }

        private RelayCommand _filledBySelectionCommand;
        public RelayCommand FilledBySelectionCommand
        {
            get
            {
                // Built on first read and then reused; Cleanup clears the cached field, so a read
                // after cleanup builds a fresh command.
                return _filledBySelectionCommand ?? (_filledBySelectionCommand = new RelayCommand(FilledBySelection));
            }
        }
        private void FilledBySelection()
        {
            // With no list assigned, running the command changes nothing, so FilledByCount and its
            // validation message stay as they were.
            if (FilledByList != null)
            {
                // Counts ticked items whose entity is present, storing the same number on the list
                // and on this view model, e.g. 2 of 4 ticked gives 2 to both.
                FilledByList.SelectedItemCount = FilledByCount = FilledByList.Count(x => x.Entity != null && x.Entity.IsSelected);
            }
        }

        /// <summary>
        /// Forwards the inner collection's change notice to whoever subscribed to this header.
        /// </summary>
        private void CommentsCollectionChanged()
        {
            if (OnCommentsCollectionChanged != null)
            {
                // The inner collection reports changes only through this method, so a subscriber
                // to this header never needs a handle on the collection itself.
                OnCommentsCollectionChanged.Invoke();
            }
        }
        public override void Cleanup()
        {
            _filledBySelectionCommand = null;
            // Clearing through the properties raises change notices, so bound views let go of the
            // selections before the objects are dropped.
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
                    // Iterates a copy because each item's entity is cleared during the loop; every
                    // item is assumed to have a non-null entity here.
                    FilledByList.ToList().ForEach(x =>
                    {
                        // Each item's entity is cleaned before its reference is cleared, so
                        // nothing is left holding an entity that has already been torn down.
                        x.Entity.Cleanup();
                        x.Entity = null;
                    });
                }
                // The list itself is cleaned after its items, and only then is the reference
                // released through the property.
                FilledByList.Cleanup();
                FilledByList = null;
            }
            // Uses the field so no property setter logic runs while tearing down.
            if (_crewAppraisalComments != null)
            {
                _crewAppraisalComments.Cleanup();
                _crewAppraisalComments = null;
            }
            if (OnCommentsCollectionChanged != null)
            {
                // Dropping the delegate stops this header from keeping its subscriber reachable
                // after cleanup.
                OnCommentsCollectionChanged = null;
            }
            // Base cleanup runs last, after the children that may still refer to this context have
            // been released.
            base.Cleanup();
        }
        /// <summary>
        /// These partial hooks have no body in this part, so the calls compile away unless another
        /// part of the class implements them; a Changing implementation can rewrite the incoming
        /// value by ref.
        /// </summary>
        partial void OnActIdChanging(ref string value);
        partial void OnActIdChanged();
        partial void OnNameChanging(ref string value);
        partial void OnNameChanged();
        partial void OnAfmIdChanging(ref string value);
        partial void OnAfmIdChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnCategoryIdChanging(ref string value);
        partial void OnCategoryIdChanged();
        partial void OnFilledByIdChanging(ref string value);
        partial void OnFilledByIdChanged();
        partial void OnCommentTypeIdChanging(ref string value);
        partial void OnCommentTypeIdChanged();
        partial void OnIsMandatoryChanging(ref Nullable<bool> value);
        partial void OnIsMandatoryChanged();
        partial void OnIsDeletedChanging(ref Nullable<bool> value);
        partial void OnIsDeletedChanged();
        partial void OnRnkIdChanging(ref string value);
        partial void OnRnkIdChanged();
        partial void OnIsForOfficePurposeChanging(ref bool value);
        partial void OnIsForOfficePurposeChanged();

        /// <summary>
        /// The setter raises a notice on every write, even when the value is unchanged; false turns
        /// off the text box rule.
        /// </summary>
        public bool CanEditComment
        {
            get { return _canEditComment; }
            set
            {
                _canEditComment = value;
                RaisePropertyChanged(() => CanEditComment);
            }
        }

        /// <summary>
        /// When true, this turns off the text box rule whatever CanEditComment holds.
        /// </summary>
        public bool IsCrewMaintainer
        {
            get { return _isCrewMaintainer; }
            set
            {
                _isCrewMaintainer = value;
                RaisePropertyChanged(() => IsCrewMaintainer);
            }
        }

        /// <summary>
        /// Assigning a new list does not recount anything; FilledByCount keeps its old number until
        /// FilledBySelectionCommand runs again.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>> FilledByList
        {
            get { return _filledByList; }
            set
            {
                _filledByList = value;
                RaisePropertyChanged(() => FilledByList);
            }
        }

        public Lookup SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                _selectedCategory = value;
                RaisePropertyChanged(() => SelectedCategory);
            }
        }

        public Lookup SelectedCommentType
        {
            get { return _selectedCommentType; }
            set
            {
                _selectedCommentType = value;
                RaisePropertyChanged(() => SelectedCommentType);
            }
        }

        /// <summary>
        /// The setter does not link the collection's change notice; only the collection built in
        /// OnInitialised is linked to CommentsCollectionChanged, so a collection assigned later
        /// needs its own link.
        /// </summary>
        public CrewAppraisalCommentEditableCollection CrewAppraisalComments
        {
            get { return _crewAppraisalComments; }
            set
            {
                _crewAppraisalComments = value;
                RaisePropertyChanged(() => CrewAppraisalComments);
            }
        }

        /// <summary>
        /// Because this value is not stored on Entity, writing it never calls
        /// AddConditionalIsDirty; it only raises the change notice that the text box rule depends
        /// on.
        /// </summary>
        public string TextBoxTypeAppraisalComment
        {
            get { return _textBoxTypeAppraisalComment; }
            set
            {
                _textBoxTypeAppraisalComment = value;
                RaisePropertyChanged(() => TextBoxTypeAppraisalComment);
            }
        }

        public int FilledByCount
        {
            get { return _filledByCount; }
            set
            {
                _filledByCount = value;
                RaisePropertyChanged(() => FilledByCount);
            }
        }

        /// <summary>
        /// Unlike the other plain properties here, this one goes through Set, which raises the
        /// change notice only when the value actually changes.
        /// </summary>
        public bool IsDeleteVisible
        {
            get { return _isDeleteVisible; }
            set { Set(() => IsDeleteVisible, ref _isDeleteVisible, value); }
        }

        /// <summary>
        /// Wraps an existing entity instead of creating one; the positional base arguments pass
        /// isNew as false and switch validation on property change on.
        /// </summary>
        public AppraisalCommentsHeadersResponseViewModel(AppraisalCommentsHeadersResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The same OnCreated then OnInitialised order as the other constructor, so the wrapped
            // entity's IsMandatory is read when the comments collection is built.
            OnCreated();
            OnInitialised();
        }
    }
}
