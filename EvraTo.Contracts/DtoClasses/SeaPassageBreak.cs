/*
 * Describes one break in a sea passage as a data contract: a From/To pair and a BreakTime span,
 * several nullable quantities, ids and comments, and a list of attribute data entries. Nothing
 * here derives BreakTime from From and To, so all three travel exactly as set.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class SeaPassageBreak
    {
        [DataMember]
        public TimeSpan? BreakTime { get; set; }
        [DataMember]
        public Guid BreakGuid { get; set; }
        [DataMember]
        public float? Do { get; set; }
        /// <summary>
        /// The quantities mix float? and decimal?, so combining them needs an explicit cast, and a
        /// null operand makes a lifted sum null.
        /// </summary>
        [DataMember]
        public float? Fo { get; set; }
        [DataMember]
        public DateTime? From { get; set; }
        [DataMember]
        public float? Go { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        /// <summary>
        /// A byte? rather than a bool, so it can hold any value from 0 to 255, or null.
        /// </summary>
        [DataMember]
        public byte? IsOutOfService { get; set; }
        [DataMember]
        public decimal? Lng { get; set; }
        [DataMember]
        public float? Lsfo { get; set; }
        [DataMember]
        public float? OutDistance { get; set; }
        [DataMember]
        public decimal? SpbLngcargo { get; set; }
        [DataMember]
        public DateTime? To { get; set; }
        [DataMember]
        public decimal? ApprovedHrs { get; set; }
        [DataMember]
        public System.Collections.Generic.List<EvraTo.Contracts.Custom.VoyageReporting.POSSeaBreakAttributeData> FuelConsumptionsAttribute { get; set; }
        [DataMember]
        public string SpbId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string SpbOutServ { get; set; }
        [DataMember]
        public string PlkIdBreakInPassageType { get; set; }
        [DataMember]
        public string PlkIdOffHireType { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string Comments { get; set; }
    }
}
