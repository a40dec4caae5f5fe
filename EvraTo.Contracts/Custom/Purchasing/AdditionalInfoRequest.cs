/*
 * Request carrying notes for an order identified by accounting company id and order number;
 * IsRequest is a plain flag that reads false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class AdditionalInfoRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public bool IsRequest { get; set; }
    }
}
