/*
 * Identifies an order by accounting company and order number for saving its tracking, with a flag
 * asking for it to be read back.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class SaveOrderTrackingRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
