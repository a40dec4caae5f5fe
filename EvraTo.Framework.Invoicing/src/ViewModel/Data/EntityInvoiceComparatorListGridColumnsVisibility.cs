/*
 * Three flags that decide whether the PO supplier, invoice supplier and journal type columns of
 * the entity invoice comparator list grid are shown; each writes through the base Set helper and
 * starts false.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    public class EntityInvoiceComparatorListGridColumnsVisibility : BaseViewModel
    {
        private bool _isPOSupplierVisible;
        private bool _isInvoiceSupplierVisible;
        private bool _isJournalTypeVisible;

        public bool IsPOSupplierVisible { get => _isPOSupplierVisible; set => Set(() => IsPOSupplierVisible, ref _isPOSupplierVisible, value); }
        public bool IsInvoiceSupplierVisible { get => _isInvoiceSupplierVisible; set => Set(() => IsInvoiceSupplierVisible, ref _isInvoiceSupplierVisible, value); }
        public bool IsJournalTypeVisible { get => _isJournalTypeVisible; set => Set(() => IsJournalTypeVisible, ref _isJournalTypeVisible, value); }
    }
}
