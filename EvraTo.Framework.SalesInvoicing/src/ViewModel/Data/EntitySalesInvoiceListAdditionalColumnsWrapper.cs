/*
 * Pairs one additional column choice for the sales invoice list with a selection flag, raising
 * change notifications so bound views update.
 */
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;
using GalaSoft.MvvmLight;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class EntitySalesInvoiceListAdditionalColumnsWrapper : ObservableObject
    {
        private bool _isSelected;
        private EntitySalesInvoiceListAdditionalColumnsEnum _additionalColumn;

        /// <summary>
        /// MvvmLight's Set raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool IsSelected { get { return _isSelected; } set { Set(() => IsSelected, ref _isSelected, value); } }

        public EntitySalesInvoiceListAdditionalColumnsEnum AdditionalColumn { get { return _additionalColumn; } set { Set(() => AdditionalColumn, ref _additionalColumn, value); } }
    }
}
