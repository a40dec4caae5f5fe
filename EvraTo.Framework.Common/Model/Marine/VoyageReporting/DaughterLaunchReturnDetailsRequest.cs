/*
 * Request body for a daughter craft launch or return entry: the date, the craft and its type, the
 * mother vessel, a crew member, passenger count, damage and remarks, and the PosParentId it
 * belongs under.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DaughterLaunchReturnDetailsRequest
    {
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewSurName { get; set; }
        /// <summary>
        /// DamageDesc and TypeDesc are named differently from DamageDescription and TypeName in
        /// DaughterCraftLaunchReturnLogResponse, so mapping between the two types needs explicit
        /// renames.
        /// </summary>
        [DataMember]
        public string DamageDesc { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public string DaughterVesselId { get; set; }
        [DataMember]
        public string DaughterVesselName { get; set; }
        /// <summary>
        /// Nullable here, so a request can leave damage unstated, while
        /// DaughterCraftLaunchReturnLogResponse carries IsDamaged as a plain bool.
        /// </summary>
        [DataMember]
        public bool? IsDamaged { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MotherVesselId { get; set; }
        /// <summary>
        /// A plain int, so an omitted value arrives as 0. The log response uses the name PaxCount
        /// instead.
        /// </summary>
        [DataMember]
        public int Pax { get; set; }
        [DataMember]
        public string PdlId { get; set; }
        [DataMember]
        public string PosParentId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string TypeDesc { get; set; }
        [DataMember]
        public string TypeId { get; set; }
    }
}
