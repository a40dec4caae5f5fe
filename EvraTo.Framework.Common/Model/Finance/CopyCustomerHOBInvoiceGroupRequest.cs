/*
 * Five string ids sent as one request: a CoyId, plus a source pair and a destination pair, each
 * made of a company id and a Coy id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CopyCustomerHOBInvoiceGroupRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string DestinationCmpId { get; set; }
        [DataMember]
        public string DestinationCoyId { get; set; }
        [DataMember]
        public string SourceCmpId { get; set; }
        [DataMember]
        public string SourceCoyId { get; set; }
    }
}
