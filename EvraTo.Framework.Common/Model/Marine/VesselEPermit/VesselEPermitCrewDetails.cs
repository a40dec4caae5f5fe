/*
 * One crew member's entry on an e-permit: ids, name parts, rank and department with their names,
 * notes, and acknowledgement flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class VesselEPermitCrewDetails
    {
        [DataMember]
        public string EcdId { get; set; }
        [DataMember]
        public string EphId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewSurName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// These flags are plain bool, so they read false when a payload omits them; a missing
        /// value cannot be told apart from an explicit false.
        /// </summary>
        [DataMember]
        public bool IsMeetingAttended { get; set; }
        [DataMember]
        public bool WorkInstructionUnderstood { get; set; }
        [DataMember]
        public bool SatisfiedWithPrecaution { get; set; }
        /// <summary>
        /// IsDeleted is carried per entry, so a crew list can hold entries flagged as deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
