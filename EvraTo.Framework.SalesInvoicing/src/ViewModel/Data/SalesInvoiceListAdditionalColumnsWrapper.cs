using GalaSoft.MvvmLight;
using System.Collections.Generic;
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// Sales Invoice List Additional Columns data wrapper.
    /// </summary>
    public class SalesInvoiceListAdditionalColumnsWrapper : ObservableObject
    {
        #region Fields.

        private bool _isSelected;
        private SalesInvoiceListAdditionalColumnsEnum _additionalColumn;

        #endregion

        #region Properties.

        /// <summary>
        /// Gets or sets the is the option selected.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { this.Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// Gets or sets the additional column.
        /// </summary>
        public SalesInvoiceListAdditionalColumnsEnum AdditionalColumn
        {
            get { return _additionalColumn; }
            set { Set(() => AdditionalColumn, ref _additionalColumn, value); }
        }

        #endregion
    }
}
