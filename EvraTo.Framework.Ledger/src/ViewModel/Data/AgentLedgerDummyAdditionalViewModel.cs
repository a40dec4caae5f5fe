/*
 * Holds a selection flag and an untyped extra column value, each raising property-change
 * notification through MvvmLight's Set.
 */
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class AgentLedgerDummyAdditionalViewModel : ObservableObject
    {
        private bool _isSelected;


        public bool IsSelected
        {
            get => _isSelected;
            set => Set(() => IsSelected, ref _isSelected, value);
        }

        private object _additionalColumn;

        public object AdditionalColumn
        {
            get => _additionalColumn;
            set => Set(() => AdditionalColumn, ref _additionalColumn, value);
        }
    }
}
