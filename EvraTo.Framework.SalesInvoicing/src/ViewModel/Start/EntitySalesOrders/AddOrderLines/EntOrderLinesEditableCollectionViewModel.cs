/*
 * Holds the order lines being built and acts as a drop target for spare parts. It loads nothing
 * itself, because RefreshItems is empty. A drop is accepted only while the collection is not busy
 * and only if it contains at least one spare-part detail view model. An accepted drop is handed
 * unchanged to a callback set by the owner, and Cleanup detaches that callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.AddOrderLines
{
    public class EntOrderLinesEditableCollectionViewModel : BaseEditableCollection<EntSparePartResponseDetailViewModel>, IDropTarget
    {

        #region Field Declarations

        /// <summary>
        /// Drop passes this callback the full dropped sequence, not just the spare-part items that
        /// CanDrop looked for.
        /// </summary>
        public Action<IEnumerable<IDragData>> AddOrderLinesAction;

        #endregion

        #region Constructors

        public EntOrderLinesEditableCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        #endregion

        #region BaseEditableCollection Overrides

        public async override Task RefreshItems(CancellationToken token)
        {
        }

        protected override void OnSelectedItemsChanged(IEnumerable items)
        {
            base.OnSelectedItemsChanged(items);
        } 

        #endregion

        #region Implementing IDropTarget
        public bool CanDrop(IEnumerable<IDragData> selectedItems)
        {
            if(selectedItems != null)
            {
                IEnumerable<EntSparePartResponseDetailViewModel> partsList = selectedItems.OfType<EntSparePartResponseDetailViewModel>();
                // A mixed drop passes as long as one item is a spare-part detail view model.
                return !IsBusy && partsList != null && partsList.Any();
            }
            return false;
        }

        public void Drop(IEnumerable<IDragData> selectedItems)
        {
            if (this.CanDrop(selectedItems))
            {
                AddOrderLinesAction?.Invoke(selectedItems);
            }
        }
        #endregion

        #region IDisposable

        public override void Cleanup()
        {
            // With the callback cleared, later drops reach the null-conditional invoke and do
            // nothing.
            AddOrderLinesAction = null;
            base.Cleanup();
        }

        #endregion

    }
}
