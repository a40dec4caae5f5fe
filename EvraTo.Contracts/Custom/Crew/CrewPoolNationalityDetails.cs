/*
 * Links one nationality to one crew pool as a flat serializable record; both ids are plain
 * strings, so nothing here checks that either points at an existing pool or nationality.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPoolNationalityDetails
    {
        [DataMember]
        public string NationalityId { get; set; }
        /// <summary>
        /// Plain bools, so a producer that never sets them sends false.
        /// </summary>
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public string CrewPoolNationalityId { get; set; }
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public string NationalityDescription { get; set; }
    }
}
