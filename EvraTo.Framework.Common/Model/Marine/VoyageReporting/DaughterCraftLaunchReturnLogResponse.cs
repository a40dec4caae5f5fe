/*
 * One launch or return log entry for a daughter craft, keyed by PdlId. It gives the craft and its
 * type, a crew member by id and fore, middle and surname, counts of onboard crew, third-party crew
 * and passengers, damage, remarks, responsibility and total ROB.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DaughterCraftLaunchReturnLogResponse
    {
        [DataMember]
        public string PdlId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public string DaughterVesId { get; set; }
        [DataMember]
        public string DaughterName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        /// <summary>
        /// The three head counts are plain ints, so an omitted count reads as 0.
        /// </summary>
        [DataMember]
        public int OnBoardCrewCount { get; set; }
        [DataMember]
        public int ThirdPartyCrewCount { get; set; }
        [DataMember]
        public int PaxCount { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string DamageDescription { get; set; }
        /// <summary>
        /// IsDamaged and DamageDescription are independent, and nothing here requires a description
        /// when the flag is set.
        /// </summary>
        [DataMember]
        public bool IsDamaged { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        /// <summary>
        /// Date is nullable but UpdatedOn is not, so a missing UpdatedOn deserializes as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public decimal? TotalRob { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
