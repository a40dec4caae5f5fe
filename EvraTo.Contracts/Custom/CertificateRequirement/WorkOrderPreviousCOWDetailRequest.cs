/*
 * A request naming a vessel by VesId and a work order by WorkOrderId; both are strings that may be
 * null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CertificateRequirement
{
    [DataContract]
    public class WorkOrderPreviousCOWDetailRequest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}
