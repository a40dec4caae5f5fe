/*
 * One entry in a list of optional sales ledger columns: it pairs a column value with a checked
 * flag, and both raise change notifications for binding.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class SalesLedgerListAdditionalColumnsWrapper : ObservableObject
    {
        #region PROPERTIES

        /// <summary>
        /// Whether this additional column is chosen to be shown; Set notifies only on a real
        /// change.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => Set(() => IsSelected, ref _isSelected, value);
        }

        private SalesLedgerListAdditionalColumnsEnum _additionalColumn;
        public SalesLedgerListAdditionalColumnsEnum AdditionalColumn
        {
            get => _additionalColumn;
            set => Set(() => AdditionalColumn, ref _additionalColumn, value);
        }

        #endregion
    }
}
