using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement.SubViewModels
{
    /// <summary>
    /// One row of the entity invoice approval grid, holding selection state, amounts and status for
    /// a single invoice header.
    /// </summary>
    public class EntityApproveInvoiceViewModel : BaseViewModel
    {
        private bool _isInvoiceSelected;
        private string _accountingCompanyId;
        private string _supplier;
        private string _invoiceHeaderId;
        private string _invoiceNumber;
        private string _voucherNumber;
        private decimal _amount;
        private string _currency;
        private InvoiceApprovalStatus _approvalStatus;
        private bool _isInvoiceApproved;
        private List<string> _errors;
        private int? _invoiceAuthLevel;
        private System.Action _selectionAction;
        private bool? _isInvoiceLineConsumingRecovery;
        private bool? _isSeafarerRecoveryLinkedAndNotConsumed;

        /// <summary>
        /// Gets or sets the is invoice selected.
        /// </summary>
        /// <value>The is invoice selected.</value>
        public bool IsInvoiceSelected
        {
            get { return _isInvoiceSelected; }
            set
            {
                Set(() => IsInvoiceSelected, ref _isInvoiceSelected, value);
                // Runs after Set even when the value did not change, so assigning the same
                // selection still calls the owner's callback; use SelectInvoiceWithoutRaisingEvent
                // to skip it.
                _selectionAction?.Invoke();
            }
        }

        /// <summary>
        /// Gets or sets the accounting company identifier.
        /// </summary>
        /// <value>The accounting company identifier.</value>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        /// <summary>
        /// Gets or sets the supplier.
        /// </summary>
        /// <value>The supplier.</value>
        public string Supplier
        {
            get { return _supplier; }
            set { Set(() => Supplier, ref _supplier, value); }
        }

        /// <summary>
        /// Gets or sets the invoice header identifier.
        /// </summary>
        /// <value>The invoice header identifier.</value>
        public string InvoiceHeaderId
        {
            get { return _invoiceHeaderId; }
            set { Set(() => InvoiceHeaderId, ref _invoiceHeaderId, value); }
        }

        /// <summary>
        /// Gets or sets the invoice number.
        /// </summary>
        /// <value>The invoice number.</value>
        public string InvoiceNumber
        {
            get { return _invoiceNumber; }
            set { Set(() => InvoiceNumber, ref _invoiceNumber, value); }
        }

        /// <summary>
        /// Gets or sets the voucher number.
        /// </summary>
        /// <value>The voucher number.</value>
        public string VoucherNumber
        {
            get { return _voucherNumber; }
            set { Set(() => VoucherNumber, ref _voucherNumber, value); }
        }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>The amount.</value>
        public decimal Amount
        {
            get { return _amount; }
            set { Set(() => Amount, ref _amount, value); }
        }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>The currency.</value>
        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }

        /// <summary>
        /// Gets or sets the approval status.
        /// </summary>
        /// <value>The approval status.</value>
        public InvoiceApprovalStatus ApprovalStatus
        {
            get { return _approvalStatus; }
            set { Set(() => ApprovalStatus, ref _approvalStatus, value); }
        }

        /// <summary>
        /// Gets or sets the is invoice approved.
        /// </summary>
        /// <value>The is invoice approved.</value>
        public bool IsInvoiceApproved
        {
            get { return _isInvoiceApproved; }
            set { Set(() => IsInvoiceApproved, ref _isInvoiceApproved, value); }
        }

        /// <summary>
        /// Gets or sets the errors.
        /// </summary>
        /// <value>The errors.</value>
        public List<string> Errors
        {
            get { return _errors; }
            set { Set(() => Errors, ref _errors, value); }
        }

        /// <summary>
        /// Gets or sets the invoice auth level.
        /// </summary>
        /// <value>The invoice auth level.</value>
        public int? InvoiceAuthLevel
        {
            get { return _invoiceAuthLevel; }
            set { Set(() => InvoiceAuthLevel, ref _invoiceAuthLevel, value); }
        }

        /// <summary>
        /// Gets the amount color.
        /// </summary>
        /// <value>The amount color.</value>
        public KPI AmountColor
        {
            get
            {
                // Derived from Amount on every read; Amount's setter does not raise a change for
                // AmountColor, so bindings only see the colour when the row is first bound or
                // refreshed.
                var amount = Amount;
                // Only strictly negative amounts are red; zero and positive amounts, for example 0
                // or 12.50, stay white.
                return amount < decimal.Zero ? KPI.Red : KPI.White;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is invoice line consuming recovery.
        /// </summary>
        /// <value><c>null</c> if [is invoice line consuming recovery] contains no value, <c>true</c> if [is invoice line consuming recovery]; otherwise, <c>false</c>.</value>
        public bool? IsInvoiceLineConsumingRecovery
        {
            get => _isInvoiceLineConsumingRecovery;
            set => Set(() => IsInvoiceLineConsumingRecovery, ref _isInvoiceLineConsumingRecovery, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is seafarer recovery linked and not consumed].
        /// </summary>
        /// <value><c>null</c> if [is seafarer recovery linked and not consumed] contains no value, <c>true</c> if [is seafarer recovery linked and not consumed]; otherwise, <c>false</c>.</value>
        public bool? IsSeafarerRecoveryLinkedAndNotConsumed
        {
            get => _isSeafarerRecoveryLinkedAndNotConsumed;
            set => Set(() => IsSeafarerRecoveryLinkedAndNotConsumed, ref _isSeafarerRecoveryLinkedAndNotConsumed, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityApproveInvoiceViewModel" /> class.
        /// </summary>
        public EntityApproveInvoiceViewModel(INavigationContext context, System.Action onSelectionAction = null)
            : base(context)
        {
            // May be null; the selection setter uses a null-conditional call, so rows built
            // without a callback simply skip it.
            _selectionAction = onSelectionAction;
        }

        #region Local Method

        /// <summary>
        /// Sets the selection flag and notifies the view without invoking the selection action.
        /// </summary>
        public void SelectInvoiceWithoutRaisingEvent(bool isInvoiceSelected)
        {
            // Writes the field directly so the selection callback is not invoked, which lets the
            // owner select or clear many rows without re-running its handler for each one.
            _isInvoiceSelected = isInvoiceSelected;
            // Raised unconditionally because the field bypasses Set, otherwise the grid checkbox
            // would not reflect the change.
            RaisePropertyChanged(() => IsInvoiceSelected);
        }

        #endregion
    }
}
