/*
 * Asks for the attachments of a goods receipt, keyed by the CoyId and OrderNo strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Shared
{
    [DataContract]
    public class GetGoodReceiptAttachmentsRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
    }
}
