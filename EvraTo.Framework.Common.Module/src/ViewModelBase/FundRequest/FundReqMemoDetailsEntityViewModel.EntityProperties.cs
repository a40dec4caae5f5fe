/*
 * Presents the header fields of one fund request memo for binding and keeps them in the wrapped
 * FundReqMemoDetails. Each string setter writes through only when an entity exists, marks the row
 * dirty only when object.Equals sees a different value, and notifies either way. Message is the
 * one property kept on the view model, and none of the constructors run any further setup after
 * the base call.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// Wraps a FundReqMemoDetails. The memo text is not on the entity and is fetched only when
    /// GetMessageCommand runs.
    /// </summary>
    public partial class FundReqMemoDetailsEntityViewModel : BaseEntityWrapper<FundReqMemoDetails>
    {
        public string MemoId
        {
            get { return (Entity != null) ? Entity.MemoId : null; }
            // With no entity the assignment is dropped silently and no change is raised; the other
            // memo setters behave the same.
            set { if (Entity != null) { if (!Object.Equals(Entity.MemoId, value)) { Entity.MemoId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MemoId); } }
        }
        public string Title
        {
            get { return (Entity != null) ? Entity.Title : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.Title, value)) { Entity.Title = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.Title); } }
        }
        public string MemoType
        {
            get { return (Entity != null) ? Entity.MemoType : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.MemoType, value)) { Entity.MemoType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MemoType); } }
        }
        public string SentFrom
        {
            get { return (Entity != null) ? Entity.SentFrom : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.SentFrom, value)) { Entity.SentFrom = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.SentFrom); } }
        }
        public string SentTo
        {
            get { return (Entity != null) ? Entity.SentTo : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.SentTo, value)) { Entity.SentTo = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.SentTo); } }
        }
        /// <summary>
        /// Held only on the view model. It keeps its previous text when a fetch returns nothing.
        /// </summary>
        public string Message { get { return _message; } set { Set(() => Message, ref _message, value); } }

        #region USER CODE REGION 2 - Constructors

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, so only the three-argument form lets a
        /// caller choose otherwise.
        /// </summary>
        public FundReqMemoDetailsEntityViewModel(FundReqMemoDetails entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Wraps the given entity as it is; the body is empty, so nothing is loaded or computed
        /// here.
        /// </summary>
        public FundReqMemoDetailsEntityViewModel(FundReqMemoDetails entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }
        public FundReqMemoDetailsEntityViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Starts from a new, empty FundReqMemoDetails and passes true as the third base argument,
        /// unlike the entity-wrapping form.
        /// </summary>
        public FundReqMemoDetailsEntityViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new FundReqMemoDetails(), context, true, isStartMarkingDirty)
        {
        }
        /// <summary>
        /// No entity is passed, so the header properties depend on the null checks in their getters
        /// and setters.
        /// </summary>
        public FundReqMemoDetailsEntityViewModel() { }

        #endregion
        #region USER CODE REGION 4 - Commands
        #endregion
        #region USER CODE REGION 5 - Cleanup
        #endregion

    }
}
