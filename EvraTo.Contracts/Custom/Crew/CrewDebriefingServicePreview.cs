/*
 * Data contract for one service period in a preview: set, vessel and rank ids with descriptions, a
 * contract duration with its unit text, and start and end dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewDebriefingServicePreview
    {
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortDescription { get; set; }
        /// <summary>
        /// ContractDays is a nullable int paired with the ContractLengthUnit text; nothing here
        /// relates it to StartDate and EndDate.
        /// </summary>
        [DataMember]
        public int? ContractDays { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
    }
}
