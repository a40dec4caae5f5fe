/*
 * Exposes three flags of an AccountsPayablePostingSummary entity through a BaseEntityWrapper: a
 * concurrent process error and two cut-off checks on posting dates. Getters fall back to false
 * when Entity is null, and setters are ignored then. A setter updates the entity and calls
 * AddConditionalIsDirty only when the new flag differs, then raises PropertyChanged whether or not
 * it changed. Constructors given a summary pass false as the base's third argument; the others
 * build a new summary and pass true, with isStartMarkingDirty true unless passed.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AccountsPayablePostingSummaryViewModel : BaseEntityWrapper<AccountsPayablePostingSummary>
    {
        #region "Standard Properties"
        /// <summary>
        /// Because of the false fallback, reading false cannot tell a missing entity from a real
        /// false flag.
        /// </summary>
        public bool IsConcurrentProcessError
        {
            get { return Entity != null ? Entity.IsConcurrentProcessError : false; }
            set
            {
                if (Entity != null)
                {
                    // Example: with true stored, setting true makes Equals true, so nothing is
                    // written or marked dirty, yet the change event still fires.
                    if (!object.Equals(Entity.IsConcurrentProcessError, value))
                    {
                        Entity.IsConcurrentProcessError = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsConcurrentProcessError);
                }
            }
        }
        public bool IsPostingDateBeforeCutOff
        {
            get { return Entity != null ? Entity.IsPostingDateBeforeCutOff : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPostingDateBeforeCutOff, value))
                    {
                        Entity.IsPostingDateBeforeCutOff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsPostingDateBeforeCutOff);
                }
            }
        }
        public bool IsAgentPostingDateBeforeCutOff
        {
            get { return Entity != null ? Entity.IsAgentPostingDateBeforeCutOff : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAgentPostingDateBeforeCutOff, value))
                    {
                        Entity.IsAgentPostingDateBeforeCutOff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsAgentPostingDateBeforeCutOff);
                }
            }
        }
        #endregion

        #region Constructors
        public AccountsPayablePostingSummaryViewModel(AccountsPayablePostingSummary entity, INavigationContext context) : this(entity, context, true) { }

        public AccountsPayablePostingSummaryViewModel(AccountsPayablePostingSummary entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        /// <summary>
        /// Forwards to the two-argument form with isStartMarkingDirty true, which creates a fresh
        /// summary entity.
        /// </summary>
        public AccountsPayablePostingSummaryViewModel(INavigationContext context) : this(context, true) { }

        public AccountsPayablePostingSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AccountsPayablePostingSummary(), context, true, isStartMarkingDirty, true) { }

        public AccountsPayablePostingSummaryViewModel() { }

        #endregion
    }
}
