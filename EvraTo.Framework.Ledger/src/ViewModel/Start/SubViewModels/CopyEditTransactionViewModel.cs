/*
 * Wraps a voucher summary for the copy or edit step, records whether it is being handled as an
 * undo voucher, and starts the editable transaction date from the entered date.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class CopyEditTransactionViewModel: VoucherSummaryViewModel
    {
        private bool _isUndoVoucher = false;
        private DateTime? _transactiondate;

        public bool IsUndoVoucher => _isUndoVoucher;

        public DateTime? Transactiondate
        {
            get => _transactiondate;
            set => Set(() => Transactiondate, ref _transactiondate, value);
        }

        public CopyEditTransactionViewModel(VoucherSummary entity, INavigationContext navigationContext, bool isUndoVoucherType) : 
            base(entity, navigationContext)
        {
            _isUndoVoucher = isUndoVoucherType;
            // Only the calendar day is kept, so an entry made at 14:35 starts at midnight of that
            // day; with no entered date the transaction date stays null.
            if (this.DateEntered.HasValue)
                this.Transactiondate = this.DateEntered.Value.Date;
        }
        public CopyEditTransactionViewModel()
        {


        }
    }
}
