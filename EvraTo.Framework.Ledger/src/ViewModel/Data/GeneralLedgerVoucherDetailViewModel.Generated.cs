/*
 * Wraps one general ledger voucher detail entity for data binding; nearly every property reads
 * from and writes to the wrapped Entity. Most setters follow one pattern. They do nothing when
 * Entity is null, pass the new value by reference through an On...Changing hook, and only when it
 * differs from the stored value write it, mark the wrapper dirty and call an On...Changed hook.
 * They then raise a property-changed notice either way. Amount-style getters show absolute values
 * while ActualAmount gives the signed figure. Debit, credit and split-detail child view models are
 * built by OnInitialised around the same child objects the entity holds, and changes to Amount,
 * ActualAmount and CumulativeAmount reach an owner through the AmountChanged callback, which
 * Cleanup detaches.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class GeneralLedgerVoucherDetailViewModel : BaseEntityWrapper<GeneralLedgerVoucherDetail>
    {
       
        /// <summary>
        /// Held only on the wrapper: it is not copied to Entity, marks nothing dirty and raises no
        /// change notice.
        /// </summary>
        public string CustomerId { get; set; }
        public string RechargeCode
        {
            get
            {
                // Reads as null when no entity is wrapped.
                return Entity != null ? Entity.RechargeCode : (string)null;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by reference, so an override can replace it
                    // before the comparison and the write below; the same contract holds for every
                    // Changing hook in this class.
                    OnRechargeCodeChanging(ref value);

                    // object.Equals treats two nulls as equal, so assigning the value already
                    // stored neither marks the row dirty nor calls the changed hook.
                    if (!object.Equals(Entity.RechargeCode, value))
                    {
                        Entity.RechargeCode = value;
                        // AddIsDirty runs only after the entity was written, so the dirty mark
                        // always follows a real change.
                        AddIsDirty();

                        OnRechargeCodeChanged();
                    }

                    // Raised even when nothing changed, so bound controls re-read the value after
                    // every assignment.
                    RaisePropertyChanged(() => RechargeCode);
                }
            }
        }

        public Boolean HasRecoveryLines
        {
            get
            {
                // Reads as false when no entity is wrapped, so a bound check box shows unchecked.
                return Entity != null ? Entity.HasRecoveryLines : false;
            }
            set
            {
                if (Entity != null)
                {
                    OnHasRecoveryLinesChanging(ref value);

                    if (!object.Equals(Entity.HasRecoveryLines, value))
                    {
                        Entity.HasRecoveryLines = value;
                        AddIsDirty();

                        OnHasRecoveryLinesChanged();
                    }

                    RaisePropertyChanged(() => HasRecoveryLines);
                }
            }
        }
        /// <summary>
        /// The getter returns this field, not Entity.RecoveryDetails, so a list placed on the
        /// entity directly is not seen here until it is assigned through the setter.
        /// </summary>
        public List<EvraTo.Contracts.DtoClasses.GeneralLedgerTransactionDetailRecoveryMain> _recoveryDetails;
        public List< EvraTo.Contracts.DtoClasses.GeneralLedgerTransactionDetailRecoveryMain> RecoveryDetails
        {
            get
            {
                return _recoveryDetails;
            }
            set
            {
                if (Entity != null)
                {

                    OnRecoveryDetailsChanging(ref value);
                    // A null list skips the entity update: Entity.RecoveryDetails keeps its
                    // previous list while the field below is cleared, so the getter then returns
                    // null.
                    if (value != null)
                    {
                        // List<T> does not override Equals, so this is a reference comparison; a
                        // different list instance holding the same items still counts as a change.
                        if (!object.Equals(Entity.RecoveryDetails, value))
                        {
                            // Only a non-empty new list marks the row dirty; an empty list still
                            // replaces the entity's list and calls the changed hook but leaves the
                            // dirty state alone.
                            if (Entity.RecoveryDetails != value &&  value.Count > 0)
                            {
                                AddIsDirty();
                            }
                            Entity.RecoveryDetails = value;

                            OnRecoveryDetailsChanged();
                        }
                    }
                    _recoveryDetails = value;
                    // Raises the notice for RecoveryDetails so bindings on it are told of this change.
                    RaisePropertyChanged(() => RecoveryDetails);
                }
            }
        }
        private string _rechargeAccountType;
        /// <summary>
        /// Neither accessor tests Entity for null, so this property needs a wrapped entity before
        /// it is read or written.
        /// </summary>
        public string RechargeAccountType
        {
            get
            {
                return this.Entity.RechargeType;
            }
            set
            {
                // The change test is made against _rechargeAccountType, which starts null and is
                // written only here, not against Entity.RechargeType; if the entity already holds
                // a type and null is assigned, Set finds no change and the entity keeps its type.
                // This path calls no hooks and does not mark the row dirty.
                if (Set(() => RechargeAccountType, ref _rechargeAccountType, value))
                {
                    this.Entity.RechargeType = value;
                }
            }
        }



        public Decimal? AlternateRate
        {
            get
            {
                // Zero and negative stored rates read as null, so a stored 0 or -2 shows as empty
                // and 1.5 shows as 1.5; the setter still writes whatever value it is given.
                return this.Entity == null || this.Entity.AlternateRate == null || this.Entity.AlternateRate <= 0 ? (Decimal?)null : Math.Abs(this.Entity.AlternateRate.Value); 
            }
            set
            {
                if (Entity != null)
                {
                    OnAlternateRateChanging(ref value);

                    // Compared with the raw stored rate, not the displayed one: with 0 stored,
                    // assigning null counts as a change, stores null and marks the row dirty
                    // although the display was already empty.
                    if (!object.Equals(Entity.AlternateRate, value))
                    {
                        Entity.AlternateRate = value.HasValue ? value.Value : value;
                        AddIsDirty();

                        OnAlternateRateChanged();
                    }

                    RaisePropertyChanged(() => AlternateRate);
                }
            }
        }
        
        public Decimal? Amount
        {
            get
            {
                // Returns the magnitude only, so a stored -150 reads as 150; ActualAmount gives
                // the signed figure from the same Entity.Amount.
                return this.Entity == null || this.Entity.Amount == null ? (Decimal?)null : Math.Abs(this.Entity.Amount.Value);
            }
            set
            {
                if (Entity != null)
                {
                    OnAmountChanging(ref value);

                    // The getter hides the sign but this compares against the signed stored value,
                    // so assigning 150 over a stored -150 counts as a change and replaces it with
                    // +150.
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value.HasValue ? value.Value : value;
                        AddIsDirty();

                        OnAmountChanged();
                        // Tells the owner through AmountChanged after a real change; only the
                        // Amount notice is raised below, not the one for ActualAmount, although
                        // both read Entity.Amount.
                        OnCumulativeAmountChanged();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        public Decimal? ActualAmount
        {
            get
            {
                // Signed view of the same stored amount that Amount shows as a magnitude.
                return this.Entity == null || this.Entity.Amount == null ? (Decimal?)null : this.Entity.Amount.Value;
            }
            set
            {
                if (Entity != null)
                {
                    OnActualAmountChanging(ref value);

                    if (!object.Equals(Entity.Amount, value))
                    {
                        // Writes the signed value as given, so -150 stays -150 and Amount then
                        // reads it as 150; the Amount notice is not raised here.
                        Entity.Amount = value.HasValue ? value.Value : value;
                        AddIsDirty();

                        OnActualAmountChanged();
                        OnCumulativeAmountChanged();
                    }

                    RaisePropertyChanged(() => ActualAmount);
                }
            }
        }

         public Decimal? AmountBase
        {
            get
            {
                // Like Amount, shows the magnitude of the stored base amount, while the setter
                // compares against and stores signed values.
                return this.Entity == null || this.Entity.AmountBase == null ? (Decimal?)null : Math.Abs(this.Entity.AmountBase.Value);
            }
            set
            {
                if (Entity != null)
                {
                    OnAmountBaseChanging(ref value);

                    if (!object.Equals(Entity.AmountBase, value))
                    {
                        Entity.AmountBase = value.HasValue ? value.Value : value;
                        AddIsDirty();

                        OnAmountBaseChanged();
                    }

                    RaisePropertyChanged(() => AmountBase);
                }
            }
        }
        
        public Decimal? AmountLocal
        {
            get
            {
                // Magnitude of the stored local amount; the setter stores signed values as given.
                return this.Entity == null || this.Entity.AmountLocal == null ? (Decimal?)null : Math.Abs(this.Entity.AmountLocal.Value);
            }
            set
            {
                if (Entity != null)
                {
                    OnAmountLocalChanging(ref value);

                    if (!object.Equals(Entity.AmountLocal, value))
                    {
                        Entity.AmountLocal = value.HasValue ? value.Value : value;
                        AddIsDirty();

                        OnAmountLocalChanged();
                    }

                    RaisePropertyChanged(() => AmountLocal);
                }
            }
        }

        public Decimal AmountEuro
        {
            get
            {
                // Non-nullable view: a missing entity and a null stored amount both read as 0, and
                // the stored sign is dropped.
                return Entity != null ? Math.Abs(Entity.AmountEuro ?? 0m) : 0m;
            }
            set
            {
                if (Entity != null)
                {
                    OnAmountEuroChanging(ref value);

                    // A null stored amount never equals the boxed new decimal, so assigning 0 over
                    // null stores 0 and marks the row dirty although the display showed 0 before
                    // and after.
                    if (!object.Equals(Entity.AmountEuro, value))
                    {
                        Entity.AmountEuro = value;
                        AddIsDirty();

                        OnAmountEuroChanged();
                    }

                    RaisePropertyChanged(() => AmountEuro);
                }
            }
        }
        public Decimal AmountUSD
        {
            get
            {
                // Same reading rules as AmountEuro: null and a missing entity read as 0, and
                // negatives are shown as magnitudes.
                return Entity != null ? Math.Abs(Entity.AmountUSD ?? 0m) : 0m;
            }
            set
            {
                if (Entity != null)
                {
                    OnAmountUSDChanging(ref value);
                    // As with AmountEuro, a null stored amount differs from any assigned decimal,
                    // 0 included, so the first write always marks the row dirty.
                    if (!object.Equals(Entity.AmountUSD, value))
                    {
                        Entity.AmountUSD = value;
                        AddIsDirty();

                        OnAmountUSDChanged();
                    }

                    RaisePropertyChanged(() => AmountUSD);
                }
            }
        }

        public Decimal? SortOrderNumber
        {
            get
            {
                // Direct pass-through of the entity's sort value; null when no entity is wrapped.
                return Entity != null ? Entity.SortOrderNumber : (Decimal?)null;
            }
            set
            {
                if (Entity != null)
                {
                    OnSortOrderNumberChanging(ref value);

                    if (!object.Equals(Entity.SortOrderNumber, value))
                    {
                        Entity.SortOrderNumber = value;
                        AddIsDirty();

                        OnSortOrderNumberChanged();
                    }

                    RaisePropertyChanged(() => SortOrderNumber);
                }
            }
        }

        public Int32? RecordNumber
        {
            get
            {
                return Entity != null ? Entity.RecordNumber : (Int32?)null;
            }
            set
            {
                if (Entity != null)
                {
                    OnRecordNumberChanging(ref value);

                    if (!object.Equals(Entity.RecordNumber, value))
                    {
                        Entity.RecordNumber = value;
                        AddIsDirty();

                        OnRecordNumberChanged();
                    }

                    RaisePropertyChanged(() => RecordNumber);
                }
            }
        }

        public DateTime? TransactionDate
        {
            get
            {
                return Entity != null ? Entity.TransactionDate : (DateTime?)null;
            }
            set
            {
                if (Entity != null)
                {
                    OnTransactionDateChanging(ref value);

                    if (!object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddIsDirty();

                        OnTransactionDateChanged();
                    }

                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }

        public String CurrencyId
        {
            get
            {
                return Entity != null ? Entity.CurrencyId : (String)null;
            }
            set
            {
                if (Entity != null)
                {
                    OnCurrencyIdChanging(ref value);

                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddIsDirty();

                        OnCurrencyIdChanged();
                    }

                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public String VoyageCode
        {
            get
            {
                return Entity != null ? Entity.VoyageCode : (String)null;
            }
            set
            {
                if (Entity != null)
                {
                    OnVoyageCodeChanging(ref value);

                    // A null value skips the comparison, the dirty mark and the changed hook, but
                    // the assignment after this block still writes it, so clearing the code
                    // updates the entity without marking the row dirty.
                    if (value != null)
                    {
                        if (!object.Equals(Entity.VoyageCode, value))
                        {
                            Entity.VoyageCode = value;
                            AddIsDirty();

                            OnVoyageCodeChanged();
                        }
                    }

                    // Runs for every value, so a non-null value that passed the block above is
                    // written a second time with the same string.
                    Entity.VoyageCode = value;

                    RaisePropertyChanged(() => VoyageCode);
                }
            }
        }

        public String Reference
        {
            get
            {
                // An empty stored string reads as null, so a bound field cannot tell the two
                // apart; the setter compares raw values, so assigning null over a stored empty
                // string stores null and marks the row dirty.
                return Entity != null && !string.IsNullOrEmpty(Entity.Reference) ? Entity.Reference : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnReferenceChanging(ref value);

                    if (!object.Equals(Entity.Reference, value))
                    {
                        Entity.Reference = value;
                        AddIsDirty();

                        OnReferenceChanged();
                    }

                    RaisePropertyChanged(() => Reference);
                }
            }
        }

        public String Remarks
        {
            get
            {
                // Same rule as Reference: empty reads as null, while the setter compares and
                // stores the raw string.
                return Entity != null && !string.IsNullOrEmpty(Entity.Remarks) ? Entity.Remarks : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnRemarksChanging(ref value);

                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddIsDirty();

                        OnRemarksChanged();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        public String LinkVoucher
        {
            get
            {
                return Entity != null ? Entity.LinkVoucher : (String)null;
            }
            set
            {
                if (Entity != null)
                {
                    OnLinkVoucherChanging(ref value);

                    if (!object.Equals(Entity.LinkVoucher, value))
                    {
                        Entity.LinkVoucher = value;
                        AddIsDirty();

                        OnLinkVoucherChanged();
                    }

                    RaisePropertyChanged(() => LinkVoucher);
                }
            }
        }

        public String LinkedLine
        {
            get
            {
                return Entity != null ? Entity.LinkedLine : (String)null;
            }
            set
            {
                if (Entity != null)
                {
                    OnLinkedLineChanging(ref value);

                    if (!object.Equals(Entity.LinkedLine, value))
                    {
                        Entity.LinkedLine = value;
                        AddIsDirty();

                        OnLinkedLineChanged();
                    }

                    RaisePropertyChanged(() => LinkedLine);
                }
            }
        }

        public String LinkedLineType
        {
            get
            {
                return Entity != null ? Entity.LinkedLineType : (String)null;
            }
            set
            {
                if (Entity != null)
                {
                    OnLinkedLineTypeChanging(ref value);

                    if (!object.Equals(Entity.LinkedLineType, value))
                    {
                        Entity.LinkedLineType = value;
                        AddIsDirty();

                        OnLinkedLineTypeChanged();
                    }

                    RaisePropertyChanged(() => LinkedLineType);
                }
            }
        }

        public Boolean IsDocumentAttached
        {
            get
            {
                // True when either side's account reports an attached document; a null side counts
                // as not attached. There is no setter and nothing in this class raises this notice
                // except RefreshIsDocumentAttached.
                return (DebitAccount != null && DebitAccount.IsDocumentAttached) || (CreditAccount != null && CreditAccount.IsDocumentAttached);
            }
        }


        /// <summary>
        /// Set by OnInitialised to a view model wrapping the same object as Entity.DebitAccount, so
        /// edits through it reach the entity directly.
        /// </summary>
        private GeneralLedgerVoucherAccountViewModel _debitAccount;
        public GeneralLedgerVoucherAccountViewModel DebitAccount
        {
            get
            {
                return _debitAccount;
            }
            set
            {
                if (Entity != null)
                {
                    OnDebitAccountChanging(ref value);

                    if (value != null)
                    {
                        // Compared by the wrapped account entity, so assigning another view model
                        // around the same account replaces only the field below and does not mark
                        // the row dirty.
                        if (!object.Equals(Entity.DebitAccount, value.Entity))
                        {
                            Entity.DebitAccount = value.Entity;
                            AddIsDirty();

                            OnDebitAccountChanged();
                        }
                        
                    }
               
                    // Replaced even when value is null, while Entity.DebitAccount then keeps its
                    // previous account, so wrapper and entity no longer point at the same account.
                    _debitAccount = value;
                    RaisePropertyChanged(() => DebitAccount);
                }
            }
        }

        private GeneralLedgerVoucherAccountViewModel _creditAccount;
        public GeneralLedgerVoucherAccountViewModel CreditAccount
        {
            get
            {
                return _creditAccount;
            }
            set
            {
                if (Entity != null)
                {
                    OnCreditAccountChanging(ref value);

                    // Same rules as DebitAccount: a null value leaves Entity.CreditAccount
                    // unchanged, and only a different account entity marks the row dirty.
                    if (value != null)
                    {
                        if (!object.Equals(Entity.CreditAccount, value.Entity))
                        {
                            Entity.CreditAccount = value.Entity;
                            AddIsDirty();

                            OnCreditAccountChanged();
                        }
                        
                    }
               
                    // Cleared on null like the debit side, which also makes IsDocumentAttached
                    // ignore this side.
                    _creditAccount = value;
                    RaisePropertyChanged(() => CreditAccount);
                }
            }
        }
        private GeneralLedgerTransactionSplitDetailsViewModel _splitDetail;
        public GeneralLedgerTransactionSplitDetailsViewModel SplitDetail
        {
            get
            {
                return _splitDetail;
            }
            set
            {
                if (Entity != null)
                {
                    OnSplitDetailChanging(ref value);

                    // Same rules as the account properties: the wrapped entity is what gets
                    // compared and stored, and null leaves Entity.SplitDetail unchanged.
                    if (value != null)
                    {
                        if (!object.Equals(Entity.SplitDetail, value.Entity))
                        {
                            Entity.SplitDetail = value.Entity;
                            AddIsDirty();

                            OnSplitDetailChanged();
                        }
                        
                    }
               
                    // Replaced even when value is null, so the getter can then return null while
                    // the entity still holds its split detail.
                    _splitDetail = value;
                    RaisePropertyChanged(() => SplitDetail);
                }
            }
        }

        public String PaynoteNumber
        {
            get
            {
                // Direct pass-through of the paynote number; its hooks are private, so only this
                // class can act on them.
                return Entity != null ? Entity.PaynoteNumber : (String)null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPaynoteNumberChanging(ref value);

                    if (!object.Equals(Entity.PaynoteNumber, value))
                    {
                        Entity.PaynoteNumber = value;
                        AddIsDirty();

                        OnPaynoteNumberChanged();
                    }

                    RaisePropertyChanged(() => PaynoteNumber);
                }
            }
        }
        private Decimal? _cumulativeAmount;
        /// <summary>
        /// Held only on the wrapper and never written to Entity or marked dirty; it exists to
        /// forward changes to the owner.
        /// </summary>
        public Decimal? CumulativeAmount
        {
            get
            {
                return this._cumulativeAmount;
            }
            set
            {
                // The owner callback runs only when Set reports that a new value was stored.
                if (Set(() => CumulativeAmount, ref _cumulativeAmount, value))
                {
                    OnCumulativeAmountChanged();
                }
            }
        }

        public Decimal? RecoveryTotal
        {
            get
            {
                // Direct pass-through of the stored recovery total; no sign handling is applied,
                // unlike the amount properties.
                return Entity != null ? Entity.RecoveryTotal : (Decimal?)null;
            }
            set
            {
                if (Entity != null)
                {
                    OnRecoveryTotalChanging(ref value);

                    if (!object.Equals(Entity.RecoveryTotal, value))
                    {
                        Entity.RecoveryTotal = value;
                        AddIsDirty();

                        OnRecoveryTotalChanged();
                    }

                    RaisePropertyChanged(() => RecoveryTotal);
                }
            }
        }






        /// <summary>
        /// Called when 'AlternateRate' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        protected virtual void OnAlternateRateChanging(ref Decimal? value)
        {
        }

        /// <summary>
        /// Called after 'AlternateRate' value has changed.
        /// </summary>
        protected virtual void OnAlternateRateChanged()
        {
        }



        /// <summary>
        /// Called when 'Amount' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        protected virtual void OnAmountChanging(ref Decimal? value)
        {
        }

        /// <summary>
        /// Hook for ActualAmount assignments only, so OnAmountChanging does not see writes made
        /// through ActualAmount even though both end in Entity.Amount.
        /// </summary>
        protected virtual void OnActualAmountChanging(ref Decimal? value)
        {
        }
        /// <summary>
        /// Called after 'Amount' value has changed.
        /// </summary>
        protected virtual void OnAmountChanged()
        {
        }
        /// <summary>
        /// Called only after an ActualAmount change; Amount changes call OnAmountChanged instead.
        /// </summary>
        protected virtual void OnActualAmountChanged()
        {
        }
        
        /// <summary>
        /// Called when 'AmountBase' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        protected virtual void OnAmountBaseChanging(ref Decimal? value)
        {
        }

        /// <summary>
        /// Called after 'AmountBase' value has changed.
        /// </summary>
        public void OnAmountBaseChanged()
        {
        }

        /// <summary>
        /// Called when 'AmountLocal' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void OnAmountLocalChanging(ref Decimal? value)
        {
        }

        /// <summary>
        /// Called after 'AmountLocal' value has changed.
        /// </summary>
        public void OnAmountLocalChanged()
        {
        }

        /// <summary>
        /// Called when 'AmountEuro' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void OnAmountEuroChanging(ref Decimal value)
        {
        }

        /// <summary>
        /// Called after 'AmountEuro' value has changed.
        /// </summary>
        public void OnAmountEuroChanged()
        {
        }
        /// <summary>
        /// Called when 'AmountUSD' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void OnAmountUSDChanging(ref Decimal value)
        {
        }

        /// <summary>
        /// Called after 'AmountUSD' value has changed.
        /// </summary>
        public void OnAmountUSDChanged()
        {
        }

        /// <summary>
        /// Called when 'SortOrderNumber' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void OnSortOrderNumberChanging(ref Decimal? value)
        {
        }

        /// <summary>
        /// Called after 'SortOrderNumber' value has changed.
        /// </summary>
        public virtual void OnSortOrderNumberChanged()
        {
        }

        /// <summary>
        /// Called when 'RecordNumber' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void OnRecordNumberChanging(ref Int32? value)
        {
        }

        /// <summary>
        /// Called after 'RecordNumber' value has changed.
        /// </summary>
        public void OnRecordNumberChanged()
        {
        }

        /// <summary>
        /// Called when 'TransactionDate' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        protected virtual void OnTransactionDateChanging(ref DateTime? value)
        {
        }

        /// <summary>
        /// Called after 'TransactionDate' value has changed.
        /// </summary>
        protected virtual void OnTransactionDateChanged()
        {
        }


        /// <summary>
        /// Called when 'RechargeCode' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        protected virtual void OnRechargeCodeChanging(ref String value)
        {
        }

        /// <summary>
        /// Lets an override adjust the HasRecoveryLines value before it is compared and stored.
        /// </summary>
        protected virtual void OnHasRecoveryLinesChanging(ref Boolean value)
        {
        }
        /// <summary>
        /// Called after 'RechargeCode' value has changed.
        /// </summary>
        protected virtual void OnRechargeCodeChanged()
        {
        }
        /// <summary>
        /// Runs only when the stored flag actually changes.
        /// </summary>
        protected virtual void OnHasRecoveryLinesChanged()
        {
        }

        /// <summary>
        /// Called when 'CurrencyId' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        protected virtual void OnCurrencyIdChanging(ref String value)
        {
        }

        /// <summary>
        /// Called after 'CurrencyId' value has changed.
        /// </summary>
        protected virtual void OnCurrencyIdChanged()
        {
        }

        /// <summary>
        /// Called when 'VoyageCode' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        protected virtual void OnVoyageCodeChanging(ref String value)
        {
        }

        /// <summary>
        /// Called after 'VoyageCode' value has changed.
        /// </summary>
        protected virtual void OnVoyageCodeChanged()
        {
        }

        /// <summary>
        /// Called when 'Reference' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        protected virtual void OnReferenceChanging(ref String value)
        {
        }

        /// <summary>
        /// Called after 'Reference' value has changed.
        /// </summary>
        protected virtual void OnReferenceChanged()
        {
        }

        /// <summary>
        /// Called when 'Remarks' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void OnRemarksChanging(ref String value)
        {
        }

        /// <summary>
        /// Called after 'Remarks' value has changed.
        /// </summary>
        public void OnRemarksChanged()
        {
        }

        /// <summary>
        /// Called when 'LinkVoucher' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        protected virtual void OnLinkVoucherChanging(ref String value)
        {
        }

        /// <summary>
        /// Called after 'LinkVoucher' value has changed.
        /// </summary>
        protected virtual void OnLinkVoucherChanged()
        {
        }

        /// <summary>
        /// Called when 'LinkedLine' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void OnLinkedLineChanging(ref String value)
        {
        }

        /// <summary>
        /// Called after 'LinkedLine' value has changed.
        /// </summary>
        public void OnLinkedLineChanged()
        {
        }

        /// <summary>
        /// Called when 'LinkedLineType' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void OnLinkedLineTypeChanging(ref String value)
        {
        }

        /// <summary>
        /// Called after 'LinkedLineType' value has changed.
        /// </summary>
        public void OnLinkedLineTypeChanged()
        {
        }

        /// <summary>
        /// Called when 'DebitAccount' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void OnDebitAccountChanging(ref GeneralLedgerVoucherAccountViewModel value)
        {
        }
        /// <summary>
        /// Receives the list before the null test in the RecoveryDetails setter, so it also sees
        /// null assignments.
        /// </summary>
        public void OnRecoveryDetailsChanging(ref List<EvraTo.Contracts.DtoClasses.GeneralLedgerTransactionDetailRecoveryMain> value)
        {
        
        }
        
        /// <summary>
        /// Called after 'DebitAccount' value has changed.
        /// </summary>
        protected virtual void OnDebitAccountChanged()
        {
        }

        /// <summary>
        /// Runs only when a non-null list replaces a different list instance on the entity, empty
        /// lists included.
        /// </summary>
        protected virtual void OnRecoveryDetailsChanged()
        {
        }

        /// <summary>
        /// Called when 'CreditAccount' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void OnCreditAccountChanging(ref GeneralLedgerVoucherAccountViewModel value)
        {
        }

        /// <summary>
        /// Called after 'CreditAccount' value has changed.
        /// </summary>
        protected virtual void OnCreditAccountChanged()
        {
        }


        /// <summary>
        /// Called when 'SplitDetail' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        public void OnSplitDetailChanging(ref GeneralLedgerTransactionSplitDetailsViewModel value)
        {
        }

        /// <summary>
        /// Called after 'SplitDetail' value has changed.
        /// </summary>
        public void OnSplitDetailChanged()
        {
        }

        /// <summary>
        /// Called when entity has been created.
        /// </summary>
        public void OnCreated()
        {
        }
       
        /// <summary>
        /// Gives each child (debit account, credit account, split detail) a wrapper whose Entity is
        /// the same object the detail entity holds. A missing child gets a new wrapper whose fresh
        /// entity is attached to the detail, and an existing one is wrapped as is. Nothing happens
        /// when Entity is null.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null)
            {
                if (Entity.DebitAccount == null)
                {
                    // The new wrapper's entity is attached back to the detail so later edits
                    // through DebitAccount reach the saved record.
                    this._debitAccount = new GeneralLedgerVoucherAccountViewModel(NavigationContext);
                    Entity.DebitAccount = this._debitAccount.Entity;
                }
                else
                {
                    this._debitAccount = new GeneralLedgerVoucherAccountViewModel(Entity.DebitAccount, NavigationContext);
                }
                if (Entity.CreditAccount == null)
                {
                    this._creditAccount = new GeneralLedgerVoucherAccountViewModel(NavigationContext);
                    Entity.CreditAccount = this._creditAccount.Entity;
                }
                else
                {
                    this._creditAccount = new GeneralLedgerVoucherAccountViewModel(Entity.CreditAccount, NavigationContext);
                }
                if (Entity.SplitDetail == null)
                {
                    this._splitDetail = new GeneralLedgerTransactionSplitDetailsViewModel(NavigationContext);
                    Entity.SplitDetail = this._splitDetail.Entity;
                }
                else
                {
                    this._splitDetail = new GeneralLedgerTransactionSplitDetailsViewModel(Entity.SplitDetail, NavigationContext);
                }
                // Sides are fixed by position, so any IsDebit flag an existing child entity
                // carried is overwritten: debit true, credit false.
                this._debitAccount.Entity.IsDebit = true;
                this._creditAccount.Entity.IsDebit = false;
            }
        }


        /// <summary>
        /// Private and empty; the PaynoteNumber setter calls it after a real change.
        /// </summary>
        private void OnPaynoteNumberChanged()
        {
        }


        /// <summary>
        /// Called when 'PaynoteNumber' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        private void OnPaynoteNumberChanging(ref String value)
        {
        }

        /// <summary>
        /// Called when 'RecoveryTotal' value is changing.
        /// </summary>
        /// <param name="value">The new value.</param>
        protected virtual void OnRecoveryTotalChanging(ref Decimal? value)
        {
        }

        /// <summary>
        /// Called after 'RecoveryTotal' value has changed.
        /// </summary>
        protected virtual void OnRecoveryTotalChanged()
        {
        }

        /// <summary>
        /// Raises the IsDocumentAttached notice on demand, since that value is derived from the
        /// child accounts and has no setter.
        /// </summary>
        public void RefreshIsDocumentAttached()
        {
            this.RaisePropertyChanged(() => IsDocumentAttached);
        }

        /// <summary>
        /// Null-checked, so an unset callback or one removed by Cleanup is skipped.
        /// </summary>
        private void OnCumulativeAmountChanged()
        {
            if (this.AmountChanged != null)
            {
                this.AmountChanged();
            }
        }

        /// <summary>
        /// A single callback field rather than an event: assigning it replaces any previous
        /// handler. It is invoked after real changes to Amount, ActualAmount and CumulativeAmount.
        /// </summary>
        public Action AmountChanged;

        /// <summary>
        /// Wraps an existing detail entity; the third base argument is false here but true in the
        /// constructor below, which builds a new entity.
        /// </summary>
        public GeneralLedgerVoucherDetailViewModel(GeneralLedgerVoucherDetail item, INavigationContext navigationContext)
            : base(item, navigationContext, false, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Creates a blank entity, then runs OnCreated before OnInitialised, so the child view
        /// models exist once construction ends.
        /// </summary>
        public GeneralLedgerVoucherDetailViewModel(INavigationContext context)
            : base(new GeneralLedgerVoucherDetail(), context, true, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Runs neither OnCreated nor OnInitialised, so DebitAccount, CreditAccount and SplitDetail
        /// stay null until assigned.
        /// </summary>
        public GeneralLedgerVoucherDetailViewModel()
        {
        }

        /// <summary>
        /// Chains to the context constructor first, so the callback is attached only after
        /// initialisation.
        /// </summary>
        public GeneralLedgerVoucherDetailViewModel(INavigationContext context, Action monthlyAmountChanged)
            : this(context)
        {
            this.AmountChanged = monthlyAmountChanged;
        }

        /// <summary>
        /// Plain field: not stored on Entity, not dirty-tracked and raises no notice.
        /// </summary>
        public bool IsForBulkUpdate;

        /// <summary>
        /// Drops the callback before base cleanup so a discarded row no longer holds its owner's
        /// handler or calls it.
        /// </summary>
        public override void Cleanup()
        {
            this.AmountChanged = null;
            base.Cleanup();
        }
    }
}
