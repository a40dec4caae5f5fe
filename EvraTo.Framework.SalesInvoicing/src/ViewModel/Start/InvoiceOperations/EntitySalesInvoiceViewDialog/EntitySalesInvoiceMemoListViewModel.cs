/*
 * Holds the memo list for the memo tab, filled once from the items given at construction. It
 * passes each selection change on to an optional callback from its owner after the base handling.
 * CanPrint reports true only while a memo is selected.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    public class EntitySalesInvoiceMemoListViewModel : BaseEntityCollection<InvoiceMemoResponseViewModel>
    {
        private Action _selectionChangedAction;
        private Action _raiseCommandChanges;
        public EntitySalesInvoiceMemoListViewModel(INavigationContext context, IEnumerable<InvoiceMemoResponseViewModel> items, Action selectionChanged = null, Action raiseCommandChanges = null)
            : base(context)
        {
            _selectionChangedAction = selectionChanged;
            _raiseCommandChanges = raiseCommandChanges;
            AddRange(items);
        }

        private bool CanPrint()
        {
            return SelectedItem != null;
        }

        private void Print()
        {
        }

        /// <summary>
        /// The callback runs after the base handler, and a null callback is skipped.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            if (_selectionChangedAction != null)
            {
                _selectionChangedAction.Invoke();
            }
        }

        public override void Cleanup()
        {
            // Clearing the callback first means a selection change during base.Cleanup no longer
            // reaches the owner.
            _selectionChangedAction = null;
            base.Cleanup();
        }

    }
}
