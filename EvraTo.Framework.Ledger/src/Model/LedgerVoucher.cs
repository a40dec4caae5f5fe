/*
 * Wraps a LedgerVoucher for editing, forwarding TransactionDate and SerialNo to the wrapped entity
 * and validating the date. Each setter writes to the entity and marks the wrapper dirty only when
 * the value changes, but it raises PropertyChanged on every assignment. With no entity, the
 * getters return null or 0 and the setters do nothing. Only the entity-and-context constructor and
 * the one taking cut-off and threshold dates register the date rule, and only the latter supplies
 * bounds. The other constructors do not register this rule.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.Model
{
    public class LedgerVoucherViewModel : BaseEntityWrapper<LedgerVoucher>
    {
        private DateTime? _ledgerCutOffDate;
        private DateTime? _thresholdDate;
        private bool _isReversingJournal;
        public DateTime? TransactionDate
        {
            get { return Entity != null ? Entity.TransactionDate : new DateTime?(); }

            set
            {
                // A null Entity makes the setter a no-op, and no change notification is raised.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }

        public int SerialNo
        {
            get { return Entity != null ? Entity.SerialNo : 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SerialNo, value))
                    {
                        Entity.SerialNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SerialNo);
                }
            }
        }

        public LedgerVoucherViewModel(LedgerVoucher entity, INavigationContext context)
            : this(entity, context, true)
        {
            AddValidationRules();
        }

        public LedgerVoucherViewModel(LedgerVoucher entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public LedgerVoucherViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public LedgerVoucherViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LedgerVoucher(), context, true, isStartMarkingDirty, true)
        {
        }

        public LedgerVoucherViewModel()
        {
        }
        public LedgerVoucherViewModel(LedgerVoucher entity, INavigationContext context, DateTime? ledgerCutOffDate, DateTime? thresholdDate, bool isReversingJournal)
            : this(entity, context, true)
        {
            AddValidationRules();
            this._ledgerCutOffDate = ledgerCutOffDate;
            this._thresholdDate = thresholdDate;
            this._isReversingJournal = isReversingJournal;
        }
        private void AddValidationRules()
        {
            // The rule reads the cut-off date, threshold date and reversing flag each time it
            // runs, so assigning those fields after registering the rule still takes effect.
            AddPropertyValidation(() => TransactionDate, () =>
            {
                if (TransactionDate == null)
                {
                    return "Transaction date is mandatory for the voucher.";
                }
                else if (_thresholdDate != null && _ledgerCutOffDate != null && (TransactionDate < _ledgerCutOffDate || TransactionDate > _thresholdDate))
                {
                    return "Transaction date should be between Ledger Cut off date and Threshold date.";
                }
                else if (_thresholdDate != null && _ledgerCutOffDate == null && TransactionDate > _thresholdDate)
                {
                    return "Transaction date should be less than Threshold date.";
                }
                else if (_thresholdDate == null && _ledgerCutOffDate != null && TransactionDate < _ledgerCutOffDate)
                {
                    return "Transaction date should be greater than Ledger Cut off date.";
                }
                else if (_isReversingJournal && (TransactionDate.Value.Day != DateTime.DaysInMonth(TransactionDate.Value.Year, TransactionDate.Value.Month)))
                {
                    return "Transaction date has to be end of the month.";
                }
                return string.Empty;
            });
        }
    }
    public class LedgerVoucher
    {
        #region Properties
        public DateTime? TransactionDate
        { get; set; }
        public int SerialNo { get; set; }
        #endregion
    }
}
