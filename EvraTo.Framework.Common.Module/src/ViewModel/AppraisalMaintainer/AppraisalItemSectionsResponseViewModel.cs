/*
 * Wraps one appraisal section entity for binding. Entity-backed properties, whose setters run
 * Changing and Changed hooks, mark dirty and notify, sit alongside wrapper-only state such as
 * serial number, expansion, columns, comments and child question view models. A single cached
 * NavigateSkillsCommand is enabled only when the entity has knowledge or skill text, and executing
 * it hands the entity to the NavigateToKnowledgeSkills callback the owner assigned. Construction
 * adds a Title validation and refreshes the command's enabled state. Cleanup releases the
 * completion callback, empties the entity's question list and the columns, cleans each child view
 * model before dropping them, and then runs the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer
{
    public partial class AppraisalItemSectionsResponseViewModel: BaseEntityWrapper<AppraisalItemSectionsResponse>
    {
        #region Public Declarations
        /// <summary>
        /// The owner assigns these callbacks. Cleanup clears IsCompleteChecked but leaves
        /// NavigateToKnowledgeSkills assigned.
        /// </summary>
        public System.Action IsCompleteChecked;
        public Action<AppraisalItemSectionsResponse> NavigateToKnowledgeSkills;
        /// <summary>
        /// Wrapper-only sequence number. In the question view model SequenceNumber is read from the
        /// entity, but here it is not.
        /// </summary>
        private string _sequenceNumber;
        private decimal _srNo;
        private SpecialisedObservableCollection<ScaleGenericColumn> _columns;
        private string _comments;
        private int _MappedRankcount;
        /// <summary>
        /// Child question view models, each cleaned up individually in Cleanup before the list is
        /// dropped.
        /// </summary>
        private List<AppraisalItemQuestionsResponseViewModel> _appraisalItemQuestions;
        private bool _isCompleted;
        private bool _isExpanded;
        private bool _canShowSelectedScaleType;
        #endregion

        #region Public Properties - Entity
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
                    // The comparison happens after the Changing hook has run, so a hook that turns
                    // the input into the stored value avoids a dirty mark.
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

        public string AfmId
        {
            get
            {
                return (this.Entity != null ? this.Entity.AfmId : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnAfmIdChanging(ref value);
                    if (!Object.Equals(this.Entity.AfmId, value))
                    {
                        this.Entity.AfmId = value;
                        this.AddConditionalIsDirty();
                        OnAfmIdChanged();
                    }
                    this.RaisePropertyChanged(() => AfmId);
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

        public string KnowledgeDescription
        {
            get
            {
                return (this.Entity != null ? this.Entity.KnowledgeDescription : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    // Neither this setter nor SkillDescription's refreshes NavigateSkillsCommand,
                    // so after a change the owner must call RaiseCanExecuteChanged for the
                    // command's enabled state to update.
                    OnKnowledgeDescriptionChanging(ref value);
                    if (!Object.Equals(this.Entity.KnowledgeDescription, value))
                    {
                        this.Entity.KnowledgeDescription = value;
                        this.AddConditionalIsDirty();
                        OnKnowledgeDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => KnowledgeDescription);
                }
            }
        }

        public string SkillDescription
        {
            get
            {
                return (this.Entity != null ? this.Entity.SkillDescription : default(string));
            }
            set
            {
                if (this.Entity != null)
                {
                    OnSkillDescriptionChanging(ref value);
                    if (!Object.Equals(this.Entity.SkillDescription, value))
                    {
                        this.Entity.SkillDescription = value;
                        this.AddConditionalIsDirty();
                        OnSkillDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => SkillDescription);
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
                    // int? values are compared boxed: null and 0 differ, so a change in either
                    // direction marks dirty.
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
                    // null and false are distinct values here, so changing between them marks
                    // dirty and runs OnIsDeletedChanged.
                    OnIsDeletedChanging(ref value);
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
        /// Reference comparison only. Changes made inside the list do not mark the section dirty.
        /// </summary>
        public List<AppraisalItemQuestionsResponse> AppraisalItemQuestionList
        {
            get
            {
                return (this.Entity != null ? this.Entity.AppraisalItemQuestionList : default(List<AppraisalItemQuestionsResponse>));
            }
            set
            {
                if (this.Entity != null)
                {                    
                    if (!Object.Equals(this.Entity.AppraisalItemQuestionList, value))
                    {
                        this.Entity.AppraisalItemQuestionList = value;
                        this.AddConditionalIsDirty();                        
                    }
                    this.RaisePropertyChanged(() => AppraisalItemQuestionList);
                }
            }
        }

        /// <summary>
        /// True when either knowledge or skill text has non-whitespace content. This is a computed
        /// value, so callers must call RaiseHasknowledgeOrSkills after those descriptions change.
        /// </summary>
        public bool HasknowledgeOrSkills
        {
            get
            {
                // Example: knowledge "  " and skill null gives false, and skill "x" gives true.
                // With no entity both read null, so the result is false.
                return (!string.IsNullOrWhiteSpace(KnowledgeDescription) || !string.IsNullOrWhiteSpace(SkillDescription));
            }
        }

        /// <summary>
        /// Set from the MVVM Light base assigns and notifies only when the value differs. Among
        /// these wrapper properties, only Comments also marks dirty.
        /// </summary>
        public decimal SrNo { get { return _srNo; } set { Set(() => SrNo, ref _srNo, value); } }

        public string SequenceNumber { get { return _sequenceNumber; } set { Set(() => SequenceNumber, ref _sequenceNumber, value); } }

        /// <summary>
        /// These auto-properties raise no change notification, so later assignments are not pushed
        /// to bindings.
        /// </summary>
        public string Name { get; set; }

        public string SectionsCode { get; set; }

        public string ChdParent { get; set; }

        public string ChhId { get; set; }

        public int? ChdLevel { get; set; }

        public bool? IsRollMapped { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsExpanded { get { return _isExpanded; } set { Set(() => IsExpanded, ref _isExpanded, value); } }

        /// <summary>
        /// The scale columns of a question row; each check change reaches IsCompleteChecked
        /// through SetColumnActions.
        /// </summary>
        public SpecialisedObservableCollection<ScaleGenericColumn> Columns { get { return _columns; } set { Set(() => Columns, ref _columns, value); } }

        /// <summary>
        /// Set returns true only on a real change, so AddIsDirty runs once per new text. This uses
        /// AddIsDirty, not the AddConditionalIsDirty that the entity setters call.
        /// </summary>
        public string Comments { get { return _comments; } set { if (Set(() => Comments, ref _comments, value)) { AddIsDirty(); } } }

        public int MappedRankCount { get { return _MappedRankcount; } set { Set(() => MappedRankCount, ref _MappedRankcount, value); } }

        /// <summary>
        /// Set compares only the list reference, so adding or removing questions raises nothing.
        /// </summary>
        public List<AppraisalItemQuestionsResponseViewModel> AppraisalItemQuestions { get { return _appraisalItemQuestions; } set { Set(() => AppraisalItemQuestions, ref _appraisalItemQuestions, value); } }

        /// <summary>
        /// A plain flag with notification; nothing in this class computes it, and setting it does
        /// not mark dirty.
        /// </summary>
        public bool IsCompleted { get { return _isCompleted; } set { Set(() => IsCompleted, ref _isCompleted, value); } }
        #endregion
        /// <summary>
        /// Builds a new entity through the two-argument overload, with isStartMarkingDirty true.
        /// </summary>
        public AppraisalItemSectionsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Because the last argument is optional, a two-argument call with an entity lands here
        /// with isStartMarkingDirty true.
        /// </summary>
        public AppraisalItemSectionsResponseViewModel(AppraisalItemSectionsResponse entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Passes true as the third base argument for a newly created entity, where the
        /// entity-taking constructor passes false.
        /// </summary>
        public AppraisalItemSectionsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AppraisalItemSectionsResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Runs once from each entity-building constructor, after OnCreated.
        /// </summary>
        void OnInitialised()
        {
            // An empty string means valid here, whereas the question view model uses null for the
            // same purpose.
            this.AddPropertyValidation(() => Title, () =>string.IsNullOrWhiteSpace(this.Title) ? "Title cannot be blank." : string.Empty);
            // The getter creates the command on first access, so this is never null. The call
            // makes the UI re-query CanGetKnowledgeSkills once the entity is populated.
            if (NavigateSkillsCommand != null)
            { 
                NavigateSkillsCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Backing field for the lazily built command; it stays null until NavigateSkillsCommand is
        /// first read.
        /// </summary>
        private RelayCommand _navigateSkillsCommand;
       
        /// <summary>
        /// Built lazily and cached, so every binding shares one instance and CanExecute refreshes
        /// reach all of them.
        /// </summary>
        public RelayCommand NavigateSkillsCommand
        {
            get
            {
                // GetKnowledgeSkills runs on execute, and CanGetKnowledgeSkills decides whether
                // the command is enabled.
                return _navigateSkillsCommand
                    ?? (_navigateSkillsCommand = new RelayCommand(GetKnowledgeSkills, CanGetKnowledgeSkills));
            }
        }
        /// <summary>
        /// Passes the raw entity instead of this wrapper. If nobody has assigned the callback,
        /// execution does nothing.
        /// </summary>
        void GetKnowledgeSkills()
        {           
            if (NavigateToKnowledgeSkills != null)
            {
                // The entity reference itself is handed over, so changes the callback makes to it
                // show through this wrapper's getters without any notification.
                NavigateToKnowledgeSkills(this.Entity);               
            }
        }
        /// <summary>
        /// Uses the same rule as HasknowledgeOrSkills, read straight from the entity. It is false
        /// when the entity is null.
        /// </summary>
        private bool CanGetKnowledgeSkills()
        {
            // Example: KnowledgeDescription null and SkillDescription "x" enables the command,
            // while both blank disables it.
            return (this.Entity != null &&
                (!string.IsNullOrWhiteSpace(this.Entity.KnowledgeDescription) || !string.IsNullOrWhiteSpace(this.Entity.SkillDescription)));
        }
        /// <summary>
        /// Re-raises the computed property's notification, since its inputs do not raise it
        /// themselves.
        /// </summary>
        public void RaiseHasknowledgeOrSkills()
        {
            this.RaisePropertyChanged(() => HasknowledgeOrSkills);
        }

        public override void Cleanup()
        {
            if (IsCompleteChecked != null)
            {
                IsCompleteChecked = null;
            }

            // Clears the entity's own question list as well as the wrapper state, so the
            // underlying entity is emptied too.
            if (AppraisalItemQuestionList != null)
            {
                AppraisalItemQuestionList.Clear();
                // Setting the property to null goes through the entity setter, which marks dirty
                // and raises a notification because the old list differs from null.
                AppraisalItemQuestionList = null;
            }

            // Cleared through the field, so no Columns notification is raised when it becomes
            // null.
            if (_columns != null)
            {
                _columns.Clear();
                _columns = null;
            }

            // Child question view models are cleaned up before the list is dropped, so their
            // column handlers and callbacks are released.
            if (_appraisalItemQuestions != null)
            {
                _appraisalItemQuestions.ForEach(x => x.Cleanup());
                _appraisalItemQuestions.Clear();
                // Nulling the field bypasses Set, so bindings are not told that the questions are
                // gone.
                _appraisalItemQuestions = null;
            }
            
            // Base cleanup runs after the wrapper's own state has been released.
            base.Cleanup();
        }
        /// <summary>
        /// These are hook declarations. Without an implementing part each hook call in the setters
        /// does nothing, and a Changing implementation can rewrite the incoming value through ref.
        /// </summary>
        partial void OnAihIdChanging(ref string value);
        partial void OnAihIdChanged();
        partial void OnAfmIdChanging(ref string value);
        partial void OnAfmIdChanged();
        partial void OnTitleChanging(ref string value);
        partial void OnTitleChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnKnowledgeDescriptionChanging(ref string value);
        partial void OnKnowledgeDescriptionChanged();
        partial void OnSkillDescriptionChanging(ref string value);
        partial void OnSkillDescriptionChanged();
        partial void OnSortOrderChanging(ref int? value);
        partial void OnSortOrderChanged();
        partial void OnIsDeletedChanging(ref bool? value);
        partial void OnIsDeletedChanged();
    }
}
