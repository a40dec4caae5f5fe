/*
 * Presents memo preview items that the caller supplies as a selectable list, and never loads
 * anything itself. On every selection change it runs the base selection handling first and then
 * the callback given to the constructor, which lets the owning tab re-check its commands.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
using System.Collections.Generic;
using GalaSoft.MvvmLight.CommandWpf;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.InvoicePosting
{
    public class InvoiceMemoListViewModel :BaseAddEditCollectionViewModel<InvoiceMemoPreviewViewModel, InvoiceMemoResponse>
    {
        public InvoiceMemoListViewModel(INavigationContext context, IEnumerable<InvoiceMemoPreviewViewModel> items, string voucherId, Action selectionChanged)
                    : base(context, items, true, false)
        {
            _selectionChangedAction = selectionChanged;
            _voucherId = voucherId;
        }
        private string _voucherId;
        private Action _selectionChangedAction;

        /// <summary>
        /// The memos are handed in by the owning tab, so there is nothing to fetch here.
        /// </summary>
        public override System.Threading.Tasks.Task RefreshItems(System.Threading.CancellationToken token)
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();

            // The callback is optional: the design-time data passes null, so it is only invoked
            // when one was supplied.
            if (_selectionChangedAction != null)
            {
                _selectionChangedAction();
            }
        }

    }
}
