/*
 * Row for the work basket's optional-column picker, pairing a column's text with its selected
 * flag; both properties raise change notification through Set.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class WorkBasketAdditionalColumnsWrapper : BaseViewModel
    {
        private bool _isSelected;
        private string _additionalColumnText;

        public bool IsSelected
        {
            get => _isSelected;
            set => this.Set(() => IsSelected, ref _isSelected, value);
        }

        public string AdditionalColumnText
        {
            get => _additionalColumnText;
            set => this.Set(() => AdditionalColumnText, ref _additionalColumnText, value);
        }
    }
}
