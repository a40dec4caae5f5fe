/*
 * Holds a list of memo view models and calls an optional callback after every change of selection.
 * The memo tab passes its RaiseCommandChanges method, so the Reply and Print buttons re-check
 * whether they are enabled whenever the selected memo changes.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails
{
    public class EntityInvoiceMemoListViewModel : BaseEntityCollection<InvoiceMemoResponseViewModel>
    {
        private Action _selectionChangedAction;
        public EntityInvoiceMemoListViewModel(INavigationContext context, IEnumerable<InvoiceMemoResponseViewModel> items,Action selectionChanged)
            : base(context)
        {
            _selectionChangedAction = selectionChanged;
            // The items are added once, at construction. A null callback is allowed, and the
            // design data passes one.
            this.AddRange(items);
        }

        protected override void OnSelectedItemChanged()
        {
            // The base handler runs first, so the callback sees the new selection.
            base.OnSelectedItemChanged();
            if (_selectionChangedAction != null)
            {
                _selectionChangedAction.Invoke();
            }
        }

    }
}
