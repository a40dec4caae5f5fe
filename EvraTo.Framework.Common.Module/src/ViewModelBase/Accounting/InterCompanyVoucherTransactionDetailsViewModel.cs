/*
 * Wraps one inter-company voucher transaction detail entity and exposes its transaction date and
 * amounts for binding and validation. Each setter ignores the write when no entity is attached. A
 * changed value is stored on the entity, marks the wrapper dirty and runs a per-property changed
 * hook. The change notice is raised on every write that reaches an entity. The date setter also
 * passes the value through a changing hook before comparing it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ValidationAttributes;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using EvraTo.Framework.Common.Model.Finance;

    public partial class InterCompanyVoucherTransactionDetailsViewModel : BaseEntityWrapper<InterCompanyVoucherTransactionDetails>
    {
        #region Private Properties

        /// <summary>
        /// Private values held beside the entity; the properties shown here read and write the
        /// entity, not these fields.
        /// </summary>
        private string _intercoCoyName;
        private string _voucherJournalType;
        private string _geiId;
        private string _gltId;
        private string _gltStatus;
        private string _gltVoucher;
        private string _interCoGltId;
        private decimal? _amountLocal;
        private decimal _amountUsd;
        private decimal _amountEuro;
        private string _interCoChhId;
        private bool _isFromImport;
        private string _balancingInterCoDesc;
        private string _interCoAccountCurrency;
        #endregion

        #region Public Get and Set Property

        /// <summary>
        /// The two DateValidation attributes bound the date between 1 January 1900 and 31 December
        /// 3000.
        /// </summary>
        [MapPropertyTo(MapTo = true, Description = "TransactionDate", Name = "TransactionDate", Nullable = true, SaveNull = false, IsPrimaryKey = false,
            IsFetch = true, IsBrowse = true, IsLookUp = false, IsAlterField = false, MaxLength = 10)]
        [DateValidation(Destination = DateValidationType.MinimumDate, YearLimitType = DateLimitType.Limited, YearLimit = 1900, MonthLimitType = DateLimitType.Limited, MonthLimit = 1, DayLimitType = DateLimitType.Limited, DayLimit = 1, SetTime = 0, AllowMaxDate = true)]
        [DateValidation(Destination = DateValidationType.MaximumDate, YearLimitType = DateLimitType.Limited, YearLimit = 3000, MonthLimitType = DateLimitType.Limited, MonthLimit = 12, DayLimitType = DateLimitType.Limited, DayLimit = 31, SetTime = 24)]
        public DateTime? TransactionDate
        {
            get { return Entity?.TransactionDate; }
            set
            {
                if (Entity != null)
                {
                    // The hook takes value by ref and runs before the comparison, so any value it
                    // adjusts is the one that is compared and stored.
                    OnTransactionDateChanging(ref value);
                    if (!Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                        // Runs only after a real change and after the dirty mark, so the hook sees
                        // the new value already on the entity.
                        OnTransactionDateChanged();
                    }

                    // Raised even when nothing changed, so bound controls re-read the value,
                    // including one the changing hook replaced.
                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }

        /// <summary>
        /// Per NumberValidation, the amount must be above zero and at most 999999999.999999999,
        /// with up to 12 decimal places.
        /// </summary>
        [MapPropertyTo(MapTo = true, Description = "Amount", Name = "Amount", Nullable = true, SaveNull = false, IsPrimaryKey = false,
            IsFetch = true, IsBrowse = true, IsLookUp = false, IsAlterField = false, MaxLength = 15)]
        [NumberValidation(Destination = NumberValidationType.MustNotBeZeroOrNegative, AllowSpecialNumber = true, MaxLimitType = NumberLimitType.Limited, MaxLimit = 999999999.999999999, DecimalPlaceLimitType = NumberLimitType.Limited, DecimalPlace = 12)]
        public decimal? Amount
        {
            get { return Entity?.Amount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                        OnAmountChanged();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        /// <summary>
        /// Maps to the name "AccAmount" and has the same positive-only limits as Amount; a change
        /// runs OnFuncAmountChanged.
        /// </summary>
        [MapPropertyTo(MapTo = true, Description = "FuncAmount", Name = "AccAmount", Nullable = true, SaveNull = false, IsPrimaryKey = false,
                    IsFetch = true, IsBrowse = true, IsLookUp = false, IsAlterField = false, MaxLength = 15)]
        [NumberValidation(Destination = NumberValidationType.MustNotBeZeroOrNegative, AllowSpecialNumber = true, MaxLimitType = NumberLimitType.Limited, MaxLimit = 999999999.999999999, DecimalPlaceLimitType = NumberLimitType.Limited, DecimalPlace = 12)]
        public decimal? FuncAmount
        {
            get { return Entity?.FuncAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FuncAmount, value))
                    {
                        Entity.FuncAmount = value;
                        AddConditionalIsDirty();
                        OnFuncAmountChanged();
                    }

                    RaisePropertyChanged(() => FuncAmount);
                }
            }
        }
        #endregion

    }
}
