/*
 * Exposes the fields of a wrapped voucher detail entity as bindable properties, each reading
 * through to Entity and writing back to it. Every entity-backed setter follows the same order: do
 * nothing while Entity is null, copy the value and call AddConditionalIsDirty only when it
 * differs, then raise PropertyChanged for that property even when the value is unchanged.
 * TransactionList is the exception: it holds a collection of detail view models in a view-model
 * field through Set rather than on the entity. The constructors either wrap a given entity or
 * create an empty one, and forward flags to the base wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class GeneralLedgerIntercoVoucherDetailViewModel : BaseEntityWrapper<GeneralLedgerIntercoVoucherDetail>
    {
        /// <summary>
        /// The getter yields null both when Entity is null and when the entity's own value is null,
        /// so a binding cannot tell these two cases apart.
        /// </summary>
        public string CurrencyId
        {
            get
            {
                return Entity?.CurrencyId;
            }
            set
            {
                // Writes that arrive before an entity is attached are dropped silently, with no
                // dirty mark and no change notification.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // entering the same text again (for example "ABC" over "ABC") leaves the dirty
                    // state untouched.
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    // This is raised outside the equality check, so bound controls are notified
                    // even when the write changed nothing.
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public string Reference
        {
            get
            {
                return Entity?.Reference;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reference, value))
                    {
                        Entity.Reference = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Reference);
                }
            }
        }

        public string Remarks
        {
            get
            {
                return Entity?.Remarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        public GeneralLedgerVoucherAccount DebitAccount
        {
            get
            {
                return Entity?.DebitAccount;
            }
            set
            {
                if (Entity != null)
                {
                    // For account objects, object.Equals uses the type's Equals override, or
                    // reference identity if it has none. A different instance with identical
                    // contents may therefore still count as a change and mark the wrapper dirty.
                    if (!object.Equals(Entity.DebitAccount, value))
                    {
                        Entity.DebitAccount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DebitAccount);
                }
            }
        }

        public GeneralLedgerVoucherAccount CreditAccount
        {
            get
            {
                return Entity?.CreditAccount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreditAccount, value))
                    {
                        Entity.CreditAccount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreditAccount);
                }
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return Entity?.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        // Setting the id does not update AccountingCompanyName. Each of the two is
                        // compared, written and flagged on its own, so callers must keep them
                        // consistent.
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string AccountingCompanyName
        {
            get
            {
                return Entity?.AccountingCompanyName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }

        public string TransactionType
        {
            get
            {
                return Entity?.TransactionType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionType, value))
                    {
                        Entity.TransactionType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionType);
                }
            }
        }

        public string AccountCode
        {
            get
            {
                return Entity?.AccountCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public string BaseCurrencyId
        {
            get
            {
                return Entity?.BaseCurrencyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseCurrencyId, value))
                    {
                        // This is independent of CurrencyId, and neither setter touches the other.
                        Entity.BaseCurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BaseCurrencyId);
                }
            }
        }
        /// <summary>
        /// The collection is held in a view-model field rather than on Entity. Assigning it
        /// therefore needs no entity and never calls AddConditionalIsDirty; the value goes through
        /// Set with the backing field instead.
        /// </summary>
        public SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel> TransactionList
        {
            get
            {
                return _transactionList;
            }
            set
            {
                Set(() => TransactionList, ref _transactionList, value);
            }
        }


        /// <summary>
        /// Wraps an existing entity and defaults isStartMarkingDirty to true by chaining to the
        /// three-argument overload.
        /// </summary>
        public GeneralLedgerIntercoVoucherDetailViewModel(GeneralLedgerIntercoVoucherDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, whereas the context-only overload below
        /// passes true with a freshly created entity. The last base argument is true in both.
        /// </summary>
        public GeneralLedgerIntercoVoucherDetailViewModel(GeneralLedgerIntercoVoucherDetail entity, INavigationContext context, bool isStartMarkingDirty) 
            : base(entity, context, false, isStartMarkingDirty, true) { }
        public GeneralLedgerIntercoVoucherDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Supplies a new empty GeneralLedgerIntercoVoucherDetail, so Entity is non-null and the
        /// setters take effect straight away.
        /// </summary>
        public GeneralLedgerIntercoVoucherDetailViewModel(INavigationContext context, bool isStartMarkingDirty) 
            : base(new GeneralLedgerIntercoVoucherDetail(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Supplies no entity or context of its own. While Entity stays null, every entity-backed
        /// setter above ignores its value and every getter returns null.
        /// </summary>
        public GeneralLedgerIntercoVoucherDetailViewModel():base() { }
    }
}
