/*
 * Names the tracking detail to delete by accounting company and order number; the contract does no
 * validation.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class DeleteEntityOrderTrackingDetailRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
