/*
 * Accommodation entry with two int counts, berths and cabins, and two id strings; omitted counts
 * read 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes
{
    [DataContract]
    public class VesAccommodation
    {
        [DataMember]
        public int NumberofBerths { get; set; }
        [DataMember]
        public int NumberofCabins { get; set; }
        [DataMember]
        public string VacId { get; set; }
        [DataMember]
        public string VamId { get; set; }
    }
}
