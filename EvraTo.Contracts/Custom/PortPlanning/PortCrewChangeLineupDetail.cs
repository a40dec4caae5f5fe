/*
 * Summary of one crew lineup within a port call, holding its name, date, module, completion date
 * and on/off signer counts split into several groups.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortCrewChangeLineupDetail
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string CrewLineupId { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public DateTime? LineupDate { get; set; }
        /// <summary>
        /// All counts are non-nullable ints that default to 0 when not sent. Nothing in the type
        /// keeps the split counts summing to OnSignersCount or OffSignersCount.
        /// </summary>
        [DataMember]
        public int OffSignersCount { get; set; }
        [DataMember]
        public int OnSignersCount { get; set; }
        [DataMember]
        public string ModuleId { get; set; }
        [DataMember]
        public string ModuleName { get; set; }
        /// <summary>
        /// A null CompletedDate is the only way this type can show that a lineup has no completion
        /// date.
        /// </summary>
        [DataMember]
        public DateTime? CompletedDate { get; set; }
        [DataMember]
        public int OnSignerSOCount { get; set; }
        [DataMember]
        public int OffSignerSOCount { get; set; }
        [DataMember]
        public int OnSigneOfficerCount { get; set; }
        [DataMember]
        public int OffSignerOfficeCount { get; set; }
        [DataMember]
        public int OnSignerRating { get; set; }
        [DataMember]
        public int OffSignerRating { get; set; }
    }
}
