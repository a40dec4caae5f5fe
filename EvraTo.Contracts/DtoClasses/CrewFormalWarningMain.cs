/*
 * Records a formal warning issued to a crew member. It holds the service period and rank it
 * relates to, the substance of the report, the seafarer's comment and admission flag, and the
 * master and witness involved by crew id, name and rank.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewFormalWarningMain
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FormalWarningId { get; set; }
        [DataMember]
        public bool IsAdmittedToMisconduct { get; set; }
        [DataMember]
        public string MasterCrwId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string SeafarerComment { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public string SubstanceOfReport { get; set; }
        [DataMember]
        public DateTime? WarningIssueDate { get; set; }
        /// <summary>
        /// Witness id, name and rank are held as separate strings, so nothing here keeps the name
        /// and rank text matching the ids.
        /// </summary>
        [DataMember]
        public string WitnessCrewId { get; set; }
        [DataMember]
        public string WitnessName { get; set; }
        [DataMember]
        public string WitnessRankDescription { get; set; }
        [DataMember]
        public string WitnessRankId { get; set; }
    }
}
