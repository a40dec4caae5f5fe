/*
 * Splits the header's properties into two kinds. Seven string properties, ActId through
 * FilledById, are stored on the AppraisalCommentsHeader entity. Each of their getters returns null
 * without an entity, and each setter writes through, calls AddConditionalIsDirty on a real change
 * and raises a notification. The others live in backing fields through Set and never reach the
 * entity. The exceptions are TextBoxTypeAppraisalComment, which also marks dirty and calls
 * OnCommentsCollectionChanged, and IsTextBoxCommentType, which is computed from CommentTypeId. The
 * parameterised constructors funnel into two base calls that pass isStartMarkingDirty and then run
 * OnInitialised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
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
    public partial class AppraisalCommentsHeaderViewModel : BaseEntityWrapper<AppraisalCommentsHeader>
    {
        public string ActId
        {
            get { return Entity == null ? null : Entity.ActId; }
            set
            {
                // An assignment made with no entity is dropped silently, with no notification.
                if (Entity != null)
                {
                    // The unqualified Equals here is object.Equals(object, object), which handles
                    // null and compares strings ordinally. Replacing "a1" with "A1", or null with
                    // "", is therefore a change that marks dirty, while assigning the same text
                    // skips the update.
                    if (!Equals(Entity.ActId, value))
                    {
                        Entity.ActId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised on every assignment while an entity exists, whether or not the value
                    // changed.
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

        /// <summary>
        /// Kept independently of SelectedCategory: choosing a category lookup in this code does not
        /// write CategoryId.
        /// </summary>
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
                // The changing hook sits inside this guard, so with no entity neither hook runs.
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

                    // Raised even when the hook turned the value back into the current one, so
                    // listeners get a notice on every assignment.
                    RaisePropertyChanged(() => FilledById);
                }
            }
        }
        /// <summary>
        /// This flag and the three after it are screen flags held only on the view model. Set
        /// raises their notification, and nothing here marks the record dirty when they change.
        /// </summary>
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
        /// <summary>
        /// The list and FilledByCount are separate fields. Nothing here recomputes the count from
        /// the list, so the count stays as last assigned when the list is replaced or edited.
        /// </summary>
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
        /// <summary>
        /// Holds only the lookup. Unlike the engine category wrapper, setting it leaves
        /// Entity.CategoryId untouched, so CategoryId has to be set separately.
        /// </summary>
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
        /// Replacing the collection through Set raises a notification but does not mark the header
        /// dirty; only the text-box comment path below does that.
        /// </summary>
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
                    // Marks dirty even though the comment text is kept in a backing field here
                    // rather than on the entity.
                    AddConditionalIsDirty();
                    // The null check allows a header with no subscriber, since invoking an
                    // unassigned delegate would throw NullReferenceException. The callback runs
                    // after AddConditionalIsDirty has been called.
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
        /// <summary>
        /// CadId and the crew fields below are held only on the view model. None of them is written
        /// to the entity or calls AddConditionalIsDirty.
        /// </summary>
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

        /// <summary>
        /// Defaults isStartMarkingDirty to true and passes the existing entity on.
        /// </summary>
        public AppraisalCommentsHeaderViewModel(AppraisalCommentsHeader entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// OnInitialised runs only after the base constructor has received the entity and flags.
        /// </summary>
        public AppraisalCommentsHeaderViewModel(AppraisalCommentsHeader entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds a new, empty header with isStartMarkingDirty defaulted to true.
        /// </summary>
        public AppraisalCommentsHeaderViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh AppraisalCommentsHeader. Apart from that new entity, the only difference
        /// from the entity overload is the third base argument, which is true here and false there.
        /// </summary>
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

        #endregion

        /// <summary>
        /// Empty, so the FilledById setter behaves like the other entity setters. Code added here
        /// would run only after the entity was updated and AddConditionalIsDirty was called.
        /// </summary>
        private void OnFilledByIdChanged()
        {
        }

        /// <summary>
        /// Receives the incoming value by ref before the comparison. Being empty, it passes the
        /// value through unchanged.
        /// </summary>
        private void OnFilledByIdChanging(ref string value)
        {
        }

        private void OnIsDeletedChanged()
        {
        }

        private void OnIsDeletedChanging(ref bool? value)
        {
        }
    }
}
