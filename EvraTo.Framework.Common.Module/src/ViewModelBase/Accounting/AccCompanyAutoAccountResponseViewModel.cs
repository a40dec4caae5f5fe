/*
 * Exposes the InterCompanyAccount and InterCompanyAccountDesc strings of a wrapped
 * AccCompanyAutoAccountResponse for binding. Each getter reads from the entity and each setter
 * writes back to it. A real change calls AddConditionalIsDirty before PropertyChanged is raised.
 * Constructors either wrap a supplied entity or create a new one, and pass that choice to
 * BaseEntityWrapper.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using System;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class AccCompanyAutoAccountResponseViewModel : BaseEntityWrapper<AccCompanyAutoAccountResponse>
    {

        public string InterCompanyAccount
        {
            get
            {
                return this.Entity?.InterCompanyAccount;
            }
            set
            {
                // With no wrapped entity the assignment is dropped and nothing is raised, while
                // the getter returns null.
                if (this.Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so null over null skips
                    // AddConditionalIsDirty, but null versus an empty string counts as a change.
                    if (!Object.Equals(this.Entity.InterCompanyAccount, value))
                    {
                        this.Entity.InterCompanyAccount = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings are notified on every
                    // assignment to a wrapped entity.
                    this.RaisePropertyChanged(() => InterCompanyAccount);
                }
            }
        }

        public string InterCompanyAccountDesc
        {
            get
            {
                return this.Entity?.InterCompanyAccountDesc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.InterCompanyAccountDesc, value))
                    {
                        this.Entity.InterCompanyAccountDesc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InterCompanyAccountDesc);
                }
            }
        }

        /// <summary>
        /// isStartMarkingDirty defaults to true; a supplied entity goes to the base with false as
        /// its third argument, while the context-only overloads create a new entity and pass true.
        /// </summary>
        public AccCompanyAutoAccountResponseViewModel(AccCompanyAutoAccountResponse entity, INavigationContext context) : this(entity, context, true) { }

        public AccCompanyAutoAccountResponseViewModel(AccCompanyAutoAccountResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public AccCompanyAutoAccountResponseViewModel(INavigationContext context) : this(context, true) { }

        public AccCompanyAutoAccountResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AccCompanyAutoAccountResponse(), context, true, isStartMarkingDirty)
        {
        }

        public AccCompanyAutoAccountResponseViewModel()
        {
        }
    }
}
