/*
 * Runs the Memos tab of a sales order preview. It owns the memo list and the memo details view,
 * passes the previewed order's keys to the list and reloads it. A "RefreshEntityMemo" message
 * reloads the list with the keys it already holds. Cleanup cleans up and releases both children,
 * then stops listening for that message.
 */
using System.Collections.Generic;
using System.Windows.Threading;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Resources;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Memos
{
    public class EntitySalesOrdersMemoTabViewModel : TabItemViewModel<EntitySalesOrdersPreviewViewModel>
    {
        private bool _disableNotes;
        /// <summary>
        /// Created on the first Refresh, not in Initialise, and set to null again by Cleanup.
        /// </summary>
        private EntSalesOrderMemoCollectionViewModel _memoList;
        private EntitySalesOrderMemoDetailsViewModel _memoDetailsView;
        private List<MenuItem> _memoContextMenu;
        private string _coyId,_orderNo, _salesOrderId;

        public EntSalesOrderMemoCollectionViewModel MemoList
        {
            get => _memoList;
            set => Set(() => MemoList, ref _memoList, value);
        }
        public EntitySalesOrderMemoDetailsViewModel MemoDetailsView
        {
            get => _memoDetailsView;
            set => Set(() => MemoDetailsView, ref _memoDetailsView, value);
        }

        public List<MenuItem> MemoContextMenu
        {
            get => _memoContextMenu;
            set => Set(() => MemoContextMenu, ref _memoContextMenu, value);
        }

        public string CoyId
        {
            get => _coyId;
            set => Set(() => CoyId, ref _coyId, value);
        }
        public string OrderNo
        {
            get => _orderNo;
            set => Set(() => OrderNo, ref _orderNo, value);
        }
        public string SalesOrderId
        {
            get => _salesOrderId;
            set => Set(() => SalesOrderId, ref _salesOrderId, value);
        }

        /// <summary>
        /// Registers for bool messages sent with the "RefreshEntityMemo" token; the handler ignores
        /// the bool's value.
        /// </summary>
        public EntitySalesOrdersMemoTabViewModel(INavigationContext context) : base(context, "MEMOS", false)
        {
            Messenger.Default.Register<bool>(this, "RefreshEntityMemo", RefreshMemoList);
        }

        /// <summary>
        /// A null parameter leaves the stored keys unchanged, so the list reloads for the
        /// previously set order.
        /// </summary>
        public override void Refresh(EntitySalesOrdersPreviewViewModel parameter)
        {
            if (_memoList == null)
                MemoList = new EntSalesOrderMemoCollectionViewModel(NavigationContext);

            if (MemoList != null)
            {
                if (parameter != null)
                    MemoList.SetParameters(parameter.AccountingCompanyId, parameter.OrderNumber, parameter.SloId);
                
                MemoList.Refresh();
            }
        }

        /// <summary>
        /// Builds the details view hidden and an empty context menu; the memo list is not created
        /// here.
        /// </summary>
        public override void Initialise()
        {
            MemoDetailsView = new EntitySalesOrderMemoDetailsViewModel(NavigationContext, false);
            MemoContextMenu = new List<MenuItem>();
        }

        /// <summary>
        /// Does nothing until a first Refresh has created the list.
        /// </summary>
        private void RefreshMemoList(bool isSuccess)
        {
            if (_memoList != null)
            {
                _memoList.Refresh();
            }

        }

        /// <summary>
        /// After cleanup the list field is null, so a later Refresh would build a new list.
        /// </summary>
        public override void Cleanup()
        {
            if (_memoList != null)
            {
                _memoList.Cleanup();
                _memoList = null;
            }
            if (_memoDetailsView != null)
            {
                _memoDetailsView.Cleanup();
                _memoDetailsView = null;
            }
            base.Cleanup();
            // Unregisters with the same token and handler, so later "RefreshEntityMemo" messages
            // no longer reach this tab.
            Messenger.Default.Unregister<bool>(this, "RefreshEntityMemo", RefreshMemoList);
        }
    }


}
