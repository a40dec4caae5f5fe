/*
 * One crew row for a report control: id, forename, surname, rank, nationality and PCN, all
 * strings, so an omitted field is null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class ReportCrewControlResponse
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ForeName { get; set; }
        [DataMember]
        public string SurName { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string PCN { get; set; }
    }
}
