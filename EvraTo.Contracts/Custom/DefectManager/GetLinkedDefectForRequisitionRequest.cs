/*
 * Serializable request pairing one DwoId with one OrderId, both strings that are null when
 * omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class GetLinkedDefectForRequisitionRequest
    {
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string OrderId { get; set; }
    }
}
