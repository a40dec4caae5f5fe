/*
 * Serializable request carrying a vessel identifier and a work-order identifier as strings, each
 * null when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Document
{
    [DataContract]
    public class GetCertficateWODetailForReportRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}
