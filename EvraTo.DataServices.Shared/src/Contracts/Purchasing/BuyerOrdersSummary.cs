/*
 * Carries per-buyer purchase order counts broken down by status and stage, plus request shapes for
 * changing an order's accrual balances or its supplier. BuyerOrdersSummary holds a list of
 * BuyerOrdersCounts rows. RecalculateOrderSummaryTotals pads, filters and reorders those rows
 * against a required status list, then recomputes the buyer's order total from them.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class BuyerOrdersCounts
    {
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string UserDisplayName { get; set; }

        [DataMember]
        public int? CountOfOrders { get; set; }

        [DataMember]
        public int? CountOfUrgentOrders { get; set; }

        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }

        [DataMember]
        public PurchaseOrderStage? OrderStage { get; set; }
    }

    [DataContract]
    public class BuyerOrdersSummary
    {
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string UserDisplayName { get; set; }

        [DataMember]
        public List<BuyerOrdersCounts> Summary { get; set; }

        [DataMember]
        public int TotalOrdersForBuyer { get; set; }

        /// <summary>
        /// Example: rows with statuses B (3 orders) and D (2 orders) and required statuses (A, B,
        /// C). A and C are added with zero counts, and the join keeps [A:0, B:3, C:0] in that
        /// order. D is dropped, and the total becomes 3.
        /// </summary>
        public void RecalculateOrderSummaryTotals(params PurchaseOrderStatus[] requiredStatusCodes)
        {
            // A null list is created and padded. A non-null empty list skips padding, so it stays
            // empty and TotalOrdersForBuyer keeps its earlier value.
            if (this.Summary == null || this.Summary.Count > 0)
            {
                if (this.Summary == null)
                    this.Summary = new List<BuyerOrdersCounts>();

                for (var x = 0; x < requiredStatusCodes.Length; x++)
                {
                    if (!this.Summary.Where(p => p.OrderStatus == requiredStatusCodes[x]).Any())
                    {
                        this.Summary.Add(new BuyerOrdersCounts
                        {
                            OrderStatus = requiredStatusCodes[x],
                            CountOfOrders = 0,
                            CountOfUrgentOrders = 0,
                        });
                    }
                }
            }

            if (this.Summary != null && this.Summary.Count > 0)
            {
                // The join emits rows in requiredStatusCodes order and drops rows whose status is
                // not required. It repeats a row once for each time its status appears in the
                // argument list.
                var ordererdSummary = from i in requiredStatusCodes
                                      join o in this.Summary on i equals o.OrderStatus
                                      select o;

                this.Summary = ordererdSummary.ToList();
            }

            if (this.Summary != null && this.Summary.Any())
                TotalOrdersForBuyer = Convert.ToInt32(this.Summary.Sum(x => x.CountOfOrders.GetValueOrDefault()));
        }
    }

    [DataContract]
    public class ChangeEntityAccrualRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public decimal FreightBalance { get; set; }

        [DataMember]
        public decimal GoodsServiceBalance { get; set; }

        [DataMember]
        public string Justification { get; set; }
    }

    [DataContract]
    public class ChangePurchaseOrderSupplierRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string SupplierCompanyId { get; set; }
    }
}
