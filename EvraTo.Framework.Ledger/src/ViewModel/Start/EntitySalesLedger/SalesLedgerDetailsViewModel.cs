using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger
{
    /// <summary>
    /// Row of the entity sales ledger invoice grids wrapping one SalesLedgerInvoiceDetail. The owner
    /// is told through the selection callback whenever the row's selection changes.
    /// </summary>
    public class SalesLedgerDetailsViewModel : BaseEntityWrapper<SalesLedgerInvoiceDetail>
    {
        private readonly Action _selectionChanged;

        private bool _isSelected;
        /// <summary>
        /// Flags the selection of the row.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    _selectionChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// The id of the invoice's document; empty when no document is attached.
        /// </summary>
        public string DocId
        {
            get { return Entity != null ? Entity.DocumentId : null; }
        }

        public SalesLedgerDetailsViewModel(INavigationContext navigationContext, SalesLedgerInvoiceDetail entity, Action selectionChanged)
            : base(entity, navigationContext)
        {
            _selectionChanged = selectionChanged;
        }
    }
}
