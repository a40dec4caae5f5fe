/*
 * Holds the memo shown in the details pane. Refresh copies the model out of the selected memo view
 * model into MemoDetail, and Reset and Cleanup clear it.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Memos
{
    public class EntitySalesOrderMemoDetailsViewModel : BaseDetailsViewModel<SalesOrderMemoDetailsResponseViewModel>
    {
        private SalesOrderMemoDetailsResponse _memoDetail;
        public SalesOrderMemoDetailsResponse MemoDetail
        {
            get => _memoDetail;
            set => Set(() => MemoDetail, ref _memoDetail, value);
        }


        /// <summary>
        /// Visibility comes only from the constructor argument; the tab creates it hidden.
        /// </summary>
        public EntitySalesOrderMemoDetailsViewModel(INavigationContext context, bool isDetailVisible) : base(context)
        {
            IsVisible = isDetailVisible;
        }

        protected override void Reset()
        {
            if (MemoDetail != null)
            {
                MemoDetail = null;
            }
        }

        /// <summary>
        /// Completes synchronously. entity must not be null, since its Entity is read directly.
        /// </summary>
        protected override Task Refresh(SalesOrderMemoDetailsResponseViewModel entity, CancellationToken token)
        {
            MemoDetail = entity.Entity;
            return Task.FromResult(entity.Entity);
        }

        /// <summary>
        /// Clears MemoDetail before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (MemoDetail != null)
            {
                MemoDetail = null;

            }
            base.Cleanup();
        }

    }
}
