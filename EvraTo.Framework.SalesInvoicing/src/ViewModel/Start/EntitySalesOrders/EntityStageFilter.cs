/*
 * Wraps one order stage and its statuses in a toggle menu item whose icon is picked from the
 * stage's PatId before the base constructor runs. Cleanup releases both and then calls the base
 * cleanup.
 */
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders
{
    public class EntityStageFilter : MenuItemToggleButton
    {
        private EvraTo.Contracts.Custom.Purchasing.PurchasingAttributeLookupCodeDetail _orderStageDetail;

        private List<EvraTo.Contracts.Custom.Purchasing.PurchasingAttributeLookupCodeDetail> _statuses;

        public EvraTo.Contracts.Custom.Purchasing.PurchasingAttributeLookupCodeDetail OrderStageDetail => _orderStageDetail;

        public List<EvraTo.Contracts.Custom.Purchasing.PurchasingAttributeLookupCodeDetail> Statuses => _statuses;

        /// <summary>
        /// The status list is stored by reference, not copied, so later changes by the caller,
        /// including Cleanup's Clear, are shared.
        /// </summary>
        public EntityStageFilter(string label, EvraTo.Contracts.Custom.Purchasing.PurchasingAttributeLookupCodeDetail orderStage, List<EvraTo.Contracts.Custom.Purchasing.PurchasingAttributeLookupCodeDetail> statusList, Action<MenuItem, bool> isCheckedAction)
            : base(label, GetStageIcon(orderStage), isCheckedAction)
        {
            _orderStageDetail = orderStage;
            _statuses = statusList;
            base.CanUnCheck = false;
        }

        /// <summary>
        /// Static because it is called in the base-constructor initializer, before any fields are
        /// set. A null stage or any unmatched PatId falls back to "RequisitionGeometry", the same
        /// icon as the first match.
        /// </summary>
        private static string GetStageIcon(EvraTo.Contracts.Custom.Purchasing.PurchasingAttributeLookupCodeDetail stage)
        {
            if (stage != null && stage.PatId == "GLAS00000049")
            {
                return "RequisitionGeometry";
            }
            if (stage != null && stage.PatId == "GLAS00000050")
            {
                return "FinanceGeometry";
            }
            return "RequisitionGeometry";
        }

        public override void Cleanup()
        {
            if (_orderStageDetail != null)
            {
                _orderStageDetail = null;
            }
            if (_statuses != null)
            {
                // Clearing empties the list the constructor received, not just this field.
                _statuses.Clear();
                _statuses = null;
            }
            base.Cleanup();
        }
    }
}
