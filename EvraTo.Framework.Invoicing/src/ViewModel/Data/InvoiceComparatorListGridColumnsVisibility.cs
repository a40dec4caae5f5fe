/*
 * Holds five independent on/off flags for the columns of an invoice comparator list grid, each
 * kept in a private field and written through the inherited Set helper.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    public class InvoiceComparatorListGridColumnsVisibility : BaseViewModel
    {
        /// <summary>
        /// Like the other backing fields, this starts false, so every column counts as hidden until
        /// a caller sets it true.
        /// </summary>
        private bool _isAccountCodeVisible;
        public bool IsAccountCodeVisible
        {
            get { return _isAccountCodeVisible; }
            // The lambda passes the property itself rather than its name as a string, so renaming
            // the property keeps the reference in step; each setter below repeats this pattern.
            set { Set(() => IsAccountCodeVisible, ref _isAccountCodeVisible, value); }
        }

        private bool _isPOSupplierVisible;
        public bool IsPOSupplierVisible
        {
            get { return _isPOSupplierVisible; }
            set { Set(() => IsPOSupplierVisible, ref _isPOSupplierVisible, value); }
        }

        private bool _isInvoiceSupplierVisible;
        public bool IsInvoiceSupplierVisible
        {
            get { return _isInvoiceSupplierVisible; }
            set { Set(() => IsInvoiceSupplierVisible, ref _isInvoiceSupplierVisible, value); }
        }

        private bool _isJournalTypeVisible;
        public bool IsJournalTypeVisible
        {
            get { return _isJournalTypeVisible; }
            set { Set(() => IsJournalTypeVisible, ref _isJournalTypeVisible, value); }
        }

        private bool _isOrderTitleVisible;
        public bool IsOrderTitleVisible
        {
            get { return _isOrderTitleVisible; }
            // Set receives the field by ref, so the base class, not this setter, decides whether
            // and how the stored value is written.
            set { Set(() => IsOrderTitleVisible, ref _isOrderTitleVisible, value); }
        }
    }
}
