/*
 * Pairs a selection flag with a column object of any type; both properties notify through MVVM
 * Light's Set, which raises PropertyChanged only when the value changes, and callers must cast
 * AdditionalColumn back to the type they stored.
 */
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class PurchaseLedgerListAdditionalColumnsWrapper : ObservableObject
    {
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        private object _additionalColumn;
        public object AdditionalColumn
        {
            get { return _additionalColumn; }
            set { Set(() => AdditionalColumn, ref _additionalColumn, value); }
        }
        public PurchaseLedgerListAdditionalColumnsWrapper()
        {

        }

    }
}
