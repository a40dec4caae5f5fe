/*
 * Wraps a BankDetails entity so a view can bind its abgId and bankName strings. Setters write
 * through to the entity, call AddConditionalIsDirty only when the value differs, and then raise
 * PropertyChanged.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using System;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class BankDetailsViewModel : BaseEntityWrapper<BankDetails>
    {

        public string abgId
        {
            get
            {
                return this.Entity?.abgId;
            }
            set
            {
                // A null Entity makes this setter a no-op and the getter return null.
                if (this.Entity != null)
                {
                    // Object.Equals compares nulls safely, so assigning the current value,
                    // including null over null, leaves AddConditionalIsDirty uncalled.
                    if (!Object.Equals(this.Entity.abgId, value))
                    {
                        this.Entity.abgId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification happens whether or not the value changed.
                    this.RaisePropertyChanged(() => abgId);
                }
            }
        }

        public string bankName
        {
            get
            {
                return this.Entity?.bankName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.bankName, value))
                    {
                        this.Entity.bankName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => bankName);
                }
            }
        }

        /// <summary>
        /// Both overloads without the flag pass true for isStartMarkingDirty.
        /// </summary>
        public BankDetailsViewModel(BankDetails entity, INavigationContext context) : this(entity, context, true) { }

        public BankDetailsViewModel(BankDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public BankDetailsViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Creates a fresh BankDetails and passes true as the third base argument, unlike the
        /// wrapping constructor above, which passes false.
        /// </summary>
        public BankDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BankDetails(), context, true, isStartMarkingDirty)
        {
        }

        public BankDetailsViewModel()
        {
        }
    }
}
