/*
 * Wraps an intercompany voucher transaction detail entity for data binding, using two kinds of
 * properties. Model-region properties read and write straight through to Entity. When Entity is
 * null, their getters return the type default and their setters do nothing. A changed value is
 * written, marked through AddConditionalIsDirty and then announced. The second group keeps its
 * values in fields on the wrapper through Set and never calls AddConditionalIsDirty in this code.
 * A change to CurrencyId also passes through a private hook to a protected virtual method that
 * derived classes can override.
 */
using System;


using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class InterCompanyVoucherTransactionDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.InterCompanyVoucherTransactionDetails>
    {

        #region Model
        /// <summary>
        /// PropertyChanged is raised even when the value does not change, but only while Entity
        /// exists. The dirty mark is added only on a real change: setting 5 over 5 notifies but
        /// does not mark dirty.
        /// </summary>
        public int RecordNo
        {
            get
            {
                return (Entity != null) ? Entity.RecordNo : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecordNo, value))
                    {
                        Entity.RecordNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecordNo);
                }
            }
        }


        /// <summary>
        /// object.Equals compares accounts with the type's own Equals, or by reference if there is
        /// none. So a new instance that those rules find different counts as a change, marks the
        /// entity dirty and replaces the stored account.
        /// </summary>
        public GeneralLedgerVoucherAccount DebitAccount
        {
            get
            {
                return (Entity != null) ? Entity.DebitAccount : null;
            }
            set
            {
                if (Entity != null)
                {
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
                return (Entity != null) ? Entity.CreditAccount : null;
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


        /// <summary>
        /// This is the only Model property with a change hook. After a real change the entity is
        /// updated and marked dirty, then OnCurrencyIdChanged runs, and only then is
        /// PropertyChanged raised. An override therefore already sees the new currency in Entity.
        /// </summary>
        public string CurrencyId
        {
            get
            {
                return (Entity != null) ? Entity.CurrencyId : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();

                        OnCurrencyIdChanged();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }


        public string Reference
        {
            get
            {
                return (Entity != null) ? Entity.Reference : default(System.String);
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
                return (Entity != null) ? Entity.Remarks : default(System.String);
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


        public string InterCoCoyId
        {
            get
            {
                return (Entity != null) ? Entity.InterCoCoyId : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InterCoCoyId, value))
                    {
                        Entity.InterCoCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InterCoCoyId);
                }
            }
        }


        public GeneralLedgerVoucherAccount InterCoAccount
        {
            get
            {
                return (Entity != null) ? Entity.InterCoAccount : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InterCoAccount, value))
                    {
                        Entity.InterCoAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InterCoAccount);
                }
            }
        }


        /// <summary>
        /// Unlike the account-typed Debit, Credit and InterCo properties, this account is a plain
        /// string. object.Equals therefore compares it ordinally and with case, so "abc" over "ABC"
        /// counts as a change.
        /// </summary>
        public string MainCompanyAccount
        {
            get
            {
                return (Entity != null) ? Entity.MainCompanyAccount : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MainCompanyAccount, value))
                    {
                        Entity.MainCompanyAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MainCompanyAccount);
                }
            }
        }


        public string BalancingInterCo
        {
            get
            {
                return (Entity != null) ? Entity.BalancingInterCo : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BalancingInterCo, value))
                    {
                        Entity.BalancingInterCo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BalancingInterCo);
                }
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Kept on the wrapper instead of Entity, so values set here are not written into the
        /// entity by this code and do not call AddConditionalIsDirty.
        /// </summary>
        public string IntercoCoyName
        {
            get { return _intercoCoyName; }
            set { Set(() => IntercoCoyName, ref _intercoCoyName, value); }
        }

        public string VoucherJournalType
        {
            get { return _voucherJournalType; }
            set { Set(() => VoucherJournalType, ref _voucherJournalType, value); }
        }

        public string GeiId
        {
            get { return _geiId; }
            set { Set(() => GeiId, ref _geiId, value); }
        }

        public string GltId
        {
            get { return _gltId; }
            set { Set(() => GltId, ref _gltId, value); }
        }

        public string GltStatus
        {
            get { return _gltStatus; }
            set { Set(() => GltStatus, ref _gltStatus, value); }
        }

        public string GltVoucher
        {
            get { return _gltVoucher; }
            set { Set(() => GltVoucher, ref _gltVoucher, value); }
        }

        public string InterCoGltId
        {
            get { return _interCoGltId; }
            set { Set(() => InterCoGltId, ref _interCoGltId, value); }
        }

        /// <summary>
        /// Can be null to mean no local amount, whereas AmountUsd and AmountEuro are plain decimals
        /// that always hold a number.
        /// </summary>
        public decimal? AmountLocal
        {
            get { return _amountLocal; }
            set { Set(() => AmountLocal, ref _amountLocal, value); }
        }

        public decimal AmountUsd
        {
            get { return _amountUsd; }
            set { Set(() => AmountUsd, ref _amountUsd, value); }
        }

        public decimal AmountEuro
        {
            get { return _amountEuro; }
            set { Set(() => AmountEuro, ref _amountEuro, value); }
        }

        public string InterCoChhId
        {
            get { return _interCoChhId; }
            set { Set(() => InterCoChhId, ref _interCoChhId, value); }
        }

        public bool IsFromImport
        {
            get { return _isFromImport; }
            set { Set(() => IsFromImport, ref _isFromImport, value); }
        }

        public string BalancingInterCoDesc
        {
            get { return _balancingInterCoDesc; }
            set { Set(() => BalancingInterCoDesc, ref _balancingInterCoDesc, value); }
        }

        public string InterCoAccountCurrency
        {
            get { return _interCoAccountCurrency; }
            set { Set(() => InterCoAccountCurrency, ref _interCoAccountCurrency, value); }
        }



        #endregion


        #region Custom
        /// <summary>
        /// Wraps an existing entity and passes true for isStartMarkingDirty.
        /// </summary>
        public InterCompanyVoucherTransactionDetailsViewModel(EvraTo.Framework.Common.Model.Finance.InterCompanyVoucherTransactionDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {            
        }
      
        /// <summary>
        /// Passes false as the third base argument for a supplied entity; the overloads that create
        /// a new entity pass true there. The last argument is true in every overload.
        /// </summary>
        public InterCompanyVoucherTransactionDetailsViewModel(EvraTo.Framework.Common.Model.Finance.InterCompanyVoucherTransactionDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            
        }
   
        public InterCompanyVoucherTransactionDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {

        }
        /// <summary>
        /// Creates a fresh empty entity to wrap, so Entity is set and the Model setters take
        /// effect.
        /// </summary>
        public InterCompanyVoucherTransactionDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Finance.InterCompanyVoucherTransactionDetails(), context, true, isStartMarkingDirty, true)
        {

        }


        /// <summary>
        /// Relies on the base parameterless constructor. While Entity is null, Model getters return
        /// defaults and Model setters are ignored.
        /// </summary>
        public InterCompanyVoucherTransactionDetailsViewModel() : base()
        {

        }
        #endregion

        #region Method

        /// <summary>
        /// The value arrives by reference but is passed on by value, so an override of
        /// OnTransactionDateValueChanging can inspect the date but cannot replace it.
        /// </summary>
        private void OnTransactionDateChanging(ref DateTime? value)
        {
            OnTransactionDateValueChanging(value);
        }

        private void OnTransactionDateChanged()
        {
            OnTransactionDateValueChanged();
        }

        private void OnAmountChanged()
        {
            OnAmountValueChanged();
        }

        /// <summary>
        /// Forwards to the virtual hook, so a subclass can react to currency changes without
        /// changing the setter.
        /// </summary>
        private void OnCurrencyIdChanged()
        {
            OnCurrencyIdValueChanged();
        }

        private void OnFuncAmountChanged()
        {
            OnFuncAmountValueChanged();
        }




        #endregion

        #region Partial Method

        /// <summary>
        /// These default hooks are empty, so nothing extra happens on these changes unless a
        /// derived class overrides them.
        /// </summary>
        protected virtual void OnAmountValueChanged()
        {

        }

        public void OnFuncAmountValueChanged()
        {

        }

        protected virtual void OnTransactionDateValueChanging(DateTime? value)
        {

        }

        protected virtual void OnTransactionDateValueChanged()
        {

        }

        protected virtual void OnCurrencyIdValueChanged()
        {

        }



        #endregion
    }
}
