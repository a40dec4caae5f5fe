/*
 * Wraps a set of invoice memos as a selectable collection and lets the owner react to selection
 * changes through an optional callback. Items are added once, at construction. Each selection
 * change runs the base handling first and then the callback, if one was given. Cleanup drops the
 * callback before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SalesInvoiceDetails
{
    public class SalesInvoiceMemoListViewModel : BaseEntityCollection<InvoiceMemoResponseViewModel>
    {
        #region fields
        private Action _selectionChangedAction;
        #endregion fields



        public SalesInvoiceMemoListViewModel(INavigationContext context, IEnumerable<InvoiceMemoResponseViewModel> items, Action selectionChanged = null)
            : base(context)
        {
            // May be null, so OnSelectedItemChanged checks it before calling.
            _selectionChangedAction = selectionChanged;
            this.AddRange(items);

        }


        private bool CanPrint()
        {
            return base.SelectedItem != null;
        }
        private void Print()
        {

        }




        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();

            if (_selectionChangedAction != null)
            {
                _selectionChangedAction();
            }
        }


        public override void Cleanup()
        {
            // Clearing the callback first means a selection change raised during the base cleanup
            // no longer reaches the owner.
            _selectionChangedAction = null;
            base.Cleanup();
        }
    }
}
