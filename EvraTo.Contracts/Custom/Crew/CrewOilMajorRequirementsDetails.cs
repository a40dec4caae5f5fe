/*
 * Holds one oil major requirement as a data contract. The numeric fields are nullable decimals, so
 * each one can be left unset independently of the others.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewOilMajorRequirementsDetails
    {
        [DataMember]
        public string OmrId { get; set; }
        [DataMember]
        public string OmrName { get; set; }
        [DataMember]
        public decimal? OmrRank { get; set; }
        [DataMember]
        public decimal? OmrOperator { get; set; }
        [DataMember]
        public decimal? OmrType { get; set; }
        [DataMember]
        public bool? OmrIsVMS { get; set; }
        [DataMember]
        public string OmrNotes { get; set; }
        [DataMember]
        public decimal? OmrRankMinimum { get; set; }
        [DataMember]
        public decimal? OmrAllTanker { get; set; }
    }
}
