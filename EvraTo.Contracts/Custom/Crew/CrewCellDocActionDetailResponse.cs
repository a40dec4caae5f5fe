/*
 * Serializable entry of CrewCellDocActionResponse.DetailsList, holding a CrwId, three separate
 * name parts and a Name string that nothing here builds from those parts.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewCellDocActionDetailResponse
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwSurname { get; set; }
        [DataMember]
        public string CrwForeName { get; set; }
        [DataMember]
        public string CrwMiddleNames { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
