/*
 * Carries a Name and an NtyId string, both sent as data members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class RiskAssessmentAreaLite
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string NtyId { get; set; }
    }
}
