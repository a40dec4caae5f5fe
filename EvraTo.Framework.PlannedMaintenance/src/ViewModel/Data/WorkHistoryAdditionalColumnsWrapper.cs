/*
 * Row for the work history's optional-column picker, pairing an untyped column object with its
 * selected flag; both properties raise change notification through Set.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class WorkHistoryAdditionalColumnsWrapper : ObservableObject
    {
        private bool _isSelected;
        private object _additionalColumn;

        public bool IsSelected
        {
            get => _isSelected;
            set => this.Set(() => IsSelected, ref _isSelected, value);
        }

        public object AdditionalColumn
        {
            get => _additionalColumn;
            set => this.Set(() => AdditionalColumn, ref _additionalColumn, value);
        }
    }
}
