/*
 * A planning task item for an order. Opening its link shows the order it wraps, and cleaning it up
 * also cleans up and releases that order, so the item owns the order's lifetime.
 */
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class OrdersPortPlanningTaskItem : CommonPortPlanningTaskItem
    {
        /// <summary>
        /// The task of the given order.
        /// </summary>
        public OrdersPortPlanningTaskItem(EvraTo.Framework.Common.Services.INavigationContext context, PortOrderDetailViewModel item) : base(context)
        {
            _order = item;
        }


        #region variable
        private PortOrderDetailViewModel _order;
        #endregion
        #region methods
        protected override void OpenLink()
        {
            // Does nothing when no order was given or after Cleanup has cleared it.
            _order?.ViewOrder();
        }

        public override void Cleanup()
        {
            if(_order != null)
            {
                _order.Cleanup();
                _order = null;
            }
            base.Cleanup();

        }
        #endregion
    }
}
