/*
 * Identifies an invoice line by CoyId, invoice number, line text and a nullable line value,
 * serialized as a data contract under the property names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MtsInterfaceHistoryExclusions
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
        [DataMember]
        public string LineText { get; set; }
        [DataMember]
        public decimal? LineValue { get; set; }
    }
}
