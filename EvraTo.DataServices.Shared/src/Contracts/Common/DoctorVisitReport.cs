/*
 * Carries one limitation entry, with the string identifiers that link it to its related records
 * and its type, for transport through the data contract serializer.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class DoctorVisitReport
    {
        [DataMember]
        public string LimitationId { get; set; }
        [DataMember]
        public string MmrId { get; set; }
        [DataMember]
        public string MmvId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string Limitation { get; set; }
    }
}
