/*
 * Serializable service order with its number, company id and a nullable flag serialized under the
 * name CetificateReceived exactly as written.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PendingCertificateServiceOrder
    {
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool? CetificateReceived { get; set; }
    }
}
