/*
 * Holds the extra filter state for an entity comparator screen: three show-only toggles, a flag
 * for whether the authorisation-pending toggle may be offered, and the selected company tree item.
 * Every property except EicId writes through the base Set helper.
 */
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    public class EntityComparatorAdditionDataViewModel : BaseViewModel
    {
        private bool _showAuthorisationPendingInvoiceOnly;
        private bool _canShowAuthorisePendingInvoices;
        private bool _showDisputedInvoiceOnly;
        private bool _showAgedInvoiceOnly;
        private EntityCompanyFilterItem _selectedTreeItem;

        public bool ShowAuthorisationPendingInvoiceOnly { get => _showAuthorisationPendingInvoiceOnly; set => Set(() => ShowAuthorisationPendingInvoiceOnly, ref _showAuthorisationPendingInvoiceOnly, value); }
        public bool CanShowAuthorisePendingInvoices { get => _canShowAuthorisePendingInvoices; set => Set(() => CanShowAuthorisePendingInvoices, ref _canShowAuthorisePendingInvoices, value); }
        public bool ShowDisputedInvoiceOnly { get => _showDisputedInvoiceOnly; set => Set(() => ShowDisputedInvoiceOnly, ref _showDisputedInvoiceOnly, value); }
        public bool ShowAgedInvoiceOnly { get => _showAgedInvoiceOnly; set => Set(() => ShowAgedInvoiceOnly, ref _showAgedInvoiceOnly, value); }
        public EntityCompanyFilterItem SelectedTreeItem { get => _selectedTreeItem; set => Set(() => SelectedTreeItem, ref _selectedTreeItem, value); }
        /// <summary>
        /// Plain auto-property: unlike the properties above it, this one bypasses Set, so changes
        /// to it skip whatever Set does in the base view model.
        /// </summary>
        public string EicId { get; set; }
    }
}
