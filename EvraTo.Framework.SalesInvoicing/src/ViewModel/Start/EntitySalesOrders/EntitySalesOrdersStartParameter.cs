/*
 * Holds the sales order filter for the start screen; the constructor creates an empty filter so
 * Filter starts non-null, and CloneFilter copies five of its fields into a new filter object.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders
{
    public class EntitySalesOrdersStartParameter : BaseViewModel
    {
        private Common.Model.SalesOrder.EntitySalesOrderFilter _filter;
        public Common.Model.SalesOrder.EntitySalesOrderFilter Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                Set(() => Filter, ref _filter, value);
            }
        }

        public EntitySalesOrdersStartParameter()
        {
            _filter = new Common.Model.SalesOrder.EntitySalesOrderFilter();
        }

        /// <summary>
        /// A null Filter gives an empty filter; StatusIds is assigned directly, so if it is a
        /// collection the clone shares it rather than copying it.
        /// </summary>
        public Common.Model.SalesOrder.EntitySalesOrderFilter CloneFilter()
        {
            Common.Model.SalesOrder.EntitySalesOrderFilter newFilter = new Common.Model.SalesOrder.EntitySalesOrderFilter();
            if(Filter !=null)
            {
                newFilter.AccountingCompanyId = Filter.AccountingCompanyId;
                newFilter.OrderNumber = Filter.OrderNumber;
                newFilter.StageId = Filter.StageId;
                newFilter.Title = Filter.Title;
                newFilter.StatusIds = Filter.StatusIds;
            }
            return newFilter;
        }

        /// <summary>
        /// After Cleanup Filter reads null, while CloneFilter still returns an empty filter.
        /// </summary>
        public override void Cleanup()
        {
            if (_filter != null)
            {
                _filter = null;
            }
            base.Cleanup();
        }
    }
}
