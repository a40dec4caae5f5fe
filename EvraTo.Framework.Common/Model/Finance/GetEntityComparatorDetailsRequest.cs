/*
 * Requests invoice comparator details for an accounting company, narrowed by comparator id and
 * order number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetEntityComparatorDetailsRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string InvoiceComparatorId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
