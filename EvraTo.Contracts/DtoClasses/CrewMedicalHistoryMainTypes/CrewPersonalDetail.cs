/*
 * Nested contract holding a single boolean flag for the medical history record.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewMedicalHistoryMainTypes
{
    [DataContract]
    public class CrewPersonalDetail
    {
        [DataMember]
        public bool CrwMedHistory { get; set; }
    }
}
