/*
 * Pairs one value of the additional-columns enumeration with a selection flag that bindings can
 * observe; both setters go through Set, which raises PropertyChanged only when the new value
 * differs from the old one.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.ViewModel.Data;

using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Use instead object so the visibibilities
    /// </summary>
    public class AcountBalanceListAdditionalColumnsWrapper : ObservableObject
    {
        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            // Setting the flag to the value it already holds raises nothing, so listeners see only
            // real toggles.
            set => Set(() => IsSelected, ref _isSelected, value);
        }

        private LedgerListAdditionalColumnsEnum _additionalColumn;

        public LedgerListAdditionalColumnsEnum AdditionalColumn
        {
            get => _additionalColumn;
            set => Set(() => AdditionalColumn, ref _additionalColumn, value);
        }
    }
}
