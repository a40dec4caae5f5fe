/*
 * Data contract holding a crew member's details recorded in a given language, keyed by its own
 * CrewForeignId. It carries names, height, eye colour, special marks, region, town and country
 * fields, and a rank, together with a cancellation flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewForeignDetails
    {
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string CrewForeignId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string LanguageId { get; set; }
        [DataMember]
        public string LanguageDescription { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public int? Height { get; set; }
        [DataMember]
        public string EyeColor { get; set; }
        [DataMember]
        public string SpecialMarks { get; set; }
        [DataMember]
        public string Region { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
    }
}
