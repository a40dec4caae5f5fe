using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// Wraps one intercompany voucher line for binding. A line built with a transaction list also
    /// holds its grouped transactions as child wrappers, one level deep.
    /// </summary>
    public class GeneralLedgerIntercoVoucherDetailViewModel : BaseEntityWrapper<GeneralLedgerIntercoVoucherDetail>
    {
        /// <summary>
        /// The setters below share one rule. With no entity, a write is ignored and raises no
        /// notification. Otherwise the entity is updated and the line marked dirty only when the
        /// value really differs. The change notification fires on every assignment, so the view
        /// re-reads even an unchanged value.
        /// </summary>
        public string CurrencyId
        {
            get
            {
                return Entity?.CurrencyId;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings ordinally. "usd" replacing "USD" counts as a
                    // change, and so does an empty string replacing null.
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public DateTime? TransactionDate
        {
            get
            {
                return Entity?.TransactionDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionDate);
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

        public decimal? Amount
        {
            get
            {
                return Entity?.Amount;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimals compare by value, not scale. Replacing 1.0 with 1.00 is not a
                    // change, so the entity keeps 1.0 and nothing is marked dirty.
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        /// <summary>
        /// Unlike the nullable amounts, this reads 0 when there is no entity, so bindings always
        /// get a number.
        /// </summary>
        public decimal AmountEuro
        {
            get
            {
                return Entity?.AmountEuro ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountEuro, value))
                    {
                        Entity.AmountEuro = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AmountEuro);
                }
            }
        }

        public decimal AmountUSD
        {
            get
            {
                return Entity?.AmountUSD ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountUSD, value))
                    {
                        Entity.AmountUSD = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AmountUSD);
                }
            }
        }

        public decimal? AmountBase
        {
            get
            {
                return Entity?.AmountBase;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountBase, value))
                    {
                        Entity.AmountBase = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AmountBase);
                }
            }
        }

        public decimal? AmountLocal
        {
            get
            {
                return Entity?.AmountLocal;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountLocal, value))
                    {
                        Entity.AmountLocal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AmountLocal);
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
                    // object.Equals defers to the account type's own Equals. Unless that type
                    // overrides it, a different account instance with identical values still
                    // counts as a change.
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
                        Entity.BaseCurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BaseCurrencyId);
                }
            }
        }

        /// <summary>
        /// Stays null, not empty, when the line was built without transactions, so readers must
        /// check for null.
        /// </summary>
        private SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel> _transactionList;
        public SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel> TransactionList
        {
            get
            {
                return _transactionList;
            }
            set
            {
                // Set notifies only when the reference changes. Unlike the entity-backed
                // properties, replacing the list never marks the line dirty.
                Set(() => TransactionList, ref _transactionList, value);
            }
        }


        /// <summary>
        /// Without the boolean, the wrapper starts marking dirty at once.
        /// </summary>
        public GeneralLedgerIntercoVoucherDetailViewModel(GeneralLedgerIntercoVoucherDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public GeneralLedgerIntercoVoucherDetailViewModel(GeneralLedgerIntercoVoucherDetail entity, INavigationContext context, bool isStartMarkingDirty) 
            : base(entity, context, false, isStartMarkingDirty, true) { }
        public GeneralLedgerIntercoVoucherDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Only the constructors that create their own empty entity pass true as the third base
        /// argument.
        /// </summary>
        public GeneralLedgerIntercoVoucherDetailViewModel(INavigationContext context, bool isStartMarkingDirty) 
            : base(new GeneralLedgerIntercoVoucherDetail(), context, true, isStartMarkingDirty, true) { }

        public GeneralLedgerIntercoVoucherDetailViewModel():base() { }

        /// <summary>
        /// Uses the four-argument base constructor and always starts marking dirty.
        /// </summary>
        public GeneralLedgerIntercoVoucherDetailViewModel(GeneralLedgerIntercoVoucherDetail entity, INavigationContext context, List<GeneralLedgerIntercoVoucherDetail> transactionList) 
            : base(entity, context, false, true) 
        {
            // A null or empty list leaves TransactionList null rather than an empty collection.
            if (transactionList != null && transactionList.Any())
            {
                // null cannot convert to bool, so this call selects this same overload. Each child
                // therefore gets no list of its own, and nesting stops at one level. Children
                // share this line's navigation context.
                TransactionList = new SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel>(transactionList.Select(y => new GeneralLedgerIntercoVoucherDetailViewModel(y, NavigationContext, null)));
            }
        }

        /// <summary>
        /// The child collection is cleaned before the base cleanup runs. The field is cleared
        /// directly rather than through Set, so teardown raises no change notification. A second
        /// call skips the list because of the null check.
        /// </summary>
        public override void Cleanup()
        {
            if (_transactionList != null)
            {
                _transactionList.Cleanup();
                _transactionList = null;
            }

            base.Cleanup();
        }
    }
}
