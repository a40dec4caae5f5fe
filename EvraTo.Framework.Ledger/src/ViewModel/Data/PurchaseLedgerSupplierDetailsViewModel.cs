/*
 * Extends PurchaseLedgerDetailsViewModel with seven string properties for a supplier's address and
 * tax identifiers, each backed by its own field and notifying through Set. Nothing in this class
 * fills them, so their values come from whoever creates the instance.
 */
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class PurchaseLedgerSupplierDetailsViewModel : PurchaseLedgerDetailsViewModel
    {
        /// <summary>
        /// Set raises PropertyChanged only when the new value differs from the stored one, and the
        /// same holds for the six properties below.
        /// </summary>
        private string _address;
        public string Address
        {
            get { return _address; }
            set { Set(() => Address, ref _address, value); }
        }

        private string _town;
        public string Town
        {
            get { return _town; }
            set { Set(() => Town, ref _town, value); }
        }

        private string _state;
        public string State
        {
            get { return _state; }
            set { Set(() => State, ref _state, value); }
        }

        private string _postCode;
        public string PostCode
        {
            get { return _postCode; }
            set { Set(() => PostCode, ref _postCode, value); }
        }

        private string _country;
        public string Country
        {
            get { return _country; }
            set { Set(() => Country, ref _country, value); }
        }

        private string _vatTaxNumber;
        public string VatTaxNumber
        {
            get { return _vatTaxNumber; }
            set { Set(() => VatTaxNumber, ref _vatTaxNumber, value); }
        }

        private string _auxiliaryCode;
        public string AuxiliaryCode
        {
            get { return _auxiliaryCode; }
            set { Set(() => AuxiliaryCode, ref _auxiliaryCode, value); }
        }

        /// <summary>
        /// Passes all three arguments straight to the base and sets none of the supplier fields, so
        /// they stay null until a caller assigns them.
        /// </summary>
        public PurchaseLedgerSupplierDetailsViewModel(INavigationContext navigationContext, PurchaseLedgerInvoiceDetail entity, bool isForEntity) : base(navigationContext, entity, isForEntity)
        {
        }

        /// <summary>
        /// Builds an instance with no entity or navigation context, with every supplier field
        /// starting as null.
        /// </summary>
        public PurchaseLedgerSupplierDetailsViewModel()
        {
        }
    }
}
