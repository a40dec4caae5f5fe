/*
 * Wraps one appraisal question entity for binding. Entity-backed properties write through to the
 * entity, mark the wrapper dirty on a real change and raise notifications, while the scale list,
 * columns, comments and mode flags live only on the wrapper. Construction registers blank-text
 * validations for Title and ParentLevel. The owner assigns Columns and then calls
 * SetColumnActions, so each column's OnCheckedChange runs RaiseOnCheckChanged, which resets
 * comments, recomputes which columns and the comment box are editable, calls IsCompleteChecked and
 * marks dirty. Cleanup undoes that wiring and drops the lists before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer
{
    public partial class AppraisalItemQuestionsResponseViewModel: BaseEntityWrapper<AppraisalItemQuestionsResponse>
    {
        #region Public Declarations
        /// <summary>
        /// Notifies the owner after every tick or untick of a scale column so it can recompute
        /// completion; Cleanup sets it to null to release the owner.
        /// </summary>
        public System.Action IsCompleteChecked;
        #endregion

        /// <summary>
        /// The wrapper-only state held in these fields is not copied into the entity, so its
        /// property setters neither compare values nor mark the wrapper dirty.
        /// </summary>
        private string _parentSectionId;
        private List<AppraisalItemDetailsResponseViewModel> _scaleList;
        private string _parentLevel;
        private bool _isEditMode;
        /// <summary>
        /// Read through Columns by the tick handler and directly by Cleanup; it stays null until
        /// the owner assigns Columns.
        /// </summary>
        private List<ScaleGenericColumn> _columns;
        private bool _isViewMode;
        private string _comments;
        private bool _canEditComment;
        private string _selectedScaleType;


        #region Public Properties - Entity
        /// <summary>
        /// Each hooked entity setter below runs in the same order: Changing hook, equality check,
        /// write, dirty mark, Changed hook, then notification. A hook that alters the value
        /// therefore changes both what is compared and what is stored.
        /// </summary>
        public string AihId
        {
            get
            {
                return (this.Entity != null ? this.Entity.AihId : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    // The Changing hook takes the value by ref; with no implementing part the call
                    // does nothing and the value passes through unchanged.
                    OnAihIdChanging(ref value);
                    if (!Object.Equals(this.Entity.AihId, value))
                    {
                        this.Entity.AihId = value;
                        this.AddConditionalIsDirty();
                        OnAihIdChanged();
                    }
                    this.RaisePropertyChanged(() => AihId);
                }
            }
        }

        public string AihId_Parent
        {
            get
            {
                return (this.Entity != null ? this.Entity.AihId_Parent : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnAihId_ParentChanging(ref value);
                    if (!Object.Equals(this.Entity.AihId_Parent, value))
                    {
                        this.Entity.AihId_Parent = value;
                        this.AddConditionalIsDirty();
                        OnAihId_ParentChanged();
                    }
                    this.RaisePropertyChanged(() => AihId_Parent);
                }
            }
        }

        public string Title
        {
            get
            {
                return (this.Entity != null ? this.Entity.Title : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnTitleChanging(ref value);
                    if (!Object.Equals(this.Entity.Title, value))
                    {
                        this.Entity.Title = value;
                        this.AddConditionalIsDirty();
                        OnTitleChanged();
                    }
                    this.RaisePropertyChanged(() => Title);
                }
            }
        }

        public string Description
        {
            get
            {
                return (this.Entity != null ? this.Entity.Description : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!Object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => Description);
                }
            }
        }

        public string SequenceNumber
        {
            get
            {
                return (this.Entity != null ? this.Entity.SequenceNumber : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnSequenceNumberChanging(ref value);
                    if (!Object.Equals(this.Entity.SequenceNumber, value))
                    {
                        this.Entity.SequenceNumber = value;
                        this.AddConditionalIsDirty();
                        OnSequenceNumberChanged();
                    }
                    this.RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

        public int? SortOrder
        {
            get
            {
                return (this.Entity != null ? this.Entity.SortOrder : default(int?));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnSortOrderChanging(ref value);
                    // Object.Equals on boxed int? treats null and 0 as different, so clearing a
                    // sort order of 0 to null marks dirty, while assigning the same number again
                    // does not.
                    if (!Object.Equals(this.Entity.SortOrder, value))
                    {
                        this.Entity.SortOrder = value;
                        this.AddConditionalIsDirty();
                        OnSortOrderChanged();
                    }
                    this.RaisePropertyChanged(() => SortOrder);
                }
            }
        }

        public bool? IsDeleted
        {
            get
            {
                return (this.Entity != null ? this.Entity.IsDeleted : default(bool?));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // The same nullable rule applies here: moving between null and false counts as
                    // a change.
                    if (!Object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Assigning a different list instance marks dirty, but adding to or removing from the
        /// existing list does not, because only the reference is compared.
        /// </summary>
        public List<AppraisalItemDetailsResponse> AppraisalItemDetailList
        {
            get
            {
                return (this.Entity != null ? this.Entity.AppraisalItemDetailList : default(List<AppraisalItemDetailsResponse>));
            }
            set
            {
                if (this.Entity != null)
                {                    
                    if (!Object.Equals(this.Entity.AppraisalItemDetailList, value))
                    {
                        this.Entity.AppraisalItemDetailList = value;
                        this.AddConditionalIsDirty();                        
                    }
                    this.RaisePropertyChanged(() => AppraisalItemDetailList);
                }
            }
        }

        #endregion
        /// <summary>
        /// Builds a fresh empty entity and passes true as the third base argument, where the
        /// entity-taking constructor passes false; both then run OnCreated before OnInitialised.
        /// </summary>
        public AppraisalItemQuestionsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AppraisalItemQuestionsResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }
        private void OnInitialised()
        {
            // Validations are added once per construction; nothing else in this class registers
            // them, so only Title and ParentLevel are checked.
            CreateValidations();
        }

        /// <summary>
        /// An error message means invalid and null means valid. Both title and section level must
        /// contain non-whitespace text.
        /// </summary>
        private void CreateValidations()
        {
            // Title reads through to the entity, so with a null entity it reads null and fails; a
            // title made only of spaces fails the same way.
            this.AddPropertyValidation(() => Title, () => string.IsNullOrWhiteSpace(this.Title) ? "Name cannot be blank." : null);
            // ParentLevel is wrapper state that starts null, so a new row is invalid until the
            // owner sets a section level.
            this.AddPropertyValidation(() => ParentLevel, () => string.IsNullOrWhiteSpace(this.ParentLevel) ? "Section cannot be blank." : null);
        }

        /// <summary>
        /// Subscribes to each current column only. Columns added later are not wired, and calling
        /// this twice subscribes twice, so RaiseOnCheckChanged would run twice for each tick.
        /// </summary>
        public void SetColumnActions()
        {
            // Columns must be assigned first, because a null list throws here. Each column then
            // holds a delegate to this view model until Cleanup detaches it.
            Columns.ForEach(x => x.OnCheckedChange += RaiseOnCheckChanged);
        }
        /// <summary>
        /// Keeps the ticked option editable and locks the others, so effectively one rating is
        /// chosen at a time. Existing comments are wiped whenever the selection changes.
        /// </summary>
        private void RaiseOnCheckChanged()
        {
            // Set to an empty string, not null. The Comments setter only raises a notification;
            // the dirty mark comes from the call at the end of this method.
            Comments = "";
            // Example: with three columns and the second ticked, only the second stays enabled. In
            // view mode all three are disabled.
            Columns.ForEach(x => x.IsEnabled = (x.IsChecked && !IsViewMode));
            // With nothing ticked, every column is re-enabled so a fresh choice can be made,
            // unless in view mode.
            if (Columns.All(x => x.IsChecked == false))
            {
                // Example: three unticked columns in edit mode all become enabled again, while in
                // view mode all three stay disabled.
                Columns.ForEach(x => x.IsEnabled = (!IsViewMode));
            }
            // Comments are editable only while a rating is ticked and the form is not in view
            // mode.
            if (Columns.Any(x => x.IsChecked))
            {
                CanEditComment = (!IsViewMode);
            }
            else
            {
                CanEditComment = false;
            }
            if (IsCompleteChecked != null)
            {
                // The owner is told before this row is marked dirty below, so its handler runs
                // while the dirty mark for this tick is still pending.
                IsCompleteChecked();
            }

            // Marks dirty here because column ticks live outside the entity's property setters and
            // would otherwise not be tracked.
            this.AddConditionalIsDirty();
        }

        /// <summary>
        /// Detaches column handlers before clearing the list so the columns no longer hold a
        /// reference back to this view model through their events.
        /// </summary>
        public override void Cleanup()
        {
            // Clears the list instance itself, so any other holder of the same list sees it
            // emptied.
            if (ScaleList != null)
            {
                ScaleList.Clear();
                // Assigned through the property so bindings are notified that the list is now
                // null.
                ScaleList = null;
            }
            if(IsCompleteChecked!=null)
            {
                IsCompleteChecked = null;
            }
            if(_columns!=null)
            {
                // Each column loses one subscription of this handler. The handler is removed
                // before Clear, while the columns are still reachable.
                _columns.ForEach(x => x.OnCheckedChange -= RaiseOnCheckChanged);
                _columns.Clear();
                _columns = null;
            }
            // Base cleanup runs last, after this view model's own references are released.
            base.Cleanup();
        }
        /// <summary>
        /// These are hook declarations only. Any implementation lives in another part of this
        /// partial class, and without one each matching call in the setters is a no-op.
        /// </summary>
        partial void OnAihIdChanging(ref string value);
        partial void OnAihIdChanged();
        partial void OnAihId_ParentChanging(ref string value);
        partial void OnAihId_ParentChanged();
        partial void OnTitleChanging(ref string value);
        partial void OnTitleChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnSequenceNumberChanging(ref string value);
        partial void OnSequenceNumberChanged();
        partial void OnSortOrderChanging(ref int? value);
        partial void OnSortOrderChanged();
        partial void OnIsDeletedChanging(ref bool? value);
        partial void OnIsDeletedChanged();

        /// <summary>
        /// Assigning raises a notification every time, even for the same list, and never marks
        /// dirty.
        /// </summary>
        public List<AppraisalItemDetailsResponseViewModel> ScaleList
        {
            get { return _scaleList; }
            set
            {
                _scaleList = value;
                RaisePropertyChanged(() => ScaleList);
            }
        }

        public string ParentSectionId
        {
            get { return _parentSectionId; }
            set
            {
                _parentSectionId = value;
                RaisePropertyChanged(() => ParentSectionId);
            }
        }

        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                _isEditMode = value;
                RaisePropertyChanged(() => IsEditMode);
            }
        }

        public string ParentLevel
        {
            get { return _parentLevel; }
            set
            {
                _parentLevel = value;
                RaisePropertyChanged(() => ParentLevel);
            }
        }

        public List<ScaleGenericColumn> Columns
        {
            get { return _columns; }
            set
            {
                _columns = value;
                RaisePropertyChanged(() => Columns);
            }
        }

        /// <summary>
        /// Read only when a column tick is handled. Changing it alone leaves the current IsEnabled
        /// values and CanEditComment untouched until the next tick.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }

        /// <summary>
        /// Wrapper-only text; editing it through this setter does not mark the row dirty.
        /// </summary>
        public string Comments
        {
            get { return _comments; }
            set
            {
                _comments = value;
                RaisePropertyChanged(() => Comments);
            }
        }

        /// <summary>
        /// Starts false and is set here only by RaiseOnCheckChanged, so comments stay locked until
        /// a column has been ticked.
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
        /// Wraps a supplied entity instead of creating one, then registers validations in the same
        /// order as the other constructors.
        /// </summary>
        public AppraisalItemQuestionsResponseViewModel(AppraisalItemQuestionsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Uses a new empty entity, with isStartMarkingDirty defaulted to true.
        /// </summary>
        public AppraisalItemQuestionsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity, with isStartMarkingDirty defaulted to true.
        /// </summary>
        public AppraisalItemQuestionsResponseViewModel(AppraisalItemQuestionsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
    }
}
