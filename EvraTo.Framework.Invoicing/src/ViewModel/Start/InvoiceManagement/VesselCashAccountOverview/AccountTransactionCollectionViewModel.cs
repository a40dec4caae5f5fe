/*
 * Holds the transaction rows of one selected account and drives both the filtering of its view and
 * the footer totals. Switching IsAll on and calling FilterByTransactionType both refresh the view
 * and then recompute totals through GetAccountFooterDetails. That method sums over Items, not over
 * the filtered view, and narrows the sum only by transaction type id. Filter reads the current
 * flags and the stored transaction type id, so these must be set before View.Refresh for a change
 * to show. Cleanup drops the IsAllChecked callback and the account before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Communication.ShipSure.Exception;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountOverview
{
    public class AccountTransactionCollectionViewModel : SpecialisedObservableCollection<OBCrewAccountTransactionDetailViewModel>
    {
        /// <summary>
        /// Callback raised each time IsAll is switched on; cleared in Cleanup.
        /// </summary>
        public Action IsAllChecked;
        private AccountStatusDetail _selectedAccount;
        /// <summary>
        /// Set by FilterByTransactionType; when not blank it overrides the debit/credit rule in
        /// Filter.
        /// </summary>
        private string _transactionTypeId;
        private bool _isAll;
        private bool _isReceipts;
        private bool _isPayments;
        private decimal? _totalReceipts;
        private decimal? _totalPayments;
        private decimal? _totalSales;
        private decimal? _totalPurchases;
        private bool _isSales;
        private bool _isPurchases;
        private decimal? _balanceCarryForward;
        private bool _isTotalReceiptsVisible;
        private bool _isTotalPaymentsVisible;

        public bool IsAll
        {
            get => _isAll;
            set
            {
                // The follow-up work runs only when Set reports that the value actually changed.
                if (Set(() => IsAll, ref _isAll, value))
                {
                    if (IsAll)
                    {
                        View.Refresh();
                        IsAllChecked?.Invoke();
                        // A null id makes the totals cover every item, whatever its transaction
                        // type.
                        GetAccountFooterDetails(null);
                    }
                    // Runs whether IsAll became true or false, so footer visibility follows the
                    // other flags once "all" is cleared.
                    TransactionTypeChanged();
                }
            }
        }

        public bool IsReceipts
        {
            get => _isReceipts;
            set => Set(() => IsReceipts, ref _isReceipts, value);
        }

        public bool IsPayments
        {
            get => _isPayments;
            set => Set(() => IsPayments, ref _isPayments, value);
        }
        public decimal? TotalReceipts
        {
            get => _totalReceipts;
            set => Set(() => TotalReceipts, ref _totalReceipts, value);
        }
        public decimal? TotalPayments
        {
            get => _totalPayments;
            set => Set(() => TotalPayments, ref _totalPayments, value);
        }

        public decimal? TotalSales
        {
            get => _totalSales;
            set
            {
                Set(() => TotalSales, ref _totalSales, value);

            }
        }
        public decimal? TotalPurchases
        {
            get => _totalPurchases;
            set
            {
                Set(() => TotalPurchases, ref _totalPurchases, value);
            }
        }
        public bool IsSales
        {
            get => _isSales;
            set => Set(() => IsSales, ref _isSales, value);
        }

        public bool IsPurchases
        {
            get => _isPurchases;
            set => Set(() => IsPurchases, ref _isPurchases, value);
        }
        public decimal? BalanceCarryForward
        {
            get => _balanceCarryForward;
            set => Set(() => BalanceCarryForward, ref _balanceCarryForward, value);
        }

        public bool IsTotalReceiptsVisible
        {
            get => _isTotalReceiptsVisible;
            set => Set(() => IsTotalReceiptsVisible, ref _isTotalReceiptsVisible, value);
        }

        public bool IsTotalPaymentsVisible
        {
            get => _isTotalPaymentsVisible;
            set => Set(() => IsTotalPaymentsVisible, ref _isTotalPaymentsVisible, value);
        }

        public AccountTransactionCollectionViewModel(INavigationContext context, AccountStatusDetail selectedAccount) : base(context)
        {
            // Without an account no filter is installed and every row is shown; Filter depends on
            // _selectedAccount being non-null.
            if (selectedAccount != null)
            {
                _selectedAccount = selectedAccount;
                View.Filter = Filter;
            }
        }
        /// <summary>
        /// On Transaction Type Changed, Hide the Payments or Receipts Footer Details
        /// </summary>
        private void TransactionTypeChanged()
        {
            // If none of the five flags is set, both visibility values keep their previous state,
            // but the view is still refreshed.
            if (IsAll)
            {
                IsTotalReceiptsVisible = IsTotalPaymentsVisible = true;
            }
            else if (IsReceipts || IsPurchases)
            {
                // Receipts and purchases both show the receipts total; payments and sales show the
                // payments total.
                IsTotalReceiptsVisible = true;
                IsTotalPaymentsVisible = false;
            }
            else if (IsPayments || IsSales)
            {
                IsTotalPaymentsVisible = true;
                IsTotalReceiptsVisible = false;
            }
            View?.Refresh();
        }
        /// <summary>
        /// Get the Footer Details for the selected account (Transaction Type) 
        /// </summary>
        public void GetAccountFooterDetails(string transactionTypeId)
        {
            // With null or empty Items the totals and balance keep their previous values.
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(transactionTypeId))
                {
                    // Receipts sum debit amounts and payments sum credit amounts, with a missing
                    // amount counted as zero.
                    TotalReceipts = Items.Where(y => y.TransactionTypeId == transactionTypeId).Sum(x => x.DebitAmount.GetValueOrDefault());
                    TotalPayments = Items.Where(y => y.TransactionTypeId == transactionTypeId).Sum(x => x.CreditAmount.GetValueOrDefault());
                }
                else
                {
                    TotalReceipts = Items.Sum(x => x.DebitAmount.GetValueOrDefault());
                    TotalPayments = Items.Sum(x => x.CreditAmount.GetValueOrDefault());
                }
                // Example: debits of 500 and 200 and one credit of 150 give receipts 700, payments
                // 150 and a balance of 550.
                BalanceCarryForward = TotalReceipts - TotalPayments;
            }
        }

        private bool Filter(object objectToFilter)
        {
            // "All" bypasses both the transaction type match and the debit/credit rule.
            if (IsAll)
            {
                return true;
            }
            if (objectToFilter is OBCrewAccountTransactionDetailViewModel vm )
            {
                if(!string.IsNullOrWhiteSpace(_transactionTypeId))
                {
                    return _transactionTypeId == vm.TransactionTypeId;
                } 
                // Inventory accounts keep rows with a debit amount when IsPurchases is set,
                // otherwise rows with a credit amount; other accounts decide on IsReceipts
                // instead. Only HasValue is tested, so a debit of zero still counts.
                return _selectedAccount.AccountType == OBAccountType.Inventory ? (IsPurchases ? vm.DebitAmount.HasValue : vm.CreditAmount.HasValue) :
                    (IsReceipts ? vm.DebitAmount.HasValue : vm.CreditAmount.HasValue);
            }
            // Objects of any other type are hidden.
            return false;
        }

        public void FilterByTransactionType(string transactionTypeId)
        {
            _transactionTypeId = transactionTypeId;
            // Totals are recomputed only when a view exists, so without one the stored id waits
            // for the next refresh.
            if (View != null)
            {
                View.Refresh();
                GetAccountFooterDetails(_transactionTypeId);
            }
        }
        public override void Cleanup()
        {
            if(IsAllChecked != null)
            {
                IsAllChecked = null;
            }
            if(_selectedAccount != null)
            {
                _selectedAccount = null;
            }
            base.Cleanup();
        }
    }
}
