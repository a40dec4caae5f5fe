/*
 * Pairs one EntitySalesLedgerListAdditionalColumnsEnum value with an IsSelected flag as an
 * observable item for binding.
 */
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{


    public class EntitySalesLedgerListAdditionalColumnsWrapper : ObservableObject
    {
        #region Property

        private bool _isSelected;
        private Enumerations.EntitySalesLedgerListAdditionalColumnsEnum _additionalColumn;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        public Enumerations.EntitySalesLedgerListAdditionalColumnsEnum AdditionalColumn
        {
            get { return _additionalColumn; }
            set
            {
                // Set compares the old and new enum values first, so PropertyChanged is raised
                // only when a different column is assigned.
                Set(() => AdditionalColumn, ref _additionalColumn, value);
            }
        }

        #endregion
    }
}
