/*
 * Carries the four values a service call needs to find default suppliers for an order, including a
 * PurchaseOrderType from the shared purchasing enumerations.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class DefaultSuppliersForOrderRequest
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public PurchaseOrderType OrderType { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
