/*
 * Wraps one closure answer-list entry for binding. Content, ValueOnSelected, CommentsMandatory and
 * ReasonMandatory pass through to the wrapped entity, while IsSelected and RadioButtonGroupName
 * live only on the view model. Each pass-through setter runs its Changing hook. It writes the
 * entity and marks the wrapper dirty only on a real difference, then calls its Changed hook and
 * raises PropertyChanged. The owning COWClosureQuestionDetailViewModel sets OnSelectedChange and
 * RadioButtonGroupName when it builds its AnswerList, so toggling IsSelected here makes that
 * question refresh its AnswerSelected.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;

using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class COWClosureAnswerListDetailViewModel : BaseEntityWrapper<COWClosureAnswerListDetail>
    {
        /// <summary>
        /// Callback invoked after IsSelected actually changes; it is a single delegate, so
        /// assigning it replaces any earlier one, and null means nothing is notified.
        /// </summary>
        public Action OnSelectedChange;
        public string Content
        {
            get { return Entity != null ? Entity.Content : null; }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook may rewrite value by reference, so the comparison and the
                    // stored value both use the rewritten text.
                    OnContentChanging(ref value);
                    if (!Equals(Entity.Content, value))
                    {
                        Entity.Content = value;
                        AddConditionalIsDirty();
                        OnContentChanged();
                    }
                    // Raised even when the value was equal, so bindings re-read Content after
                    // every assignment; when Entity is null the whole assignment is ignored and
                    // the getter yields null.
                    RaisePropertyChanged(() => Content);
                }
            }
        }
        public Nullable<bool> ValueOnSelected
        {
            get { return Entity != null ? Entity.ValueOnSelected : null; }
            set
            {
                if (Entity != null)
                {
                    OnValueOnSelectedChanging(ref value);
                    if (!Equals(Entity.ValueOnSelected, value))
                    {
                        Entity.ValueOnSelected = value;
                        AddConditionalIsDirty();
                        OnValueOnSelectedChanged();
                    }
                    RaisePropertyChanged(() => ValueOnSelected);
                }
            }
        }
        public bool CommentsMandatory
        {
            get { return Entity != null ? Entity.CommentsMandatory : false; }
            set
            {
                if (Entity != null)
                {
                    OnCommentsMandatoryChanging(ref value);
                    if (!Equals(Entity.CommentsMandatory, value))
                    {
                        Entity.CommentsMandatory = value;
                        AddConditionalIsDirty();
                        OnCommentsMandatoryChanged();
                    }
                    RaisePropertyChanged(() => CommentsMandatory);
                }
            }
        }
        public bool ReasonMandatory
        {
            get { return Entity != null ? Entity.ReasonMandatory : false; }
            set
            {
                if (Entity != null)
                {
                    OnReasonMandatoryChanging(ref value);
                    if (!Equals(Entity.ReasonMandatory, value))
                    {
                        Entity.ReasonMandatory = value;
                        AddConditionalIsDirty();
                        OnReasonMandatoryChanged();
                    }
                    RaisePropertyChanged(() => ReasonMandatory);
                }
            }
        }

        /// <summary>
        /// Selection state is held only here and never written to Entity, so changing it does not
        /// call AddConditionalIsDirty.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The callback fires only when Set reports a change, so assigning true to an
                // already selected answer does not re-run the parent's selection lookup.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (OnSelectedChange != null)
                    {
                        OnSelectedChange();
                    }
                }
            }
        }
        /// <summary>
        /// The parent sets this to the prefix plus the question's MlaIdQuestion, e.g.
        /// "RadioButtonGroupClosure" + "Q7", so the answers of one question share a group and
        /// exclusive selection stays within that question.
        /// </summary>
        private string _radioButtonGroupName;
        public string RadioButtonGroupName
        {
            get { return _radioButtonGroupName; }
            set
            {
                Set(() => RadioButtonGroupName, ref _radioButtonGroupName, value);
            }
        }

        /// <summary>
        /// Creates a fresh entity and runs OnCreated then OnInitialised; the entity-taking
        /// constructor below runs neither.
        /// </summary>
        public COWClosureAnswerListDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new COWClosureAnswerListDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }


        #region Restore & Delete
        #endregion

        #region Custom Methods
        #endregion

        #region Validation
        #endregion

        /// <summary>
        /// Hooks for another part of this partial class; where no part implements them, C# partial
        /// method rules drop the calls.
        /// </summary>
        partial void OnContentChanging(ref string value);
        partial void OnContentChanged();
        partial void OnValueOnSelectedChanging(ref Nullable<bool> value);
        partial void OnValueOnSelectedChanged();
        partial void OnCommentsMandatoryChanging(ref bool value);
        partial void OnCommentsMandatoryChanged();
        partial void OnReasonMandatoryChanging(ref bool value);
        partial void OnReasonMandatoryChanged();

        /// <summary>
        /// Wraps an existing entity with the base defaults; OnSelectedChange and
        /// RadioButtonGroupName stay unset until the caller assigns them, as
        /// COWClosureQuestionDetailViewModel does in an object initializer.
        /// </summary>
        public COWClosureAnswerListDetailViewModel(COWClosureAnswerListDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
