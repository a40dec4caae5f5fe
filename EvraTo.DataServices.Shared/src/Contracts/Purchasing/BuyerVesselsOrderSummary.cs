/*
 * Carries one vessel's order counts broken down by purchase order status, along with the vessel's
 * position, fleet and overall order total. RecalculateOrderSummaryTotals changes
 * OrderSummaryVessel in place. It first adds a zero-count placeholder for each requested status
 * that has no entry. It then rebuilds the list so it holds only entries for the requested
 * statuses, in the order the caller passed them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class BuyerVesselsOrderSummary
    {
        [DataMember]
        public string VesId { get; set; }

        [DataMember]
        public string VesName { get; set; }

        [DataMember]
        public string CoyId { get; set; }

        [DataMember]
        public List<OrderSummaryVessel> OrderSummaryVessel { get; set; }

        [DataMember]
        public VesselPosition VesselCurrentPosition { get; set; }

        [DataMember]
        public int TotalOrdersForVessel { get; set; }

        [DataMember]
        public string FleetId { get; set; }



        /// <summary>
        /// If OrderSummaryVessel is null or empty, nothing is padded or reordered. For example,
        /// with requested statuses [A, B] and a list holding only B, a zero entry for A is added
        /// and the list becomes [A, B].
        /// </summary>
        public void RecalculateOrderSummaryTotals(params PurchaseOrderStatus[] requiredStatusCodes)
        {
            if (OrderSummaryVessel != null && OrderSummaryVessel.Count > 0)
            {
                for (int x = 0; x < requiredStatusCodes.Length; x++)
                {
                    // A status repeated in requiredStatusCodes gets only one placeholder, because
                    // the second pass finds the entry the first pass added.
                    if (!OrderSummaryVessel.Where(p => p.OrderStatus == requiredStatusCodes[x]).Any())
                    {
                        OrderSummaryVessel t = new OrderSummaryVessel();

                        t.OrderStatus = requiredStatusCodes[x];
                        t.CountOfOrders = 0;
                        t.CountOfUrgentOrders = 0;
                        t.CoyId = CoyId;
                        // A placeholder has no position and copies its vessel and company
                        // identifiers from this summary.
                        t.PosId = null;
                        t.VesId = VesId;
                        t.VesName = VesName;

                        OrderSummaryVessel.Add(t);
                    }
                }
            }

            if (OrderSummaryVessel != null && OrderSummaryVessel.Count > 0)
            {
                // The join follows requiredStatusCodes, so entries with unrequested statuses are
                // dropped. A status requested twice yields its entry twice, and two entries
                // sharing a status both appear.
                var Sorted = from i in requiredStatusCodes
                             join o in this.OrderSummaryVessel
                                 on i equals o.OrderStatus
                             select o;

                this.OrderSummaryVessel = Sorted.ToList();
            }
        }

    }
}
