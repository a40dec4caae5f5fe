/*
 * A collection of AccountDetailByVoucher items that also carries a single Currency string for the
 * whole set, held alongside the inherited collection behaviour.
 */
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO
{
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Controls;
    using Framework.Common.Model.Finance;
    using Framework.Common.ViewModel;

    public class AccountDetailByVoucherCollectionViewModel : SpecialisedObservableCollection<AccountDetailByVoucher>
    {
        #region Private Properties
        private string _currency;
        #endregion


        #region Public Properties
        public string Currency
        {
            get
            {
                return _currency;
            }
            set
            {
                // Writes through the inherited Set helper, which receives the backing field by
                // reference and an expression naming this property.
                Set(() => Currency, ref _currency, value);
            }

        }
        #endregion   


        public AccountDetailByVoucherCollectionViewModel()
        {

        }
    }
}
